/*
 * Pairs an operation identifier with its display name, and extends the node-selection event data
 * with a descriptor array and a Cancel flag that handlers can set.
 */
namespace Taltezo.ClientConfiguration.GenericConfiguration.View {
    public class ConfigurationOperationDescriptor {
        private string id;
        private string displayName;

        public ConfigurationOperationDescriptor(string id, string displayName) {
            this.id = id;
            this.displayName = displayName;
        }

        public string Id {
            get { return id; }
        }

        public string DisplayName {
            get { return displayName; }
        }
    }

    public class ConfigurationNodeShowOperationsEventArgs : ConfigurationNodeSelectedEventArgs {
        private bool cancel;
        private ConfigurationOperationDescriptor[] operationDescriptors;

        public ConfigurationNodeShowOperationsEventArgs(string id) : base(id) {
            // Starts cancelled, so the request stays cancelled unless some handler sets Cancel to
            // false.
            cancel = true;
            // Begins as an empty array rather than null, though the setter accepts any value, null
            // included.
            operationDescriptors = new ConfigurationOperationDescriptor[0];
        }

        public ConfigurationOperationDescriptor[] OperationDescriptors {
            get { return operationDescriptors; }
            set { operationDescriptors = value; }
        }

        public bool Cancel {
            get { return cancel; }
            set { cancel = value; }
        }
    }
}
