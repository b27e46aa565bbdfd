/*
 * Declares a startable and stoppable byte source with an id, a running flag and a data event.
 */
using System;

namespace Taltezo.Apps.MRC.MRCLibrary.Receivers
{
    public interface IDataReceiver
    {
        event EventHandler<DataReceivedEventArgs> DataReceivedEvent;

        string Id { get; }

        bool IsRunning { get; }

        bool Start();
        void Stop();
    }
}
