namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Enumerate supported scroll style types
	/// </summary>
	internal enum ScrollStyle
	{
		/// <summary>
		/// Zero, the default value, means no scrolling.
		/// </summary>
		NoScroll,
		ScrollUp,
		ScrollDown
	}
}
