/*
 * A heading filter panel for the AIS filter set. The user types a minimum and a maximum true
 * heading, and each edit is parsed into hdg_min or hdg_max, with -1 meaning no limit. Each edit
 * also repaints a small pie that shows the allowed arc clockwise from north. GetConfig copies both
 * values into the "hdg" filter's configuration as "minhdg"/"maxhdg" strings, adding that filter to
 * the set if it is missing. SetConfig does the reverse, filling the fields and text boxes from
 * that configuration.
 */
using System;
using Taltezo.Services.Ais.Filtering;
using System.Drawing;
using System.Collections;
using Taltezo.Services.i18n;
using System.Drawing.Drawing2D;

namespace Taltezo.UI.Controls.AisFilters
{
	public class HDGControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private System.Windows.Forms.TextBox txtHDGMin;
		private System.Windows.Forms.TextBox txtHDGMax;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.PictureBox picRange;
		private System.Windows.Forms.Label lblDegA;
		private System.Windows.Forms.Label lblDegB;
		private System.ComponentModel.IContainer components;
		public HDGControl()
		{
			InitializeComponent();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// -1 is the "no limit" marker for both bounds; it is used when the box is blank or
		/// unparsable, and when the configuration has no value.
		/// </summary>
		private double hdg_min = -1;
		private double hdg_max = -1;
		
		
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.txtHDGMin = new System.Windows.Forms.TextBox();
			this.txtHDGMax = new System.Windows.Forms.TextBox();
			this.lblMax = new System.Windows.Forms.Label();
			this.lblMin = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.picRange = new System.Windows.Forms.PictureBox();
			this.lblDegA = new System.Windows.Forms.Label();
			this.lblDegB = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblFilterCaption
			// 
			this.lblFilterCaption.Name = "lblFilterCaption";
			this.lblFilterCaption.Size = new System.Drawing.Size(188, 16);
			this.lblFilterCaption.Text = "Heading";
			// 
			// txtHDGMin
			// 
			this.txtHDGMin.Location = new System.Drawing.Point(56, 36);
			this.txtHDGMin.Name = "txtHDGMin";
			this.txtHDGMin.Size = new System.Drawing.Size(40, 20);
			this.txtHDGMin.TabIndex = 10;
			this.txtHDGMin.Text = "";
			this.toolTip1.SetToolTip(this.txtHDGMin, "Type minimum True Heading for target or leave blank for no minimum");
			this.txtHDGMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtHDGMin.TextChanged += new System.EventHandler(this.txtHDGMin_TextChanged);
			// 
			// txtHDGMax
			// 
			this.txtHDGMax.Location = new System.Drawing.Point(56, 64);
			this.txtHDGMax.Name = "txtHDGMax";
			this.txtHDGMax.Size = new System.Drawing.Size(40, 20);
			this.txtHDGMax.TabIndex = 11;
			this.txtHDGMax.Text = "";
			this.toolTip1.SetToolTip(this.txtHDGMax, "Type maximum True Heading for target or leave blank for no maximum");
			this.txtHDGMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtHDGMax.TextChanged += new System.EventHandler(this.txtHDGMax_TextChanged);
			// 
			// lblMax
			// 
			this.lblMax.Location = new System.Drawing.Point(12, 64);
			this.lblMax.Name = "lblMax";
			this.lblMax.Size = new System.Drawing.Size(40, 16);
			this.lblMax.TabIndex = 2;
			this.lblMax.Text = "Max";
			// 
			// lblMin
			// 
			this.lblMin.Location = new System.Drawing.Point(12, 36);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(40, 16);
			this.lblMin.TabIndex = 1;
			this.lblMin.Text = "Min";
			// 
			// picRange
			// 
			this.picRange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.picRange.Location = new System.Drawing.Point(116, 28);
			this.picRange.Name = "picRange";
			this.picRange.Size = new System.Drawing.Size(72, 64);
			this.picRange.TabIndex = 12;
			this.picRange.TabStop = false;
			this.picRange.Paint += new System.Windows.Forms.PaintEventHandler(this.picRange_Paint);
			// 
			// lblDegA
			// 
			this.lblDegA.AutoSize = true;
			this.lblDegA.Location = new System.Drawing.Point(100, 68);
			this.lblDegA.Name = "lblDegA";
			this.lblDegA.Size = new System.Drawing.Size(9, 16);
			this.lblDegA.TabIndex = 13;
			this.lblDegA.Text = "°";
			// 
			// lblDegB
			// 
			this.lblDegB.AutoSize = true;
			this.lblDegB.Location = new System.Drawing.Point(100, 40);
			this.lblDegB.Name = "lblDegB";
			this.lblDegB.Size = new System.Drawing.Size(9, 16);
			this.lblDegB.TabIndex = 14;
			this.lblDegB.Text = "°";
			// 
			// HDGControl
			// 
			this.Caption = "Heading";
			this.Controls.Add(this.lblDegB);
			this.Controls.Add(this.lblDegA);
			this.Controls.Add(this.picRange);
			this.Controls.Add(this.lblMax);
			this.Controls.Add(this.lblMin);
			this.Controls.Add(this.txtHDGMax);
			this.Controls.Add(this.txtHDGMin);
			this.Name = "HDGControl";
			this.Size = new System.Drawing.Size(196, 100);
			this.Controls.SetChildIndex(this.lblFilterCaption, 0);
			this.Controls.SetChildIndex(this.txtHDGMin, 0);
			this.Controls.SetChildIndex(this.txtHDGMax, 0);
			this.Controls.SetChildIndex(this.lblMin, 0);
			this.Controls.SetChildIndex(this.lblMax, 0);
			this.Controls.SetChildIndex(this.picRange, 0);
			this.Controls.SetChildIndex(this.lblDegA, 0);
			this.Controls.SetChildIndex(this.lblDegB, 0);
			this.ResumeLayout(false);
		}
		
				
		/// <summary>
		/// Only digits, backspace (0x08) and characters of the current culture's currency decimal
		/// separator get through; every other key is swallowed, so a minus sign cannot be typed.
		/// </summary>
		private void txt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
			if ("1234567890".IndexOf(e.KeyChar) >= 0) {
				e.Handled = false;
				return;
			}
			if (e.KeyChar == 0x08) {
				e.Handled = false;
				return;
			}
			if (System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator.IndexOf(e.KeyChar) >= 0) {
				e.Handled = false;
				return;
			}		
		}		
		
		private void txtHDGMin_TextChanged(object sender, System.EventArgs e)
		{
			try {
				// Blank text makes Double.Parse throw FormatException, so clearing the box resets
				// the bound to -1.
				hdg_min = Double.Parse(txtHDGMin.Text);
			}
			catch (System.FormatException) {
				hdg_min = -1;
			}
			picRange.Refresh();
		}

		private void txtHDGMax_TextChanged(object sender, System.EventArgs e)
		{
			try {
				hdg_max = Double.Parse(txtHDGMax.Text);
			}
			catch (System.FormatException) {
				hdg_max = -1;
			}
			picRange.Refresh();
		}


		
		/// <summary>
		/// Unset bounds are written as -1 formatted with "0", so the filter receives both keys
		/// every time.
		/// </summary>
		public override void GetConfig(FilterSet filterset) {
			if (!filterset.Contains("hdg")) 
				filterset.Add("hdg");
			
			foreach (FilterInfo finfo in filterset.Filters) 
				if (finfo.ID.Equals("hdg")) {
					Hashtable ht = new Hashtable();
					ht.Add("maxhdg", ENFormat.DoubleToString(hdg_max, "0"));
					ht.Add("minhdg", ENFormat.DoubleToString(hdg_min, "0"));
					finfo.Filter.SetConfiguration(ht);
					break;
			}
		}
		
		/// <summary>
		/// After val is stored, setting ctl.Text fires the box's TextChanged handler, which
		/// re-parses the shown text into the same field. For example, a stored 45.6 is shown as
		/// "46" and the field ends up as 46; a negative value shows a blank box and ends as -1.
		/// </summary>
		private void ReadConfig(ref double val, System.Windows.Forms.TextBox ctl, string strval, string fmt) {
			if (strval == null || strval.Equals("") ) {
				val = -1;
				ctl.Text = "";
				return;
			}
			val = ENFormat.StringToDouble(strval);
			ctl.Text = (val >= 0 )?val.ToString(fmt):"";
		}
		public override void SetConfig(FilterSet filterset) {
			base.SetConfig(filterset);
			foreach (FilterInfo finfo in filterset.Filters) 
				if (finfo.ID.Equals("hdg")) {
					ReadConfig(ref hdg_max, txtHDGMax, finfo.Filter.Configuration["maxhdg"] as string, "0");
					ReadConfig(ref hdg_min, txtHDGMin, finfo.Filter.Configuration["minhdg"] as string, "0");
					break;
			}
		}
				
		#region Drawing pie-chart
		private void picRange_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Diameter comes from the smaller side less 4, leaving a 2 px margin for the circle
			// and the pie.
			int d = Math.Min(picRange.Width, picRange.Height)-4;
			e.Graphics.DrawEllipse(System.Drawing.SystemPens.ControlText, 2, 2, d, d);

			// Unset bounds are drawn as 0. With min 350 and max 20, min > max gives a sweep of 360
			// - 350 + 20 = 30, wrapping through north. With both bounds unset the sweep is 0.
			double heading_min = (hdg_min == -1) ? 0 : hdg_min;
			double heading_max = (hdg_max == -1) ? 0 : hdg_max;
			
			double heading_diff = (heading_max - heading_min);
			if (heading_min > heading_max)
				heading_diff = 360 - heading_min + heading_max;
			
			
			// FillPie measures angles clockwise from 3 o'clock, so subtracting 90 puts heading 0
			// at the top.
			e.Graphics.FillPie(System.Drawing.SystemBrushes.Highlight, 2, 2,d,d, (float)heading_min - 90, (float)heading_diff);
		}

		#endregion
	}
}
