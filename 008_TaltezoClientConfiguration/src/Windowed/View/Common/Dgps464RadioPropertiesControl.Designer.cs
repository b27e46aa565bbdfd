namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    partial class Dgps464RadioPropertiesControl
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
            this.grpDgps464 = new Taltezo.UI.Controls.CaldeviaExpandableGroupBox();
            this.pnlSerialPort = new Taltezo.UI.Controls.CaldeviaPanel();
            this.lblInvalidPortLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.cmbPort = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.lblPort = new Taltezo.UI.Controls.CaldeviaLabel();
            this.pnlEthernetPort = new Taltezo.UI.Controls.CaldeviaPanel();
            this.txtIpAddress = new Taltezo.UI.Controls.CaldeviaIpAddressTextBox();
            this.lblIPAddress = new Taltezo.UI.Controls.CaldeviaLabel();
            this.txtCableID = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.lblCableID = new Taltezo.UI.Controls.CaldeviaLabel();
            this.txtDescription = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.cmbType = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.lblDescription = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblType = new Taltezo.UI.Controls.CaldeviaLabel();
            this.grpDgps464.SuspendLayout();
            this.pnlSerialPort.SuspendLayout();
            this.pnlEthernetPort.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDgps464
            // 
            this.grpDgps464.AnimateControl = false;
            this.grpDgps464.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.grpDgps464.Controls.Add(this.pnlEthernetPort);
            this.grpDgps464.Controls.Add(this.pnlSerialPort);
            this.grpDgps464.Controls.Add(this.txtCableID);
            this.grpDgps464.Controls.Add(this.lblCableID);
            this.grpDgps464.Controls.Add(this.txtDescription);
            this.grpDgps464.Controls.Add(this.cmbType);
            this.grpDgps464.Controls.Add(this.lblDescription);
            this.grpDgps464.Controls.Add(this.lblType);
            this.grpDgps464.Expanded = true;
            this.grpDgps464.ExpandedHeight = 100;
            this.grpDgps464.Location = new System.Drawing.Point(0, 0);
            this.grpDgps464.Name = "grpDgps464";
            this.grpDgps464.Size = new System.Drawing.Size(636, 109);
            this.grpDgps464.TabIndex = 0;
            this.grpDgps464.TabStop = false;
            this.grpDgps464.Text = "DGPS 464 configuration port";
            // 
            // pnlSerialPort
            // 
            this.pnlSerialPort.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.pnlSerialPort.Controls.Add(this.lblInvalidPortLabel);
            this.pnlSerialPort.Controls.Add(this.cmbPort);
            this.pnlSerialPort.Controls.Add(this.lblPort);
            this.pnlSerialPort.DrawEdge = false;
            this.pnlSerialPort.Location = new System.Drawing.Point(252, 77);
            this.pnlSerialPort.Name = "pnlSerialPort";
            this.pnlSerialPort.Size = new System.Drawing.Size(274, 25);
            this.pnlSerialPort.TabIndex = 15;
            this.pnlSerialPort.Visible = false;
            // 
            // lblInvalidPortLabel
            // 
            this.lblInvalidPortLabel.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblInvalidPortLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblInvalidPortLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Yellow100;
            this.lblInvalidPortLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Bold9;
            this.lblInvalidPortLabel.ForeColor = System.Drawing.Color.Black;
            this.lblInvalidPortLabel.Location = new System.Drawing.Point(90, 1);
            this.lblInvalidPortLabel.Name = "lblInvalidPortLabel";
            this.lblInvalidPortLabel.Size = new System.Drawing.Size(137, 23);
            this.lblInvalidPortLabel.TabIndex = 9;
            this.lblInvalidPortLabel.Text = "INVALID";
            this.lblInvalidPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInvalidPortLabel.WordWrap = true;
            this.lblInvalidPortLabel.Click += new System.EventHandler(this.OnInvalidPortLabelClick);
            // 
            // cmbPort
            // 
            this.cmbPort.BackColor = System.Drawing.Color.White;
            this.cmbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbPort.ForeColor = System.Drawing.Color.Black;
            this.cmbPort.FormattingEnabled = true;
            this.cmbPort.Location = new System.Drawing.Point(90, 0);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(137, 23);
            this.cmbPort.TabIndex = 8;
            this.cmbPort.SelectionChangeCommitted += new System.EventHandler(this.OnSerialPortChanged);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblPort.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Yellow100;
            this.lblPort.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Bold9;
            this.lblPort.ForeColor = System.Drawing.Color.Black;
            this.lblPort.Location = new System.Drawing.Point(17, 5);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 15);
            this.lblPort.TabIndex = 7;
            this.lblPort.Text = "Port";
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlEthernetPort
            // 
            this.pnlEthernetPort.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.pnlEthernetPort.Controls.Add(this.txtIpAddress);
            this.pnlEthernetPort.Controls.Add(this.lblIPAddress);
            this.pnlEthernetPort.DrawEdge = false;
            this.pnlEthernetPort.Location = new System.Drawing.Point(8, 77);
            this.pnlEthernetPort.Name = "pnlEthernetPort";
            this.pnlEthernetPort.Size = new System.Drawing.Size(240, 25);
            this.pnlEthernetPort.TabIndex = 14;
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.AutoCompleteCustomSource.AddRange(new string[] {
            "123.333.444.555"});
            this.txtIpAddress.BackColor = System.Drawing.Color.White;
            this.txtIpAddress.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIpAddress.ForeColor = System.Drawing.Color.Black;
            this.txtIpAddress.Location = new System.Drawing.Point(90, 2);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new System.Drawing.Size(137, 21);
            this.txtIpAddress.TabIndex = 4;
            this.txtIpAddress.TextChanged += new System.EventHandler(this.OnIpAddressChanged);
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblIPAddress.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Yellow100;
            this.lblIPAddress.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Bold9;
            this.lblIPAddress.ForeColor = System.Drawing.Color.Black;
            this.lblIPAddress.Location = new System.Drawing.Point(17, 5);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(67, 15);
            this.lblIPAddress.TabIndex = 3;
            this.lblIPAddress.Text = "IP address";
            this.lblIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCableID
            // 
            this.txtCableID.BackColor = System.Drawing.Color.White;
            this.txtCableID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCableID.ForeColor = System.Drawing.Color.Black;
            this.txtCableID.Location = new System.Drawing.Point(98, 50);
            this.txtCableID.MaxLength = 100;
            this.txtCableID.Name = "txtCableID";
            this.txtCableID.Size = new System.Drawing.Size(137, 21);
            this.txtCableID.TabIndex = 13;
            this.txtCableID.TextChanged += new System.EventHandler(this.OnCableIdChanged);
            // 
            // lblCableID
            // 
            this.lblCableID.AutoSize = true;
            this.lblCableID.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblCableID.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Yellow100;
            this.lblCableID.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Bold9;
            this.lblCableID.ForeColor = System.Drawing.Color.Black;
            this.lblCableID.Location = new System.Drawing.Point(25, 53);
            this.lblCableID.Name = "lblCableID";
            this.lblCableID.Size = new System.Drawing.Size(55, 15);
            this.lblCableID.TabIndex = 12;
            this.lblCableID.Text = "Cable ID";
            this.lblCableID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtDescription.BackColor = System.Drawing.Color.White;
            this.txtDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.ForeColor = System.Drawing.Color.Black;
            this.txtDescription.Location = new System.Drawing.Point(356, 17);
            this.txtDescription.MaximumSize = new System.Drawing.Size(274, 42);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(274, 42);
            this.txtDescription.TabIndex = 11;
            this.txtDescription.TextChanged += new System.EventHandler(this.OnDescriptionChanged);
            // 
            // cmbType
            // 
            this.cmbType.BackColor = System.Drawing.Color.White;
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbType.ForeColor = System.Drawing.Color.Black;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(98, 17);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(137, 23);
            this.cmbType.TabIndex = 8;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.OnTypeSelectedIndexChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblDescription.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Yellow100;
            this.lblDescription.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Bold9;
            this.lblDescription.ForeColor = System.Drawing.Color.Black;
            this.lblDescription.Location = new System.Drawing.Point(280, 19);
            this.lblDescription.MaximumSize = new System.Drawing.Size(70, 15);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(70, 15);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblType.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Yellow100;
            this.lblType.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Bold9;
            this.lblType.ForeColor = System.Drawing.Color.Black;
            this.lblType.Location = new System.Drawing.Point(25, 19);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(32, 15);
            this.lblType.TabIndex = 9;
            this.lblType.Text = "Type";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Dgps464RadioPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpDgps464);
            this.Name = "Dgps464RadioPropertiesControl";
            this.Size = new System.Drawing.Size(636, 109);
            this.grpDgps464.ResumeLayout(false);
            this.grpDgps464.PerformLayout();
            this.pnlSerialPort.ResumeLayout(false);
            this.pnlSerialPort.PerformLayout();
            this.pnlEthernetPort.ResumeLayout(false);
            this.pnlEthernetPort.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Taltezo.UI.Controls.CaldeviaExpandableGroupBox grpDgps464;
        private Taltezo.UI.Controls.CaldeviaTextBox txtCableID;
        private Taltezo.UI.Controls.CaldeviaLabel lblCableID;
        private Taltezo.UI.Controls.CaldeviaTextBox txtDescription;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbType;
        private Taltezo.UI.Controls.CaldeviaLabel lblDescription;
        private Taltezo.UI.Controls.CaldeviaLabel lblType;
        private Taltezo.UI.Controls.CaldeviaPanel pnlEthernetPort;
        private Taltezo.UI.Controls.CaldeviaPanel pnlSerialPort;
        private Taltezo.UI.Controls.CaldeviaIpAddressTextBox txtIpAddress;
        private Taltezo.UI.Controls.CaldeviaLabel lblIPAddress;
        private Taltezo.UI.Controls.CaldeviaLabel lblPort;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbPort;
        private Taltezo.UI.Controls.CaldeviaLabel lblInvalidPortLabel;
    }
}
