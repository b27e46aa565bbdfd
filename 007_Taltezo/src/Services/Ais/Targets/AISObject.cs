using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Ais.Targets
{
    /// <summary>
    /// Base of every AIS target (vessel, base station, AtoN, SAR aircraft): the time of its last
    /// message, where it was received from, and the text forms of the decoded fields.
    /// </summary>
    public abstract class AISObject
    {
        private DateTime timestamp = DateTime.MinValue;

        /// <summary>
        /// When set, target time stamps follow the AIS time (ZDA or base station reports) once it
        /// is valid, and AisMessageStore holds back other messages until then.
        /// </summary>
        public static bool UseAisTime { get; set; }

        public abstract uint MMSI { get; set; }

        /// <summary>
        /// True when the target has not reported within its reporting interval.
        /// </summary>
        public abstract bool TimedOut { get; }

        public abstract string ToolTipText { get; }

        /// <summary>
        /// Takes an addressed or broadcast message sent by or to this target. The base keeps
        /// nothing; targets that use such messages override this.
        /// </summary>
        public virtual void AddMessage(AisMessage msg)
        {
        }

        /// <summary>
        /// Address of the receiver the last message came through.
        /// </summary>
        public string SourceIP { get; set; }

        /// <summary>
        /// Address of the receiver that reported this target as its own (VDO).
        /// </summary>
        public string VDOSourceIP { get; set; }

        /// <summary>
        /// True when the last message came from a satellite receiver.
        /// </summary>
        public bool SatelliteSource { get; set; }

        /// <summary>
        /// Age in seconds after which the target counts as lost.
        /// </summary>
        public int TargetLostTimeout { get; set; }

        public int SatTargetLostTimeout { get; set; }

        /// <summary>
        /// UTC time of the last message; DateTime.MinValue before the first.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timestamp; }
        }

        /// <summary>
        /// Local time of the last message.
        /// </summary>
        public DateTime LastMessage
        {
            get { return timestamp.ToLocalTime(); }
        }

        /// <summary>
        /// Seconds since the last message.
        /// </summary>
        public double AgeOfLastMessage
        {
            get { return (Now - timestamp).TotalSeconds; }
        }

        /// <summary>
        /// Marks that a message has just arrived for this target.
        /// </summary>
        protected void UpdateTS()
        {
            timestamp = Now;
        }

        private static DateTime Now
        {
            get
            {
                if (UseAisTime && AisTime.Instance.IsValid)
                    return AisTime.Instance.GetAdjustedTime(GPSTime.UtcNow);
                return GPSTime.UtcNow;
            }
        }

        /// <summary>
        /// A latitude or longitude in radians as text, in degrees and minutes or in decimal
        /// degrees, with its hemisphere.
        /// </summary>
        protected static string PositionToString(double rad, bool longitude, bool minutes)
        {
            double deg = Units.RadToDeg(rad);
            if (minutes)
                return longitude ? Strings.LongitudeToString(deg) : Strings.LatitudeToString(deg);
            string hemisphere = longitude ? (deg >= 0 ? "E " : "W ") : (deg >= 0 ? "N " : "S ");
            return hemisphere + ENFormat.DoubleToString(Math.Abs(deg), "0.00000");
        }

        /// <summary>
        /// Course in radians as degrees; "N/A" for 2*pi, the "not available" value.
        /// </summary>
        protected static string CourseToString(double rad)
        {
            if (double.IsNaN(rad) || rad >= 2 * Math.PI)
                return "N/A";
            return ENFormat.DoubleToString(Units.RadToDeg(rad), "0.0");
        }

        /// <summary>
        /// Speed in m/s in the configured speed unit.
        /// </summary>
        protected static string SpeedToString(double mps)
        {
            return Speed.FormatSpeed(mps);
        }

        /// <summary>
        /// True heading in degrees; "N/A" for 511, the "not available" value.
        /// </summary>
        protected static string HeadingToString(double hdg)
        {
            if (hdg > 359)
                return "N/A";
            return hdg.ToString("0");
        }

        protected static string NavStatusToString(AisNavigationalStatus status)
        {
            switch (status)
            {
                case AisNavigationalStatus.UnderWayUsingEngine: return "Under way using engine";
                case AisNavigationalStatus.AtAnchor: return "At anchor";
                case AisNavigationalStatus.NotUnderCommand: return "Not under command";
                case AisNavigationalStatus.RestrictedManoeuvrability: return "Restricted manoeuvrability";
                case AisNavigationalStatus.ConstrainedByHerDrahght: return "Constrained by her draught";
                case AisNavigationalStatus.Moored: return "Moored";
                case AisNavigationalStatus.Aground: return "Aground";
                case AisNavigationalStatus.EngagedInFishing: return "Engaged in fishing";
                case AisNavigationalStatus.UnderWaySailing: return "Under way sailing";
                case AisNavigationalStatus.Default: return "Not defined";
                default: return "Reserved (" + (int)status + ")";
            }
        }

        /// <summary>
        /// Type of ship and cargo by its two digits: the first gives the kind of ship, the second
        /// the hazard category or the special craft.
        /// </summary>
        protected static string CargoAndShipToString(int cargo)
        {
            string[] special = { "Fishing", "Towing", "Towing, large tow", "Dredging or underwater operations",
                "Diving operations", "Military operations", "Sailing", "Pleasure craft" };
            string[] craft = { "Pilot vessel", "Search and rescue vessel", "Tug", "Port tender",
                "Anti-pollution vessel", "Law enforcement vessel", "Local vessel", "Local vessel",
                "Medical transport", "Ship according to RR Resolution No. 18" };
            string[] category = { "", ", hazard A", ", hazard B", ", hazard C", ", hazard D" };
            int first = cargo / 10;
            int second = cargo % 10;
            switch (first)
            {
                case 2: return "Wing in ground" + (second < 5 ? category[second] : "");
                case 3: return second < special.Length ? special[second] : "Reserved";
                case 4: return "High speed craft" + (second < 5 ? category[second] : "");
                case 5: return craft[second];
                case 6: return "Passenger ship" + (second < 5 ? category[second] : "");
                case 7: return "Cargo ship" + (second < 5 ? category[second] : "");
                case 8: return "Tanker" + (second < 5 ? category[second] : "");
                case 9: return "Other type" + (second < 5 ? category[second] : "");
                default: return cargo == 0 ? "Not available" : "Reserved";
            }
        }

        protected static string FixDeviceToString(AisPosFixDevice device)
        {
            switch (device)
            {
                case AisPosFixDevice.GPS: return "GPS";
                case AisPosFixDevice.GLONASS: return "GLONASS";
                case AisPosFixDevice.GPS_GLONASS: return "Combined GPS/GLONASS";
                case AisPosFixDevice.LoranC: return "Loran-C";
                case AisPosFixDevice.Chayka: return "Chayka";
                case AisPosFixDevice.Integrated: return "Integrated navigation system";
                case AisPosFixDevice.Surveyed: return "Surveyed";
                case AisPosFixDevice.Galileo: return "Galileo";
                case AisPosFixDevice.IntGNSS: return "Internal GNSS";
                default: return "Undefined";
            }
        }

        protected static string AccuracyToString(AisPositionAccuracy accuracy)
        {
            switch (accuracy)
            {
                case AisPositionAccuracy.High: return "High (< 10 m)";
                case AisPositionAccuracy.Low: return "Low (> 10 m)";
                default: return "Undefined";
            }
        }

        protected static string RAIMToString(bool raim)
        {
            return raim ? "In use" : "Not in use";
        }
    }
}
