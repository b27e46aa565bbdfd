using System.Security.Principal;

namespace Taltezo.Services.Win32
{
	/// <summary>
	/// Who runs the program.
	/// </summary>
	public static class UserInformation
	{
		/// <summary>The user is an administrator of this machine.</summary>
		public static bool IsAdministrator
		{
			get { return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator); }
		}
	}
}
