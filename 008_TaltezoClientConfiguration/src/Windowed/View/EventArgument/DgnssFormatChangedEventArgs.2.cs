/*
 * Event data for a change of Dgnss format; it adds nothing to InterfaceChangedEventArgs and only
 * passes the changed interface to it.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

    public class DgnssFormatChangedEventArgs : InterfaceChangedEventArgs
    {
        public DgnssFormatChangedEventArgs(ISharedProperties changedInterface)
            : base(changedInterface)
        {
        }
    }
}
