/*
 * Converts NMEA sentence types between enum values, short codes and readable descriptions.
 * NmeaTypeToShortString is the only table of codes, and ParseNmeaTypeShort reads codes back by
 * searching that same table, so a type added there works in both directions. GetNmeaDescription
 * supplies the text that NmeaTypeToString joins with the enum name for display.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	public static class NmeaTypeConversion
	{
		/// <summary>
		/// Linear search over every NmeaType value, comparing the input with each value's short
		/// code regardless of case; for example "gga" and "GGA" both give NmeaType.GGA.
		/// </summary>
		public static NmeaType ParseNmeaTypeShort(string nmeaType)
		{
			foreach (NmeaType candidate in Enum.GetValues(typeof(NmeaType)))
			{
				if (nmeaType.Equals(NmeaTypeToShortString(candidate), StringComparison.OrdinalIgnoreCase))
					return candidate;
			}

			// Returned when no short code matches, for example "XYZ", or a valid code with
			// surrounding spaces, since the input is not trimmed.
			return NmeaType._UNKNOWN;
		}

		public static string NmeaTypeToString(NmeaType nmea)
		{
			// Uses the enum name before the dash, not the short code; for NmeaType.HDT this yields
			// "HDT - Heading, True".
			return $"{nmea} - {GetNmeaDescription(nmea)}";
		}

		/// <summary>
		/// Maps each listed sentence type to a fixed English description, which NmeaTypeToString
		/// puts after the type name.
		/// </summary>
		public static string GetNmeaDescription(NmeaType nmea)
		{
			switch (nmea)
			{
				case NmeaType.ZDA:
					return "Time & date string";
				case NmeaType.GGA:
					return "Global positioning system fix data";
				case NmeaType.GLL:
					return "Geographic position - Latitude/Longitude";
				case NmeaType.VTG:
					return "Course over ground and ground speed";
				case NmeaType.HDT:
					return "Heading, True";
				case NmeaType.HDM:
					return "Heading, magnetic";
				case NmeaType.HDG:
					return "Heading, deviation and variation";
				case NmeaType.GST:
					return "GNSS Pseudo range error statistics";
				case NmeaType.GSA:
					return "GNSS DOP and active satelites";
				case NmeaType.GRS:
					return "GNSS range residuals";
				case NmeaType.MWV:
					return "Wind speed and angle";
				case NmeaType.MWD:
					return "Wind direction and speed";
				case NmeaType.P20:
					return "Taltezo proprietary format #1";
				case NmeaType.P21:
					return "Taltezo proprietary format #2";
				case NmeaType.P22:
					return "Taltezo proprietary format #3";
				case NmeaType.P23:
					return "Taltezo proprietary format #4";
				case NmeaType.P24:
					return "Taltezo proprietary format #5";
				case NmeaType.P25:
					return "GNSS receiver and antenna configuration";
				case NmeaType.P26:
					return "Monitoring point and NRP configuration";
				case NmeaType.P27:
					return "MRU configuration";
				case NmeaType.PSKRB:
					return "Range, bearing and heading";
				case NmeaType.PKONR:
					return "Range, bearing and heading (old systems)";
				case NmeaType.PSKPS:
					return "Position, range, bearing and heading";
				case NmeaType.DTM:
					return "Datum reference";
				case NmeaType.GBS:
					return "GNSS Satelite fault description";
				case NmeaType.GNS:
					return "GNSS Fix";
				case NmeaType.GSV:
					return "GNSS Satelites in view";
				case NmeaType.RMC:
					return "Recommended minimum specific GNSS data";
				case NmeaType.ROT:
					return "Rate of turn";
				case NmeaType.VBW:
					return "Dual ground/water speed";
				case NmeaType.ALL:
					return "All avaliable messages";
				case NmeaType.XDR:
					return "Transducer measurements";
				case NmeaType.THS:
					return "True heading and status";
				case NmeaType.ALERT:
					return "Alert handling";
				case NmeaType.HCR:
					return "Heading Correction Report";
				default:
					// Any value not listed above, _UNKNOWN included, falls back to this
					// placeholder text.
					return "(n/a)";
			}
		}

		/// <summary>
		/// Each code here equals the enum member's name, and this table is what ParseNmeaTypeShort
		/// matches input against, so a member left out cannot be found by that search.
		/// </summary>
		public static string NmeaTypeToShortString(NmeaType telegramOut)
		{
			switch (telegramOut)
			{
				case NmeaType.ZDA:
					return "ZDA";
				case NmeaType.GGA:
					return "GGA";
				case NmeaType.GLL:
					return "GLL";
				case NmeaType.VTG:
					return "VTG";
				case NmeaType.HDT:
					return "HDT";
				case NmeaType.HDM:
					return "HDM";
				case NmeaType.HDG:
					return "HDG";
				case NmeaType.GST:
					return "GST";
				case NmeaType.GSA:
					return "GSA";
				case NmeaType.GRS:
					return "GRS";
				case NmeaType.MWV:
					return "MWV";
				case NmeaType.MWD:
					return "MWD";
				case NmeaType.P20:
					return "P20";
				case NmeaType.P21:
					return "P21";
				case NmeaType.P22:
					return "P22";
				case NmeaType.P23:
					return "P23";
				case NmeaType.P24:
					return "P24";
				case NmeaType.P25:
					return "P25";
				case NmeaType.P26:
					return "P26";
				case NmeaType.P27:
					return "P27";
				case NmeaType.PSKRB:
					return "PSKRB";
				case NmeaType.PKONR:
					return "PKONR";
				case NmeaType.PSKPS:
					return "PSKPS";
				case NmeaType.DTM:
					return "DTM";
				case NmeaType.GBS:
					return "GBS";
				case NmeaType.GNS:
					return "GNS";
				case NmeaType.GSV:
					return "GSV";
				case NmeaType.RMC:
					return "RMC";
				case NmeaType.ROT:
					return "ROT";
				case NmeaType.VBW:
					return "VBW";
				case NmeaType.ALL:
					return "ALL";
				case NmeaType.XDR:
					return "XDR";
				case NmeaType.THS:
					return "THS";
				case NmeaType.ALERT:
					return "ALERT";
				case NmeaType.HCR:
					return "HCR";
				default:
					// Unlisted values, _UNKNOWN among them, get an empty code.
					return "";
			}
		}
	}
}
