/*
 * Signals a change to a DGNSS interface; it only passes the changed shared properties to the base
 * class, which exposes them.
 */
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class DgnssInterfaceChangedEventArgs : InterfaceChangedEventArgs
    {
        public DgnssInterfaceChangedEventArgs(ISharedProperties changedInterface)
            : base(changedInterface)
        {
        }
    }
}
