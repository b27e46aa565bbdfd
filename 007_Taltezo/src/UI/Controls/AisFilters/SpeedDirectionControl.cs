/*
 * Lets the user set optional minimum and maximum bounds for speed over ground, course over ground
 * and heading, and moves them to and from the speed_direction filter. Each text change
 * re-validates its pair and stores the accepted number in a field, where -1 means no bound.
 * GetConfig writes the six fields into the filter's configuration, and SetConfig reads them back
 * into the fields and boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.i18n;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Summary description for SpeedDirectionControl.
	/// </summary>
	public class SpeedDirectionControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private System.Windows.Forms.TextBox txtSOGMin;
		private System.Windows.Forms.TextBox txtCOGMin;
		private System.Windows.Forms.TextBox txtHDGMin;
		private System.Windows.Forms.TextBox txtHDGMax;
		private System.Windows.Forms.TextBox txtCOGMax;
		private System.Windows.Forms.TextBox txtSOGMax;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// -1 is the no-bound sentinel. Keypress filtering blocks the minus sign, so typed bounds
		/// are never negative.
		/// </summary>
		double sog_min = -1;
		double sog_max = -1;
		double cog_min = -1;
		double cog_max = -1;
		double hdg_min = -1;
		double hdg_max = -1;
		
		public SpeedDirectionControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.txtSOGMin = new System.Windows.Forms.TextBox();
            this.txtCOGMin = new System.Windows.Forms.TextBox();
            this.txtHDGMin = new System.Windows.Forms.TextBox();
            this.txtHDGMax = new System.Windows.Forms.TextBox();
            this.txtCOGMax = new System.Windows.Forms.TextBox();
            this.txtSOGMax = new System.Windows.Forms.TextBox();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // lblFilterCaption
            // 
            this.lblFilterCaption.Name = "lblFilterCaption";
            this.lblFilterCaption.Size = new System.Drawing.Size(188, 16);
            this.lblFilterCaption.Text = "Speed and direction";
            // 
            // txtSOGMin
            // 
            this.txtSOGMin.Location = new System.Drawing.Point(80, 48);
            this.txtSOGMin.Name = "txtSOGMin";
            this.txtSOGMin.Size = new System.Drawing.Size(40, 20);
            this.txtSOGMin.TabIndex = 4;
            this.txtSOGMin.Text = "";
            this.toolTip1.SetToolTip(this.txtSOGMin, "Type minimum Speed Over Ground for target or leave blank for no minimum");
            this.txtSOGMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtSOGMin.TextChanged += new System.EventHandler(this.txtSOGMin_TextChanged);
            // 
            // txtCOGMin
            // 
            this.txtCOGMin.Location = new System.Drawing.Point(80, 76);
            this.txtCOGMin.Name = "txtCOGMin";
            this.txtCOGMin.Size = new System.Drawing.Size(40, 20);
            this.txtCOGMin.TabIndex = 7;
            this.txtCOGMin.Text = "";
            this.toolTip1.SetToolTip(this.txtCOGMin, "Type minimum Course Over Ground for target or leave blank for no minimum");
            this.txtCOGMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtCOGMin.TextChanged += new System.EventHandler(this.txtCOGMin_TextChanged);
            // 
            // txtHDGMin
            // 
            this.txtHDGMin.Location = new System.Drawing.Point(80, 104);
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
            this.txtHDGMax.Location = new System.Drawing.Point(136, 104);
            this.txtHDGMax.Name = "txtHDGMax";
            this.txtHDGMax.Size = new System.Drawing.Size(40, 20);
            this.txtHDGMax.TabIndex = 11;
            this.txtHDGMax.Text = "";
            this.toolTip1.SetToolTip(this.txtHDGMax, "Type maximum True Heading for target or leave blank for no maximum");
            this.txtHDGMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtHDGMax.TextChanged += new System.EventHandler(this.txtHDGMax_TextChanged);
            // 
            // txtCOGMax
            // 
            this.txtCOGMax.Location = new System.Drawing.Point(136, 76);
            this.txtCOGMax.Name = "txtCOGMax";
            this.txtCOGMax.Size = new System.Drawing.Size(40, 20);
            this.txtCOGMax.TabIndex = 8;
            this.txtCOGMax.Text = "";
            this.toolTip1.SetToolTip(this.txtCOGMax, "Type maximum Course Over Ground or leave blank for no maximum");
            this.txtCOGMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtCOGMax.TextChanged += new System.EventHandler(this.txtCOGMax_TextChanged);
            // 
            // txtSOGMax
            // 
            this.txtSOGMax.Location = new System.Drawing.Point(136, 48);
            this.txtSOGMax.Name = "txtSOGMax";
            this.txtSOGMax.Size = new System.Drawing.Size(40, 20);
            this.txtSOGMax.TabIndex = 5;
            this.txtSOGMax.Text = "";
            this.toolTip1.SetToolTip(this.txtSOGMax, "Type maximum Speed Over Ground for target or leave blank for no maximum");
            this.txtSOGMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtSOGMax.TextChanged += new System.EventHandler(this.txtSOGMax_TextChanged);
            // 
            // lblMax
            // 
            this.lblMax.Location = new System.Drawing.Point(136, 28);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(40, 16);
            this.lblMax.TabIndex = 2;
            this.lblMax.Text = "Max";
            // 
            // lblMin
            // 
            this.lblMin.Location = new System.Drawing.Point(80, 28);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(40, 16);
            this.lblMin.TabIndex = 1;
            this.lblMin.Text = "Min";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "SOG:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.TabIndex = 6;
            this.label2.Text = "COG:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.TabIndex = 9;
            this.label3.Text = "HDG:";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SpeedDirectionControl
            // 
            this.Caption = "Speed and direction";
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.txtHDGMax);
            this.Controls.Add(this.txtCOGMax);
            this.Controls.Add(this.txtSOGMax);
            this.Controls.Add(this.txtHDGMin);
            this.Controls.Add(this.txtCOGMin);
            this.Controls.Add(this.txtSOGMin);
            this.Name = "SpeedDirectionControl";
            this.Size = new System.Drawing.Size(196, 136);
            this.Controls.SetChildIndex(this.txtSOGMin, 0);
            this.Controls.SetChildIndex(this.lblFilterCaption, 0);
            this.Controls.SetChildIndex(this.txtCOGMin, 0);
            this.Controls.SetChildIndex(this.txtHDGMin, 0);
            this.Controls.SetChildIndex(this.txtSOGMax, 0);
            this.Controls.SetChildIndex(this.txtCOGMax, 0);
            this.Controls.SetChildIndex(this.txtHDGMax, 0);
            this.Controls.SetChildIndex(this.lblMin, 0);
            this.Controls.SetChildIndex(this.lblMax, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Lets through only digits, backspace and characters of the current culture's currency
		/// decimal separator. Any other key, including minus, is swallowed because Handled stays
		/// true.
		/// </summary>
		private void txt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;

			if ("1234567890".IndexOf(e.KeyChar) >= 0)
			{
				e.Handled = false;
				return;
			}

			if (e.KeyChar == (char)Keys.Back)
			{
				e.Handled = false;
				return;
			}

			if (NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator.IndexOf(e.KeyChar) >= 0)
			{
				e.Handled = false;
			}
		}

		/// <summary>
		/// Parses the min box with the current culture. A value above an active maximum gets an
		/// error and is stored as -1 (for example, min 12 against max 10). An empty box clears the
		/// error and also stores -1, while unparseable text shows an error.
		/// </summary>
		private void ValidateMin(TextBox min, TextBox max, ref double minval, double maxval)
		{
			try
			{
				double d = double.Parse(min.Text);
				if (maxval >= 0 && d > maxval)
				{
					errorProvider.SetError(min, "Minimum value cannot be less than maximum value");
					minval = -1;
				}
				else
				{
					errorProvider.SetError(min, null);
					minval = d;
				}
			}
			catch (FormatException)
			{
				if (min.Text.Trim().Length == 0)
					errorProvider.SetError(min, null);
				else
					errorProvider.SetError(min, "Not a valid number");
				minval = -1;
			}
		}


		/// <summary>
		/// Mirror of ValidateMin for the max box: it rejects values below an active minimum and
		/// uses the same -1 and error rules.
		/// </summary>
		private void ValidateMax(TextBox min, TextBox max, double minval, ref double maxval)
		{
			try
			{
				double d = double.Parse(max.Text);
				if (minval >= 0 && d < minval)
				{
					errorProvider.SetError(max, "Maximum value cannt be less than minimum value");
					maxval = -1;
				}
				else
				{
					errorProvider.SetError(max, null);
					maxval = d;
				}
			}
			catch (FormatException)
			{
				if (max.Text.Trim().Length == 0)
					errorProvider.SetError(max, null);
				else
					errorProvider.SetError(max, "Not a valid number");
				maxval = -1;
			}
		}

		#region Event handlers

		private void txtSOGMin_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMin(txtSOGMin, txtSOGMax, ref sog_min, sog_max);
		}

		private void txtSOGMax_TextChanged(object sender, System.EventArgs e)
		{
			// The min is revalidated after the max so that an earlier min error clears once the
			// max allows it. For example, min 12 rejected against max 10 is accepted when max
			// becomes 15, because ValidateMax compares 15 with the stored -1.
			ValidateMax(txtSOGMin, txtSOGMax, sog_min, ref sog_max);
			ValidateMin(txtSOGMin, txtSOGMax, ref sog_min, sog_max);
		}

		private void txtCOGMin_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMin(txtCOGMin, txtCOGMax, ref cog_min, cog_max);
		}

		private void txtCOGMax_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMax(txtCOGMin, txtCOGMax, cog_min, ref cog_max);
			ValidateMin(txtCOGMin, txtCOGMax, ref cog_min, cog_max);
		}

		private void txtHDGMin_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMin(txtHDGMin, txtHDGMax, ref hdg_min, hdg_max);		
	
		}

		private void txtHDGMax_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMax(txtHDGMin, txtHDGMax, hdg_min, ref hdg_max);		
			ValidateMin(txtHDGMin, txtHDGMax, ref hdg_min, hdg_max);
		}

		#endregion



		/// <summary>
		/// Adds the speed_direction filter if it is absent, then configures only the first entry
		/// with that ID. Unset bounds are written out as -1, which ReadConfig turns back into an
		/// empty box.
		/// </summary>
		public override void GetConfig(FilterSet filterset)
		{
			if (!filterset.Contains("speed_direction"))
				filterset.Add("speed_direction");

			foreach (FilterInfo fi in filterset.Filters)
			{
				if (fi.ID.Equals("speed_direction"))
				{
					Hashtable config = new Hashtable();
					config.Add("maxsog", ENFormat.DoubleToString(sog_max, "0.0"));
					config.Add("minsog", ENFormat.DoubleToString(sog_min, "0.0"));

					config.Add("maxcog", ENFormat.DoubleToString(cog_max, "0.0"));
					config.Add("mincog", ENFormat.DoubleToString(cog_min, "0.0"));

					config.Add("maxhdg", ENFormat.DoubleToString(hdg_max, "0"));
					config.Add("minhdg", ENFormat.DoubleToString(hdg_min, "0"));
					fi.Filter.SetConfiguration(config);

					break;
				}
			}
		}

		/// <summary>
		/// Missing or empty text gives -1 and an empty box; a parsed negative value is stored but
		/// shown as an empty box. Setting Text raises TextChanged when the text actually changes,
		/// so the validators run and may overwrite val from the box's formatted text.
		/// </summary>
		private void ReadConfig(ref double val, TextBox ctl, string strval, string fmt)
		{
			if (strval == null || strval.Equals(""))
			{
				val = -1;
				ctl.Text = "";
			}
			else
			{
				val = ENFormat.StringToDouble(strval);
				ctl.Text = val >= 0 ? val.ToString(fmt) : "";
			}
		}

		public override void SetConfig(FilterSet filterset)
		{
			base.SetConfig(filterset);

			foreach (FilterInfo fi in filterset.Filters)
			{
				if (fi.ID.Equals("speed_direction"))
				{
					// Minimums are reset before the maximums are read, so each max box's
					// TextChanged validation compares against no minimum rather than a stale one
					// from the previous configuration.
					sog_min = cog_min = hdg_min = -1;
					ReadConfig(ref sog_max, txtSOGMax, fi.Filter.Configuration["maxsog"] as string, "0.0");
					ReadConfig(ref sog_min, txtSOGMin, fi.Filter.Configuration["minsog"] as string, "0.0");
					
					ReadConfig(ref cog_max, txtCOGMax, fi.Filter.Configuration["maxcog"] as string, "0.0");
					ReadConfig(ref cog_min, txtCOGMin, fi.Filter.Configuration["mincog"] as string, "0.0");

					ReadConfig(ref hdg_max, txtHDGMax, fi.Filter.Configuration["maxhdg"] as string, "0");
					ReadConfig(ref hdg_min, txtHDGMin, fi.Filter.Configuration["minhdg"] as string, "0");
					break;
				}
			}
		}
	}
}
