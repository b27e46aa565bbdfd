using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    partial class DarpsView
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
            this.stxGroupBox1 = new CaldeviaGroupBox();
            this.rbDarpsTwo = new CaldeviaRadioButton();
            this.rbDarpsOne = new CaldeviaRadioButton();
            this.txtIdentifier = new CaldeviaLimitedTextBox();
            this.stxLabel1 = new CaldeviaLabel();
            this.cmbMonitoringPoint = new CaldeviaComboBox();
            this.stxLabel2 = new CaldeviaLabel();
            this.mpErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.idErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.stxGroupBox2 = new CaldeviaGroupBox();
            this.stxGroupBox3 = new CaldeviaGroupBox();
            this.cmbAnchorPoint2 = new CaldeviaComboBox();
            this.stxLabel3 = new CaldeviaLabel();
            this.stxLabel4 = new CaldeviaLabel();
            this.cmbAnchorPoint1 = new CaldeviaComboBox();
            this.stxLabel7 = new CaldeviaLabel();
            this.stxGroupBox4 = new CaldeviaGroupBox();
            this.rbAntennaAft = new CaldeviaRadioButton();
            this.rbAntennaForward = new CaldeviaRadioButton();
            this.stxGroupBox5 = new CaldeviaGroupBox();
            this.cbBridgeWingDisplay = new CaldeviaCheckBox();
            this.stxGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mpErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.idErrorProvider)).BeginInit();
            this.stxGroupBox2.SuspendLayout();
            this.stxGroupBox3.SuspendLayout();
            this.stxGroupBox4.SuspendLayout();
            this.stxGroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // stxGroupBox1
            // 
            this.stxGroupBox1.Controls.Add(this.rbDarpsTwo);
            this.stxGroupBox1.Controls.Add(this.rbDarpsOne);
            this.stxGroupBox1.Controls.Add(this.txtIdentifier);
            this.stxGroupBox1.Controls.Add(this.stxLabel1);
            this.stxGroupBox1.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxGroupBox1.Location = new System.Drawing.Point(4, 4);
            this.stxGroupBox1.Name = "stxGroupBox1";
            this.stxGroupBox1.Size = new System.Drawing.Size(324, 75);
            this.stxGroupBox1.TabIndex = 0;
            this.stxGroupBox1.TabStop = false;
            this.stxGroupBox1.Text = "Identification";
            // 
            // rbDarpsTwo
            // 
            this.rbDarpsTwo.AutoSize = true;
            this.rbDarpsTwo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbDarpsTwo.Location = new System.Drawing.Point(152, 19);
            this.rbDarpsTwo.Name = "rbDarpsTwo";
            this.rbDarpsTwo.Size = new System.Drawing.Size(74, 15);
            this.rbDarpsTwo.TabIndex = 2;
            this.rbDarpsTwo.TabStop = true;
            this.rbDarpsTwo.Text = "DARPS 2";
            this.rbDarpsTwo.UseVisualStyleBackColor = true;
            this.rbDarpsTwo.CheckedChanged += new System.EventHandler(this.OnDarpsNumberCheckedChanged);
            // 
            // rbDarpsOne
            // 
            this.rbDarpsOne.AutoSize = true;
            this.rbDarpsOne.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbDarpsOne.Location = new System.Drawing.Point(9, 19);
            this.rbDarpsOne.Name = "rbDarpsOne";
            this.rbDarpsOne.Size = new System.Drawing.Size(74, 15);
            this.rbDarpsOne.TabIndex = 1;
            this.rbDarpsOne.TabStop = true;
            this.rbDarpsOne.Text = "DARPS 1";
            this.rbDarpsOne.UseVisualStyleBackColor = true;
            this.rbDarpsOne.CheckedChanged += new System.EventHandler(this.OnDarpsNumberCheckedChanged);
            // 
            // txtIdentifier
            // 
            this.txtIdentifier.BackColor = System.Drawing.Color.White;
            this.txtIdentifier.Font = new System.Drawing.Font("Arial", 9F);
            this.txtIdentifier.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.txtIdentifier.ForeColor = System.Drawing.Color.Black;
            this.txtIdentifier.Location = new System.Drawing.Point(152, 40);
            this.txtIdentifier.MaxLength = 5;
            this.txtIdentifier.Name = "txtIdentifier";
            this.txtIdentifier.RegexPattern = "^[\\d]$";
            this.txtIdentifier.ReplaceComma = false;
            this.txtIdentifier.Size = new System.Drawing.Size(160, 21);
            this.txtIdentifier.TabIndex = 3;
            this.txtIdentifier.TextChanged += new System.EventHandler(this.OnIdentifierChanged);
            this.txtIdentifier.Validating += new System.ComponentModel.CancelEventHandler(this.OnIdentifierValidating);
            this.txtIdentifier.Validated += new System.EventHandler(this.OnIdentifierValidated);
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel1.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxLabel1.ForeColor = System.Drawing.Color.Black;
            this.stxLabel1.Location = new System.Drawing.Point(6, 43);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new System.Drawing.Size(98, 15);
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "DARPS identifier";
            this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbMonitoringPoint
            // 
            this.cmbMonitoringPoint.BackColor = System.Drawing.Color.White;
            this.cmbMonitoringPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMonitoringPoint.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbMonitoringPoint.ForeColor = System.Drawing.Color.Black;
            this.cmbMonitoringPoint.FormattingEnabled = true;
            this.cmbMonitoringPoint.Location = new System.Drawing.Point(152, 21);
            this.cmbMonitoringPoint.Name = "cmbMonitoringPoint";
            this.cmbMonitoringPoint.Size = new System.Drawing.Size(160, 23);
            this.cmbMonitoringPoint.TabIndex = 4;
            this.cmbMonitoringPoint.SelectionChangeCommitted += new System.EventHandler(this.OnMonitoringPointSelectionChangeCommitted);
            // 
            // stxLabel2
            // 
            this.stxLabel2.AutoSize = true;
            this.stxLabel2.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel2.FontColour = UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel2.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxLabel2.ForeColor = System.Drawing.Color.Black;
            this.stxLabel2.Location = new System.Drawing.Point(6, 24);
            this.stxLabel2.Name = "stxLabel2";
            this.stxLabel2.Size = new System.Drawing.Size(78, 15);
            this.stxLabel2.TabIndex = 1;
            this.stxLabel2.Text = "DARPS point";
            this.stxLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mpErrorProvider
            // 
            this.mpErrorProvider.ContainerControl = this;
            // 
            // idErrorProvider
            // 
            this.idErrorProvider.ContainerControl = this;
            // 
            // stxGroupBox2
            // 
            this.stxGroupBox2.Controls.Add(this.cmbMonitoringPoint);
            this.stxGroupBox2.Controls.Add(this.stxLabel2);
            this.stxGroupBox2.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxGroupBox2.Location = new System.Drawing.Point(4, 192);
            this.stxGroupBox2.Name = "stxGroupBox2";
            this.stxGroupBox2.Size = new System.Drawing.Size(324, 63);
            this.stxGroupBox2.TabIndex = 9;
            this.stxGroupBox2.TabStop = false;
            this.stxGroupBox2.Text = "Monitoring point for DARPS operation";
            // 
            // stxGroupBox3
            // 
            this.stxGroupBox3.Controls.Add(this.cmbAnchorPoint2);
            this.stxGroupBox3.Controls.Add(this.stxLabel3);
            this.stxGroupBox3.Controls.Add(this.stxLabel4);
            this.stxGroupBox3.Controls.Add(this.cmbAnchorPoint1);
            this.stxGroupBox3.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxGroupBox3.Location = new System.Drawing.Point(4, 261);
            this.stxGroupBox3.Name = "stxGroupBox3";
            this.stxGroupBox3.Size = new System.Drawing.Size(324, 91);
            this.stxGroupBox3.TabIndex = 10;
            this.stxGroupBox3.TabStop = false;
            this.stxGroupBox3.Text = "Monitoring points for Anchor mode";
            // 
            // cmbAnchorPoint2
            // 
            this.cmbAnchorPoint2.BackColor = System.Drawing.Color.White;
            this.cmbAnchorPoint2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnchorPoint2.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbAnchorPoint2.ForeColor = System.Drawing.Color.Black;
            this.cmbAnchorPoint2.FormattingEnabled = true;
            this.cmbAnchorPoint2.Location = new System.Drawing.Point(153, 50);
            this.cmbAnchorPoint2.Name = "cmbAnchorPoint2";
            this.cmbAnchorPoint2.Size = new System.Drawing.Size(160, 23);
            this.cmbAnchorPoint2.TabIndex = 15;
            this.cmbAnchorPoint2.SelectionChangeCommitted += new System.EventHandler(this.OnAnchorPoint2SelectionChangeCommitted);
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel3.FontColour = UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel3.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxLabel3.ForeColor = System.Drawing.Color.Black;
            this.stxLabel3.Location = new System.Drawing.Point(7, 24);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new System.Drawing.Size(70, 15);
            this.stxLabel3.TabIndex = 12;
            this.stxLabel3.Text = "Port anchor";
            this.stxLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel4
            // 
            this.stxLabel4.AutoSize = true;
            this.stxLabel4.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel4.FontColour = UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel4.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxLabel4.ForeColor = System.Drawing.Color.Black;
            this.stxLabel4.Location = new System.Drawing.Point(7, 53);
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new System.Drawing.Size(102, 15);
            this.stxLabel4.TabIndex = 14;
            this.stxLabel4.Text = "Starboard anchor";
            this.stxLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbAnchorPoint1
            // 
            this.cmbAnchorPoint1.BackColor = System.Drawing.Color.White;
            this.cmbAnchorPoint1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnchorPoint1.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbAnchorPoint1.ForeColor = System.Drawing.Color.Black;
            this.cmbAnchorPoint1.FormattingEnabled = true;
            this.cmbAnchorPoint1.Location = new System.Drawing.Point(153, 21);
            this.cmbAnchorPoint1.Name = "cmbAnchorPoint1";
            this.cmbAnchorPoint1.Size = new System.Drawing.Size(160, 23);
            this.cmbAnchorPoint1.TabIndex = 13;
            this.cmbAnchorPoint1.SelectionChangeCommitted += new System.EventHandler(this.OnAnchorPoint1SelectionChangeCommitted);
            // 
            // stxLabel7
            // 
            this.stxLabel7.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stxLabel7.FontColour = UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel7.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxLabel7.ForeColor = System.Drawing.Color.Black;
            this.stxLabel7.Location = new System.Drawing.Point(10, 355);
            this.stxLabel7.Name = "stxLabel7";
            this.stxLabel7.Size = new System.Drawing.Size(306, 38);
            this.stxLabel7.TabIndex = 18;
            this.stxLabel7.Text = "The selectable monitoring points are defined under Monitoring points | Geometry.";
            this.stxLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel7.WordWrap = true;
            // 
            // stxGroupBox4
            // 
            this.stxGroupBox4.Controls.Add(this.rbAntennaAft);
            this.stxGroupBox4.Controls.Add(this.rbAntennaForward);
            this.stxGroupBox4.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxGroupBox4.Location = new System.Drawing.Point(4, 141);
            this.stxGroupBox4.Name = "stxGroupBox4";
            this.stxGroupBox4.Size = new System.Drawing.Size(324, 45);
            this.stxGroupBox4.TabIndex = 19;
            this.stxGroupBox4.TabStop = false;
            this.stxGroupBox4.Text = "GNSS antenna location";
            // 
            // rbAntennaAft
            // 
            this.rbAntennaAft.AutoSize = true;
            this.rbAntennaAft.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbAntennaAft.Location = new System.Drawing.Point(152, 19);
            this.rbAntennaAft.Name = "rbAntennaAft";
            this.rbAntennaAft.Size = new System.Drawing.Size(36, 15);
            this.rbAntennaAft.TabIndex = 2;
            this.rbAntennaAft.TabStop = true;
            this.rbAntennaAft.Text = "Aft";
            this.rbAntennaAft.UseVisualStyleBackColor = true;
            // 
            // rbAntennaForward
            // 
            this.rbAntennaForward.AutoSize = true;
            this.rbAntennaForward.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbAntennaForward.Location = new System.Drawing.Point(9, 19);
            this.rbAntennaForward.Name = "rbAntennaForward";
            this.rbAntennaForward.Size = new System.Drawing.Size(68, 15);
            this.rbAntennaForward.TabIndex = 1;
            this.rbAntennaForward.TabStop = true;
            this.rbAntennaForward.Text = "Forward";
            this.rbAntennaForward.UseVisualStyleBackColor = true;
            this.rbAntennaForward.CheckedChanged += new System.EventHandler(this.OnAntennaLocationCheckedChanged);
            // 
            // stxGroupBox5
            // 
            this.stxGroupBox5.Controls.Add(this.cbBridgeWingDisplay);
            this.stxGroupBox5.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.stxGroupBox5.Location = new System.Drawing.Point(4, 85);
            this.stxGroupBox5.Name = "stxGroupBox5";
            this.stxGroupBox5.Size = new System.Drawing.Size(324, 51);
            this.stxGroupBox5.TabIndex = 4;
            this.stxGroupBox5.TabStop = false;
            this.stxGroupBox5.Text = "Bridge wing display";
            // 
            // cbBridgeWingDisplay
            // 
            this.cbBridgeWingDisplay.AutoSize = true;
            this.cbBridgeWingDisplay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbBridgeWingDisplay.FontType = UI.Drawing.CaldeviaFontTypes.Bold_Small;
            this.cbBridgeWingDisplay.Location = new System.Drawing.Point(10, 23);
            this.cbBridgeWingDisplay.Name = "cbBridgeWingDisplay";
            this.cbBridgeWingDisplay.Size = new System.Drawing.Size(225, 15);
            this.cbBridgeWingDisplay.TabIndex = 2;
            this.cbBridgeWingDisplay.Text = "Enable output to Bridge Wing Display";
            this.cbBridgeWingDisplay.UseVisualStyleBackColor = true;
            this.cbBridgeWingDisplay.CheckedChanged += new System.EventHandler(this.OnEnableBridgeWingDisplayChanged);
            // 
            // DarpsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stxGroupBox5);
            this.Controls.Add(this.stxGroupBox4);
            this.Controls.Add(this.stxLabel7);
            this.Controls.Add(this.stxGroupBox3);
            this.Controls.Add(this.stxGroupBox2);
            this.Controls.Add(this.stxGroupBox1);
            this.Name = "DarpsView";
            this.Size = new System.Drawing.Size(333, 406);
            this.stxGroupBox1.ResumeLayout(false);
            this.stxGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mpErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.idErrorProvider)).EndInit();
            this.stxGroupBox2.ResumeLayout(false);
            this.stxGroupBox2.PerformLayout();
            this.stxGroupBox3.ResumeLayout(false);
            this.stxGroupBox3.PerformLayout();
            this.stxGroupBox4.ResumeLayout(false);
            this.stxGroupBox4.PerformLayout();
            this.stxGroupBox5.ResumeLayout(false);
            this.stxGroupBox5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CaldeviaGroupBox stxGroupBox1;
        private CaldeviaComboBox cmbMonitoringPoint;
        private CaldeviaLimitedTextBox txtIdentifier;
        private CaldeviaLabel stxLabel2;
        private CaldeviaLabel stxLabel1;
        private System.Windows.Forms.ErrorProvider mpErrorProvider;
        private System.Windows.Forms.ErrorProvider idErrorProvider;
        private CaldeviaRadioButton rbDarpsTwo;
        private CaldeviaRadioButton rbDarpsOne;
        private CaldeviaGroupBox stxGroupBox2;
        private CaldeviaLabel stxLabel7;
        private CaldeviaGroupBox stxGroupBox3;
        private CaldeviaComboBox cmbAnchorPoint2;
        private CaldeviaLabel stxLabel3;
        private CaldeviaLabel stxLabel4;
        private CaldeviaComboBox cmbAnchorPoint1;
        private CaldeviaGroupBox stxGroupBox4;
        private CaldeviaRadioButton rbAntennaAft;
        private CaldeviaRadioButton rbAntennaForward;
        private CaldeviaGroupBox stxGroupBox5;
        private CaldeviaCheckBox cbBridgeWingDisplay;
    }
}
