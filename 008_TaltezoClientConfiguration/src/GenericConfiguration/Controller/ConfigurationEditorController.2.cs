using System;
using System.Collections.Generic;
using System.Xml;
using Taltezo.ClientConfiguration.GenericConfiguration.Model;
using Taltezo.ClientConfiguration.GenericConfiguration.View;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Controller
{
	/// <summary>
	/// Generic implementation of an IConfigurationEditorController.
	/// </summary>
	public class ConfigurationEditorController : IConfigurationEditorController
	{
		#region Fields
		/// <summary>
		/// Event subscriptions move with this field: the setter unhooks the old view before hooking
		/// the new one, so a view swap never leaves handlers on both.
		/// </summary>
		private IConfigurationEditorView configurationEditorView;
		private IConfigurationEditorModel configurationEditorModel;
		/// <summary>
		/// Holds every node added to the view, keyed by node id. Save and SaveToXml look up the
		/// "Root" entry here, so a hierarchy without a node of that id throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, IConfigurationEditorNode> configurationNodeDictionary;
		/// <summary>
		/// Keyed by operation id across the whole tree, not per node, so two nodes offering an
		/// operation with the same id make RecursiveAddNodeToHierarchy throw on Add.
		/// </summary>
		private Dictionary<string, IConfigurationOperation> configurationOperationDictionary;
		/// <summary>
		/// XML snapshot taken at the last load or save, which LoadFromConfigurationBackup restores.
		/// It stays null until one of them has run.
		/// </summary>
		private XmlDocument configurationBackup;
		#endregion
		#region Constructors
		public ConfigurationEditorController()
		{
			this.configurationNodeDictionary = new Dictionary<string, IConfigurationEditorNode>();
			this.configurationOperationDictionary = new Dictionary<string, IConfigurationOperation>();
		}
		#endregion
		/// <summary>
		/// Called when the selection is changed in the editor view.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event.</param>
		protected virtual void OnConfigurationNodeSelected(object sender, ConfigurationNodeSelectedEventArgs e)
		{
			IConfigurationEditorNode node = null;
			// Ids not in the dictionary are ignored, so the current selection stays as it is.
			if (configurationNodeDictionary.TryGetValue(e.Id, out node)) {
				configurationEditorView.SelectedObject = node.ConfigurationObject;
			}
		}

		/// <summary>
		/// Called when a menu is about to be shown for a particular node in the editor view.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event.</param>
		protected virtual void OnConfigurationNodeShowOperations(object sender, ConfigurationNodeShowOperationsEventArgs e)
		{
			IConfigurationEditorNode matchingNode = null;
			if (configurationNodeDictionary.TryGetValue(e.Id, out matchingNode)) {
				// Cancel is cleared only for a known node; for an unknown id the view keeps
				// whatever Cancel value it passed in.
				e.Cancel = false;
				ConfigurationOperationDescriptor[] operations = new ConfigurationOperationDescriptor[matchingNode.ConfigurationOperations.Length];
				for (int operationIndex = 0; operationIndex < operations.Length; ++operationIndex) {
					operations[operationIndex] = new ConfigurationOperationDescriptor(matchingNode.ConfigurationOperations[operationIndex].Id, matchingNode.ConfigurationOperations[operationIndex].DisplayName);
				}
				e.OperationDescriptors = operations;
			}
		}

		/// <summary>
		/// Called on invocation of an operation for a node of the editor view.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event.</param>
		protected virtual void OnConfigurationNodeInvokeOperation(object sender, ConfigurationNodeInvokeOperationEventArgs e)
		{
			IConfigurationOperation operation = null;
			// The model is rebuilt after the operation because it may have changed the tree. Load
			// clears both dictionaries, so any node or operation reference held from before is
			// stale afterwards.
			if (configurationOperationDictionary.TryGetValue(e.OperationId, out operation)) {
				operation.Invoke();

				// Re-load the configuration.
				this.Load();
			}
		}

		/// <summary>
		/// Raises the Configuration Modified event.
		/// </summary>
		/// <param name="e">The event.</param>
		protected virtual void OnConfigurationNodeModified(object sender, EventArgs e)
		{
			if (ConfigurationModified != null) {
				ConfigurationModified(this, e);
			}
		}

		/// <summary>
		/// Raises the Configuration Loaded from XML event.
		/// </summary>
		/// <param name="e">The event.</param>
		protected virtual void OnConfigurationLoadedFromXML(EventArgs e)
		{
			if (ConfigurationLoadedFromXML != null) {
				ConfigurationLoadedFromXML(this, e);
			}
		}

		#region IConfigurationEditorController Members
		public IConfigurationEditorView ConfigurationEditorView
		{
			get
			{
				return this.configurationEditorView;
			}
			set
			{
				if (this.configurationEditorView != null) {
					this.configurationEditorView.ConfigurationNodeSelected -= new EventHandler<ConfigurationNodeSelectedEventArgs>(OnConfigurationNodeSelected);
					this.configurationEditorView.ConfigurationNodeShowOperations -= new EventHandler<ConfigurationNodeShowOperationsEventArgs>(OnConfigurationNodeShowOperations);
					this.configurationEditorView.ConfigurationNodeInvokeOperation -= new EventHandler<ConfigurationNodeInvokeOperationEventArgs>(OnConfigurationNodeInvokeOperation);
				}
				this.configurationEditorView = value;
				if (this.configurationEditorView != null) {
					this.configurationEditorView.ConfigurationNodeSelected += new EventHandler<ConfigurationNodeSelectedEventArgs>(OnConfigurationNodeSelected);
					this.configurationEditorView.ConfigurationNodeShowOperations += new EventHandler<ConfigurationNodeShowOperationsEventArgs>(OnConfigurationNodeShowOperations);
					this.configurationEditorView.ConfigurationNodeInvokeOperation += new EventHandler<ConfigurationNodeInvokeOperationEventArgs>(OnConfigurationNodeInvokeOperation);
				}
			}
		}
		public IConfigurationEditorModel ConfigurationEditorModel
		{
			set
			{
				this.configurationEditorModel = value;
			}
		}

		/// <summary>
		/// Base implementation returns the current time on each read and drops any set value, so an
		/// imported timestamp has no effect unless a subclass overrides this pair.
		/// </summary>
		protected virtual DateTime ConfigurationTimeStamp {
			get { return DateTime.Now; }
			set { }
		}

		/// <summary>
		/// Rebuilds the tree from the model. The backup is exported before validation, so it is
		/// replaced even when duplicate ids later make validation throw.
		/// </summary>
		public void Load()
		{
			// Initialize internal data structures.
			CleanUpConfiguration();

			// If we have a backend configured for this controller.
			if (configurationEditorModel != null) {
				// Build the full nodes hierarchy from the model.
				IConfigurationEditorNode[] configurationEditorNodes = configurationEditorModel.BuildConfigurationEditorHierarchy();

				// Get all resources from the model.
				IConfigurationEditorResource[] configurationEditorResources = configurationEditorModel.GetResources();

				// Export configurations to the backup hierarchy.
				this.configurationBackup = this.configurationEditorModel.ExportConfigurationEditorHierachyToXml(configurationEditorNodes, this.ConfigurationTimeStamp);

				// Recursively validate the node hierarchy and its identifiers.
				Dictionary<string, object> validationDictionary = new Dictionary<string, object>();
				// Runs before anything reaches the view, so a duplicate id throws here, leaving
				// the view empty rather than half filled.
				RecursiveValidateNodeIdentifiers(validationDictionary, configurationEditorNodes);

				// Add all resources to the view.
				foreach (IConfigurationEditorResource resource in configurationEditorResources) {
					// Resources go in before nodes because nodes refer to them by ResourceId.
					configurationEditorView.AddResource(resource.Id, resource.Resource);
				}

				// Add all nodes to the view.
				configurationEditorView.BeginUpdate();
				RecursiveAddNodeToHierarchy(null, configurationEditorNodes);
				configurationEditorView.EndUpdate();
			}
		}

		public void Save()
		{
			// Wrapping Root in an array lets the model recurse from the top, so the whole tree is
			// saved in one call. The backup is refreshed only after the save call returns without
			// throwing.
			IConfigurationEditorNode[] nodesForSaveOperationDeep = new IConfigurationEditorNode[] { this.configurationNodeDictionary["Root"] };
			this.configurationEditorModel.SaveConfigurationEditorHierachy(nodesForSaveOperationDeep);

			this.configurationBackup = this.configurationEditorModel.ExportConfigurationEditorHierachyToXml(nodesForSaveOperationDeep, this.ConfigurationTimeStamp);
		}

		/// <summary>
		/// Writes the last snapshot taken, which may differ from what the editor now shows if there
		/// are unsaved edits.
		/// </summary>
		public bool SaveConfigurationBackup(string fileName)
		{
			return this.configurationEditorModel.SaveXmlToFile(this.configurationBackup, fileName);
		}

		/// <summary>
		/// Exports the current in-memory tree, unsaved edits included. A null export returns false
		/// without writing a file.
		/// </summary>
		public bool SaveToXml(string fileName)
		{
			XmlDocument document = this.configurationEditorModel.ExportConfigurationEditorHierachyToXml(new IConfigurationEditorNode[] { this.configurationNodeDictionary["Root"] }, this.ConfigurationTimeStamp);
			if (document != null) {
				return this.configurationEditorModel.SaveXmlToFile(document, fileName);
			}
			return false;
		}

		public void Clear()
		{
			this.configurationEditorView.Clear();
		}

		public event EventHandler ConfigurationModified;

		public event EventHandler ConfigurationLoadedFromXML;

		#endregion
		#region IConfigurationEditorController Members


		/// <summary>
		/// The import replaces the whole tree. The loaded event is raised even when no model is
		/// set, in which case the view is left empty.
		/// </summary>
		public void LoadFromXml(string fileName)
		{
			// Initialize internal data structures.
			CleanUpConfiguration();

			//// If we have a backend configured for this controller.
			if (this.configurationEditorModel != null) {
				DateTime timeStamp;
				// Build the full nodes hierarchy from the model.
				IConfigurationEditorNode[] configurationEditorNodes = this.configurationEditorModel.ImportConfigurationEditorHierarchyFromXml(fileName, out timeStamp);
				// Passes the file's timestamp on so that the backup export below carries it, when
				// a subclass stores it.
				this.ConfigurationTimeStamp = timeStamp;

				this.configurationBackup = this.configurationEditorModel.ExportConfigurationEditorHierachyToXml(configurationEditorNodes, this.ConfigurationTimeStamp);

				LoadResources();

				// Recursively validate the node hierarchy and its identifiers.
				Dictionary<string, object> validationDictionary = new Dictionary<string, object>();
				RecursiveValidateNodeIdentifiers(validationDictionary, configurationEditorNodes);

				// Add all nodes to the view.
				configurationEditorView.BeginUpdate();
				RecursiveAddNodeToHierarchy(null, configurationEditorNodes);
				configurationEditorView.EndUpdate();
			}

			OnConfigurationLoadedFromXML(EventArgs.Empty);
		}

		/// <summary>
		/// The backup itself is not re-exported here, so repeated restores keep going back to the
		/// same snapshot.
		/// </summary>
		public void LoadFromConfigurationBackup()
		{
			// Initialize internal data structures.
			CleanUpConfiguration();

			//// If we have a backend configured for this controller.
			if (this.configurationEditorModel != null) {
				DateTime timeStamp;
				// Build the full nodes hierarchy from the model.
				IConfigurationEditorNode[] configurationEditorNodes = this.configurationEditorModel.ImportConfigurationEditorHierarchyFromXml(this.configurationBackup, out timeStamp);
				this.ConfigurationTimeStamp = timeStamp;

				LoadResources();

				// Recursively validate the node hierarchy and its identifiers.
				Dictionary<string, object> validationDictionary = new Dictionary<string, object>();
				RecursiveValidateNodeIdentifiers(validationDictionary, configurationEditorNodes);

				// Add all nodes to the view.
				configurationEditorView.BeginUpdate();
				RecursiveAddNodeToHierarchy(null, configurationEditorNodes);
				configurationEditorView.EndUpdate();
			}

			OnConfigurationLoadedFromXML(EventArgs.Empty);
		}

		#endregion

		protected IDictionary<string, IConfigurationEditorNode> ConfigurationEditorNodes
		{
			get
			{
				return this.configurationNodeDictionary;
			}
		}

		private void LoadResources()
		{
			IConfigurationEditorResource[] resources = this.configurationEditorModel.GetResources();
			foreach (IConfigurationEditorResource resource in resources) {
				this.configurationEditorView.AddResource(resource.Id, resource.Resource);
			}
		}

		/// <summary>
		/// Handlers are unhooked before the dictionary is cleared; clearing first would leave old
		/// configuration objects still raising ConfigurationModified.
		/// </summary>
		private void CleanUpConfiguration()
		{
			foreach (IConfigurationEditorNode configurationEditorNode in this.configurationNodeDictionary.Values) {
				if (configurationEditorNode.ConfigurationObject != null) {
					configurationEditorNode.ConfigurationObject.Modified -= OnConfigurationNodeModified;
				}
			}
			this.configurationNodeDictionary.Clear();
			this.configurationOperationDictionary.Clear();

			this.configurationEditorView.Clear();
		}

		/// <summary>
		/// Adds a configuration node and all its children to the view.
		/// </summary>
		/// <param name="parentNode">The parent node.</param>
		/// <param name="configurationEditorNodes">The configuration nodes.</param>
		private void RecursiveAddNodeToHierarchy(IConfigurationEditorNode parentNode, IConfigurationEditorNode[] configurationEditorNodes)
		{
			foreach (IConfigurationEditorNode configurationEditorNode in configurationEditorNodes) {
				if (configurationEditorNode.ConfigurationObject != null) {
					configurationEditorNode.ConfigurationObject.Modified += OnConfigurationNodeModified;
				}
				// Add throws on a duplicate id, which the validation pass should already have
				// caught.
				configurationNodeDictionary.Add(configurationEditorNode.Id, configurationEditorNode);
				// A null parent id places the node at the top level of the view.
				configurationEditorView.AddConfigurationEditorNode(parentNode == null ? null : parentNode.Id, configurationEditorNode.Id, configurationEditorNode.DisplayName, configurationEditorNode.ResourceId);
				foreach (IConfigurationOperation configurationOperation in configurationEditorNode.ConfigurationOperations) {
					this.configurationOperationDictionary.Add(configurationOperation.Id, configurationOperation);
				}
				RecursiveAddNodeToHierarchy(configurationEditorNode, configurationEditorNode.ChildConfigurationEditorNodes);
			}
		}

		/// <summary>
		/// Validates the hierarchy of configuration nodes and checks that no
		/// identifiers are used twice.
		/// </summary>
		/// <param name="validationDictionary">The validation dictionary.</param>
		/// <param name="configurationEditorNodes">The configuration nodes.</param>
		private void RecursiveValidateNodeIdentifiers(Dictionary<string, object> validationDictionary, IConfigurationEditorNode[] configurationEditorNodes)
		{
			foreach (IConfigurationEditorNode configurationEditorNode in configurationEditorNodes) {
				// Trigger an exception directly if we have encountered a duplicate identifier.
				validationDictionary.Add(configurationEditorNode.Id, null);
				RecursiveValidateNodeIdentifiers(validationDictionary, configurationEditorNode.ChildConfigurationEditorNodes);
			}
		}

	}
}
