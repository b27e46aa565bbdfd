using System;

namespace Taltezo.Apps.Utils.Configuration.View.EventArgument
{
    /// <summary>
    /// Raised by the main view when the difference tree of the pending changes is to be built.
    /// </summary>
    public class BuildDifferenceTreeEventArgs : EventArgs
    {
    }
}
