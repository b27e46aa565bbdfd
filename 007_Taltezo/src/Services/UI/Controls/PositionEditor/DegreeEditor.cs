/*
 * Edits one angle as a hemisphere letter plus degree, minute and second text boxes, or as degrees
 * and decimal minutes when DecimalMinutes is set. The Degrees getter builds a signed value from
 * the box texts. The Degrees setter goes through Radians, which splits the value with Sexagesimal,
 * rewrites every box and raises ValueChanged once. Per-box key and validation handlers filter
 * typed characters, step values with the arrow keys and clamp and pad the text when focus leaves.
 * Each mode setter reads Degrees first and writes it back afterwards, so the boxes are reformatted
 * for the new layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;

namespace Taltezo.UI.Controls.PositionEditor
{
	/// <summary>
	/// Summary description for DegreeEditor.
	/// </summary>
	public class DegreeEditor : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Event handler controlling this instance.
        /// </summary>
        public event System.EventHandler ValueChanged;

		/// <summary>
		/// Selects the latitude rules (cap 90, N/S, two-digit degrees) when true and the longitude
		/// rules (cap 180, E/W, three-digit degrees) when false.
		/// </summary>
		private bool     latitude        = true;
		/// <summary>
		/// True only while the Radians setter rewrites the boxes, so text_TextChanged stays quiet
		/// and the setter raises ValueChanged once at the end.
		/// </summary>
		private bool     fieldupdate     = false;
		private bool     decimal_minutes = false;
		/// <summary>
		/// Precision passed to Sexagesimal, chosen by the global Position.CurrentFormat rather than
		/// by this control's decimal_minutes flag.
		/// </summary>
		private int      ndec_decmin     = 5;
		private int      ndec_decsec     = 2;

        /// <summary>
        /// Get the number of decimals used when displaying minutes in
        /// decimal minute format.
        /// </summary>
        public int DecMinDecimals
        {
            get { return ndec_decmin;  }
            set { ndec_decmin = value; }
        }

        /// <summary>
        /// Get the number of decimals used when displaying seconds in
        /// sexagesimal format.
        /// </summary>
		public int DecSecDecimals
		{
			get { return ndec_decsec;  }
			set { ndec_decsec = value; }
		}

		/// <summary>
        /// Display decimal minutes
		/// </summary>
		[Description("Display decimal minutes")]
		public bool DecimalMinutes
		{
			get { return decimal_minutes; }
			set 
			{
				// Captured before the flag changes, while seconds still count. For 10° 30' 36"
				// this gives 10.51, and the write-back then shows 30.6000 minutes in decimal mode.
				double value_before = this.Degrees;

				decimal_minutes = value;
                if (decimal_minutes)
                {
                    // The seconds box is hidden, so the minutes box grows to the seconds width
                    // plus 12 pixels to fit four decimals, and the minute mark moves to follow it.
                    this.txtMinutes.Width = this.txtSeconds.Width + 8 + 4;
                    this.lblMinute.Left = this.txtMinutes.Left + this.txtMinutes.Width + 2;
                    txtSeconds.Visible = false;
                    lblSecond.Visible = false;
                }
                else
                {
                    // Back to sexagesimal: the minutes box takes the degree box width and the
                    // seconds box and mark reappear.
                    this.txtMinutes.Width = this.txtDegrees.Width;
                    this.lblMinute.Left = this.txtMinutes.Left + this.txtMinutes.Width + 2;
                    txtSeconds.Visible = true;
                    lblSecond.Visible = true;
                }

				this.Degrees = value_before;	
			}
		}

        /// <summary>
        /// If this property is set to true, the input is
        /// latitude (range is 0-90) 
        /// </summary>
        [Description("If this property is set to true, the input is latitude (range is 0-90)")]
		public bool LatitudeMode
		{
			get { return latitude;  }
			set
			{ 
				double value_before = this.Degrees;
				latitude = value;
				// Writing the value back reformats the fields. The getter runs before the flag
				// has changed, so the cap and the hemisphere letter it checks belong to the old
				// mode.
				this.Degrees = value_before;
			}
		}

        /// <summary>
        /// If this property is set to true, the input is
        /// longitude (degrees is 0-180) 
        /// </summary>
        [Description("If this property is set to true, the input is longitude (degrees is 0-180)")]
		public bool LongitudeMode
		{
			// Has no state of its own and is always the inverse of LatitudeMode.
			get { return LatitudeMode == false; }
			set { LatitudeMode = (value == false); }
		}

        /// <summary>
        /// The value as degrees
        /// </summary>
		[Description("The value as degrees")]
		public double Degrees
		{
			get
			{
                double degrees = 0;

                // An empty box adds zero. Non-numeric text makes double.Parse throw, and the
                // exception reaches the caller.
                if (this.txtDegrees.Text.Equals("") == false)
                {
                    // Only the degree box is capped, and minutes and seconds are added afterwards,
                    // so latitude 90 with 30 minutes returns 90.5.
                    degrees += System.Math.Min(
                        latitude ? 90 : 180,
                        double.Parse(this.txtDegrees.Text)
                        );
                }

              

                if (this.txtMinutes.Text.Equals("") == false)
                {
                    // Minutes are capped just below 60 and turned into degrees, so "30" adds 0.5.
                    degrees += System.Math.Min(
                        double.Parse(this.txtMinutes.Text), 
                        59.999999
                        ) / 60;
                }

                // In decimal-minute mode the hidden seconds box is ignored, because the minutes
                // text already carries the fraction.
                if (decimal_minutes == false)
                {
                    if (this.txtSeconds.Text.Equals("") == false)
                    {
                        // Seconds become degrees: "36" adds 0.01.
                        degrees += System.Math.Min(59.9999999999, 
                            double.Parse(this.txtSeconds.Text)
                            ) / 3600;
                    }
                }


                // The letter carries the sign. Any text other than N (or E), including an empty
                // box, negates the value, so S 10° 30' gives -10.5.
                if (latitude)
                {
                    if (txtHemisphere.Text.Equals("N") == false)
					{
                        degrees = -degrees;
					}
                }
                else
                {
                    if (txtHemisphere.Text.Equals("E") == false)
                    {
                        degrees = -degrees;
                    }
                }


                return degrees;
			}
			set
			{
                // Writing goes through Radians so all formatting and event raising happens in one
                // place.
                this.Radians = Taltezo.Services.Conversion.Units.DegToRad(value);
            }
		}

        /// <summary>
        /// Return the value as radians.
        /// </summary>
		[Description("Return the value as radians.")]
		public double Radians
		{
			get { return Taltezo.Services.Conversion.Units.DegToRad(this.Degrees);  }
			set
			{
				// Set before any box changes so the TextChanged handlers skip their events during
				// this update.
				this.fieldupdate = true;

                // The letter comes from the sign of the value, and zero counts as N or E.
                this.txtHemisphere.Text = latitude ? 
					((value >= 0) ? "N" : "S") :
					((value >= 0) ? "E" : "W");
				
				// The value is split into whole degrees, minutes and seconds, and the chosen
				// precision applies to the finest part shown.
				Taltezo.Services.Conversion.Sexagesimal sint = new Taltezo.Services.Conversion.Sexagesimal(
                    value, 
                    Taltezo.Services.Conversion.Position.CurrentFormat == Taltezo.Services.Conversion.PositionFormat.DecimalMinutes ? ndec_decmin : ndec_decsec
                    );

                // Padding depends on the mode: 7 shows as "07" for latitude and "007" for
                // longitude.
                this.txtDegrees.Text = sint.Degrees.ToString(latitude ? "00" : "000");

                if (decimal_minutes == false)
				{
					this.txtMinutes.Text = sint.Minutes.ToString("00");
					this.txtSeconds.Text = sint.Seconds.ToString("00.00");
				}
                else
                {
                    // Decimal minutes are rebuilt from the split parts: 30 minutes and 36 seconds
                    // give 30.6, shown as "30.6000".
                    double dm = sint.Minutes + 1.0 / 60.0 * sint.Seconds;
                    this.txtMinutes.Text = dm.ToString("00.0000");
                }

				// Cleared before the event so that handlers changing the boxes again get normal
				// notifications.
				this.fieldupdate = false;

                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}

        private void text_TextChanged(object sender, System.EventArgs e)
        {
            // Raises ValueChanged for every user edit in any box, down to single keystrokes,
            // except during the Radians setter.
            if ((this.ValueChanged != null) && (this.fieldupdate == false)) ValueChanged?.Invoke(this, System.EventArgs.Empty);
        }

        #region Designer generated code

        private System.Windows.Forms.TextBox txtHemisphere;
        private System.Windows.Forms.TextBox txtSeconds;
        private System.Windows.Forms.Label lblMinute;
        private System.Windows.Forms.TextBox txtMinutes;
        private System.Windows.Forms.Label lblDegree;
        private System.Windows.Forms.TextBox txtDegrees;
        private System.Windows.Forms.Label lblSecond;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;




		/// <summary>
		/// Builds the child boxes, fills them for the default latitude mode, then wires the
		/// handlers.
		/// </summary>
		public DegreeEditor()
		{
			// The InitializeComponent() call is required for Windows Form
			// Designer support.
			//
			InitializeComponent();

            double defaultValue = 0;

            // Replaces the designer's three-digit "000" with the latitude format, since latitude
            // is the default.
            this.txtHemisphere.Text = latitude ? "N" : "E";
            this.txtDegrees.Text = defaultValue.ToString(latitude ? "00" : "000");
            this.txtMinutes.Text = defaultValue.ToString("00");
            this.txtSeconds.Text = defaultValue.ToString("00.00");


            // The handlers are attached after the initial texts are set, so construction raises no
            // ValueChanged.
            this.txtDegrees.TextChanged += new System.EventHandler(this.text_TextChanged);
            this.txtMinutes.TextChanged += new System.EventHandler(this.text_TextChanged);
            this.txtSeconds.TextChanged += new System.EventHandler(this.text_TextChanged);
            this.txtHemisphere.TextChanged += new System.EventHandler(this.text_TextChanged);


            // An emptied hemisphere box is refilled once validation has passed.
            this.txtHemisphere.Validated += new System.EventHandler(this.txtHemisphere_Validated);
            // Each inner box forwards its focus to the control itself.
            this.txtDegrees.GotFocus += new System.EventHandler(this.text_GotFocus);
            this.txtHemisphere.GotFocus += new System.EventHandler(this.text_GotFocus);
            this.txtMinutes.GotFocus += new System.EventHandler(this.text_GotFocus);
            this.txtSeconds.GotFocus += new System.EventHandler(this.text_GotFocus);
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
            this.txtSeconds = new System.Windows.Forms.TextBox();
            this.lblMinute = new System.Windows.Forms.Label();
            this.txtMinutes = new System.Windows.Forms.TextBox();
            this.lblDegree = new System.Windows.Forms.Label();
            this.txtDegrees = new System.Windows.Forms.TextBox();
            this.txtHemisphere = new System.Windows.Forms.TextBox();
            this.lblSecond = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtSeconds
            // 
            this.txtSeconds.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSeconds.Location = new System.Drawing.Point(74, 0);
            this.txtSeconds.Name = "txtSeconds";
            this.txtSeconds.Size = new System.Drawing.Size(32, 13);
            this.txtSeconds.TabIndex = 5;
            this.txtSeconds.Text = "00.00";
            this.txtSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSeconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSeconds_KeyPress);
            this.txtSeconds.Validating += new System.ComponentModel.CancelEventHandler(this.txtSeconds_Validating);
            this.txtSeconds.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSeconds_KeyUp);
            this.txtSeconds.Enter += new System.EventHandler(this.txtSeconds_Enter);
            // 
            // lblMinute
            // 
            this.lblMinute.Location = new System.Drawing.Point(64, 0);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(8, 14);
            this.lblMinute.TabIndex = 4;
            this.lblMinute.Text = "\'";
            // 
            // txtMinutes
            // 
            this.txtMinutes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMinutes.Location = new System.Drawing.Point(48, 0);
            this.txtMinutes.Name = "txtMinutes";
            this.txtMinutes.Size = new System.Drawing.Size(14, 13);
            this.txtMinutes.TabIndex = 3;
            this.txtMinutes.Text = "00";
            this.txtMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinutes_KeyPress);
            this.txtMinutes.Validating += new System.ComponentModel.CancelEventHandler(this.txtMinutes_Validating);
            this.txtMinutes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtMinutes_KeyUp);
            this.txtMinutes.Enter += new System.EventHandler(this.txtMinutes_Enter);
            // 
            // lblDegree
            // 
            this.lblDegree.Location = new System.Drawing.Point(38, 0);
            this.lblDegree.Name = "lblDegree";
            this.lblDegree.Size = new System.Drawing.Size(8, 14);
            this.lblDegree.TabIndex = 2;
            this.lblDegree.Text = "°";
            // 
            // txtDegrees
            // 
            this.txtDegrees.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDegrees.Location = new System.Drawing.Point(16, 0);
            this.txtDegrees.Name = "txtDegrees";
            this.txtDegrees.Size = new System.Drawing.Size(20, 13);
            this.txtDegrees.TabIndex = 1;
            this.txtDegrees.Text = "000";
            this.txtDegrees.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDegrees.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDegrees_KeyPress);
            this.txtDegrees.Validating += new System.ComponentModel.CancelEventHandler(this.txtDegrees_Validating);
            this.txtDegrees.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtDegrees_KeyUp);
            this.txtDegrees.Enter += new System.EventHandler(this.txtDegrees_Enter);
            // 
            // txtHemisphere
            // 
            this.txtHemisphere.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtHemisphere.Location = new System.Drawing.Point(2, 0);
            this.txtHemisphere.Name = "txtHemisphere";
            this.txtHemisphere.Size = new System.Drawing.Size(12, 13);
            this.txtHemisphere.TabIndex = 0;
            this.txtHemisphere.Text = "N";
            this.txtHemisphere.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHemisphere_KeyPress);
            this.txtHemisphere.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtHemisphere_KeyUp);
            this.txtHemisphere.Enter += new System.EventHandler(this.txtHemisphere_Enter);
            // 
            // lblSecond
            // 
            this.lblSecond.Location = new System.Drawing.Point(108, 0);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(8, 14);
            this.lblSecond.TabIndex = 6;
            this.lblSecond.Text = "\"";
            // 
            // DegreeEditor
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.txtHemisphere);
            this.Controls.Add(this.txtDegrees);
            this.Controls.Add(this.txtMinutes);
            this.Controls.Add(this.txtSeconds);
            this.Controls.Add(this.lblSecond);
            this.Controls.Add(this.lblDegree);
            this.Controls.Add(this.lblMinute);
            this.Name = "DegreeEditor";
            this.Size = new System.Drawing.Size(118, 14);
            this.EnabledChanged += new System.EventHandler(this.DegreeEditor_EnabledChanged);
            this.ResumeLayout(false);

		}
		#endregion

		private void txtHemisphere_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Every key is swallowed. Only the two letters valid for the mode replace the text, in
			// either case, and all other keys leave the box unchanged.
			e.Handled = true;
			if (this.latitude)
			{
                if ((e.KeyChar == 'n') || (e.KeyChar == 'N')) this.txtHemisphere.Text = "N";
                if ((e.KeyChar == 's') || (e.KeyChar == 'S')) this.txtHemisphere.Text = "S";
			}
			else
			{
				if ((e.KeyChar == 'e') || (e.KeyChar == 'E')) this.txtHemisphere.Text = "E";
				if ((e.KeyChar == 'w') || (e.KeyChar == 'W')) this.txtHemisphere.Text = "W";
			}
		}

		private void txtDegrees_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            e.Handled = true;

            if ((e.KeyChar >= '0') && (e.KeyChar <= '9')) e.Handled = false;
            // Only digits get through, and once the text is longer than five characters even
            // digits are blocked.
            if (this.txtDegrees.Text.Length > 5) e.Handled = true;
		}

		private void txtDegrees_Enter(object sender, System.EventArgs e)
		{
			this.txtDegrees.SelectAll();
		}

		/// <summary>
		/// On leaving the box, empty text becomes 0, values over the cap are replaced by the cap,
		/// and others are padded, so "7" becomes "07" for latitude.
		/// </summary>
		private void txtDegrees_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.txtDegrees.Text.Equals("")) this.txtDegrees.Text = "0";
			// int.Parse throws if the text is not a whole number.
			int deg = int.Parse(this.txtDegrees.Text);
			if (deg > (latitude ? 90 : 180))
			{
                this.txtDegrees.Text = (latitude ? "90" : "180");
			}
			else
			{
				this.txtDegrees.Text = deg.ToString(latitude ? "00" : "000");
			}
		}

		private void txtDegrees_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Up and Down step by one degree within 0 to the cap, then select all so the next
			// keystroke replaces the text.
			if(e.KeyCode == System.Windows.Forms.Keys.Up)
			{
				int deg = int.Parse(this.txtDegrees.Text);
				deg ++;
				if (deg > (latitude ? 90 : 180)) deg = (latitude ? 90 : 180);
				this.txtDegrees.Text = deg.ToString(latitude ? "00" : "000");
				this.txtDegrees.SelectAll();
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Down)
			{
				int deg = int.Parse(this.txtDegrees.Text);
				deg --;
				if (deg < 0) deg = 0;
				this.txtDegrees.Text = deg.ToString(latitude ? "00" : "000");
				this.txtDegrees.SelectAll();
			}
		}

		private void txtMinutes_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9')) e.Handled = false;
            // Lets backspace through as well as digits.
            if (e.KeyChar == 8) e.Handled = false; // backspace allowed
			// The separator comes from ENFormat.FrameworkCulture and is accepted only in
			// decimal-minute mode.
			if (this.decimal_minutes)
			{
                foreach (char separator in ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator.ToCharArray())
                {
                    if (e.KeyChar == separator) e.Handled = false;
                }
			}
			
			// Typing stops once the text is longer than ten characters, which leaves room for the
			// four decimals.
			if (this.txtMinutes.Text.Length > 10) e.Handled = true;
		}

		private void txtMinutes_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			/*
			 * Handle up and down-key presses
			 */
			if (e.KeyCode == System.Windows.Forms.Keys.Up)
			{
				// Minutes step by one and are clamped to the range 0 to just under 60, then
				// formatted for the current mode.
				double m = double.Parse(this.txtMinutes.Text);
				
				m ++;
				if (m > 59.9999999999) m = 59.9999999999;
				this.txtMinutes.Text = m.ToString(this.decimal_minutes ? "00.0000" : "00");
				this.txtMinutes.SelectAll();
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Down)
			{
				double m = double.Parse(this.txtMinutes.Text);
				m --;
				if (m < 0) m = 0;
				this.txtMinutes.Text = m.ToString(this.decimal_minutes ? "00.0000" : "00");
				this.txtMinutes.SelectAll();
			}
		}

		private void txtMinutes_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Empty or blank text becomes 0, and the value is clamped to the same range as the
			// arrow keys and reformatted for the mode.
			if (this.txtMinutes.Text.Trim().Equals("")) this.txtMinutes.Text = "0";
			double m = double.Parse(this.txtMinutes.Text);
			if (m < 0) m = 0;
			if (m > 59.9999999999) m = 59.9999999999;
			this.txtMinutes.Text = m.ToString(this.decimal_minutes ? "00.0000" : "00");
		}

		private void txtMinutes_Enter(object sender, System.EventArgs e)
		{
			this.txtMinutes.SelectAll();
		}

		private void txtSeconds_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;

            if ((e.KeyChar >= '0') && (e.KeyChar <= '9')) e.Handled = false;
            if (e.KeyChar == 8) e.Handled = false; // backspace allowed
            // The seconds box always accepts the separator, since seconds are shown with two
            // decimals.
            foreach (char separator in ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator.ToCharArray())
            {
                if (e.KeyChar == separator) e.Handled = false;
            }


            // Blocks further characters once the text is longer than five, which is the width of
            // "00.00".
            if (this.txtSeconds.Text.Length > 5) e.Handled = true;
		}

		private void txtSeconds_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			/*
			 * Handle up and down-key presses
			 */
			if (e.KeyCode == System.Windows.Forms.Keys.Up)
			{
				// Seconds step by one, are clamped like the minutes and always show two decimals.
				double s = double.Parse(this.txtSeconds.Text);
				s ++;
				if (s > 59.9999999999) s = 59.9999999999;
				this.txtSeconds.Text = s.ToString("00.00");
				this.txtSeconds.SelectAll();
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Down)
			{
				double s = double.Parse(this.txtSeconds.Text);
				s --;
				if (s < 0) s = 0;
				this.txtSeconds.Text = s.ToString("00.00");
				this.txtSeconds.SelectAll();
			}
		}

		private void txtHemisphere_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			/*
			 * Handle up and down-key presses
			 */
			if (e.KeyCode == System.Windows.Forms.Keys.Up || 
				e.KeyCode == System.Windows.Forms.Keys.Down)
			{
                // Up and Down both toggle between the two letters of the current mode.
                if (latitude)
                {
                    if (this.txtHemisphere.Text.Equals("N"))
                    {
                        this.txtHemisphere.Text = "S";
                    }
                    else
                    {
                        this.txtHemisphere.Text = "N";
                    }
                }
                else
                {
                    if (this.txtHemisphere.Text.Equals("E"))
                    {
                        this.txtHemisphere.Text = "W";
                    }
                    else
                    {
                        this.txtHemisphere.Text = "E";
                    }
                }

				this.txtHemisphere.SelectAll();
			}
		}

		/// <summary>
		/// Only the upper bound is enforced here. Empty text becomes 0 and the value is reformatted
		/// as "00.00".
		/// </summary>
		private void txtSeconds_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.txtSeconds.Text.Trim().Equals("")) this.txtSeconds.Text = "0";
			double s = double.Parse(this.txtSeconds.Text);
			if (s > 59.9999999999) s = 59.9999999999;
			this.txtSeconds.Text = s.ToString("00.00");
		}

		private void txtHemisphere_Enter(object sender, System.EventArgs e)
		{
			this.txtHemisphere.SelectAll();
		}

		private void txtSeconds_Enter(object sender, System.EventArgs e)
		{
			this.txtSeconds.SelectAll();
		}

		private void DegreeEditor_EnabledChanged(object sender, System.EventArgs e)
		{
			// The background follows Enabled, Window when enabled and Control when disabled, so a
			// disabled editor looks greyed.
			if(this.Enabled){
				this.BackColor = System.Drawing.SystemColors.Window;
			}else{
				this.BackColor = System.Drawing.SystemColors.Control;
			}
		}

        private void txtHemisphere_Validated(object sender, System.EventArgs e)
        {
            if (this.txtHemisphere.Text.Equals(""))
            {
                this.txtHemisphere.Text = latitude ? "N" : "E";
            }
        }

        private void text_GotFocus(object sender, System.EventArgs e)
        {
            // Re-raises focus on the editor itself, so listeners on the editor see focus entering
            // any inner box.
            this.OnGotFocus(e);
        }
        #endregion
    }
}
