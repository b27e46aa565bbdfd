using System.Collections.Generic;
using Taltezo.Services;
using Taltezo.Services.DataStructures;
using Taltezo.Services.DataStructures.DapSwLib;
using Taltezo.Services.GeoLib;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.Models.NavEngine;
using Taltezo.UI.Drawing;
using Cart = Taltezo.Services.GeoLib.Cart;
using Taltezo.Services.Conversion;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Represents a GPS receiver, typically a Seatrac system.
    /// </summary>
    public class SeatrackTarget : Target
    {
        /// <summary>
        /// Until the first successful Update, the doubles stay NaN, the timeslot stays int.MinValue
        /// and the firmware strings stay empty.
        /// </summary>
        private double tt = double.NaN;
        private double hdop = double.NaN;
        private int signalNoiseRatio;
        private int fixtype;
        private byte heightaid;
        private int sats_used;
        private int nof_sats;
        private double dist = double.NaN;
        private double bearing = double.NaN;
        private double relativeHeight = double.NaN;
        private double interval = double.NaN;
        private double xdev = double.NaN;
        private double accuracy = double.NaN;
        private Services.GeoLib.Geog absPosition;
        private float voltage = float.NaN;
        private string gpsRecFw = string.Empty;
        private string fwVersion = string.Empty;
        private SeatrackTarget.Satellite[] satellites;
        private int timeslot = int.MinValue;

        /// <summary>
        /// Constructs a new target of the given kind.
        /// </summary>
        public SeatrackTarget(ITargetId id)
            : base(id, TargetSource.Engine)
        {
        }


        /// <summary>
        /// Distance to the remote
        /// </summary>
        public double Distance
        {
            get { return dist; }
        }

        /// <summary>
        /// Bearing to remote
        /// </summary>
        public double Bearing
        {
            get { return bearing; }
        }

        /// <summary>
        /// Relative height to the remote
        /// </summary>
        public double RelativeHeight
        {
            get { return relativeHeight; }
        }

        /// <summary>
        /// Gets the current update interval.
        /// </summary>
        public double Interval
        {
            get { return interval; }
        }

        /// <summary>
        /// Signal to noise ratio
        /// </summary>
        public int SignalNoiseRatio
        {
            get { return signalNoiseRatio; }
        }

        /// <summary>
        /// Horizontal dilution of precision (GPS)
        /// </summary>
        public double HDOP
        {
            get { return hdop; }
        }

        /// <summary>
        /// Cross deviation error
        /// </summary>
        public double XDev
        {
            get { return xdev; }
        }

        /// <summary>
        /// Accuracy?
        /// </summary>
        public double Accuracy
        {
            get { return accuracy; }
        }

        /// <summary>
        /// Seatrack responder timeslot
        /// </summary>
        public int Timeslot
        {
            get { return timeslot; }
        }

        /// <summary>
        /// Seatrac responder voltage 
        /// </summary>
        public float Voltage
        {
            get { return voltage; }
        }

        /// <summary>
        /// Seatrac responder GPS receiver firmware version
        /// </summary>
        public string GpsReceiverFirmware
        {
            get { return gpsRecFw; }
        }

        /// <summary>
        /// Seatrac responder firmware version
        /// </summary>
        public string FirmwareVersion
        {
            get { return fwVersion; }
        }

        /// <summary>
        /// Seatrac responder GPS FixType
        /// </summary>
        public int FixType
        {
            get { return fixtype; }
        }

        /// <summary>
        /// Gets the height aiding value.
        /// </summary>
        public byte HeightAiding
        {
            get { return heightaid; }
        }

        /// <summary>
        /// Gets the number of satellites currently in use.
        /// </summary>
        public int SatellitesInUse
        {
            get { return sats_used; }
        }

        /// <summary>
        /// Gets the total number of satellites tracked.
        /// </summary>
        public int TotalSatellites
        {
            get { return nof_sats; }
        }


        /// <summary>
        /// Gets the absolute position as calculated by the responder
        /// </summary>
        public Geog AbsPosition
        {
            get { return absPosition; }
            set { absPosition = value; }
        }

        /// <summary>
        /// Clones the target
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // A new instance with the same ID, with state transferred through the base CopyFrom.
            SeatrackTarget t = new SeatrackTarget(ID);
            t.CopyFrom(this);
            return t;
        }

        /// <summary>
        /// Updates the properties of this source using new information.
        /// </summary>
        /// <param name="ssi">The new information.</param>
        /// <returns><b>true</b> if the source was updated; false if the update did not concern this source.</returns>
        public bool Update(SxSeatrackInfo ssi)
        {
            // A report for another responder (different hId) returns false and leaves every field
            // unchanged.
            if (!ID.Equals(new SeatrackTargetId(ssi.Result.hId)))
            {
                return false;
            }

            SeatrackTargetId sId = ID as SeatrackTargetId;

            // The logical id is refreshed from each report. Name follows it, or falls back to "#"
            // plus the numeric id when the logical id is empty.
            string intid = ENFormat.ByteArrayToString(ssi.Result.szId);
            if (!string.Equals(sId.LogicalId, intid))
                sId.LogicalId = intid;

            // Get the name from the logical id
            if (!string.IsNullOrEmpty(sId.LogicalId))
                this.Name = sId.LogicalId;
            else
                this.Name = String.Format("#{0}", sId.Id);

            // update the monitoring point so the bearing calcultions will be OK...
            MonitoringPoint defaultPoint =
                new MonitoringPoint(MonitoringPointID.Origin, Name, new Cart(0, 0, 0));
            // Monitoring points are rebuilt on every report. A single primary point at the origin
            // serves as both the monitoring point and the reference point.
            ClearMonitoringPoints();
            AddMonitoringPoint(defaultPoint);
            SelectedMonitoringPoint = defaultPoint;
            SelectedReferencePoint = defaultPoint;

            // Any report for this responder clears a previous timeout before the position is set.
            HasTimedOut = false;
            // The reported dTime is used as the position time. The same gAbsPos also fills
            // AbsPosition below.
            SetPosition(new Geog(ssi.Result.gAbsPos.lat, ssi.Result.gAbsPos.lon, ssi.Result.gAbsPos.hgt), ssi.Result.dTime);
            tt = ssi.Result.dTime;
            hdop = ssi.Result.dHdop;
            fixtype = ssi.Result.cFixType;
            heightaid = ssi.Result.btPosAltAid;
            sats_used = ssi.Result.hNsatused;
            nof_sats = ssi.Result.hNsatTracked;
            bearing = ssi.Result.dBearing;
            relativeHeight = ssi.Result.dRelHgt;
            interval = ssi.MiscInfo.dUpdateRate;
            // Only the first entry of abtFiltSnGPS is kept.
            signalNoiseRatio = ssi.MiscInfo.abtFiltSnGPS[0];
            dist = ssi.Result.dRangeRed; 
            xdev = ssi.Result.dVarXY;
            accuracy = ssi.Result.fAccRel;
            absPosition = new Geog(ssi.Result.gAbsPos.lat, ssi.Result.gAbsPos.lon, ssi.Result.gAbsPos.hgt);

            
            if (satellites == null)
            {
                // The array is sized by the first report only and reused afterwards. ahPrn and
                // abInuse are read pairwise by index.
                satellites = new SeatrackTarget.Satellite[ssi.Result.ahPrn.Length];
            }

            for (int i = 0; i < ssi.Result.ahPrn.Length; i++)
            {
                satellites[i] = new SeatrackTarget.Satellite(ssi.Result.ahPrn[i], ssi.Result.abInuse[i]);
            }

            // Status info
            voltage = ssi.Status.fVoltage; 
            gpsRecFw = ENFormat.ByteArrayToString(ssi.Status.szGpsRecSwVer); 
            fwVersion = ENFormat.ByteArrayToString(ssi.Status.szCpuSwVer);

            // Config info
            timeslot = Convert.ToInt32(ssi.Config.uchSlot);

            return true;
        }

        /// <summary>
        /// Gets a collection of satellites tracked. 
        /// </summary>
        public ReadOnlyCollection<Satellite> Satellites
        {
            get
            {
                // Builds a new read-only copy on each call. Call this only after a successful
                // Update, because before that the array is null and ToList throws
                // ArgumentNullException.
                return satellites.ToList().AsReadOnly() ;
            }
        }

        /// <summary>
        /// PRN for satellite in use
        /// </summary>
        public struct Satellite
        {
            #region Private fields
            
            private short prn;
            private bool used;
            #endregion

            /// <summary>
            /// Satellite is a value type, so setting PRN or InUse on an element read from
            /// Satellites changes only that copy.
            /// </summary>
            public Satellite(short prn, bool inuse)
            {
                this.prn = prn;
                this.used = inuse;
            }

            public short PRN
            {
                get { return prn; }
                set { prn = value; }
            }

            public bool InUse
            {
                get { return used; }
                set { used = value; }
            }
        }
    }
}
