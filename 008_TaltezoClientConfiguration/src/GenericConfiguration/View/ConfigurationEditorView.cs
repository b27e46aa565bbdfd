/*
 * Shows a configuration as a tree of nodes beside a property grid, and passes node selection,
 * context-menu requests and menu-item clicks on to subscribers as events carrying node or
 * operation ids. Nodes are created through AddConfigurationEditorNode and stored in treeNodesById,
 * so later calls can find parents and restore state by id. A caller rebuilding the tree wraps the
 * work in BeginUpdate and EndUpdate: BeginUpdate records which nodes with children are collapsed,
 * and EndUpdate collapses those ids again and reselects the last selected node. Colours come from
 * CaldeviaColours at construction and again on each SystemColoursChanged event; the designer's
 * Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
	public partial class ConfigurationEditorView : Taltezo.UI.Controls.CaldeviaUserControl,
		IConfigurationEditorView
	{
		/// <summary>
		/// Maps each node id to its TreeNode; ids must be unique, since Dictionary.Add throws on a
		/// duplicate.
		/// </summary>
		private Dictionary<string, TreeNode> treeNodesById;
		/// <summary>
		/// Null until BeginUpdate fills it, so EndUpdate needs BeginUpdate to run first or its
		/// foreach throws.
		/// </summary>
		private List<string> collapsedTreeNodeIds;
        /// <summary>
        /// Id of the last node reported through ConfigurationNodeSelected; empty means EndUpdate
        /// has nothing to reselect.
        /// </summary>
        private string selectedNodeId = string.Empty;

		public ConfigurationEditorView()
		{
			InitializeComponent();
			treeNodesById = new Dictionary<string, TreeNode>();
			popUpMenu.Opening += new System.ComponentModel.CancelEventHandler(OnPopUpMenuOpening);

            propertyGrid.LineColor = CaldeviaColours.DarkBackground;

            splitContainer.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel1.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel2.BackColor = CaldeviaColours.WindowBackground;
            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
		}

		public bool ReadOnly
		{
			get { return !propertyGrid.Enabled; }
			set { propertyGrid.Enabled = !value; }
		}

		#region IConfigurationEditorView Members

		public void BeginUpdate()
		{
			// Only nodes with children are recorded. Nodes are added expanded by default, so this
			// snapshot lets EndUpdate undo that for nodes the user had collapsed.
			collapsedTreeNodeIds = new List<string>();

			foreach (TreeNode treeNode in treeNodesById.Values)
			{
				if (!treeNode.IsExpanded && treeNode.Nodes.Count > 0)
					collapsedTreeNodeIds.Add(treeNode.Name);
			}

			treeView.BeginUpdate();
		}

		public void EndUpdate()
		{
			TreeNode tn = null;
			// Ids whose nodes were not re-added are skipped by TryGetValue.
			foreach (string nodeId in collapsedTreeNodeIds)
			{
				tn = null;
				if (treeNodesById.TryGetValue(nodeId, out tn))
					tn.Collapse();
			}

			treeView.EndUpdate();

		    // Setting SelectedNode here can raise AfterSelect, which reports the node to
		    // subscribers again.
		    if (selectedNodeId == string.Empty) return;
		    tn = null;
		    if (treeNodesById.TryGetValue(selectedNodeId, out tn))
		        treeView.SelectedNode = tn; 
		}

		public void Clear()
		{
			treeNodesById.Clear();
			treeView.Nodes.Clear();
			// Images go with the nodes so AddResource can register the same keys afresh.
			if (treeView.ImageList != null)
				treeView.ImageList.Images.Clear();
			SelectedObject = null;
		}

		public void AddResource(string resourceId, object resource)
		{
			// Resources are keyed by resourceId; an existing key keeps its first image, and types
			// other than Icon or Image are dropped silently.
			if (string.IsNullOrEmpty(resourceId))
				return;

			if (treeView.ImageList == null)
				treeView.ImageList = new ImageList();

			if (treeView.ImageList.Images.ContainsKey(resourceId))
				return;

			if (resource is System.Drawing.Icon)
			{
				treeView.ImageList.Images.Add(resourceId, ((System.Drawing.Icon)resource));
			}
			else if (resource is System.Drawing.Image)
			{
				treeView.ImageList.Images.Add(resourceId, ((System.Drawing.Image)resource));
			}
		}

		public void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId)
		{
			AddConfigurationEditorNode(parentId, id, displayName, resourceId, true);
		}

		public void AddConfigurationEditorNode(string parentId, string id, string displayName, string resourceId, bool expand)
		{
			TreeNode treeNode = new TreeNode(displayName);
			treeNode.Name = id;
			// The node is registered before the parent check, so a node with an unknown parent id
			// is findable by id but never shown.
			treeNodesById.Add(id, treeNode);
			if (expand)
				treeNode.Expand();

			if (!string.IsNullOrEmpty(resourceId))
			{
				treeNode.ImageKey = resourceId;
				treeNode.SelectedImageKey = resourceId;
			}

            // Parents must be added before children; expanding the parent makes the new child
            // visible.
            if (!string.IsNullOrEmpty(parentId))
            {
                if (!treeNodesById.ContainsKey(parentId)) return;
                var pn = treeNodesById[parentId];
                pn.Nodes.Add(treeNode);
                if (expand)
                    pn.Expand();
            }
            else
                treeView.Nodes.Add(treeNode);
		}

		public event EventHandler<ConfigurationNodeSelectedEventArgs> ConfigurationNodeSelected;

		public event EventHandler<ConfigurationNodeShowOperationsEventArgs> ConfigurationNodeShowOperations;

		public event EventHandler<ConfigurationNodeInvokeOperationEventArgs> ConfigurationNodeInvokeOperation;

		#endregion

		public object SelectedObject
		{
			set { propertyGrid.SelectedObject = value; }
		}

		#region Private event handlers

		private void OnPopUpMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelled by default: the menu opens only if a subscriber returns at least one
			// operation for the selected node and does not cancel.
			e.Cancel = true;
			if (ConfigurationNodeShowOperations != null)
			{
				TreeNode selectedTreeNode = treeView.SelectedNode;
				if (selectedTreeNode == null)
					return;
				ConfigurationNodeShowOperationsEventArgs args = new ConfigurationNodeShowOperationsEventArgs(selectedTreeNode.Name);
			    ConfigurationNodeShowOperations(this, args);
				if (!args.Cancel
					&& args.OperationDescriptors.Length > 0)
				{
					e.Cancel = false;
					popUpMenu.SuspendLayout();
					popUpMenu.Items.Clear();
					foreach (ConfigurationOperationDescriptor configurationOperationDescriptor in args.OperationDescriptors)
					{
						ToolStripMenuItem ctxMenuItem = new ToolStripMenuItem(configurationOperationDescriptor.DisplayName);
						// The Tag carries the operation id read back in OnPopUpMenuItemClick.
						ctxMenuItem.Tag = configurationOperationDescriptor.Id;
						ctxMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
						ctxMenuItem.TextImageRelation = TextImageRelation.Overlay;
						ctxMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
						ctxMenuItem.Alignment = ToolStripItemAlignment.Left;
						ctxMenuItem.Click += OnPopUpMenuItemClick;
						popUpMenu.Items.Add(ctxMenuItem);
					}

					popUpMenu.ResumeLayout();
				}
			}
		}

		private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (ConfigurationNodeSelected != null)
			{
				ConfigurationNodeSelectedEventArgs args = new ConfigurationNodeSelectedEventArgs(e.Node.Name);
				ConfigurationNodeSelected(this, args);
			    selectedNodeId = e.Node.Name;
			}
		}

		private void OnTreeViewNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Right-click selects the node first, so OnPopUpMenuOpening asks for operations on the
			// clicked node rather than the previous selection.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
				treeView.SelectedNode = e.Node;
		}

		private void OnPopUpMenuItemClick(object sender, EventArgs e)
		{
            if (!(sender is ToolStripMenuItem)) return;
            var ctxMenuItem = sender as ToolStripMenuItem;
            var configOpId = ctxMenuItem.Tag as string;
            if (ConfigurationNodeInvokeOperation == null || string.IsNullOrEmpty(configOpId)) return;
            var args = new ConfigurationNodeInvokeOperationEventArgs(configOpId);
            ConfigurationNodeInvokeOperation(this, args);
		}

        /// <summary>
        /// Repeats the constructor's colour setup so the control follows a colour change.
        /// </summary>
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
