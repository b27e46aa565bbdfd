/*
 * Holds an immutable pair made of an operation id and the text shown for it; both are fixed in the
 * constructor and can only be read afterwards.
 */
namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
    public class ConfigurationOperationDescriptor
    {
        private string id;
        private string displayName;

        public ConfigurationOperationDescriptor(string id, string displayName)
        {
            this.id = id;
            this.displayName = displayName;
        }

        public string Id
        {
            get
            {
                return id;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }
    }
}
