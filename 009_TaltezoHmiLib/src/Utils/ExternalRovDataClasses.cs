/*
 * Turns parsed NMEA sentences into typed ROV messages. FromNmeaSentence builds one candidate of
 * each concrete type in a fixed order and asks each whether the sentence matches its field count,
 * manufacturer and formatter. The first match fills itself from the sentence, and no match yields
 * null. The abstract APOS layers parse shared fields: time at field 1 and vehicle code at field 2,
 * then, for position messages, a status flag at field 3 and an error code at field 4.
 */
using System;
using System.Text.RegularExpressions;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Utils
{
    #region Rov messages
    internal abstract class RovMessage
    {
        #region Protected consts
        /// <summary>
        /// The patterns are not anchored, so they match anywhere in the field. The three-decimal
        /// pattern is tried first because any text it matches, such as 123456.789, also contains a
        /// match for the two-decimal one.
        /// </summary>
        private const string TIME_LONG_FORMAT = @"\d\d\d\d\d\d\.\d\d\d";
        private const string TIME_LONG_FORMAT_STRING = @"HHmmss.fff";
        private const string TIME_SHORT_FORMAT = @"\d\d\d\d\d\d\.\d\d";
        private const string TIME_SHORT_FORMAT_STRING = @"HHmmss.ff";
        #endregion

        #region Public Properties
        public DateTime SystemTimeStamp { get; protected set; }
        public DateTime TelegramTimeStamp { get; protected set; }
        public string VehicleCode { get; protected set; }
        public bool Status { get; protected set; }
        public RovTransducerSource Source { get; protected set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Manufacturer and formatter are compared ignoring case, so lower-case input still
        /// matches.
        /// </summary>
        public virtual bool IsValid(NmeaSentence sentence)
        {
            return (sentence.FieldCount == FieldCount &&
                string.Equals(sentence.Manufacturer, Manufacturer, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(sentence.SentenceFormatter, SentenceFormatter, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The first valid candidate wins, so a sentence matching two types is parsed as the
        /// earlier one. UpdateMessage's change flag is ignored here because every candidate is new.
        /// </summary>
        public static RovMessage FromNmeaSentence(NmeaSentence sentence)
        {
            RovMessage message = null;
            RovSnsMessage snsMessage = new RovSnsMessage();
            if (snsMessage.IsValid(sentence))
            {
                snsMessage.UpdateMessage(sentence);
                message = snsMessage;
            }
            else
            {
                RovSsbMessage ssbMessage = new RovSsbMessage();
                if (ssbMessage.IsValid(sentence))
                {
                    ssbMessage.UpdateMessage(sentence);
                    message = ssbMessage;
                }
                else
                {
                    RovSsdMessage ssdMessage = new RovSsdMessage();
                    if (ssdMessage.IsValid(sentence))
                    {
                        ssdMessage.UpdateMessage(sentence);
                        message = ssdMessage;
                    }
                    else
                    {
                        SonardyneMessage sonardyneMessage = new SonardyneMessage();
                        if (sonardyneMessage.IsValid(sentence))
                        {
                            sonardyneMessage.UpdateMessage(sentence);
                            message = sonardyneMessage;
                        }
                    }
                }
            }
            return message;

        }
        #endregion

        protected abstract int FieldCount { get; }
        protected abstract string Manufacturer { get; }
        protected abstract string SentenceFormatter { get; }
        protected abstract bool UpdateMessage(NmeaSentence sentence);

        /// <summary>
        /// Example: 123045.12 fails the three-decimal pattern but matches the two-decimal one,
        /// giving HHmmss.ff. Text of neither shape returns false and an empty format.
        /// </summary>
        protected static bool DetectTimeFormat(string candidate, out string timeFormat)
        {
            if (Regex.IsMatch(candidate, TIME_LONG_FORMAT))
            {
                timeFormat = TIME_LONG_FORMAT_STRING;
                return true;
            }
            if (Regex.IsMatch(candidate, TIME_SHORT_FORMAT))
            {
                timeFormat = TIME_SHORT_FORMAT_STRING;
                return true;
            }
            timeFormat = string.Empty;
            return false;
        }
    }

    internal abstract class AposRovMessage : RovMessage
    {
        #region Protected properties
        protected override string Manufacturer { get { return MANUFACTUR; } }
        #endregion

        #region protected methods
        protected override bool UpdateMessage(NmeaSentence sentence)
        {
            bool update = false;
            // Set on every call, even when nothing else changes, and not counted as an update.
            SystemTimeStamp = GPSTime.UtcNow;
            DateTime timetag = DateTime.MinValue;
            string timeString;
            // The time has no date, so the parser supplies the date part. AssumeUniversal returns
            // a local-kind value, which ToUniversalTime turns back into UTC. If the time is
            // missing or unparsable, TelegramTimeStamp keeps its previous value.
            if (DetectTimeFormat(sentence[1], out timeString) &&
                DateTime.TryParseExact(sentence[1], timeString, ENFormat.FrameworkCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out timetag))
            {
                timetag = timetag.ToUniversalTime();
                if (timetag != TelegramTimeStamp)
                {
                    TelegramTimeStamp = timetag;
                    update = true;
                }
            }
            string transponderCode = sentence[2];
            // Codes differing only in case count as equal, so the first spelling seen is kept.
            if (!string.Equals(transponderCode, VehicleCode, StringComparison.OrdinalIgnoreCase))
            {
                VehicleCode = transponderCode;
                update = true;
            }
            return update;
        }
        #endregion

        private const string MANUFACTUR = "SIM";
    }


    /// <summary>
    /// A convenience class to handle the information common for rov position messages.
    /// The common parts and methods of these message formats are put into this class.
    /// </summary>
    internal abstract class AposRovPositionMessage : AposRovMessage
    {
        #region Public properties
        public AposRovErrorCode ErrorCode { get; protected set; }
        public string ErrorText { get; protected set; }
        public bool PositionIsRelative { get; protected set; }
        public Cart Position { get; protected set; }
        #endregion

        #region Protected methods
        protected override bool UpdateMessage(NmeaSentence sentence)
        {
            bool update = base.UpdateMessage(sentence);
            // Any status other than A, in either case, is treated as invalid, and the error code
            // is read from field 4. A valid status resets the error code to Unknown.
            bool posStatus = string.Equals(sentence[3], "A", StringComparison.OrdinalIgnoreCase);
            if (posStatus != Status)
            {
                Status = posStatus;
                update = true;
            }
            if (!posStatus)
            {
                AposRovErrorCode errorCode = AposRovUtility.ParseErrorCode(sentence[4]);
                if (errorCode != ErrorCode)
                {
                    ErrorCode = errorCode;
                    update = true;
                }
            }
            else if (ErrorCode != AposRovErrorCode.Unknown)
            {
                ErrorCode = AposRovErrorCode.Unknown;
                update = true;
            }
            return update;
        }

        /// <summary>
        /// Bearing is in degrees, measured from the x axis toward the y axis. For example, a range
        /// of 10 at bearing 90 gives x ≈ 0 and y = 10, with depth copied unchanged into the third
        /// component.
        /// </summary>
        protected static Cart PolarToCarthesian(double horizontalRange, double bearing, double depth)
        {
            double bearingRadians = Units.DegToRad(bearing);
            return new Cart(horizontalRange * Math.Cos(bearingRadians),
                          horizontalRange * Math.Sin(bearingRadians),
                          depth);
        }
        #endregion

    }
    #endregion
}
