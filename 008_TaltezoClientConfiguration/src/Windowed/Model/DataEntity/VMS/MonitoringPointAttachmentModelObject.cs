/*
 * Keeps the monitoring observation points attached to one monitoring point, keyed by their numeric
 * ID, and raises AttachmentChanged whenever a point is deleted, updated or the set is cleared.
 * Load fills the dictionary from child containers named "MOP.<digits>", Save writes every entry
 * back, and Copy brings this attachment in line with another by calling DeleteMeasurement and
 * UpdateMeasurement. A deleted point is not removed from the dictionary but replaced by a
 * DeletedMonitoringObservationPointModelObject wrapping it, so it stays visible through
 * Measurements and ObservationPointByID and is still passed to Save.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    public class MonitoringPointAttachmentModelObject : IMonitoringPointAttachmentModelObject
    {
        /// <summary>
        /// Each key is the point's ID and maps to at most one entry, which may be a deleted
        /// placeholder.
        /// </summary>
        private Dictionary<int, IMonitoringObservationPointModelObject> _monitoringObservationPoints;
        private IMonitoringPointModelObject _owner;

        public MonitoringPointAttachmentModelObject(IMonitoringPointModelObject owner)
        {
            _monitoringObservationPoints = new Dictionary<int, IMonitoringObservationPointModelObject>();
            _owner = owner;
        }

        public event EventHandler AttachmentChanged;

        public IMonitoringPointModelObject Owner
        {
            get
            {
                return _owner;
            }
        }

        public void Clear()
        {
            _monitoringObservationPoints.Clear();
            OnAttachmentChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Copies the MonitoringModelObjects described in the specified attachment into this attachment.
        /// </summary>
        /// <param name="attachment">
        /// The attachment to copy from.
        /// </param>
        public void Copy(IMonitoringPointAttachmentModelObject attachment)
        {
            MonitoringPointAttachmentModelObject target = attachment as MonitoringPointAttachmentModelObject;
            if (target != null)
            {
                // The list is a snapshot because DeleteMeasurement replaces dictionary entries,
                // which would break an enumeration over the live Values collection.
                ICollection<IMonitoringObservationPointModelObject> targetObservationPoints = new List<IMonitoringObservationPointModelObject>(Measurements);

                IMonitoringObservationPointModelObject targetObservationPoint;
                foreach (IMonitoringObservationPointModelObject definitionPoint in targetObservationPoints)
                {
                    targetObservationPoint = target.ObservationPointByID(definitionPoint.ID);
                    // A point here that is missing from the other attachment, or only present
                    // there as deleted, becomes a deleted placeholder here as well.
                    if (targetObservationPoint == null || targetObservationPoint is DeletedMonitoringObservationPointModelObject)
                    {
                        DeleteMeasurement(definitionPoint.ID);
                    }
                }

                foreach (IMonitoringObservationPointModelObject targetDefinitionPoint in target.Measurements)
                {
                    // Every live point of the other attachment is added or overwritten here; each
                    // call raises AttachmentChanged, so one Copy can raise the event many times.
                    if (!(targetDefinitionPoint is DeletedMonitoringObservationPointModelObject))
                    {
                        UpdateMeasurement(targetDefinitionPoint.ID, targetDefinitionPoint.Variable, targetDefinitionPoint.ValueType, targetDefinitionPoint.WarningValue, targetDefinitionPoint.AlarmValue);
                    }
                }
            }
        }

        /// <summary>
        /// Loads user-generated monitoring points and any users modifications to schema-defined
        /// monitoring points.
        /// </summary>
        /// <param name="container">The user-generated definition storage container.</param>
        /// <param name="supportsStatistics">Determine if filtering should be performed for statistics.</param>
        public bool Load(IStorageContainer container, bool supportsStatistics)
        {
            IMonitoringObservationPointModelObject mop;

            foreach (IStorageContainer childContainer in container.ChildContainers)
            {
                // Only identifiers such as "MOP.3" are taken; "MOP.x" or "MOP.3.1" are skipped.
                if (Regex.IsMatch(childContainer.Identifier, @"^MOP\.\d+$"))
                {
                    mop = new MonitoringObservationPointModelObject(childContainer.Identifier, Owner.Id);
                    if (mop.Load(container))
                    {
                        // With supportsStatistics false, a point whose value type is not RealTime
                        // is kept but wrapped as deleted.
                        if (!FilterMonitoringObservationPoint(mop, supportsStatistics))
                        {
                            mop = new DeletedMonitoringObservationPointModelObject(mop);
                        }

                        // A later container with an ID already present replaces the earlier entry.
                        if (!_monitoringObservationPoints.ContainsKey(mop.ID))
                        {
                            _monitoringObservationPoints.Add(mop.ID, mop);
                        }
                        else
                        {
                            _monitoringObservationPoints[mop.ID] = mop;
                        }
                    }
                    else
                    {
                        // Loading stops at the first failing point; points added before it remain
                        // in the dictionary, and Load raises no AttachmentChanged.
                        return false;
                    }
                }
            }

            return true;
        }

        public bool Save(IStorageContainer container)
        {
            foreach (IMonitoringObservationPointModelObject mop in _monitoringObservationPoints.Values)
            {
                // Deleted placeholders are saved too; the first failure ends the loop and later
                // points are not saved.
                if (!mop.Save(container))
                {
                    return false;
                }
            }

            return true;
        }

        public ICollection<IMonitoringObservationPointModelObject> Measurements
        {
            get
            {
                // This is the dictionary's live value collection, including deleted placeholders,
                // not a copy.
                return _monitoringObservationPoints.Values;
            }
        }

        public IMonitoringObservationPointModelObject ObservationPointByID(int id)
        {
            IMonitoringObservationPointModelObject mop = null;
            // TryGetValue leaves mop null when the ID is unknown, so callers get null for absent
            // points.
            _monitoringObservationPoints.TryGetValue(id, out mop);
            return mop;
        }

        public void DeleteMeasurement(int id)
        {
            // An unknown ID is ignored and raises no event.
            if (_monitoringObservationPoints.ContainsKey(id))
            {
                IMonitoringObservationPointModelObject oldMop = _monitoringObservationPoints[id];
                IMonitoringObservationPointModelObject newMop = new DeletedMonitoringObservationPointModelObject(oldMop);

                _monitoringObservationPoints.Remove(id);
                _monitoringObservationPoints.Add(id, newMop);

                OnAttachmentChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Updates (or adds) the specified measurement description with new information.
        /// </summary>
        /// <param name="id">the measurement ID (unique within this MonitoringDescription instance).</param>
        /// <param name="type">the measurement type.</param> 
        /// <param name="valueType">the value to use when comparing to warning- and alarm limits.</param>
        /// <param name="warningValue">the warning limit.</param>
        /// <param name="alarmValue">the alarm limit.</param>
        public void UpdateMeasurement(int id, ISensorVariable type, StatisticType valueType, double warningValue, double alarmValue)
        {
            // A deleted placeholder is dropped first so that a fresh model object is created below
            // instead of editing the wrapper.
            if (_monitoringObservationPoints.ContainsKey(id) && _monitoringObservationPoints[id] is DeletedMonitoringObservationPointModelObject)
            {
                _monitoringObservationPoints.Remove(id);
            }

            if (!_monitoringObservationPoints.ContainsKey(id))
            {
                // The name matches the pattern Load accepts, e.g. ID 7 gives "MOP.7".
                IMonitoringObservationPointModelObject newMop = new MonitoringObservationPointModelObject(CreateMonitoringObservationPointName(id), Owner.Id);
                _monitoringObservationPoints.Add(id, newMop);
            }

            IMonitoringObservationPointModelObject mop = _monitoringObservationPoints[id];
            mop.Variable = type;
            mop.ValueType = valueType;
            mop.WarningValue = warningValue;
            mop.AlarmValue = alarmValue;

            OnAttachmentChanged(EventArgs.Empty);
        }

        protected virtual void OnAttachmentChanged(EventArgs e)
        {
            if (AttachmentChanged != null)
            {
                AttachmentChanged(this, e);
            }
        }

        private static string CreateMonitoringObservationPointName(int id)
        {
            return "MOP." + id.ToString(ENFormat.FrameworkCulture);
        }

        private static bool FilterMonitoringObservationPoint(IMonitoringObservationPointModelObject mop, bool supportsStatistics)
        {
            // Returns true to keep a point: with supportsStatistics false, only RealTime points
            // pass.
            return supportsStatistics || mop.ValueType == StatisticType.RealTime;
        }
    }
}
