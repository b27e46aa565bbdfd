/*
 * Shows a value, its unit and a name in three child CaldeviaFillLabels and lays them out again
 * whenever the control is resized or a layout property changes. RecalculateSize gives the value a
 * ValueRatio share of the width, leaves a gap of 3% of the width, and gives the rest to a right
 * column. It uses a HeightFillRatio share of the height, centred vertically. By default the unit
 * fills the top half of the right column and the name the bottom half; with LabelOnSeparateLine
 * the name spans the top third and the unit sits beside the value. The text and colour properties
 * only forward to the labels and trigger no layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
    [ToolboxBitmap(typeof (CaldeviaValueDisplay))]
    public class CaldeviaValueDisplay : CaldeviaUserControl
    {
        private CaldeviaFillLabel _unit;
        private CaldeviaFillLabel _name;
        private CaldeviaFillLabel _value;
        /// <summary>
        /// Share of the client width given to the value label; starts at 0.67 and the setter caps
        /// it at 1.
        /// </summary>
        private double _valueRatio;
        /// <summary>
        /// Share of the client height used; 1 uses the full height.
        /// </summary>
        private double _heightRatio;
        /// <summary>
        /// When true, the name goes on its own row above the value instead of under the unit.
        /// </summary>
        private bool _labelOnSeparateLine;

        public CaldeviaValueDisplay()
        {
            _unit = new CaldeviaFillLabel();
            _unit.ScaleHeightOnly = true;
            _unit.FontColour = CaldeviaColourTypes.LabelText;
            _unit.TextAlign = ContentAlignment.BottomLeft;

            _name = new CaldeviaFillLabel();
            _name.ScaleHeightOnly = true;
            _name.FontColour = CaldeviaColourTypes.LabelText;
            _name.TextAlign = ContentAlignment.TopLeft;

            _value = new CaldeviaFillLabel();
            _value.ScaleHeightOnly = true;
            _value.FontColour = CaldeviaColourTypes.ControlText;
            _value.TextAlign = ContentAlignment.MiddleRight;

            _valueRatio = 0.67;
            _heightRatio = 1;

            Controls.Add(_unit);
            Controls.Add(_name);
            Controls.Add(_value);
            BackColor = CaldeviaColours.WindowBackground;
        }

        [System.ComponentModel.Description("Gets the total width of all the text in the value display in pixels.")]
        public int StringDisplayWidth
        {
            get
            {
                // Uses the same gap formula as RecalculateSize, e.g. a width of 200 gives a
                // 6-pixel gap.
                int pad = (int) Math.Ceiling(ClientSize.Width*0.03);
                Graphics g = CreateGraphics();
                g.PageUnit = GraphicsUnit.Pixel;

                // Each text is measured with its own label's font.
                SizeF unitSize = g.MeasureString(_unit.Text, _unit.Font);
                SizeF nameSize = g.MeasureString(_name.Text, _name.Font);
                SizeF valueSize = g.MeasureString(_value.Text, _value.Font);

                // Sums the value width, the gap, the horizontal margins and the wider of unit and
                // name, rounds that up, then scales by 1.14 and truncates: with widths 80 and 40,
                // a gap of 6 and zero margins, 126 becomes 143.
                int stringWidth = (int)(Math.Ceiling((double)(valueSize.Width + pad + this.Margin.Left + this.Margin.Right + Math.Max(unitSize.Width, nameSize.Width))) * 1.14);
                return stringWidth;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RecalculateSize();
        }

        private void RecalculateSize()
        {
            // Example with width 200 and ratio 0.67: the gap is 6, the value gets 134 - 6 = 128
            // pixels and the right column gets 200 - 134 = 66, so together they fill the width
            // exactly.
            int pad = (int) Math.Ceiling(ClientSize.Width*0.03);
            int vw = (int) Math.Round(ClientSize.Width*_valueRatio) - pad;
            int rw = ClientSize.Width - (vw + pad);

            // With height 40 and ratio 0.5, h is 20 and the rectangle shrinks by 10 at the top and
            // at the bottom, leaving rows 10 to 30.
            int h = (int) Math.Round(ClientSize.Height*_heightRatio);
            Rectangle r = ClientRectangle;

            r.Inflate(0, -(ClientSize.Height - h)/2);

            if (_labelOnSeparateLine)
            {
                // The name gets a third of the used height and the value the rest, e.g. 30 splits
                // into 10 and 20.
                int labelHeight = (int) Math.Round((double) r.Height/3);
                int valueHeight = r.Height - labelHeight;
                _name.Location = new Point(r.Left, r.Top);
                _name.Size = new Size(r.Width, labelHeight);
                _value.Location = new Point(r.Left, _name.Bottom);
                _value.Size = new Size(vw, valueHeight);

                _unit.Location = new Point(_value.Right + pad, _value.Top);
                // The unit takes only the upper half of the value's height, beside the value.
                _unit.Size = new Size(rw, valueHeight/2);
                return;
            }

            _value.Location = new Point(r.Left, r.Top);
            // In the default layout the value spans the full used height.
            _value.Size = new Size(vw, r.Height);

            _unit.Location = new Point(_value.Right + pad, _value.Top);
            _unit.Size = new Size(rw, r.Height/2);

            // The name sits directly below the unit and has the same size; when the height is odd,
            // the bottom pixel row of the right column stays empty.
            _name.Location = new Point(_unit.Left, _unit.Bottom);
            _name.Size = _unit.Size;
        }

        [System.ComponentModel.Description("Defines how much of the available height that should be used.")]
        [System.ComponentModel.Browsable(true)]
        public double HeightFillRatio
        {
            set
            {
                if (_heightRatio != value)
                {
                    // The change test compares the raw value before it is capped, so setting 1.5
                    // stores 1 and setting 1.5 again still lays the labels out again.
                    _heightRatio = Math.Min(1, value);
                    RecalculateSize();
                }
            }
            get { return _heightRatio; }
        }

        [System.ComponentModel.Description("Defines how much of the available width that should be used for the value.")]
        [System.ComponentModel.Browsable(true)]
        public double ValueRatio
        {
            set
            {
                if (_valueRatio != value)
                {
                    // Same capping as HeightFillRatio; values above 1 give the value the whole
                    // width minus the gap.
                    _valueRatio = Math.Min(1, value);
                    RecalculateSize();
                }
            }
            get { return _valueRatio; }
        }

        public string ValueUnit
        {
            // Only the label text changes; the layout is not recalculated.
            set { _unit.Text = value; }
            get { return _unit.Text; }
        }

        public string ValueName
        {
            set { _name.Text = value; }
            get { return _name.Text; }
        }

        public string Value
        {
            set { _value.Text = value; }
            get { return _value.Text; }
        }

        public CaldeviaColourTypes ValueFontColour
        {
            set { _value.FontColour = value; }
            get { return _value.FontColour; }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool LabelOnSeparateLine
        {
            set
            {
                if (_labelOnSeparateLine != value)
                {
                    _labelOnSeparateLine = value;
                    RecalculateSize();
                }
            }
            get { return _labelOnSeparateLine; }
        }
    }
}
