/*
 * Holds the navigation engine's system time for display. Each Update converts the mode and status
 * and copies the GPS time and the GPS–UTC difference. When the mode is Unknown, the time fields
 * are reset to NaN and 0 instead of being copied.
 */
using System;
using Taltezo.Services.DataStructures.DapSwLib;
using Taltezo.Services.AppFramework;

namespace Taltezo.HmiLib.Models.NavEngine
{
    public class SystemTimeData
    {
        /// <summary>
        /// NaN marks no valid time, both before the first Update and whenever the mode is Unknown.
        /// Test it with double.IsNaN, since NaN never equals itself.
        /// </summary>
        private double _gpsTime = Double.NaN; 
        private short _diffGpsUtc = 0;
        /// <summary>
        /// Before the first Update, mode and status hold their enum default values.
        /// </summary>
        private SystemTimeStatus _timeMode;
        private SensorStatus _timeStatus;

       
        public SystemTimeData()
        {

        }

        public double GpsTime
        {
            get
            {
                return this._gpsTime;
            }
        }

        public short DifferenceGpsUtcTime
        {
            get
            {
                return this._diffGpsUtc;
            }
        }

        public Taltezo.Services.AppFramework.SystemTimeStatus TimeMode
        {
            get
            {
                return this._timeMode;
            }
        }

        /// <summary>
        /// The status of the system time
        /// </summary>
        public Taltezo.Services.AppFramework.SensorStatus TimeStatus
        {
            get
            {
                return this._timeStatus;
            }
        }


        /// <summary>
        /// Update the data with the most recent Nav Engine system time data
        /// </summary>
        /// <param name="systemTime">The system time data</param>
        public void Update(SxSystemTime systemTime)
        {
            // Mode and status are overwritten on every call, even when the time values are
            // discarded below.
            this._timeMode = NEDMUtilities.ConvertTimeMode(systemTime.Mode);
            this._timeStatus = NEDMUtilities.ConvertStatusIndicatorFlag(systemTime.Status);

            if (this._timeMode == SystemTimeStatus.Unknown)
            {
                this._gpsTime = Double.NaN;
                this._diffGpsUtc = 0;
            }
            else
            {
                this._gpsTime = systemTime.dGPSTime;
                this._diffGpsUtc = systemTime.hDiffGpsUtc;
            }
        }
    }
}
