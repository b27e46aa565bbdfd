using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    /// <summary>
    /// Raised by a subcontroller (<c>RequestICDConnection</c>) when the ICD connection needs to be
    /// established or adapted by the parent controller.
    /// </summary>
    public class RequestICDConnectionEventArgs : EventArgs
    {
    }
}
