namespace PM3
{
    partial class BaseControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonReAverage = new System.Windows.Forms.Button();
            this.labelBaseConvergedCoords = new System.Windows.Forms.Label();
            this.numericUpDownBaseCoords = new System.Windows.Forms.NumericUpDown();
            this.textBoxLatitude = new System.Windows.Forms.TextBox();
            this.textBoxLongitude = new System.Windows.Forms.TextBox();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.comboBoxAltitude = new System.Windows.Forms.ComboBox();
            this.comboBoxDMS = new System.Windows.Forms.ComboBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelLongitude = new System.Windows.Forms.Label();
            this.labelLatitude = new System.Windows.Forms.Label();
            this.buttonSetNewReference = new System.Windows.Forms.Button();
            this.labelBaseStatus = new System.Windows.Forms.Label();
            this.comboBoxDMS2 = new System.Windows.Forms.ComboBox();
            this.labelMemoryLocation = new System.Windows.Forms.Label();
            this.checkBoxBaseMode = new System.Windows.Forms.CheckBox();
            this.checkBoxSBASNoRTKMode = new System.Windows.Forms.CheckBox();
            this.checkBoxFixedLocationMode = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_1006 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_1007 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_1005 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_1008 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_1012 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_1033 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_1004 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxRTCM3_1104 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_MSM2 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_MSM3 = new System.Windows.Forms.CheckBox();
            this.checkBoxRTCM3_MSM4 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Cornsilk;
            this.panel1.Controls.Add( this.labelTitle );
            this.panel1.Controls.Add( this.buttonClose );
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 240, 20 );
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font( "Tahoma", 8F, System.Drawing.FontStyle.Bold );
            this.labelTitle.Location = new System.Drawing.Point( 4, 3 );
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size( 208, 14 );
            this.labelTitle.Text = "Base - Setup";
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.Cornsilk;
            this.buttonClose.Font = new System.Drawing.Font( "Tahoma", 8F, System.Drawing.FontStyle.Bold );
            this.buttonClose.Location = new System.Drawing.Point( 220, 2 );
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size( 18, 16 );
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "X";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label1.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.label1.Location = new System.Drawing.Point( 7, 236 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 229, 14 );
            this.label1.Text = "Base Mem 1=Ref, 2=Man, 3=Auto";
            // 
            // buttonReAverage
            // 
            this.buttonReAverage.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonReAverage.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.buttonReAverage.Location = new System.Drawing.Point( 148, 90 );
            this.buttonReAverage.Name = "buttonReAverage";
            this.buttonReAverage.Size = new System.Drawing.Size( 88, 19 );
            this.buttonReAverage.TabIndex = 63;
            this.buttonReAverage.Text = "Re-Average";
            // 
            // labelBaseConvergedCoords
            // 
            this.labelBaseConvergedCoords.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelBaseConvergedCoords.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.labelBaseConvergedCoords.Location = new System.Drawing.Point( 6, 178 );
            this.labelBaseConvergedCoords.Name = "labelBaseConvergedCoords";
            this.labelBaseConvergedCoords.Size = new System.Drawing.Size( 229, 32 );
            // 
            // numericUpDownBaseCoords
            // 
            this.numericUpDownBaseCoords.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numericUpDownBaseCoords.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.numericUpDownBaseCoords.Location = new System.Drawing.Point( 7, 90 );
            this.numericUpDownBaseCoords.Maximum = new decimal( new int[] {
            33,
            0,
            0,
            0} );
            this.numericUpDownBaseCoords.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownBaseCoords.Name = "numericUpDownBaseCoords";
            this.numericUpDownBaseCoords.Size = new System.Drawing.Size( 50, 19 );
            this.numericUpDownBaseCoords.TabIndex = 62;
            this.numericUpDownBaseCoords.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownBaseCoords.Visible = false;
            // 
            // textBoxLatitude
            // 
            this.textBoxLatitude.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxLatitude.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.textBoxLatitude.Location = new System.Drawing.Point( 66, 33 );
            this.textBoxLatitude.Multiline = true;
            this.textBoxLatitude.Name = "textBoxLatitude";
            this.textBoxLatitude.Size = new System.Drawing.Size( 115, 17 );
            this.textBoxLatitude.TabIndex = 56;
            this.textBoxLatitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxLongitude
            // 
            this.textBoxLongitude.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxLongitude.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.textBoxLongitude.Location = new System.Drawing.Point( 66, 51 );
            this.textBoxLongitude.Multiline = true;
            this.textBoxLongitude.Name = "textBoxLongitude";
            this.textBoxLongitude.Size = new System.Drawing.Size( 115, 17 );
            this.textBoxLongitude.TabIndex = 57;
            this.textBoxLongitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxHeight.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.textBoxHeight.Location = new System.Drawing.Point( 66, 69 );
            this.textBoxHeight.Multiline = true;
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size( 115, 18 );
            this.textBoxHeight.TabIndex = 58;
            this.textBoxHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxAltitude
            // 
            this.comboBoxAltitude.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxAltitude.BackColor = System.Drawing.Color.White;
            this.comboBoxAltitude.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.comboBoxAltitude.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
            this.comboBoxAltitude.Items.Add( "m" );
            this.comboBoxAltitude.Items.Add( "ft" );
            this.comboBoxAltitude.Location = new System.Drawing.Point( 186, 69 );
            this.comboBoxAltitude.Name = "comboBoxAltitude";
            this.comboBoxAltitude.Size = new System.Drawing.Size( 51, 19 );
            this.comboBoxAltitude.TabIndex = 61;
            // 
            // comboBoxDMS
            // 
            this.comboBoxDMS.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxDMS.BackColor = System.Drawing.Color.White;
            this.comboBoxDMS.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.comboBoxDMS.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
            this.comboBoxDMS.Items.Add( "DMS" );
            this.comboBoxDMS.Items.Add( "DMM" );
            this.comboBoxDMS.Items.Add( "DDD" );
            this.comboBoxDMS.Location = new System.Drawing.Point( 186, 33 );
            this.comboBoxDMS.Name = "comboBoxDMS";
            this.comboBoxDMS.Size = new System.Drawing.Size( 51, 19 );
            this.comboBoxDMS.TabIndex = 60;
            // 
            // labelHeight
            // 
            this.labelHeight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelHeight.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.labelHeight.Location = new System.Drawing.Point( 1, 71 );
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size( 78, 16 );
            this.labelHeight.Text = "Ell. Height:";
            // 
            // labelLongitude
            // 
            this.labelLongitude.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelLongitude.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.labelLongitude.Location = new System.Drawing.Point( 1, 53 );
            this.labelLongitude.Name = "labelLongitude";
            this.labelLongitude.Size = new System.Drawing.Size( 63, 20 );
            this.labelLongitude.Text = "Longitude:";
            // 
            // labelLatitude
            // 
            this.labelLatitude.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelLatitude.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.labelLatitude.Location = new System.Drawing.Point( 1, 35 );
            this.labelLatitude.Name = "labelLatitude";
            this.labelLatitude.Size = new System.Drawing.Size( 63, 17 );
            this.labelLatitude.Text = "Latitude:";
            // 
            // buttonSetNewReference
            // 
            this.buttonSetNewReference.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonSetNewReference.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.buttonSetNewReference.Location = new System.Drawing.Point( 66, 90 );
            this.buttonSetNewReference.Name = "buttonSetNewReference";
            this.buttonSetNewReference.Size = new System.Drawing.Size( 76, 19 );
            this.buttonSetNewReference.TabIndex = 59;
            this.buttonSetNewReference.Text = "Initialize";
            // 
            // labelBaseStatus
            // 
            this.labelBaseStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelBaseStatus.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.labelBaseStatus.Location = new System.Drawing.Point( 6, 216 );
            this.labelBaseStatus.Name = "labelBaseStatus";
            this.labelBaseStatus.Size = new System.Drawing.Size( 229, 20 );
            // 
            // comboBoxDMS2
            // 
            this.comboBoxDMS2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxDMS2.BackColor = System.Drawing.Color.White;
            this.comboBoxDMS2.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.comboBoxDMS2.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
            this.comboBoxDMS2.Items.Add( "DMS" );
            this.comboBoxDMS2.Items.Add( "DMM" );
            this.comboBoxDMS2.Items.Add( "DDD" );
            this.comboBoxDMS2.Location = new System.Drawing.Point( 186, 51 );
            this.comboBoxDMS2.Name = "comboBoxDMS2";
            this.comboBoxDMS2.Size = new System.Drawing.Size( 51, 19 );
            this.comboBoxDMS2.TabIndex = 70;
            // 
            // labelMemoryLocation
            // 
            this.labelMemoryLocation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelMemoryLocation.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.labelMemoryLocation.Location = new System.Drawing.Point( 1, 20 );
            this.labelMemoryLocation.Name = "labelMemoryLocation";
            this.labelMemoryLocation.Size = new System.Drawing.Size( 234, 16 );
            this.labelMemoryLocation.Text = "Memory Location - [Reference]";
            // 
            // checkBoxBaseMode
            // 
            this.checkBoxBaseMode.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxBaseMode.Location = new System.Drawing.Point( 0, 150 );
            this.checkBoxBaseMode.Name = "checkBoxBaseMode";
            this.checkBoxBaseMode.Size = new System.Drawing.Size( 75, 20 );
            this.checkBoxBaseMode.TabIndex = 79;
            this.checkBoxBaseMode.Text = "Base Mode";
            // 
            // checkBoxSBASNoRTKMode
            // 
            this.checkBoxSBASNoRTKMode.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxSBASNoRTKMode.Location = new System.Drawing.Point( 0, 115 );
            this.checkBoxSBASNoRTKMode.Name = "checkBoxSBASNoRTKMode";
            this.checkBoxSBASNoRTKMode.Size = new System.Drawing.Size( 100, 20 );
            this.checkBoxSBASNoRTKMode.TabIndex = 80;
            this.checkBoxSBASNoRTKMode.Text = "SBAS No RTK";
            // 
            // checkBoxFixedLocationMode
            // 
            this.checkBoxFixedLocationMode.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxFixedLocationMode.Location = new System.Drawing.Point( 0, 132 );
            this.checkBoxFixedLocationMode.Name = "checkBoxFixedLocationMode";
            this.checkBoxFixedLocationMode.Size = new System.Drawing.Size( 100, 20 );
            this.checkBoxFixedLocationMode.TabIndex = 81;
            this.checkBoxFixedLocationMode.Text = "Fixed Location";
            // 
            // checkBoxRTCM3_1006
            // 
            this.checkBoxRTCM3_1006.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1006.Location = new System.Drawing.Point( 92, 154 );
            this.checkBoxRTCM3_1006.Name = "checkBoxRTCM3_1006";
            this.checkBoxRTCM3_1006.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1006.TabIndex = 82;
            this.checkBoxRTCM3_1006.Text = "1006";
            // 
            // checkBoxRTCM3_1007
            // 
            this.checkBoxRTCM3_1007.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1007.Location = new System.Drawing.Point( 138, 120 );
            this.checkBoxRTCM3_1007.Name = "checkBoxRTCM3_1007";
            this.checkBoxRTCM3_1007.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1007.TabIndex = 83;
            this.checkBoxRTCM3_1007.Text = "1007";
            // 
            // checkBoxRTCM3_1005
            // 
            this.checkBoxRTCM3_1005.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1005.Location = new System.Drawing.Point( 92, 137 );
            this.checkBoxRTCM3_1005.Name = "checkBoxRTCM3_1005";
            this.checkBoxRTCM3_1005.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1005.TabIndex = 84;
            this.checkBoxRTCM3_1005.Text = "1005";
            // 
            // checkBoxRTCM3_1008
            // 
            this.checkBoxRTCM3_1008.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1008.Location = new System.Drawing.Point( 138, 137 );
            this.checkBoxRTCM3_1008.Name = "checkBoxRTCM3_1008";
            this.checkBoxRTCM3_1008.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1008.TabIndex = 85;
            this.checkBoxRTCM3_1008.Text = "1008";
            // 
            // checkBoxRTCM3_1012
            // 
            this.checkBoxRTCM3_1012.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1012.Location = new System.Drawing.Point( 138, 154 );
            this.checkBoxRTCM3_1012.Name = "checkBoxRTCM3_1012";
            this.checkBoxRTCM3_1012.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1012.TabIndex = 86;
            this.checkBoxRTCM3_1012.Text = "1012";
            // 
            // checkBoxRTCM3_1033
            // 
            this.checkBoxRTCM3_1033.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1033.Location = new System.Drawing.Point( 186, 121 );
            this.checkBoxRTCM3_1033.Name = "checkBoxRTCM3_1033";
            this.checkBoxRTCM3_1033.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1033.TabIndex = 87;
            this.checkBoxRTCM3_1033.Text = "1033";
            // 
            // checkBoxRTCM3_1004
            // 
            this.checkBoxRTCM3_1004.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1004.Location = new System.Drawing.Point( 92, 120 );
            this.checkBoxRTCM3_1004.Name = "checkBoxRTCM3_1004";
            this.checkBoxRTCM3_1004.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1004.TabIndex = 88;
            this.checkBoxRTCM3_1004.Text = "1004";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.Font = new System.Drawing.Font( "Verdana", 7F, System.Drawing.FontStyle.Regular );
            this.label2.Location = new System.Drawing.Point( 161, 108 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 63, 10 );
            this.label2.Text = "RTCM3 TX";
            // 
            // checkBoxRTCM3_1104
            // 
            this.checkBoxRTCM3_1104.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_1104.Location = new System.Drawing.Point( 186, 137 );
            this.checkBoxRTCM3_1104.Name = "checkBoxRTCM3_1104";
            this.checkBoxRTCM3_1104.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_1104.TabIndex = 98;
            this.checkBoxRTCM3_1104.Text = "1104";
            // 
            // checkBoxRTCM3_MSM2
            // 
            this.checkBoxRTCM3_MSM2.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_MSM2.Location = new System.Drawing.Point( 186, 154 );
            this.checkBoxRTCM3_MSM2.Name = "checkBoxRTCM3_MSM2";
            this.checkBoxRTCM3_MSM2.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_MSM2.TabIndex = 99;
            this.checkBoxRTCM3_MSM2.Text = "MSM2";
            // 
            // checkBoxRTCM3_MSM3
            // 
            this.checkBoxRTCM3_MSM3.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_MSM3.Location = new System.Drawing.Point( 186, 171 );
            this.checkBoxRTCM3_MSM3.Name = "checkBoxRTCM3_MSM3";
            this.checkBoxRTCM3_MSM3.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_MSM3.TabIndex = 100;
            this.checkBoxRTCM3_MSM3.Text = "MSM3";
            // 
            // checkBoxRTCM3_MSM4
            // 
            this.checkBoxRTCM3_MSM4.Font = new System.Drawing.Font( "Tahoma", 7F, System.Drawing.FontStyle.Regular );
            this.checkBoxRTCM3_MSM4.Location = new System.Drawing.Point( 186, 188 );
            this.checkBoxRTCM3_MSM4.Name = "checkBoxRTCM3_MSM4";
            this.checkBoxRTCM3_MSM4.Size = new System.Drawing.Size( 56, 15 );
            this.checkBoxRTCM3_MSM4.TabIndex = 101;
            this.checkBoxRTCM3_MSM4.Text = "MSM4";
            // 
            // BaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add( this.checkBoxRTCM3_MSM4 );
            this.Controls.Add( this.checkBoxRTCM3_MSM3 );
            this.Controls.Add( this.checkBoxRTCM3_MSM2 );
            this.Controls.Add( this.checkBoxRTCM3_1104 );
            this.Controls.Add( this.checkBoxRTCM3_1033 );
            this.Controls.Add( this.checkBoxRTCM3_1007 );
            this.Controls.Add( this.checkBoxRTCM3_1004 );
            this.Controls.Add( this.checkBoxRTCM3_1012 );
            this.Controls.Add( this.checkBoxRTCM3_1008 );
            this.Controls.Add( this.checkBoxRTCM3_1005 );
            this.Controls.Add( this.checkBoxRTCM3_1006 );
            this.Controls.Add( this.checkBoxFixedLocationMode );
            this.Controls.Add( this.checkBoxSBASNoRTKMode );
            this.Controls.Add( this.checkBoxBaseMode );
            this.Controls.Add( this.buttonReAverage );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.comboBoxDMS2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.labelBaseConvergedCoords );
            this.Controls.Add( this.numericUpDownBaseCoords );
            this.Controls.Add( this.textBoxLatitude );
            this.Controls.Add( this.textBoxLongitude );
            this.Controls.Add( this.textBoxHeight );
            this.Controls.Add( this.comboBoxAltitude );
            this.Controls.Add( this.comboBoxDMS );
            this.Controls.Add( this.labelHeight );
            this.Controls.Add( this.labelLongitude );
            this.Controls.Add( this.labelLatitude );
            this.Controls.Add( this.buttonSetNewReference );
            this.Controls.Add( this.labelBaseStatus );
            this.Controls.Add( this.panel1 );
            this.Controls.Add( this.labelMemoryLocation );
            this.Name = "BaseControl";
            this.Size = new System.Drawing.Size( 240, 250 );
            this.panel1.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Label labelTitle;
        protected System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelHeight;
        private System.Windows.Forms.Label labelLongitude;
        private System.Windows.Forms.Label labelLatitude;
        protected System.Windows.Forms.Button buttonReAverage;
        protected System.Windows.Forms.Label labelBaseConvergedCoords;
        protected System.Windows.Forms.NumericUpDown numericUpDownBaseCoords;
        protected System.Windows.Forms.TextBox textBoxLatitude;
        protected System.Windows.Forms.TextBox textBoxLongitude;
        protected System.Windows.Forms.TextBox textBoxHeight;
        protected System.Windows.Forms.ComboBox comboBoxAltitude;
        protected System.Windows.Forms.ComboBox comboBoxDMS;
        protected System.Windows.Forms.Button buttonSetNewReference;
        protected System.Windows.Forms.Label labelBaseStatus;
        protected System.Windows.Forms.ComboBox comboBoxDMS2;
        protected System.Windows.Forms.Label labelMemoryLocation;
        protected System.Windows.Forms.CheckBox checkBoxBaseMode;
        protected System.Windows.Forms.CheckBox checkBoxSBASNoRTKMode;
        protected System.Windows.Forms.CheckBox checkBoxFixedLocationMode;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1006;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1007;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1005;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1008;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1012;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1033;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1004;
        private System.Windows.Forms.Label label2;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_1104;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_MSM2;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_MSM3;
        protected System.Windows.Forms.CheckBox checkBoxRTCM3_MSM4;
    }
}
