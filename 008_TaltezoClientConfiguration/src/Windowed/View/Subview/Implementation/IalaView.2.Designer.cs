namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    partial class IalaView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblFrquency = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblBitRate = new Taltezo.UI.Controls.CaldeviaLabel();
            this.cmbSearchMode = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.cmbBitRate = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.txtFrequency = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.lblFrequencyUnit = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblBitRateUnit = new Taltezo.UI.Controls.CaldeviaLabel();
            this.frequencyErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.frequencyErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel1.ForeColor = System.Drawing.Color.Black;
            this.stxLabel1.Location = new System.Drawing.Point(3, 19);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new System.Drawing.Size(81, 15);
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "Search mode";
            this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFrquency
            // 
            this.lblFrquency.AutoSize = true;
            this.lblFrquency.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblFrquency.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.lblFrquency.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblFrquency.ForeColor = System.Drawing.Color.Black;
            this.lblFrquency.Location = new System.Drawing.Point(3, 48);
            this.lblFrquency.Name = "lblFrquency";
            this.lblFrquency.Size = new System.Drawing.Size(64, 15);
            this.lblFrquency.TabIndex = 1;
            this.lblFrquency.Text = "Frequency";
            this.lblFrquency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBitRate
            // 
            this.lblBitRate.AutoSize = true;
            this.lblBitRate.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblBitRate.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.lblBitRate.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblBitRate.ForeColor = System.Drawing.Color.Black;
            this.lblBitRate.Location = new System.Drawing.Point(3, 75);
            this.lblBitRate.Name = "lblBitRate";
            this.lblBitRate.Size = new System.Drawing.Size(72, 15);
            this.lblBitRate.TabIndex = 2;
            this.lblBitRate.Text = "MSK bit rate";
            this.lblBitRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbSearchMode
            // 
            this.cmbSearchMode.BackColor = System.Drawing.Color.White;
            this.cmbSearchMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearchMode.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbSearchMode.ForeColor = System.Drawing.Color.Black;
            this.cmbSearchMode.FormattingEnabled = true;
            this.cmbSearchMode.Location = new System.Drawing.Point(90, 16);
            this.cmbSearchMode.Name = "cmbSearchMode";
            this.cmbSearchMode.Size = new System.Drawing.Size(100, 23);
            this.cmbSearchMode.TabIndex = 3;
            this.cmbSearchMode.SelectionChangeCommitted += new System.EventHandler(this.OnValueChanged);
            // 
            // cmbBitRate
            // 
            this.cmbBitRate.BackColor = System.Drawing.Color.White;
            this.cmbBitRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBitRate.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbBitRate.ForeColor = System.Drawing.Color.Black;
            this.cmbBitRate.FormattingEnabled = true;
            this.cmbBitRate.Location = new System.Drawing.Point(90, 72);
            this.cmbBitRate.Name = "cmbBitRate";
            this.cmbBitRate.Size = new System.Drawing.Size(100, 23);
            this.cmbBitRate.TabIndex = 4;
            this.cmbBitRate.SelectionChangeCommitted += new System.EventHandler(this.OnValueChanged);
            // 
            // txtFrequency
            // 
            this.txtFrequency.BackColor = System.Drawing.Color.White;
            this.txtFrequency.Font = new System.Drawing.Font("Arial", 9F);
            this.txtFrequency.ForeColor = System.Drawing.Color.Black;
            this.txtFrequency.Location = new System.Drawing.Point(90, 45);
            this.txtFrequency.MaxLength = 20;
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.RegexPattern = "^[\\d\\.]$";
            this.txtFrequency.Size = new System.Drawing.Size(100, 21);
            this.txtFrequency.TabIndex = 5;
            this.txtFrequency.TextChanged += new System.EventHandler(this.OnFrequencyChanged);
            // 
            // lblFrequencyUnit
            // 
            this.lblFrequencyUnit.AutoSize = true;
            this.lblFrequencyUnit.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblFrequencyUnit.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.lblFrequencyUnit.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblFrequencyUnit.ForeColor = System.Drawing.Color.Black;
            this.lblFrequencyUnit.Location = new System.Drawing.Point(196, 48);
            this.lblFrequencyUnit.Name = "lblFrequencyUnit";
            this.lblFrequencyUnit.Size = new System.Drawing.Size(27, 15);
            this.lblFrequencyUnit.TabIndex = 6;
            this.lblFrequencyUnit.Text = "kHz";
            this.lblFrequencyUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBitRateUnit
            // 
            this.lblBitRateUnit.AutoSize = true;
            this.lblBitRateUnit.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.lblBitRateUnit.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.lblBitRateUnit.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblBitRateUnit.ForeColor = System.Drawing.Color.Black;
            this.lblBitRateUnit.Location = new System.Drawing.Point(196, 75);
            this.lblBitRateUnit.Name = "lblBitRateUnit";
            this.lblBitRateUnit.Size = new System.Drawing.Size(28, 15);
            this.lblBitRateUnit.TabIndex = 7;
            this.lblBitRateUnit.Text = "bps";
            this.lblBitRateUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frequencyErrorProvider
            // 
            this.frequencyErrorProvider.ContainerControl = this;
            // 
            // IalaView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblBitRateUnit);
            this.Controls.Add(this.lblFrequencyUnit);
            this.Controls.Add(this.txtFrequency);
            this.Controls.Add(this.cmbBitRate);
            this.Controls.Add(this.cmbSearchMode);
            this.Controls.Add(this.lblBitRate);
            this.Controls.Add(this.lblFrquency);
            this.Controls.Add(this.stxLabel1);
            this.Name = "IalaView";
            this.Size = new System.Drawing.Size(267, 116);
            ((System.ComponentModel.ISupportInitialize)(this.frequencyErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Taltezo.UI.Controls.CaldeviaLabel stxLabel1;
        private Taltezo.UI.Controls.CaldeviaLabel lblFrquency;
        private Taltezo.UI.Controls.CaldeviaLabel lblBitRate;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbSearchMode;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbBitRate;
        private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox txtFrequency;
        private Taltezo.UI.Controls.CaldeviaLabel lblFrequencyUnit;
        private Taltezo.UI.Controls.CaldeviaLabel lblBitRateUnit;
        private System.Windows.Forms.ErrorProvider frequencyErrorProvider;
    }
}
