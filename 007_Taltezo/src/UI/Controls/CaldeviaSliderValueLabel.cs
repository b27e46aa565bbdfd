/*
 * A numeric label the user changes by dragging horizontally or by clicking to type into an
 * in-place text box. MouseDown parses the current text and stores in _currentValue the value minus
 * the offset of the press position. MouseMove then sets the value to _currentValue + X ×
 * SliderIncrement, so the value at the press point is unchanged, and Shift multiplies the
 * per-pixel step by IncrementAccelerator. A click without a drag shows the text box, where Enter
 * or Leave accept the entry and Escape cancels it. TextChangedEvent is raised on every drag step
 * and on each accepted change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using Taltezo.Services.i18n;

namespace Taltezo.UI.Controls
{
	public class CaldeviaSliderValueLabel : CaldeviaLabel
	{
		private CaldeviaTextBox caldeviaTextBox;
		bool _leftButtonDown;
		bool _mouseMove;
		/// <summary>
		/// The latest value while dragging.
		/// </summary>
		double _value;
		/// <summary>
		/// The base value that corresponds to X = 0 for the current drag and Shift state.
		/// </summary>
		double _currentValue;
		double _sliderIncrement = 1;
		string _numberFormat = "";
		double _incrementAccelerator = 10;
		private ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Records the Shift state during a drag, so the base is recomputed when Shift is pressed
		/// or released.
		/// </summary>
		bool _acceleratorKeyDown;
		/// <summary>
		/// Set in KeyDown and read by the KeyPress that follows, which swallows the character.
		/// </summary>
		bool _nonNumberEntered;

		[Description("Get or set the visible tooltip flag for the slider value label.")]
		public bool EnableTooltip
		{
			get {return toolTip.Active;}
			set {toolTip.Active = value;}
		}

		[Description("Accelerates the incrementation by X.X times when holding down the SHIFT key and left mouse button.")]
		public double IncrementAccelerator
		{
			get {return _incrementAccelerator;}
			set {_incrementAccelerator = value;}
		}

		[Description("Get or set the decimal value format. If empty then a default format string is used.")]
		public string NumberFormat
		{
			get {return _numberFormat;}
			set 
			{
				_numberFormat = value;
				Refresh();
			}
		}

		public override string Text
		{
			set 
			{
				double val = 0;

				// Numeric input is parsed with the invariant culture and reformatted by
				// CheckValueFormat. Other text is kept as given.
				if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
					base.Text = ENFormat.DoubleToString(val, CheckValueFormat());
				else
				{
					if (value.Length == 0)
					{
						// Empty text shrinks the label to 10 pixels, matching the 10-pixel dashed
						// placeholder drawn in OnPaint.
						Width = 10;
						Size = new Size(10, Height);
					}
					base.Text = value;                    
				}
			}

			get {return base.Text;}
		}

		[Description("The per pixel incrementation value when the mouse slides the value.")]
		public double SliderIncrement
		{
			get {return _sliderIncrement;}
			set {_sliderIncrement = value;}
		}

		public CaldeviaSliderValueLabel()
		{
			InitializeComponent();
			toolTip.SetToolTip(this, "Press SHIFT to accelerate");
		}

		public CaldeviaSliderValueLabel(System.ComponentModel.IContainer container)
		{
			container.Add(this);

			InitializeComponent();
			toolTip.SetToolTip(this, "Press SHIFT to accelerate");
		}

		private void InitializeComponent() 
		{
			components = new System.ComponentModel.Container();
			caldeviaTextBox = new CaldeviaTextBox();
			toolTip = new ToolTip(components);
			SuspendLayout();
			// 
			// caldeviaTextBox
			// 
			caldeviaTextBox.BackColor = Color.DarkGray;
			caldeviaTextBox.BorderStyle = BorderStyle.None;
			caldeviaTextBox.Font = new Font("Arial", 9F);
			caldeviaTextBox.ForeColor = Color.Black;
			caldeviaTextBox.Location = new Point(0, 0);
			caldeviaTextBox.Name = "caldeviaTextBox";
			caldeviaTextBox.Size = new Size(100, 14);
			caldeviaTextBox.TabIndex = 0;
			caldeviaTextBox.TextAlign = HorizontalAlignment.Center;
			caldeviaTextBox.Visible = false;
			caldeviaTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(caldeviaTextBox_KeyDown);
			caldeviaTextBox.KeyPress += new KeyPressEventHandler(caldeviaTextBox_KeyPress);

			Controls.Add(caldeviaTextBox);

			TextAlign = ContentAlignment.BottomCenter;

			MouseMove += new MouseEventHandler(CaldeviaSliderValueLabel_MouseMove);
			Click += new EventHandler(CaldeviaSliderValueLabel_Click);
			Leave += new EventHandler(CaldeviaSliderValueLabel_Leave);
			MouseDown += new MouseEventHandler(CaldeviaSliderValueLabel_MouseDown);
			MouseHover += new EventHandler(CaldeviaSliderValueLabel_MouseHover);
			MouseUp += new MouseEventHandler(CaldeviaSliderValueLabel_MouseUp);

			ResumeLayout(false);
			PerformLayout();
		}

		protected override void OnPaint(PaintEventArgs e) 
		{ 
			base.OnPaint(e);
			Pen pen = new Pen(Brushes.Black);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
			pen.DashPattern = new float[]{1f,2f,1f,2f};
			if (Text.Length == 0)
			{
				e.Graphics.DrawLine(pen, 0.0f, Height - 2, 10, Height - 2);
				return;
			}
			// The dashed underline runs from 30% of the preferred width left of centre to 45%
			// right of it. For example, with Width 100 and PreferredWidth 40, it runs from x 38 to
			// x 68.
			e.Graphics.DrawLine(pen, Width/2f - PreferredWidth*0.30f, Height - 2, Width/2f + PreferredWidth*0.45f, Height - 2);
		}

		protected override void OnResize(EventArgs e)
		{
			// The editor fills the label less one pixel and sits on its bottom edge.
			caldeviaTextBox.Size = new Size(Size.Width - 1, Size.Height - 1);
			caldeviaTextBox.Location = new Point(0, Height - caldeviaTextBox.Height);
			base.OnResize(e);
		}

		private void caldeviaTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			_nonNumberEntered = false;
			// Only digits, keypad digits, the minus keys and period pass. Backspace is also
			// allowed, while every other key, including Enter and Escape, sets the flag so
			// KeyPress drops its character.
			if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) &&
				(e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) &&
				e.KeyCode != Keys.Subtract && e.KeyCode != Keys.OemMinus && e.KeyCode != Keys.OemPeriod)
			{
				if (e.KeyCode != Keys.Back)
					_nonNumberEntered = true;
			}
		
			if (e.KeyCode == Keys.Enter)
			{
				AcceptValue();
				return;
			}

			if (e.KeyCode == Keys.Escape)
			{
				// Escape restores the label's text into the box and hides it without raising any
				// event.
				caldeviaTextBox.Text = Text;
				caldeviaTextBox.Visible = false;	
			}
		}

		private void caldeviaTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (_nonNumberEntered)
				e.Handled = true;
		}

		private void CaldeviaSliderValueLabel_Click(object sender, EventArgs e)
		{
			// A press that turned into a drag does not open the editor. MouseUp clears both flags.
			if (_mouseMove)
				return;

			if (!_leftButtonDown)
				return;

			this.SendToBack();
			caldeviaTextBox.BringToFront();

			caldeviaTextBox.Visible = true;
			caldeviaTextBox.Text = Text;
			caldeviaTextBox.SelectAll();
			caldeviaTextBox.Focus();
		}

		private void CaldeviaSliderValueLabel_MouseHover(object sender, EventArgs e)
		{
			this.Cursor = Cursors.VSplit;
		}

		private void CaldeviaSliderValueLabel_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				_leftButtonDown = true;
			else
			{
				_leftButtonDown = false;
				return;
			}

			try
			{
				// If the text does not parse, the exception cancels the drag by clearing
				// _leftButtonDown.
				_value = ENFormat.StringToDouble(Text);

				// For example, text 20, increment 0.5, press at X=10 gives a base of 15, and
				// moving to X=14 gives 15 + 14 × 0.5 = 22. With Shift and an accelerator of 10,
				// the base is 20 - 50 = -30.
				if ((Control.ModifierKeys & Keys.Shift) != 0)
					_currentValue = _value - _sliderIncrement*_incrementAccelerator*e.X;
				else
					_currentValue = _value - _sliderIncrement*e.X;
			}
			catch (Exception)
			{
				_leftButtonDown = false;
			}

		}

		private void CaldeviaSliderValueLabel_MouseUp(object sender, MouseEventArgs e)
		{
			_leftButtonDown = false;
			_mouseMove = false;
		}

		private void CaldeviaSliderValueLabel_MouseMove(object sender, MouseEventArgs e)
		{
			if (_leftButtonDown)
			{
				_mouseMove = true;
				double incVal = e.X;
				if ((Control.ModifierKeys & Keys.Shift) != 0)
				{
					if (!_acceleratorKeyDown)
					{
						_acceleratorKeyDown = true;
						// Rebasing from the latest _value when Shift changes mid-drag keeps the
						// value from jumping.
						_currentValue = _value - _sliderIncrement*_incrementAccelerator*e.X;
					}
					incVal = _incrementAccelerator * e.X;
				}
				else
				{
					if (_acceleratorKeyDown)
					{
						_acceleratorKeyDown = false;
						_currentValue = _value - _sliderIncrement*e.X;
					}
				}

				_value = (_currentValue + incVal*_sliderIncrement);

				BringToFront();
				// The formatted string goes through the Text setter again, and the event fires on
				// each move even if the value is unchanged.
				Text = ENFormat.DoubleToString(_value, CheckValueFormat());
				InvokeTextChangedHandler();
			}
		}

		private void CaldeviaSliderValueLabel_Leave(object sender, EventArgs e)
		{
			AcceptValue();
		}

		private void AcceptValue()
		{
			bool valueChanged = false;

			try
			{
				// An entry that is NaN or fails to parse just hides the editor, and the old text
				// and value stay as they were.
				double str2dbl = ENFormat.StringToDouble(caldeviaTextBox.Text);
				if (Double.IsNaN(str2dbl))
				{
					caldeviaTextBox.Visible = false;
					return;
				}
			}
			catch (Exception)
			{
				caldeviaTextBox.Visible = false;
				return;
			}
			
			// The comparison runs before the assignment because the Text setter may reformat the
			// entry.
			if(Text != caldeviaTextBox.Text)
				valueChanged = true;

			Text = caldeviaTextBox.Text;
			caldeviaTextBox.Visible = false;
			_currentValue = ENFormat.StringToDouble(caldeviaTextBox.Text);
			
			if (valueChanged)
				InvokeTextChangedHandler();
		}

		private string CheckValueFormat()
		{
			string result = "";
		
			// Without an explicit format, the decimals follow the increment: 1 or more gives "0",
			// 0.1 up to but not including 1 gives "0.0", and anything lower, including zero or
			// negative values, gives "0.00". For example, 0.25 gives "0.0".
			if (_numberFormat.Length == 0)
			{
				result = "0";
				if (_sliderIncrement >= 0.1 && _sliderIncrement < 1)
					result = "0.0";
				else if (_sliderIncrement < 0.1)
					result = "0.00";
			}
			else
			{
				result = _numberFormat;
			}

			return result;
		}

		#region Events
		[Description("Occurs when the control's text changes.")]
		public event EventHandler TextChangedEvent;

		private void InvokeTextChangedHandler()
		{
			if (TextChangedEvent != null)
				TextChangedEvent(this, new EventArgs());
		}
		#endregion
	}
}
