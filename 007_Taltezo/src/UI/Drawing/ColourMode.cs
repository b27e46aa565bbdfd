namespace Taltezo.UI.Drawing
{
	/// <summary>
	/// Summary description for ColourMode.
	/// </summary>
	public enum ColourMode 
	{
		/// <summary>
		/// Ordered from brightest to darkest, so Night is last.
		/// </summary>
		DayWhite,   // Sun on display, use white
		DayBright,  // shadow of Sunshield on display, or Sunshield at 
		DayBlack,   // strong sunlight on display, use black.	
		Dusk,		// Night/day borderline
		Night		
	}
}
