/*
 * Contract for a command interface view with a TCP port held as text, plus show, hide, clear and a
 * data change event.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface ICommandIfView
    {
        void ShowView();
        void HideView();
        event EventHandler DataChanged;
        void Clear();
        string TcpPort { get; set; }
    }
}
