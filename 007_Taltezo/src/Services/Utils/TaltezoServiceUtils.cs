using System;
using System.Linq;
using System.ServiceProcess;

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
