using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.Properties;

namespace Taltezo.UI.Forms
{
    public class AboutDialog : Form
    {
        private IContainer components;
        private CaldeviaLabel lblCopyright;
        private CaldeviaButton btnClose;
        private PictureBox pictureBox1;
        private CaldeviaLabel lblName;
        private CaldeviaLabel productLabel;
        private CaldeviaLabel productVersion;
        private CaldeviaButton btnDetails;
        private CaldeviaLabel caldeviaLabel1;
        private ConfigurationEditorTextBox rtfContactInfo;

        /// <summary>
        /// Caller-supplied details keyed by name; each key holds the latest value given for it.
        /// </summary>
        Dictionary<String, String> _app_details = new Dictionary<String,String>();
        /// <summary>
        /// Maps an assembly file name to its product version, kept sorted by file name.
        /// </summary>
        SortedDictionary<String, String> _assemblies = new SortedDictionary<String,String>();

        public AboutDialog()
        {
            InitializeComponent();
            // Shows a year range unless the current UTC year equals the fixed start year, in which
            // case only one year is shown.
            if ( 2007 != DateTime.UtcNow.Year )
            {
                lblCopyright.Text = String.Format("© 2007 - {0} Lormemex Taltezo AS", DateTime.UtcNow.Year );
            }
            else
            {
                lblCopyright.Text = String.Format("© {0} Lormemex Taltezo AS", DateTime.UtcNow.Year );
            }
            // Replaces the designer's background with the about image from resources, obtained
            // through CaldeviaImages.
            BackgroundImage = CaldeviaImages.GetImage( Resources.AboutBackground );
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Stretches the background image over the whole form instead of using the default
            // background painting.
            e.Graphics.DrawImage(BackgroundImage, new Rectangle(0, 0, Width, Height));
        }

        public string ApplicationName
        {
            get{ return lblName.Text; }
            set{ lblName.Text = value; }
        }

        [Obsolete("GuiLabel is not used by any presentation. Remove calls to this method.")]
        public String GuiLabel
        {
            get{ return ""; }
            set{}
        }

        public bool EnableDetailedInfo
        {
            get { return btnDetails.Visible; }
            set { btnDetails.Visible = value; }
        }

        public String ContactInfo
        {
            get { return rtfContactInfo.Rtf; }
            set
            {
                try
                {
                    rtfContactInfo.Rtf = value;
                }
                catch ( ArgumentException )
                {
                    CaldeviaMessageBox.Show( "Unable to process RTF string passed to About dialog.\r\nPlease contact customer support.", "RTF failed", MessageButtons.OK, MessageIcons.Warning );
                }
            }
        }

        public string BELTENIAProductVersion
        {
            get{ return productVersion.Text; }
            set
            {
                // Null and empty both end up as an empty string, which hides the version label.
                if ( !String.IsNullOrEmpty( value ) )
                {
                    productVersion.Text = value;
                }
                else
                {
                    productVersion.Text = "";
                }
                productVersion.Visible = !String.IsNullOrEmpty( productVersion.Text );
            }
        }

        [Obsolete("Has no effect")]
        public String GuiVersion
        {
            get{ return ""; }
            set{}
        }

        public void ClearAppDetails()
        {
            _app_details.Clear();
        }

        public void AddDetailedInfoEntry( String paramName, String paramValue )
        {
            // Adds a new key or overwrites the value of an existing one, so repeated names do not
            // throw.
            if ( _app_details.ContainsKey( paramName ) )
            {
                _app_details[paramName] = paramValue;
            }
            else
            {
                _app_details.Add( paramName, paramValue );
            }
        }

        public void AddAssemblyInfo()
        {
            // Rebuilds the list from scratch on each call.
            _assemblies.Clear();
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            for ( int n = 0; n < asms.Length; ++n )
            {
                try
                {
                    // Assemblies without a file path are skipped, since the version is read from
                    // the file.
                    if ( !String.IsNullOrEmpty( asms[n].Location ) )
                    {
                        FileVersionInfo ver_info = FileVersionInfo.GetVersionInfo( asms[n].Location );
                        String asm_name = Path.GetFileName( ver_info.FileName );
                        // When two loaded assemblies share a file name, the first one found is
                        // kept.
                        if ( !_assemblies.ContainsKey( asm_name ) )
                        {
                            // Records the product version as major.minor.build, e.g. 3.2.15,
                            // without the private part.
                            _assemblies.Add( asm_name, String.Format( "{0}.{1}.{2}", ver_info.ProductMajorPart, ver_info.ProductMinorPart, ver_info.ProductBuildPart ) );
                        }
                    }
                }
                catch ( NotSupportedException )
                {
                    // This happens when iterating the AppDomain arrays and finding assemblies that have no file location
                    // Normally we are ignoring these exceptions.
                }
            }
        }

