/*
 * Edits an optional speed-over-ground range in knots through two text boxes, kept in sog_min and
 * sog_max. Keystrokes are filtered and every text change re-parses the box, flagging invalid or
 * crossed bounds with the error provider. GetConfig writes the bounds into the "sog" filter of a
 * FilterSet under the maxsog and minsog keys. SetConfig reads them back into the fields and the
 * boxes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.i18n;

namespace Taltezo.UI.Controls.AisFilters
{
	public class SOGControl : FilterControl
	{
        private TextBox txtSOGMin;
        private TextBox txtSOGMax;
        private Label lblMax;
        private Label lblMin;
        private Label label1;
        private ToolTip toolTip1;
        private ErrorProvider errorProvider;
        private IContainer components;

        /// <summary>
        /// -1 marks an absent or rejected bound: the validators and ReadConfig write -1 in those
        /// cases, and the comparisons test for &gt;= 0.
        /// </summary>
        private double sog_min = -1;
        private double sog_max = -1;

        public SOGControl()
        {
            InitializeComponent();
        }

       protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.txtSOGMin = new System.Windows.Forms.TextBox();
            this.txtSOGMax = new System.Windows.Forms.TextBox();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // lblFilterCaption
            // 
            this.lblFilterCaption.Name = "lblFilterCaption";
            this.lblFilterCaption.Size = new System.Drawing.Size(188, 16);
            this.lblFilterCaption.Text = "Speed Over Ground";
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
            this.label1.Text = "SOG (kn):";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SOGControl
            // 
            this.Caption = "Speed Over Ground";
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.txtSOGMax);
            this.Controls.Add(this.txtSOGMin);
            this.Name = "SOGControl";
            this.Size = new System.Drawing.Size(196, 92);
            this.Controls.SetChildIndex(this.txtSOGMin, 0);
            this.Controls.SetChildIndex(this.lblFilterCaption, 0);
            this.Controls.SetChildIndex(this.txtSOGMax, 0);
            this.Controls.SetChildIndex(this.lblMin, 0);
            this.Controls.SetChildIndex(this.lblMax, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);

		}
        #endregion
        
        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key is discarded unless it matches below: digits, backspace (character 8) or a
            // character of the current culture's currency decimal separator, so a minus sign
            // cannot be typed.
            e.Handled = true;
            if ("1234567890".IndexOf(e.KeyChar) >= 0)
            {
                e.Handled = false;
            }
            else if (e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else if (NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator.IndexOf(e.KeyChar) >= 0)
            {
                e.Handled = false;
            }
        }

        private void ValidateMin(TextBox min, TextBox max, ref double minval, double maxval)
        {
            try
            {
                // double.Parse uses the current culture and throws FormatException on blank or
                // malformed text. A maxval of -1 accepts any minimum; with max 10, typing 12 flags
                // an error and leaves sog_min at -1.
                double vmin = double.Parse(min.Text);
                if ((maxval >= 0) && (vmin > maxval))
                {
                    errorProvider.SetError(min, "Minimum value cannot be greater than maximum value");
                    minval = -1;
                }
                else
                {
                    errorProvider.SetError(min, null);
                    minval = vmin;
                }
            }
            catch (FormatException)
            {
                // Blank text means no bound and clears the error; other unparsable text is
                // flagged.
                if (min.Text.Trim().Length == 0)
                {
                    errorProvider.SetError(min, null);
                }
                else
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
                double vmax = double.Parse(max.Text);
                if ((minval >= 0) && (vmax < minval))
                {
                    errorProvider.SetError(max, "Maximum value cannt be less than minimum value");
                    maxval = -1;
                }
                else
                {
                    errorProvider.SetError(max, null);
                    maxval = vmax;
                }
            }
            catch (FormatException)
            {
                if (max.Text.Trim().Length == 0)
                {
                    errorProvider.SetError(max, null);
                }
                else
                {
                    errorProvider.SetError(max, "Not a valid number");
                }
                maxval = -1;
            }
        }

        private void txtSOGMin_TextChanged(object sender, EventArgs e)
        {
            ValidateMin(txtSOGMin, txtSOGMax, ref sog_min, sog_max);
        }

        private void txtSOGMax_TextChanged(object sender, EventArgs e)
        {
            // The maximum is checked against the current minimum first, then the minimum is
            // rechecked against the result. With min 12 and max typed as 10, ValidateMax rejects
            // 10 and sets sog_max to -1, so ValidateMin then accepts 12.
            ValidateMax(txtSOGMin, txtSOGMax, sog_min, ref sog_max);
            ValidateMin(txtSOGMin, txtSOGMax, ref sog_min, sog_max);
        }

        public override void GetConfig(Taltezo.Services.Ais.Filtering.FilterSet filterset)
        {
            // Adds the "sog" entry when absent, so the loop below has an entry to configure.
            if (!filterset.Contains("sog"))
            {
                filterset.Add("sog");
            }

            foreach (Taltezo.Services.Ais.Filtering.FilterInfo info in filterset.Filters)
            {
                if (info.ID.Equals("sog"))
                {
                    Hashtable param = new Hashtable();
                    // Both bounds are written with one decimal place, and an unset bound is passed
                    // through as -1.
                    param.Add("maxsog", ENFormat.DoubleToString(sog_max, "0.0"));
                    param.Add("minsog", ENFormat.DoubleToString(sog_min, "0.0"));
                    info.Filter.SetConfiguration(param);
                    break;
                }
            }
        }

        private void ReadConfig(ref double val, TextBox ctl, string strval, string fmt)
        {
            // Null or empty clears the bound, and a negative parsed value leaves the box blank.
            // Setting ctl.Text raises that box's TextChanged handler when the text changes, and
            // the handler re-parses and validates against the other bound.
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

        public override void SetConfig(Taltezo.Services.Ais.Filtering.FilterSet filterset)
        {
            base.SetConfig(filterset);
            foreach (Taltezo.Services.Ais.Filtering.FilterInfo info in filterset.Filters)
            {
                if (info.ID.Equals("sog"))
                {
                    // Clearing sog_min first keeps the validation raised by filling the max box
                    // from comparing the new maximum with the old minimum. The minimum is then
                    // loaded and checked against the new maximum.
                    sog_min = -1;
                    ReadConfig(ref sog_max, txtSOGMax, info.Filter.Configuration["maxsog"] as string, "0.0");
                    ReadConfig(ref sog_min, txtSOGMin, info.Filter.Configuration["minsog"] as string, "0.0");
                    break;
                }
            }
        }
	}
}
