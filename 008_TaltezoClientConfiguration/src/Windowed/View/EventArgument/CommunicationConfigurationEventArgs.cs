/*
 * Signals a communication configuration request; it carries no data beyond the event itself.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class CommunicationConfigurationEventArgs : EventArgs
    {
    }
}
