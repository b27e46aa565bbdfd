/*
 * A filter panel for a course-over-ground range. Edits to the two text boxes are parsed into
 * cog_min and cog_max, and each edit repaints a pie that shows the range on a compass circle.
 * GetConfig writes both values into the "cog" filter's table as "mincog" and "maxcog" strings, and
 * SetConfig reads them back into the fields and boxes. A value of -1 marks a field that is blank
 * or could not be parsed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.i18n;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Filter control for a Course Over Ground range.
	/// </summary>
	public class COGControl : FilterControl
	{
		private System.Windows.Forms.TextBox txtCOGMin;
		private System.Windows.Forms.TextBox txtCOGMax;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblDegA;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox picRange;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// -1 is the marker for no bound. The key filter blocks '-', so typed values are not
		/// negative.
		/// </summary>
		private double cog_min = -1;
		private double cog_max = -1;

		public COGControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.txtCOGMin = new System.Windows.Forms.TextBox();
			this.txtCOGMax = new System.Windows.Forms.TextBox();
			this.lblMax = new System.Windows.Forms.Label();
			this.lblMin = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblDegA = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.picRange = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// FilterControl.lblFilterCaption
			// 
			this.lblFilterCaption.Name = "lblFilterCaption";
			this.lblFilterCaption.Size = new System.Drawing.Size(188, 16);
			this.lblFilterCaption.Text = "Course Over Ground";
			// 
			// txtCOGMin
			// 
			this.txtCOGMin.Location = new System.Drawing.Point(56, 32);
			this.txtCOGMin.Name = "txtCOGMin";
			this.txtCOGMin.Size = new System.Drawing.Size(40, 20);
			this.txtCOGMin.TabIndex = 7;
			this.txtCOGMin.Text = "";
			this.toolTip1.SetToolTip(this.txtCOGMin, "Type minimum Course Over Ground for target or leave blank for no minimum");
			this.txtCOGMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtCOGMin.TextChanged += new System.EventHandler(this.txtCOGMin_TextChanged);
			// 
			// txtCOGMax
			// 
			this.txtCOGMax.Location = new System.Drawing.Point(56, 60);
			this.txtCOGMax.Name = "txtCOGMax";
			this.txtCOGMax.Size = new System.Drawing.Size(40, 20);
			this.txtCOGMax.TabIndex = 8;
			this.txtCOGMax.Text = "";
			this.toolTip1.SetToolTip(this.txtCOGMax, "Type maximum Course Over Ground or leave blank for no maximum");
			this.txtCOGMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtCOGMax.TextChanged += new System.EventHandler(this.txtCOGMax_TextChanged);
			// 
			// lblMax
			// 
			this.lblMax.Location = new System.Drawing.Point(12, 60);
			this.lblMax.Name = "lblMax";
			this.lblMax.Size = new System.Drawing.Size(40, 16);
			this.lblMax.TabIndex = 2;
			this.lblMax.Text = "Max";
			// 
			// lblMin
			// 
			this.lblMin.Location = new System.Drawing.Point(12, 32);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(40, 16);
			this.lblMin.TabIndex = 1;
			this.lblMin.Text = "Min";
			// 
			// lblDegA
			// 
			this.lblDegA.AutoSize = true;
			this.lblDegA.Location = new System.Drawing.Point(96, 32);
			this.lblDegA.Name = "lblDegA";
			this.lblDegA.Size = new System.Drawing.Size(9, 16);
			this.lblDegA.TabIndex = 9;
			this.lblDegA.Text = "°";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(96, 60);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(9, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "°";
			// 
			// picRange
			// 
			this.picRange.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.picRange.Location = new System.Drawing.Point(120, 28);
			this.picRange.Name = "picRange";
			this.picRange.Size = new System.Drawing.Size(68, 56);
			this.picRange.TabIndex = 11;
			this.picRange.TabStop = false;
			this.picRange.Paint += new System.Windows.Forms.PaintEventHandler(this.picRange_Paint);
			// 
			// COGControl
			// 
			this.Caption = "Course Over Ground";
			this.Controls.Add(this.picRange);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblDegA);
			this.Controls.Add(this.lblMax);
			this.Controls.Add(this.lblMin);
			this.Controls.Add(this.txtCOGMax);
			this.Controls.Add(this.txtCOGMin);
			this.Name = "COGControl";
			this.Size = new System.Drawing.Size(196, 92);
			this.Controls.SetChildIndex(this.lblFilterCaption, 0);
			this.Controls.SetChildIndex(this.txtCOGMin, 0);
			this.Controls.SetChildIndex(this.txtCOGMax, 0);
			this.Controls.SetChildIndex(this.lblMin, 0);
			this.Controls.SetChildIndex(this.lblMax, 0);
			this.Controls.SetChildIndex(this.lblDegA, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.picRange, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void txt_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Swallow every key by default and let through only digits, backspace (char 8) and the
			// current culture's currency decimal separator.
			e.Handled = true;
			if ("1234567890".IndexOf(e.KeyChar) >= 0)
				e.Handled = false;
			if (e.KeyChar == 8)
				e.Handled = false;
			if (System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator.IndexOf(e.KeyChar) >= 0)
				e.Handled = false;
		}

		private void ValidateMin(TextBox min, TextBox max, ref double minval, double maxval)
		{
			try
			{
				// Parses with the current culture, so blank or unparsable text falls into the
				// catch and becomes the -1 marker.
				minval = double.Parse(min.Text);
			}
			catch (FormatException) 
			{
				minval = -1;
			}
		}

		private void ValidateMax(TextBox min, TextBox max, double minval, ref double maxval)
		{
			try
			{
				maxval = double.Parse(max.Text);
			}
			catch (FormatException) 
			{
				maxval = -1;
			}
		}

		private void txtCOGMin_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMin(txtCOGMin, txtCOGMax, ref cog_min, cog_max);
			picRange.Refresh();
		}

		private void txtCOGMax_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMax(txtCOGMin, txtCOGMax, cog_min, ref cog_max);
			picRange.Refresh();
		}

		public override void GetConfig(FilterSet filterset)
		{
			// Get config from fields
			if (!filterset.Contains("cog"))
			{
				// Adds a "cog" filter if the set lacks one, so the loop below always finds an
				// instance to configure.
				filterset.Add("cog");
			}
			
			// Get instance
			foreach(FilterInfo info in filterset.Filters)
			{
				if (info.ID.Equals("cog"))
				{
					Hashtable t = new Hashtable();
					t.Add("maxcog", ENFormat.DoubleToString(cog_max, "0.0"));
					t.Add("mincog", ENFormat.DoubleToString(cog_min, "0.0"));
					info.Filter.SetConfiguration(t);
					break;
				}
			}
		}

		private void ReadConfig(ref double val, TextBox ctl, string strval, string fmt)
		{
			// A missing or empty string clears the box and sets the -1 marker. A parsed negative
			// value is kept in the field but shown as a blank box.
			if (strval == null || strval.Equals(""))
			{
				val = -1;
				ctl.Text = "";
			}
			else
			{
				val = ENFormat.StringToDouble(strval);
				ctl.Text = (val >= 0) ? val.ToString(fmt) : "";
			}			
		}

		public override void SetConfig(FilterSet filterset)
		{
			base.SetConfig (filterset);
			// Resets both bounds first, so a set with no "cog" filter leaves the control blank
			// rather than keeping stale values.
			ReadConfig(ref cog_max, txtCOGMax, null, "0.0");
			ReadConfig(ref cog_min, txtCOGMin, null, "0.0");
			foreach(FilterInfo info in filterset.Filters)
			{
				if (info.ID.Equals("cog"))
				{
					// Copy from filter to fields.
					ReadConfig(ref cog_max, txtCOGMax, info.Filter.Configuration["maxcog"] as string, "0.0");
					ReadConfig(ref cog_min, txtCOGMin, info.Filter.Configuration["mincog"] as string, "0.0");
					break;
				}
			}
		}

		private void picRange_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Diameter of the largest circle that fits the picture box with a 2-pixel margin.
			int d = Math.Min(picRange.Width, picRange.Height) - 4;
			e.Graphics.DrawEllipse (SystemPens.ControlText, 2, 2, d, d);
			// Unset bounds are drawn as 0 degrees.
			double min = (cog_min == -1) ? 0.0 : cog_min;
			double max = (cog_max == -1) ? 0.0 : cog_max;
			double delta = max - min;
			if (min > max)
			{
				// The range wraps through north: min 350 and max 10 give a sweep of 360 - 350 + 10
				// = 20.
				delta = 360.0 - (min) + max;
			}
			// FillPie measures angles clockwise from the +x axis, so subtracting 90 puts course 0
			// at the top. Min 350 starts at 260 and sweeps to 280, which is course 10.
			e.Graphics.FillPie(SystemBrushes.Highlight, 2, 2, d, d, (float)(min)-90, (float)delta);	
		}



	}
}
