/*
 * Extends NumericUpDown to paint with the application colours and a custom border. When the
 * control is disabled, a separate disabled CaldeviaTextBox is shown on top of it on the parent.
 * The overlay is added to the parent when one is set. Resize, move, value, enabled and visible
 * changes keep the overlay's size, location, text and visibility in step with the spinner. Dispose
 * also disposes the overlay.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
    /// <summary>
    /// Represents a Windows spinner that displays numeric values.
    /// </summary>
    [ToolboxBitmap( typeof( CaldeviaNumericUpDown ) )]
    public class CaldeviaNumericUpDown : NumericUpDown
    {
        #region Private members
        /// <summary>
        /// The overlay is created after the base constructor runs. Handlers that can fire during
        /// base construction check it for null.
        /// </summary>
        private CaldeviaTextBox readOnlyTextBox;
        #endregion Private members

        #region Constructor

        public CaldeviaNumericUpDown()
            : base()
        {
            ForeColor = ForegroundColor;
            BackColor = BackgroundColor;
            // UserPaint and AllPaintingInWmPaint hand all drawing to OnPaint and
            // OnPaintBackground, and double buffering avoids flicker on redraw.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
            ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Mono docks the text box before the spinner, so it runs under the spinner and hides
            // right-aligned text; in front, it is docked after the spinner and beside it.
            foreach (Control part in Controls)
                if (part is TextBox) { part.BringToFront(); break; }

            // The overlay copies the spinner's font, bounds, alignment and formatted value, and
            // stays hidden until the control is disabled.
            readOnlyTextBox = new CaldeviaTextBox();
            readOnlyTextBox.Enabled = false;
            readOnlyTextBox.Font = this.Font;
            readOnlyTextBox.Location = this.Location;
            readOnlyTextBox.Size = this.Size;
            readOnlyTextBox.Text = ConvertValueToString();
            readOnlyTextBox.TextAlign = this.TextAlign;
            readOnlyTextBox.Visible = false;
        }
        #endregion Constructor

        #region Properties
        private Color BackgroundColor
        {
            get
            {
                return Enabled ? CaldeviaColours.ControlBackground : CaldeviaColours.WindowBackground;
            }
        }

        private Color ForegroundColor
        {
            get
            {
                return Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText;
            }
        }
        #endregion Properties

        #region Events
        protected override void OnPaint(PaintEventArgs e)
        {
            // The colours are reapplied only when BackColor no longer matches the colour for the
            // current Enabled state, for example after the control was disabled.
            if (BackColor != BackgroundColor)
            {
                ForeColor = ForegroundColor;
                BackColor = BackgroundColor;
            }
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The background is filled directly without calling the base method, using the brush
            // that matches the Enabled state.
            e.Graphics.FillRectangle(Enabled ? CaldeviaBrushes.ControlBackground : CaldeviaBrushes.WindowBackground, e.ClipRectangle);          
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Mono resizes the control inside the base constructor, before the overlay exists.
            if (readOnlyTextBox != null)
                readOnlyTextBox.Size = this.Size;
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (readOnlyTextBox != null)
                readOnlyTextBox.Location = this.Location;
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            readOnlyTextBox.Text = ConvertValueToString();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The overlay is shown only when the spinner is both disabled and visible. Bringing it
            // to front keeps it above the spinner.
            readOnlyTextBox.Visible = !Enabled && Visible;
            readOnlyTextBox.BringToFront();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            readOnlyTextBox.Visible = !Enabled && Visible;
            readOnlyTextBox.BringToFront();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The overlay is a sibling on the parent, not a child of the spinner, so it is added
            // only once a parent exists.
            if (Parent != null)
            {
                Parent.Controls.Add(readOnlyTextBox);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The border is drawn after the base handles each window message, so it is drawn on
            // top of the base painting.
            DrawingUtils.DrawControlBorder(ref m, Width, Height, true);
        }
        #endregion Events

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                readOnlyTextBox.Dispose();
            }
        }

        /// <summary>
        /// Builds a format of "0" plus a point and one zero for each decimal place. With
        /// DecimalPlaces 2, the format is "0.00" and a value of 3.14159 shows as "3.14". With 0
        /// decimal places, it shows as "3".
        /// </summary>
        private string ConvertValueToString()
        {
            StringBuilder firstpart = new StringBuilder("0");
            if (DecimalPlaces > 0)
            {
                firstpart.Append(".");

                for (int i = 0; i < DecimalPlaces; i++)
                {
                    firstpart.Append("0");
                }
            }
            return Value.ToString(firstpart.ToString(), ENFormat.FrameworkCulture);
        }
    }
}
