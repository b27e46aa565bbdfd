/*
 * Holds RTK correction state: a sequence number, caller-set expected and active station counts,
 * and a list of RtkStation objects that AddStation converts from raw SxRtkStationInfo records.
 * ClearStations empties the list before it is refilled, and StationCount is the only count taken
 * from the list itself.
 */
using System.Collections.Generic;
using System.Linq;
using Taltezo.Services.Conversion;
using Taltezo.Services.DataStructures.DapSwLib;
using Taltezo.Services.DataStructures.DapNavEngine;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Contains signal data specific to RTK signals.
    /// </summary>
    public class RtkData : CorrectionSignalBase
    {
        #region Private fields

        private byte _seqNo;
        private List<RtkStation> _stations;
        private int _expectedStationCount;
        private int _activeStationCount;

        #endregion
        #region Constructors

        public RtkData()
            : base()
        {
            _seqNo = 0;
            _stations = new List<RtkStation>();
            _expectedStationCount = 0;
            _activeStationCount = 0;
        }

        #endregion
        #region Public properties

        public byte SeqNo
        {
            get { return _seqNo; }
            set { _seqNo = value; }
        }

        /// <summary>
        /// Gets a <see cref="RtkStation"/> collection.
        /// Removing data from the returned collection is not allowed.
        /// </summary>
        /// <remarks>
        /// The collection is both enumerable and indexable.
        /// </remarks>
        public System.Collections.ObjectModel.ReadOnlyCollection<RtkStation> Stations
        {
            // A non-copying read-only view of the live list, so later additions and clears show
            // through it.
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
        public int ActiveStationCount
        {
            get { return _activeStationCount; }
            set { _activeStationCount = value; }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Distance and age are copied as given, with no sentinel mapping, and the decoded type is
        /// stored through CorrType.
        /// </summary>
        public RtkStation AddStation(SxRtkStationInfo sxStation)
        {
            RtkStation newStation = new RtkStation();
            newStation.Id = sxStation.hId;
            newStation.Health = sxStation.hHealth;
            newStation.Distance = sxStation.fDistance;
            newStation.NumSatellites = sxStation.btSatellites;
            newStation.CorrType = ToCorrectionType(sxStation.uhType);
            newStation.Age = sxStation.fAge;
            newStation.LinkName = Strings.SxByteBufferToString(sxStation.szLinkname);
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
        /// Bit 0x10 selects GPS and takes precedence over bit 0x20 for GLONASS, and bits 0x01 and
        /// 0x02 add L1 and L2. So 0x31 yields GPS | L1 because 0x20 is ignored once 0x10 is set,
        /// and 0x03 alone yields None | L1 | L2.
        /// </summary>
        private CorrectionType ToCorrectionType(ushort type)
        {
            CorrectionType ctype = CorrectionType.None;
            if ((type & 0x10) != 0)
                ctype = CorrectionType.GPS;
            else if ((type & 0x20) != 0)
                ctype = CorrectionType.GLONASS;
            if ((type & 0x01) != 0)
                ctype |= CorrectionType.L1;
            if ((type & 0x02) != 0)
                ctype |= CorrectionType.L2;
            return ctype;
        }

        #endregion
    }
}
