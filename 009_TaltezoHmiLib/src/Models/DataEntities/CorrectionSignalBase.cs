namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Base of the correction data of one kind (RTCM, RTK): the time tag (GPS seconds) of the
    /// data set.
    /// </summary>
    public abstract class CorrectionSignalBase
    {
        protected CorrectionSignalBase()
        {
            TimeTag = double.NaN;
        }

        public double TimeTag { get; set; }
    }

    /// <summary>
    /// One RTCM reference station of the correction data.
    /// </summary>
    public class RtcmStation
    {
        public RtcmStation()
        {
            Distance = double.NaN;
            LastCorrectionUpdate = double.NaN;
            Name = string.Empty;
        }

        public short Id { get; set; }
        public CorrectionType Type { get; set; }
        public int LinkId { get; set; }
        public short Health { get; set; }
        public RtcmData ParentData { get; set; }
        /// <summary>GPS time (s) of the station's last differential correction.</summary>
        public double LastCorrectionUpdate { get; set; }
        public Taltezo.Services.GeoLib.Geog Position { get; set; }
        public double Distance { get; set; }
        public int NumSatellites { get; set; }
        public ReferenceStationStatus Status { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Seconds from the last correction to the data set's time tag; -1 when either is unknown.
        /// </summary>
        public double CorrectionAge
        {
            get
            {
                double age = ParentData != null ? ParentData.TimeTag - LastCorrectionUpdate : double.NaN;
                return double.IsNaN(age) ? -1 : age;
            }
        }

        public bool IsGlonassStation
        {
            get { return (Type & CorrectionType.GLONASS) != 0; }
        }
    }

    /// <summary>
    /// HP/XP correction service state: its primary correction library.
    /// </summary>
    public class HpXpData
    {
        public HpXpData()
        {
            PrimaryDrametixLibrary = new DrametixLibrary();
        }

        public DrametixLibrary PrimaryDrametixLibrary { get; private set; }

        /// <summary>
        /// Age (s, negative while none) and age limit (s) of a library's corrections.
        /// </summary>
        public class DrametixLibrary
        {
            public DrametixLibrary()
            {
                Age = -1;
            }

            public double Age { get; set; }
            public int MaxAge { get; set; }
        }
    }

    /// <summary>
    /// SBAS corrections: the SBAS satellites, how many are in use and the age limit (s).
    /// </summary>
    public class SbasData
    {
        private readonly System.Collections.Generic.List<SbasSatelliteItem> _satellites = new System.Collections.Generic.List<SbasSatelliteItem>();

        public int NumberOfSatellitesInUse { get; set; }
        public int MaxAge { get; set; }

        public System.Collections.Generic.List<SbasSatelliteItem> Satellites
        {
            get { return _satellites; }
        }
    }

    /// <summary>
    /// An SBAS satellite: PRN, whether it is used and the age (s) of its fast corrections.
    /// </summary>
    public class SbasSatelliteItem
    {
        public int Prn { get; set; }
        public bool Used { get; set; }
        public double FastCorrectionAge { get; set; }
    }
}
