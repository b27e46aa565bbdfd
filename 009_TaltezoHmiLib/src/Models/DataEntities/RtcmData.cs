/*
 * Holds RTCM correction state: baseline and age limits per constellation, station counters set by
 * the caller, and a list of RtcmStation objects built from raw SxRtcmStationInfo records.
 * AddStation converts each record, decoding its system and frequency bytes into CorrectionType
 * flags and linking the station back to this object through ParentData. ClearStations empties the
 * list so it can be refilled. CorrectionSignalData reads ActiveStationCount, Stations, MaxGpsAge
 * and MaxGlonassAge to compute per-link correction ages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.Services.Conversion;
using Taltezo.Services.DataStructures.DapSwLib;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Contains signal data specific to RTCM format signals.
    /// </summary>
    public class RtcmData : CorrectionSignalBase
    {
        #region Private fields

        private byte _seqNo;
        private double _maxGpsBaseline;
        private double _maxGlonassBaseline;
        /// <summary>
        /// The age limits hold int.MinValue until set; CorrectionSignalData copies MaxGpsAge or
        /// MaxGlonassAge into a link's timeout limit, so an unset limit reaches the link as
        /// int.MinValue.
        /// </summary>
        private int _maxGpsAge;
        private int _maxGlonassAge;
        private int _maxStationAge;
        private List<RtcmStation> _stations;
        /// <summary>
        /// These counters are plain settable values and are not derived from the station list; only
        /// StationCount is computed from it.
        /// </summary>
        private int _expectedStationCount;
        private int _activeStationCount;
        private int _gpsStationCount;
        private int _glonassStationCount;
        private int _activeGpsStationCount;
        private int _activeGlonassStationCount;
        private int _timedOutGpsStationCount;
        private int _timedOutGlonassStationCount;

        #endregion
        #region Constructors

        public RtcmData()
            : base()
        {
            _seqNo = 0;
            // Baselines start as NaN and age limits as int.MinValue rather than zero.
            _maxGpsBaseline = double.NaN;
            _maxGlonassBaseline = double.NaN;
            _maxGpsAge = int.MinValue;
            _maxGlonassAge = int.MinValue;
            _maxStationAge = int.MinValue;
            _stations = new List<RtcmStation>();
            _expectedStationCount = 0;
            _gpsStationCount = 0;
            _glonassStationCount = 0;
            _activeGlonassStationCount = 0;
            _activeGpsStationCount = 0;
            _timedOutGlonassStationCount = 0;
            _timedOutGpsStationCount = 0;
            _activeStationCount = 0;
        }

        #endregion
        #region Public properties

        public byte SeqNo
        {
            get { return _seqNo; }
            set { _seqNo = value; }
        }
        public double MaxGpsBaseline
        {
            get { return _maxGpsBaseline; }
            set { _maxGpsBaseline = value; }
        }
        public double MaxGlonassBaseline
        {
            get { return _maxGlonassBaseline; }
            set { _maxGlonassBaseline = value; }
        }
        public int MaxGpsAge
        {
            get { return _maxGpsAge; }
            set { _maxGpsAge = value; }
        }
        public int MaxGlonassAge
        {
            get { return _maxGlonassAge; }
            set { _maxGlonassAge = value; }
        }
        public int MaxStationAge
        {
            get { return _maxStationAge; }
            set { _maxStationAge = value; }
        }
        /// <summary>
        /// Gets a <see cref="RtcmStation"/> collection.
        /// Removing data from the returned collection is not allowed.
        /// </summary>
        /// <remarks>
        /// The collection is both enumerable and indexable.
        /// </remarks>
        public System.Collections.ObjectModel.ReadOnlyCollection<RtcmStation> Stations
        {
            // AsReadOnly wraps the live list without copying, so later AddStation or ClearStations
            // calls show through a collection returned earlier, and enumerating it during such a
            // call throws.
            get { return _stations.AsReadOnly(); }
        }
        public int StationCount
        {
            get { return _stations.Count; }
        }
        public int ExpectedStationCount
        {
            get { return _expectedStationCount; }
            set { _expectedStationCount = value; }
        }
        public int GpsStationCount
        {
            get { return _gpsStationCount; }
            set { _gpsStationCount = value; }
        }
        public int GlonassStationCount
        {
            get { return _glonassStationCount; }
            set { _glonassStationCount = value; }
        }
        public int ActiveGpsStationCount
        {
            get { return _activeGpsStationCount; }
            set { _activeGpsStationCount = value; }
        }
        public int ActiveGlonassStationCount
        {
            get { return _activeGlonassStationCount; }
            set { _activeGlonassStationCount = value; }
        }
        public int TimedOutGpsStationCount
        {
            get { return _timedOutGpsStationCount; }
            set { _timedOutGpsStationCount = value; }
        }
        public int TimedOutGlonassStationCount
        {
            get { return _timedOutGlonassStationCount; }
            set { _timedOutGlonassStationCount = value; }
        }
        public int ActiveStationCount
        {
            get { return _activeStationCount; }
            set { _activeStationCount = value; }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Appends the converted station and returns it. A distance of exactly -1.0 is stored as
        /// NaN, while every other value, including other negatives, passes through. The status byte
        /// is cast directly to ReferenceStationStatus flags, and the name buffer is converted by
        /// Strings.SxByteBufferToString.
        /// </summary>
        public RtcmStation AddStation(SxRtcmStationInfo sxStation)
        {
            RtcmStation newStation = new RtcmStation();
            newStation.Id = sxStation.hStationId;
            newStation.Type = CorrectionTypeFromRtcmSystemAndFreq(sxStation.cGnssSystem, sxStation.cFreq);
            newStation.LinkId = sxStation.cLinkId;
            newStation.Health = sxStation.hHealth;
            newStation.ParentData = this;
            newStation.LastCorrectionUpdate = sxStation.dDicTime;
            newStation.Position = sxStation.StationPos;
            newStation.Distance = (sxStation.dDistance != -1.0) ? sxStation.dDistance : double.NaN;
            newStation.NumSatellites = sxStation.cDicSats;
            newStation.Status = (ReferenceStationStatus)sxStation.cStatus;
            newStation.Name = Strings.SxByteBufferToString(sxStation.szName);
            _stations.Add(newStation);
            return newStation;
        }
        public void ClearStations()
        {
            _stations.Clear();
        }

        #endregion
        #region Private methods

        /// <summary>
        /// The system byte gives GPS for 0x01 or GLONASS for 0x02, and None for anything else
        /// including 0x03. L1 is then ORed in for frequency bit 0x01 and L2 for bit 0x02. For
        /// example, system 0x02 with frequency 0x03 gives GLONASS | L1 | L2, and system 0x03 with
        /// frequency 0x01 gives None | L1.
        /// </summary>
        private CorrectionType CorrectionTypeFromRtcmSystemAndFreq(byte system, byte freq)
        {
            CorrectionType ctype;
            switch (system)
            {
                case 0x01:
                    ctype = CorrectionType.GPS;
                    break;
                case 0x02:
                    ctype = CorrectionType.GLONASS;
                    break;
                case 0x03:
                    ctype = CorrectionType.None;
                    break;
                default:
                    ctype = CorrectionType.None;
                    break;
            }

            if ((freq & 0x01) != 0)
                ctype |= CorrectionType.L1;
            if ((freq & 0x02) != 0)
                ctype |= CorrectionType.L2;
            return ctype;
        }

        #endregion
    }
}
