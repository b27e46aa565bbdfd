using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// Displayes a value that holds three values (Taltezo.Services.PositionStandard).
    /// </summary>
    public class DataGridViewTripleCell : DataGridViewTextBoxCell
    {
        private bool _indicateReadOnly;
        private Dictionary<Color, Brush> _brushCache;
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewTripleCell"/> class.
        /// </summary>
        public DataGridViewTripleCell()
        {
            // Each cell, including every clone, owns its own brush cache and subscribes to system
            // colour changes.
            _brushCache = new Dictionary<Color, Brush>();
            CaldeviaColours.SystemColoursChanged += new EventHandler(OnSystemColoursChanged);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cell should be drawn differently when read only.
        /// </summary>
        /// <value><c>true</c> if indicate read only; otherwise, <c>false</c>.</value>
        public bool IndicateReadOnly
        {
            get { return _indicateReadOnly; }
            set { _indicateReadOnly = value; }
        }
        private int _precision = 2;
        /// <summary>
        /// Gets or sets the precision, which is the amount of decimals to display.
        /// </summary>
        /// <value>The precision.</value>
        public int Precision
        {
            get { return  _precision; }
            set { _precision = value; }
        }
        /// <summary>
        /// Gets or sets the minimum value, which is the lower bounds of valid values
        /// </summary>
        /// <value>The mininum.</value>
        public DataGridViewTripleValue Mininum
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the maximum value, which is the upper bounds of valid values
        /// </summary>
        /// <value>The maximum.</value>
        public DataGridViewTripleValue Maximum
        {
            get;
            set;
        }

        #region Features
        /// <summary>
        /// Occurs when a value edited in the cell is validated.
        /// </summary>
        public event EventHandler<DataGridViewTripleValueValidationEventArgs> Validating;
        #endregion

        #region DataGridViewTextBoxCell
        /// <summary>
        /// Creates a copy of this cell.
        /// </summary>
        /// <returns>Returns the cloned cell.</returns>
        public override object Clone()
        {
            // base.Clone creates a cell of the same type but does not know the properties added
            // here, so they are copied explicitly. The minimum and maximum objects are shared with
            // the source, not duplicated.
            DataGridViewTripleCell clone = (base.Clone() as DataGridViewTripleCell);
            clone.IndicateReadOnly = this.IndicateReadOnly;
            clone.Precision = this.Precision;
            clone.Mininum = this.Mininum;
            clone.Maximum = this.Maximum;
            // The clone raises this cell's Validating through this handler. Cells cloned from a
            // column template therefore reach the column's handler via the template.
            clone.Validating += new EventHandler<DataGridViewTripleValueValidationEventArgs>(OnValidating);
            return clone;
        }
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(64);
            sb.Append("DataGridViewDividedCell { ColumnIndex=");
            sb.Append(ColumnIndex.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture));
            sb.Append(", RowIndex=");
            sb.Append(RowIndex.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture));
            sb.Append(" }");
            return sb.ToString();
        }
        /// <summary>
        /// Represents the standard routine that paints cells.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="clipBounds">The clip bounds.</param>
        /// <param name="cellBounds">The cell bounds.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="cellState">State of the cell.</param>
        /// <param name="value">The value.</param>
        /// <param name="formattedValue">The formatted value.</param>
        /// <param name="errorText">The error text.</param>
        /// <param name="cellStyle">The cell style.</param>
        /// <param name="advancedBorderStyle">The advanced border style.</param>
        /// <param name="paintParts">The paint parts.</param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Any other value, such as null, is painted by the standard text box routine.
            if (value is DataGridViewTripleValue)
            {
                DataGridViewTripleValue grid = value as DataGridViewTripleValue;
                Brush backBrush;

                // Selection changes both background and text colour. Read-only affects only the
                // text colour, and only when IndicateReadOnly is set.
                bool isSelected = (cellState & DataGridViewElementStates.Selected) != 0;
                bool isReadOnly = (cellState & DataGridViewElementStates.ReadOnly) != 0;

                if(isSelected)
                    backBrush = GetBrush(cellStyle.SelectionBackColor);
                else
                    backBrush = GetBrush(cellStyle.BackColor);
                Rectangle border = BorderWidths(advancedBorderStyle);
                graphics.FillRectangle(backBrush, cellBounds);
                // The cell is split into three parts, and the third takes the remainder. For
                // example, a width of 100 gives 33, 33 and 34.
                Rectangle firstBounds = new Rectangle(cellBounds.Left, cellBounds.Top, cellBounds.Width / 3, cellBounds.Height);
                Rectangle secondBounds = new Rectangle(firstBounds.Right, cellBounds.Top, cellBounds.Width / 3, cellBounds.Height);
                Rectangle thirdBounds = new Rectangle(secondBounds.Right, cellBounds.Top, cellBounds.Width - firstBounds.Width - secondBounds.Width, cellBounds.Height);

                // Draw borders..
                PaintBorder(graphics, clipBounds, firstBounds, cellStyle, advancedBorderStyle);
                PaintBorder(graphics, clipBounds, secondBounds, cellStyle, advancedBorderStyle);
                PaintBorder(graphics, clipBounds, thirdBounds, cellStyle, advancedBorderStyle);


                // Adjust subcell bounds for border width
                Rectangle firstContentBounds = firstBounds;
                // BorderWidths returns the left and top widths in X and Y, so Right and Bottom are
                // the horizontal and vertical border totals. With 1-pixel borders, a 33-wide part
                // becomes 31 wide, shifted by 1.
                firstContentBounds.Offset(border.X, border.Y);
                firstContentBounds.Width -= border.Right;
                firstContentBounds.Height -= border.Bottom;
                Rectangle secondContentBounds = secondBounds;
                secondContentBounds.Offset(border.X, border.Y);
                secondContentBounds.Width -= border.Right;
                secondContentBounds.Height -= border.Bottom;
                Rectangle thirdContentBounds = thirdBounds;
                thirdContentBounds.Offset(border.X, border.Y);
                thirdContentBounds.Width -= border.Right;
                thirdContentBounds.Height -= border.Bottom;

                // Padded rectangles
                if (cellStyle.Padding != Padding.Empty)
                {
                    // Right-to-left layouts lead with the right padding.
                    if (DataGridView.RightToLeft == RightToLeft.Yes)
                    {
                        firstContentBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                        secondContentBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                        thirdContentBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                    }
                    else
                    {
                        firstContentBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                        secondContentBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                        thirdContentBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                    }
                    // Horizontal and Vertical are the sums of both sides, so the content shrinks
                    // by all of the padding.
                    firstContentBounds.Width = firstContentBounds.Width - cellStyle.Padding.Horizontal;
                    firstContentBounds.Height = firstContentBounds.Height - cellStyle.Padding.Vertical;
                    secondContentBounds.Width = secondContentBounds.Width - cellStyle.Padding.Horizontal;
                    secondContentBounds.Height = secondContentBounds.Height - cellStyle.Padding.Vertical;
                    thirdContentBounds.Width = thirdContentBounds.Width - cellStyle.Padding.Horizontal;
                    thirdContentBounds.Height = thirdContentBounds.Height - cellStyle.Padding.Vertical;
                }


                // Draw the text if the size is sufficient
                if (firstContentBounds.Width > 0 && firstContentBounds.Height > 0 &&
                    secondContentBounds.Width > 0 && secondContentBounds.Height > 0 &&
                    thirdContentBounds.Width > 0 && thirdContentBounds.Height > 0)
                {
                    // All three parts use the same format, derived from Precision.
                    string format = FormatString;

                    string first = Taltezo.Services.i18n.ENFormat.DoubleToString(grid.First, format);
                    string second = Taltezo.Services.i18n.ENFormat.DoubleToString(grid.Second, format);
                    string third = Taltezo.Services.i18n.ENFormat.DoubleToString(grid.Third, format);
                    Color foreColor;
                    if (isSelected)
                        foreColor = cellStyle.SelectionForeColor;
                    else
                        foreColor = cellStyle.ForeColor;
                    if (isReadOnly && IndicateReadOnly) // Overrides selected text color
                        foreColor= CaldeviaColours.LabelText;
                    // NoPrefix keeps '&' from being treated as a mnemonic marker. EndEllipsis
                    // shortens text that does not fit its part.
                    TextFormatFlags flags = FromCellStyle(cellStyle) | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                    TextRenderer.DrawText(graphics, first, cellStyle.Font, firstContentBounds, foreColor, flags);
                    TextRenderer.DrawText(graphics, second, cellStyle.Font, secondContentBounds, foreColor, flags);
                    TextRenderer.DrawText(graphics, third, cellStyle.Font, thirdContentBounds, foreColor, flags);
                }
            }
            else
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            }
        }

        /// <summary>
        /// Gets the type of the value element.
        /// </summary>
        /// <value>The type of the value.</value>
        public override Type ValueType
        {
            get
            {
                // Paint splits only values of this type into three parts.
                return typeof(DataGridViewTripleValue);
            }
        }

        /// <summary>
        /// Gets the type of the editor element.
        /// </summary>
        /// <value>The type of the editor.</value>
        public override Type EditType
        {
            get
            {
                // The grid creates this editor for edits, and InitializeEditingControl relies on
                // that when casting EditingControl.
                return typeof(DataGridViewTripleEditor);
            }
        }

        /// <summary>
        /// Gets the default new row value.
        /// </summary>
        /// <value>The default new row value.</value>
        public override object DefaultNewRowValue
        {
            get
            {
                // New rows start with a default triple value rather than null.
                return new DataGridViewTripleValue();
            }
        }

        #endregion

        #region Implementation
        /// <summary>
        /// Gets the string format used to format each value
        /// </summary>
        private string FormatString
        {
            get
            {
                // Precision 2 gives "0.00" and 3 gives "0.000". Zero or a negative precision gives
                // "0", so no decimals are shown.
                if (_precision > 0)
                    return "0." + new string('0', Precision);
                return "0";
            }
        }

        /// <summary>
        /// Maps the cell alignment to text flags. NotSet and unlisted values fall back to vertical
        /// centering on the left.
        /// </summary>
        private static TextFormatFlags FromCellStyle(DataGridViewCellStyle cellStyle)
        {
            switch (cellStyle.Alignment)
            {
                case DataGridViewContentAlignment.BottomCenter: return TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                case DataGridViewContentAlignment.BottomLeft: return TextFormatFlags.Bottom;
                case DataGridViewContentAlignment.BottomRight: return TextFormatFlags.Bottom | TextFormatFlags.Right;
                case DataGridViewContentAlignment.MiddleCenter: return TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.MiddleLeft: return TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.MiddleRight: return TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.NotSet: return TextFormatFlags.VerticalCenter;
                case DataGridViewContentAlignment.TopCenter: return TextFormatFlags.HorizontalCenter;
                case DataGridViewContentAlignment.TopLeft: return TextFormatFlags.Default;
                case DataGridViewContentAlignment.TopRight: return TextFormatFlags.Right;
                default: return TextFormatFlags.VerticalCenter;
            }
        }

        /// <summary>
        /// Initializes the editing control.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="initialFormattedValue">The initial formatted value.</param>
        /// <param name="dataGridViewCellStyle">The data grid view cell style.</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Base initialization runs first, so the editing control is set up before the
            // triple-specific settings are applied.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridViewTripleEditor editor = this.DataGridView.EditingControl as DataGridViewTripleEditor;
            editor.Precision = this.Precision;
            editor.Mininum = this.Mininum;
            editor.Maximum = this.Maximum;
            // The value must be a DataGridViewTripleValue or null; any other type makes this cast
            // throw.
            editor.Value = (DataGridViewTripleValue)this.Value;
            // The editor is connected only if the cell has Validating subscribers when editing
            // starts.
            if (Validating != null)
            {
                editor.TripleValueValidating += new EventHandler<DataGridViewEditorValidationEventArgs>(OnEditorValueValidating);
            }
        }

        /// <summary>
        /// Detaches the editing control.
        /// </summary>
        public override void DetachEditingControl()
        {
            DataGridViewTripleEditor editor = this.DataGridView.EditingControl as DataGridViewTripleEditor;
            // Removing a handler that was never added does nothing, so this also holds when the
            // subscription was skipped. Delegates compare by target and method, so this new
            // delegate removes the one added earlier.
            editor.TripleValueValidating -= new EventHandler<DataGridViewEditorValidationEventArgs>(OnEditorValueValidating);
            base.DetachEditingControl();
        }

        /// <summary>
        /// Releases resources in not needed.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Cached brushes are released after base disposal, and only on explicit disposal.
            base.Dispose(disposing);
            if (disposing)
            {
                CaldeviaColours.SystemColoursChanged -= new EventHandler(OnSystemColoursChanged);
                foreach (Brush item in _brushCache.Values)
                    item.Dispose();
            }
        }

        void OnSystemColoursChanged(object sender, EventArgs e)
        {
            // The cached brushes were made for the old colours, so all are disposed and the cache
            // is emptied. GetBrush recreates them on demand.
            foreach (Brush item in _brushCache.Values)
                item.Dispose();
            _brushCache.Clear();
        }
        /// <summary>
        /// Gets a brush from the internal <see cref="Color"/> -> <see cref="Brush"/> cache.
        /// </summary>
        /// <param name="color">The color key</param>
        /// <returns>Returns a <see cref="Brush"/> instance.</returns>
        private Brush GetBrush(Color color)
        {
            // A brush is created once per colour and reused on every paint. The cell owns these
            // brushes, so callers must not dispose them.
            if (!_brushCache.ContainsKey(color))
                _brushCache.Add(color, new SolidBrush(color));
            return _brushCache[color];
        }
    
        /// <summary>
        /// Called when validating has completed.
        /// </summary>
        /// <param name="e">Arguments specifying the validation result.</param>
        protected virtual void OnValidating(DataGridViewTripleValueValidationEventArgs e)
        {
            if (Validating != null)
            {
                Validating(this, e);
            }
        }
        /// <summary>
        /// Handles cell validation and evaluates the standard routine on itself.
        /// </summary>
        /// <param name="sender">The cell column sender.</param>
        /// <param name="e">The event arguments.</param>
        void OnValidating(object sender, DataGridViewTripleValueValidationEventArgs e)
        {
            // Forwards the original sender, so handlers see the cell that raised the event rather
            // than this one.
            if (Validating != null)
            {
                Validating(sender, e);
            }
        }

        void OnEditorValueValidating(object sender, DataGridViewEditorValidationEventArgs e)
        {
            // Transform from editor event arguments to
            // cell event arguments...
            DataGridViewTripleValueValidationEventArgs editevent = new DataGridViewTripleValueValidationEventArgs(e.Value, this.RowIndex);
            // Valid defaults to false, so the value counts as valid only if a handler sets it.
            OnValidating(editevent);
            // The results are copied back so the editor sees the handlers' decision, message and
            // suggested value.
            e.Valid = editevent.Valid;
            e.Message = editevent.Message;
            e.ValidValue = editevent.ValidValue;
        }
        #endregion
    }
}
