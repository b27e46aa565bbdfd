/*
 * Converts NmeaType values to and from text: a short code, a readable description, and a label
 * that joins the two. ParseNmeaTypeShort finds a value by comparing the input with each member's
 * short code, so it can only return members that NmeaTypeToShortString lists.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity {
	static class NmeaTypeConversion {
		/// <summary>
		/// Matching ignores case, so gga gives GGA. Input with no match gives _UNKNOWN, and a null
		/// input throws. An empty input matches the first member, in Enum.GetValues order, whose
		/// short code is empty.
		/// </summary>
		public static NmeaType ParseNmeaTypeShort(string nmeaType) {
			foreach (var type in Enum.GetValues(typeof(NmeaType))) {
				if (nmeaType.Equals(NmeaTypeToShortString((NmeaType)type), StringComparison.OrdinalIgnoreCase))
					return (NmeaType)type;
			}
			return NmeaType._UNKNOWN;
		}
		/// <summary>
		/// Joins the enum name and its description with a dash, for example GGA - Global
		/// positioning system fix data.
		/// </summary>
		public static String NmeaTypeToString(NmeaType nmea) {
			return String.Format("{0} - {1}", nmea, GetNmeaDescription(nmea));
		}

		/// <summary>
		/// Members that are not listed, such as _UNKNOWN, get (n/a).
		/// </summary>
		public static String GetNmeaDescription(NmeaType nmea) {
			switch (nmea) {
				case NmeaType.ZDA: return "Time & date string";
				case NmeaType.GGA: return "Global positioning system fix data";
				case NmeaType.GLL: return "Geographic position - Latitude/Longitude";
				case NmeaType.VTG: return "Course over ground and ground speed";
				case NmeaType.HDT: return "Heading, True";
				case NmeaType.HDG: return "Heading, deviation and variation";
				case NmeaType.GST: return "GNSS Pseudo range error statistics";
				case NmeaType.GSA: return "GNSS DOP and active satelites";
				case NmeaType.GRS: return "GNSS range residuals";
				case NmeaType.MWV: return "Wind speed and angle";
				case NmeaType.MWD: return "Wind direction and speed";
				case NmeaType.P20: return "Taltezo proprietary format #1";
				case NmeaType.P21: return "Taltezo proprietary format #2";
				case NmeaType.P22: return "Taltezo proprietary format #3";
				case NmeaType.P23: return "Taltezo proprietary format #4";
				case NmeaType.P24: return "Taltezo proprietary format #5";
				case NmeaType.PSKRB: return "Range, bearing and heading";
				case NmeaType.PKONR: return "Range, bearing and heading (old systems)";
				case NmeaType.DTM: return "Datum reference";
				case NmeaType.GBS: return "GNSS Satelite fault description";
				case NmeaType.GNS: return "GNSS Fix";
				case NmeaType.GSV: return "GNSS Satelites in view";
				case NmeaType.RMC: return "Recommended minimum specific GNSS data";
				case NmeaType.ROT: return "Rate of turn";
				case NmeaType.VBW: return "Dual ground/water speed";
				case NmeaType.ALL: return "All avaliable messages";
				case NmeaType.XDR: return "Transducer measurements";
				default: return "(n/a)";
			}
		}

		/// <summary>
		/// Each listed member's code equals its enum name; members that are not listed, including
		/// _UNKNOWN, get an empty string.
		/// </summary>
		public static String NmeaTypeToShortString(NmeaType telegramOut) {
			switch (telegramOut) {
				case NmeaType.ZDA: return "ZDA";
				case NmeaType.GGA: return "GGA";
				case NmeaType.GLL: return "GLL";
				case NmeaType.VTG: return "VTG";
				case NmeaType.HDT: return "HDT";
				case NmeaType.HDG: return "HDG";
				case NmeaType.GST: return "GST";
				case NmeaType.GSA: return "GSA";
				case NmeaType.GRS: return "GRS";
				case NmeaType.MWV: return "MWV";
				case NmeaType.MWD: return "MWD";
				case NmeaType.P20: return "P20";
				case NmeaType.P21: return "P21";
				case NmeaType.P22: return "P22";
				case NmeaType.P23: return "P23";
				case NmeaType.P24: return "P24";
				case NmeaType.PSKRB: return "PSKRB";
				case NmeaType.PKONR: return "PKONR";
				case NmeaType.DTM: return "DTM";
				case NmeaType.GBS: return "GBS";
				case NmeaType.GNS: return "GNS";
				case NmeaType.GSV: return "GSV";
				case NmeaType.RMC: return "RMC";
				case NmeaType.ROT: return "ROT";
				case NmeaType.VBW: return "VBW";
				case NmeaType.ALL: return "ALL";
				case NmeaType.XDR: return "XDR";
				default: return "";
			}
		}
	}
}
