using Taltezo.ClientConfiguration.Windowed.View.Common;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    partial class SbasView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbAutomatic;
        private Taltezo.UI.Controls.CaldeviaGroupBox grpSBASManual;
        private CaldeviaCheckedListBox gaganCheckedListBox;
        private CaldeviaCheckedListBox msasCheckedListBox;
        private CaldeviaCheckedListBox waasCheckedListBox;
        private CaldeviaCheckedListBox egnosCheckedListBox;
        private Taltezo.UI.Controls.CaldeviaLabel lblGagan;
        private Taltezo.UI.Controls.CaldeviaLabel lblMsas;
        private Taltezo.UI.Controls.CaldeviaLabel lblWaas;
        private Taltezo.UI.Controls.CaldeviaLabel lblEgnos;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbManual;
        private Taltezo.UI.Controls.CaldeviaCheckBox chkSBASEnable;
        private Taltezo.UI.Controls.CaldeviaCheckBox enableTestMode;

        #region Disposal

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
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbAutomatic = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.grpSBASManual = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.gaganCheckedListBox = new CaldeviaCheckedListBox();
            this.msasCheckedListBox = new CaldeviaCheckedListBox();
            this.waasCheckedListBox = new CaldeviaCheckedListBox();
            this.egnosCheckedListBox = new CaldeviaCheckedListBox();
            this.lblGagan = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblMsas = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblWaas = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblEgnos = new Taltezo.UI.Controls.CaldeviaLabel();
            this.rbManual = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.chkSBASEnable = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.enableTestMode = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.grpSBASManual.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAutomatic
            // 
            this.rbAutomatic.AutoSize = true;
            this.rbAutomatic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbAutomatic.Location = new System.Drawing.Point(14, 40);
            this.rbAutomatic.Name = "rbAutomatic";
            this.rbAutomatic.Size = new System.Drawing.Size(77, 15);
            this.rbAutomatic.TabIndex = 2;
            this.rbAutomatic.Text = "Automatic";
            this.rbAutomatic.UseVisualStyleBackColor = true;
            this.rbAutomatic.CheckedChanged += new System.EventHandler(this.OnManualCheckedChanged);
            // 
            // grpSBASManual
            // 
            this.grpSBASManual.Controls.Add(this.gaganCheckedListBox);
            this.grpSBASManual.Controls.Add(this.msasCheckedListBox);
            this.grpSBASManual.Controls.Add(this.waasCheckedListBox);
            this.grpSBASManual.Controls.Add(this.egnosCheckedListBox);
            this.grpSBASManual.Controls.Add(this.lblGagan);
            this.grpSBASManual.Controls.Add(this.lblMsas);
            this.grpSBASManual.Controls.Add(this.lblWaas);
            this.grpSBASManual.Controls.Add(this.lblEgnos);
            this.grpSBASManual.Enabled = false;
            this.grpSBASManual.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.grpSBASManual.Location = new System.Drawing.Point(7, 63);
            this.grpSBASManual.Name = "grpSBASManual";
            this.grpSBASManual.Size = new System.Drawing.Size(361, 391);
            this.grpSBASManual.TabIndex = 2;
            this.grpSBASManual.TabStop = false;
            // 
            // gaganCheckedListBox
            // 
            this.gaganCheckedListBox.CheckOnClick = true;
            this.gaganCheckedListBox.Font = new System.Drawing.Font("Arial", 9F);
            this.gaganCheckedListBox.FormattingEnabled = true;
            this.gaganCheckedListBox.Location = new System.Drawing.Point(71, 292);
            this.gaganCheckedListBox.Name = "gaganCheckedListBox";
            this.gaganCheckedListBox.Size = new System.Drawing.Size(182, 84);
            this.gaganCheckedListBox.TabIndex = 7;
            this.gaganCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemChecked);
            // 
            // msasCheckedListBox
            // 
            this.msasCheckedListBox.CheckOnClick = true;
            this.msasCheckedListBox.Font = new System.Drawing.Font("Arial", 9F);
            this.msasCheckedListBox.FormattingEnabled = true;
            this.msasCheckedListBox.Location = new System.Drawing.Point(71, 201);
            this.msasCheckedListBox.Name = "msasCheckedListBox";
            this.msasCheckedListBox.Size = new System.Drawing.Size(182, 84);
            this.msasCheckedListBox.TabIndex = 6;
            this.msasCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemChecked);
            // 
            // waasCheckedListBox
            // 
            this.waasCheckedListBox.CheckOnClick = true;
            this.waasCheckedListBox.Font = new System.Drawing.Font("Arial", 9F);
            this.waasCheckedListBox.FormattingEnabled = true;
            this.waasCheckedListBox.Location = new System.Drawing.Point(71, 110);
            this.waasCheckedListBox.Name = "waasCheckedListBox";
            this.waasCheckedListBox.Size = new System.Drawing.Size(182, 84);
            this.waasCheckedListBox.TabIndex = 5;
            this.waasCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemChecked);
            // 
            // egnosCheckedListBox
            // 
            this.egnosCheckedListBox.CheckOnClick = true;
            this.egnosCheckedListBox.Font = new System.Drawing.Font("Arial", 9F);
            this.egnosCheckedListBox.FormattingEnabled = true;
            this.egnosCheckedListBox.Location = new System.Drawing.Point(71, 19);
            this.egnosCheckedListBox.Name = "egnosCheckedListBox";
            this.egnosCheckedListBox.Size = new System.Drawing.Size(182, 84);
            this.egnosCheckedListBox.TabIndex = 4;
            this.egnosCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemChecked);
            // 
            // lblGagan
            // 
            this.lblGagan.AutoSize = true;
            this.lblGagan.BackColor = System.Drawing.Color.FromArgb(239,239,239);
            this.lblGagan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblGagan.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Disabled;
            this.lblGagan.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblGagan.ForeColor = System.Drawing.Color.Black;
            this.lblGagan.Location = new System.Drawing.Point(15, 292);
            this.lblGagan.Name = "lblGagan";
            this.lblGagan.Size = new System.Drawing.Size(48, 15);
            this.lblGagan.TabIndex = 3;
            this.lblGagan.Text = "GAGAN";
            this.lblGagan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMsas
            // 
            this.lblMsas.AutoSize = true;
            this.lblMsas.BackColor = System.Drawing.Color.FromArgb(239,239,239);
            this.lblMsas.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblMsas.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Disabled;
            this.lblMsas.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblMsas.ForeColor = System.Drawing.Color.Black;
            this.lblMsas.Location = new System.Drawing.Point(15, 201);
            this.lblMsas.Name = "lblMsas";
            this.lblMsas.Size = new System.Drawing.Size(39, 15);
            this.lblMsas.TabIndex = 2;
            this.lblMsas.Text = "MSAS";
            this.lblMsas.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWaas
            // 
            this.lblWaas.AutoSize = true;
            this.lblWaas.BackColor = System.Drawing.Color.FromArgb(239,239,239);
            this.lblWaas.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblWaas.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Disabled;
            this.lblWaas.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblWaas.ForeColor = System.Drawing.Color.Black;
            this.lblWaas.Location = new System.Drawing.Point(15, 110);
            this.lblWaas.Name = "lblWaas";
            this.lblWaas.Size = new System.Drawing.Size(40, 15);
            this.lblWaas.TabIndex = 1;
            this.lblWaas.Text = "WAAS";
            this.lblWaas.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEgnos
            // 
            this.lblEgnos.AutoSize = true;
            this.lblEgnos.BackColor = System.Drawing.Color.FromArgb(239,239,239);
            this.lblEgnos.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblEgnos.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Disabled;
            this.lblEgnos.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblEgnos.ForeColor = System.Drawing.Color.Black;
            this.lblEgnos.Location = new System.Drawing.Point(15, 19);
            this.lblEgnos.Name = "lblEgnos";
            this.lblEgnos.Size = new System.Drawing.Size(50, 15);
            this.lblEgnos.TabIndex = 0;
            this.lblEgnos.Text = "EGNOS";
            this.lblEgnos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rbManual
            // 
            this.rbManual.AutoSize = true;
            this.rbManual.Checked = true;
            this.rbManual.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbManual.Location = new System.Drawing.Point(14, 61);
            this.rbManual.Name = "rbManual";
            this.rbManual.Size = new System.Drawing.Size(63, 15);
            this.rbManual.TabIndex = 3;
            this.rbManual.TabStop = true;
            this.rbManual.Text = "Manual";
            this.rbManual.UseVisualStyleBackColor = true;
            this.rbManual.CheckedChanged += new System.EventHandler(this.OnManualCheckedChanged);
            // 
            // chkSBASEnable
            // 
            this.chkSBASEnable.AutoSize = true;
            this.chkSBASEnable.Checked = true;
            this.chkSBASEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSBASEnable.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkSBASEnable.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.chkSBASEnable.Location = new System.Drawing.Point(14, 19);
            this.chkSBASEnable.Name = "chkSBASEnable";
            this.chkSBASEnable.Size = new System.Drawing.Size(68, 15);
            this.chkSBASEnable.TabIndex = 0;
            this.chkSBASEnable.Text = "Enabled";
            this.chkSBASEnable.UseVisualStyleBackColor = true;
            this.chkSBASEnable.CheckedChanged += new System.EventHandler(this.chkSBASEnable_CheckedChanged);
            // 
            // enableTestMode
            // 
            this.enableTestMode.AutoSize = true;
            this.enableTestMode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.enableTestMode.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.enableTestMode.Location = new System.Drawing.Point(215, 19);
            this.enableTestMode.Name = "enableTestMode";
            this.enableTestMode.Size = new System.Drawing.Size(153, 15);
            this.enableTestMode.TabIndex = 1;
            this.enableTestMode.Text = "Enable SBAS test mode";
            this.enableTestMode.UseVisualStyleBackColor = true;
            this.enableTestMode.CheckedChanged += new System.EventHandler(this.controls_DataChanged);
            // 
            // SbasView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.enableTestMode);
            this.Controls.Add(this.chkSBASEnable);
            this.Controls.Add(this.rbManual);
            this.Controls.Add(this.rbAutomatic);
            this.Controls.Add(this.grpSBASManual);
            this.Name = "SbasView";
            this.Size = new System.Drawing.Size(376, 463);
            this.grpSBASManual.ResumeLayout(false);
            this.grpSBASManual.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
