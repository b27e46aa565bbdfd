using System.Drawing;

namespace Taltezo.Services.AppFramework
{
	/// <summary>
	/// What an application shows of itself in the top bar: its title and icon. The detailed
	/// version information of the system lies in the XML configuration named
	/// DetailedAppInfoConfigName.
	/// </summary>
	public class ApplicationInformation
	{
		public static string DetailedAppInfoConfigName { get { return "Detailed Application Information"; } }

		public string ApplicationTitle { get; set; }

		public Icon ApplicationIcon { get; set; }
	}
}
