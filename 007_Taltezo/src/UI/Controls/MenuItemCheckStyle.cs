using System;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Enumerate supported check styles
	/// </summary>
	[Serializable]
	public enum MenuItemCheckStyle
	{
		/// <summary>
		/// Zero, the default value, means no check mark.
		/// </summary>
		None,

		/// <summary>
		/// Item will have Check mark
		/// </summary>
		Check,

		/// <summary>
		/// Items have Radio check marks
		/// </summary>
		Radio
	}
}
