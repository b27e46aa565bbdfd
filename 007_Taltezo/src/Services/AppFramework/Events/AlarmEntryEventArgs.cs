using System;

namespace Taltezo.Services.AppFramework.Events
{
	/// <summary>
	/// Carries the alarm an alarm event is about.
	/// </summary>
	public class AlarmEntryEventArgs<T> : EventArgs
	{
		public T Alarm { get; set; }
	}
}
