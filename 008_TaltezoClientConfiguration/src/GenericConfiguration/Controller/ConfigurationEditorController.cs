using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.GenericConfiguration.View;
using Taltezo.ClientConfiguration.GenericConfiguration.Model;
using System.Xml;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Controller
{
    /// <summary>
    /// Provides base implementations for IConfigurationEditorController.
    /// Responsible for supervising a IConfigurationEditorView and a IConfigurationEditorModel.
    /// </summary>
    public class ConfigurationEditorController : IConfigurationEditorController
    {
        private IConfigurationEditorView configurationEditorView;
        private IConfigurationEditorModel configurationEditorModel;
        private Dictionary<string, IConfigurationEditorNode> configurationNodeDictionary;
        private Dictionary<string, IConfigurationOperation> configurationOperationDictionary;
        private XmlDocument configurationBackup;

        /// <summary>
        /// Constructor.
        /// Initializes non-significant fields.
        /// </summary>
        public ConfigurationEditorController()
        {
            // Both dictionaries exist from construction on, so the cleanup at the start of each
            // load can always iterate and clear them.
            configurationNodeDictionary = new Dictionary<string, IConfigurationEditorNode>();
            configurationOperationDictionary = new Dictionary<string, IConfigurationOperation>();
        }

        #region Event handlers for significant events

        protected virtual void OnConfigurationNodeSelected(object sender, ConfigurationNodeSelectedEventArgs e)
        {          
            IConfigurationEditorNode configurationEditorNode = null;
            // Ids the controller does not know are ignored, and the current selection is kept.
            if (configurationNodeDictionary.TryGetValue(e.Id, out configurationEditorNode))
            {
                configurationEditorView.SelectedObject = configurationEditorNode.ConfigurationObject;
            }
        }

        protected virtual void OnConfigurationNodeShowOperations(object sender, ConfigurationNodeShowOperationsEventArgs e)
        {
            IConfigurationEditorNode configurationEditorNode = null;
            if (configurationNodeDictionary.TryGetValue(e.Id, out configurationEditorNode))
            {
                // Cancel is cleared only for known nodes. For unknown ids it stays as the view set
                // it.
                e.Cancel = false;
                // One descriptor is made per operation, in the node's own order. Only the Id and
                // DisplayName are passed to the view.
                ConfigurationOperationDescriptor[] descriptors = new ConfigurationOperationDescriptor[configurationEditorNode.ConfigurationOperations.Length];
                for (int i = 0; i < descriptors.Length; i++)
                {
                    descriptors[i] = new ConfigurationOperationDescriptor(configurationEditorNode.ConfigurationOperations[i].Id, configurationEditorNode.ConfigurationOperations[i].DisplayName);
                }
                e.OperationDescriptors = descriptors;
            }
        }

        protected virtual void OnConfigurationNodeInvokeOperation(object sender, ConfigurationNodeInvokeOperationEventArgs e)
        {
            IConfigurationOperation configurationOperation = null;
            if (configurationOperationDictionary.TryGetValue(e.OperationId, out configurationOperation))
            {
                configurationOperation.Invoke();
                // Invoking an operation reloads the whole tree from the model. All nodes,
                // operations and view entries are rebuilt.
                this.Load(); // trigger a load
            }
        }

        protected virtual void OnConfigurationNodeModified(object sender, EventArgs e)
        {
            // Modified events from any node's configuration object are passed on with this
            // controller as sender.
            if (ConfigurationModified != null)
            {
                ConfigurationModified(this, e);
            }
        }

        protected virtual void OnConfigurationLoadedFromXML(EventArgs e)
        {
            if (ConfigurationLoadedFromXML != null)
            {
                ConfigurationLoadedFromXML(this, e);
            }
        }
        #endregion

        #region ICompositeViewController Implementation

        /// <summary>
        /// Property.
        /// Gets or sets the configurationEditorView field.
        /// This is abstracted by this class.
        /// </summary>
        public IConfigurationEditorView ConfigurationEditorView
        {
            get
            {
                return this.configurationEditorView;
            }
            set
            {
                // The old view is unhooked before the new one is hooked, so a replaced view no
                // longer drives this controller. Assigning the same view again does not subscribe
                // twice.
                if (this.configurationEditorView != null)
                {
                    configurationEditorView.ConfigurationNodeSelected -= new EventHandler<ConfigurationNodeSelectedEventArgs>(OnConfigurationNodeSelected);
                    configurationEditorView.ConfigurationNodeShowOperations -= new EventHandler<ConfigurationNodeShowOperationsEventArgs>(OnConfigurationNodeShowOperations);
                    configurationEditorView.ConfigurationNodeInvokeOperation -= new EventHandler<ConfigurationNodeInvokeOperationEventArgs>(OnConfigurationNodeInvokeOperation);
                }
                this.configurationEditorView = value;
                if (this.configurationEditorView != null)
                {
                    configurationEditorView.ConfigurationNodeSelected += new EventHandler<ConfigurationNodeSelectedEventArgs>(OnConfigurationNodeSelected);
                    configurationEditorView.ConfigurationNodeShowOperations += new EventHandler<ConfigurationNodeShowOperationsEventArgs>(OnConfigurationNodeShowOperations);
                    configurationEditorView.ConfigurationNodeInvokeOperation += new EventHandler<ConfigurationNodeInvokeOperationEventArgs>(OnConfigurationNodeInvokeOperation);
                }
            }
        }

        /// <summary>
        /// Property.
        /// Gets or sets the configurationEditorModel field.
        /// This is abstracted by this class.
        /// </summary>
        public IConfigurationEditorModel ConfigurationEditorModel
        {
            set { this.configurationEditorModel = value; }
        }

        /// <summary>
        /// Timestamp for writing to XML.
        /// </summary>
        protected virtual DateTime ConfigurationTimeStamp
        {
            // Each read returns the current time. The setter stores nothing.
            get { return DateTime.Now; }
            set { }
        }

        /// <summary>
        /// Used to load configuration to the view.
        /// </summary>
        public void Load()
        {
            // A view must be assigned before Load, because cleanup clears it. With no model, Load
            // only empties the editor.
            this.CleanUpConfiguration();
            if (configurationEditorModel != null)
            {
                IConfigurationEditorNode[] configurationEditorNodes = configurationEditorModel.BuildConfigurationEditorHierarchy();
                IConfigurationEditorResource[] configurationEditorResources = configurationEditorModel.GetResources();
                // The backup records the tree as first loaded, so LoadFromConfigurationBackup can
                // return to this state.
                this.configurationBackup = configurationEditorModel.ExportConfigurationEditorHierachyToXml(configurationEditorNodes, this.ConfigurationTimeStamp);
                // validate unique ids
                Dictionary<string, object> validationDictionary = new Dictionary<string, object>();
                // Duplicate node ids make Dictionary.Add throw ArgumentException here, before any
                // node is added to the view or dictionaries.
                RecursiveValidateNodeIdentifiers(validationDictionary, configurationEditorNodes);
                // load resources
                foreach (IConfigurationEditorResource configurationEditorResource in configurationEditorResources)
                {
                    // Resources are registered before the nodes that refer to them by ResourceId.
                    configurationEditorView.AddResource(configurationEditorResource.Id, configurationEditorResource.Resource);
                }
                // load workspace
                configurationEditorView.BeginUpdate();
                // A null parent makes the top-level nodes roots in the view.
                RecursiveAddNodeToHierarchy(null, configurationEditorNodes);
                configurationEditorView.EndUpdate();
            }
        }

        /// <summary>
        /// Saves the current configuration to the IConfigurationEditorModel.
        /// Also updates the configuration backup.
        /// </summary>
        public void Save()
        {
            // Requires a loaded node with Id "Root", or the indexer throws KeyNotFoundException.
            // Only the root is passed, and the rest of the tree hangs below it.
            IConfigurationEditorNode[] nodes = new IConfigurationEditorNode[] { this.configurationNodeDictionary["Root"] };
            configurationEditorModel.SaveConfigurationEditorHierachy(nodes);
            // The backup is refreshed after saving, so restoring the backup returns to the last
            // saved state.
            this.configurationBackup = configurationEditorModel.ExportConfigurationEditorHierachyToXml(nodes, this.ConfigurationTimeStamp);
        }

        /// <summary>
        /// Saves the configuration backup to an XML file.
        /// If no configuration has been backed up, this method returns false.
        /// </summary>
        /// <param name="fileName">the filename to save.</param>
        /// <returns>true of the save was successful, otherwise false.</returns>
        public bool SaveConfigurationBackup(string fileName)
        {
            // Writes whatever was last captured by Load, LoadFromXml or Save, not any unsaved
            // edits.
            return configurationEditorModel.SaveXmlToFile(configurationBackup, fileName);
        }

        /// <summary>
        /// Saves the current configuration to an XML file.
        /// If no configuration has been loaded, this method returns false.
        /// </summary>
        /// <param name="fileName">the filename to save.</param>
        /// <returns>true of the save was successful, otherwise false.</returns>
        public bool SaveToXml(string fileName)
        {
            // Exports the live tree, including unsaved edits. Like Save, it requires a node with
            // Id "Root".
            XmlDocument xmlDocument = configurationEditorModel.ExportConfigurationEditorHierachyToXml(new IConfigurationEditorNode[] { this.configurationNodeDictionary["Root"] }, this.ConfigurationTimeStamp);
            // A null export short-circuits to false without writing a file.
            return xmlDocument != null && configurationEditorModel.SaveXmlToFile(xmlDocument, fileName);
        }

        /// <summary>
        /// Clears the editor from all nodes.
        /// Useful if you maintain your own instance of the IConfigurationEditorModel.
        /// </summary>
        public void Clear()
        {
            configurationEditorView.Clear();
        }

        public event EventHandler ConfigurationModified;
        public event EventHandler ConfigurationLoadedFromXML;

        /// <summary>
        /// Loads a configuration from an XML file.
        /// </summary>
        /// <param name="fileName">the filename to load.</param>
        public void LoadFromXml(string fileName)
        {
            this.CleanUpConfiguration();
            if (configurationEditorModel != null)
            {
                DateTime timestamp;
                // The timestamp stored in the file is read out along with the nodes.
                IConfigurationEditorNode[] editorNodes = configurationEditorModel.ImportConfigurationEditorHierarchyFromXml(fileName, out timestamp);
                this.ConfigurationTimeStamp = timestamp;
                // The backup is taken from the imported nodes, so restoring it returns to the
                // file's contents.
                this.configurationBackup = configurationEditorModel.ExportConfigurationEditorHierachyToXml(editorNodes, this.ConfigurationTimeStamp);
                // load resources
                this.LoadResources();
                // validate unique ids
                Dictionary<string, object> validationDictionary = new Dictionary<string, object>();
                RecursiveValidateNodeIdentifiers(validationDictionary, editorNodes);
                // load workspace
                configurationEditorView.BeginUpdate();
                RecursiveAddNodeToHierarchy(null, editorNodes);
                configurationEditorView.EndUpdate();
            }
            // Raised even when no model is set and nothing was loaded.
            OnConfigurationLoadedFromXML(EventArgs.Empty);
        }

        public void LoadFromConfigurationBackup()
        {
            this.CleanUpConfiguration();
            if (configurationEditorModel != null)
            {
                DateTime timestamp;
                // The backup document is only read here. It is not re-exported, so later restores
                // start from the same document.
                IConfigurationEditorNode[] editorNodes = configurationEditorModel.ImportConfigurationEditorHierarchyFromXml(configurationBackup, out timestamp);
                this.ConfigurationTimeStamp = timestamp;
                this.LoadResources();
                // validate unique ids
                Dictionary<string, object> validationDictionary = new Dictionary<string, object>();
                RecursiveValidateNodeIdentifiers(validationDictionary, editorNodes);
                // load workspace
                configurationEditorView.BeginUpdate();
                RecursiveAddNodeToHierarchy(null, editorNodes);
                configurationEditorView.EndUpdate();
            }
            OnConfigurationLoadedFromXML(EventArgs.Empty);
        }
        #endregion

        #region Protected Members

        /// <summary>
        /// Property.
        /// Gets the configurationNodeDictionary field.
        /// This is exposed to the derived class to allow it access to the editor nodes for model update.
        /// </summary>
        protected IDictionary<string, IConfigurationEditorNode> ConfigurationEditorNodes
        {
            get
            {
                // Exposes the live dictionary. Its entries are valid only until the next load,
                // which clears it.
                return this.configurationNodeDictionary;
            }
        }
        #endregion

        #region Private implementation

        private void LoadResources()
        {
            IConfigurationEditorResource[] configurationEditorResources = configurationEditorModel.GetResources();
            foreach (IConfigurationEditorResource configurationEditorResource in configurationEditorResources)
            {
                configurationEditorView.AddResource(configurationEditorResource.Id, configurationEditorResource.Resource);
            }
        }

        /// <summary>
        /// Cleans up the view and the dictionaries of nodes and operations.
        /// </summary>
        private void CleanUpConfiguration()
        {
            foreach (IConfigurationEditorNode node in configurationNodeDictionary.Values)
            {
                if (node.ConfigurationObject != null)
                {
                    // Handlers are detached before the dictionary is cleared. Otherwise the
                    // discarded objects would still raise ConfigurationModified.
                    node.ConfigurationObject.Modified -= new EventHandler(OnConfigurationNodeModified);
                }
            }
            this.configurationNodeDictionary.Clear();
            this.configurationOperationDictionary.Clear();
            this.configurationEditorView.Clear();
        }

        /// <summary>
        /// Recursively adds and initializes nodes given a parent and an array of child nodes.
        /// In addition, the configurationNodeDictionary field is filled.
        /// </summary>
        /// <param name="configurationEditorNodes">the child nodes.</param>
        /// <param name="parentNode">the parentNode.</param>
        private void RecursiveAddNodeToHierarchy(IConfigurationEditorNode parentNode, IConfigurationEditorNode[] configurationEditorNodes)
        {
            foreach (IConfigurationEditorNode configurationEditorNode in configurationEditorNodes)
            {
                // initalization
                if (configurationEditorNode.ConfigurationObject != null)
                {
                    configurationEditorNode.ConfigurationObject.Modified += new EventHandler(OnConfigurationNodeModified);
                }
                // Each node is registered before its children. The dictionary therefore fills in
                // depth-first order, matching the order in the view.
                configurationNodeDictionary.Add(configurationEditorNode.Id, configurationEditorNode);
                configurationEditorView.AddConfigurationEditorNode(parentNode == null ? null : parentNode.Id, configurationEditorNode.Id, configurationEditorNode.DisplayName, configurationEditorNode.ResourceId);
                foreach (IConfigurationOperation configurationOperation in configurationEditorNode.ConfigurationOperations)
                {
                    // Operation ids must be unique across the whole tree, because a duplicate
                    // makes Add throw. The node-id check does not cover them.
                    configurationOperationDictionary.Add(configurationOperation.Id, configurationOperation);
                }
                RecursiveAddNodeToHierarchy(configurationEditorNode, configurationEditorNode.ChildConfigurationEditorNodes);
            }
        }

        /// <summary>
        /// Recursively validates that identifiers are unique within a hiearchy.
        /// </summary>
        /// <param name="validationDictionary">the validationDictionary used to store the node identifiers.</param>
        /// <param name="configurationEditorNodes">the child nodes.</param>
        private void RecursiveValidateNodeIdentifiers(Dictionary<string, object> validationDictionary, IConfigurationEditorNode[] configurationEditorNodes)
        {
            // Ids must be unique across the whole hierarchy, not just among siblings. The first
            // duplicate throws ArgumentException, and the stored value is never used.
            foreach (IConfigurationEditorNode configurationEditorNode in configurationEditorNodes)
            {
                validationDictionary.Add(configurationEditorNode.Id, null);
                RecursiveValidateNodeIdentifiers(validationDictionary, configurationEditorNode.ChildConfigurationEditorNodes);
            }
        }
        #endregion
    }
}
