using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Win32
{
	/// <summary>
	/// The advapi32.dll calls the framework makes: restarting or shutting down this machine.
	/// </summary>
	public static class Advapi32
	{
		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool InitiateSystemShutdown(string machineName, string message, uint timeout, bool forceAppsClosed, bool rebootAfterShutdown);

		/// <summary>
		/// Restarts (true) or shuts down (false) this machine at once; false where there is no
		/// advapi32 (Mono on Linux).
		/// </summary>
		public static bool InitiateSystemShutdown(bool restart)
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT && InitiateSystemShutdown(null, null, 0, true, restart);
		}
	}
}
