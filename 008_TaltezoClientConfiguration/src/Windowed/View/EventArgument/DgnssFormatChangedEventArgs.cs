/*
 * Signals that the DGNSS format of an interface changed, adding nothing to the base
 * changed-interface data.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class DgnssFormatChangedEventArgs : InterfaceChangedEventArgs
    {
        public DgnssFormatChangedEventArgs(ISharedProperties changedInterface) : base(changedInterface)
        {
        }
    }
}
