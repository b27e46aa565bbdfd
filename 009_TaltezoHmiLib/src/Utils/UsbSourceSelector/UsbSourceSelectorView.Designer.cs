namespace Taltezo.HmiLib.Utils.UsbSourceSelector
{
    partial class UsbSourceSelectorView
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
            this.stxGrpMedia = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.stxBtnSwitchMedia = new Taltezo.UI.Controls.CaldeviaButton();
            this.stxLblMediaStatus = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxGrpMedia.SuspendLayout();
            this.SuspendLayout();
            // 
            // stxGrpMedia
            // 
            this.stxGrpMedia.Controls.Add(this.stxBtnSwitchMedia);
            this.stxGrpMedia.Controls.Add(this.stxLblMediaStatus);
            this.stxGrpMedia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stxGrpMedia.Location = new System.Drawing.Point(0, 0);
            this.stxGrpMedia.Name = "stxGrpMedia";
            this.stxGrpMedia.Size = new System.Drawing.Size(580, 48);
            this.stxGrpMedia.TabIndex = 8;
            this.stxGrpMedia.TabStop = false;
            this.stxGrpMedia.Text = "USB media";
            // 
            // stxBtnSwitchMedia
            // 
            this.stxBtnSwitchMedia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.stxBtnSwitchMedia.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxBtnSwitchMedia.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.stxBtnSwitchMedia.ForeColor = System.Drawing.Color.Black;
            this.stxBtnSwitchMedia.Location = new System.Drawing.Point(508, 16);
            this.stxBtnSwitchMedia.Name = "stxBtnSwitchMedia";
            this.stxBtnSwitchMedia.Pushed = false;
            this.stxBtnSwitchMedia.Size = new System.Drawing.Size(66, 23);
            this.stxBtnSwitchMedia.TabIndex = 6;
            this.stxBtnSwitchMedia.Text = "Switch";
            this.stxBtnSwitchMedia.ToggleButton = false;
            this.stxBtnSwitchMedia.UseVisualStyleBackColor = true;
            this.stxBtnSwitchMedia.Visible = false;
            this.stxBtnSwitchMedia.Click += new System.EventHandler(this.stxBtnSwitchMedia_Click);
            // 
            // stxLblMediaStatus
            // 
            this.stxLblMediaStatus.AutoSize = true;
            this.stxLblMediaStatus.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLblMediaStatus.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLblMediaStatus.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLblMediaStatus.ForeColor = System.Drawing.Color.Black;
            this.stxLblMediaStatus.Location = new System.Drawing.Point(12, 20);
            this.stxLblMediaStatus.Name = "stxLblMediaStatus";
            this.stxLblMediaStatus.Size = new System.Drawing.Size(208, 15);
            this.stxLblMediaStatus.TabIndex = 2;
            this.stxLblMediaStatus.Text = "Please insert a writable USB media";
            this.stxLblMediaStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UsbSourceSelectorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stxGrpMedia);
            this.Name = "UsbSourceSelector";
            this.Size = new System.Drawing.Size(580, 48);
            this.stxGrpMedia.ResumeLayout(false);
            this.stxGrpMedia.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Taltezo.UI.Controls.CaldeviaGroupBox stxGrpMedia;
        private Taltezo.UI.Controls.CaldeviaButton stxBtnSwitchMedia;
        private Taltezo.UI.Controls.CaldeviaLabel stxLblMediaStatus;
    }
}
