using System;
using System.Globalization;

namespace Taltezo.Services.Nmea {
    /// <summary>
    /// ZDA Sentence Wrapper class for Taltezo.Services.Nmea.NmeaSentence: UTC time and date,
    /// $--ZDA,hhmmss.ss,dd,mm,yyyy,zh,zm
    /// </summary>
    public class ZDA {
        public ZDA(NmeaSentence sentence) {
            if (sentence == null || !sentence.SentenceFormatter.Equals("ZDA")) {
                throw new ArgumentException("Non-ZDA sentence applied when constructing a ZDA instance");
            }
            _nmea = sentence;
        }

        /// <summary>
        /// UTC time and date of fields 1 to 4; DateTime.MinValue when a field is empty or out of
        /// range.
        /// </summary>
        public DateTime UtcTime {
            get {
                DateTime time;
                string text = _nmea[1] + " " + _nmea[2] + " " + _nmea[3] + " " + _nmea[4];
                if (DateTime.TryParseExact(text, new string[] { "HHmmss dd MM yyyy", "HHmmss.FFF dd MM yyyy" }, CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out time))
                    return time;
                return DateTime.MinValue;
            }
        }

        NmeaSentence _nmea;
    }
}
