/*
 * A WinForms user control that lays out a heading display and fills in no values itself. A 300x300
 * custom panel sits beside two 182x120 panels for ROT and speed. Text boxes show heading, COG,
 * yaw, ROT, pitch, roll, heave and speed, with combo boxes to pick units. A bottom strip holds
 * four LED picture boxes with captions. Most of these fields are protected, so derived classes can
 * write values and swap LED images.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using canlibCLSNET;
using System.Management;

namespace TalteDor
{
    public class HeadingControl : UserControl
    {
        #region Heading Control

        // Layout Panels and Titles
        protected System.Windows.Forms.Panel panelContent;
        /// <summary>
        /// Inner container at (97,42) that holds every readout, dashboard panel and unit combo box.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Cornsilk title bar anchored left, top and right, so it stretches with the control's
        /// width.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;

        // Variables for Message Parsing
        protected System.Windows.Forms.TextBox textBoxHeave;
        protected System.Windows.Forms.TextBox textBoxRoll;
        protected System.Windows.Forms.TextBox textBoxPitch;
        protected System.Windows.Forms.TextBox textBoxSpeed;
        protected System.Windows.Forms.TextBox textBoxYAW;
        protected System.Windows.Forms.TextBox textBoxROT;
        protected System.Windows.Forms.TextBox textBoxCOG;
        protected System.Windows.Forms.TextBox textBoxHeading;

        // Speed Labels and Combobox
        protected System.Windows.Forms.Label labelSpeedTitle;        
        protected CustomControls.CustomPanel panelVectorDashboardSpeed;        
        private System.Windows.Forms.Label labelSpeed;
        /// <summary>
        /// Offers m/s, km/h, mph and knots; nothing is selected at construction, so SelectedIndex
        /// starts at -1.
        /// </summary>
        protected System.Windows.Forms.ComboBox comboBoxSpeedType;

        // ROT Labels and Combobox        
        protected CustomControls.CustomPanel panelVectorDashboardROT;
        /// <summary>
        /// Offers °/s and °/min, while labelROTTitle is fixed to the text "ROT (°/min)".
        /// </summary>
        protected System.Windows.Forms.ComboBox comboBoxROTUnits;
        protected System.Windows.Forms.Label labelROTTitle;

        // Other Res/Output Lables
        private System.Windows.Forms.Label labelHeave;
        private System.Windows.Forms.Label labelRoll;
        private System.Windows.Forms.Label labelPitch;
        protected System.Windows.Forms.Label labelROT;
        private System.Windows.Forms.Label labelCOG;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.Label labelYAW;

        #endregion

        #region Bottom Status Controls
        // Bottom Controls;
        protected System.Windows.Forms.Panel panelBottomControls;
        /// <summary>
        /// Each LED loads its image from the control's resource file and stretches it into 16x16
        /// pixels.
        /// </summary>
        protected System.Windows.Forms.PictureBox pictureBoxCommsLED;
        protected System.Windows.Forms.PictureBox pictureBoxGPSLED;
        protected System.Windows.Forms.PictureBox pictureBoxDiffLED;
        private System.Windows.Forms.Label labelCommunicationsStatus;
        private System.Windows.Forms.Label labelGPSStatus;
        private System.Windows.Forms.Label labelDifferentialStatus;
        protected System.Windows.Forms.PictureBox pictureBoxHeadingLED;
        protected System.Windows.Forms.Label labelHeadingStatus;
        #endregion

        #region Dashboard Controls
        // Dashboard Variables
        protected CustomControls.CustomPanel panelVectorDashboard;
        #endregion



        /// <summary>
        /// InitializeComponent never assigns this, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public HeadingControl()
        {
            // Every control field is null until this call creates and places it.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Because components stays null, this branch is skipped; base.Dispose still disposes
            // the child controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeadingControl));
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelBottomControls = new System.Windows.Forms.Panel();
            this.pictureBoxCommsLED = new System.Windows.Forms.PictureBox();
            this.pictureBoxGPSLED = new System.Windows.Forms.PictureBox();
            this.pictureBoxDiffLED = new System.Windows.Forms.PictureBox();
            this.labelCommunicationsStatus = new System.Windows.Forms.Label();
            this.labelGPSStatus = new System.Windows.Forms.Label();
            this.labelDifferentialStatus = new System.Windows.Forms.Label();
            this.pictureBoxHeadingLED = new System.Windows.Forms.PictureBox();
            this.labelHeadingStatus = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.comboBoxROTUnits = new System.Windows.Forms.ComboBox();
            this.textBoxHeave = new System.Windows.Forms.TextBox();
            this.textBoxRoll = new System.Windows.Forms.TextBox();
            this.textBoxPitch = new System.Windows.Forms.TextBox();
            this.textBoxSpeed = new System.Windows.Forms.TextBox();
            this.textBoxYAW = new System.Windows.Forms.TextBox();
            this.textBoxROT = new System.Windows.Forms.TextBox();
            this.textBoxCOG = new System.Windows.Forms.TextBox();
            this.textBoxHeading = new System.Windows.Forms.TextBox();
            this.labelSpeedTitle = new System.Windows.Forms.Label();
            this.labelROTTitle = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelYAW = new System.Windows.Forms.Label();
            this.panelVectorDashboardSpeed = new CustomControls.CustomPanel();
            this.panelVectorDashboardROT = new CustomControls.CustomPanel();
            this.panelVectorDashboard = new CustomControls.CustomPanel();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.comboBoxSpeedType = new System.Windows.Forms.ComboBox();
            this.labelHeave = new System.Windows.Forms.Label();
            this.labelRoll = new System.Windows.Forms.Label();
            this.labelPitch = new System.Windows.Forms.Label();
            this.labelROT = new System.Windows.Forms.Label();
            this.labelCOG = new System.Windows.Forms.Label();
            this.labelHeading = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.panelBottomControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCommsLED)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGPSLED)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDiffLED)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeadingLED)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelContent.BackColor = System.Drawing.SystemColors.Control;
            this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelContent.Controls.Add(this.panelBottomControls);
            this.panelContent.Controls.Add(this.panel2);
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(775, 540);
            this.panelContent.TabIndex = 0;
            // 
            // panelBottomControls
            // 
            this.panelBottomControls.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelBottomControls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottomControls.Controls.Add(this.pictureBoxCommsLED);
            this.panelBottomControls.Controls.Add(this.pictureBoxGPSLED);
            this.panelBottomControls.Controls.Add(this.pictureBoxDiffLED);
            this.panelBottomControls.Controls.Add(this.labelCommunicationsStatus);
            this.panelBottomControls.Controls.Add(this.labelGPSStatus);
            this.panelBottomControls.Controls.Add(this.labelDifferentialStatus);
            this.panelBottomControls.Controls.Add(this.pictureBoxHeadingLED);
            this.panelBottomControls.Controls.Add(this.labelHeadingStatus);
            this.panelBottomControls.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelBottomControls.Location = new System.Drawing.Point(165, 501);
            this.panelBottomControls.Name = "panelBottomControls";
            this.panelBottomControls.Size = new System.Drawing.Size(423, 30);
            this.panelBottomControls.TabIndex = 111;
            // 
            // pictureBoxCommsLED
            // 
            this.pictureBoxCommsLED.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCommsLED.Image")));
            this.pictureBoxCommsLED.Location = new System.Drawing.Point(9, 7);
            this.pictureBoxCommsLED.Name = "pictureBoxCommsLED";
            this.pictureBoxCommsLED.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxCommsLED.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCommsLED.TabIndex = 0;
            this.pictureBoxCommsLED.TabStop = false;
            // 
            // pictureBoxGPSLED
            // 
            this.pictureBoxGPSLED.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxGPSLED.Image")));
            this.pictureBoxGPSLED.Location = new System.Drawing.Point(152, 7);
            this.pictureBoxGPSLED.Name = "pictureBoxGPSLED";
            this.pictureBoxGPSLED.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxGPSLED.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxGPSLED.TabIndex = 1;
            this.pictureBoxGPSLED.TabStop = false;
            // 
            // pictureBoxDiffLED
            // 
            this.pictureBoxDiffLED.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDiffLED.Image")));
            this.pictureBoxDiffLED.Location = new System.Drawing.Point(222, 7);
            this.pictureBoxDiffLED.Name = "pictureBoxDiffLED";
            this.pictureBoxDiffLED.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxDiffLED.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxDiffLED.TabIndex = 2;
            this.pictureBoxDiffLED.TabStop = false;
            // 
            // labelCommunicationsStatus
            // 
            this.labelCommunicationsStatus.AutoSize = true;
            this.labelCommunicationsStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelCommunicationsStatus.Location = new System.Drawing.Point(26, 7);
            this.labelCommunicationsStatus.Name = "labelCommunicationsStatus";
            this.labelCommunicationsStatus.Size = new System.Drawing.Size(110, 14);
            this.labelCommunicationsStatus.TabIndex = 3;
            this.labelCommunicationsStatus.Text = "Communications";
            // 
            // labelGPSStatus
            // 
            this.labelGPSStatus.AutoSize = true;
            this.labelGPSStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelGPSStatus.Location = new System.Drawing.Point(167, 7);
            this.labelGPSStatus.Name = "labelGPSStatus";
            this.labelGPSStatus.Size = new System.Drawing.Size(32, 14);
            this.labelGPSStatus.TabIndex = 4;
            this.labelGPSStatus.Text = "GPS";
            // 
            // labelDifferentialStatus
            // 
            this.labelDifferentialStatus.AutoSize = true;
            this.labelDifferentialStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelDifferentialStatus.Location = new System.Drawing.Point(238, 7);
            this.labelDifferentialStatus.Name = "labelDifferentialStatus";
            this.labelDifferentialStatus.Size = new System.Drawing.Size(75, 14);
            this.labelDifferentialStatus.TabIndex = 5;
            this.labelDifferentialStatus.Text = "Differential";
            // 
            // pictureBoxHeadingLED
            // 
            this.pictureBoxHeadingLED.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHeadingLED.Image")));
            this.pictureBoxHeadingLED.Location = new System.Drawing.Point(336, 7);
            this.pictureBoxHeadingLED.Name = "pictureBoxHeadingLED";
            this.pictureBoxHeadingLED.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxHeadingLED.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxHeadingLED.TabIndex = 7;
            this.pictureBoxHeadingLED.TabStop = false;
            // 
            // labelHeadingStatus
            // 
            this.labelHeadingStatus.AutoSize = true;
            this.labelHeadingStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelHeadingStatus.Location = new System.Drawing.Point(352, 7);
            this.labelHeadingStatus.Name = "labelHeadingStatus";
            this.labelHeadingStatus.Size = new System.Drawing.Size(59, 14);
            this.labelHeadingStatus.TabIndex = 9;
            this.labelHeadingStatus.Text = "Heading";
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel2.Controls.Add(this.comboBoxROTUnits);
            this.panel2.Controls.Add(this.textBoxHeave);
            this.panel2.Controls.Add(this.textBoxRoll);
            this.panel2.Controls.Add(this.textBoxPitch);
            this.panel2.Controls.Add(this.textBoxSpeed);
            this.panel2.Controls.Add(this.textBoxYAW);
            this.panel2.Controls.Add(this.textBoxROT);
            this.panel2.Controls.Add(this.textBoxCOG);
            this.panel2.Controls.Add(this.textBoxHeading);
            this.panel2.Controls.Add(this.labelSpeedTitle);
            this.panel2.Controls.Add(this.labelROTTitle);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.labelYAW);
            this.panel2.Controls.Add(this.panelVectorDashboardSpeed);
            this.panel2.Controls.Add(this.panelVectorDashboardROT);
            this.panel2.Controls.Add(this.panelVectorDashboard);
            this.panel2.Controls.Add(this.labelSpeed);
            this.panel2.Controls.Add(this.comboBoxSpeedType);
            this.panel2.Controls.Add(this.labelHeave);
            this.panel2.Controls.Add(this.labelRoll);
            this.panel2.Controls.Add(this.labelPitch);
            this.panel2.Controls.Add(this.labelROT);
            this.panel2.Controls.Add(this.labelCOG);
            this.panel2.Controls.Add(this.labelHeading);
            this.panel2.Location = new System.Drawing.Point(97, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(563, 443);
            this.panel2.TabIndex = 110;
            // 
            // comboBoxROTUnits
            // 
            this.comboBoxROTUnits.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxROTUnits.Font = new System.Drawing.Font("Verdana", 7.25F);
            this.comboBoxROTUnits.Items.AddRange(new object[] {
            "°/s",
            "°/min"});
            this.comboBoxROTUnits.Location = new System.Drawing.Point(214, 409);
            this.comboBoxROTUnits.Name = "comboBoxROTUnits";
            this.comboBoxROTUnits.Size = new System.Drawing.Size(57, 20);
            this.comboBoxROTUnits.TabIndex = 108;
            // 
            // textBoxHeave
            // 
            this.textBoxHeave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxHeave.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxHeave.Location = new System.Drawing.Point(388, 390);
            this.textBoxHeave.Multiline = true;
            this.textBoxHeave.Name = "textBoxHeave";
            this.textBoxHeave.Size = new System.Drawing.Size(75, 19);
            this.textBoxHeave.TabIndex = 80;
            this.textBoxHeave.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxRoll
            // 
            this.textBoxRoll.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxRoll.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxRoll.Location = new System.Drawing.Point(388, 371);
            this.textBoxRoll.Multiline = true;
            this.textBoxRoll.Name = "textBoxRoll";
            this.textBoxRoll.Size = new System.Drawing.Size(75, 19);
            this.textBoxRoll.TabIndex = 78;
            this.textBoxRoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPitch
            // 
            this.textBoxPitch.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPitch.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxPitch.Location = new System.Drawing.Point(388, 353);
            this.textBoxPitch.Multiline = true;
            this.textBoxPitch.Name = "textBoxPitch";
            this.textBoxPitch.Size = new System.Drawing.Size(75, 19);
            this.textBoxPitch.TabIndex = 77;
            this.textBoxPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxSpeed
            // 
            this.textBoxSpeed.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxSpeed.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxSpeed.Location = new System.Drawing.Point(388, 409);
            this.textBoxSpeed.Multiline = true;
            this.textBoxSpeed.Name = "textBoxSpeed";
            this.textBoxSpeed.Size = new System.Drawing.Size(75, 19);
            this.textBoxSpeed.TabIndex = 76;
            this.textBoxSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxYAW
            // 
            this.textBoxYAW.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxYAW.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxYAW.Location = new System.Drawing.Point(133, 391);
            this.textBoxYAW.Multiline = true;
            this.textBoxYAW.Name = "textBoxYAW";
            this.textBoxYAW.Size = new System.Drawing.Size(75, 19);
            this.textBoxYAW.TabIndex = 90;
            this.textBoxYAW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxROT
            // 
            this.textBoxROT.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxROT.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxROT.Location = new System.Drawing.Point(133, 410);
            this.textBoxROT.Multiline = true;
            this.textBoxROT.Name = "textBoxROT";
            this.textBoxROT.Size = new System.Drawing.Size(75, 19);
            this.textBoxROT.TabIndex = 75;
            this.textBoxROT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxCOG
            // 
            this.textBoxCOG.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxCOG.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxCOG.Location = new System.Drawing.Point(133, 372);
            this.textBoxCOG.Multiline = true;
            this.textBoxCOG.Name = "textBoxCOG";
            this.textBoxCOG.Size = new System.Drawing.Size(75, 19);
            this.textBoxCOG.TabIndex = 74;
            this.textBoxCOG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxHeading
            // 
            this.textBoxHeading.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxHeading.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxHeading.Location = new System.Drawing.Point(133, 354);
            this.textBoxHeading.Multiline = true;
            this.textBoxHeading.Name = "textBoxHeading";
            this.textBoxHeading.Size = new System.Drawing.Size(75, 19);
            this.textBoxHeading.TabIndex = 73;
            this.textBoxHeading.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSpeedTitle
            // 
            this.labelSpeedTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSpeedTitle.Location = new System.Drawing.Point(354, 189);
            this.labelSpeedTitle.Name = "labelSpeedTitle";
            this.labelSpeedTitle.Size = new System.Drawing.Size(146, 18);
            this.labelSpeedTitle.TabIndex = 107;
            this.labelSpeedTitle.Text = "Speed (m/s)";
            this.labelSpeedTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelROTTitle
            // 
            this.labelROTTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelROTTitle.Location = new System.Drawing.Point(351, 9);
            this.labelROTTitle.Name = "labelROTTitle";
            this.labelROTTitle.Size = new System.Drawing.Size(149, 18);
            this.labelROTTitle.TabIndex = 106;
            this.labelROTTitle.Text = "ROT (°/min)";
            this.labelROTTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(30, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(300, 18);
            this.label8.TabIndex = 105;
            this.label8.Text = "Heading / COG (°)";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelYAW
            // 
            this.labelYAW.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelYAW.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelYAW.Location = new System.Drawing.Point(40, 393);
            this.labelYAW.Name = "labelYAW";
            this.labelYAW.Size = new System.Drawing.Size(86, 20);
            this.labelYAW.TabIndex = 91;
            this.labelYAW.Text = "Yaw (°)";
            // 
            // panelVectorDashboardSpeed
            // 
            this.panelVectorDashboardSpeed.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelVectorDashboardSpeed.Location = new System.Drawing.Point(351, 212);
            this.panelVectorDashboardSpeed.Name = "panelVectorDashboardSpeed";
            this.panelVectorDashboardSpeed.Size = new System.Drawing.Size(182, 120);
            this.panelVectorDashboardSpeed.TabIndex = 87;
            // 
            // panelVectorDashboardROT
            // 
            this.panelVectorDashboardROT.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelVectorDashboardROT.Location = new System.Drawing.Point(351, 32);
            this.panelVectorDashboardROT.Name = "panelVectorDashboardROT";
            this.panelVectorDashboardROT.Size = new System.Drawing.Size(182, 120);
            this.panelVectorDashboardROT.TabIndex = 88;
            // 
            // panelVectorDashboard
            // 
            this.panelVectorDashboard.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelVectorDashboard.Location = new System.Drawing.Point(30, 32);
            this.panelVectorDashboard.Name = "panelVectorDashboard";
            this.panelVectorDashboard.Size = new System.Drawing.Size(300, 300);
            this.panelVectorDashboard.TabIndex = 89;
            // 
            // labelSpeed
            // 
            this.labelSpeed.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSpeed.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSpeed.Location = new System.Drawing.Point(303, 413);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(84, 20);
            this.labelSpeed.TabIndex = 72;
            this.labelSpeed.Text = "Speed";
            // 
            // comboBoxSpeedType
            // 
            this.comboBoxSpeedType.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxSpeedType.Font = new System.Drawing.Font("Verdana", 7.25F);
            this.comboBoxSpeedType.Items.AddRange(new object[] {
            "m/s",
            "km/h",
            "mph",
            "knots"});
            this.comboBoxSpeedType.Location = new System.Drawing.Point(469, 409);
            this.comboBoxSpeedType.Name = "comboBoxSpeedType";
            this.comboBoxSpeedType.Size = new System.Drawing.Size(57, 20);
            this.comboBoxSpeedType.TabIndex = 79;
            // 
            // labelHeave
            // 
            this.labelHeave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelHeave.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelHeave.Location = new System.Drawing.Point(303, 392);
            this.labelHeave.Name = "labelHeave";
            this.labelHeave.Size = new System.Drawing.Size(84, 19);
            this.labelHeave.TabIndex = 81;
            this.labelHeave.Text = "Heave (m)";
            // 
            // labelRoll
            // 
            this.labelRoll.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelRoll.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelRoll.Location = new System.Drawing.Point(303, 372);
            this.labelRoll.Name = "labelRoll";
            this.labelRoll.Size = new System.Drawing.Size(82, 20);
            this.labelRoll.TabIndex = 82;
            this.labelRoll.Text = "Roll (°)";
            // 
            // labelPitch
            // 
            this.labelPitch.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPitch.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelPitch.Location = new System.Drawing.Point(303, 353);
            this.labelPitch.Name = "labelPitch";
            this.labelPitch.Size = new System.Drawing.Size(82, 20);
            this.labelPitch.TabIndex = 83;
            this.labelPitch.Text = "Pitch (°)";
            // 
            // labelROT
            // 
            this.labelROT.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelROT.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelROT.Location = new System.Drawing.Point(40, 412);
            this.labelROT.Name = "labelROT";
            this.labelROT.Size = new System.Drawing.Size(90, 20);
            this.labelROT.TabIndex = 84;
            this.labelROT.Text = "ROT";
            // 
            // labelCOG
            // 
            this.labelCOG.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelCOG.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.labelCOG.ForeColor = System.Drawing.Color.Orange;
            this.labelCOG.Location = new System.Drawing.Point(40, 374);
            this.labelCOG.Name = "labelCOG";
            this.labelCOG.Size = new System.Drawing.Size(86, 20);
            this.labelCOG.TabIndex = 85;
            this.labelCOG.Text = "COG (°)";
            // 
            // labelHeading
            // 
            this.labelHeading.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelHeading.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.labelHeading.ForeColor = System.Drawing.Color.Blue;
            this.labelHeading.Location = new System.Drawing.Point(40, 356);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(105, 20);
            this.labelHeading.TabIndex = 86;
            this.labelHeading.Text = "Heading (°)";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Cornsilk;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(775, 30);
            this.panel1.TabIndex = 109;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 24);
            this.label3.TabIndex = 92;
            this.label3.Text = "Heading Info";
            // 
            // HeadingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.panelContent);
            this.DoubleBuffered = true;
            this.Name = "HeadingControl";
            this.Size = new System.Drawing.Size(775, 540);
            this.panelContent.ResumeLayout(false);
            this.panelBottomControls.ResumeLayout(false);
            this.panelBottomControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCommsLED)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGPSLED)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDiffLED)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeadingLED)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
