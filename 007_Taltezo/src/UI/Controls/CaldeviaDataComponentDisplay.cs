using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Simple display of two strings in separate positions, and a larger value string.
	/// </summary>
	[ToolboxBitmap(typeof(CaldeviaDataComponentDisplay))]
	public partial class CaldeviaDataComponentDisplay : CaldeviaUserControl, ICaldeviaAnimate
	{
		#region Private members

		/// <summary>
		/// By default the value label (70) and the side labels (30) split the client width; the
		/// side labels always start at the value label's right edge.
		/// </summary>
		private const int VALUE_WDT_PST = 70;
		private const int UP_LO_WDT_PST = 30;
		/// <summary>
		/// Also serves as the plain 100 divisor for every percentage in OnResize, widths included.
		/// </summary>
		private const int VALUE_HGT_PST = 100;
		// The upper % of the rectangle the display value occupies. Upper target + lower target = 100%.
		private const int UP_HGT_PST = 50;
		// The default height (%) of the upper and lower texts when they are shown simultaneously.
		private const int UP_DN_HGT_TOP_REDUCE_PST = 19;
		private const int UP_DN_HGT_BTM_REDUCE_PST = 11;
		// These are used to adjust the default height value of the upper and lower texts when CALDEVIAUp/Lo-Height is set.
		// They represent the distance in % of the total height of the rectangle that the top label should be shifted down
		// and the bottom label should be shifted up when upper height is set to 001 or 100, respectively.

		/// <summary>Indicates allowed text positions.</summary>
		public enum EPosition
		{
			/// <summary>Text is not shown.</summary>
			HIDDEN,

			/// <summary>Text position is upper right in control rectangle.</summary>
			UPPER,

			/// <summary>Text position is lower right in control rectangle.</summary>
			LOWER
		}

		/// <summary>Indicates possible text roles.</summary>
		public enum EText
		{
			/// <summary>Label generally used to describe value.</summary>
			NAME,

			/// <summary>Label generally used for displaying unit of measurement for value.</summary>
			UNIT
		}

		/// <summary>Utility struct for associating the labels with rules for text/position assosiation.</summary>
		private struct LabelAssoc
		{
			public LabelAssoc(EPosition pos, CaldeviaFillLabel label)
			{
				this.pos = pos;
				this.label = label;
			}

			public EPosition pos;
			public CaldeviaFillLabel label;
		}

		/// <summary>
		/// Maps each text role to the label that shows it; NAME and UNIT may both map to one label,
		/// and then they share its text.
		/// </summary>
		private Dictionary<EText, LabelAssoc> _labels = new Dictionary<EText, LabelAssoc>();

		// The sizes of the different elements represented by percentages:
		private int _valueWidthPst = VALUE_WDT_PST;
		private int _valueHeightPst = VALUE_HGT_PST;
		private int _upperHeightPst = UP_HGT_PST;

		#endregion

		#region Constructors and public properties

		/// <summary>
		/// Initialize new instance.
		/// </summary>
		public CaldeviaDataComponentDisplay()
		{			
			InitializeComponent();
			// Must follow InitializeComponent, which creates the labels; UNIT starts in the upper
			// label, NAME in the lower.
			_labels.Add(EText.UNIT, new LabelAssoc(EPosition.UPPER, _lblUpper));
			_labels.Add(EText.NAME, new LabelAssoc(EPosition.LOWER, _lblLower));
		}

		/// <summary>
		/// Set position of NAME text.
		/// </summary>
		/// <param name="pos">Position of text.</param>
		public void SetNamePosition(EPosition pos)
		{
			SetTextPosition(EText.NAME, pos);
		}

		/// <summary>
		/// Set position of UNIT text.
		/// </summary>
		/// <param name="pos">Position of text.</param>
		public void SetUnitPosition(EPosition pos)
		{
			SetTextPosition(EText.UNIT, pos);
		}

		/// <summary>Is label in upper right corner visible?</summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public bool UpperVisible
		{
			// Acts on the upper label whatever text is mapped to it; SetTextPosition never changes
			// visibility.
			get { return _lblUpper.Visible; }
			set { _lblUpper.Visible = value; }
		}

		/// <summary>Is label in lower right corner visible?</summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public bool LowerVisible
		{
			get { return _lblLower.Visible; }
			set { _lblLower.Visible = value; }
		}

		/// <summary>
		/// The percentage of the control's width that the value label dimensions cover 
		/// </summary>
		public int ValueWidthPst
		{
			get { return _valueWidthPst; }
			set 
			{ 
				// Not range-checked; calling OnResize re-lays out at the current size, and Refresh
				// repaints at once.
				_valueWidthPst = value;
				OnResize(EventArgs.Empty);
				Refresh();
			}
		}

		/// <summary>The width of the labeled used to display value (in pixels).</summary>
		public int ValueWidth { get { return _lblValue.Width; } }

		/// <summary>
		/// The percentage of the control's height that the value label occupies.
		/// </summary>
		public int ValueHeightPst
		{
			get { return _valueHeightPst; }
			set
			{
				_valueHeightPst = value;
				OnResize(EventArgs.Empty);
				Refresh();
			}
		}

		/// <summary>The height of the label used to display value (in pixels).</summary>
		public int ValueHeight { get { return _lblValue.Height; } }

		/// <summary>
		/// The percentage of the control's height the upper label occupies.
		/// </summary>
		public int UpperHeightPst
		{
			get { return _upperHeightPst; }
			set
			{
				_upperHeightPst = value;
				OnResize(EventArgs.Empty);
				Refresh();
			}
		}

		/// <summary>The distance in pixels from the top of the control to the top of the displayed value.</summary>
		public int ValueY { get { return _lblValue.Top - ClientRectangle.Top; } }

		/// <summary>Indicates display innformation.</summary>
		public string ValueText
		{
			get { return _lblValue.Text; }
			set { _lblValue.Text = value; }
		}

		/// <summary>Indicates text of name label.</summary>
		public string NameText
		{
			get
			{
				CaldeviaFillLabel lbl = GetLabelByText(EText.NAME);
				// Null when the text is HIDDEN: the getter then returns "" and the setter drops
				// the value.
				if (lbl == null)
					return "";
				else
					return lbl.Text;
			}
			set
			{
				CaldeviaFillLabel lbl = GetLabelByText(EText.NAME);
				if (lbl != null && lbl.Text.CompareTo(value) != 0)
					lbl.Text = value;
			}
		}

		/// <summary>Indicates text of unit label.</summary>
		public string UnitText
		{
			get
			{
				CaldeviaFillLabel lbl = GetLabelByText(EText.UNIT);
				if (lbl == null)
					return "";
				else
					return lbl.Text;
			}
			set
			{
				CaldeviaFillLabel lbl = GetLabelByText(EText.UNIT);
				if (lbl != null && lbl.Text.CompareTo(value) != 0)
					lbl.Text = value;
			}
		}

		/// <summary>
		/// Background colour of the control and all sub-parts.
		/// </summary>
		[System.ComponentModel.DefaultValue(CaldeviaColourTypes.WindowBackground)]
		public override CaldeviaColourTypes BackgroundColour
		{
			get
			{
				return base.BackgroundColour;
			}
			set
			{
				// Sub-labels take the colour only when it changes here.
				if (base.BackgroundColour != value)
				{
					base.BackgroundColour = value;

					_lblValue.BackgroundColour = value;
					_lblUpper.BackgroundColour = value;
					_lblLower.BackgroundColour = value;
				}
			}
		}

		/// <summary>Forground colour of value text.</summary>
		public CaldeviaColourTypes ValueTextColor
		{
			get { return _lblValue.FontColour; }
			set { _lblValue.FontColour = value; }
		}
		#endregion

		#region Private and protected methods

		private CaldeviaFillLabel GetLabelByText(EText text)
		{
			if (!_labels.ContainsKey(text))
				return null;
			else
				return _labels[text].label;
		}

		private void SetTextPosition(EText text, EPosition pos)
		{
			if (!_labels.ContainsKey(text))
				_labels.Add(text, new LabelAssoc());
			// LabelAssoc is a struct, so this is a copy; the write-back at the end is what stores
			// the change.
			LabelAssoc labelAssoc = _labels[text];
			labelAssoc.pos = pos;
			switch (pos)
			{
				case EPosition.HIDDEN:
					// Only detaches the text from its label; the label stays visible with its last
					// text.
					labelAssoc.label = null;
					break;
				case EPosition.UPPER:
					labelAssoc.label = _lblUpper;
					break;
				case EPosition.LOWER:
					labelAssoc.label = _lblLower;
					break;
				// An undefined enum value updates pos but keeps the previous label.
				default:
					break;
			}
			_labels[text] = labelAssoc;
		}

		/// <summary>
		/// Calculate all sizes when control is resized.
		/// </summary>
		/// <param name="e">Standard event parameters (not used).</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Calculate size of value label:
			_lblValue.Size = new Size(
				this.ClientRectangle.Width * (_valueWidthPst) / VALUE_HGT_PST,
				this.ClientRectangle.Height * (_valueHeightPst) / VALUE_HGT_PST);
			// Left-aligned and vertically centred; with ValueHeightPst 100 its top is the client
			// top.
			_lblValue.Location = new Point(ClientRectangle.Left,
				this.ClientRectangle.Top + (this.ClientRectangle.Height - _lblValue.Height) / 2);

			// Calculate the reduction in height of the upper and lower label depending
			// on the size of the upper label and the mutual relationship:
			int upperHgt = _lblValue.Height * UP_DN_HGT_TOP_REDUCE_PST / VALUE_HGT_PST;
			int lowerHgt = _lblValue.Height * UP_DN_HGT_BTM_REDUCE_PST / VALUE_HGT_PST;
			// Pixel shifts not scaled by height; with opposite signs and truncation toward zero
			// they cancel, so dnUpHgt keeps the base margins. UpperHeightPst 100 moves the upper
			// top up 15 px and the lower bottom up 15 px.
			upperHgt -= (_upperHeightPst - UP_HGT_PST) * UP_LO_WDT_PST / VALUE_HGT_PST;
			lowerHgt -= (UP_HGT_PST - _upperHeightPst) * UP_LO_WDT_PST / VALUE_HGT_PST;
			// Example: 233 − 44 − 25 = 164 px shared by the two side labels.
			int dnUpHgt = _lblValue.Height - upperHgt - lowerHgt;

			// Update size and location of top label:
			_lblUpper.Size = new Size(
				ClientRectangle.Width * UP_LO_WDT_PST / VALUE_HGT_PST,
				dnUpHgt * _upperHeightPst / VALUE_HGT_PST);
			// Depends on the value label being placed first.
			_lblUpper.Location = new Point(
				_lblValue.Right,
				_lblValue.Top + upperHgt);

			// Update size and location of bottom label:
			_lblLower.Size = new Size(
				_lblUpper.Width,
				dnUpHgt - _lblUpper.Height);
			// Height is the remainder so both labels fill dnUpHgt with no rounding gap, and it
			// stacks on the upper label, which must be sized first. Example: 82 + 82, lower
			// spanning 126 to 208.
			_lblLower.Location = new Point(
				_lblValue.Right,
				_lblUpper.Bottom);
		}

		#endregion

		#region ICaldeviaAnimate Members

		/// <summary>
		/// Animate display.
		/// </summary>
		public void Animate()
		{
			// Only the value label animates; the side labels change only when their text is set.
			_lblValue.Animate();
		}

		/// <summary>
		/// Update display at once.
		/// </summary>
		public void ForceDisplay()
		{
			_lblValue.ForceDisplay();
		}

		#endregion
	}
}
