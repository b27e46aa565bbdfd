namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Interface which combines hierarchical placement, resources and ConfigurationObjects with actions to be carried out by together with one Node.
    /// We need a wrapper class so that we can treat our configuration objects as hierarchical nodes without modifying the configuration objects.
    /// These wrappers will be used when passing configuration objects to the view, which will bind its nodes to the wrapper nodes.
    /// </summary>
    public interface IConfigurationEditorNode
    {
        /// <summary>
        /// Returns the Id for the node.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Returns the displayname of the node.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Returns the tag of the node.
        /// </summary>
        /// <remarks>Can be used for language-independent identification.</remarks>
        string Tag { get; }

        /// <summary>
        /// Returns the resource id of the node.
        /// Used by the view to map the node to an image.
        /// </summary>
        string ResourceId { get; }

        // Configuration object and operations

        /// <summary>
        /// Gets or sets the configuration object held by this configuration editor node.
        /// </summary>
        /// <value>Configuration object.</value>
        IConfigurationObject ConfigurationObject { get; set; }

        /// <summary>
        /// Returns the operations on this configuration editor node.
        /// </summary>
        IConfigurationOperation[] ConfigurationOperations { get; }

        // Children

        /// <summary>
        /// Returns the configuration editor child nodes of this node.
        /// </summary>
        IConfigurationEditorNode[] ChildConfigurationEditorNodes { get; }

        /// <summary>
        /// Adds a new child node to this node.
        /// </summary>
        /// <param name="childNode">The child node to add.</param>
        void AddChildNode(IConfigurationEditorNode childNode);

        /// <summary>
        /// Removes a node from this node.
        /// </summary>
        /// <param name="childNode">The child node to remove.</param>
        void RemoveChildNode(IConfigurationEditorNode childNode);

        /// <summary>
        /// Removes all children from this node.
        /// </summary>
        void ClearChildren();
    }
}
