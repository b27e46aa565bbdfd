namespace Taltezo.Services.Utils
{
	/// <summary>
	/// Enumerate valid states of an application that is being monitored by
	/// IApplicationMonitor
	/// </summary>
	public enum MonitoredApplicationState {

		/// <summary>
		/// Zero means undefined.
		/// </summary>
		Undefined = 0,
		Init = 1,
		Running = 2,
		Completed = 3,
		Error = 4,
		Stopped = 5
	}
}
