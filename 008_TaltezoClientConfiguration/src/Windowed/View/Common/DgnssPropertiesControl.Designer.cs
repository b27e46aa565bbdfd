namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    partial class DgnssPropertiesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpDGNSS = new Taltezo.UI.Controls.CaldeviaExpandableGroupBox();
            this.pnlAntenna = new Taltezo.UI.Controls.CaldeviaPanel();
            this.cmbAntenna = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.lblAntenna = new Taltezo.UI.Controls.CaldeviaLabel();
            this.txtGgaInterval = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.chkGgaInterval = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.combSupplier = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.combFormat = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.lblSupplier = new Taltezo.UI.Controls.CaldeviaLabel();
            this.chbShortRange = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.txtTimeout = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.txtName = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.lblFormat = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblTimeout = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblName = new Taltezo.UI.Controls.CaldeviaLabel();
            this.antennaToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.grpDGNSS.SuspendLayout();
            this.pnlAntenna.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDGNSS
            // 
            this.grpDGNSS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDGNSS.AnimateControl = false;
            this.grpDGNSS.Controls.Add(this.pnlAntenna);
            this.grpDGNSS.Controls.Add(this.txtGgaInterval);
            this.grpDGNSS.Controls.Add(this.chkGgaInterval);
            this.grpDGNSS.Controls.Add(this.combSupplier);
            this.grpDGNSS.Controls.Add(this.combFormat);
            this.grpDGNSS.Controls.Add(this.lblSupplier);
            this.grpDGNSS.Controls.Add(this.chbShortRange);
            this.grpDGNSS.Controls.Add(this.txtTimeout);
            this.grpDGNSS.Controls.Add(this.txtName);
            this.grpDGNSS.Controls.Add(this.lblFormat);
            this.grpDGNSS.Controls.Add(this.lblTimeout);
            this.grpDGNSS.Controls.Add(this.lblName);
            this.grpDGNSS.Expanded = true;
            this.grpDGNSS.ExpandedHeight = 100;
            this.grpDGNSS.Location = new System.Drawing.Point(0, 0);
            this.grpDGNSS.Name = "grpDGNSS";
            this.grpDGNSS.Size = new System.Drawing.Size(567, 106);
            this.grpDGNSS.TabIndex = 0;
            this.grpDGNSS.TabStop = false;
            this.grpDGNSS.Text = "DGNSS link properties";
            this.grpDGNSS.ControlExpanded += new System.EventHandler(this.OnGroupExpanded);
            this.grpDGNSS.ControlCollapsed += new System.EventHandler(this.OnGroupCollapsed);
            // 
            // pnlAntenna
            // 
            this.pnlAntenna.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.pnlAntenna.Controls.Add(this.cmbAntenna);
            this.pnlAntenna.Controls.Add(this.lblAntenna);
            this.pnlAntenna.DrawEdge = false;
            this.pnlAntenna.Location = new System.Drawing.Point(25, 75);
            this.pnlAntenna.Name = "pnlAntenna";
            this.pnlAntenna.Size = new System.Drawing.Size(200, 25);
            this.pnlAntenna.TabIndex = 19;
            // 
            // cmbAntenna
            // 
            this.cmbAntenna.BackColor = System.Drawing.Color.White;
            this.cmbAntenna.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAntenna.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbAntenna.ForeColor = System.Drawing.Color.Black;
            this.cmbAntenna.FormattingEnabled = true;
            this.cmbAntenna.Location = new System.Drawing.Point(59, 0);
            this.cmbAntenna.Name = "cmbAntenna";
            this.cmbAntenna.Size = new System.Drawing.Size(137, 23);
            this.cmbAntenna.TabIndex = 18;
            this.cmbAntenna.SelectionChangeCommitted += new System.EventHandler(this.OnAntennaChanged);
            // 
            // lblAntenna
            // 
            this.lblAntenna.AutoSize = true;
            this.lblAntenna.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblAntenna.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ItemText;
            this.lblAntenna.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.ItemText;
            this.lblAntenna.ForeColor = System.Drawing.Color.Black;
            this.lblAntenna.Location = new System.Drawing.Point(0, 3);
            this.lblAntenna.Name = "lblAntenna";
            this.lblAntenna.Size = new System.Drawing.Size(52, 15);
            this.lblAntenna.TabIndex = 17;
            this.lblAntenna.Text = "Antenna";
            this.lblAntenna.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtGgaInterval
            // 
            this.txtGgaInterval.BackColor = System.Drawing.Color.White;
            this.txtGgaInterval.Enabled = false;
            this.txtGgaInterval.Font = new System.Drawing.Font("Arial", 9F);
            this.txtGgaInterval.ForeColor = System.Drawing.Color.Black;
            this.txtGgaInterval.Location = new System.Drawing.Point(515, 45);
            this.txtGgaInterval.MaxLength = 10;
            this.txtGgaInterval.Name = "txtGgaInterval";
            this.txtGgaInterval.RegexPattern = @"^[\d]$";
            this.txtGgaInterval.Size = new System.Drawing.Size(46, 21);
            this.txtGgaInterval.TabIndex = 16;
            this.txtGgaInterval.TextChanged += new System.EventHandler(this.OnGgaIntervalChanged);
            // 
            // chkGgaInterval
            // 
            this.chkGgaInterval.AutoSize = true;
            this.chkGgaInterval.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.chkGgaInterval.Location = new System.Drawing.Point(405, 48);
            this.chkGgaInterval.Name = "chkGgaInterval";
            this.chkGgaInterval.Size = new System.Drawing.Size(104, 15);
            this.chkGgaInterval.TabIndex = 15;
            this.chkGgaInterval.Text = "GGA interval [s]";
            this.chkGgaInterval.UseVisualStyleBackColor = true;
            this.chkGgaInterval.CheckedChanged += new System.EventHandler(this.OnGgaIntervalCheckedChanged);
            // 
            // combSupplier
            // 
            this.combSupplier.BackColor = System.Drawing.Color.White;
            this.combSupplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combSupplier.Font = new System.Drawing.Font("Arial", 9F);
            this.combSupplier.ForeColor = System.Drawing.Color.Black;
            this.combSupplier.FormattingEnabled = true;
            this.combSupplier.Location = new System.Drawing.Point(84, 45);
            this.combSupplier.Name = "combSupplier";
            this.combSupplier.Size = new System.Drawing.Size(137, 23);
            this.combSupplier.TabIndex = 14;
            this.combSupplier.SelectionChangeCommitted += new System.EventHandler(this.OnSupplierChanged);
            // 
            // combFormat
            // 
            this.combFormat.BackColor = System.Drawing.Color.White;
            this.combFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combFormat.Font = new System.Drawing.Font("Arial", 9F);
            this.combFormat.ForeColor = System.Drawing.Color.Black;
            this.combFormat.FormattingEnabled = true;
            this.combFormat.Location = new System.Drawing.Point(84, 16);
            this.combFormat.Name = "combFormat";
            this.combFormat.Size = new System.Drawing.Size(137, 23);
            this.combFormat.TabIndex = 4;
            this.combFormat.SelectionChangeCommitted += new System.EventHandler(this.OnFormatChanged);
            this.combFormat.SelectedValueChanged += new System.EventHandler(this.OnFormatSelectedValueChanged);
            // 
            // lblSupplier
            // 
            this.lblSupplier.AutoSize = true;
            this.lblSupplier.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblSupplier.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ItemText;
            this.lblSupplier.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.ItemText;
            this.lblSupplier.ForeColor = System.Drawing.Color.Black;
            this.lblSupplier.Location = new System.Drawing.Point(25, 47);
            this.lblSupplier.Name = "lblSupplier";
            this.lblSupplier.Size = new System.Drawing.Size(53, 15);
            this.lblSupplier.TabIndex = 1;
            this.lblSupplier.Text = "Supplier";
            this.lblSupplier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chbShortRange
            // 
            this.chbShortRange.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.chbShortRange.Location = new System.Drawing.Point(284, 48);
            this.chbShortRange.Name = "chbShortRange";
            this.chbShortRange.Size = new System.Drawing.Size(91, 17);
            this.chbShortRange.TabIndex = 3;
            this.chbShortRange.Text = "Short range";
            this.chbShortRange.UseVisualStyleBackColor = true;
            this.chbShortRange.CheckedChanged += new System.EventHandler(this.OnShortRangeChanged);
            // 
            // txtTimeout
            // 
            this.txtTimeout.BackColor = System.Drawing.Color.White;
            this.txtTimeout.Font = new System.Drawing.Font("Arial", 9F);
            this.txtTimeout.ForeColor = System.Drawing.Color.Black;
            this.txtTimeout.Location = new System.Drawing.Point(515, 16);
            this.txtTimeout.MaxLength = 10;
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.RegexPattern = "^[\\d]$";
            this.txtTimeout.Size = new System.Drawing.Size(46, 21);
            this.txtTimeout.TabIndex = 2;
            this.txtTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeout.TextChanged += new System.EventHandler(this.OnTimeOutChanged);
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Font = new System.Drawing.Font("Arial", 9F);
            this.txtName.ForeColor = System.Drawing.Color.Black;
            this.txtName.Location = new System.Drawing.Point(284, 16);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(138, 21);
            this.txtName.TabIndex = 0;
            this.txtName.TextChanged += new System.EventHandler(this.OnInterfaceNameChanged);
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblFormat.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ItemText;
            this.lblFormat.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.ItemText;
            this.lblFormat.ForeColor = System.Drawing.Color.Black;
            this.lblFormat.Location = new System.Drawing.Point(25, 19);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(46, 15);
            this.lblFormat.TabIndex = 4;
            this.lblFormat.Text = "Format";
            this.lblFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblTimeout.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ItemText;
            this.lblTimeout.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.ItemText;
            this.lblTimeout.ForeColor = System.Drawing.Color.Black;
            this.lblTimeout.Location = new System.Drawing.Point(441, 19);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size(68, 15);
            this.lblTimeout.TabIndex = 2;
            this.lblTimeout.Text = "Timeout [s]";
            this.lblTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblName.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ItemText;
            this.lblName.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.ItemText;
            this.lblName.ForeColor = System.Drawing.Color.Black;
            this.lblName.Location = new System.Drawing.Point(237, 19);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(41, 15);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DgnssPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpDGNSS);
            this.Name = "DgnssPropertiesControl";
            this.Size = new System.Drawing.Size(567, 106);
            this.grpDGNSS.ResumeLayout(false);
            this.grpDGNSS.PerformLayout();
            this.pnlAntenna.ResumeLayout(false);
            this.pnlAntenna.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Taltezo.UI.Controls.CaldeviaExpandableGroupBox grpDGNSS;        
        private Taltezo.UI.Controls.CaldeviaLabel lblFormat;        
        private Taltezo.UI.Controls.CaldeviaLabel lblTimeout;        
        private Taltezo.UI.Controls.CaldeviaLabel lblSupplier;        
        private Taltezo.UI.Controls.CaldeviaLabel lblName;        
        private Taltezo.UI.Controls.CaldeviaComboBox combFormat;        
        private Taltezo.UI.Controls.CaldeviaTextBox txtName;        
        private CaldeviaLimitedTextBox txtTimeout;
        private Taltezo.UI.Controls.CaldeviaCheckBox chbShortRange;
        private Taltezo.UI.Controls.CaldeviaComboBox combSupplier;
        private CaldeviaLimitedTextBox txtGgaInterval;
        private Taltezo.UI.Controls.CaldeviaCheckBox chkGgaInterval;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbAntenna;
        private Taltezo.UI.Controls.CaldeviaLabel lblAntenna;
        private Taltezo.UI.Controls.CaldeviaPanel pnlAntenna;
        private System.Windows.Forms.ToolTip antennaToolTip;
    }
}
