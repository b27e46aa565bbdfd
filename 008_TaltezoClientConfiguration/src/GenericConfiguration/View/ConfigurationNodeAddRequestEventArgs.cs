/*
 * Event args for a request to add a node: they carry the requested node type on top of the id kept
 * by the base class.
 */
namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
    public class ConfigurationNodeAddRequestEventArgs : ConfigurationNodeSelectedEventArgs
	{
        private string nodeType;
        /// <summary>
        /// parentId is passed on as the base Id, so handlers read the parent through Id.
        /// </summary>
        public ConfigurationNodeAddRequestEventArgs(string parentId, string nodeType)
            : base(parentId)
        {
            this.nodeType = nodeType;
        }
        public string NodeType
        {
            get
            {
                return this.nodeType;
            }
        }
	}
}