        public void ClearAssemblyInfo()
        {
            _assemblies.Clear();
        }

        [Obsolete("This property has no effect. Remove calls to it")]
        public String EngineLabel
        {
            get { return ""; }
            set { }
        }

        [Obsolete("Has no effect")]
        public String EngineVersion
        {
            get { return ""; }
            set { }
        }

        public Image AboutImage
        {
            get{ return BackgroundImage; }
            set
            {
                // The old image is disposed only after the new one is in place, so the form is
                // never left pointing at a disposed background.
                Image old = BackgroundImage;
                BackgroundImage = CaldeviaImages.GetImage(value);
                if ( old != null )
                {
                    old.Dispose();
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            AppDetailsDialog dlg = new AppDetailsDialog();
            dlg.Title = String.Format( "{0} - detailed information", ApplicationName );
            dlg.TopMost = true;
            dlg.Location = Location;
            // Each collection is passed along with whether the other collection has any entries.
            dlg.AddDetailedInfo( _app_details, _assemblies.Count > 0 );
            dlg.AddAssemblyInfo( _assemblies, _app_details.Count > 0 );
            dlg.Show();
        }

#region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            lblCopyright = new CaldeviaLabel();
            lblName = new CaldeviaLabel();
            btnClose = new CaldeviaButton();
            productLabel = new CaldeviaLabel();
            productVersion = new CaldeviaLabel();
            btnDetails = new CaldeviaButton();
            caldeviaLabel1 = new CaldeviaLabel();
            rtfContactInfo = new ConfigurationEditorTextBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            //
            // pictureBox1
            //
            pictureBox1.Anchor = AnchorStyles.Top;
            pictureBox1.Location = new Point(34, 190);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(136, 128);
            pictureBox1.TabIndex = 14;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            //
            // lblCopyright
            //
            lblCopyright.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            lblCopyright.BackColor = Color.Transparent;
            lblCopyright.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCopyright.FontColour = CaldeviaColourTypes.ControlText;
            lblCopyright.FontType = CaldeviaFontTypes.Tiny;
            lblCopyright.ForeColor = Color.Black;
            lblCopyright.Location = new Point(49, 180);
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Size = new Size(260, 23);
            lblCopyright.TabIndex = 12;
            lblCopyright.Text = "© 2006-2009 Lormemex Taltezo AS";
            lblCopyright.TextAlign = ContentAlignment.MiddleLeft;
            lblCopyright.Transparent = true;
            //
            // lblName
            //
            lblName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblName.BackColor = Color.Transparent;
            lblName.FontColour = CaldeviaColourTypes.ControlText;
            lblName.FontType = CaldeviaFontTypes.LogoLarge;
            lblName.ForeColor = Color.Black;
            lblName.Location = new Point(49, 81);
            lblName.Name = "lblName";
            lblName.Size = new Size(340, 56);
            lblName.TabIndex = 13;
            lblName.Text = "<name>";
            lblName.TextAlign = ContentAlignment.MiddleLeft;
            lblName.Transparent = true;
            //
            // btnClose
            //
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.BackColor = Color.Transparent;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.FontColour = CaldeviaColourTypes.ControlText;
            btnClose.FontType = CaldeviaFontTypes.Small;
            btnClose.ForeColor = Color.Black;
            btnClose.Location = new Point(448, 341);
            btnClose.Name = "btnClose";
            btnClose.Pushed = false;
            btnClose.Size = new Size(83, 23);
            btnClose.TabIndex = 11;
            btnClose.Text = "Close";
            btnClose.ToggleButton = false;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            //
            // productLabel
            //
            productLabel.BackColor = Color.Transparent;
            productLabel.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            productLabel.FontColour = CaldeviaColourTypes.ControlText;
            productLabel.FontType = CaldeviaFontTypes.Medium;
            productLabel.ForeColor = Color.Black;
            productLabel.Location = new Point(49, 146);
            productLabel.Name = "productLabel";
            productLabel.Size = new Size(172, 25);
            productLabel.TabIndex = 26;
            productLabel.Text = "Product version:";
            productLabel.TextAlign = ContentAlignment.MiddleLeft;
            productLabel.Transparent = true;
            //
            // productVersion
            //
            productVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            productVersion.BackColor = Color.Transparent;
            productVersion.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            productVersion.FontColour = CaldeviaColourTypes.ControlText;
            productVersion.FontType = CaldeviaFontTypes.Medium;
            productVersion.ForeColor = Color.Black;
            productVersion.Location = new Point(227, 146);
            productVersion.Name = "productVersion";
            productVersion.Size = new Size(157, 25);
            productVersion.TabIndex = 27;
            productVersion.Text = "<product version 1.0.0>";
            productVersion.TextAlign = ContentAlignment.MiddleLeft;
            productVersion.Transparent = true;
            //
            // btnDetails
            //
            btnDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnDetails.BackColor = Color.Transparent;
            btnDetails.DialogResult = DialogResult.OK;
            btnDetails.FontColour = CaldeviaColourTypes.ControlText;
            btnDetails.FontType = CaldeviaFontTypes.Small;
            btnDetails.ForeColor = Color.Black;
            btnDetails.Location = new Point(448, 308);
            btnDetails.Name = "btnDetails";
            btnDetails.Pushed = false;
            btnDetails.Size = new Size(83, 23);
            btnDetails.TabIndex = 29;
            btnDetails.Text = "Details";
            btnDetails.ToggleButton = false;
            btnDetails.UseVisualStyleBackColor = true;
            btnDetails.Visible = false;
            btnDetails.Click += new EventHandler(btnDetails_Click);
            //
            // caldeviaLabel1
            //
            caldeviaLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            caldeviaLabel1.BackColor = Color.Transparent;
            caldeviaLabel1.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            caldeviaLabel1.FontColour = CaldeviaColourTypes.ControlText;
            caldeviaLabel1.FontType = CaldeviaFontTypes.Tiny;
            caldeviaLabel1.ForeColor = Color.Black;
            caldeviaLabel1.Location = new Point(49, 217);
            caldeviaLabel1.Name = "caldeviaLabel1";
            caldeviaLabel1.Size = new Size(260, 15);
            caldeviaLabel1.TabIndex = 30;
            caldeviaLabel1.Text = "Contact information:";
            caldeviaLabel1.TextAlign = ContentAlignment.MiddleLeft;
            caldeviaLabel1.Transparent = true;
            //
            // rtfContactInfo
            //
            rtfContactInfo.AcceptsTab = true;
            rtfContactInfo.BackColor = Color.White;
            rtfContactInfo.CommentColor = Color.Green;
            rtfContactInfo.Font = new Font("Arial", 9F);
            rtfContactInfo.ForeColor = Color.Black;
            rtfContactInfo.KeywordColor = Color.Blue;
            rtfContactInfo.Location = new Point(49, 235);
            rtfContactInfo.Name = "rtfContactInfo";
            rtfContactInfo.ParameterColor = Color.Red;
            rtfContactInfo.ReadOnly = true;
            rtfContactInfo.ScrollBars = RichTextBoxScrollBars.None;
            rtfContactInfo.Size = new Size(332, 129);
            rtfContactInfo.TabIndex = 31;
            rtfContactInfo.TabStop = false;
            rtfContactInfo.Text = "";
            //
            // AboutDialog
            //
            CancelButton = btnClose;
            ClientSize = new Size(588, 411);
            Controls.Add(rtfContactInfo);
            Controls.Add(caldeviaLabel1);
            Controls.Add(btnDetails);
            Controls.Add(productVersion);
            Controls.Add(productLabel);
            Controls.Add(lblCopyright);
            Controls.Add(lblName);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.None;
            Location = new Point(4, 29);
            Name = "AboutDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }

#endregion
    }
}
