/*
 * Reads and writes an NMEA HDG sentence through an NmeaSentence, with fields 1 to 5 holding the
 * sensor heading, deviation, deviation side, variation and variation side. Numbers are parsed and
 * formatted through ENFormat; an empty field reads as NaN or Unknown, and assigning NaN writes an
 * empty field. HeadingMagnetic and HeadingTrue derive corrected headings from these fields on each
 * read. An instance is built either from a two-character talker for output or from a parsed HDG
 * sentence, and Parse returns null for any string that is not a valid HDG sentence.
 */
using System;

using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Nmea
{
    public class HDG
    {
        /// <summary>
        /// The enum values are the character codes written to the direction fields; Unknown is the
        /// space character.
        /// </summary>
        public enum Longitude { Unknown = (int)('\x20'), East = (int)('E'), West = (int)('W') }
        /// <summary>
        /// Both constructors either assign this field or throw, so it is never null after
        /// construction.
        /// </summary>
        private NmeaSentence _nmea;
        //
        // Opens the HDG sentence in string format
        public string Sentence { get { return _nmea.Sentence; } }

        //
        // Magnetic sensor heading, in degrees
        public double MagneticSensorHeading
        {
            get
            {
                // Only an exactly empty field gives NaN; any other text is handed to ENFormat for
                // parsing.
                if (_nmea[1] == "")
                    return Double.NaN;
                else
                    return ENFormat.StringToDouble(_nmea[1]);
            }
            set
            {
                if (Double.IsNaN(value))
                {
                    _nmea[1] = "";
                    return;
                }
                // Up to four decimals are written, so 123.456789 becomes "123.4568".
                _nmea[1] = ENFormat.DoubleToString(value, "0.####");
            }
        }


        //
        // Heading referenced to True north
        public double HeadingTrue
        {
            get
            {
                // Deviation is applied first (East added), then variation (East added);
                // e.g. 100 with 2 E deviation and 5 W variation gives 97.
                double deg = MagneticSensorHeading;
                switch(MagneticDeviationLongitude)
                {
                    case Longitude.East: deg += MagneticDeviation; break;
                    case Longitude.West: deg -= MagneticDeviation; break;
                }
                switch(MagneticVariationLongitude)
                {
                    case Longitude.East: deg += MagneticVariation; break;
                    case Longitude.West: deg -= MagneticVariation; break;
                }
                return deg;
            }
        }


        //
        // Heading referenced to Magnetic north
        public double HeadingMagnetic
        {
            get
            {
                // Only the deviation is applied. An Unknown side leaves the sensor heading
                // unchanged, and an empty deviation with a set side makes the result NaN.
                double deg = MagneticSensorHeading;
                switch (MagneticDeviationLongitude)
                {
                    case Longitude.East: deg += MagneticDeviation; break;
                    case Longitude.West: deg -= MagneticDeviation; break;
                }
                return deg;
            }
        }


        //
        // The NmeaSentenceTalker identifier for the HDG
        public string Talker
        {
            get
            {
                // Returns "--" only when _nmea is null.
                if (_nmea != null)
                    return _nmea.Talker;
                else
                    return "--";
            }
            set
            {
                // Writes straight into the wrapped sentence, so the Sentence output changes
                // immediately.
                _nmea.Talker = value;
            }
        }

        public double MagneticDeviation
        {
            get
            {
                if (string.IsNullOrEmpty(_nmea[2]) == true)
                    return Double.NaN;
                else
                    return ENFormat.StringToDouble(_nmea[2]);
            }
            set
            {
                if (Double.IsNaN(value))
                {
                    _nmea[2] = "";
                    return;
                }
                _nmea[2] = ENFormat.DoubleToString(value, "0.####");
            }
        }


        public Longitude MagneticDeviationLongitude
        {
            get
            {
                // Convert.ToChar needs a field of exactly one character; any longer text makes it
                // throw.
                if (string.IsNullOrEmpty(_nmea[3]) == true)
                    return Longitude.Unknown;
                else
                    return (Longitude)Convert.ToChar(_nmea[3]);
            }
            set
            {

                if (string.IsNullOrEmpty(value.ToString()))
                {
                    _nmea[3] = "";
                    return;
                }
                _nmea[3] = Convert.ToChar(value).ToString();
            }
        }


        public double MagneticVariation
        {
            get
            {
                if (string.IsNullOrEmpty(_nmea[4]) == true)
                    return Double.NaN;
                else
                    return ENFormat.StringToDouble(_nmea[4]);
            }
            set
            {
                if (Double.IsNaN(value))
                {
                    _nmea[4] = "";
                    return;
                }
                // Variation is written with at most two decimals, unlike heading and deviation,
                // which keep four.
                _nmea[4] = ENFormat.DoubleToString(value, "0.##");
            }
        }


        public Longitude MagneticVariationLongitude
        {
            get
            {
                if (string.IsNullOrEmpty(_nmea[5]) == true)
                    return Longitude.Unknown;
                else
                    return (Longitude)Convert.ToChar(_nmea[5]);
            }
            set
            {
                if (string.IsNullOrEmpty(value.ToString()))
                {
                    _nmea[5] = "";
                    return;
                }
                _nmea[5] = Convert.ToChar(value).ToString();
            }
        }

        //
        // Basic HDG constructor
        public HDG(string talker)
        {
            // Fewer than two characters, null or empty all throw before any sentence is created.
            if (String.IsNullOrEmpty(talker) || talker.Length < 2)
                throw new ArgumentOutOfRangeException("HDG: Two characters are required for talker ID");

            _nmea = new NmeaSentence();
            _nmea.SetApprovedAddress(talker, "HDG");
            // Six fields cover the indices 0 to 5 that the properties above read and write.
            _nmea.FieldCount = 6;
        }


        //
        // Creates an instance of HDG from a given NMEA sentence
        public HDG(NmeaSentence sentence)
        {
            // The sentence object is kept, not copied, so changes made through this instance also
            // show in the caller's NmeaSentence.
            if (sentence == null || sentence.SentenceFormatter.Equals("HDG") == false)
                throw new ArgumentException("Non-HDG sentence applied when constructing a HDG instance");

            _nmea = sentence;
        }

        public static bool IsValid(string s)
        {
            // Characters 3 to 5 hold the formatter after "$" and the two-character talker; for
            // example "$HCHDG,..." passes this test.
            return (NmeaSentence.IsValidFormat(s) &&
                    s.Substring(3, 3).Equals("HDG"));
        }


        public static HDG Parse(string s)
        {
            if (IsValid(s))
            {
                // Returns null for invalid input instead of throwing, so callers must check the
                // result.
                HDG hdgInstance = new HDG(new NmeaSentence(s, NmeaSentence.Treatment));
                return hdgInstance;
            }
            return null;
        }
    };
}

// Compass direction of the forward ends of the vessel’s keel line, as measured by the sensor.
// Measured from geographic (true) north, between 0° and 360°, increasing clockwise.
// true direction = magnetic + deviation + variation <-- IEC61162 pdf
// magnetic direction = true - variation + deviation <-- Wikipedia
