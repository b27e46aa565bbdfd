/*
 * Gives typed access to the fields of an NMEA GLL sentence by index: 1 latitude, 2 N/S, 3
 * longitude, 4 E/W, 5 UTC time, 6 status and 7 mode. An instance either wraps a parsed sentence,
 * whose formatter is checked, or builds a new 7-field sentence for a talker. Parse checks the raw
 * string first and returns null if it is not a GLL sentence.
 */
using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Nmea {
   /// <summary>
   /// GLL Sentence Wrapper class.
   /// </summary>
   public class GLL {
      /// <summary>
      /// The enum values are the field characters, so casting the character from a field gives the
      /// enum directly.
      /// </summary>
      public enum LatitudeCode { North = 'N', South = 'S'};

      public enum LongitudeCode { East = 'E', West = 'W' };

      public enum ModeIndicator { Autonomous = 'A',Differential = 'D',Estimated = 'E',ManualInput ='M',Simulator='S',DataNotValid='N'};

      public enum Status {Valid ='A',Invalid = 'V'};

	  #region constructors
		public GLL(NmeaSentence sentence) { if(sentence == null || !sentence.SentenceFormatter.Equals("GLL")) throw new ArgumentException("Non-GLL sentence applied when constructing a GLL instance"); _nmea = sentence; }

		public GLL(string talker) {
			// A talker needs at least two characters; a longer one is not rejected here.
			if(string.IsNullOrEmpty(talker) || talker.Length<2) throw new ArgumentOutOfRangeException("GLL: Two characters are required for talker ID");
			_nmea = new NmeaSentence();
			_nmea.SetApprovedAddress(talker, "GLL");
			// A sentence built this way has no mode field, so Mode reads Autonomous and its setter
			// skips field 7 until FieldCount is 8.
			_nmea.FieldCount = 7;
		}
	   #endregion
	   
	  #region properties
      public double Latitude {
         // An empty field reads as NaN, and setting NaN writes an empty field; values are written
         // with up to eight decimals.
         get { if(_nmea[1] == "") return Double.NaN; return ENFormat.StringToDouble(_nmea[1]); }
         set { if(Double.IsNaN(value)) { _nmea[1] = ""; return; } _nmea[1] = ENFormat.DoubleToString(value, "0.########"); }
      }

      [System.ComponentModel.DisplayName("Latitude Code")]
      public LatitudeCode LatCode {
         // An empty code reads as North; Convert.ToChar throws if the field is longer than one
         // character.
         get { if(_nmea[2] == "") return LatitudeCode.North; return (LatitudeCode)Convert.ToChar(_nmea[2]); }
         set { if(string.IsNullOrEmpty(value.ToString())) { _nmea[2] = ""; return; } _nmea[2] = Convert.ToChar(value).ToString(); }
      }

      public double Longitude {
         get { if(_nmea[3] == "") return Double.NaN; return ENFormat.StringToDouble(_nmea[3]); }
         set { if(Double.IsNaN(value)) { _nmea[3] = ""; return; } _nmea[3] = ENFormat.DoubleToString(value, "0.########"); }
      }

      [System.ComponentModel.DisplayName("Longitude Code")]
      public LongitudeCode LonCode {
         get { if(_nmea[4] == "") return LongitudeCode.East; return (LongitudeCode)Convert.ToChar(_nmea[4]); }
         set { if(string.IsNullOrEmpty(value.ToString())) { _nmea[4] = ""; return; } _nmea[4] = Convert.ToChar(value).ToString(); }
      }

		public string TimeFormat { get { return _time_format; } set { _time_format = value; } }

      private string _time_format = "HHmmss.ff";

      public DateTime TimeUTC {
         // Parses with the "HHmmss.ff" format, for example "123519.00"; ParseExact throws on an
         // empty field.
         get { return DateTime.ParseExact(_nmea[5], _time_format, ENFormat.FrameworkCulture); }
         set { _nmea[5] = value.ToString(_time_format); }
      }

      public ModeIndicator Mode {
         // Mode is read from field 7 only when the sentence has 8 fields; otherwise it is
         // Autonomous.
         get { if(_nmea.FieldCount == 8) return (ModeIndicator)Convert.ToChar(_nmea[7]); return ModeIndicator.Autonomous; }
         // The status is derived from the written mode, so only Autonomous and Differential
         // mark it valid.
         set { if(_nmea.FieldCount == 8) _nmea[7] = Convert.ToChar(value).ToString(); _nmea[6] = Convert.ToChar(((value == ModeIndicator.Autonomous || value == ModeIndicator.Differential) ? Status.Valid : Status.Invalid)).ToString(); }
      }

	   public string Sentence { get { return _nmea.Sentence; } }

      public string Talker {
         get { return _nmea!=null?_nmea.Talker:"--"; }
         set { _nmea.Talker = value; }
		}

		public int FieldCount { get { return _nmea.FieldCount; } set { _nmea.FieldCount = value; } }
	   #endregion
	   
	  #region private members
      NmeaSentence _nmea;
     #endregion
	  #region public methods
      static public bool IsValid(string s) {
         // Characters 3 to 5 are the formatter after '$' and the two-character talker, for example
         // "$GPGLL,…" gives "GLL".
         return NmeaSentence.IsValidFormat(s) && s.Substring(3, 3).Equals("GLL");
      }

      static public GLL Parse(string s) {
         if(IsValid(s)) { GLL n = new GLL(new NmeaSentence(s, NmeaSentence.Treatment)); return n; }
         return null;
      }
       #endregion
   }
}
