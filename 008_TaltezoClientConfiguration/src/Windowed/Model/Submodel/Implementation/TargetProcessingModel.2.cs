/*
 * Holds target-processing settings: height aiding mode, aided height, elevation mask and two
 * timeouts. It loads and saves them through a storage container. The mode and the elevation mask
 * live in the given container, while both timeouts are stored in its parent container, so a
 * container without a parent makes Load and Save report failure. The constructor builds the Off
 * and Filter choices for a selection list once per instance.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;


namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class TargetProcessingModel : ITargetProcessingModel
    {
        private Dictionary<HeightAidingType, string> _dataSet;


        public TargetProcessingModel()
        {
            _dataSet = new Dictionary<HeightAidingType, string>(2);
            _dataSet.Add(HeightAidingType.Off, TextConverters.HeightAidingModeToString(HeightAidingType.Off));
            _dataSet.Add(HeightAidingType.Filter, TextConverters.HeightAidingModeToString(HeightAidingType.Filter));
        }

        #region Implementation of ITargetProcessingModel

        public HeightAidingType HeightAidingMode { get; set; }

        /// <summary>
        /// Read by Load but not written by Save, so it reflects the stored value only.
        /// </summary>
        public double AidedHeight { get; private set; }

        public double ElevationMask { get; set; }

        public double ValidTimeOut { get; set; }

        public double DataTimeOut { get; set; }

        public bool HasErrors
        {
            get
            {
                // Any NaN among the three editable doubles counts as an error. HeightAidingMode
                // and AidedHeight are not checked.
                return Double.IsNaN(ElevationMask) || Double.IsNaN(ValidTimeOut) || Double.IsNaN(DataTimeOut);
            }
        }

        public IDictionary<HeightAidingType, string> HeightAidingModeDataSet
        {
            get { return _dataSet; }
        }

        public bool Load(IStorageContainer container)
        {
            bool returnValue = false;
            if (container != null)
            {
                bool ok;
                HeightAidingMode = TextConverters.ParseHeightAidingMode(container.GetInteger("HeightAidingMode", 0, out ok));
                bool aidedHeightOk;
                AidedHeight = container.GetDouble("AidedHeight", 0.0, out aidedHeightOk);
                bool elevationOk;
                ElevationMask = container.GetDouble("ElevationMask", 0.0, out elevationOk);
                bool validTimeoutOk, dataTimeoutOk;
                // The timeouts are read from the parent container, with defaults of 8.0 for
                // RelPosTimeout and 1800.0 for RelListTimeout.
                if (container.Parent != null)
                {
                    IStorageContainer parent = container.Parent;
                    ValidTimeOut = parent.GetDouble("RelPosTimeout", 8.0, out validTimeoutOk);
                    DataTimeOut = parent.GetDouble("RelListTimeout", 1800.0, out dataTimeoutOk);
                }
                else
                {
                    // Without a parent the other values are still loaded, but the method returns
                    // false.
                    validTimeoutOk = dataTimeoutOk = false;
                }
                returnValue = ok && aidedHeightOk && elevationOk && validTimeoutOk && dataTimeoutOk;
            }
            return returnValue;
        }

        public bool Save(IStorageContainer container)
        {
            bool returnValue = false;
            if (container != null)
            {
                returnValue = container.SetInteger("HeightAidingMode", TextConverters.HeightAidingModeToInt(HeightAidingMode));
                // The mode and the elevation mask are written before the parent check, so they
                // stay saved even when the result is false.
                returnValue &= container.SetDouble("ElevationMask", ElevationMask);
                if (container.Parent != null)
                {
                    IStorageContainer parent = container.Parent;
                    returnValue &= parent.SetDouble("RelPosTimeout", ValidTimeOut);
                    returnValue &= parent.SetDouble("RelListTimeout", DataTimeOut);
                }
                else
                {
                    // A missing parent makes the save fail even if the two writes above succeeded.
                    returnValue = false;
                }
            }
            return returnValue;
        }

        #endregion
    }
}
