using System;
using System.Globalization;
using System.Text;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Base of the AIS base-station sentences (AAR, ACE, ACF, ADS, ...): holds the sentence and
    /// lets each subclass parse its fields in SetData, or fill them for output.
    /// </summary>
    public abstract class AISMessageBase
    {
        private NmeaSentence nmeaData;

        /// <summary>
        /// Parses a received sentence; SetData throws when the fields do not fit.
        /// </summary>
        protected AISMessageBase(NmeaSentence sentence, int senderId)
        {
            nmeaData = sentence;
            SetData();
        }

        /// <summary>
        /// Parses the text of a whole sentence, check sum included.
        /// </summary>
        protected AISMessageBase(string sentence, int senderId)
            : this(new NmeaSentence(sentence), senderId)
        {
        }

        /// <summary>
        /// Starts an empty sentence from the given talker with NumberOfFieldsInMessage fields;
        /// the subclass sets its sentence formatter.
        /// </summary>
        protected AISMessageBase(string talker)
        {
            nmeaData = new NmeaSentence();
            nmeaData.Talker = talker;
            nmeaData.FieldCount = NumberOfFieldsInMessage;
        }

        /// <summary>
        /// The sentence this message is read from or written to.
        /// </summary>
        protected NmeaSentence NmeaData
        {
            get { return nmeaData; }
        }

        public abstract bool IsValid { get; }

        /// <summary>
        /// Number of fields, the address (field 0) included.
        /// </summary>
        public abstract int NumberOfFieldsInMessage { get; }

        /// <summary>
        /// Reads the fields of NmeaData into the properties.
        /// </summary>
        protected abstract void SetData();

        /// <summary>
        /// Converts one field to T (an enum by name or number, or any convertible type). An empty
        /// field gives default(T); a field that does not convert gives default(T) and adds its name
        /// and text to errors.
        /// </summary>
        protected static T ConvertToType<T>(string value, string name, StringBuilder errors)
        {
            if (string.IsNullOrEmpty(value))
                return default(T);
            try
            {
                if (typeof(T).IsEnum)
                    return (T)Enum.Parse(typeof(T), value, true);
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                errors.AppendFormat("{0}: '{1}'; ", name, value);
                return default(T);
            }
        }

        /// <summary>
        /// Reads a UTC time of day in the given format (e.g. "HHmmss.ff"). An empty field gives
        /// DateTime.MinValue; one that does not parse also adds its name and text to errors.
        /// </summary>
        protected static DateTime ConvertStringToUtcTime(string value, string format, string name, StringBuilder errors)
        {
            if (string.IsNullOrEmpty(value))
                return DateTime.MinValue;
            DateTime time;
            if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out time))
                return time;
            errors.AppendFormat("{0}: '{1}'; ", name, value);
            return DateTime.MinValue;
        }
    }
}
