using System;
using System.ComponentModel;
using System.Globalization;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Text box for a number: Value reads and writes the text through NumberFormat, and IsValid
	/// tells whether the text is a number (whole unless DecimalNumber) between MinValue and MaxValue.
	/// </summary>
	public class CaldeviaNumberTextBox : CaldeviaTextBox
	{
		private string numberFormat = "0.###";

		public CaldeviaNumberTextBox()
		{
			MinValue = double.MinValue;
			MaxValue = double.MaxValue;
			DecimalNumber = true;
		}

		[DefaultValue(true)]
		public bool DecimalNumber { get; set; }

		[DefaultValue("0.###")]
		public string NumberFormat
		{
			get { return numberFormat; }
			set { numberFormat = value; }
		}

		public double MinValue { get; set; }

		public double MaxValue { get; set; }

		/// <summary>
		/// The number in the text, or 0 when the text is no number.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Value
		{
			get
			{
				double value;
				return TryParse(out value) ? value : 0.0;
			}
			set
			{
				Text = value.ToString(numberFormat, CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false)]
		public bool IsValid
		{
			get
			{
				double value;
				return TryParse(out value) && value >= MinValue && value <= MaxValue;
			}
		}

		private bool TryParse(out double value)
		{
			NumberStyles style = DecimalNumber ? NumberStyles.Float | NumberStyles.AllowThousands : NumberStyles.Integer | NumberStyles.AllowThousands;
			return double.TryParse(Text.Trim(), style, CultureInfo.InvariantCulture, out value);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// Text that is no valid number is shown in the alarm colour.
			ForeColor = !Enabled ? CaldeviaColours.DisabledControlText : IsValid ? CaldeviaColours.ControlText : CaldeviaColours.AlarmColour;
			base.OnTextChanged(e);
		}
	}
}
