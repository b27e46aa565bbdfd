using System;

namespace Taltezo.Services.AppFramework.Events
{
	/// <summary>
	/// Tells which state change an alarm entry went through.
	/// </summary>
	public class EventChangedArgs : EventArgs
	{
		public EventStateChange Change { get; set; }
	}
}
