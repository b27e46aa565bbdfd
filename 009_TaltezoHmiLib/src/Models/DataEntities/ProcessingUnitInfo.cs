/*
 * Holds the latest processing unit readings and identity strings and folds in new SxPUInfo
 * snapshots through Update. Properties change only inside Update. The four identity strings are
 * first converted from the snapshot's byte buffers by Strings.SxByteBufferToString and then
 * compared, while the two temperatures are compared directly.
 */
using System;
using Taltezo.Services.DataStructures.DapNavEngine;
using Taltezo.Services.Conversion;

namespace Taltezo.HmiLib.Models.DataEntities
{
    public class ProcessingUnitInfo
    {
        ///<summary>
        /// Processing unit temperature
        ///</summary>
        public float Temperature { get; private set; }

        ///<summary>
        /// Processing unit maximum temperature
        ///</summary>
        public float MaxTemperature { get; private set; }

        public string SerialNumber { get; private set; }

        public string FwVersion { get; private set; }

        public string HwVersion { get; private set; }

        public string HwType { get; private set; }

        /// <summary>
        /// Returns true if at least one property took a new value, so callers can skip change
        /// handling on false. Before the first call the floats are 0 and the strings null, so a
        /// first snapshot with any non-null string or non-zero temperature reports a change.
        /// </summary>
        public bool Update(SxPUInfo sxPuInfo)
        {
            var dataChanged = false;
            // Floats are compared exactly, so 20.5 against 20.50001 counts as a change, and a NaN
            // reading counts as a change on every call.
            if (sxPuInfo.fTemperature != Temperature)
            {
                Temperature = sxPuInfo.fTemperature;
                dataChanged = true;
            }
            if (sxPuInfo.fMaxTemperature != MaxTemperature)
            {
                MaxTemperature = sxPuInfo.fMaxTemperature;
                dataChanged = true;
            }
            var tmp = Strings.SxByteBufferToString(sxPuInfo.SerialNumber);
            // The comparison ignores case, so a serial going from abc1 to ABC1 is not stored and
            // the old casing stays.
            if (!string.Equals(SerialNumber, tmp, StringComparison.OrdinalIgnoreCase))
            {
                SerialNumber = tmp;
                dataChanged = true;
            }
            tmp = Strings.SxByteBufferToString(sxPuInfo.FWVersion);
            if (!string.Equals(FwVersion, tmp, StringComparison.OrdinalIgnoreCase))
            {
                FwVersion = tmp;
                dataChanged = true;
            }
            tmp = Strings.SxByteBufferToString(sxPuInfo.HWVersion);
            if (!string.Equals(HwVersion, tmp, StringComparison.OrdinalIgnoreCase))
            {
                HwVersion = tmp;
                dataChanged = true;
            }
            tmp = Strings.SxByteBufferToString(sxPuInfo.HwType);
            if (!string.Equals(HwType, tmp, StringComparison.OrdinalIgnoreCase))
            {
                HwType = tmp;
                dataChanged = true;
            }
            return dataChanged;
        }
    }
}
