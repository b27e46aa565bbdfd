/*
 * Reports that an interface was enabled or disabled: the base class keeps the shared properties,
 * and this class adds the new enabled state, fixed at construction.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class InterfaceEnableChangedEventArgs : InterfaceChangedEventArgs
    {
        private readonly bool _enabled;
            
        public InterfaceEnableChangedEventArgs(ISharedProperties changedInterface, bool enabled) : base(changedInterface)
        {
            _enabled = enabled;
        }
        
        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
