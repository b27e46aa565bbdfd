namespace Taltezo.HmiLib.OptionPages
{
    partial class AisTargetConfig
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
            this.grpAisTargets = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.aisConnectionSettings = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.lblMessage = new Taltezo.UI.Controls.CaldeviaLabel();
            this.txtPort = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.txtHost = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.lblPort = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblAddress = new Taltezo.UI.Controls.CaldeviaLabel();
            this.rbBroadcast = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.rbMulticast = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.rbTcp = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.lblType = new Taltezo.UI.Controls.CaldeviaLabel();
            this.txtMMSI = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.lblSelfMMSI = new Taltezo.UI.Controls.CaldeviaLabel();
            this.chkAisLayer = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.grpAisTargets.SuspendLayout();
            this.aisConnectionSettings.SuspendLayout();
            this.SuspendLayout();
            //
            // grpAisTargets
            //
            this.grpAisTargets.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                                        | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpAisTargets.Controls.Add(this.aisConnectionSettings);
            this.grpAisTargets.Controls.Add(this.txtMMSI);
            this.grpAisTargets.Controls.Add(this.lblSelfMMSI);
            this.grpAisTargets.Controls.Add(this.chkAisLayer);
            this.grpAisTargets.Location = new System.Drawing.Point(3, 3);
            this.grpAisTargets.Name = "grpAisTargets";
            this.grpAisTargets.Size = new System.Drawing.Size(326, 273);
            this.grpAisTargets.TabIndex = 0;
            this.grpAisTargets.TabStop = false;
            this.grpAisTargets.Text = "AIS Targets";
            //
            // aisConnectionSettings
            //
            this.aisConnectionSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                                                                                         | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                        | System.Windows.Forms.AnchorStyles.Left)
                                                                                       | System.Windows.Forms.AnchorStyles.Right)));
            this.aisConnectionSettings.Controls.Add(this.lblMessage);
            this.aisConnectionSettings.Controls.Add(this.txtPort);
            this.aisConnectionSettings.Controls.Add(this.txtHost);
            this.aisConnectionSettings.Controls.Add(this.lblPort);
            this.aisConnectionSettings.Controls.Add(this.lblAddress);
            this.aisConnectionSettings.Controls.Add(this.rbBroadcast);
            this.aisConnectionSettings.Controls.Add(this.rbMulticast);
            this.aisConnectionSettings.Controls.Add(this.rbTcp);
            this.aisConnectionSettings.Controls.Add(this.lblType);
            this.aisConnectionSettings.Location = new System.Drawing.Point(9, 83);
            this.aisConnectionSettings.Name = "aisConnectionSettings";
            this.aisConnectionSettings.Size = new System.Drawing.Size(311, 184);
            this.aisConnectionSettings.TabIndex = 4;
            this.aisConnectionSettings.TabStop = false;
            this.aisConnectionSettings.Text = "AIS Connection settings";
            //
            // lblMessage
            //
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                                     | System.Windows.Forms.AnchorStyles.Right;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Alert;
            this.lblMessage.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.SubHeader;
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(174, 118);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(131, 23);
            this.lblMessage.TabIndex = 9;
            this.lblMessage.Text = "* invalid port";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMessage.Visible = false;
            //
            // txtPort
            //
            this.txtPort.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.txtPort.Font = new System.Drawing.Font("Arial", 9.0f);
            this.txtPort.ForeColor = System.Drawing.Color.Black;
            this.txtPort.Location = new System.Drawing.Point(68, 119);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(100, 21);
            this.txtPort.TabIndex = 7;
            this.txtPort.Text = "4331";
            this.txtPort.Validating += new System.ComponentModel.CancelEventHandler(this.txtPort_Validating);
            //
            // txtHost
            //
            this.txtHost.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.txtHost.Font = new System.Drawing.Font("Arial", 9.0f);
            this.txtHost.ForeColor = System.Drawing.Color.Black;
            this.txtHost.Location = new System.Drawing.Point(68, 97);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(100, 21);
            this.txtHost.TabIndex = 6;
            this.txtHost.Text = "localhost";
            //
            // lblPort
            //
            this.lblPort.BackColor = System.Drawing.Color.Transparent;
            this.lblPort.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ActiveForeground;
            this.lblPort.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.SubHeader;
            this.lblPort.ForeColor = System.Drawing.Color.Black;
            this.lblPort.Location = new System.Drawing.Point(7, 118);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(55, 23);
            this.lblPort.TabIndex = 5;
            this.lblPort.Text = "Port";
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblAddress
            //
            this.lblAddress.BackColor = System.Drawing.Color.Transparent;
            this.lblAddress.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ActiveForeground;
            this.lblAddress.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.SubHeader;
            this.lblAddress.ForeColor = System.Drawing.Color.Black;
            this.lblAddress.Location = new System.Drawing.Point(7, 94);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(55, 23);
            this.lblAddress.TabIndex = 4;
            this.lblAddress.Text = "Address";
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // rbBroadcast
            //
            this.rbBroadcast.AutoSize = true;
            this.rbBroadcast.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.rbBroadcast.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.rbBroadcast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbBroadcast.Font = new System.Drawing.Font("Arial", 9.0f);
            this.rbBroadcast.ForeColor = System.Drawing.Color.Black;
            this.rbBroadcast.Location = new System.Drawing.Point(68, 72);
            this.rbBroadcast.Name = "rbBroadcast";
            this.rbBroadcast.Size = new System.Drawing.Size(109, 19);
            this.rbBroadcast.TabIndex = 3;
            this.rbBroadcast.Text = "UDP Broadcast";
            this.rbBroadcast.UseVisualStyleBackColor = true;
            this.rbBroadcast.CheckedChanged += new System.EventHandler(this.rbBroadcast_CheckedChanged);
            //
            // rbMulticast
            //
            this.rbMulticast.AutoSize = true;
            this.rbMulticast.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.rbMulticast.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.rbMulticast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbMulticast.Font = new System.Drawing.Font("Arial", 9.0f);
            this.rbMulticast.ForeColor = System.Drawing.Color.Black;
            this.rbMulticast.Location = new System.Drawing.Point(68, 48);
            this.rbMulticast.Name = "rbMulticast";
            this.rbMulticast.Size = new System.Drawing.Size(101, 19);
            this.rbMulticast.TabIndex = 2;
            this.rbMulticast.Text = "UDP Multicast";
            this.rbMulticast.UseVisualStyleBackColor = true;
            this.rbMulticast.CheckedChanged += new System.EventHandler(this.rbMulticast_CheckedChanged);
            //
            // rbTcp
            //
            this.rbTcp.AutoSize = true;
            this.rbTcp.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.rbTcp.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.rbTcp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbTcp.Font = new System.Drawing.Font("Arial", 9.0f);
            this.rbTcp.ForeColor = System.Drawing.Color.Black;
            this.rbTcp.Location = new System.Drawing.Point(68, 24);
            this.rbTcp.Name = "rbTcp";
            this.rbTcp.Size = new System.Drawing.Size(48, 19);
            this.rbTcp.TabIndex = 1;
            this.rbTcp.Text = "TCP";
            this.rbTcp.UseVisualStyleBackColor = true;
            this.rbTcp.CheckedChanged += new System.EventHandler(this.rbTcp_CheckedChanged);
            //
            // lblType
            //
            this.lblType.BackColor = System.Drawing.Color.Transparent;
            this.lblType.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ActiveForeground;
            this.lblType.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.SubHeader;
            this.lblType.ForeColor = System.Drawing.Color.Black;
            this.lblType.Location = new System.Drawing.Point(7, 20);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(35, 23);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Type";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtMMSI
            //
            this.txtMMSI.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.txtMMSI.Font = new System.Drawing.Font("Arial", 9.0f);
            this.txtMMSI.ForeColor = System.Drawing.Color.Black;
            this.txtMMSI.Location = new System.Drawing.Point(154, 41);
            this.txtMMSI.Name = "txtMMSI";
            this.txtMMSI.Size = new System.Drawing.Size(100, 21);
            this.txtMMSI.TabIndex = 2;
            this.txtMMSI.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtMMSI_KeyUp);
            //
            // lblSelfMMSI
            //
            this.lblSelfMMSI.BackColor = System.Drawing.Color.Transparent;
            this.lblSelfMMSI.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ActiveForeground;
            this.lblSelfMMSI.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.SubHeader;
            this.lblSelfMMSI.ForeColor = System.Drawing.Color.Black;
            this.lblSelfMMSI.Location = new System.Drawing.Point(16, 39);
            this.lblSelfMMSI.Name = "lblSelfMMSI";
            this.lblSelfMMSI.Size = new System.Drawing.Size(132, 23);
            this.lblSelfMMSI.TabIndex = 1;
            this.lblSelfMMSI.Text = "Own MMSI number:";
            this.lblSelfMMSI.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkAisLayer
            //
            this.chkAisLayer.AutoSize = true;
            this.chkAisLayer.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.chkAisLayer.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.chkAisLayer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAisLayer.ForeColor = System.Drawing.Color.Black;
            this.chkAisLayer.Location = new System.Drawing.Point(19, 19);
            this.chkAisLayer.Name = "chkAisLayer";
            this.chkAisLayer.Size = new System.Drawing.Size(109, 17);
            this.chkAisLayer.TabIndex = 0;
            this.chkAisLayer.Text = "Show AIS Targets";
            this.chkAisLayer.UseVisualStyleBackColor = true;
            //
            // AisTargetConfig
            //
            this.Controls.Add(this.grpAisTargets);
            this.Name = "AisTargetConfig";
            this.Size = new System.Drawing.Size(332, 279);
            this.grpAisTargets.ResumeLayout(false);
            this.grpAisTargets.PerformLayout();
            this.aisConnectionSettings.ResumeLayout(false);
            this.aisConnectionSettings.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Taltezo.UI.Controls.CaldeviaGroupBox grpAisTargets;
        private Taltezo.UI.Controls.CaldeviaCheckBox chkAisLayer;
        private Taltezo.UI.Controls.CaldeviaTextBox txtMMSI;
        private Taltezo.UI.Controls.CaldeviaLabel lblSelfMMSI;
        private Taltezo.UI.Controls.CaldeviaGroupBox aisConnectionSettings;
        private Taltezo.UI.Controls.CaldeviaTextBox txtPort;
        private Taltezo.UI.Controls.CaldeviaTextBox txtHost;
        private Taltezo.UI.Controls.CaldeviaLabel lblPort;
        private Taltezo.UI.Controls.CaldeviaLabel lblAddress;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbBroadcast;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbMulticast;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbTcp;
        private Taltezo.UI.Controls.CaldeviaLabel lblType;
        private Taltezo.UI.Controls.CaldeviaLabel lblMessage;
    }
}
