using System;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Summary description for Options.
	/// </summary>
	[Flags]
	public enum Options
	{

		/// <summary>
		/// Get default diag data (status byte)
		/// </summary>
		SatelliteData	= 0x0001,
		/// <summary>
		/// Enables appending status flags to satellite information
		/// </summary>
		UseFlagField	= 0x8000
	}
}
