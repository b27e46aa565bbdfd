/*
 * A collection of observation-point view objects attached to an owning monitoring point, keyed by
 * each object's ID. Add, update and delete raise AttachmentChanged only when they actually change
 * an entry, and ignore null input, duplicate IDs and unknown IDs without raising it. Clear always
 * raises the event, even on an empty collection. Lookups go either by ID or by variable together
 * with statistic type.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.Services.MRU;
using Taltezo.Services.Statistics;

namespace Taltezo.ClientConfiguration.Windowed.View.VMS
{
	public class MonitoringPointAttachmentViewObject : IMonitoringPointAttachmentViewObject
	{
        /// <summary>
        /// Keyed by measurement ID, so at most one object is held per ID.
        /// </summary>
        private Dictionary<int, IMonitoringObservationPointViewObject> _measurements;
        private IMonitoringPointViewObject _owner;

        public MonitoringPointAttachmentViewObject(IMonitoringPointViewObject owner)
        {
            _measurements = new Dictionary<int, IMonitoringObservationPointViewObject>();
            _owner = owner;
        }

        #region IMonitoringPointAttachmentViewObject Members

        public event EventHandler AttachmentChanged;

        public IMonitoringPointViewObject Owner
        {
            get { return _owner; }
        }

        public void Clear()
        {
            _measurements.Clear();
            OnAttachmentChanged(EventArgs.Empty);
        }

        public ICollection<IMonitoringObservationPointViewObject> Measurements
        {
            get
            {
                // This is the dictionary's live values collection, so later adds and deletes show
                // through it.
                return _measurements.Values;
            }
        }

        public int NextAvailableObservationPointId
        {
            get
            {
                // Scanning starts from 0, so an empty collection gives 1, IDs 1, 2 and 5 give 6,
                // and zero or negative IDs never raise the result.
                int highestId = 0;
                foreach (IMonitoringObservationPointViewObject obj in _measurements.Values)
                {
                    if (obj.ID > highestId)
                    {
                        highestId = obj.ID;
                    }
                }
                return highestId + 1;
            }
        }

        public bool ContainsMeasurement(int id)
        {
            return _measurements.ContainsKey(id);
        }

        public void AddMeasurement(IMonitoringObservationPointViewObject measurement)
        {
            if (measurement != null)
            {
                // A second object with an existing ID is dropped, and the first one is kept.
                if (!_measurements.ContainsKey(measurement.ID))
                {
                    _measurements.Add(measurement.ID, measurement);
                    OnAttachmentChanged(EventArgs.Empty);
                }
            }
        }

        public void UpdateMeasurement(IMonitoringObservationPointViewObject measurement)
        {
            if (measurement != null)
            {
                if (_measurements.ContainsKey(measurement.ID))
                {
                    // The four fields are copied onto the stored object instead of replacing it,
                    // so references held elsewhere see the update. The ID and owner stay as they
                    // are.
                    IMonitoringObservationPointViewObject toBeUpdated = _measurements[measurement.ID];
                    toBeUpdated.Variable = measurement.Variable;
                    toBeUpdated.ValueType = measurement.ValueType;
                    toBeUpdated.WarningValue = measurement.WarningValue;
                    toBeUpdated.AlarmValue = measurement.AlarmValue;
                    OnAttachmentChanged(EventArgs.Empty);
                }
            }
        }

        public void DeleteMeasurement(int id)
        {
            if (_measurements.ContainsKey(id))
            {
                _measurements.Remove(id);
                OnAttachmentChanged(EventArgs.Empty);
            }
        }

        public IMonitoringObservationPointViewObject GetMeasurementByType(IMruVariable type, StatisticType valueType)
        {
            if (type != null)
            {
                foreach (IMonitoringObservationPointViewObject obj in _measurements.Values)
                {
                    // Returns the first match in dictionary order, compared by Variable.Id and
                    // statistic type. Items without a variable are skipped, and a null type gives
                    // null.
                    if (obj.Variable != null && obj.Variable.Id == type.Id && obj.ValueType == valueType)
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        public IMonitoringObservationPointViewObject GetMeasurementByID(int id)
        {
            if (_measurements.ContainsKey(id))
            {
                // A missing ID gives null rather than throwing.
                return _measurements[id];
            }

            return null;
        }

        #endregion

        protected virtual void OnAttachmentChanged(EventArgs e)
        {
            if (AttachmentChanged != null)
            {
                AttachmentChanged(this, e);
            }
        }
	}
}
