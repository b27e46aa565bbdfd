/*
 * Takes optional minimum and maximum width, length and draught in metres and keeps them in six
 * fields, where -1 means no limit. Key presses are limited to digits, backspace and the decimal
 * separator. Each box's TextChanged handler parses the box, checks it against its paired limit and
 * reports problems through the ErrorProvider. SetConfig loads the set's "dimensions" filter into
 * the fields and boxes, and GetConfig writes all six values back, creating that filter if it is
 * absent.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.Ais.Filtering.Filters;
using Taltezo.UI.Controls;
using Taltezo.Services.i18n;

namespace Taltezo.UI.Controls.AisFilters
{
	public class DimensionsControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private System.Windows.Forms.TextBox txtWidthMin;
		private System.Windows.Forms.TextBox txtLengthMin;
		private System.Windows.Forms.TextBox txtDraughtMin;
		private System.Windows.Forms.TextBox txtWidthMax;
		private System.Windows.Forms.TextBox txtLengthMax;
		private System.Windows.Forms.TextBox txtDraughtMax;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ErrorProvider errorProvider;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private double min_width=-1, max_width=-1;
		private double min_length=-1, max_length=-1;
		private double min_draught=-1, max_draught=-1;

		public DimensionsControl()
		{
			//
			// Required for Windows Form Designer support
			//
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
				{
					components.Dispose();
				}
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
			this.txtWidthMin = new System.Windows.Forms.TextBox();
			this.txtLengthMin = new System.Windows.Forms.TextBox();
			this.txtDraughtMin = new System.Windows.Forms.TextBox();
			this.txtWidthMax = new System.Windows.Forms.TextBox();
			this.txtLengthMax = new System.Windows.Forms.TextBox();
			this.txtDraughtMax = new System.Windows.Forms.TextBox();
			this.lblMin = new System.Windows.Forms.Label();
			this.lblMax = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// lblFilterCaption
			// 
			this.lblFilterCaption.Name = "lblFilterCaption";
			this.lblFilterCaption.Size = new System.Drawing.Size(184, 16);
			this.lblFilterCaption.Text = "Target dimensions";
			// 
			// txtWidthMin
			// 
			this.txtWidthMin.Location = new System.Drawing.Point(88, 52);
			this.txtWidthMin.Name = "txtWidthMin";
			this.txtWidthMin.Size = new System.Drawing.Size(40, 20);
			this.txtWidthMin.TabIndex = 4;
			this.txtWidthMin.Text = "";
			this.toolTip1.SetToolTip(this.txtWidthMin, "Type the minimum width of the target or leave blank to set no minimum width");
			this.txtWidthMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtWidthMin.TextChanged += new System.EventHandler(this.txtWidthMin_TextChanged);
			// 
			// txtLengthMin
			// 
			this.txtLengthMin.Location = new System.Drawing.Point(88, 80);
			this.txtLengthMin.Name = "txtLengthMin";
			this.txtLengthMin.Size = new System.Drawing.Size(40, 20);
			this.txtLengthMin.TabIndex = 7;
			this.txtLengthMin.Text = "";
			this.toolTip1.SetToolTip(this.txtLengthMin, "Type the minimum length of the target or leave blank for no minimum length");
			this.txtLengthMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtLengthMin.TextChanged += new System.EventHandler(this.txtLengthMin_TextChanged);
			// 
			// txtDraughtMin
			// 
			this.txtDraughtMin.Location = new System.Drawing.Point(88, 108);
			this.txtDraughtMin.Name = "txtDraughtMin";
			this.txtDraughtMin.Size = new System.Drawing.Size(40, 20);
			this.txtDraughtMin.TabIndex = 10;
			this.txtDraughtMin.Text = "";
			this.toolTip1.SetToolTip(this.txtDraughtMin, "Type minimum draught for the target or leave blank for no minimum");
			this.txtDraughtMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtDraughtMin.TextChanged += new System.EventHandler(this.txtDraughtMin_TextChanged);
			// 
			// txtWidthMax
			// 
			this.txtWidthMax.Location = new System.Drawing.Point(136, 52);
			this.txtWidthMax.Name = "txtWidthMax";
			this.txtWidthMax.Size = new System.Drawing.Size(40, 20);
			this.txtWidthMax.TabIndex = 5;
			this.txtWidthMax.Text = "";
			this.toolTip1.SetToolTip(this.txtWidthMax, "Type the maximum width of the target or leave blank for no maximum");
			this.txtWidthMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtWidthMax.TextChanged += new System.EventHandler(this.txtWidthMax_TextChanged);
			// 
			// txtLengthMax
			// 
			this.txtLengthMax.Location = new System.Drawing.Point(136, 80);
			this.txtLengthMax.Name = "txtLengthMax";
			this.txtLengthMax.Size = new System.Drawing.Size(40, 20);
			this.txtLengthMax.TabIndex = 8;
			this.txtLengthMax.Text = "";
			this.toolTip1.SetToolTip(this.txtLengthMax, "Type the maximum length of the target or leave blank for no maximum");
			this.txtLengthMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtLengthMax.TextChanged += new System.EventHandler(this.txtLengthMax_TextChanged);
			// 
			// txtDraughtMax
			// 
			this.txtDraughtMax.Location = new System.Drawing.Point(136, 108);
			this.txtDraughtMax.Name = "txtDraughtMax";
			this.txtDraughtMax.Size = new System.Drawing.Size(40, 20);
			this.txtDraughtMax.TabIndex = 11;
			this.txtDraughtMax.Text = "";
			this.toolTip1.SetToolTip(this.txtDraughtMax, "Type maximum draught for the target or leave blank for no maximum");
			this.txtDraughtMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtDraughtMax.TextChanged += new System.EventHandler(this.txtDraughtMax_TextChanged);
			// 
			// lblMin
			// 
			this.lblMin.Location = new System.Drawing.Point(88, 32);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(40, 16);
			this.lblMin.TabIndex = 1;
			this.lblMin.Text = "Min";
			// 
			// lblMax
			// 
			this.lblMax.Location = new System.Drawing.Point(136, 32);
			this.lblMax.Name = "lblMax";
			this.lblMax.Size = new System.Drawing.Size(40, 16);
			this.lblMax.TabIndex = 2;
			this.lblMax.Text = "Max";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Width [m]:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Length [m]:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 108);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(68, 16);
			this.label3.TabIndex = 9;
			this.label3.Text = "Draught [m]:";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// DimensionsControl
			// 
			this.Caption = "Target dimensions";
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblMax);
			this.Controls.Add(this.lblMin);
			this.Controls.Add(this.txtDraughtMax);
			this.Controls.Add(this.txtLengthMax);
			this.Controls.Add(this.txtWidthMax);
			this.Controls.Add(this.txtDraughtMin);
			this.Controls.Add(this.txtLengthMin);
			this.Controls.Add(this.txtWidthMin);
			this.Name = "DimensionsControl";
			this.Size = new System.Drawing.Size(192, 140);
			this.Controls.SetChildIndex(this.txtWidthMin, 0);
			this.Controls.SetChildIndex(this.lblFilterCaption, 0);
			this.Controls.SetChildIndex(this.txtLengthMin, 0);
			this.Controls.SetChildIndex(this.txtDraughtMin, 0);
			this.Controls.SetChildIndex(this.txtWidthMax, 0);
			this.Controls.SetChildIndex(this.txtLengthMax, 0);
			this.Controls.SetChildIndex(this.txtDraughtMax, 0);
			this.Controls.SetChildIndex(this.lblMin, 0);
			this.Controls.SetChildIndex(this.lblMax, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each key is blocked by default, and only digits, backspace (character 8) and characters
		/// of the current culture's currency decimal separator are let through. A minus sign is
		/// refused, so a typed value cannot collide with the -1 sentinel.
		/// </summary>
		private void txt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
			// OK if numeric
			if("1234567890".IndexOf(e.KeyChar)>=0) 
			{
				e.Handled = false;
			}
			// Or if backspace
			else if(e.KeyChar == (char) 8) 
			{
				e.Handled = false;
			} 
			// Or if decimal delimiter
			else if (System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator.IndexOf(e.KeyChar) >= 0) 
			{
				e.Handled = false;
			}
		}

		/// <summary>
		/// Parses the minimum box into minval. A minimum above a set maximum is flagged and left
		/// unset: with max 100, typing 150 shows an error and sets minval to -1, so the maximum
		/// check then sees no minimum. Editing a maximum also rechecks its minimum, while an error
		/// on a maximum box stays until that box changes.
		/// </summary>
		private void ValidateMin(TextBox min, TextBox max, ref double minval, double maxval)
		{
			try 
			{
				double d = double.Parse(min.Text);
				if(maxval >= 0 && d > maxval) 
				{
					errorProvider.SetError(min, "Minimum value cannot be greater than maximum value");
					minval=-1;
				} else 
				{
					errorProvider.SetError(min,null);
					minval = d;
				}
			} 
			catch (System.FormatException ex) 
			{
				// An empty box also fails to parse. Blank means no limit, so its error is cleared
				// rather than set, and in both cases the field drops to -1.
				if(min.Text.Trim().Length == 0) 
				{
					errorProvider.SetError(min,null);
				} else 
				{
					errorProvider.SetError(min, "Not a valid number");
				}
				minval = -1;
			}
		}
		private void ValidateMax(TextBox min, TextBox max, double minval, ref double maxval)
		{
			try 
			{
				double d = double.Parse(max.Text);
				// A limit is compared only when it is 0 or more. For example, with min 10, typing
				// 5 here flags the box and sets the maximum to -1, so the minimum check that
				// follows sees no maximum.
				if(minval >= 0 && d < minval) 
				{
					errorProvider.SetError(max, "Maximum value cannt be less than minimum value");
					maxval=-1;
				} else 
				{
					errorProvider.SetError(max,null);
					maxval = d;
				}
			} 
			catch (System.FormatException ex) 
			{
				if(max.Text.Trim().Length == 0) 
				{
					errorProvider.SetError(max,null);
				} else 
				{
					errorProvider.SetError(max, "Not a valid number");
				}
				maxval = -1;
			}
		}

		/// <summary>
		/// Setting Text runs the box's TextChanged handler whenever the text differs, and that
		/// handler re-parses the shown text into the same field. With format "0", a stored 12.6
		/// shows as 13, and the field becomes 13 unless the value clashes with its paired limit.
		/// </summary>
		private void ReadConfig(ref double val, TextBox ctl, string strval, String fmt)
		{
			if(strval==null || strval.Equals("")) 
			{
				val = -1;
				ctl.Text="";
			} else 
			{
				val = ENFormat.StringToDouble(strval);
				ctl.Text = (val>=0)?val.ToString(fmt):"";
			}
		}

		public override void SetConfig(FilterSet filterset)
		{
			base.SetConfig (filterset);

			// Only the first filter with ID "dimensions" is read. If there is none, the fields and
			// boxes keep their current values.
			foreach(FilterInfo fi in filterset.Filters) 
			{
				if(fi.ID.Equals("dimensions")) 
				{
					// Minimums are reset before the maximums load, so the handler that each
					// maximum box runs does not check against a minimum left from the previous
					// config. Maximums load first so each minimum is then checked against its new
					// maximum.
					min_width = min_length = min_draught = -1;
					ReadConfig(ref max_width, txtWidthMax, fi.Filter.Configuration["maxwidth"] as string, "0");
					ReadConfig(ref min_width, txtWidthMin, fi.Filter.Configuration["minwidth"] as string, "0");
					ReadConfig(ref max_length, txtLengthMax, fi.Filter.Configuration["maxlength"] as string, "0");
					ReadConfig(ref min_length, txtLengthMin, fi.Filter.Configuration["minlength"] as string, "0");
					ReadConfig(ref max_draught, txtDraughtMax, fi.Filter.Configuration["maxdraught"] as string, "0.0");
					ReadConfig(ref min_draught, txtDraughtMin, fi.Filter.Configuration["mindraught"] as string, "0.0");
					break;
				}
			}
		}

		public override void GetConfig(FilterSet filterset)
		{
			// OK. Add a dimensions filter if none exists
			if(!filterset.Contains("dimensions")) 
			{
				filterset.Add("dimensions");
			}
			// Set config
			foreach(FilterInfo fi in filterset.Filters) 
			{
				if(fi.ID.Equals("dimensions")) 
				{
					// These keys are the same ones SetConfig reads, so each saved value loads back
					// into its own box. Unset limits are handed to ENFormat as -1.
					Hashtable config = new Hashtable();
					config.Add("maxwidth", ENFormat.DoubleToString(max_width,"0"));
					config.Add("minwidth", ENFormat.DoubleToString(min_width,"0"));
					config.Add("maxlength", ENFormat.DoubleToString(max_length,"0"));
					config.Add("minlength", ENFormat.DoubleToString(min_length,"0"));
					config.Add("maxdraught", ENFormat.DoubleToString(max_draught,"0.0"));
					config.Add("mindraught", ENFormat.DoubleToString(min_draught,"0.0"));
					fi.Filter.SetConfiguration(config);
					break;
				}
			}
		}

		private void txtWidthMin_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMin(txtWidthMin, txtWidthMax, ref min_width, max_width);
		}

		private void txtWidthMax_TextChanged(object sender, System.EventArgs e)
		{
			// The maximum is checked first, then the minimum is rechecked against the new maximum.
			// For example, if min 150 was flagged against max 100 and the maximum is raised to
			// 200, ValidateMax sees no minimum and accepts 200, then ValidateMin accepts 150 and
			// clears its error.
			ValidateMax(txtWidthMin, txtWidthMax, min_width, ref max_width);
			ValidateMin(txtWidthMin, txtWidthMax, ref min_width, max_width);
		}

		private void txtLengthMin_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMin(txtLengthMin, txtLengthMax, ref min_length, max_length);
		}

		private void txtLengthMax_TextChanged(object sender, System.EventArgs e)
		{
			// The same order is used as for the width pair.
			ValidateMax(txtLengthMin, txtLengthMax, min_length, ref max_length);
			ValidateMin(txtLengthMin, txtLengthMax, ref min_length, max_length);
		}

		private void txtDraughtMin_TextChanged(object sender, System.EventArgs e)
		{
			ValidateMin(txtDraughtMin, txtDraughtMax, ref min_draught, max_draught);
		}

		private void txtDraughtMax_TextChanged(object sender, System.EventArgs e)
		{
			// The same order is used as for the width pair.
			ValidateMax(txtDraughtMin, txtDraughtMax, min_draught, ref max_draught);
			ValidateMin(txtDraughtMin, txtDraughtMax, ref min_draught, max_draught);
		}

	}
}
