using System;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    /// <summary>
    /// Thrown when a view raises an event that someone must handle (such as a layout calculation) and
    /// nobody subscribes to it; the message names the event.
    /// </summary>
    public class EventNotHandledException : Exception
    {
        public EventNotHandledException(string eventName)
            : base(string.Format("The event {0} has no handler", eventName))
        {
        }
    }
}
