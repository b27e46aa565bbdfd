/*
 * Builds a fixed 775 by 540 launch screen: one panel with a stretched background holds two header
 * images and a grid of image buttons, each given normal, hover and activated images. No click
 * handlers are attached here, and the buttons are protected so a derived control can wire them.
 * The diagnostics button starts hidden.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// This class implements the launch pad control used to navigation to the other to the other UserControl\controls.
    /// </summary>
    public class LaunchPadControl : UserControl
    {
        /// <summary>
        /// Stays null here because InitializeComponent never creates it, which is why Dispose
        /// checks for null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected CustomControls.CustomButton buttonReceiverInfo;
        private System.Windows.Forms.PictureBox pictureBox2;
        protected CustomControls.CustomButton buttonDiagnosticsConfig;
        protected CustomControls.CustomButton buttonTerminalConfig;
        protected CustomControls.CustomButton buttonMessagesConfig;
        protected CustomControls.CustomButton buttonDGPSConfig;
        protected CustomControls.CustomButton buttonReceiverConfig;
        protected CustomControls.CustomButton buttonPositioningConfig;
        protected CustomControls.CustomButton buttonHeadingConfig;
        protected CustomControls.CustomButton buttonPositionInfo;
        protected CustomControls.CustomButton buttonHeadingInfo;
        protected CustomControls.CustomButton buttonSatelliteInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        protected CustomControls.CustomButton buttonAbout;
        private System.Windows.Forms.Panel panelContent;
        protected CustomControls.CustomButton buttonLBandInfo;
        protected CustomControls.CustomButton buttonBeaconInfo;
        protected CustomControls.CustomButton buttonSBASInfo;

        public LaunchPadControl()
        {
            // Creates every button and picture, so it must run before any of them is used.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonReceiverInfo = new CustomControls.CustomButton();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.buttonDiagnosticsConfig = new CustomControls.CustomButton();
            this.buttonTerminalConfig = new CustomControls.CustomButton();
            this.buttonMessagesConfig = new CustomControls.CustomButton();
            this.buttonDGPSConfig = new CustomControls.CustomButton();
            this.buttonReceiverConfig = new CustomControls.CustomButton();
            this.buttonPositioningConfig = new CustomControls.CustomButton();
            this.buttonHeadingConfig = new CustomControls.CustomButton();
            this.buttonPositionInfo = new CustomControls.CustomButton();
            this.buttonHeadingInfo = new CustomControls.CustomButton();
            this.buttonSatelliteInfo = new CustomControls.CustomButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonAbout = new CustomControls.CustomButton();
            this.panelContent = new System.Windows.Forms.Panel();
            this.buttonLBandInfo = new CustomControls.CustomButton();
            this.buttonBeaconInfo = new CustomControls.CustomButton();
            this.buttonSBASInfo = new CustomControls.CustomButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReceiverInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDiagnosticsConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonTerminalConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMessagesConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDGPSConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReceiverConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPositioningConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHeadingConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPositionInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHeadingInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSatelliteInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAbout)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLBandInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBeaconInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSBASInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonReceiverInfo
            // 
            this.buttonReceiverInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonReceiverInfo.BackColor = System.Drawing.Color.Transparent;
            this.buttonReceiverInfo.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewReceiver;
            this.buttonReceiverInfo.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewReceiver;
            this.buttonReceiverInfo.ImageDisabled = null;
            this.buttonReceiverInfo.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewReceiver;
            this.buttonReceiverInfo.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewReceiver;
            this.buttonReceiverInfo.Location = new System.Drawing.Point(70, 56);
            this.buttonReceiverInfo.Name = "buttonReceiverInfo";
            this.buttonReceiverInfo.Size = new System.Drawing.Size(110, 110);
            this.buttonReceiverInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonReceiverInfo.TabIndex = 79;
            this.buttonReceiverInfo.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = TalteDorResources.TalteDor_Computer_NormalState_View;
            this.pictureBox2.Location = new System.Drawing.Point(60, -1);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(144, 72);
            this.pictureBox2.TabIndex = 91;
            this.pictureBox2.TabStop = false;
            // 
            // buttonDiagnosticsConfig
            // 
            this.buttonDiagnosticsConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonDiagnosticsConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonDiagnosticsConfig.Image = TalteDorResources.TalteDor_Computer_NormalState_ConfigureDiagnostics;
            this.buttonDiagnosticsConfig.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ConfigureDiagnostics;
            this.buttonDiagnosticsConfig.ImageDisabled = null;
            this.buttonDiagnosticsConfig.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ConfigureDiagnostics;
            this.buttonDiagnosticsConfig.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ConfigureDiagnostics;
            this.buttonDiagnosticsConfig.Location = new System.Drawing.Point(420, 431);
            this.buttonDiagnosticsConfig.Name = "buttonDiagnosticsConfig";
            this.buttonDiagnosticsConfig.Size = new System.Drawing.Size(110, 110);
            this.buttonDiagnosticsConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonDiagnosticsConfig.TabIndex = 90;
            this.buttonDiagnosticsConfig.TabStop = false;
            this.buttonDiagnosticsConfig.Visible = false;
            // 
            // buttonTerminalConfig
            // 
            this.buttonTerminalConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonTerminalConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonTerminalConfig.Image = TalteDorResources.TalteDor_Computer_NormalState_ConfigureTerminal;
            this.buttonTerminalConfig.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ConfigureTerminal;
            this.buttonTerminalConfig.ImageDisabled = null;
            this.buttonTerminalConfig.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ConfigureTerminal;
            this.buttonTerminalConfig.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ConfigureTerminal;
            this.buttonTerminalConfig.Location = new System.Drawing.Point(250, 431);
            this.buttonTerminalConfig.Name = "buttonTerminalConfig";
            this.buttonTerminalConfig.Size = new System.Drawing.Size(110, 110);
            this.buttonTerminalConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonTerminalConfig.TabIndex = 86;
            this.buttonTerminalConfig.TabStop = false;
            // 
            // buttonMessagesConfig
            // 
            this.buttonMessagesConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonMessagesConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonMessagesConfig.Image = TalteDorResources.TalteDor_Computer_NormalState_ConfigureMessages;
            this.buttonMessagesConfig.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ConfigureMessages;
            this.buttonMessagesConfig.ImageDisabled = null;
            this.buttonMessagesConfig.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ConfigureMessages;
            this.buttonMessagesConfig.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ConfigureMessages;
            this.buttonMessagesConfig.Location = new System.Drawing.Point(70, 431);
            this.buttonMessagesConfig.Name = "buttonMessagesConfig";
            this.buttonMessagesConfig.Size = new System.Drawing.Size(110, 110);
            this.buttonMessagesConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonMessagesConfig.TabIndex = 88;
            this.buttonMessagesConfig.TabStop = false;
            // 
            // buttonDGPSConfig
            // 
            this.buttonDGPSConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonDGPSConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonDGPSConfig.Image = TalteDorResources.TalteDor_Computer_NormalState_ConfigureDGPS;
            this.buttonDGPSConfig.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ConfigureDGPS;
            this.buttonDGPSConfig.ImageDisabled = null;
            this.buttonDGPSConfig.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ConfigureDGPS;
            this.buttonDGPSConfig.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ConfigureDGPS;
            this.buttonDGPSConfig.Location = new System.Drawing.Point(600, 327);
            this.buttonDGPSConfig.Name = "buttonDGPSConfig";
            this.buttonDGPSConfig.Size = new System.Drawing.Size(110, 110);
            this.buttonDGPSConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonDGPSConfig.TabIndex = 89;
            this.buttonDGPSConfig.TabStop = false;
            // 
            // buttonReceiverConfig
            // 
            this.buttonReceiverConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonReceiverConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonReceiverConfig.Image = TalteDorResources.TalteDor_Computer_NormalState_ConfigureReceiver;
            this.buttonReceiverConfig.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ConfigureReceiver;
            this.buttonReceiverConfig.ImageDisabled = null;
            this.buttonReceiverConfig.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ConfigureReceiver;
            this.buttonReceiverConfig.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ConfigureReceiver;
            this.buttonReceiverConfig.Location = new System.Drawing.Point(70, 327);
            this.buttonReceiverConfig.Name = "buttonReceiverConfig";
            this.buttonReceiverConfig.Size = new System.Drawing.Size(110, 110);
            this.buttonReceiverConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonReceiverConfig.TabIndex = 87;
            this.buttonReceiverConfig.TabStop = false;
            // 
            // buttonPositioningConfig
            // 
            this.buttonPositioningConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonPositioningConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonPositioningConfig.Image = TalteDorResources.TalteDor_Computer_NormalState_ConfigurePosition;
            this.buttonPositioningConfig.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ConfigurePosition;
            this.buttonPositioningConfig.ImageDisabled = null;
            this.buttonPositioningConfig.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ConfigurePosition;
            this.buttonPositioningConfig.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ConfigurePosition;
            this.buttonPositioningConfig.Location = new System.Drawing.Point(420, 327);
            this.buttonPositioningConfig.Name = "buttonPositioningConfig";
            this.buttonPositioningConfig.Size = new System.Drawing.Size(110, 110);
            this.buttonPositioningConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonPositioningConfig.TabIndex = 85;
            this.buttonPositioningConfig.TabStop = false;
            // 
            // buttonHeadingConfig
            // 
            this.buttonHeadingConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonHeadingConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonHeadingConfig.Image = TalteDorResources.TalteDor_Computer_NormalState_ConfigureHeading;
            this.buttonHeadingConfig.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ConfigureHeading;
            this.buttonHeadingConfig.ImageDisabled = null;
            this.buttonHeadingConfig.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ConfigureHeading;
            this.buttonHeadingConfig.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ConfigureHeading;
            this.buttonHeadingConfig.Location = new System.Drawing.Point(250, 327);
            this.buttonHeadingConfig.Name = "buttonHeadingConfig";
            this.buttonHeadingConfig.Size = new System.Drawing.Size(110, 110);
            this.buttonHeadingConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonHeadingConfig.TabIndex = 84;
            this.buttonHeadingConfig.TabStop = false;
            // 
            // buttonPositionInfo
            // 
            this.buttonPositionInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonPositionInfo.BackColor = System.Drawing.Color.Transparent;
            this.buttonPositionInfo.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewPosition;
            this.buttonPositionInfo.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewPosition;
            this.buttonPositionInfo.ImageDisabled = null;
            this.buttonPositionInfo.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewPosition;
            this.buttonPositionInfo.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewPosition;
            this.buttonPositionInfo.Location = new System.Drawing.Point(420, 57);
            this.buttonPositionInfo.Name = "buttonPositionInfo";
            this.buttonPositionInfo.Size = new System.Drawing.Size(110, 110);
            this.buttonPositionInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonPositionInfo.TabIndex = 81;
            this.buttonPositionInfo.TabStop = false;
            // 
            // buttonHeadingInfo
            // 
            this.buttonHeadingInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonHeadingInfo.BackColor = System.Drawing.Color.Transparent;
            this.buttonHeadingInfo.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewHeading;
            this.buttonHeadingInfo.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewHeading;
            this.buttonHeadingInfo.ImageDisabled = null;
            this.buttonHeadingInfo.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewHeading;
            this.buttonHeadingInfo.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewHeading;
            this.buttonHeadingInfo.Location = new System.Drawing.Point(250, 57);
            this.buttonHeadingInfo.Name = "buttonHeadingInfo";
            this.buttonHeadingInfo.Size = new System.Drawing.Size(110, 110);
            this.buttonHeadingInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonHeadingInfo.TabIndex = 80;
            this.buttonHeadingInfo.TabStop = false;
            // 
            // buttonSatelliteInfo
            // 
            this.buttonSatelliteInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonSatelliteInfo.BackColor = System.Drawing.Color.Transparent;
            this.buttonSatelliteInfo.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewSatellite;
            this.buttonSatelliteInfo.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewSatellite;
            this.buttonSatelliteInfo.ImageDisabled = null;
            this.buttonSatelliteInfo.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewSatellite;
            this.buttonSatelliteInfo.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewSatellite;
            this.buttonSatelliteInfo.Location = new System.Drawing.Point(600, 57);
            this.buttonSatelliteInfo.Name = "buttonSatelliteInfo";
            this.buttonSatelliteInfo.Size = new System.Drawing.Size(110, 110);
            this.buttonSatelliteInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonSatelliteInfo.TabIndex = 77;
            this.buttonSatelliteInfo.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = TalteDorResources.TalteDor_Computer_NormalState_Configure;
            this.pictureBox1.Location = new System.Drawing.Point(60, 265);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(216, 72);
            this.pictureBox1.TabIndex = 78;
            this.pictureBox1.TabStop = false;
            // 
            // buttonAbout
            // 
            this.buttonAbout.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonAbout.BackColor = System.Drawing.Color.Transparent;
            this.buttonAbout.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewHelp;
            this.buttonAbout.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewHelp;
            this.buttonAbout.ImageDisabled = null;
            this.buttonAbout.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewHelp;
            this.buttonAbout.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewHelp;
            this.buttonAbout.Location = new System.Drawing.Point(600, 161);
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.Size = new System.Drawing.Size(110, 110);
            this.buttonAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonAbout.TabIndex = 83;
            this.buttonAbout.TabStop = false;
            // 
            // panelContent
            // 
            this.panelContent.BackColor = System.Drawing.SystemColors.Control;
            this.panelContent.BackgroundImage = global::TalteDor.Properties.Resources.TalteDor_Computer_Background;
            this.panelContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelContent.Controls.Add(this.buttonLBandInfo);
            this.panelContent.Controls.Add(this.buttonBeaconInfo);
            this.panelContent.Controls.Add(this.buttonSBASInfo);
            this.panelContent.Controls.Add(this.buttonReceiverInfo);
            this.panelContent.Controls.Add(this.pictureBox2);
            this.panelContent.Controls.Add(this.buttonDGPSConfig);
            this.panelContent.Controls.Add(this.buttonReceiverConfig);
            this.panelContent.Controls.Add(this.buttonPositioningConfig);
            this.panelContent.Controls.Add(this.buttonHeadingConfig);
            this.panelContent.Controls.Add(this.buttonPositionInfo);
            this.panelContent.Controls.Add(this.buttonHeadingInfo);
            this.panelContent.Controls.Add(this.buttonSatelliteInfo);
            this.panelContent.Controls.Add(this.pictureBox1);
            this.panelContent.Controls.Add(this.buttonAbout);
            this.panelContent.Controls.Add(this.buttonDiagnosticsConfig);
            this.panelContent.Controls.Add(this.buttonTerminalConfig);
            this.panelContent.Controls.Add(this.buttonMessagesConfig);
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(775, 540);
            this.panelContent.TabIndex = 92;
            // 
            // buttonLBandInfo
            // 
            this.buttonLBandInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonLBandInfo.BackColor = System.Drawing.Color.Transparent;
            this.buttonLBandInfo.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewLBand;
            this.buttonLBandInfo.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewLBand;
            this.buttonLBandInfo.ImageDisabled = null;
            this.buttonLBandInfo.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewLBand;
            this.buttonLBandInfo.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewLBand;
            this.buttonLBandInfo.Location = new System.Drawing.Point(420, 161);
            this.buttonLBandInfo.Name = "buttonLBandInfo";
            this.buttonLBandInfo.Size = new System.Drawing.Size(110, 110);
            this.buttonLBandInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonLBandInfo.TabIndex = 99;
            this.buttonLBandInfo.TabStop = false;
            // 
            // buttonBeaconInfo
            // 
            this.buttonBeaconInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonBeaconInfo.BackColor = System.Drawing.Color.Transparent;
            this.buttonBeaconInfo.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewBeacon;
            this.buttonBeaconInfo.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewBeacon;
            this.buttonBeaconInfo.ImageDisabled = null;
            this.buttonBeaconInfo.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewBeacon;
            this.buttonBeaconInfo.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewBeacon;
            this.buttonBeaconInfo.Location = new System.Drawing.Point(250, 161);
            this.buttonBeaconInfo.Name = "buttonBeaconInfo";
            this.buttonBeaconInfo.Size = new System.Drawing.Size(110, 110);
            this.buttonBeaconInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonBeaconInfo.TabIndex = 98;
            this.buttonBeaconInfo.TabStop = false;
            // 
            // buttonSBASInfo
            // 
            this.buttonSBASInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonSBASInfo.BackColor = System.Drawing.Color.Transparent;
            this.buttonSBASInfo.Image = TalteDorResources.TalteDor_Computer_NormalState_ViewSBAS;
            this.buttonSBASInfo.ImageDefault = TalteDorResources.TalteDor_Computer_NormalState_ViewSBAS;
            this.buttonSBASInfo.ImageDisabled = null;
            this.buttonSBASInfo.ImageMouseDown = TalteDorResources.TalteDor_Computer_ActivatedState_ViewSBAS;
            this.buttonSBASInfo.ImageMouseOver = TalteDorResources.TalteDor_Computer_HoverState_ViewSBAS;
            this.buttonSBASInfo.Location = new System.Drawing.Point(70, 161);
            this.buttonSBASInfo.Name = "buttonSBASInfo";
            this.buttonSBASInfo.Size = new System.Drawing.Size(110, 110);
            this.buttonSBASInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.buttonSBASInfo.TabIndex = 97;
            this.buttonSBASInfo.TabStop = false;
            // 
            // LaunchPadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.panelContent);
            this.DoubleBuffered = true;
            this.Name = "LaunchPadControl";
            this.Size = new System.Drawing.Size(775, 540);
            ((System.ComponentModel.ISupportInitialize)(this.buttonReceiverInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDiagnosticsConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonTerminalConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMessagesConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDGPSConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonReceiverConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPositioningConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHeadingConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPositionInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHeadingInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSatelliteInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAbout)).EndInit();
            this.panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonLBandInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBeaconInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSBASInfo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
