/*
 * Contract for the generic configuration editor's tree view. Nodes are added under a parent id and
 * point to a resource registered through AddResource. The selected object is set for editing, and
 * node selection and operation requests come back as events.
 */
using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
	public interface IConfigurationEditorView
	{
		void Clear();
		void AddResource(string resourceId, object resource);
        void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId);
        void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId, bool expand);
        
		object SelectedObject { set; }
		void BeginUpdate();
		void EndUpdate();
		event EventHandler<ConfigurationNodeSelectedEventArgs> ConfigurationNodeSelected;
		event EventHandler<ConfigurationNodeShowOperationsEventArgs> ConfigurationNodeShowOperations;
		event EventHandler<ConfigurationNodeInvokeOperationEventArgs> ConfigurationNodeInvokeOperation;
	}
}
