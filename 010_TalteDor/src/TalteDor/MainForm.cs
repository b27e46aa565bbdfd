/*
 * Builds the main window and a borderless start-up window. MainForm only creates and lays out its
 * controls and a one-second timer, and attaches no handlers. SplashScreen shows one centred label
 * whose text comes from a shared resource.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The main window: a File menu with Exit, Back and Home buttons, the panel that holds the
    /// current screen, the "updating" panel shown while messages are set up again, and the timer
    /// that watches for an exit request.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Owns the timer, so the Dispose override below releases it along with the form.
        /// </summary>
        protected System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        protected MenuStrip menuStrip;
        protected ToolStripMenuItem fileToolStripMenuItem;
        protected ToolStripMenuItem exitToolStripMenuItem;
        protected FlowLayoutPanel panelButtons;
        protected Button buttonBack;
        protected Button buttonHome;
        protected Panel panelControls;
        protected Panel panelUpdate;
        protected Label labelUpdate;
        protected Timer tmrClose;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of Controls.Add matters because docking runs from the last added control back.
        /// So menuStrip takes the top edge, panelButtons sits under it and panelControls fills the
        /// rest. panelUpdate, added first, is front-most and covers them when shown. The timer is
        /// not started here.
        /// </summary>
        private void InitializeComponent()
        {
            this.exitToolStripMenuItem = new ToolStripMenuItem("Exit") { Name = "exitToolStripMenuItem" };
            this.fileToolStripMenuItem = new ToolStripMenuItem("File") { Name = "fileToolStripMenuItem" };
            this.fileToolStripMenuItem.DropDownItems.Add(this.exitToolStripMenuItem);
            this.menuStrip = new MenuStrip { Name = "menuStrip" };
            this.menuStrip.Items.Add(this.fileToolStripMenuItem);
            this.buttonBack = new Button { Name = "buttonBack", Text = "Back", AutoSize = true };
            this.buttonHome = new Button { Name = "buttonHome", Text = "Home", AutoSize = true };
            this.panelButtons = new FlowLayoutPanel { Name = "panelButtons", Dock = DockStyle.Top, AutoSize = true };
            this.panelButtons.Controls.Add(this.buttonBack);
            this.panelButtons.Controls.Add(this.buttonHome);
            this.panelControls = new Panel { Name = "panelControls", Dock = DockStyle.Fill, AutoScroll = true };
            this.labelUpdate = new Label { Text = "Updating receiver messages...", AutoSize = true };
            this.panelUpdate = new Panel { Name = "panelUpdate", Size = new System.Drawing.Size(260, 40), Visible = false };
            this.panelUpdate.Controls.Add(this.labelUpdate);
            this.tmrClose = new Timer(this.components) { Interval = 1000 };
            this.Controls.Add(this.panelUpdate);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.ClientSize = new System.Drawing.Size(800, 620);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The window shown while the program starts: its name.</summary>
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            Size = new System.Drawing.Size(360, 120);
            Controls.Add(new Label
            {
                Text = SR.SharedResources.ApplicationNameVector,
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Font = new System.Drawing.Font("Tahoma", 18F)
            });
        }
    }
}
