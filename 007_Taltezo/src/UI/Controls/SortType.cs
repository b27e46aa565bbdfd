using System;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Summary description for SortType.
	/// </summary>
	public enum SortType
	{
		/// <summary>
		/// Zero, the default value, means no sorting.
		/// </summary>
		None,
		Numeric,
		String,
		DateTime
	}
}
