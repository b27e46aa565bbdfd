namespace Taltezo.UI.Controls
{
	partial class CaldeviaDataComponentDisplay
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
			this._lblValue = new Taltezo.UI.Controls.CaldeviaFillLabel();
			this._lblUpper = new Taltezo.UI.Controls.CaldeviaFillLabel();
			this._lblLower = new Taltezo.UI.Controls.CaldeviaFillLabel();
			this.SuspendLayout();
			// 
			// _lblValue
			// 
			this._lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this._lblValue.BackColor = System.Drawing.Color.Transparent;
			this._lblValue.Bold = false;
			this._lblValue.FillRatio = 1.3F;
			this._lblValue.Font = new System.Drawing.Font("Arial", 156.9231F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this._lblValue.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
			this._lblValue.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
			this._lblValue.ForeColor = System.Drawing.Color.Black;
			this._lblValue.Location = new System.Drawing.Point(3, 13);
			this._lblValue.MaxText = "";
			this._lblValue.Name = "_lblValue";
			this._lblValue.ScaleHeightOnly = true;
			this._lblValue.Size = new System.Drawing.Size(291, 204);
			this._lblValue.TabIndex = 0;
			this._lblValue.Text = "val";
			this._lblValue.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// _lblUpper
			// 
			this._lblUpper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lblUpper.BackColor = System.Drawing.Color.Transparent;
			this._lblUpper.Bold = false;
			this._lblUpper.FillRatio = 1.3F;
			this._lblUpper.Font = new System.Drawing.Font("Arial", 66.15385F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this._lblUpper.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.LabelText;
			this._lblUpper.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
			this._lblUpper.ForeColor = System.Drawing.Color.Black;
			this._lblUpper.Location = new System.Drawing.Point(299, 26);
			this._lblUpper.MaxText = "";
			this._lblUpper.Name = "_lblUpper";
			this._lblUpper.ScaleHeightOnly = true;
			this._lblUpper.Size = new System.Drawing.Size(117, 86);
			this._lblUpper.TabIndex = 0;
			this._lblUpper.Text = "up";
			this._lblUpper.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _lblLower
			// 
			this._lblLower.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lblLower.BackColor = System.Drawing.Color.Transparent;
			this._lblLower.Bold = false;
			this._lblLower.FillRatio = 1.3F;
			this._lblLower.Font = new System.Drawing.Font("Arial", 66.92308F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this._lblLower.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.LabelText;
			this._lblLower.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
			this._lblLower.ForeColor = System.Drawing.Color.Black;
			this._lblLower.Location = new System.Drawing.Point(300, 120);
			this._lblLower.MaxText = "";
			this._lblLower.Name = "_lblLower";
			this._lblLower.ScaleHeightOnly = true;
			this._lblLower.Size = new System.Drawing.Size(116, 87);
			this._lblLower.TabIndex = 0;
			this._lblLower.Text = "lo";
			this._lblLower.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// CaldeviaDataComponentDisplay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._lblLower);
			this.Controls.Add(this._lblUpper);
			this.Controls.Add(this._lblValue);
			this.Name = "CaldeviaDataComponentDisplay";
			this.Size = new System.Drawing.Size(419, 233);
			this.ResumeLayout(false);
		}

		#endregion

		private CaldeviaFillLabel _lblValue;
		private CaldeviaFillLabel _lblUpper;
		private CaldeviaFillLabel _lblLower;
	}
}
