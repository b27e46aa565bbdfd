/*
 * Gives typed access to an NMEA HDT sentence, with the true heading in field 1 and "T" in field 2.
 * An instance either builds a new 3-field sentence for a talker or wraps a sentence whose
 * formatter is checked. Parse returns null for any string that is not a valid HDT sentence.
 */
using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Nmea {
    /// <summary>
    /// HDT Sentence Wrapper class for Taltezo.Services.Nmea.NmeaSentence
    /// </summary>
    public class HDT {
        #region constructors
        public HDT(string talker) {
            if (string.IsNullOrEmpty(talker) || talker.Length < 2) {
                // A talker needs at least two characters; a longer one is not rejected here.
                throw new ArgumentOutOfRangeException("HDT: Two characters are required for talker ID");
            }
            _nmea = new NmeaSentence();
            _nmea.SetApprovedAddress(talker, "HDT");
            _nmea.FieldCount = 3;
        }
        public HDT(NmeaSentence sentence) {
            if (sentence == null || !sentence.SentenceFormatter.Equals("HDT")) {
                throw new ArgumentException("Non- sentence applied when constructing a  instance");
            }
            _nmea = sentence;
        }
        #endregion

        #region properties
        /// <summary>
        /// NMEA sentence text
        /// </summary>
        public string Sentence { get { return _nmea.Sentence; } }

        /// <summary>
        /// Heading (true)
        /// </summary>
        public double HeadingTrue {
			// A null or empty field reads as NaN.
			get { if (string.IsNullOrEmpty(_nmea[1])) return Double.NaN; return ENFormat.StringToDouble(_nmea[1]); }
            set {
				// NaN clears the field; any other value is written with one decimal place.
				if (Double.IsNaN(value)) _nmea[1] = "";
				else _nmea[1] = ENFormat.DoubleToString(value, "0.0");
				// The "T" marker is written on every set, including when the heading is cleared.
				_nmea[2] = "T";
            }
        }

        public string Talker {
            get { return _nmea!=null?_nmea.Talker:"--"; }
            set { _nmea.Talker = value; }
        }
        #endregion
        #region private members
        NmeaSentence _nmea;
        #endregion
        #region public methods
        static public bool IsValid(string s) {
            // Characters 3 to 5 hold the formatter, for example "$HEHDT,…" gives "HDT".
            return NmeaSentence.IsValidFormat(s) && s.Substring(3, 3).Equals("HDT");
        }

        static public HDT Parse(string s) {
            if(IsValid(s)) {
                HDT n = new HDT(new NmeaSentence(s, NmeaSentence.Treatment));
                return n;
            }
            return null;
        }
        #endregion
    }
}
