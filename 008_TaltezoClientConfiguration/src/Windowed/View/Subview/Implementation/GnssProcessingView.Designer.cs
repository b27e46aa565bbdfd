namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    using Taltezo.ClientConfiguration.Windowed.View.Common;
    using Taltezo.ClientConfiguration.Common;
    using Taltezo.UI.Controls;

    partial class GnssProcessingView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.heightAidingGroupBox = new CaldeviaGroupBox();
            this.lblAidMode = new CaldeviaLabel();
            this.aidedHeightValue = new CaldeviaLimitedTextBox();
            this.lblAidedHeight = new CaldeviaLabel();
            this.aidedModeValue = new CaldeviaComboBox();
            this.stxLabel1 = new CaldeviaLabel();
            this.aidedHeightUnitLabel = new CaldeviaLabel();
            this.svMaskingGroupBox = new CaldeviaGroupBox();
            this.elevationMaskUnitLabel = new CaldeviaLabel();
            this.elevationMaskValue = new CaldeviaNumericUpDown();
            this.stxLabel3 = new CaldeviaLabel();
            this.rtkGroupBox = new CaldeviaGroupBox();
            this.rtkSearchModeValue = new CaldeviaComboBox();
            this.stxLabel5 = new CaldeviaLabel();
            this.ionoGroupBox = new CaldeviaGroupBox();
            this.ionoActivityLevelValue = new CaldeviaComboBox();
            this.stxLabel4 = new CaldeviaLabel();
            this.integrityGroupBox = new CaldeviaGroupBox();
            this.accLimValue = new CaldeviaLimitedTextBox();
            this.stxLabel6 = new CaldeviaLabel();
            this.accLimUnit = new CaldeviaLabel();
            this.stxLabel7 = new CaldeviaLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
            this.heightAidingGroupBox.SuspendLayout();
            this.svMaskingGroupBox.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.elevationMaskValue ) ).BeginInit();
            this.rtkGroupBox.SuspendLayout();
            this.ionoGroupBox.SuspendLayout();
            this.integrityGroupBox.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).BeginInit();
            this.SuspendLayout();
            // 
            // heightAidingGroupBox
            // 
            this.heightAidingGroupBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.heightAidingGroupBox.Controls.Add( this.lblAidMode );
            this.heightAidingGroupBox.Controls.Add( this.aidedHeightValue );
            this.heightAidingGroupBox.Controls.Add( this.lblAidedHeight );
            this.heightAidingGroupBox.Controls.Add( this.aidedModeValue );
            this.heightAidingGroupBox.Controls.Add( this.stxLabel1 );
            this.heightAidingGroupBox.Controls.Add( this.aidedHeightUnitLabel );
            this.heightAidingGroupBox.Location = new System.Drawing.Point( 3, 22 );
            this.heightAidingGroupBox.Name = "heightAidingGroupBox";
            this.heightAidingGroupBox.Size = new System.Drawing.Size( 568, 52 );
            this.heightAidingGroupBox.TabIndex = 0;
            this.heightAidingGroupBox.TabStop = false;
            this.heightAidingGroupBox.Text = "Height aiding";
            // 
            // lblAidMode
            // 
            this.lblAidMode.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.lblAidMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAidMode.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.lblAidMode.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.lblAidMode.ForeColor = System.Drawing.Color.Black;
            this.lblAidMode.Location = new System.Drawing.Point( 124, 18 );
            this.lblAidMode.Name = "lblAidMode";
            this.lblAidMode.Size = new System.Drawing.Size( 92, 23 );
            this.lblAidMode.TabIndex = 4;
            this.lblAidMode.Text = "Fixed";
            this.lblAidMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip( this.lblAidMode, "Fixed height aiding (advanced). Click to change." );
            this.lblAidMode.Click += new System.EventHandler( this.OnReadOnlyAidModeClick );
            // 
            // aidedHeightValue
            // 
            this.aidedHeightValue.BackColor = System.Drawing.Color.White;
            this.aidedHeightValue.Enabled = false;
            this.aidedHeightValue.Font = new System.Drawing.Font( "Arial", 9F );
            this.aidedHeightValue.ForeColor = System.Drawing.Color.Black;
            this.aidedHeightValue.Location = new System.Drawing.Point( 342, 19 );
            this.aidedHeightValue.MaxLength = 10;
            this.aidedHeightValue.Name = "aidedHeightValue";
            this.aidedHeightValue.RegexPattern = "^[\\.\\d]$";
            this.aidedHeightValue.Size = new System.Drawing.Size( 100, 21 );
            this.aidedHeightValue.TabIndex = 1;
            this.aidedHeightValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblAidedHeight
            // 
            this.lblAidedHeight.AutoSize = true;
            this.lblAidedHeight.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.lblAidedHeight.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.lblAidedHeight.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.lblAidedHeight.ForeColor = System.Drawing.Color.Black;
            this.lblAidedHeight.Location = new System.Drawing.Point( 261, 22 );
            this.lblAidedHeight.Name = "lblAidedHeight";
            this.lblAidedHeight.Size = new System.Drawing.Size( 75, 15 );
            this.lblAidedHeight.TabIndex = 1;
            this.lblAidedHeight.Text = "Aided height";
            this.lblAidedHeight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // aidedModeValue
            // 
            this.aidedModeValue.BackColor = System.Drawing.Color.White;
            this.aidedModeValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.aidedModeValue.Font = new System.Drawing.Font( "Arial", 9F );
            this.aidedModeValue.ForeColor = System.Drawing.Color.Black;
            this.aidedModeValue.FormattingEnabled = true;
            this.aidedModeValue.Location = new System.Drawing.Point( 124, 18 );
            this.aidedModeValue.Name = "aidedModeValue";
            this.aidedModeValue.Size = new System.Drawing.Size( 92, 23 );
            this.aidedModeValue.TabIndex = 0;
            this.toolTip1.SetToolTip( this.aidedModeValue, "Select height aiding mode. See Installation manual for more information." );
            this.aidedModeValue.SelectedIndexChanged += new System.EventHandler( this.OnAidModeChanged );
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.stxLabel1.ForeColor = System.Drawing.Color.Black;
            this.stxLabel1.Location = new System.Drawing.Point( 6, 22 );
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new System.Drawing.Size( 59, 15 );
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "Aid mode";
            this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // aidedHeightUnitLabel
            // 
            this.aidedHeightUnitLabel.AutoSize = true;
            this.aidedHeightUnitLabel.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.aidedHeightUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.aidedHeightUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.aidedHeightUnitLabel.ForeColor = System.Drawing.Color.Black;
            this.aidedHeightUnitLabel.Location = new System.Drawing.Point( 444, 22 );
            this.aidedHeightUnitLabel.Name = "aidedHeightUnitLabel";
            this.aidedHeightUnitLabel.Size = new System.Drawing.Size( 114, 15 );
            this.aidedHeightUnitLabel.TabIndex = 3;
            this.aidedHeightUnitLabel.Text = "m (above sea level)";
            this.aidedHeightUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // svMaskingGroupBox
            // 
            this.svMaskingGroupBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.svMaskingGroupBox.Controls.Add( this.elevationMaskUnitLabel );
            this.svMaskingGroupBox.Controls.Add( this.elevationMaskValue );
            this.svMaskingGroupBox.Controls.Add( this.stxLabel3 );
            this.svMaskingGroupBox.Location = new System.Drawing.Point( 3, 80 );
            this.svMaskingGroupBox.Name = "svMaskingGroupBox";
            this.svMaskingGroupBox.Size = new System.Drawing.Size( 568, 56 );
            this.svMaskingGroupBox.TabIndex = 1;
            this.svMaskingGroupBox.TabStop = false;
            this.svMaskingGroupBox.Text = "SV masking";
            // 
            // elevationMaskUnitLabel
            // 
            this.elevationMaskUnitLabel.AutoSize = true;
            this.elevationMaskUnitLabel.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.elevationMaskUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.elevationMaskUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.elevationMaskUnitLabel.ForeColor = System.Drawing.Color.Black;
            this.elevationMaskUnitLabel.Location = new System.Drawing.Point( 222, 20 );
            this.elevationMaskUnitLabel.Name = "elevationMaskUnitLabel";
            this.elevationMaskUnitLabel.Size = new System.Drawing.Size( 12, 15 );
            this.elevationMaskUnitLabel.TabIndex = 2;
            this.elevationMaskUnitLabel.Text = "°";
            this.elevationMaskUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // elevationMaskValue
            // 
            this.elevationMaskValue.BackColor = System.Drawing.Color.White;
            this.elevationMaskValue.ForeColor = System.Drawing.Color.Black;
            this.elevationMaskValue.Location = new System.Drawing.Point( 124, 17 );
            this.elevationMaskValue.Maximum = new decimal( new int[] {
            90,
            0,
            0,
            0} );
            this.elevationMaskValue.Name = "elevationMaskValue";
            this.elevationMaskValue.Size = new System.Drawing.Size( 92, 20 );
            this.elevationMaskValue.TabIndex = 0;
            this.elevationMaskValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.elevationMaskValue.Value = new decimal( new int[] {
            5,
            0,
            0,
            0} );
            this.elevationMaskValue.ValueChanged += new System.EventHandler( this.OnElevationMaskChanged );
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.stxLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.stxLabel3.ForeColor = System.Drawing.Color.Black;
            this.stxLabel3.Location = new System.Drawing.Point( 6, 20 );
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new System.Drawing.Size( 91, 15 );
            this.stxLabel3.TabIndex = 0;
            this.stxLabel3.Text = "Elevation mask";
            this.stxLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rtkGroupBox
            // 
            this.rtkGroupBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.rtkGroupBox.Controls.Add( this.rtkSearchModeValue );
            this.rtkGroupBox.Controls.Add( this.stxLabel5 );
            this.rtkGroupBox.Location = new System.Drawing.Point( 3, 262 );
            this.rtkGroupBox.Name = "rtkGroupBox";
            this.rtkGroupBox.Size = new System.Drawing.Size( 568, 54 );
            this.rtkGroupBox.TabIndex = 4;
            this.rtkGroupBox.TabStop = false;
            this.rtkGroupBox.Text = "RTK";
            // 
            // rtkSearchModeValue
            // 
            this.rtkSearchModeValue.BackColor = System.Drawing.Color.White;
            this.rtkSearchModeValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rtkSearchModeValue.Font = new System.Drawing.Font( "Arial", 9F );
            this.rtkSearchModeValue.ForeColor = System.Drawing.Color.Black;
            this.rtkSearchModeValue.FormattingEnabled = true;
            this.rtkSearchModeValue.Location = new System.Drawing.Point( 124, 18 );
            this.rtkSearchModeValue.Name = "rtkSearchModeValue";
            this.rtkSearchModeValue.Size = new System.Drawing.Size( 92, 23 );
            this.rtkSearchModeValue.TabIndex = 0;
            this.rtkSearchModeValue.SelectedIndexChanged += new System.EventHandler( this.OnRtkSearchModeChanged );
            // 
            // stxLabel5
            // 
            this.stxLabel5.AutoSize = true;
            this.stxLabel5.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel5.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.stxLabel5.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.stxLabel5.ForeColor = System.Drawing.Color.Black;
            this.stxLabel5.Location = new System.Drawing.Point( 6, 22 );
            this.stxLabel5.Name = "stxLabel5";
            this.stxLabel5.Size = new System.Drawing.Size( 107, 15 );
            this.stxLabel5.TabIndex = 1;
            this.stxLabel5.Text = "RTK search mode";
            this.stxLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ionoGroupBox
            // 
            this.ionoGroupBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.ionoGroupBox.Controls.Add( this.ionoActivityLevelValue );
            this.ionoGroupBox.Controls.Add( this.stxLabel4 );
            this.ionoGroupBox.Location = new System.Drawing.Point( 3, 202 );
            this.ionoGroupBox.Name = "ionoGroupBox";
            this.ionoGroupBox.Size = new System.Drawing.Size( 568, 54 );
            this.ionoGroupBox.TabIndex = 3;
            this.ionoGroupBox.TabStop = false;
            this.ionoGroupBox.Text = "Ionosphere";
            // 
            // ionoActivityLevelValue
            // 
            this.ionoActivityLevelValue.BackColor = System.Drawing.Color.White;
            this.ionoActivityLevelValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ionoActivityLevelValue.Font = new System.Drawing.Font( "Arial", 9F );
            this.ionoActivityLevelValue.ForeColor = System.Drawing.Color.Black;
            this.ionoActivityLevelValue.FormattingEnabled = true;
            this.ionoActivityLevelValue.Location = new System.Drawing.Point( 124, 18 );
            this.ionoActivityLevelValue.Name = "ionoActivityLevelValue";
            this.ionoActivityLevelValue.Size = new System.Drawing.Size( 92, 23 );
            this.ionoActivityLevelValue.TabIndex = 0;
            this.ionoActivityLevelValue.SelectedIndexChanged += new System.EventHandler( this.OnIonoActivityLevelChanged );
            // 
            // stxLabel4
            // 
            this.stxLabel4.AutoSize = true;
            this.stxLabel4.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel4.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.stxLabel4.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.stxLabel4.ForeColor = System.Drawing.Color.Black;
            this.stxLabel4.Location = new System.Drawing.Point( 6, 22 );
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new System.Drawing.Size( 108, 15 );
            this.stxLabel4.TabIndex = 1;
            this.stxLabel4.Text = "Ionosphere activity";
            this.stxLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // integrityGroupBox
            // 
            this.integrityGroupBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.integrityGroupBox.Controls.Add( this.accLimValue );
            this.integrityGroupBox.Controls.Add( this.stxLabel6 );
            this.integrityGroupBox.Controls.Add( this.accLimUnit );
            this.integrityGroupBox.Location = new System.Drawing.Point( 3, 142 );
            this.integrityGroupBox.Name = "integrityGroupBox";
            this.integrityGroupBox.Size = new System.Drawing.Size( 568, 54 );
            this.integrityGroupBox.TabIndex = 2;
            this.integrityGroupBox.TabStop = false;
            this.integrityGroupBox.Text = "Integrity";
            // 
            // accLimValue
            // 
            this.accLimValue.BackColor = System.Drawing.Color.White;
            this.accLimValue.Font = new System.Drawing.Font( "Arial", 9F );
            this.accLimValue.ForeColor = System.Drawing.Color.Black;
            this.accLimValue.Location = new System.Drawing.Point( 124, 19 );
            this.accLimValue.MaxLength = 10;
            this.accLimValue.Name = "accLimValue";
            this.accLimValue.RegexPattern = "^[\\.\\d]$";
            this.accLimValue.Size = new System.Drawing.Size( 92, 21 );
            this.accLimValue.TabIndex = 0;
            this.accLimValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.accLimValue.TextChanged += new System.EventHandler( this.OnAccuracyLimitChanged );
            this.accLimValue.Validating += new System.ComponentModel.CancelEventHandler( this.OnAccuracyLimitValidating );
            // 
            // stxLabel6
            // 
            this.stxLabel6.AutoSize = true;
            this.stxLabel6.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel6.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.stxLabel6.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.stxLabel6.ForeColor = System.Drawing.Color.Black;
            this.stxLabel6.Location = new System.Drawing.Point( 6, 22 );
            this.stxLabel6.Name = "stxLabel6";
            this.stxLabel6.Size = new System.Drawing.Size( 83, 15 );
            this.stxLabel6.TabIndex = 1;
            this.stxLabel6.Text = "Accuracy level";
            this.stxLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // accLimUnit
            // 
            this.accLimUnit.AutoSize = true;
            this.accLimUnit.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.accLimUnit.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.accLimUnit.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.accLimUnit.ForeColor = System.Drawing.Color.Black;
            this.accLimUnit.Location = new System.Drawing.Point( 222, 22 );
            this.accLimUnit.Name = "accLimUnit";
            this.accLimUnit.Size = new System.Drawing.Size( 18, 15 );
            this.accLimUnit.TabIndex = 5;
            this.accLimUnit.Text = "m";
            this.accLimUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stxLabel7
            // 
            this.stxLabel7.AutoSize = true;
            this.stxLabel7.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ) );
            this.stxLabel7.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.DarkBlack;
            this.stxLabel7.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.NormalText;
            this.stxLabel7.ForeColor = System.Drawing.Color.Black;
            this.stxLabel7.Location = new System.Drawing.Point( 3, 4 );
            this.stxLabel7.Name = "stxLabel7";
            this.stxLabel7.Size = new System.Drawing.Size( 159, 15 );
            this.stxLabel7.TabIndex = 5;
            this.stxLabel7.Text = "Vessel position processing:";
            this.stxLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // GnssProcessingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.stxLabel7 );
            this.Controls.Add( this.integrityGroupBox );
            this.Controls.Add( this.ionoGroupBox );
            this.Controls.Add( this.heightAidingGroupBox );
            this.Controls.Add( this.rtkGroupBox );
            this.Controls.Add( this.svMaskingGroupBox );
            this.Name = "GnssProcessingView";
            this.Size = new System.Drawing.Size( 574, 325 );
            this.heightAidingGroupBox.ResumeLayout( false );
            this.heightAidingGroupBox.PerformLayout();
            this.svMaskingGroupBox.ResumeLayout( false );
            this.svMaskingGroupBox.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.elevationMaskValue ) ).EndInit();
            this.rtkGroupBox.ResumeLayout( false );
            this.rtkGroupBox.PerformLayout();
            this.ionoGroupBox.ResumeLayout( false );
            this.ionoGroupBox.PerformLayout();
            this.integrityGroupBox.ResumeLayout( false );
            this.integrityGroupBox.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        private CaldeviaGroupBox heightAidingGroupBox;
        private CaldeviaGroupBox svMaskingGroupBox;
        private CaldeviaGroupBox rtkGroupBox;
        private CaldeviaLabel lblAidedHeight;
        private CaldeviaComboBox aidedModeValue;
        private CaldeviaLabel stxLabel1;
        private CaldeviaLimitedTextBox aidedHeightValue;
        private CaldeviaLabel aidedHeightUnitLabel;
        private CaldeviaLabel elevationMaskUnitLabel;
        private CaldeviaNumericUpDown elevationMaskValue;
        private CaldeviaLabel stxLabel3;
        private CaldeviaComboBox rtkSearchModeValue;
        private CaldeviaLabel stxLabel5;
        private CaldeviaGroupBox ionoGroupBox;
        private CaldeviaComboBox ionoActivityLevelValue;
        private CaldeviaLabel stxLabel4;
        private CaldeviaGroupBox integrityGroupBox;
        private CaldeviaLabel accLimUnit;
        private CaldeviaLimitedTextBox accLimValue;
        private CaldeviaLabel stxLabel6;
        private CaldeviaLabel stxLabel7;
        private CaldeviaLabel lblAidMode;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
