namespace Taltezo.UI.Drawing
{
	/// <summary>
	/// Summary description for ColourMode.
	/// </summary>
	public enum ColourMode 
	{
		/// <summary>
		/// The day-to-night modes are ordered from brightest to darkest, so Night is the last of them.
		/// </summary>
		DayWhite,   // Sun on display, use white
		DayBright,  // shadow of Sunshield on display, or Sunshield at 
		DayBlack,   // strong sunlight on display, use black.	
		Dusk,		// Night/day borderline
		Night,
		// Modes the screens of 009 tell apart
		Default,
		Inverted,
		Contrast,
		HighCon2,
		HighCon3,
		Black,
		Red,
		Yellow
	}
}
