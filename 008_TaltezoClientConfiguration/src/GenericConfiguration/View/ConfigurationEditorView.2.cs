#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
using Taltezo.UI.Controls;

#endregion

namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
    /// <summary>
    /// Default view for the ConfigurationItemEditor item
    /// </summary>
    public partial class ConfigurationEditorView : CaldeviaUserControl, IConfigurationEditorView
    {
        /// <summary>
        /// Dictionary connecting the configuration items id with the corresponding tree node
        /// </summary>
        private Dictionary<string, TreeNode> treeNodesById;

        /// <summary>
        /// List of tree node that was collpased when BeginUpdate was called
        /// </summary>
        private List<string> collapsedTreeNodeIds;

        /// <summary>
        /// Selected configuration item id
        /// </summary>
        private string selectedNodeId = String.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationEditorView"/> class.
        /// </summary>
        public ConfigurationEditorView()
        {
            this.InitializeComponent();

            this.treeNodesById = new Dictionary<string, TreeNode>();

            // The context menu is rebuilt from the subscriber's operations each time it opens, so
            // the designer gives it no items.
            this.popUpMenu.Opening += this.OnPopUpMenuOpening;

            this.propertyGrid.LineColor = CaldeviaColours.DarkBackground;

            splitContainer.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel1.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel2.BackColor = CaldeviaColours.WindowBackground;

            // Keep these colour assignments in step with OnSystemColoursChanged, which reapplies
            // them when the system colours change.
            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
        }

        #region IConfigurationEditorView Members

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IConfigurationEditorView"/> is read only.
        /// </summary>
        /// <value><c>true</c> if read only; otherwise, <c>false</c>.</value>
        public bool ReadOnly
        {
            get
            {
                // Read-only is held only as the property grid's Enabled flag; the tree and its
                // context menu stay usable.
                return !this.propertyGrid.Enabled;
            }
            set
            {
                this.propertyGrid.Enabled = !value;
            }
        }

        /// <summary>
        /// Start activity
        /// </summary>
        public void BeginUpdate()
        {
            // Adding nodes with expand set reopens their parents, so BeginUpdate records which
            // nodes with children were collapsed and EndUpdate collapses them again. Leaf nodes
            // are skipped because they have nothing to collapse.
            this.collapsedTreeNodeIds = new List<string>();

            foreach (TreeNode treeNode in this.treeNodesById.Values)
            {
                if (!treeNode.IsExpanded && treeNode.Nodes.Count > 0)
                {
                    // Name holds the configuration item id, so EndUpdate can look the node up
                    // again by id.
                    this.collapsedTreeNodeIds.Add(treeNode.Name);
                }
            }

            this.treeView.BeginUpdate();
        }

        /// <summary>
        /// End activity
        /// </summary>
        public void EndUpdate()
        {
            TreeNode treeNode;

            // BeginUpdate must have been called first; until then collapsedTreeNodeIds is null.
            foreach (string treeNodeId in this.collapsedTreeNodeIds)
            {
                treeNode = null;
                // Ids whose nodes were not re-added after a Clear are skipped.
                if (this.treeNodesById.TryGetValue(treeNodeId, out treeNode))
                {
                    treeNode.Collapse();
                }
            }

            // The nodes are collapsed before the tree redraws, so the user sees only the final
            // state.
            this.treeView.EndUpdate();

            // Setting SelectedNode raises AfterSelect, so ConfigurationNodeSelected fires again
            // for the restored id.
            if (this.selectedNodeId != String.Empty)
            {
                treeNode = null;
                if (this.treeNodesById.TryGetValue(this.selectedNodeId, out treeNode))
                {
                    this.treeView.SelectedNode = treeNode;
                }
            }
        }

        /// <summary>
        /// Clears all configuration items.
        /// </summary>
        public void Clear()
        {
            // selectedNodeId is kept, so a node re-added under the same id is selected again in
            // EndUpdate.
            this.treeNodesById.Clear();            
            this.treeView.Nodes.Clear();
            if (this.treeView.ImageList != null)
            {
                // The ImageList is kept but emptied; images must be added again through
                // AddResource before nodes refer to them.
                this.treeView.ImageList.Images.Clear();
            }
            this.SelectedObject = null;
        }

        /// <summary>
        /// Addss a configuration resource.
        /// </summary>
        /// <param name="resourceId">Resource ID.</param>
        /// <param name="resource">Resource.</param>
        public void AddResource(string resourceId, object resource)
        {
            // Null or empty ids are ignored. The first resource for an id wins, and resources that
            // are neither Icon nor Image are dropped.
            if (!string.IsNullOrEmpty(resourceId))
            {
                if (this.treeView.ImageList == null)
                {
                    this.treeView.ImageList = new ImageList();
                }

                if (!this.treeView.ImageList.Images.ContainsKey(resourceId))
                {
                    if (resource is Icon)
                    {
                        this.treeView.ImageList.Images.Add(resourceId, (Icon)resource);
                    }
                    else if (resource is Image)
                    {
                        this.treeView.ImageList.Images.Add(resourceId, (Image)resource);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a configuration editor node
        /// </summary>
        /// <param name="parentId">The parent id. if null added to the root node</param>
        /// <param name="id">The ConfigurationEditor id.</param>
        /// <param name="displayName">Display name</param>
        /// <param name="resourceId">Resource id.</param>
        public void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId)
        {
            AddConfigurationEditorNode(parentId, id, displayName, resourceId, true);
        }

        /// <summary>
        /// The id must be unique and not null, or Dictionary.Add throws. The node is registered
        /// before its parent is checked, so a node whose parent id is unknown is in the dictionary
        /// but never shown. Parents must therefore be added before their children.
        /// </summary>
        public void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId, bool expand)
        {
            TreeNode newNode = new TreeNode(displayName);
            newNode.Name = id;
            this.treeNodesById.Add(id, newNode);

            if (expand)
            {
                newNode.Expand();
            }

            if (!String.IsNullOrEmpty(resourceId))
            {
                newNode.ImageKey = resourceId;
                newNode.SelectedImageKey = resourceId;
            }

            if (!String.IsNullOrEmpty(parentId))
            {
                if (this.treeNodesById.ContainsKey(parentId))
                {
                    TreeNode parentNode = this.treeNodesById[parentId];
                    parentNode.Nodes.Add(newNode);
                    if (expand)
                    {
                        parentNode.Expand();
                    }
                }
            }
            else
            {
                // A null or empty parentId puts the node at the root.
                this.treeView.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// Occurs when a Configuration is selected
        /// </summary>
        public event EventHandler<ConfigurationNodeSelectedEventArgs> ConfigurationNodeSelected;

        /// <summary>
        /// Occurs when a context menu is opening
        /// </summary>
        public event EventHandler<ConfigurationNodeShowOperationsEventArgs> ConfigurationNodeShowOperations;

        /// <summary>
        /// Occurs when a context menu command has been invoked
        /// </summary>
        public event EventHandler<ConfigurationNodeInvokeOperationEventArgs> ConfigurationNodeInvokeOperation;

        /// <summary>
        /// Gets or sets the item that should be showned
        /// </summary>
        public object SelectedObject
        {
            set
            {
                this.propertyGrid.SelectedObject = value;
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Called when [pop up menu opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OnPopUpMenuOpening(object sender, CancelEventArgs e)
        {
            // Cancel
            e.Cancel = true;

            // The menu is cancelled unless a subscriber returns at least one operation and does
            // not cancel. Each item's Tag carries the operation id that OnPopUpMenuItemClick
            // passes on.
            if (this.ConfigurationNodeShowOperations != null && this.treeView.SelectedNode != null)
            {
                TreeNode node = this.treeView.SelectedNode;

                ConfigurationNodeShowOperationsEventArgs args = new ConfigurationNodeShowOperationsEventArgs(node.Name);
                this.ConfigurationNodeShowOperations(this, args);

                if (!args.Cancel && args.OperationDescriptors.Length > 0)
                {
                    // Don't cancel
                    e.Cancel = false;

                    this.popUpMenu.SuspendLayout();
                    this.popUpMenu.Items.Clear();

                    ToolStripMenuItem toolStripMenuItem;

                    // Add the operations
                    foreach (ConfigurationOperationDescriptor operation in args.OperationDescriptors)
                    {
                        toolStripMenuItem = new ToolStripMenuItem(operation.DisplayName);
                        toolStripMenuItem.Tag = operation.Id;
                        toolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
                        toolStripMenuItem.TextImageRelation = TextImageRelation.Overlay;
                        toolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
                        toolStripMenuItem.Alignment = ToolStripItemAlignment.Left;
                        toolStripMenuItem.Click += this.OnPopUpMenuItemClick;
                        this.popUpMenu.Items.Add(toolStripMenuItem);
                    }

                    this.popUpMenu.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Called when [tree view after select].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.ConfigurationNodeSelected != null)
            {
                ConfigurationNodeSelectedEventArgs args = new ConfigurationNodeSelectedEventArgs(e.Node.Name);
                this.ConfigurationNodeSelected(this, args);
                // selectedNodeId is only updated while a subscriber is attached; without one,
                // EndUpdate restores nothing.
                this.selectedNodeId = e.Node.Name;
            }
        }

        /// <summary>
        /// Called when [tree view node mouse click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeNodeMouseClickEventArgs"/> instance containing the event data.</param>
        private void OnTreeViewNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click also selects the node, so the menu operations and the property
                // grid follow the clicked node.
                this.treeView.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Called when [pop up menu item click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnPopUpMenuItemClick(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;

                string id = toolStripMenuItem.Tag as string;

                // Items without a string id raise nothing.
                if (this.ConfigurationNodeInvokeOperation != null && !string.IsNullOrEmpty(id))
                {
                    ConfigurationNodeInvokeOperationEventArgs args = new ConfigurationNodeInvokeOperationEventArgs(id);

                    this.ConfigurationNodeInvokeOperation(this, args);
                }
            }
        }

        /// <summary>
        /// Called when system colors changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSystemColoursChanged(object sender, EventArgs e)
        {
            propertyGrid.LineColor = CaldeviaColours.DarkBackground;

            splitContainer.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel1.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel2.BackColor = CaldeviaColours.WindowBackground;
        }

        #endregion
    }
}
