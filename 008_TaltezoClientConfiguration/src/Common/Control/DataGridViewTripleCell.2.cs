/*
 * Shows a DataGridViewTripleValue as three numbers side by side, each in its own third of the
 * cell, and edits it through a DataGridViewTripleEditor. Paint splits the cell bounds, draws a
 * border for each part and renders each value with a format built from Precision; any other value
 * is painted by the base text box cell. When editing starts, the cell copies Precision, Mininum,
 * Maximum and its value to the editor. If the cell has Validating subscribers, it turns the
 * editor's TripleValueValidating into its own Validating event and writes the handler's verdict
 * back. Solid brushes are cached per colour and released when system colours change or the cell is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Taltezo.UI.Drawing;
using System.Drawing;
using System.Drawing.Design;
using Taltezo.Services.i18n;
using System.Text;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// Cell with three contents.
    /// </summary>
    public class DataGridViewTripleCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Read and written only through IndicateReadOnly; Paint uses it to change the text colour
        /// of cells painted in the read-only state.
        /// </summary>
        private bool _indicateReadOnly;

        /// <summary>
        /// Brushes keyed by colour and filled lazily by GetBrush; the cell owns them and disposes
        /// them in Dispose and OnSystemColoursChanged.
        /// </summary>
        private Dictionary<Color, Brush> _brushCache;

        /// <summary>
        /// Creates a new <see cref="DataGridViewTripleCell"/>.
        /// </summary>
        public DataGridViewTripleCell()
        {
            _brushCache = new Dictionary<Color, Brush>();
            // The handler is attached through the CaldeviaColours type, so CaldeviaColours keeps a
            // reference to this cell until Dispose removes the handler in its disposing branch.
            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
        }

        /// <summary>
        /// Backing delegate for Validating. The explicit accessors only add to it and remove from
        /// it, and InitializeEditingControl checks it for null to decide whether to listen to the
        /// editor.
        /// </summary>
        private event EventHandler<DataGridViewTripleValueValidationEventArgs> _validating;

        /// <summary>
        /// Reports the user is attempting to leave a cell.
        /// </summary>
        public event EventHandler<DataGridViewTripleValueValidationEventArgs> Validating
        {
            add
            {
                _validating += value;
            }
            remove
            {
                _validating -= value;
            }
        }

        /// <summary>
        /// True to draw the cell in a darker shade when in read-only mode.
        /// </summary>
        public bool IndicateReadOnly
        {
            get
            {
                return _indicateReadOnly;
            }
            set
            {
                _indicateReadOnly = value;
            }
        }

        /// <summary>
        /// The default of two decimals gives the display format "0.00".
        /// </summary>
        private int _precision = 2;

        /// <summary>
        /// The number of digits after the decimal point. For editing and
        /// display purposes.
        /// </summary>
        public int Precision
        {
            get
            {
                return _precision;
            }
            set
            {
                _precision = value;
            }
        }

        /// <summary>
        /// The minimum value allowed by this control.
        /// </summary>
        public DataGridViewTripleValue Mininum
        {
            get;
            set;
        }

        /// <summary>
        /// The maximum value allowed by this control.
        /// </summary>
        public DataGridViewTripleValue Maximum
        {
            get;
            set;
        }

        /// <summary>
        /// Clones this cell.
        /// </summary>
        public override object Clone()
        {
            DataGridViewTripleCell result = base.Clone() as DataGridViewTripleCell;
            result.IndicateReadOnly = IndicateReadOnly;
            result.Precision = Precision;
            // DataGridViewTripleValue is a reference type, so the clone shares the same Mininum
            // and Maximum objects rather than getting copies.
            result.Mininum = Mininum;
            result.Maximum = Maximum;
            // The clone's Validating is forwarded to this cell's subscribers with the clone as
            // sender, so handlers attached to this cell also hear from every copy made from it.
            result._validating += OnValidating;
            return result;
        }

        /// <summary>
        /// Provides a verbose string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder(64);
            result.Append("DataGridViewDividedCell { ColumnIndex=");
            result.Append(this.ColumnIndex.ToString(ENFormat.FrameworkCulture));
            result.Append(", RowIndex=");
            result.Append(this.RowIndex.ToString(ENFormat.FrameworkCulture));
            result.Append(" }");
            return result.ToString();
        }

        /// <summary>
        /// Paints the cell.
        /// </summary>
        protected override void Paint(
            Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds,
            int rowIndex,
            DataGridViewElementStates cellState,
            object value,
            object formattedValue,
            string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // Only a DataGridViewTripleValue gets the three-part painting; null or any other value
            // goes to the base text box painting.
            if (value is DataGridViewTripleValue)
            {
                DataGridViewTripleValue threeValueCellValue = value as DataGridViewTripleValue;

                Brush backgroundBrush;
                // Selected and ReadOnly come from the state flags passed in for this paint, not
                // from the cell's own properties.
                bool isSelected = (cellState & DataGridViewElementStates.Selected) != 0;
                bool isReadOnly = (cellState & DataGridViewElementStates.ReadOnly) != 0;

                if (isSelected)
                {
                    backgroundBrush = GetBrush(cellStyle.SelectionBackColor);
                }
                else
                {
                    backgroundBrush = GetBrush(cellStyle.BackColor);
                }

                // BorderWidths puts the left and top widths in X and Y, so its Right and Bottom
                // are left plus right and top plus bottom; that is why those two are subtracted
                // from the part sizes below.
                Rectangle borderWidths = this.BorderWidths(advancedBorderStyle);

                // The whole cell is filled once, and the three parts are drawn on top of that
                // fill.
                graphics.FillRectangle(backgroundBrush, cellBounds);

                // The first two parts each take Width / 3 with integer division, and the third
                // takes the rest. A 100 pixel cell therefore splits into 33, 33 and 34.
                Rectangle firstPartBounds = new Rectangle(
                    cellBounds.Left,
                    cellBounds.Top,
                    cellBounds.Width / 3,
                    cellBounds.Height);
                Rectangle secondPartBounds = new Rectangle(
                    firstPartBounds.Right,
                    cellBounds.Top,
                    cellBounds.Width / 3,
                    cellBounds.Height);
                Rectangle thirdPartBounds = new Rectangle(
                    secondPartBounds.Right,
                    cellBounds.Top,
                    cellBounds.Width - firstPartBounds.Width - secondPartBounds.Width,
                    cellBounds.Height);

                /* Borders */

                this.PaintBorder(graphics, clipBounds, firstPartBounds, cellStyle, advancedBorderStyle);
                // Each of the three parts gets its own border, drawn with the same cell style and
                // advanced border style.
                this.PaintBorder(graphics, clipBounds, secondPartBounds, cellStyle, advancedBorderStyle);
                this.PaintBorder(graphics, clipBounds, thirdPartBounds, cellStyle, advancedBorderStyle);

                /* Text section */

                Rectangle innerFirstPartBounds = firstPartBounds;
                // Each part is moved by the left and top border widths and shrunk by both sides.
                // With 1 pixel borders, a 33 by 20 part becomes 31 by 18 at offset (1, 1).
                innerFirstPartBounds.Offset(borderWidths.X, borderWidths.Y);
                innerFirstPartBounds.Width -= borderWidths.Right;
                innerFirstPartBounds.Height -= borderWidths.Bottom;

                Rectangle innerSecondPartBounds = secondPartBounds;
                innerSecondPartBounds.Offset(borderWidths.X, borderWidths.Y);
                innerSecondPartBounds.Width -= borderWidths.Right;
                innerSecondPartBounds.Height -= borderWidths.Bottom;

                Rectangle innerThirdPartBounds = thirdPartBounds;
                innerThirdPartBounds.Offset(borderWidths.X, borderWidths.Y);
                innerThirdPartBounds.Width -= borderWidths.Right;
                innerThirdPartBounds.Height -= borderWidths.Bottom;

                // Each part is shifted by the leading horizontal padding (Right when the grid is
                // right-to-left, Left otherwise) and by the top padding. The total horizontal and
                // vertical padding is then removed from its size.
                if (cellStyle.Padding != Padding.Empty)
                {
                    if (this.DataGridView.RightToLeft == RightToLeft.Yes)
                    {
                        innerFirstPartBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                        innerSecondPartBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                        innerThirdPartBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                    }
                    else
                    {
                        innerFirstPartBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                        innerSecondPartBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                        innerThirdPartBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                    }
                    innerFirstPartBounds.Width = innerFirstPartBounds.Width - cellStyle.Padding.Horizontal;
                    innerFirstPartBounds.Height = innerFirstPartBounds.Height - cellStyle.Padding.Vertical;
                    innerSecondPartBounds.Width = innerSecondPartBounds.Width - cellStyle.Padding.Horizontal;
                    innerSecondPartBounds.Height = innerSecondPartBounds.Height - cellStyle.Padding.Vertical;
                    innerThirdPartBounds.Width = innerThirdPartBounds.Width - cellStyle.Padding.Horizontal;
                    innerThirdPartBounds.Height = innerThirdPartBounds.Height - cellStyle.Padding.Vertical;
                }

                // Text is drawn only if all three inner areas still have a positive size; a narrow
                // cell or a large padding leaves just the background and borders.
                if (innerFirstPartBounds.Width > 0 && innerFirstPartBounds.Height > 0
                    && innerSecondPartBounds.Width > 0 && innerSecondPartBounds.Height > 0
                    && innerThirdPartBounds.Width > 0 && innerThirdPartBounds.Height > 0)
                {
                    // All three values share the one format derived from Precision.
                    string formatString = FormatString;

                    string firstText = ENFormat.DoubleToString(threeValueCellValue.First, formatString);
                    string secondText = ENFormat.DoubleToString(threeValueCellValue.Second, formatString);
                    string thirdText = ENFormat.DoubleToString(threeValueCellValue.Third, formatString);

                    Color foreColor = isSelected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;

                    // Read-only cells take the label text colour only when IndicateReadOnly is
                    // set. That colour replaces both the selected and the normal fore colour.
                    if (isReadOnly && IndicateReadOnly)
                    {
                        foreColor = CaldeviaColours.LabelText;
                    }

                    // Alignment flags come from the cell style. EndEllipsis cuts an overlong
                    // number with an ellipsis, and NoPrefix keeps an ampersand from being treated
                    // as a mnemonic.
                    TextFormatFlags formatFlags = FromCellStyle(cellStyle) | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;

                    TextRenderer.DrawText(graphics, firstText, cellStyle.Font, innerFirstPartBounds, foreColor, formatFlags);
                    TextRenderer.DrawText(graphics, secondText, cellStyle.Font, innerSecondPartBounds, foreColor, formatFlags);
                    TextRenderer.DrawText(graphics, thirdText, cellStyle.Font, innerThirdPartBounds, foreColor, formatFlags);
                }
            }
            else
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            }
        }

        /// <summary>
        /// Gets the current value type of this cell in the form of
        /// <see cref="DataGridViewTripleValue"/>.
        /// </summary>
        public override Type ValueType
        {
            get
            {
                return typeof(DataGridViewTripleValue);
            }
        }

        /// <summary>
        /// Gets the type of the cell's editing control.
        /// </summary>
        public override Type EditType
        {
            get
            {
                // The grid creates an editing control of this type, and InitializeEditingControl
                // casts the grid's editing control back to it.
                return typeof(DataGridViewTripleEditor);
            }
        }

        /// <summary>
        /// Gets the value a cell of this kind uses in its own
        /// temporary DataGridViewRow.
        /// </summary>
        public override object DefaultNewRowValue
        {
            // Each call returns a new instance, so new rows never share one default value object.
            get { return new DataGridViewTripleValue(); }
        }

        /// <summary>
        /// Maps the cell alignment to TextRenderer flags. NotSet and any unlisted value fall back
        /// to middle left (VerticalCenter alone); TopLeft maps to Default, which is top left.
        /// </summary>
        private static TextFormatFlags FromCellStyle(DataGridViewCellStyle cellStyle)
        {
            switch (cellStyle.Alignment)
            {
                case DataGridViewContentAlignment.BottomCenter:
                    return TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                case DataGridViewContentAlignment.BottomLeft:
                    return TextFormatFlags.Bottom;
                case DataGridViewContentAlignment.BottomRight:
                    return TextFormatFlags.Bottom | TextFormatFlags.Right;
                case DataGridViewContentAlignment.MiddleCenter:
                    return TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.MiddleLeft:
                    return TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.MiddleRight:
                    return TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.NotSet:
                    return TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.TopCenter:
                    return TextFormatFlags.HorizontalCenter;
                case DataGridViewContentAlignment.TopLeft:
                    return TextFormatFlags.Default;
                case DataGridViewContentAlignment.TopRight:
                    return TextFormatFlags.Right;
                default:
                    return TextFormatFlags.VerticalCenter;
            }
        }

        /// <summary>
        /// Initializes the editing control.
        /// </summary>
        /// <param name="rowIndex">Index of edited row.</param>
        /// <param name="initialFormattedValue">Initial formatted value.</param>
        /// <param name="dataGridViewCellStyle">Style to apply to editor.</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // The as cast yields null if the grid's editor is some other type, and the lines that
            // follow would then throw.
            DataGridViewTripleEditor editingControl = this.DataGridView.EditingControl as DataGridViewTripleEditor;

            editingControl.Precision = Precision;
            editingControl.Mininum = Mininum;
            editingControl.Maximum = Maximum;

            // The editor starts from the stored Value, not from initialFormattedValue. The direct
            // cast requires Value to be a DataGridViewTripleValue or null.
            editingControl.Value = (DataGridViewTripleValue)this.Value;

            // If no handler is attached to Validating when editing starts, the editor's validation
            // is not forwarded for that edit, even if a handler is added later.
            if (_validating != null)
            {
                editingControl.TripleValueValidating += OnEditorValueValidating;
            }
        }

        /// <summary>
        /// Detaches the editor control.
        /// </summary>
        public override void DetachEditingControl()
        {
            DataGridViewTripleEditor editingControl = this.DataGridView.EditingControl as DataGridViewTripleEditor;

            // The forwarding handler is removed before the base detaches the editor, so the editor
            // no longer calls into this cell.
            editingControl.TripleValueValidating -= OnEditorValueValidating;
            base.DetachEditingControl();
        }

        private string FormatString
        {
            get
            {
                // Precision 2 gives "0.00" and 3 gives "0.000". Zero or a negative value gives
                // "0", which also keeps new String from receiving a negative count.
                if (_precision > 0)
                {
                    return "0." + new String('0', Precision);
                }
                return "0";
            }
        }

        /// <summary>
        /// Disposes this cell.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The colour handler and the cached brushes are released only on an explicit dispose,
            // when disposing is true.
            base.Dispose(disposing);

            if (disposing)
            {
                CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
                foreach (Brush brush in _brushCache.Values)
                {
                    brush.Dispose();
                }
            }
        }

        /// <summary>
        /// Releases the cached brushes when the system colours change.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnSystemColoursChanged(object sender, EventArgs e)
        {
            // The disposed brushes are also removed from the cache, so GetBrush creates fresh ones
            // for the new colours on the next paint.
            foreach (Brush brush in _brushCache.Values)
            {
                brush.Dispose();
            }
            _brushCache.Clear();
        }

        /// <summary>
        /// Caches a solid brush to avoid leaking GDI objects.
        /// </summary>
        /// <param name="color">Colour of solid brush.</param>
        /// <returns>A brush.</returns>
        private Brush GetBrush(Color color)
        {
            // Each colour gets one brush, created on first use; every later paint with that colour
            // reuses the same brush.
            if (!_brushCache.ContainsKey(color))
            {
                _brushCache.Add(color, new SolidBrush(color));
            }
            return _brushCache[color];
        }

        /// <summary>
        /// Standard event dispatch method.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnValidating(DataGridViewTripleValueValidationEventArgs e)
        {
            // Raises Validating with this cell as sender; OnEditorValueValidating calls it.
            if (_validating != null)
            {
                _validating(this, e);
            }
        }

        /// <summary>
        /// Event dispatcher.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnValidating(object sender, DataGridViewTripleValueValidationEventArgs e)
        {
            // Clone attaches this to a copy's backing event. It relays the copy's Validating to
            // this cell's subscribers and keeps the copy as sender.
            if (_validating != null)
            {
                _validating(sender, e);
            }
        }

        private void OnEditorValueValidating(object sender, DataGridViewEditorValidationEventArgs e)
        {
            // The editor's value is wrapped together with this cell's row index, so a handler can
            // tell which row is being validated.
            DataGridViewTripleValueValidationEventArgs args = new DataGridViewTripleValueValidationEventArgs(e.Value, this.RowIndex);

            OnValidating(args);

            // The handler's verdict, message and replacement value are copied back into the
            // editor's arguments; this is how the editor learns the result.
            e.Valid = args.Valid;
            e.Message = args.Message;
            e.ValidValue = args.ValidValue;
        }
    }
}
