/*
 * Edits a min/max analog range that is shown as text in either current or voltage form, chosen by
 * MinMaxType. Changing MinMaxType swaps the unit labels. RangeMin and RangeMax convert between
 * doubles and box text with two decimals. Each edit of either box is reported as a configuration
 * change. Set MinMaxType before the range values, since a type change neither reformats nor
 * reparses the existing text.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.HmiLib.Network;
using Taltezo.Services;
using Conversion = Taltezo.Services.Conversion;

#endregion

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal class VmsAnalogPropertiesControl : CommunicationBaseControl
    {
        private IContainer components;
        /// <summary>
        /// Starts as Voltage; because UpdateUnits runs only on a change, the unit labels keep their
        /// designer text until a different type is assigned.
        /// </summary>
        private AnalogValueType _minMaxType = AnalogValueType.Voltage;

        public VmsAnalogPropertiesControl()
        {
            InitializeComponent();
        }

        public AnalogValueType MinMaxType
        {
            get { return _minMaxType; }
            set
            {
                // Only the labels are refreshed here; text already in the boxes keeps the
                // formatting of the previous type.
                if (_minMaxType != value)
                {
                    _minMaxType = value;
                    UpdateUnits(_minMaxType);
                }
            }
        }

        public double RangeMin
        {
            get
            {
                // Parses the text with the converter for the current type, so text written as
                // voltage and read after switching to Current is parsed as current.
                if (MinMaxType == AnalogValueType.Current)
                    return Conversion.Current.ParseCurrent(txtRangeMin.Text, true);
                else
                    return Conversion.Voltage.ParseVoltage(txtRangeMin.Text, false);
            }
            set
            {
                // Writing the text fires TextChanged, so a programmatic assignment also raises a
                // configuration change through OnRangeChanged.
                if (MinMaxType == AnalogValueType.Current) txtRangeMin.Text = Conversion.Current.FormatCurrent(value, 2, true);
                else txtRangeMin.Text = Conversion.Voltage.FormatVoltage(value, 2, false);
            }
        }

        public double RangeMax
        {
            get
            {
                if (MinMaxType == AnalogValueType.Current)
                    return Conversion.Current.ParseCurrent(txtRangeMax.Text, true);
                else
                    return Conversion.Voltage.ParseVoltage(txtRangeMax.Text, false);
            }
            set
            {
                if (MinMaxType == AnalogValueType.Current) txtRangeMax.Text = Conversion.Current.FormatCurrent(value, 2, true);
                else txtRangeMax.Text = Conversion.Voltage.FormatVoltage(value, 2, false);
            }
        }

        private void UpdateUnits(AnalogValueType type)
        {
            if (type == AnalogValueType.Current)
            {
                lbMinUnit.Text = Conversion.Current.Unit(0, true);
                lbMaxUnit.Text = Conversion.Current.Unit(0, true);
            }
            else
            {
                lbMinUnit.Text = Conversion.Voltage.Unit(0, false);
                lbMaxUnit.Text = Conversion.Voltage.Unit(0, false);
            }
        }

        /// <summary>
        /// Shared TextChanged handler for both range boxes; passes the same event args on to the
        /// base notification.
        /// </summary>
        private void OnRangeChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            grpVmsAnalogSettings = new Taltezo.UI.Controls.CaldeviaExpandableGroupBox();
            txtRangeMax = new CaldeviaLimitedTextBox();
            lbMaxUnit = new Taltezo.UI.Controls.CaldeviaLabel();
            stxLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
            lbMinUnit = new Taltezo.UI.Controls.CaldeviaLabel();
            txtRangeMin = new CaldeviaLimitedTextBox();
            stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            grpVmsAnalogSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpVmsAnalogSettings
            // 
            grpVmsAnalogSettings.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            grpVmsAnalogSettings.AnimateControl = false;
            grpVmsAnalogSettings.Controls.Add(this.txtRangeMax);
            grpVmsAnalogSettings.Controls.Add(this.lbMaxUnit);
            grpVmsAnalogSettings.Controls.Add(this.stxLabel3);
            grpVmsAnalogSettings.Controls.Add(this.lbMinUnit);
            grpVmsAnalogSettings.Controls.Add(this.txtRangeMin);
            grpVmsAnalogSettings.Controls.Add(this.stxLabel1);
            grpVmsAnalogSettings.Expanded = true;
            grpVmsAnalogSettings.ExpandedHeight = 100;
            grpVmsAnalogSettings.Location = new Point(0, 0);
            grpVmsAnalogSettings.Name = "grpVmsAnalogSettings";
            grpVmsAnalogSettings.Size = new Size(367, 48);
            grpVmsAnalogSettings.TabIndex = 0;
            grpVmsAnalogSettings.TabStop = false;
            grpVmsAnalogSettings.Text = "VMS/HMS analog settings";
            // 
            // txtRangeMax
            // 
            this.txtRangeMax.BackColor = Color.White;
            this.txtRangeMax.Font = new Font("Arial", 9F);
            this.txtRangeMax.ForeColor = Color.Black;
            this.txtRangeMax.Location = new Point(271, 16);
            this.txtRangeMax.MaxLength = 10;
            this.txtRangeMax.Name = "txtRangeMax";
            this.txtRangeMax.RegexPattern = "^[-\\d\\.]$";
            this.txtRangeMax.Size = new Size(59, 21);
            this.txtRangeMax.TabIndex = 5;
            this.txtRangeMax.TextAlign = HorizontalAlignment.Right;
            this.txtRangeMax.TextChanged += new EventHandler(OnRangeChanged);
            // 
            // lbMaxUnit
            // 
            this.lbMaxUnit.AutoSize = true;
            this.lbMaxUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.lbMaxUnit.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Dynamic;
            this.lbMaxUnit.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lbMaxUnit.ForeColor = Color.Black;
            this.lbMaxUnit.Location = new Point(336, 19);
            this.lbMaxUnit.Name = "lbMaxUnit";
            this.lbMaxUnit.Size = new Size(14, 15);
            this.lbMaxUnit.TabIndex = 4;
            this.lbMaxUnit.Text = "V";
            this.lbMaxUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Dynamic;
            this.stxLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.stxLabel3.ForeColor = Color.Black;
            this.stxLabel3.Location = new Point(195, 19);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new Size(70, 15);
            this.stxLabel3.TabIndex = 3;
            this.stxLabel3.Text = "Range max";
            this.stxLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbMinUnit
            // 
            this.lbMinUnit.AutoSize = true;
            this.lbMinUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.lbMinUnit.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Dynamic;
            this.lbMinUnit.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lbMinUnit.ForeColor = Color.Black;
            this.lbMinUnit.Location = new Point(164, 19);
            this.lbMinUnit.Name = "lbMinUnit";
            this.lbMinUnit.Size = new Size(14, 15);
            this.lbMinUnit.TabIndex = 2;
            this.lbMinUnit.Text = "V";
            this.lbMinUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtRangeMin
            // 
            this.txtRangeMin.BackColor = Color.White;
            this.txtRangeMin.Font = new Font("Arial", 9F);
            this.txtRangeMin.ForeColor = Color.Black;
            this.txtRangeMin.Location = new Point(99, 16);
            this.txtRangeMin.MaxLength = 10;
            this.txtRangeMin.Name = "txtRangeMin";
            this.txtRangeMin.RegexPattern = "^[-\\d\\.]$";
            this.txtRangeMin.Size = new Size(59, 21);
            this.txtRangeMin.TabIndex = 1;
            this.txtRangeMin.TextAlign = HorizontalAlignment.Right;
            this.txtRangeMin.TextChanged += new EventHandler(OnRangeChanged);
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Dynamic;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.stxLabel1.ForeColor = Color.Black;
            this.stxLabel1.Location = new Point(25, 19);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new Size(68, 15);
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "Range min";
            this.stxLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // VmsAnalogPropertiesControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(grpVmsAnalogSettings);
            this.Name = "VmsAnalogPropertiesControl";
            this.Size = new Size(367, 48);
            grpVmsAnalogSettings.ResumeLayout(false);
            grpVmsAnalogSettings.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Controls

        private Taltezo.UI.Controls.CaldeviaExpandableGroupBox grpVmsAnalogSettings;
        private Taltezo.UI.Controls.CaldeviaLabel lbMinUnit;
        private CaldeviaLimitedTextBox txtRangeMin;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel1;
        private CaldeviaLimitedTextBox txtRangeMax;
        private Taltezo.UI.Controls.CaldeviaLabel lbMaxUnit;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel3;

        #endregion
    }
}
