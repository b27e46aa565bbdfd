namespace Taltezo.UI.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Security;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.IO;
    using Microsoft.Win32;
    using System.Security.Principal;

    /// <summary>
    /// COM clients identify this class by the fixed Guid, so changing it breaks existing
    /// registrations.
    /// </summary>
    [ComVisible(true), Guid("7697465D-9C67-4422-B469-99A457C3A061")]
    public class BaseConfig : UserControl
    {
        protected System.Windows.Forms.Button btnApply;
        protected System.Windows.Forms.Button btnRevert;
        protected System.Windows.Forms.ToolTip toolTip;
        protected System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Is this control allowed to save settings?
        /// </summary>
        private bool administrator_save = true;

        /// <summary>
        /// Occurs when the configurations are saved.
        /// </summary>
        public event EventHandler SaveCompleted;

        /// <summary>
        /// Initializes a new instance of the BaseConfig class.
        /// </summary>
        public BaseConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Corrects the registry key path. 
        /// </summary>
        /// <param name="value">Value to correct.</param>
        protected static string FixRegKeyName(string value)
        {
            // Makes a path relative to Software\Taltezo as used by OpenConfigKey, e.g.
            // "\Software\Foo\Bar" becomes "Foo\Bar". The value must not be null.
            string fixedvalue = value;

            // Remove leading path separators
            fixedvalue = fixedvalue.TrimStart("\\/".ToCharArray());

            // Remove leading software name if any
            if (fixedvalue.StartsWith("Software", StringComparison.OrdinalIgnoreCase))
            {
                // 8 is the length of "Software".
                fixedvalue = fixedvalue.Substring(8);
            }

            // Remove path separators that might have been used
            fixedvalue = fixedvalue.TrimStart("\\/".ToCharArray());

            // Remove leading Taltezo if any
            if (fixedvalue.StartsWith("Taltezo", StringComparison.OrdinalIgnoreCase))
            {
                fixedvalue = fixedvalue.Substring(6);
            }

            // Remove path separators that might have been used
            fixedvalue = fixedvalue.TrimStart("\\/".ToCharArray());

            return fixedvalue;
        }

        /// <summary>
        /// Get the service name from a registry path
        /// </summary>
        protected static string GetServiceNameFromRegKey(string value)
        {
            // Returns the second segment, e.g. "Taltezo\Foo\Bar" gives "Foo". A leading separator
            // yields an empty first piece, so "\Foo\Bar" also gives "Foo". A single segment gives
            // "n/a".
            string[] pieces = value.Split("\\/".ToCharArray());
            if (pieces.Length > 1)
                return pieces[1];
            else
                return "n/a";
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null ))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnRevert = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip( this.components );
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnApply.Location = new System.Drawing.Point(472, 128);
            this.btnApply.Name = "btnApply";
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.toolTip.SetToolTip( this.btnApply, "Save settings" );
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnRevert
            // 
            this.btnRevert.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRevert.Location = new System.Drawing.Point(560, 128);
            this.btnRevert.Name = "btnRevert";
            this.btnRevert.TabIndex = 2;
            this.btnRevert.Text = "Revert";
            this.toolTip.SetToolTip( this.btnRevert, "Revert to saved settings" );
            this.btnRevert.Click += new System.EventHandler(this.btnRevert_Click);
            // 
            // BaseConfig
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnRevert);
            this.Name = "BaseConfig";
            this.Size = new System.Drawing.Size(656, 168);
            this.Load += new System.EventHandler(this.BaseConfig_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gets or sets whether the current user needs to be an administrator or not to save settings.
        /// </summary>
        [Description("If this property is set to true, the user must be an administrator to save settings.")]
        public bool RequireAdministratorToSave
        {
            get { return this.administrator_save; }
            set { this.administrator_save = value; }
        }

        /// <summary>
        /// Opens a configuration registy key
        /// </summary>
        protected static RegistryKey OpenConfigKey(string rootkey)
        {
            // Opens writable by default.
            return OpenConfigKey(rootkey, null);
        }


        /// <summary>
        /// Opens a configuration registy key
        /// </summary>
        protected static RegistryKey OpenConfigKey(string rootkey, string subkey)
        {
            return OpenConfigKey(rootkey, subkey, true);
        }
        /// <summary>
        /// Opens a configuration registy key
        /// </summary>
        protected static RegistryKey OpenConfigKey(string rootkey, string subkey, bool writable)
        {
            // rootkey must be relative. Path.Combine returns a rooted second argument unchanged,
            // which would drop the Software\Taltezo prefix.
            string hklmkey = Path.Combine(@"Software\Taltezo" , rootkey);
            if (!string.IsNullOrEmpty(subkey))
                hklmkey = Path.Combine(hklmkey, subkey);

            // Returns null when the key does not exist. A writable open of a LocalMachine key
            // needs write access there.
            return Registry.LocalMachine.OpenSubKey(hklmkey, writable);
        }


        /// <summary>
        /// Save configuration
        /// </summary>
        public virtual bool SaveConfig() { return false; }

        /// <summary>
        /// Load configuration
        /// </summary>
        public virtual bool LoadConfig() { return false; }

        private void btnApply_Click(object sender, EventArgs e) {
            var p = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            // When the requirement is off, the role check is skipped entirely. SaveCompleted is
            // raised only after SaveConfig returns true.
            if (!this.administrator_save || p.IsInRole(WindowsBuiltInRole.Administrator)) {
                if (this.SaveConfig()) {
                    MessageBox.Show(this, "The settings have been saved. Please check the event log for any messages", "Save settings",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (this.SaveCompleted != null)
                        this.SaveCompleted(this, EventArgs.Empty);
                }
                else
                    MessageBox.Show(this, "The settings could not be saved", "Save settings",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                MessageBox.Show(this, "Only administrators are allowed to save settings", "Save settings",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void BaseConfig_Load(object sender, EventArgs e) {
            // Keeps the designer from reading the registry.
            if (!this.DesignMode)
                this.LoadConfig();
        }

        private void btnRevert_Click(object sender, EventArgs e) {
            if (MessageBox.Show(this, "Do you want to revert to the saved values?",
                                "Revert to saved settings", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                this.LoadConfig();
        }

        /// <summary>
        /// Shows a browse for folder dialog
        /// </summary>
        protected string BrowseForFolder(string caption, string rootfolder, bool environmentvariable)
        {
            string result = "";
            // A null root falls back to the application path.
            if (rootfolder == null)
                rootfolder = Taltezo.Services.Utils.TaltezoPathUtil.ApplicationPath;

            if (environmentvariable)
                this.folderBrowserDialog.SelectedPath =
                    Taltezo.Services.Utils.TaltezoPathUtil.ExpandEnvironmentVariables(rootfolder);
            else
                this.folderBrowserDialog.SelectedPath = rootfolder;

            this.folderBrowserDialog.Description = caption;
            if (this.folderBrowserDialog.ShowDialog(this)== DialogResult.OK)
                result = this.folderBrowserDialog.SelectedPath;
            else
                result = null;

            // Null when the dialog is cancelled, not an empty string.
            return result;
        }
    }
}
