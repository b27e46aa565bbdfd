/*
 * Two bit-flag enums, one for NMEA sentence types and one for XDR reading kinds; values combine
 * with bitwise OR and test with HasFlag, and 0 means none.
 */
using System;

namespace Taltezo.Services.Nmea
{
	[Flags]
	public enum NmeaName
	{
		UNKNOWN		= 0x0000,
		DTM			= 0x0001,
		GBS			= 0x0002,
		GGA			= 0x0004,
		GLL			= 0x0008,
		GNS			= 0x0010,
		GRS			= 0x0020,
		GSA			= 0x0040,
		GST			= 0x0080,
		GSV			= 0x0100,
		HDG			= 0x0200,
		HDT			= 0x0400,
		MWD			= 0x0800,
		MWV			= 0x1000,
		ROT			= 0x2000,
		RMC			= 0x4000,
		VBW			= 0x8000,
		VTG			= 0x00010000,
		XDR			= 0x00020000,
		ZDA			= 0x00040000,
		/// <summary>
		/// ALL sets the 19 bits from DTM (0x1) through ZDA (0x40000).
		/// </summary>
		ALL			= 0x0007FFFF
	}

	[Flags]
	public enum XdrName
	{
		None	= 0x0000,
		Press	= 0x0001,
		Temp	= 0x0002,
		Hum		= 0x0004,
		ROLL	= 0x0008,
		PITCH	= 0x0010,
		INSMANLINE = 0x0020

	}
}
