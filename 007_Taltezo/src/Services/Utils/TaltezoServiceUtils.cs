using System;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Taltezo.Services.Utils
{
	/// <summary>
	/// Finds, starts and stops the Windows services the system runs on. Where the machine has no
	/// service manager, no service is found.
	/// </summary>
	public static class TaltezoServiceUtils
	{
		private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

		/// <summary>The installed service of that (service or display) name, or null.</summary>
		public static ServiceController FindService(string name)
		{
			try
			{
				return ServiceController.GetServices().FirstOrDefault(s =>
					s.ServiceName.Equals(name, StringComparison.OrdinalIgnoreCase) || s.DisplayName.Equals(name, StringComparison.OrdinalIgnoreCase));
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static bool ServiceInstalled(string name)
		{
			return FindService(name) != null;
		}

		/// <summary>How the service starts; NotInstalled where it is not found.</summary>
		public static Win32SvcStartupType StartupType(string name)
		{
			ServiceController sc = FindService(name);
			if (sc == null)
				return Win32SvcStartupType.NotInstalled;
			try
			{
				int mode = (int)sc.StartType;
				return Enum.IsDefined(typeof(Win32SvcStartupType), mode) ? (Win32SvcStartupType)mode : Win32SvcStartupType.Undefined;
			}
			catch (Exception)
			{
				return Win32SvcStartupType.Undefined;
			}
		}

		/// <summary>The command line the service manager starts the service with, or null.</summary>
		public static string ImagePath(string name)
		{
			ServiceController sc = FindService(name);
			if (sc == null)
				return null;
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + sc.ServiceName))
					return key != null ? key.GetValue("ImagePath") as string : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static bool IsRunning(ServiceController sc)
		{
			sc.Refresh();
			return sc.Status == ServiceControllerStatus.Running;
		}

		/// <summary>Starts the service and waits until it runs.</summary>
		public static void StartService(ServiceController sc)
		{
			if (!IsRunning(sc))
			{
				sc.Start();
				sc.WaitForStatus(ServiceControllerStatus.Running, Timeout);
			}
		}

		/// <summary>Stops the service and waits until it has stopped.</summary>
		public static void StopService(ServiceController sc)
		{
			sc.Refresh();
			if (sc.Status != ServiceControllerStatus.Stopped && sc.CanStop)
			{
				sc.Stop();
				sc.WaitForStatus(ServiceControllerStatus.Stopped, Timeout);
			}
		}
	}
}
