/*
 * Turns parsed NMEA sentences from an acoustic positioning system into ROV message objects. SNS
 * carries attitude and heading, SSB carries a position in one of several coordinate systems plus
 * optional extra data, and SSD carries position together with attitude. Each message class gives
 * its base class a sentence formatter and field count. Its UpdateMessage override starts from the
 * base result, then compares each freshly parsed field with the stored property and assigns it
 * only when different, so the returned flag tells the caller whether anything changed.
 * AposRovUtility maps the single-letter codes to enums and error codes to short and long text.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;
using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;
using System.Runtime.CompilerServices;

namespace Taltezo.HmiLib.Utils
{
    #region SNS
    /// <summary>
    /// Attitude sentence. It decodes the transducer source from field 13 and roll, pitch, heave and
    /// heading from fields 5 to 8.
    /// </summary>
    internal class RovSnsMessage : AposRovMessage
    {
        private const string FORMATTER = "SNS";

        #region Properties

        /// <summary>
        /// Gets the roll reported in the message, in degrees.
        /// </summary>
        public double Roll
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the pitch reported in the message, in degrees.
        /// </summary>
        public double Pitch
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the heave reported in the message, in meters.
        /// </summary>
        public double Heave
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the heading reported in the message, in degrees.
        /// </summary>
        public double Heading
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the number of fields defined by the specification.
        /// </summary>
        /// <remarks>
        /// For NMEA messages the fields has to be counted excluding the message identifer and checksum, including
        /// empty fields.
        /// </remarks>
        protected override int FieldCount
        {
            get
            {
                // Counts 14 fields, so index 13 is the last one read.
                return 14;
            }
        }

        protected override string SentenceFormatter
        {
            get 
            {
                return RovSnsMessage.FORMATTER;
            }
        }
        #endregion
        #region Methods
        protected override bool UpdateMessage(NmeaSentence sentence)
        {
            // Changes detected by the base parse carry through, because later steps only ever set
            // the flag to true.
            bool update = base.UpdateMessage(sentence);

            // Status is set on every sentence but never raises the update flag, so a status change
            // alone does not make this method return true.
            Status = true;

            // Process transducer source.
            RovTransducerSource source = TransducerFromMessage(sentence);
            if(Source != source)
            {
                Source = source;
                update = true;
            }

            // Process roll (XXV).

            double roll = ENFormat.StringToDouble(sentence[5]);
            // Each value is parsed with ENFormat.StringToDouble. The compare-then-assign pattern
            // means a repeated identical sentence returns only the base result.
            if(Roll != roll)
            {
                Roll = roll;
                update = true;
            }

            // Process pitch (XXW).

            double pitch = ENFormat.StringToDouble(sentence[6]);
            if(Pitch != pitch)
            {
                Pitch = pitch;
                update = true;
            }

            // Process heave (XXZ)

            double heave = ENFormat.StringToDouble(sentence[7]);
            if(Heave != heave)
            {
                Heave = heave;
                update = true;
            }

            // Process heading (XXX).

            double head = ENFormat.StringToDouble(sentence[8]);
            if(Heading != head)
            {
                Heading = head;
                update = true;
            }

            return update;
        }
        private static RovTransducerSource TransducerFromMessage(NmeaSentence sentence)
        {
            RovTransducerSource src = RovTransducerSource.Unknown;
            // Field 13 must be exactly one M or S followed by three digits, in any case. "M123"
            // gives Master and "s007" gives Combined, while "M12", "X123" or an empty field give
            // Unknown.
            Match match = Regex.Match(
                sentence[13], "^(?<MasterSlave>[MS])(?<Identifier>\\d{3})$", RegexOptions.IgnoreCase);
            if(match.Success)
            {
                // The pattern only admits M or S, so a successful match always lands in one of the
                // two branches.
                if(String.Equals(match.Groups["MasterSlave"].Value, "M", StringComparison.OrdinalIgnoreCase))
                {
                    src = RovTransducerSource.Master;
                }
                else if(String.Equals(match.Groups["MasterSlave"].Value, "S", StringComparison.OrdinalIgnoreCase))
                {
                    src = RovTransducerSource.Combined;
                }
            }

            return src;
        }


        #endregion
    }
    #endregion SNS
}

namespace Taltezo.HmiLib.Utils
{
    #region SSB
    /// <summary>
    /// Position sentence. It reads the measurement type, a position whose meaning depends on the
    /// coordinate system, and optional additional data in fields 12 to 14.
    /// </summary>
    internal class RovSsbMessage : AposRovPositionMessage
    {
        private const string FORMATTER = "SSB";

        #region Properties

        public AposRovMeasurementType MeasurementType
        {
            get;
            private set;
        }

        public AposRovAdditionalInformation AdditionalInformation
        {
            get;
            private set;
        }

        public double FirstAdditionalData
        {
            get;
            private set;
        }

        public double SecondAdditionalData
        {
            get;
            private set;
        }

        protected override int FieldCount
        {
            get
            {
                // Counts 15 fields, so index 14 is the last one read.
                return 15;
            }
        }

        protected override string SentenceFormatter
        {
            get
            {
                return RovSsbMessage.FORMATTER;
            }
        }

        #endregion Properties

        #region Methods

        protected override bool UpdateMessage(NmeaSentence sentence)
        {
            bool update = base.UpdateMessage(sentence);

            // Set only on SSB - for Combined source.
            Source = RovTransducerSource.Combined;

            // Process measurement type.

            AposRovMeasurementType measureType = AposRovUtility.ParseMeasurementType(sentence[7]);
            if(MeasurementType != measureType)
            {
                MeasurementType = measureType;
                update = true;
            }

            // Process position.

            bool isRelative = PositionIsRelative;
            // The value taken from PositionIsRelative is overwritten by the out parameter.
            // ParsePosition alone decides whether the position is relative.
            Cart location = RovSsbMessage.ParsePosition(sentence, out isRelative);
            if(PositionIsRelative != isRelative)
            {
                PositionIsRelative = isRelative;
                update = true;
            }

            if(Position != location)
            {
                Position = location;
                update = true;
            }

            // Process additional information.

            AposRovAdditionalInformation addInfo = AposRovUtility.ParseAdditionalInformation(sentence[12]);
            if(AdditionalInformation != addInfo)
            {
                AdditionalInformation = addInfo;
                update = true;
            }

            // Is there more info?

            if(addInfo != AposRovAdditionalInformation.None)
            {
                // Fields 13 and 14 are read only when field 12 names a kind of additional data.
                // Otherwise both data properties keep whatever the last sentence with data left in
                // them.
                double first = ENFormat.StringToDouble(sentence[13]);
                if(FirstAdditionalData != first)
                {
                    FirstAdditionalData = first;
                    update = true;
                }

                // Only Inclinometer supplies a second value. For other kinds the second value is
                // cleared to NaN. Double.IsNaN is used because NaN never equals itself, so a plain
                // comparison would flag a change on every sentence.
                if(addInfo == AposRovAdditionalInformation.Inclinometer)
                {
                    double second = ENFormat.StringToDouble(sentence[14]);
                    if(SecondAdditionalData != second)
                    {
                        SecondAdditionalData = second;
                        update = true;
                    }
                }
                else if(!Double.IsNaN(SecondAdditionalData))
                {
                    SecondAdditionalData = Double.NaN;
                    update = true;
                }
            }

            return update;
        }

        #endregion Methods

        #region Private Methods

        /// <summary>
        /// Field 5 selects the coordinate system, field 6 the orientation, fields 8 and 9 the two
        /// coordinates, and field 10 the depth. Combinations not handled below return Cart.Empty,
        /// as do an unknown system and a failed geographic conversion.
        /// </summary>
        private static Cart ParsePosition(NmeaSentence sentence, out bool positionIsRelative)
        {
            Cart location = Cart.Empty;
            positionIsRelative = false;

            // Get the values - different depending on coordinate system.

            AposRovCoordinateSystem coordinateSystem = AposRovUtility.ParseCoordinateSystem(sentence[5]);
            AposRovOrientation orientation = AposRovUtility.ParseOrientation(sentence[6]);

            double p1 = ENFormat.StringToDouble(sentence[8]);
            double p2 = ENFormat.StringToDouble(sentence[9]);
            double depth = ENFormat.StringToDouble(sentence[10]);
            double range = ENFormat.StringToDouble(sentence[11]);

            switch(coordinateSystem)
            {
            case AposRovCoordinateSystem.Polar:
                positionIsRelative = true;
                // Polar positions are relative and are handed to PolarToCarthesian with p1, p2 and
                // depth.
                location = PolarToCarthesian(p1, p2, depth);
                break;
            case AposRovCoordinateSystem.Carthesian:
                // The relative flag is set before the orientation switch. A Cartesian sentence
                // with an unrecognised orientation therefore returns Cart.Empty still marked
                // relative.
                positionIsRelative = true;
                switch(orientation)
                {
                case AposRovOrientation.HeadUp:
                    // p1 forward, p2 right, depth down
                    location = new Cart(p2, p1, depth);
                    break;
                case AposRovOrientation.North:
                    // p1 north, p2 west, depth down, for our use p1 and p2 should also be negated
                    location = new Cart(-p2, -p1, depth);
                    break;
                case AposRovOrientation.East:
                    // p1 east, p2 depth down, for our use p1 and p2 should also be negated 
                    location = new Cart(-p1, -p2, depth);
                    break;
                }
                break;
            case AposRovCoordinateSystem.UTM:
                positionIsRelative = false;
                // UTM positions are absolute. North orientation swaps p1 and p2, East keeps their
                // order, and HeadUp or Unknown leave Cart.Empty.
                switch(orientation)
                {
                case AposRovOrientation.North:
                    location = new Cart(p2, p1, depth);
                    break;
                case AposRovOrientation.East:
                    location = new Cart(p1, p2, depth);
                    break;
                }
                break;
            case AposRovCoordinateSystem.Radians:
                // Radians results stay absolute because positionIsRelative keeps its initial
                // false. The converted northing becomes the first component and easting the
                // second. If GeogToUtm does not report Success, the location stays Cart.Empty.
                double easting = 0.0;
                double northing = 0.0;

                // Try to convert from Lat/Lon to UTM.
                GeocalcResult result =
                    Geocalc.GeogToUtm(p1, p2, Double.NaN, ref northing, ref easting);
                if(result == GeocalcResult.Success)
                {
                    location = new Cart(northing, easting, depth);
                }
                break;
            }

            return location;
        }

        #endregion Private Methods
    }
    #endregion SSB
}

namespace Taltezo.HmiLib.Utils
{
    #region Utility
    /// <summary>
    /// Code lookups in this class compare case-insensitively. A null, empty or unmatched candidate
    /// falls through to the Unknown or None value.
    /// </summary>
    internal static class AposRovUtility
    {
        #region Methods
        /// <summary>
        /// Parses the specified candidate asnd returns the pertinent <see cref="AposRovCoordinateSystem"/>.
        /// </summary>
        /// <param name="candidate">A candidate value.</param>
        /// <returns>The corresponding <see cref="AposRovCoordinateSystem"/>.</returns>
        public static AposRovCoordinateSystem ParseCoordinateSystem(string candidate)
        {
            AposRovCoordinateSystem result = AposRovCoordinateSystem.Unknown;

            if(String.Equals(candidate, "C", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovCoordinateSystem.Carthesian;
            }
            else if(String.Equals(candidate, "P", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovCoordinateSystem.Polar;
            }
            else if(String.Equals(candidate, "U", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovCoordinateSystem.UTM;
            }
            else if(String.Equals(candidate, "R", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovCoordinateSystem.Radians;
            }

            return result;
        }

        /// <summary>
        /// Parses the specified candidate asnd returns the pertinent <see cref="AposRovOrientation"/>.
        /// </summary>
        /// <param name="candidate">A candidate value.</param>
        /// <returns>The corresponding <see cref="AposRovOrientation"/>.</returns>
        public static AposRovOrientation ParseOrientation(string candidate)
        {
            AposRovOrientation result = AposRovOrientation.Unknown;

            if(String.Equals(candidate, "H", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovOrientation.HeadUp;
            }
            else if(String.Equals(candidate, "N", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovOrientation.North;
            }
            else if(String.Equals(candidate, "E", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovOrientation.East;
            }

            return result;
        }
        /// <summary>
        /// Parses the specified candidate asnd returns the pertinent <see cref="AposRovErrorCode"/>.
        /// </summary>
        /// <param name="candidate">A candidate value.</param>
        /// <returns>The corresponding <see cref="AposRovErrorCode"/>.</returns>
        public static AposRovErrorCode ParseErrorCode(string candidate)
        {
            // Each enum value is tried in turn against its ErrorCodeToString text. For example,
            // "rej" returns Rej and "xyz" returns Unknown. A member without its own case in
            // ErrorCodeToString shares the "Unknown" text and cannot be reached from a distinct
            // short code.
            foreach(AposRovErrorCode error in Enum.GetValues(typeof(AposRovErrorCode)))
            {
                if(String.Equals(candidate, AposRovUtility.ErrorCodeToString(error),
                    StringComparison.OrdinalIgnoreCase))
                {
                    return error;
                }
            }

            return AposRovErrorCode.Unknown;
        }
        /// <summary>
        /// Parses the specified candidate asnd returns the pertinent <see cref="AposRovMeasurementType"/>.
        /// </summary>
        /// <param name="candidate">A candidate value.</param>
        /// <returns>The corresponding <see cref="AposRovMeasurementType"/>.</returns>
        public static AposRovMeasurementType ParseMeasurementType(string candidate)
        {
            AposRovMeasurementType result = AposRovMeasurementType.Unknown;

            if(String.Equals(candidate, "M", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovMeasurementType.Measured;
            }
            else if(String.Equals(candidate, "F", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovMeasurementType.Filtered;
            }
            else if(String.Equals(candidate, "P", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovMeasurementType.Predicted;
            }

            return result;
        }

        /// <summary>
        /// Parses the specified candidate asnd returns the pertinent <see cref="AposRovAdditionalInformation"/>.
        /// </summary>
        /// <param name="candidate">A candidate value.</param>
        /// <returns>The corresponding <see cref="AposRovAdditionalInformation"/>.</returns>
        public static AposRovAdditionalInformation ParseAdditionalInformation(string candidate)
        {
            // None is the fallback, so an empty or unrecognised field 12 makes RovSsbMessage skip
            // fields 13 and 14 entirely.
            AposRovAdditionalInformation result = AposRovAdditionalInformation.None;

            if(String.Equals(candidate, "C", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovAdditionalInformation.Compass;
            }
            else if(String.Equals(candidate, "I", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovAdditionalInformation.Inclinometer;
            }
            else if(String.Equals(candidate, "D", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovAdditionalInformation.Depth;
            }
            else if(String.Equals(candidate, "T", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovAdditionalInformation.TimeTransponderTransducer;
            }
            else if(String.Equals(candidate, "V", StringComparison.OrdinalIgnoreCase))
            {
                result = AposRovAdditionalInformation.Velocity;
            }

            return result;
        }

        /// <summary>
        /// Returns the short string corresponding with the specified <see cref="AposRovErrorCode"/>.
        /// </summary>
        /// <param name="error">The <see cref="AposRovErrorCode"/> to provide a description for.</param>
        /// <returns>The short string corresponding with the specified <see cref="AposRovErrorCode"/>.</returns>
        public static string ErrorCodeToString(AposRovErrorCode error)
        {
            // ParseErrorCode matches input against these texts, so changing one changes which
            // input is accepted.
            switch(error)
            {
            case AposRovErrorCode.NRy:
                return "NRy";
            case AposRovErrorCode.AmX:
                return "AmX";
            case AposRovErrorCode.AmY:
                return "AmY";
            case AposRovErrorCode.Rej:
                return "Rej";
            case AposRovErrorCode.Mi2:
                return "Mi2";
            case AposRovErrorCode.Mi3:
                return "Mi3";
            case AposRovErrorCode.Pre:
                return "Pre";
            case AposRovErrorCode.VRU:
                return "VRU";
            case AposRovErrorCode.GYR:
                return "GYR";
            case AposRovErrorCode.ATT:
                return "ATT";
            case AposRovErrorCode.ExD:
                return "ExD";
            case AposRovErrorCode.ExM:
                return "ExM";
            default:
                return "Unknown";
            }
        }

        /// <summary>
        /// Returns a more detailed string corresponding with the specified <see cref="AposRovErrorCode"/>.
        /// </summary>
        /// <param name="error">The <see cref="AposRovErrorCode"/> to provide a description for.</param>
        /// <returns>A more detailed string for the specified <see cref="AposRovErrorCode"/>.</returns>
        public static string ErrorCodeToLongString(AposRovErrorCode error)
        {
            switch(error)
            {
            case AposRovErrorCode.NRy:
                return "No reply is received";
            case AposRovErrorCode.AmX:
                return "Ambiguity error in the X direction";
            case AposRovErrorCode.AmY:
                return "Ambiguity error in the Y direction";
            case AposRovErrorCode.Rej:
                return "The position is measured OK, but rejected by the SW filter in either the transceiver or in the HSC 400";
            case AposRovErrorCode.Mi2:
                return "The second pulse of the Tp reply is missing";
            case AposRovErrorCode.Mi3:
                return "The third pulse of the Tp reply is missing";
            case AposRovErrorCode.Pre:
                return "No position is measured. The position is predicted by the Kalman filter in the operator station";
            case AposRovErrorCode.VRU:
                return "The VRU connected to the system has reported error";
            case AposRovErrorCode.GYR:
                return "The gyro connected to the system has reported error";
            case AposRovErrorCode.ATT:
                return "Attitude sensor (VRU or Gyro) connected to the system has reported error";
            case AposRovErrorCode.ExD:
                return "External depth used in calculation of position";
            case AposRovErrorCode.ExM:
                return "External depth wanted but not received";
            default:
                return "Unknown error";
            }
        }

        #endregion Methods
    }
    #endregion Utility
}

namespace Taltezo.HmiLib.Utils
{
    #region SSD
    /// <summary>
    /// Position and attitude sentence. It reads the transducer from field 5, the position from
    /// fields 6 to 8, and roll, pitch, heave and heading from fields 10 to 13.
    /// </summary>
    internal class RovSsdMessage : AposRovPositionMessage
    {
        private const string FORMATTER = "SSD";

        #region Properties

        public double Roll
        {
            get;
            private set;
        }

        public double Pitch
        {
            get;
            private set;
        }

        public double Heave
        {
            get;
            private set;
        }

        public double Heading
        {
            get;
            private set;
        }

        protected override int FieldCount
        {
            get
            {
                // Counts 16 fields, while index 13 is the highest one read here.
                return 16;
            }
        }

        protected override string SentenceFormatter
        {
            get
            {
                return RovSsdMessage.FORMATTER;
            }
        }

        #endregion Properties

        #region Methods

        protected override bool UpdateMessage(NmeaSentence sentence)
        {
            bool update = base.UpdateMessage(sentence);

            // Process transducer.

            RovTransducerSource source = RovSsdMessage.TransducerFromMessage(sentence);
            if(Source != source)
            {
                Source = source;
                update = true;
            }

            // Process position.

            Cart location = RovSsdMessage.ParsePosition(sentence);
            if(Position != location)
            {
                // The relative flag is written only when the position differs from the stored one,
                // and it is always set to true.
                PositionIsRelative = true;
                Position = location;
                update = true;
            }

            // Process roll.

            double roll = ENFormat.StringToDouble(sentence[10]);
            if(Roll != roll)
            {
                Roll = roll;
                update = true;
            }

            // Process pitch.

            double pitch = ENFormat.StringToDouble(sentence[11]);
            if(Pitch != pitch)
            {
                Pitch = pitch;
                update = true;
            }

            // Process heave.

            double heave = ENFormat.StringToDouble(sentence[12]);
            if(Heave != heave)
            {
                Heave = heave;
                update = true;
            }

            // Process heading.

            double heading = ENFormat.StringToDouble(sentence[13]);
            if(Heading != heading)
            {
                Heading = heading;
                update = true;
            }

            return update;
        }

        #endregion Methods

        #region Private Methods

        private static RovTransducerSource TransducerFromMessage(NmeaSentence sentence)
        {
            RovTransducerSource src = RovTransducerSource.Unknown;
            // Unlike SNS, this field must be exactly "M" or "S" with no identifier digits, so
            // "M123" gives Unknown.
            if (String.Equals(sentence[5], "M", StringComparison.OrdinalIgnoreCase))
            {
                src = RovTransducerSource.Master;
            }
            else if (String.Equals(sentence[5], "S", StringComparison.OrdinalIgnoreCase))
            {
                src = RovTransducerSource.Combined;
            }

            return src;
        }
        private static Cart ParsePosition(NmeaSentence sentence)
        {
            // Fields 6 and 7 become the first and second Cart components unchanged, and field 8
            // becomes the third. For example, "12.5", "-4.0" and "30" give Cart(12.5, -4.0, 30).
            double toUtm = ENFormat.StringToDouble(sentence[6]);
            double fromUtm = ENFormat.StringToDouble(sentence[7]);
            double depth = ENFormat.StringToDouble(sentence[8]);
            double quality = ENFormat.StringToDouble(sentence[9]);

            return new Cart(toUtm, fromUtm, depth);
        }

        #endregion Private Methods
    }
    #endregion SSD
}
