
/*
 * Carries event arguments that ask a handler which operations to offer for the node whose id goes
 * to the base class. Cancel starts as true and OperationDescriptors starts as an empty array, not
 * null.
 */
namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
    public class ConfigurationNodeShowOperationsEventArgs : ConfigurationNodeSelectedEventArgs
    {
        private bool cancel;
        private ConfigurationOperationDescriptor[] operationDescriptors;

        public ConfigurationNodeShowOperationsEventArgs(string id) : base(id)
        {
            cancel = true;
            operationDescriptors = new ConfigurationOperationDescriptor[0];
        }

        public ConfigurationOperationDescriptor[] OperationDescriptors
        {
            get
            {
                return operationDescriptors;
            }
            // The setter accepts null, so readers cannot rely on the non-null initial array after
            // a handler has run.
            set
            {
                operationDescriptors = value;
            }
        }

        public bool Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
                cancel = value;
            }
        }
    }
}
