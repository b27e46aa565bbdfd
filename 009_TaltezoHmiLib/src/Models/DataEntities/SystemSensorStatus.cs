/*
 * Keeps the latest status of the GNSS receivers, gyro, IMU and DGNSS link, and reports whether a
 * new reading changed any of them. The message overload reduces a navigation engine message to one
 * value per sensor kind. It then hands the results to the list overload, which stores them and
 * returns true only when at least one stored value differs from before. Callers can use that
 * return value to decide whether to refresh. The properties expose the stored values, and the GNSS
 * list is the live collection itself.
 */
using System.Collections.Generic;
using Taltezo.Services.AppFramework;
using Taltezo.Services.DataStructures.DapNavEngine;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Class for holding status data for systems interfaces to GNSS receivers, gyros, IMU and DGNSS.
    /// </summary>
    public class SystemSensorStatus : BaseData
    {
        /// <summary>
        /// All single statuses start as Invalid, so the first update that reports anything else
        /// counts as a change.
        /// </summary>
        private SensorStatus _imuStatus = SensorStatus.Invalid;
        private SensorStatus _gyroStatus = SensorStatus.Invalid;
        private readonly List<SensorStatus> _gnssStatusCollection;
        private SensorStatus _linkStatus = SensorStatus.Invalid;

        public SystemSensorStatus()
        {
            // Seeded with one Invalid entry, so until the first update the model shows a single
            // receiver. A first update with exactly one receiver is then compared value by value
            // instead of replacing the list.
            this._gnssStatusCollection = new List<SensorStatus> { SensorStatus.Invalid };
        }

        /// <summary>
        /// Updates the model.
        /// </summary>
        /// <param name="gnss">GNSS status list where index value indicates GNSS number</param>
        public bool Update(IList<SensorStatus> gnss, SensorStatus gyro, SensorStatus imu, SensorStatus link)
        {
            bool doUpdate = false;

            // A different receiver count replaces the whole list and counts as a change. For
            // example, stored 1 and incoming 2 replaces it, and an empty incoming list clears it.
            // gnss must not be null, since its Count is read here.
            if (_gnssStatusCollection.Count != gnss.Count)
            {
                _gnssStatusCollection.Clear();
                _gnssStatusCollection.AddRange(gnss);
                doUpdate = true;
            }
            else
            {
                // With equal counts each position is compared and only changed entries are
                // overwritten, so the list instance and unchanged values stay in place.
                for (int i = 0; i < gnss.Count; i++) // checking value of all indicators 
                {
                    if (_gnssStatusCollection[i] != gnss[i])
                    {
                        _gnssStatusCollection[i] = gnss[i];
                        doUpdate = true;
                    }
                }
            }

            if (_gyroStatus != gyro)
            {
                _gyroStatus = gyro;
                doUpdate = true;
            }

            if (_imuStatus != imu)
            {
                _imuStatus = imu;
                doUpdate = true;
            }

            if (_linkStatus != link)
            {
                _linkStatus = link;
                doUpdate = true;
            }

            return doUpdate;
        }

        /// <summary>
        /// Updates the sensor status from the 17.1.8 navigation engine subsystem interface info message.
        /// </summary>
        public bool Update(SxSystemSensorStatus sensorStatus)
        {
            // Extract the GNSS data
            var tempGnssList = new List<SensorStatus>();
            // Disabled receivers are skipped rather than stored, so index i of the resulting list
            // is the i-th enabled receiver, not receiver number i of the message.
            for (int gnss_no = 0; gnss_no < sensorStatus.Rec.Length; gnss_no++)
            {
                if (sensorStatus.Rec[gnss_no].bEnabled)
                {
                    tempGnssList.Add(NEDMUtilities.ConvertStatusIndicatorFlag(sensorStatus.Rec[gnss_no].Status));
                }
            }

            SensorStatus imu = NEDMUtilities.ConvertStatusIndicatorFlag(sensorStatus.Imu.Status);

            // Extract the Gyro data
            var gyro = SensorStatus.Invalid;
            // Combines all enabled gyros into one status that only moves upward. The first enabled
            // gyro replaces Invalid, Unknown gives way to Reduced or Normal, Reduced gives way to
            // Normal, and Normal, which has no case, is kept. For example, Unknown, Reduced,
            // Normal in turn ends as Normal, while Normal followed by Unknown stays Normal. With
            // no enabled gyro the result stays Invalid.
            for (int gyro_no = 0; gyro_no < sensorStatus.Gyro.Length; gyro_no++)
            {
                if (sensorStatus.Gyro[gyro_no].bEnabled)
                {
                    SensorStatus g = NEDMUtilities.ConvertStatusIndicatorFlag(sensorStatus.Gyro[gyro_no].Status);
                    switch (gyro)
                    {
                        case SensorStatus.Reduced:
                            if (g == SensorStatus.Normal)
                                gyro = g;
                            break;
                        case SensorStatus.Unknown:
                            if (g == SensorStatus.Normal || g == SensorStatus.Reduced)
                                gyro = g;
                            break;
                        case SensorStatus.Invalid:
                            gyro = g;
                            break;
                    }
                }
            }

            // Extract the Link data
            var linkStatus = SensorStatus.Invalid;
            // Unlike the gyros, links are not ranked. Each enabled link overwrites the previous
            // one, so the last enabled link decides, and Invalid stays when none is enabled.
            for (int dgnss_no = 0; dgnss_no < sensorStatus.Link.Length; dgnss_no++)
            {
                if (sensorStatus.Link[dgnss_no].bEnabled)
                {
                    linkStatus = NEDMUtilities.ConvertStatusIndicatorFlag(sensorStatus.Link[dgnss_no].Status);
                }
            }

            // Update
            return this.Update(tempGnssList.ToArray(), gyro, imu, linkStatus);
        }


        public SensorStatus IMUStatus
        {
            get
            {
                return this._imuStatus; ;
            }
        }

        public SensorStatus GyroStatus
        {
            get
            {
                return this._gyroStatus;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so a reference held by a caller reflects later updates,
        /// and changes made through it alter the model.
        /// </summary>
        public IList<SensorStatus> GNSSStatus
        {
            get
            {
                return this._gnssStatusCollection;
            }
        }

        public SensorStatus DGNSSLinkStatus
        {
            get
            {
                return this._linkStatus;
            }
        }
    }
}
