namespace TalteDor
{
    partial class LBandInfoControl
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
            this.panelContent = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelStatusInfo = new System.Windows.Forms.Label();
            this.verticalProgressBar1 = new CustomControls.VerticalProgressBarHeaderText();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelBERValue = new System.Windows.Forms.Label();
            this.labelBER = new System.Windows.Forms.Label();
            this.labelSatelliteUpdate = new System.Windows.Forms.Label();
            this.textBoxSatUpdateStatus = new System.Windows.Forms.TextBox();
            this.textBoxTimeStatus = new System.Windows.Forms.TextBox();
            this.textBoxPositionStatus = new System.Windows.Forms.TextBox();
            this.textBoxAlmanacStatus = new System.Windows.Forms.TextBox();
            this.textBoxRemoteSiteStatus = new System.Windows.Forms.TextBox();
            this.textBoxMaritimeStatus = new System.Windows.Forms.TextBox();
            this.textBoxSatLinkStatus = new System.Windows.Forms.TextBox();
            this.textBoxRegionStatus = new System.Windows.Forms.TextBox();
            this.textBoxSubscriptionStatus = new System.Windows.Forms.TextBox();
            this.labelTime = new System.Windows.Forms.Label();
            this.labelPosition = new System.Windows.Forms.Label();
            this.labelAlmanac = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelMaritime = new System.Windows.Forms.Label();
            this.labelSatelliteLink = new System.Windows.Forms.Label();
            this.labelRegion = new System.Windows.Forms.Label();
            this.labelSubscription = new System.Windows.Forms.Label();
            this.textBoxOmniStarAzimuth = new System.Windows.Forms.TextBox();
            this.textBoxOmnistarElevation = new System.Windows.Forms.TextBox();
            this.textBoxOmnistarLongitude = new System.Windows.Forms.TextBox();
            this.labelSatAzimuth = new System.Windows.Forms.Label();
            this.labelSatElevation = new System.Windows.Forms.Label();
            this.labelSatLongitude = new System.Windows.Forms.Label();
            this.textBoxSpotBeam = new System.Windows.Forms.TextBox();
            this.textBoxOmnistarDataRate = new System.Windows.Forms.TextBox();
            this.textBoxOmnistarFreqUsed = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelSpotBeam = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelContent.BackColor = System.Drawing.SystemColors.Control;
            this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelContent.Controls.Add(this.panel2);
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(775, 540);
            this.panelContent.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel2.Controls.Add(this.labelStatusInfo);
            this.panel2.Controls.Add(this.verticalProgressBar1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.labelBERValue);
            this.panel2.Controls.Add(this.labelBER);
            this.panel2.Controls.Add(this.labelSatelliteUpdate);
            this.panel2.Controls.Add(this.textBoxSatUpdateStatus);
            this.panel2.Controls.Add(this.textBoxTimeStatus);
            this.panel2.Controls.Add(this.textBoxPositionStatus);
            this.panel2.Controls.Add(this.textBoxAlmanacStatus);
            this.panel2.Controls.Add(this.textBoxRemoteSiteStatus);
            this.panel2.Controls.Add(this.textBoxMaritimeStatus);
            this.panel2.Controls.Add(this.textBoxSatLinkStatus);
            this.panel2.Controls.Add(this.textBoxRegionStatus);
            this.panel2.Controls.Add(this.textBoxSubscriptionStatus);
            this.panel2.Controls.Add(this.labelTime);
            this.panel2.Controls.Add(this.labelPosition);
            this.panel2.Controls.Add(this.labelAlmanac);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.labelMaritime);
            this.panel2.Controls.Add(this.labelSatelliteLink);
            this.panel2.Controls.Add(this.labelRegion);
            this.panel2.Controls.Add(this.labelSubscription);
            this.panel2.Controls.Add(this.textBoxOmniStarAzimuth);
            this.panel2.Controls.Add(this.textBoxOmnistarElevation);
            this.panel2.Controls.Add(this.textBoxOmnistarLongitude);
            this.panel2.Controls.Add(this.labelSatAzimuth);
            this.panel2.Controls.Add(this.labelSatElevation);
            this.panel2.Controls.Add(this.labelSatLongitude);
            this.panel2.Controls.Add(this.textBoxSpotBeam);
            this.panel2.Controls.Add(this.textBoxOmnistarDataRate);
            this.panel2.Controls.Add(this.textBoxOmnistarFreqUsed);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.labelSpotBeam);
            this.panel2.Location = new System.Drawing.Point(188, 76);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(399, 352);
            this.panel2.TabIndex = 157;
            // 
            // labelStatusInfo
            // 
            this.labelStatusInfo.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.labelStatusInfo.Location = new System.Drawing.Point(37, 9);
            this.labelStatusInfo.Name = "labelStatusInfo";
            this.labelStatusInfo.Size = new System.Drawing.Size(226, 17);
            this.labelStatusInfo.TabIndex = 154;
            this.labelStatusInfo.Text = "Status Information";
            // 
            // verticalProgressBar1
            // 
            this.verticalProgressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.verticalProgressBar1.BarColor1 = System.Drawing.Color.Blue;
            this.verticalProgressBar1.BarColor2 = System.Drawing.Color.Green;
            this.verticalProgressBar1.BarColor3 = System.Drawing.Color.Maroon;
            this.verticalProgressBar1.Bars = 1;
            this.verticalProgressBar1.Location = new System.Drawing.Point(148, 231);
            this.verticalProgressBar1.Maximum1 = 500;
            this.verticalProgressBar1.Maximum2 = 500;
            this.verticalProgressBar1.Maximum3 = 500;
            this.verticalProgressBar1.Minimum = 0;
            this.verticalProgressBar1.Name = "verticalProgressBar1";
            this.verticalProgressBar1.Size = new System.Drawing.Size(32, 79);
            this.verticalProgressBar1.TabIndex = 134;
            this.verticalProgressBar1.Value1 = 50;
            this.verticalProgressBar1.Value2 = 25;
            this.verticalProgressBar1.Value3 = 12;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Font = new System.Drawing.Font("Verdana", 9F);
            this.label1.Location = new System.Drawing.Point(108, 301);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 20);
            this.label1.TabIndex = 135;
            this.label1.Text = "0";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.Font = new System.Drawing.Font("Verdana", 9F);
            this.label4.Location = new System.Drawing.Point(107, 227);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 20);
            this.label4.TabIndex = 136;
            this.label4.Text = "500";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelBERValue
            // 
            this.labelBERValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelBERValue.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelBERValue.Location = new System.Drawing.Point(145, 322);
            this.labelBERValue.Name = "labelBERValue";
            this.labelBERValue.Size = new System.Drawing.Size(35, 20);
            this.labelBERValue.TabIndex = 137;
            this.labelBERValue.Text = "500";
            this.labelBERValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelBER
            // 
            this.labelBER.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelBER.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelBER.Location = new System.Drawing.Point(110, 264);
            this.labelBER.Name = "labelBER";
            this.labelBER.Size = new System.Drawing.Size(32, 20);
            this.labelBER.TabIndex = 138;
            this.labelBER.Text = "BER";
            // 
            // labelSatelliteUpdate
            // 
            this.labelSatelliteUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSatelliteUpdate.AutoSize = true;
            this.labelSatelliteUpdate.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSatelliteUpdate.Location = new System.Drawing.Point(218, 285);
            this.labelSatelliteUpdate.Name = "labelSatelliteUpdate";
            this.labelSatelliteUpdate.Size = new System.Drawing.Size(78, 14);
            this.labelSatelliteUpdate.TabIndex = 139;
            this.labelSatelliteUpdate.Text = "Sat Update";
            // 
            // textBoxSatUpdateStatus
            // 
            this.textBoxSatUpdateStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxSatUpdateStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxSatUpdateStatus.Location = new System.Drawing.Point(315, 283);
            this.textBoxSatUpdateStatus.Multiline = true;
            this.textBoxSatUpdateStatus.Name = "textBoxSatUpdateStatus";
            this.textBoxSatUpdateStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxSatUpdateStatus.TabIndex = 133;
            this.textBoxSatUpdateStatus.Text = "OK";
            this.textBoxSatUpdateStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxTimeStatus
            // 
            this.textBoxTimeStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxTimeStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxTimeStatus.Location = new System.Drawing.Point(315, 265);
            this.textBoxTimeStatus.Multiline = true;
            this.textBoxTimeStatus.Name = "textBoxTimeStatus";
            this.textBoxTimeStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxTimeStatus.TabIndex = 132;
            this.textBoxTimeStatus.Text = "OK";
            this.textBoxTimeStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxPositionStatus
            // 
            this.textBoxPositionStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPositionStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxPositionStatus.Location = new System.Drawing.Point(315, 247);
            this.textBoxPositionStatus.Multiline = true;
            this.textBoxPositionStatus.Name = "textBoxPositionStatus";
            this.textBoxPositionStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxPositionStatus.TabIndex = 131;
            this.textBoxPositionStatus.Text = "OK";
            this.textBoxPositionStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxAlmanacStatus
            // 
            this.textBoxAlmanacStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxAlmanacStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxAlmanacStatus.Location = new System.Drawing.Point(315, 229);
            this.textBoxAlmanacStatus.Multiline = true;
            this.textBoxAlmanacStatus.Name = "textBoxAlmanacStatus";
            this.textBoxAlmanacStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxAlmanacStatus.TabIndex = 130;
            this.textBoxAlmanacStatus.Text = "OK";
            this.textBoxAlmanacStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxRemoteSiteStatus
            // 
            this.textBoxRemoteSiteStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxRemoteSiteStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxRemoteSiteStatus.Location = new System.Drawing.Point(315, 211);
            this.textBoxRemoteSiteStatus.Multiline = true;
            this.textBoxRemoteSiteStatus.Name = "textBoxRemoteSiteStatus";
            this.textBoxRemoteSiteStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxRemoteSiteStatus.TabIndex = 129;
            this.textBoxRemoteSiteStatus.Text = "OK";
            this.textBoxRemoteSiteStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxMaritimeStatus
            // 
            this.textBoxMaritimeStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxMaritimeStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxMaritimeStatus.Location = new System.Drawing.Point(315, 193);
            this.textBoxMaritimeStatus.Multiline = true;
            this.textBoxMaritimeStatus.Name = "textBoxMaritimeStatus";
            this.textBoxMaritimeStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxMaritimeStatus.TabIndex = 128;
            this.textBoxMaritimeStatus.Text = "OK";
            this.textBoxMaritimeStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxSatLinkStatus
            // 
            this.textBoxSatLinkStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxSatLinkStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxSatLinkStatus.Location = new System.Drawing.Point(315, 175);
            this.textBoxSatLinkStatus.Multiline = true;
            this.textBoxSatLinkStatus.Name = "textBoxSatLinkStatus";
            this.textBoxSatLinkStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxSatLinkStatus.TabIndex = 127;
            this.textBoxSatLinkStatus.Text = "OK";
            this.textBoxSatLinkStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxRegionStatus
            // 
            this.textBoxRegionStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxRegionStatus.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxRegionStatus.Location = new System.Drawing.Point(315, 157);
            this.textBoxRegionStatus.Multiline = true;
            this.textBoxRegionStatus.Name = "textBoxRegionStatus";
            this.textBoxRegionStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxRegionStatus.TabIndex = 126;
            this.textBoxRegionStatus.Text = "OK";
            this.textBoxRegionStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxSubscriptionStatus
            // 
            this.textBoxSubscriptionStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxSubscriptionStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxSubscriptionStatus.Location = new System.Drawing.Point(315, 139);
            this.textBoxSubscriptionStatus.Multiline = true;
            this.textBoxSubscriptionStatus.Name = "textBoxSubscriptionStatus";
            this.textBoxSubscriptionStatus.Size = new System.Drawing.Size(53, 19);
            this.textBoxSubscriptionStatus.TabIndex = 125;
            this.textBoxSubscriptionStatus.Text = "OK";
            this.textBoxSubscriptionStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelTime
            // 
            this.labelTime.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelTime.AutoSize = true;
            this.labelTime.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelTime.Location = new System.Drawing.Point(218, 267);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(36, 14);
            this.labelTime.TabIndex = 140;
            this.labelTime.Text = "Time";
            // 
            // labelPosition
            // 
            this.labelPosition.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPosition.AutoSize = true;
            this.labelPosition.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelPosition.Location = new System.Drawing.Point(218, 249);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(57, 14);
            this.labelPosition.TabIndex = 141;
            this.labelPosition.Text = "Position";
            // 
            // labelAlmanac
            // 
            this.labelAlmanac.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelAlmanac.AutoSize = true;
            this.labelAlmanac.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelAlmanac.Location = new System.Drawing.Point(218, 231);
            this.labelAlmanac.Name = "labelAlmanac";
            this.labelAlmanac.Size = new System.Drawing.Size(59, 14);
            this.labelAlmanac.TabIndex = 142;
            this.labelAlmanac.Text = "Almanac";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Verdana", 9F);
            this.label8.Location = new System.Drawing.Point(218, 213);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 14);
            this.label8.TabIndex = 143;
            this.label8.Text = "Remote Site";
            // 
            // labelMaritime
            // 
            this.labelMaritime.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelMaritime.AutoSize = true;
            this.labelMaritime.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelMaritime.Location = new System.Drawing.Point(218, 195);
            this.labelMaritime.Name = "labelMaritime";
            this.labelMaritime.Size = new System.Drawing.Size(60, 14);
            this.labelMaritime.TabIndex = 144;
            this.labelMaritime.Text = "Maritime";
            // 
            // labelSatelliteLink
            // 
            this.labelSatelliteLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSatelliteLink.AutoSize = true;
            this.labelSatelliteLink.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSatelliteLink.Location = new System.Drawing.Point(218, 177);
            this.labelSatelliteLink.Name = "labelSatelliteLink";
            this.labelSatelliteLink.Size = new System.Drawing.Size(57, 14);
            this.labelSatelliteLink.TabIndex = 145;
            this.labelSatelliteLink.Text = "Sat Link";
            // 
            // labelRegion
            // 
            this.labelRegion.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelRegion.AutoSize = true;
            this.labelRegion.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelRegion.Location = new System.Drawing.Point(218, 159);
            this.labelRegion.Name = "labelRegion";
            this.labelRegion.Size = new System.Drawing.Size(50, 14);
            this.labelRegion.TabIndex = 146;
            this.labelRegion.Text = "Region";
            // 
            // labelSubscription
            // 
            this.labelSubscription.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSubscription.AutoSize = true;
            this.labelSubscription.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSubscription.Location = new System.Drawing.Point(218, 141);
            this.labelSubscription.Name = "labelSubscription";
            this.labelSubscription.Size = new System.Drawing.Size(84, 14);
            this.labelSubscription.TabIndex = 147;
            this.labelSubscription.Text = "Subscription";
            // 
            // textBoxOmniStarAzimuth
            // 
            this.textBoxOmniStarAzimuth.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxOmniStarAzimuth.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxOmniStarAzimuth.Location = new System.Drawing.Point(148, 184);
            this.textBoxOmniStarAzimuth.Multiline = true;
            this.textBoxOmniStarAzimuth.Name = "textBoxOmniStarAzimuth";
            this.textBoxOmniStarAzimuth.Size = new System.Drawing.Size(57, 19);
            this.textBoxOmniStarAzimuth.TabIndex = 124;
            this.textBoxOmniStarAzimuth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOmnistarElevation
            // 
            this.textBoxOmnistarElevation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxOmnistarElevation.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxOmnistarElevation.Location = new System.Drawing.Point(148, 164);
            this.textBoxOmnistarElevation.Multiline = true;
            this.textBoxOmnistarElevation.Name = "textBoxOmnistarElevation";
            this.textBoxOmnistarElevation.Size = new System.Drawing.Size(57, 19);
            this.textBoxOmnistarElevation.TabIndex = 123;
            this.textBoxOmnistarElevation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOmnistarLongitude
            // 
            this.textBoxOmnistarLongitude.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxOmnistarLongitude.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxOmnistarLongitude.Location = new System.Drawing.Point(148, 144);
            this.textBoxOmnistarLongitude.Multiline = true;
            this.textBoxOmnistarLongitude.Name = "textBoxOmnistarLongitude";
            this.textBoxOmnistarLongitude.Size = new System.Drawing.Size(57, 19);
            this.textBoxOmnistarLongitude.TabIndex = 122;
            this.textBoxOmnistarLongitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSatAzimuth
            // 
            this.labelSatAzimuth.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSatAzimuth.AutoSize = true;
            this.labelSatAzimuth.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSatAzimuth.Location = new System.Drawing.Point(68, 187);
            this.labelSatAzimuth.Name = "labelSatAzimuth";
            this.labelSatAzimuth.Size = new System.Drawing.Size(57, 14);
            this.labelSatAzimuth.TabIndex = 148;
            this.labelSatAzimuth.Text = "Azimuth";
            // 
            // labelSatElevation
            // 
            this.labelSatElevation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSatElevation.AutoSize = true;
            this.labelSatElevation.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSatElevation.Location = new System.Drawing.Point(68, 167);
            this.labelSatElevation.Name = "labelSatElevation";
            this.labelSatElevation.Size = new System.Drawing.Size(65, 14);
            this.labelSatElevation.TabIndex = 149;
            this.labelSatElevation.Text = "Elevation";
            // 
            // labelSatLongitude
            // 
            this.labelSatLongitude.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSatLongitude.AutoSize = true;
            this.labelSatLongitude.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSatLongitude.Location = new System.Drawing.Point(68, 146);
            this.labelSatLongitude.Name = "labelSatLongitude";
            this.labelSatLongitude.Size = new System.Drawing.Size(70, 14);
            this.labelSatLongitude.TabIndex = 150;
            this.labelSatLongitude.Text = "Longitude";
            // 
            // textBoxSpotBeam
            // 
            this.textBoxSpotBeam.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxSpotBeam.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxSpotBeam.Location = new System.Drawing.Point(160, 52);
            this.textBoxSpotBeam.Multiline = true;
            this.textBoxSpotBeam.Name = "textBoxSpotBeam";
            this.textBoxSpotBeam.Size = new System.Drawing.Size(164, 19);
            this.textBoxSpotBeam.TabIndex = 121;
            this.textBoxSpotBeam.Text = "Unknown";
            // 
            // textBoxOmnistarDataRate
            // 
            this.textBoxOmnistarDataRate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxOmnistarDataRate.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxOmnistarDataRate.Location = new System.Drawing.Point(160, 94);
            this.textBoxOmnistarDataRate.Multiline = true;
            this.textBoxOmnistarDataRate.Name = "textBoxOmnistarDataRate";
            this.textBoxOmnistarDataRate.Size = new System.Drawing.Size(164, 19);
            this.textBoxOmnistarDataRate.TabIndex = 120;
            // 
            // textBoxOmnistarFreqUsed
            // 
            this.textBoxOmnistarFreqUsed.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxOmnistarFreqUsed.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxOmnistarFreqUsed.Location = new System.Drawing.Point(160, 73);
            this.textBoxOmnistarFreqUsed.Multiline = true;
            this.textBoxOmnistarFreqUsed.Name = "textBoxOmnistarFreqUsed";
            this.textBoxOmnistarFreqUsed.Size = new System.Drawing.Size(164, 19);
            this.textBoxOmnistarFreqUsed.TabIndex = 119;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9F);
            this.label2.Location = new System.Drawing.Point(37, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 14);
            this.label2.TabIndex = 151;
            this.label2.Text = "Data Rate (bps)";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 9F);
            this.label3.Location = new System.Drawing.Point(37, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 14);
            this.label3.TabIndex = 152;
            this.label3.Text = "Frequency (MHz)";
            // 
            // labelSpotBeam
            // 
            this.labelSpotBeam.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSpotBeam.AutoSize = true;
            this.labelSpotBeam.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelSpotBeam.Location = new System.Drawing.Point(37, 55);
            this.labelSpotBeam.Name = "labelSpotBeam";
            this.labelSpotBeam.Size = new System.Drawing.Size(75, 14);
            this.labelSpotBeam.TabIndex = 153;
            this.labelSpotBeam.Text = "Spot Beam";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Cornsilk;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(-1, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(775, 30);
            this.panel1.TabIndex = 156;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(220, 24);
            this.label5.TabIndex = 92;
            this.label5.Text = "L-Band Differential Info";
            // 
            // LBandInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.panelContent);
            this.DoubleBuffered = true;
            this.Name = "LBandInfoControl";
            this.Size = new System.Drawing.Size(775, 540);
            this.panelContent.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion 
        protected System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelStatusInfo;
        protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar1;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Label labelBERValue;
        protected System.Windows.Forms.Label labelBER;
        protected System.Windows.Forms.Label labelSatelliteUpdate;
        protected System.Windows.Forms.TextBox textBoxSatUpdateStatus;
        protected System.Windows.Forms.TextBox textBoxTimeStatus;
        protected System.Windows.Forms.TextBox textBoxPositionStatus;
        protected System.Windows.Forms.TextBox textBoxAlmanacStatus;
        protected System.Windows.Forms.TextBox textBoxRemoteSiteStatus;
        protected System.Windows.Forms.TextBox textBoxMaritimeStatus;
        protected System.Windows.Forms.TextBox textBoxSatLinkStatus;
        protected System.Windows.Forms.TextBox textBoxRegionStatus;
        protected System.Windows.Forms.TextBox textBoxSubscriptionStatus;
        protected System.Windows.Forms.Label labelTime;
        protected System.Windows.Forms.Label labelPosition;
        protected System.Windows.Forms.Label labelAlmanac;
        protected System.Windows.Forms.Label label8;
        protected System.Windows.Forms.Label labelMaritime;
        protected System.Windows.Forms.Label labelSatelliteLink;
        protected System.Windows.Forms.Label labelRegion;
        protected System.Windows.Forms.Label labelSubscription;
        protected System.Windows.Forms.TextBox textBoxOmniStarAzimuth;
        protected System.Windows.Forms.TextBox textBoxOmnistarElevation;
        protected System.Windows.Forms.TextBox textBoxOmnistarLongitude;
        protected System.Windows.Forms.Label labelSatAzimuth;
        protected System.Windows.Forms.Label labelSatElevation;
        protected System.Windows.Forms.Label labelSatLongitude;
        protected System.Windows.Forms.TextBox textBoxSpotBeam;
        protected System.Windows.Forms.TextBox textBoxOmnistarDataRate;
        protected System.Windows.Forms.TextBox textBoxOmnistarFreqUsed;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Label labelSpotBeam;
    }
}
