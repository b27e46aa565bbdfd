namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    partial class RPlusView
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
            this.vesselTypePanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.chkUseVesselModel = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.btnImageBrowse = new Taltezo.UI.Controls.CaldeviaButton();
            this.stxGroupBox1 = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.txtRemoteID = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.stxLabel12 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.txtLocalID = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.openImageDialog = new System.Windows.Forms.OpenFileDialog();
            this.localIdErrorProvider = new System.Windows.Forms.ErrorProvider( this.components );
            this.remoteIdErrorProvider = new System.Windows.Forms.ErrorProvider( this.components );
            this.grpRemoteMp = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.lblMP = new Taltezo.UI.Controls.CaldeviaLabel();
            this.combMP = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.vesselTypePanel.SuspendLayout();
            this.stxGroupBox1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.localIdErrorProvider ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.remoteIdErrorProvider ) ).BeginInit();
            this.grpRemoteMp.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add( this.grpRemoteMp );
            this.splitContainer.Panel2.Controls.Add( this.stxGroupBox1 );
            this.splitContainer.Panel2.Controls.Add( this.vesselTypePanel );
            this.splitContainer.Size = new System.Drawing.Size( 718, 463 );
            this.splitContainer.SplitterDistance = 269;
            // 
            // vesselTypePanel
            // 
            this.vesselTypePanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.vesselTypePanel.Controls.Add( this.chkUseVesselModel );
            this.vesselTypePanel.Controls.Add( this.btnImageBrowse );
            this.vesselTypePanel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.vesselTypePanel.Location = new System.Drawing.Point( 3, 3 );
            this.vesselTypePanel.Name = "vesselTypePanel";
            this.vesselTypePanel.Size = new System.Drawing.Size( 712, 54 );
            this.vesselTypePanel.TabIndex = 1;
            this.vesselTypePanel.TabStop = false;
            this.vesselTypePanel.Text = "Remote vessel shape";
            // 
            // chkUseVesselModel
            // 
            this.chkUseVesselModel.AutoSize = true;
            this.chkUseVesselModel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkUseVesselModel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.chkUseVesselModel.Location = new System.Drawing.Point( 10, 24 );
            this.chkUseVesselModel.Name = "chkUseVesselModel";
            this.chkUseVesselModel.Size = new System.Drawing.Size( 131, 15 );
            this.chkUseVesselModel.TabIndex = 11;
            this.chkUseVesselModel.Text = "Use vessel drawing";
            this.chkUseVesselModel.UseVisualStyleBackColor = true;
            this.chkUseVesselModel.CheckedChanged += new System.EventHandler( this.OnChkUseVesselModelCheckedChanged );
            // 
            // btnImageBrowse
            // 
            this.btnImageBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnImageBrowse.Enabled = false;
            this.btnImageBrowse.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.White;
            this.btnImageBrowse.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.btnImageBrowse.ForeColor = System.Drawing.Color.Black;
            this.btnImageBrowse.Location = new System.Drawing.Point( 147, 19 );
            this.btnImageBrowse.Name = "btnImageBrowse";
            this.btnImageBrowse.Pushed = false;
            this.btnImageBrowse.Size = new System.Drawing.Size( 92, 23 );
            this.btnImageBrowse.TabIndex = 9;
            this.btnImageBrowse.Text = "Browse...";
            this.btnImageBrowse.ToggleButton = false;
            this.btnImageBrowse.UseVisualStyleBackColor = true;
            this.btnImageBrowse.Click += new System.EventHandler( this.OnBtnImageBrowseClick );
            // 
            // stxGroupBox1
            // 
            this.stxGroupBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.stxGroupBox1.Controls.Add( this.stxLabel1 );
            this.stxGroupBox1.Controls.Add( this.txtRemoteID );
            this.stxGroupBox1.Controls.Add( this.stxLabel12 );
            this.stxGroupBox1.Controls.Add( this.txtLocalID );
            this.stxGroupBox1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxGroupBox1.Location = new System.Drawing.Point( 4, 63 );
            this.stxGroupBox1.Name = "stxGroupBox1";
            this.stxGroupBox1.Size = new System.Drawing.Size( 711, 53 );
            this.stxGroupBox1.TabIndex = 2;
            this.stxGroupBox1.TabStop = false;
            this.stxGroupBox1.Text = "Identifiers";
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.White;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel1.ForeColor = System.Drawing.Color.Black;
            this.stxLabel1.Location = new System.Drawing.Point( 289, 23 );
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new System.Drawing.Size( 85, 15 );
            this.stxLabel1.TabIndex = 5;
            this.stxLabel1.Text = "Remote R+ ID";
            this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtRemoteID
            // 
            this.txtRemoteID.BackColor = System.Drawing.Color.White;
            this.txtRemoteID.Font = new System.Drawing.Font( "Arial", 9F );
            this.txtRemoteID.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.txtRemoteID.ForeColor = System.Drawing.Color.Black;
            this.txtRemoteID.Location = new System.Drawing.Point( 380, 20 );
            this.txtRemoteID.MaxLength = 5;
            this.txtRemoteID.Name = "txtRemoteID";
            this.txtRemoteID.RegexPattern = "^[\\d]$";
            this.txtRemoteID.Size = new System.Drawing.Size( 92, 21 );
            this.txtRemoteID.TabIndex = 4;
            this.txtRemoteID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRemoteID.TextChanged += new System.EventHandler( this.OnRemoteIdTextChanged );
            this.txtRemoteID.Validating += new System.ComponentModel.CancelEventHandler( this.OnRemoteIdValidating );
            // 
            // stxLabel12
            // 
            this.stxLabel12.AutoSize = true;
            this.stxLabel12.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel12.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.White;
            this.stxLabel12.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel12.ForeColor = System.Drawing.Color.Black;
            this.stxLabel12.Location = new System.Drawing.Point( 6, 23 );
            this.stxLabel12.Name = "stxLabel12";
            this.stxLabel12.Size = new System.Drawing.Size( 71, 15 );
            this.stxLabel12.TabIndex = 3;
            this.stxLabel12.Text = "Local R+ ID";
            this.stxLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtLocalID
            // 
            this.txtLocalID.BackColor = System.Drawing.Color.White;
            this.txtLocalID.Font = new System.Drawing.Font( "Arial", 9F );
            this.txtLocalID.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.txtLocalID.ForeColor = System.Drawing.Color.Black;
            this.txtLocalID.Location = new System.Drawing.Point( 147, 20 );
            this.txtLocalID.MaxLength = 5;
            this.txtLocalID.Name = "txtLocalID";
            this.txtLocalID.RegexPattern = "^[\\d]$";
            this.txtLocalID.Size = new System.Drawing.Size( 92, 21 );
            this.txtLocalID.TabIndex = 2;
            this.txtLocalID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLocalID.TextChanged += new System.EventHandler( this.OnLocalIdTextedChanged );
            this.txtLocalID.Validating += new System.ComponentModel.CancelEventHandler( this.OnLocalIdValidating );
            // 
            // openImageDialog
            // 
            this.openImageDialog.Filter = "Old vessel images (*.stx;*.svi;*.txt)|*.stx;*.svi;*.txt|Vessel bitmap and model im" +
                "ages (*.sbi;*.svm)|*.sbi;*.svm";
            this.openImageDialog.RestoreDirectory = true;
            // 
            // localIdErrorProvider
            // 
            this.localIdErrorProvider.ContainerControl = this;
            // 
            // remoteIdErrorProvider
            // 
            this.remoteIdErrorProvider.ContainerControl = this;
            // 
            // grpRemoteMp
            // 
            this.grpRemoteMp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.grpRemoteMp.Controls.Add( this.lblMP );
            this.grpRemoteMp.Controls.Add( this.combMP );
            this.grpRemoteMp.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.grpRemoteMp.Location = new System.Drawing.Point( 4, 122 );
            this.grpRemoteMp.Name = "grpRemoteMp";
            this.grpRemoteMp.Size = new System.Drawing.Size( 711, 59 );
            this.grpRemoteMp.TabIndex = 3;
            this.grpRemoteMp.TabStop = false;
            this.grpRemoteMp.Text = "Remote monitoring point";
            // 
            // lblMP
            // 
            this.lblMP.AutoSize = true;
            this.lblMP.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.lblMP.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.White;
            this.lblMP.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblMP.ForeColor = System.Drawing.Color.Black;
            this.lblMP.Location = new System.Drawing.Point( 7, 21 );
            this.lblMP.Name = "lblMP";
            this.lblMP.Size = new System.Drawing.Size( 94, 15 );
            this.lblMP.TabIndex = 1;
            this.lblMP.Text = "Monitoring point";
            this.lblMP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // combMP
            // 
            this.combMP.BackColor = System.Drawing.Color.White;
            this.combMP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combMP.Font = new System.Drawing.Font( "Arial", 9F );
            this.combMP.ForeColor = System.Drawing.Color.Black;
            this.combMP.FormattingEnabled = true;
            this.combMP.Location = new System.Drawing.Point( 108, 19 );
            this.combMP.Name = "combMP";
            this.combMP.Size = new System.Drawing.Size( 131, 23 );
            this.combMP.TabIndex = 2;
            this.combMP.SelectionChangeCommitted += new System.EventHandler( this.OnMonitoringPointCommitted );
            // 
            // RPlusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RPlusView";
            this.ShowEquipmentVisible = true;
            this.ShowMonitoringPointsVisible = true;
            this.ShowSensorsVisible = true;
            this.Size = new System.Drawing.Size( 718, 463 );
            this.splitContainer.Panel2.ResumeLayout( false );
            this.splitContainer.ResumeLayout( false );
            this.vesselTypePanel.ResumeLayout( false );
            this.vesselTypePanel.PerformLayout();
            this.stxGroupBox1.ResumeLayout( false );
            this.stxGroupBox1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.localIdErrorProvider ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.remoteIdErrorProvider ) ).EndInit();
            this.grpRemoteMp.ResumeLayout( false );
            this.grpRemoteMp.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private UI.Controls.CaldeviaGroupBox vesselTypePanel;
        private UI.Controls.CaldeviaCheckBox chkUseVesselModel;
        private UI.Controls.CaldeviaButton btnImageBrowse;
        private UI.Controls.CaldeviaGroupBox stxGroupBox1;
        private UI.Controls.CaldeviaLabel stxLabel12;
        private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox txtLocalID;
        private UI.Controls.CaldeviaLabel stxLabel1;
        private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox txtRemoteID;
        private System.Windows.Forms.OpenFileDialog openImageDialog;
        private System.Windows.Forms.ErrorProvider localIdErrorProvider;
        private System.Windows.Forms.ErrorProvider remoteIdErrorProvider;
        private UI.Controls.CaldeviaGroupBox grpRemoteMp;
        private UI.Controls.CaldeviaLabel lblMP;
        private UI.Controls.CaldeviaComboBox combMP;
    }
}
