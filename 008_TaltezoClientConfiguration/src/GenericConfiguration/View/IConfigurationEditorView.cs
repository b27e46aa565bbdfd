using System;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
    /// <summary>
    /// Interface for an IConfigurationEditorController to use when
    /// manipulating objects.
    /// </summary>
    public interface IConfigurationEditorView
    {
        /// <summary>
        /// Removes all resources and nodes from the view.
        /// Use BeginUpdate and EndUpdate to increase performance during transformation.
        /// </summary>
        void Clear();

        /// <summary>
        /// Adds a resource to the view.
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        /// <param name="resource">The resource.</param>
        /// <remarks>Max size supported is 16x16.</remarks>
        void AddResource(string resourceId, object resource);

        /// <summary>
        /// Adds a node to the view. 
        /// Be sure to also add needed resource. 
        /// Either the parent node must exist or be "" in which case we add
        /// it to the root node.
        /// </summary>
        /// <param name="parentId">The id of the parent node.</param>
        /// <param name="id">The id of this node.</param>
        /// <param name="displayName">The display name of this node.</param>
        /// <param name="resourceId">The id of an existing resource.</param>
        void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId);

        /// <summary>
        /// Adds a node to the view. 
        /// Be sure to also add needed resource. 
        /// Either the parent node must exist or be "" in which case we add
        /// it to the root node.
        /// </summary>
        /// <param name="parentId">The id of the parent node.</param>
        /// <param name="id">The id of this node.</param>
        /// <param name="displayName">The display name of this node.</param>
        /// <param name="resourceId">The id of an existing resource.</param>
        /// <param name="expand">Whether or not to expand this node.</param>
        void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId, bool expand);

        /// <summary>
        /// Puts the view in update mode.
        /// </summary>
        /// <remarks>
        /// Each call should be ended by EndUpdate.
        /// </remarks>
        void BeginUpdate();

        /// <summary>
        /// End updating after tree has been modified.
        /// </summary>
        /// <remarks>
        /// Each call should be ended by EndUpdate.
        /// </remarks>
        void EndUpdate();

        /// <summary>
        /// Raise an event when the user selects a node.
        /// </summary>
        event EventHandler<ConfigurationNodeSelectedEventArgs> ConfigurationNodeSelected;

        /// <summary>
        /// Raise an event when operations on a node are wanted.
        /// </summary>
        event EventHandler<ConfigurationNodeShowOperationsEventArgs> ConfigurationNodeShowOperations;

        /// <summary>
        /// Raise an event when an operation has been chosen.
        /// </summary>
        event EventHandler<ConfigurationNodeInvokeOperationEventArgs> ConfigurationNodeInvokeOperation;

        /// <summary>
        /// Sets an object which is to be exposed on the property pane of the view.
        /// </summary>
        object SelectedObject { set; }
    }
}
