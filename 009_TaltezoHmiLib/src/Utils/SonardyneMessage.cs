using System;
using System.Globalization;

using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Utils
{
    #region Sonardyne specific message types
    /// <summary>
    /// Parses the SON ALL sentence. Status, the system time stamp and Source are set on every
    /// sentence without setting update. Field 8 is not read.
    /// </summary>
    internal class SonardyneMessage : RovMessage
    {
        #region Immutable Fields

        private const string MANUFACTURER = "SON";
        private const string FORMATTER = "ALL";

        #endregion Immutable Fields

        #region Properties

        /// <summary>
        /// Gets the type of vessel using the transducer for this telegram.
        /// </summary>
        public RovVesselType Type { get; private set; }

        /// <summary>
        /// Gets the offset of the transducer.
        /// </summary>
        public string Offset { get; private set; }

        /// <summary>
        /// Gets the current xyz position of the transducer provided with this telegram.
        /// </summary>
        public Cart Position { get; private set; }

        /// <summary>
        /// Gets the heading of the transducer.
        /// </summary>
        public double Heading { get; private set; }

        /// <summary>
        /// Gets the type of heading reported by the transducer.
        /// </summary>
        public SonardyneHeadingType HeadingType { get; private set; }

        /// <summary>
        /// Gets the vertical pitch of the transducer.
        /// </summary>
        public double Pitch { get; private set; }

        /// <summary>
        /// Gets the vertical roll of the transducer.
        /// </summary>
        public double Roll { get; private set; }

        /// <summary>
        /// Gets the velocity of the transducer.
        /// </summary>
        public double Velocity { get; private set; }

        /// <summary>
        /// Gets the manufacturer code for the message.
        /// </summary>
        protected override string Manufacturer
        {
            get { return MANUFACTURER; }
        }

        /// <summary>
        /// Gets the number of fields defined by the specification.
        /// </summary>
        /// <remarks>
        /// For GPS messages the fields has to be counted excluding the message identifier, but including empty fields.
        /// </remarks>
        protected override int FieldCount
        {
            get { return 15; }
        }

        /// <summary>
        /// Gets the formatter tag of the telegram.
        /// </summary>
        protected override string SentenceFormatter
        {
            get { return FORMATTER; }
        }

        #endregion Properties

        #region Methods

        #region RovMessage overrides
        /// <summary>
        /// Update values of the message from a parsed NMEA sentence.
        /// </summary>
        /// <param name="sentence">The NMEA sentence to extract message contents from.</param>
        /// <returns><code>true</code> if any message properties was updated.</returns>
        protected override bool UpdateMessage(NmeaSentence sentence)
        {
            // This starts false and base UpdateMessage is not called, so only the fields compared
            // below can report a change.
            bool update = false;

            // SON - format does not contain status, so set it as status good.
            Status = true;

            // Get the current time.
            SystemTimeStamp = GPSTime.UtcNow;

            // The source is always the offset.
            Source = RovTransducerSource.Offset;

            string vehicle = sentence[1];
            if (!String.Equals(VehicleCode, vehicle, StringComparison.OrdinalIgnoreCase))
            {
                VehicleCode = vehicle;
                update = true;

                // Type is re-derived only when the vehicle code changes (the comparison ignores
                // case), so a code differing only in case keeps the earlier Type.
                Type = SonardyneMessage.ParseVesselType(vehicle);
            }

            string offset = sentence[2];
            if (!String.Equals(Offset, offset, StringComparison.OrdinalIgnoreCase))
            {
                Offset = offset;
                update = true;
            }

            // Get the time stamp - auto-detect time format.
            string format = String.Empty;
            // If no format is detected or the parse fails, the previous TelegramTimeStamp is kept
            // and no update is reported.
            if (DetectTimeFormat(sentence[3], out format))
            {
                DateTime time = DateTime.MinValue;

                // Static parse using the detected format.
                if (DateTime.TryParseExact(sentence[3], format, ENFormat.FrameworkCulture,
                    DateTimeStyles.AssumeUniversal, out time))
                {
                    // With AssumeUniversal alone, TryParseExact returns local time, so this
                    // converts it back to UTC before comparing.
                    time = time.ToUniversalTime();
                    if (TelegramTimeStamp != time)
                    {
                        TelegramTimeStamp = time;
                        update = true;
                    }
                }
            }

            // Get the location.
            double northing = ENFormat.StringToDouble(sentence[4]);
            double easting = ENFormat.StringToDouble(sentence[5]);
            double depth = ENFormat.StringToDouble(sentence[6]);
            // Field 4 is northing and field 5 is easting, but easting is passed first.
            Cart location = new Cart(easting, northing, depth);
            if (Position != location)
            {
                Position = location;
                update = true;
            }

            // Get the heading.
            double heading = ENFormat.StringToDouble(sentence[7]);
            if (Heading != heading)
            {
                Heading = heading;
                update = true;
            }

            // Get the heading type.
            SonardyneHeadingType headingType = SonardyneMessage.ParseHeadingType(sentence[9]);
            if (HeadingType != headingType)
            {
                HeadingType = headingType;
                update = true;
            }

            // Get the pitch.
            double pitch = ENFormat.StringToDouble(sentence[10]);
            if (Pitch != pitch)
            {
                Pitch = pitch;
                update = true;
            }

            // Get the roll.
            double roll = ENFormat.StringToDouble(sentence[11]);
            if (Roll != roll)
            {
                Roll = roll;
                update = true;
            }

            // Get the velocity.
            double velocity = ENFormat.StringToDouble(sentence[12]);
            if (Velocity != velocity)
            {
                Velocity = velocity;
                update = true;
            }

            return update;
        }

        #endregion RovMessage overrides

        #region Static helper methods

        /// <summary>
        /// This is an upper-cased substring test, and HPR is checked first. A code containing both
        /// HPR and ROV gives Transponder, "rov2" gives Rov, and anything else gives Unknown.
        /// </summary>
        private static RovVesselType ParseVesselType(string vehicleCode)
        {
            string lowered = vehicleCode.ToUpperInvariant();

            if (lowered.Contains("HPR"))
            {
                return RovVesselType.Transponder;
            }
            else if (lowered.Contains("ROV"))
            {
                return RovVesselType.Rov;
            }

            return RovVesselType.Unknown;
        }

        /// <summary>
        /// G, T or M in any case. Any other text gives Unknown.
        /// </summary>
        private static SonardyneHeadingType ParseHeadingType(string candidate)
        {
            SonardyneHeadingType headingType = SonardyneHeadingType.Unknown;

            if (String.Equals(candidate, "G", StringComparison.OrdinalIgnoreCase))
            {
                headingType = SonardyneHeadingType.Grid;
            }
            else if (String.Equals(candidate, "T", StringComparison.OrdinalIgnoreCase))
            {
                headingType = SonardyneHeadingType.True;
            }
            else if (String.Equals(candidate, "M", StringComparison.OrdinalIgnoreCase))
            {
                headingType = SonardyneHeadingType.Magnetic;
            }

            return headingType;
        }

        #endregion Static helper methods

        #endregion Methods
    }
    #endregion Sonardyne specific message types
}
