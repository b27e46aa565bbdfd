/*
 * Builds the whole window in code and keeps no model logic. The toolbar buttons, menu buttons and
 * tree selection only raise events, and subscribers answer by setting the write-only properties
 * and calling ShowPages, ShowPage and the dialog methods. Connecting has two steps:
 * ConnectionDataRequest lets a subscriber fill in the address, port and product. Then, only when
 * not yet connected, a login dialog edits them and saves the login before ConnectionChangeRequest
 * carries the result. Each tree node holds its ConfigurationNode in Tag and uses the node's
 * Identifier as key, which is what SelectPage searches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.Apps.Utils.Configuration.Model;
using Taltezo.Apps.Utils.Configuration.Model.Configuration;
using Taltezo.Apps.Utils.Configuration.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Configuration;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls.MenuPanel;

namespace Taltezo.Apps.Utils.Configuration.View
{
    /// <summary>
    /// MVC View: the main window of the configuration utility. The page tree on the left, the
    /// screen of the selected page on the right, the commands above and the status below.
    /// </summary>
    public class MainForm : Form, IView
    {
        private readonly ToolStripButton _connect = new ToolStripButton("Connect");
        private readonly ToolStripButton _apply = new ToolStripButton("Apply");
        private readonly ToolStripButton _revert = new ToolStripButton("Revert");
        private readonly ToolStripButton _preview = new ToolStripButton("Preview changes");
        private readonly ToolStripButton _reload = new ToolStripButton("Reload from PU");
        private readonly TreeView _pages = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Panel _content = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly ToolStripStatusLabel _status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripStatusLabel _error = new ToolStripStatusLabel { ForeColor = Color.Red };
        /// <summary>
        /// This status-strip control shows the configuration's source and time, fed by the
        /// ConfigurationSource and ConfigurationTime setters.
        /// </summary>
        private readonly ConfigurationSource _source = new ConfigurationSource();
        /// <summary>
        /// Backing delegate for the explicitly implemented IView.FormClosing event; it is raised
        /// from OnFormClosing.
        /// </summary>
        private EventHandler<FormClosingEventArgs> _formClosing;
        private IMenuPanelAccessor _menuPanel;
        private bool _readOnly;
        private bool _connected;

        public MainForm()
        {
            Text = "Configuration";
            Size = new Size(1024, 720);
            // ClientSize is given before SplitterDistance so that 260 pixels lies inside the
            // container's width when set. FixedPanel keeps the tree's width when the window is
            // resized.
            var split = new SplitContainer { Dock = DockStyle.Fill, Size = ClientSize, FixedPanel = FixedPanel.Panel1 };
            split.SplitterDistance = 260;
            split.Panel1.Controls.Add(_pages);
            split.Panel2.Controls.Add(_content);
            var tools = new ToolStrip();
            tools.Items.AddRange(new ToolStripItem[] { _connect, new ToolStripSeparator(), _apply, _revert, _preview, _reload });
            var status = new StatusStrip();
            status.Items.AddRange(new ToolStripItem[] { _status, _error, new ToolStripControlHost(_source) { AutoSize = false, Size = new Size(300, 20) } });
            // The split is added before the toolbar and status strip, so WinForms docks it last
            // and it fills only the space the two strips leave.
            Controls.Add(split);
            Controls.Add(tools);
            Controls.Add(status);

            _connect.Click += OnConnectClick;
            _apply.Click += (sender, e) => Raise(ApplyRequested);
            _revert.Click += (sender, e) => Raise(ReloadFromPuRequested);
            _reload.Click += (sender, e) => Raise(ReloadFromPuRequested);
            _preview.Click += (sender, e) => Raise(PreviewChangesRequested);
            _pages.AfterSelect += (sender, e) => PageSelected?.Invoke(this, e);
            // Starts disconnected: the button reads Connect and Reload is disabled.
            Connected = false;
        }

        #region IView

        public event EventHandler ApplyRequested;

        public event EventHandler ReloadFromPuRequested;

        public event EventHandler<ConnectionRequestEventArgs> ConnectionChangeRequest;

        public event EventHandler<ConnectionDataRequestEventArgs> ConnectionDataRequest;

        public event EventHandler<BuildDifferenceTreeEventArgs> BuildPreviewChangesRequested;

        public event EventHandler PreviewChangesRequested;

        /// <summary>
        /// Implemented explicitly because Form already has a FormClosing event of a different
        /// delegate type. Subscribers get the form's own FormClosingEventArgs, so setting Cancel
        /// stops the close.
        /// </summary>
        event EventHandler<FormClosingEventArgs> IView.FormClosing
        {
            add { _formClosing += value; }
            remove { _formClosing -= value; }
        }

        public bool DisplayConnectButton
        {
            set { _connect.Visible = value; }
        }

        public bool ApplyButtonEnabled
        {
            set { _apply.Enabled = value; }
        }

        public bool RevertButtonEnabled
        {
            set { _revert.Enabled = value; }
        }

        public bool PreviewButtonEnabled
        {
            set { _preview.Enabled = value; }
        }

        public string StatusBarMessage
        {
            // A plain status message also clears the error text, so an error shown earlier is
            // wiped by the next status update. Set ErrorStatusBarMessage after it to keep both.
            set { _status.Text = value; _error.Text = string.Empty; }
        }

        public string ErrorStatusBarMessage
        {
            set { _error.Text = value; }
        }

        public string ConfigurationSource
        {
            set { _source.Source = value; }
        }

        public DateTime ConfigurationTime
        {
            set { _source.Time = value; }
        }

        public TaltezoProduct Product { get; set; }

        public IMenuPanelAccessor MenuPanel
        {
            set { _menuPanel = value; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            // Setting true turns Apply off. Setting false leaves Apply as it is, so Apply comes
            // back on only through ApplyButtonEnabled.
            set { _readOnly = value; _apply.Enabled &= !value; }
        }

        /// <summary>
        /// These menu buttons raise the same events as the matching toolbar buttons.
        /// </summary>
        public void CreateMenus(IMenuBuilder menuBuilder)
        {
            menuBuilder.AddButton("Apply", (sender, e) => Raise(ApplyRequested));
            menuBuilder.AddButton("Preview changes", (sender, e) => Raise(PreviewChangesRequested));
            menuBuilder.AddButton("Reload from PU", (sender, e) => Raise(ReloadFromPuRequested));
        }

        /// <summary>
        /// Lists the changes as a tree: page, then parameter with its old and new value.
        /// </summary>
        public virtual bool DisplayChangesPreview(bool withAcceptance, ICollection<StorageChangeDescriptor> changes, out string comment)
        {
            // Returns true only when the dialog closed with OK and there was at least one change.
            // With 0 changes it shows No changes and returns false. With changes and
            // withAcceptance false, the Close button still returns true. comment receives the text
            // box's contents in every case, even on Cancel.
            using (var dialog = new Form { Text = withAcceptance ? "Apply changes" : "Preview changes", Size = new Size(560, 420), StartPosition = FormStartPosition.CenterParent })
            {
                var tree = new TreeView { Dock = DockStyle.Fill };
                // Groups by page path in order of first appearance: changes on A, B, A give page A
                // with two entries, then page B.
                foreach (var page in changes.GroupBy(change => change.Path))
                {
                    TreeNode pageNode = tree.Nodes.Add(page.Key);
                    foreach (StorageChangeDescriptor change in page)
                        pageNode.Nodes.Add(string.Format("{0}: {1} -> {2} ({3})", change.Parameter, change.Change.OldValue, change.Change.NewValue, change.Change.ChangeType));
                }
                if (changes.Count == 0)
                    tree.Nodes.Add("No changes");
                tree.ExpandAll();
                var commentBox = new TextBox { Dock = DockStyle.Bottom, Visible = withAcceptance };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                var accept = new Button { Text = withAcceptance ? "Apply" : "Close", DialogResult = DialogResult.OK };
                buttons.Controls.Add(accept);
                if (withAcceptance)
                    buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                // Adding the controls in this order docks the buttons to the bottom edge first,
                // then the comment box above them, and the tree fills the rest.
                dialog.Controls.Add(tree);
                dialog.Controls.Add(commentBox);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = accept;
                bool accepted = dialog.ShowDialog(this) == DialogResult.OK;
                comment = commentBox.Text;
                return accepted && changes.Count > 0;
            }
        }

        public virtual bool DisplaySimpleAcceptance()
        {
            // Only Yes returns true.
            return MessageBox.Show(this, "The configuration has changes that are not applied. Drop them?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        #endregion IView

        /// <summary>
        /// A page of the tree was selected; its tag is the configuration node.
        /// </summary>
        public event EventHandler<TreeViewEventArgs> PageSelected;

        public bool Connected
        {
            get { return _connected; }
            // Also switches the button caption between Connect and Disconnect and enables Reload
            // only while connected. The other buttons are left to their own setters.
            set { _connected = value; _connect.Text = value ? "Disconnect" : "Connect"; _reload.Enabled = value; }
        }

        /// <summary>
        /// While a screen holds the lock (a wizard of the screen runs in the page), the page tree and
        /// the commands are off; the page stays usable.
        /// </summary>
        public bool Locked
        {
            // Owner is the toolbar, so the whole toolbar is disabled, not only Connect, while the
            // status strip and content panel stay enabled. Clearing the lock restores the toolbar
            // but leaves each button's own Enabled state untouched.
            set { _pages.Enabled = !value; _connect.Owner.Enabled = !value; }
        }

        /// <summary>
        /// Fills the page tree with the visible nodes.
        /// </summary>
        public void ShowPages(IEnumerable<ConfigurationNode> nodes)
        {
            // BeginUpdate and EndUpdate stop repainting while the tree is rebuilt; Clear drops the
            // old nodes and the old selection.
            _pages.BeginUpdate();
            _pages.Nodes.Clear();
            AddPages(_pages.Nodes, nodes);
            _pages.ExpandAll();
            _pages.EndUpdate();
        }

        private static void AddPages(TreeNodeCollection parent, IEnumerable<ConfigurationNode> nodes)
        {
            // A hidden node drops its whole subtree, since the recursion only goes into the
            // children of visible nodes.
            foreach (ConfigurationNode node in nodes.Where(n => n.Visible))
            {
                // Identifier becomes the TreeNode key that SelectPage searches, and Tag holds the
                // node for PageSelected handlers.
                TreeNode page = parent.Add(node.Identifier, node.DisplayName);
                page.Tag = node;
                AddPages(page.Nodes, node.Children);
            }
        }

        public void SelectPage(string identifier)
        {
            // Searches every level and takes the first node with that key. With no match, the
            // selection is set to null.
            _pages.SelectedNode = _pages.Nodes.Find(identifier, true).FirstOrDefault();
        }

        /// <summary>
        /// Puts the screen in the content area (null empties it).
        /// </summary>
        public void ShowPage(Control page)
        {
            // Clear only removes the previous screen from the panel and does not dispose it, so
            // whoever supplied it keeps control of its lifetime.
            _content.Controls.Clear();
            if (page != null)
            {
                page.Dock = DockStyle.Fill;
                _content.Controls.Add(page);
            }
        }

        public virtual bool AskRestart(string message, string caption)
        {
            return MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Connect asks for the connection data and the login first; Disconnect goes straight on.
        /// </summary>
        private void OnConnectClick(object sender, EventArgs e)
        {
            // A ConnectionDataRequest subscriber fills in the current address, port and product.
            // With no subscriber, the values of a fresh ConnectionDataRequestEventArgs are used.
            var data = new ConnectionDataRequestEventArgs();
            ConnectionDataRequest?.Invoke(this, data);
            // While connected, no dialog is shown and ConnectionChangeRequest is raised with the
            // data as the subscriber left it. Cancelling the login dialog raises nothing.
            if (!Connected && !AskCredentials(data))
                return;
            ConnectionChangeRequest?.Invoke(this, new ConnectionRequestEventArgs(data.Address, data.Port, data.Product));
        }

        private bool AskCredentials(ConnectionDataRequestEventArgs data)
        {
            var db = ConfigDb.Instance as INavEngineConfigDb;
            // The product's settings section supplies the user name and password that are passed
            // as defaults to the database getters.
            NavEngineConfigurationSection settings = Utilities.GetSettings(data.Product);
            using (var dialog = new Form { Text = "Connect to NavEngine", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(320, 170), StartPosition = FormStartPosition.CenterParent })
            {
                var address = new TextBox { Text = data.Address };
                var port = new TextBox { Text = data.Port.ToString() };
                var user = new TextBox { Text = db.GetUsername(settings.Username) };
                var password = new TextBox { Text = db.GetPassword(settings.Password), UseSystemPasswordChar = true };
                var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
                string[] labels = { "Address", "Port", "User name", "Password" };
                Control[] boxes = { address, port, user, password };
                for (int i = 0; i < labels.Length; i++)
                {
                    layout.Controls.Add(new Label { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left });
                    boxes[i].Width = 200;
                    layout.Controls.Add(boxes[i]);
                }
                var ok = new Button { Text = "Connect", DialogResult = DialogResult.OK };
                layout.Controls.Add(ok);
                dialog.Controls.Add(layout);
                dialog.AcceptButton = ok;
                ushort portNumber = 0;
                // The port is checked while the dialog closes with OK. Text that is not a ushort,
                // such as 70000 or an empty box, puts a message on the main window's status bar
                // and cancels the close, so the dialog stays open. On success, portNumber holds
                // the value that is copied into data below.
                dialog.FormClosing += (sender, e) =>
                {
                    if (dialog.DialogResult == DialogResult.OK && !ushort.TryParse(port.Text, out portNumber))
                    {
                        StatusBarMessage = "The port must be a number";
                        e.Cancel = true;
                    }
                };
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                data.Address = address.Text.Trim();
                data.Port = portNumber;
                // The login is written and flushed before returning, so it is kept even if the
                // connection attempt that follows fails.
                db.SetUsername(user.Text);
                db.SetPassword(password.Text);
                db.Flush();
                return true;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // base.OnFormClosing runs first, so Form.FormClosing subscribers see the event before
            // IView subscribers, both on the same arguments.
            base.OnFormClosing(e);
            _formClosing?.Invoke(this, e);
        }

        private void Raise(EventHandler handler)
        {
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
