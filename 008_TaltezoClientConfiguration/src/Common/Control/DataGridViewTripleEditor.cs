/*
 * A DataGridView editing control that edits a three-component float value through three text boxes
 * laid out as X, Y and Z with labels. The grid hands in a formatted string through
 * EditingControlFormattedValue; the Value setter writes each component into its box with events
 * suppressed, and the Value getter rebuilds the triple by parsing the three texts. Typed
 * characters are filtered per key. Each text change is judged by subscribers of
 * TripleValueValidating or, when none gives a verdict, by a strict number pattern and the
 * per-component Mininum and Maximum bounds. On leaving a box a rejected component is reset, and
 * the shared Validated step marks the cell dirty and pushes the current triple into the grid cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// DataGridView cell editor for Triple values. Used to edit Coordinates in DataGridView cells in a 'XXX YYY ZZZ' format
    /// </summary>
    public class DataGridViewTripleEditor : Taltezo.UI.Controls.CaldeviaUserControl, IDataGridViewEditingControl
    {
        #region Private members
        /// <summary>
        /// Escaped so that a '.' separator matches only a literal dot inside the strict and
        /// single-character patterns below, rather than any character.
        /// </summary>
        private static readonly string DECIMAL_SEPARATOR =
            Regex.Escape((ENFormat.FrameworkCulture as System.Globalization.CultureInfo).NumberFormat.NumberDecimalSeparator);

        /// <summary>Regex to validate correct coordinates with no invalid characters like doublepoint and whitespace</summary>
        private static readonly string _strictCoordPattern = "^-?\\d+" + DECIMAL_SEPARATOR + "?\\d*$";

        /// <summary>Regex for characters that are explicitely allowed</summary>
        protected static readonly string _validCharsPattern = "^[-\\d" + DECIMAL_SEPARATOR + "]$";

        /// <summary>Latest edited or loaded Coordinate value</summary>
        private DataGridViewTripleValue _currentValue;

        /// <summary>Initial loaded Coordinate value</summary>
        private DataGridViewTripleValue _initialValue;

        /// <summary>Flag if data corrections should be performed or not</summary>
        private bool _supressEvents;
        #endregion

        #region Components
        /// <summary>
        /// Grid hosting this editor; TextBoxValidated uses it to mark the cell dirty and write the
        /// value, so it must be set before any box is validated.
        /// </summary>
        private DataGridView dataGridView;
        /// <summary>
        /// Sticky change flag reported to the grid: once any box has passed a changed value it
        /// stays true, since TextBoxValidated only ORs into it and only the
        /// EditingControlValueChanged setter can clear it.
        /// </summary>
        private bool valueChanged;
        /// <summary>
        /// Set by the TextChanged handlers when an edit passes validation, then folded into
        /// valueChanged and cleared on each Validated.
        /// </summary>
        private bool textBoxChanged;
        private int rowIndex;
        #endregion

        #region Events
        /// <summary>
        /// Subscribers receive the proposed triple; when one marks the arguments as validated, its
        /// Valid, Message and ValidValue decide the outcome and the local pattern and bounds check
        /// is skipped.
        /// </summary>
        internal event EventHandler<DataGridViewEditorValidationEventArgs> TripleValueValidating;
        #endregion

        #region ControlComponents
        private System.ComponentModel.IContainer components;
        private Taltezo.UI.Controls.CaldeviaLabel xCoordinateLabel;
        private Taltezo.UI.Controls.CaldeviaTextBox xCoordinateTextBox;
        private Taltezo.UI.Controls.CaldeviaTextBox yCoordinateTextBox;
        private Taltezo.UI.Controls.CaldeviaLabel yCoordinateLabel;
        private Taltezo.UI.Controls.CaldeviaTextBox zCoordinateTextBox;
        private Taltezo.UI.Controls.CaldeviaLabel zCoordinateLabel;
        private ErrorProvider errorProvider;
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataGridViewTripleEditor()
        {
            // Both start as default triples so the Value getter and the per-box resets have a
            // fallback before the grid first assigns a value.
            _currentValue = new DataGridViewTripleValue();
            _initialValue = new DataGridViewTripleValue();
            // Initialize GUI components
            InitializeComponent();
            // Owner column will have the same look&feel+icons as main error provider
            errorProvider.Icon = CaldeviaIcons.GetIcon(errorProvider.Icon);
        }

        #region Public exposure
        /// <summary>
        /// Get current or set new value
        /// </summary>
        public DataGridViewTripleValue Value
        {
            get
            {
                // Compose a string of X, Y and Z coordinates
                var coordinates = String.Format("{0} {1} {2}", xCoordinateTextBox.Text, yCoordinateTextBox.Text, zCoordinateTextBox.Text);
                DataGridViewTripleValue value;
                // Each successful parse refreshes _currentValue, which Escape restores; if any box
                // holds text that does not form a triple, e.g. '1.5 - 3', the previously parsed
                // triple is returned instead.
                if (DataGridViewTripleValue.TryParse(coordinates, out value))
                {
                    _currentValue = value;
                }
                // Return existing
                return _currentValue;
            }
            set
            {
                // The text assignments below raise TextChanged; suppressing events keeps those
                // handlers from validating and flagging a programmatic load as a user change.
                SupressEvents();
                // Each component is written with FormatString, e.g. '0.00' for the default
                // precision of 2.
                var formatString = FormatString;
                xCoordinateTextBox.Text = ENFormat.FloatToString(value.First, formatString);
                yCoordinateTextBox.Text = ENFormat.FloatToString(value.Second, formatString);
                zCoordinateTextBox.Text = ENFormat.FloatToString(value.Third, formatString);
                // Set initial value loaded
                _initialValue = value;
                // Every assignment replaces _initialValue, including the resets done by the
                // Validating handlers and by external validation, so a later reset falls back to
                // the most recently assigned triple.
                ResumeEvents();
            }
        }

        /// <summary>
        /// Get or set precision for visual loaded value
        /// </summary>
        public int Precision
        {
            get { return _precision; }
            set { _precision = value; }
        }
        /// <summary>
        /// Default of two decimals; FormatString turns this into '0.00', and zero or a negative
        /// value into '0'.
        /// </summary>
        private int _precision = 2;

        /// <summary>
        /// Get or set the minimum allowed triple value
        /// </summary>
        public DataGridViewTripleValue Mininum
        {
            // Null means no lower bound; otherwise First, Second and Third bound X, Y and Z
            // separately.
            get;
            set;
        }

        /// <summary>
        /// Get or set the maximum allowed triple value
        /// </summary>
        public DataGridViewTripleValue Maximum
        {
            // Null means no upper bound; otherwise each component bounds its own coordinate.
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Get state of internal event mechanism
        /// </summary>
        /// <returns>If events are suppressed</returns>
        protected bool IsEventsSupressed
        {
            get
            {
                return _supressEvents;
            }
        }

        /// <summary>
        /// Suppress the internal event mechanism on programmatically edit
        /// </summary>
        protected void SupressEvents()
        {
            _supressEvents = true;
        }

        /// <summary>
        /// Resume the internal event mechanism on programmatically edit
        /// </summary>
        protected void ResumeEvents()
        {
            _supressEvents = false;
        }

        #region DataGridViewTripleEditor implementation
        /// <summary>
        /// Copies the cell's font and colours onto all three boxes so the editor matches the cell
        /// it covers; the labels keep their designer styling.
        /// </summary>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            xCoordinateTextBox.Font = dataGridViewCellStyle.Font;
            xCoordinateTextBox.ForeColor = dataGridViewCellStyle.ForeColor;
            xCoordinateTextBox.BackColor = dataGridViewCellStyle.BackColor;

            yCoordinateTextBox.Font = dataGridViewCellStyle.Font;
            yCoordinateTextBox.ForeColor = dataGridViewCellStyle.ForeColor;
            yCoordinateTextBox.BackColor = dataGridViewCellStyle.BackColor;

            zCoordinateTextBox.Font = dataGridViewCellStyle.Font;
            zCoordinateTextBox.ForeColor = dataGridViewCellStyle.ForeColor;
            zCoordinateTextBox.BackColor = dataGridViewCellStyle.BackColor;
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                // The grid receives the triple's ToString(Precision) text, built from the freshly
                // parsed or last parsed triple.
                return Value.ToString(Precision);
            }
            set
            {
                // Values that are not strings are ignored, so the boxes keep their current text.
                if (value is string)
                {
                    Value = DataGridViewTripleValue.Parse(value as string);
                }
            }
        }

        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;                    
            }
        }

        /// <summary>
        /// TextBoxValidated only ever raises this flag; lowering it is left to the grid through the
        /// setter.
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        /// <summary>
        /// Modifier bits are masked off, so Shift+Left is claimed just like Left; the grid's own
        /// preference in dataGridViewWantsInputKey is not consulted.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Let these keys trigger the keyDown event
            switch (keyData & Keys.KeyCode)
            {
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.OemPeriod:
                    // Returning true keeps caret movement and the period key inside the text boxes
                    // instead of letting the grid move to another cell.
                    return true;
            }
            // Every other key, including Tab and Enter, is offered to the grid.
            return false;
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return base.Cursor;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /// <summary>
        /// Only clears error icons left from an earlier edit; selectAll is not used and no text
        /// gets selected.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Reset errorprovider
            errorProvider.SetError(xCoordinateTextBox, string.Empty);
            errorProvider.SetError(yCoordinateTextBox, string.Empty);
            errorProvider.SetError(zCoordinateTextBox, string.Empty);
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // The editor keeps its position when the value changes.
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Arranges and aligns child controls
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Perform standard resize
            base.OnResize(e);
            // Calculate layout positions
            var labelsTop = (int)Math.Round((ClientSize.Height - xCoordinateLabel.Height) / 2.0);
            // The width left after the three labels is shared equally by the boxes; in a 282x23
            // client area with labels 17, 16 and 17 wide this is 232, giving 77-pixel boxes, and
            // the labels sit (23 - 15) / 2 = 4 pixels down.
            var totalTextBoxWidth = ClientSize.Width - xCoordinateLabel.Width - yCoordinateLabel.Width - zCoordinateLabel.Width;
            var textBoxWidth = (int)Math.Round(totalTextBoxWidth / 3.0);

            // Arrange components
            xCoordinateLabel.Location = new Point(ClientRectangle.Left, labelsTop);
            // Each control starts at the right edge of the previous one; rounding the box width
            // can leave the row one pixel short of or past the right edge.
            xCoordinateTextBox.Location = new Point(xCoordinateLabel.Right, ClientRectangle.Top);
            xCoordinateTextBox.Size = new Size(textBoxWidth, ClientSize.Height);

            yCoordinateLabel.Location = new Point(xCoordinateTextBox.Right, labelsTop);
            yCoordinateTextBox.Location = new Point(yCoordinateLabel.Right, ClientRectangle.Top);
            yCoordinateTextBox.Size = new Size(textBoxWidth, ClientSize.Height);

            zCoordinateLabel.Location = new Point(yCoordinateTextBox.Right, labelsTop);
            zCoordinateTextBox.Location = new Point(zCoordinateLabel.Right, ClientRectangle.Top);
            zCoordinateTextBox.Size = new Size(textBoxWidth, ClientSize.Height);
        }

        #region TextBox Event handling
        /// <summary>
        /// Consider the X-coordinate to have changed
        /// </summary>
        protected void OnXCoordinateTextBoxChanged(object sender, EventArgs e)
        {
            // Skipped while Value is being assigned, so only user edits are validated and flagged.
            if (!IsEventsSupressed)
            {
                // Parse value from string
                var x = ENFormat.StringToFloat(this.xCoordinateTextBox.Text);
                // Replace with parsed X coordinate
                var newValue = new DataGridViewTripleValue(x, Value.Second, Value.Third);
                // Perform event validation, continue by standard coordinate validation on rejection
                bool valid;
                // Subscribers see this box's parsed X with Y and Z taken from the getter; with
                // performResetOnError false a rejection only shows their message, and the change
                // flag follows their verdict.
                if (TryExternalValueValidation(xCoordinateTextBox, newValue, false, out valid))
                {
                    textBoxChanged = valid;
                }
                else
                {
                    // Perform independent coordinate validation
                    float minimum = float.NaN;
                    float maximum = float.NaN;
                    if (Mininum != null)
                    {
                        minimum = Mininum.First;
                    }
                    if (Maximum != null)
                    {
                        maximum = Maximum.First;
                    }
                    // Without an external verdict, NaN bounds disable the matching test; a passing
                    // edit sets the change flag, a failing one leaves the flag as it was and only
                    // shows the error.
                    if (CoordinateTextBoxValidating(xCoordinateTextBox, minimum, maximum))
                    {
                        textBoxChanged = true;
                    }
                }   
            }
        }

        /// <summary>
        /// Consider the Y-coordinate to have changed
        /// </summary>
        protected void OnYCoordinateTextBoxChanged(object sender, EventArgs e)
        {
            // Same flow as the X handler, applied to the Second component and its bounds.
            if (!IsEventsSupressed)
            {
                // Parse value from string
                var y = ENFormat.StringToFloat(this.yCoordinateTextBox.Text);
                // Replace with parsed Y coordinate
                var newValue = new DataGridViewTripleValue(Value.First, y, Value.Third);
                // Perform event validation, continue by standard coordinate validation on rejection
                bool valid;
                if (TryExternalValueValidation(yCoordinateTextBox, newValue, false, out valid))
                {
                    textBoxChanged = valid;
                }
                else
                {
                    // Perform independent coordinate validation
                    float minimum = float.NaN;
                    float maximum = float.NaN;
                    if (Mininum != null)
                    {
                        minimum = Mininum.Second;
                    }
                    if (Maximum != null)
                    {
                        maximum = Maximum.Second;
                    }
                    if (CoordinateTextBoxValidating(yCoordinateTextBox, minimum, maximum))
                    {
                        textBoxChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Consider the Z-coordinate to have changed
        /// </summary>
        protected void OnZCoordinateTextBoxChanged(object sender, EventArgs e)
        {
            // Same flow as the X handler, applied to the Third component and its bounds.
            if (!IsEventsSupressed)
            {
                // Parse value from string
                var z = ENFormat.StringToFloat(this.zCoordinateTextBox.Text);
                // Replace with parsed Z coordinate
                var newValue = new DataGridViewTripleValue(Value.First, Value.Second, z);
                // Perform event validation, continue by standard coordinate validation on rejection
                bool valid;
                if (TryExternalValueValidation(zCoordinateTextBox, newValue, false, out valid))
                {
                    textBoxChanged = valid;
                }
                else
                {
                    // Perform independent coordinate validation
                    float minimum = float.NaN;
                    float maximum = float.NaN;
                    if (Mininum != null)
                    {
                        minimum = Mininum.Third;
                    }
                    if (Maximum != null)
                    {
                        maximum = Maximum.Third;
                    }
                    if (CoordinateTextBoxValidating(zCoordinateTextBox, minimum, maximum))
                    {
                        textBoxChanged = true;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Overridable hook that raises TripleValueValidating with the arguments
        /// TryExternalValueValidation reads back afterwards.
        /// </summary>
        protected virtual void OnTripleValueValidating(DataGridViewEditorValidationEventArgs e)
        {
            if (TripleValueValidating != null)
            {
                TripleValueValidating(this, e);
            }
        }

        /// <summary>
        /// Validation of X-coordinate textbox
        /// </summary>
        private void OnXCoordinateTextBoxValidating(object sender, CancelEventArgs e)
        {
            // Runs when focus leaves the X box, before Validated; unlike TextChanged, a rejection
            // here resets the value rather than only marking it.
            if (!IsEventsSupressed)
            {
                // Parse value from string
                var x = ENFormat.StringToFloat(xCoordinateTextBox.Text);
                // Replace with parsed X coordinate
                var newValue = new DataGridViewTripleValue(x, Value.Second, Value.Third);
                // Perform event validation, hard reset on rejection
                bool valid;
                // With performResetOnError true a subscriber's rejection replaces the whole triple
                // by its ValidValue; e.Cancel is never set, so focus always moves on.
                if (!TryExternalValueValidation(xCoordinateTextBox, newValue, true, out valid))
                {
                    // Perform independent coordinate validation
                    float minimum = float.NaN;
                    float maximum = float.NaN;
                    if (Mininum != null)
                    {
                        minimum = Mininum.First;
                    }
                    if (Maximum != null)
                    {
                        maximum = Maximum.First;
                    }
                    // Only X returns to _initialValue.First; Y and Z are read back through the
                    // getter, which yields the edited texts when all three form a triple and the
                    // last parsed triple otherwise, and the error is cleared because the box now
                    // holds an assigned value.
                    if (!CoordinateTextBoxValidating(xCoordinateTextBox, minimum, maximum))
                    {
                        // hard reset to initial
                        Value = new DataGridViewTripleValue(_initialValue.First, this.Value.Second, this.Value.Third);
                        errorProvider.SetError(xCoordinateTextBox, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Validation of Y-coordinate textbox
        /// </summary>
        private void OnYCoordinateTextBoxValidating(object sender, CancelEventArgs e)
        {
            if (!IsEventsSupressed)
            {
                // Parse value from string
                var y = ENFormat.StringToFloat(yCoordinateTextBox.Text);
                // Replace with parsed Y coordinate
                var newValue = new DataGridViewTripleValue(Value.First, y, Value.Third);
                // Perform event validation, hard reset on rejection
                bool valid;
                if (!TryExternalValueValidation(yCoordinateTextBox, newValue, true, out valid))
                {
                    // Perform independent coordinate validation
                    float minimum = float.NaN;
                    float maximum = float.NaN;
                    if (Mininum != null)
                    {
                        minimum = Mininum.Second;
                    }
                    if (Maximum != null)
                    {
                        maximum = Maximum.Second;
                    }
                    // As with X, only the Second component is reset; the other two come from the
                    // getter.
                    if (!CoordinateTextBoxValidating(yCoordinateTextBox, minimum, maximum))
                    {
                        // hard reset to initial
                        Value = new DataGridViewTripleValue(Value.First, _initialValue.Second, Value.Third);
                        errorProvider.SetError(yCoordinateTextBox, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Validation of Z-coordinate textbox
        /// </summary>
        private void OnZCoordinateTextBoxValidating(object sender, CancelEventArgs e)
        {
            if (!IsEventsSupressed)
            {
                // Parse value from string
                var z = ENFormat.StringToFloat(zCoordinateTextBox.Text);
                // Replace with parsed Z coordinate
                var newValue = new DataGridViewTripleValue(Value.First, Value.Second, z);
                // Perform event validation, hard reset on rejection
                bool valid;
                if (!TryExternalValueValidation(zCoordinateTextBox, newValue, true, out valid))
                {
                    // Perform independent coordinate validation
                    float minimum = float.NaN;
                    float maximum = float.NaN;
                    if (Mininum != null)
                    {
                        minimum = Mininum.Third;
                    }
                    if (Maximum != null)
                    {
                        maximum = Maximum.Third;
                    }
                    // As with X, only the Third component is reset; the other two come from the
                    // getter.
                    if (!CoordinateTextBoxValidating(zCoordinateTextBox, minimum, maximum))
                    {
                        // hard reset to initial
                        Value = new DataGridViewTripleValue(Value.First, Value.Second, _initialValue.Third);
                        errorProvider.SetError(zCoordinateTextBox, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Perform external event validation
        /// </summary>
        /// <param name="source">Related coordinate textbox</param>
        /// <param name="newValue">The new value that was checked during mutation</param>
        /// <param name="performResetOnError">True if the value should be reset to the externally provided valid value, false if only the error should be shown</param>
        /// <param name="valid">Validation for cell value be continued</param>
        /// <returns>If external validation was performed</returns>
        private bool TryExternalValueValidation(Taltezo.UI.Controls.CaldeviaTextBox source, DataGridViewTripleValue newValue, bool performResetOnError, out bool valid)
        {
            // Without subscribers the method returns false with valid false, and callers fall back
            // to the local check.
            if (TripleValueValidating != null)
            {
                var cvv = new DataGridViewEditorValidationEventArgs(newValue);
                OnTripleValueValidating(cvv);
                // A subscriber that leaves IsValidated unset is treated like no subscriber at all.
                if (cvv.IsValidated)
                {
                    if (!cvv.Valid)
                    {
                        if (performResetOnError)
                        {
                            // Reset to external new value
                            Value = cvv.ValidValue;
                            // Setting Value rewrites all three boxes with events suppressed, so
                            // this reset does not re-enter TextChanged validation.
                            errorProvider.SetError(source, string.Empty);
                        }
                        else
                        {
                            // In the TextChanged path the message is only shown; the typed text
                            // stays.
                            errorProvider.SetError(source, cvv.Message);
                        }
                    }
                    // A valid verdict leaves any error already set on the box as it is; the true
                    // return tells the caller to skip the local check.
                    valid = cvv.Valid;
                    return true;
                }
            }
            valid = false;
            return false;
        }

        /// <summary>
        /// Validates a notion of a coordinate
        /// </summary>
        /// <param name="textbox">Related coordintate</param>
        /// <param name="minimumValue">The minimum value, NaN if not specified</param>
        /// <param name="maximumValue">The maximum value, NaN if not specified</param>
        /// <returns>If the coordinate is valid</returns>
        private bool CoordinateTextBoxValidating(Taltezo.UI.Controls.CaldeviaTextBox textBox, float minimumValue, float maximumValue)
        {
            // Clear previous errors
            errorProvider.SetError(textBox, string.Empty);
            // Perform textbox validation
            var valid = TextBoxValidating(textBox);
            // Check boundaries
            if (valid)
            {
                // Parsing happens only after the strict pattern matched, so the text is a plain
                // signed decimal; with bounds 0 and 10, '12' fails the maximum test and '-1' the
                // minimum test, each message quoting the bound formatted with FormatString.
                float value = ENFormat.StringToFloat(textBox.Text);
                // Check minimum boundary
                if (!float.IsNaN(minimumValue) && value < minimumValue)
                {
                    errorProvider.SetError(textBox, "Value is less than minimum (" + ENFormat.FloatToString(minimumValue, FormatString) + ")");
                    errorProvider.SetIconAlignment(textBox, ErrorIconAlignment.MiddleLeft);
                    valid = false;
                }
                // Check maximum boundary
                if (!float.IsNaN(maximumValue) && value > maximumValue)
                {
                    // The two tests run independently; if both fail, as when the minimum exceeds
                    // the maximum, the maximum message overwrites the minimum one.
                    errorProvider.SetError(textBox, "Value is greater than maximum (" + ENFormat.FloatToString(maximumValue, FormatString) + ")");
                    errorProvider.SetIconAlignment(textBox, ErrorIconAlignment.MiddleLeft);
                    valid = false;
                }
            }
            else
            {
                // Covers empty text, a lone '-', a leading separator or several separators; no
                // bound is tested then.
                errorProvider.SetError(textBox, "Value is not a valid coordinate");
                errorProvider.SetIconAlignment(textBox, ErrorIconAlignment.MiddleLeft);
            }

            return valid;
        }

        /// <summary>
        /// Shared Validated handler for all three boxes; it runs after the box's own Validating
        /// handler, so any reset done there is what reaches the cell.
        /// </summary>
        protected void OnCoordinateTextBoxValidated(object sender, EventArgs e)
        {
            TextBoxValidated(sender as Taltezo.UI.Controls.CaldeviaTextBox);
        }

        /// <summary>
        /// Characters from '!' up to code 255 are filtered so that only digits, '-' and the
        /// culture's decimal separator get through; control characters such as Backspace, the space
        /// character and characters above 255 pass unfiltered, and misplaced characters such as in
        /// '1-2' are caught later by the strict pattern.
        /// </summary>
        protected void OnCoordinateTextBoxKeyPressed(object sender, KeyPressEventArgs e)
        {
            // See if the input char is in the printable ASCII range (above 32)
            if (e.KeyChar >= '!' && e.KeyChar <= 255)
            {
                // See if it's in the valid char pattern (digits, minus sign or decimal separator)
                e.Handled = !Regex.IsMatch(new string(e.KeyChar, 1), _validCharsPattern);
                return;
            }
        }

        protected bool TextBoxValidating(Taltezo.UI.Controls.CaldeviaTextBox textBox)
        {
            return CheckCoordinateValue(textBox.Text);
        }

        /// <summary>
        /// Folding in this box's flag means a box left unchanged after a changed one still reports
        /// the row dirty; the current triple is then written to the current cell at once, which
        /// needs EditingControlDataGridView set and a current cell present.
        /// </summary>
        protected void TextBoxValidated(Taltezo.UI.Controls.CaldeviaTextBox textBox)
        {
            // Supports multi-edit, is any of the text boxes changed?
            valueChanged = valueChanged || textBoxChanged;
            // Reset for next validation
            textBoxChanged = false;
            // Notify grid
            EditingControlDataGridView.NotifyCurrentCellDirty(valueChanged);
            // Also - to keep the other columns in the row up-to-date
            EditingControlDataGridView.CurrentCell.Value = (object)this.Value;
        }

        private bool CheckCoordinateValue(string candidate)
        {
            // With '.' as separator, '-12.5', '7' and '3.' match, while '', '-', '.5', '1.2.3' and
            // '1 2' do not.
            var valid = Regex.IsMatch(candidate, _strictCoordPattern);
            return valid;
        }

        /// <summary>
        /// Perform a reset on Escape key
        /// </summary>
        private void OnCoordinateTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Perform reset on escape
            if (e.KeyCode == Keys.Escape)
            {
                // Restores the last triple the getter parsed, not the one first loaded, and marks
                // the key handled; since this goes through the setter, _initialValue becomes that
                // triple too.
                Value = _currentValue;
                e.Handled = true;
            }
        }

        private string FormatString
        {
            get
            {
                // Precision 3 gives '0.000'; zero or a negative precision gives '0', since new
                // string would reject a negative count.
                if (_precision > 0)
                {
                    return "0." + new string('0', Precision);
                }
                else
                {
                    return "0";
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which also owns the ErrorProvider created in
            // InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Positions and sizes set here are replaced by OnResize, so layout changes belong there.
        /// Each box gets its own TextChanged and Validating handler but shares the Validated,
        /// KeyDown and KeyPress handlers, and tab order alternates label and box from X to Z.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xCoordinateLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.xCoordinateTextBox = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.yCoordinateTextBox = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.yCoordinateLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.zCoordinateTextBox = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.zCoordinateLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // xCoordinateLabel
            // 
            this.xCoordinateLabel.AutoSize = true;
            this.xCoordinateLabel.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.xCoordinateLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.xCoordinateLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.xCoordinateLabel.ForeColor = System.Drawing.Color.Black;
            this.xCoordinateLabel.Location = new System.Drawing.Point(3, 3);
            this.xCoordinateLabel.Name = "xCoordinateLabel";
            this.xCoordinateLabel.Size = new System.Drawing.Size(17, 15);
            this.xCoordinateLabel.TabIndex = 0;
            this.xCoordinateLabel.Text = "X:";
            this.xCoordinateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // xCoordinateTextBox
            // 
            this.xCoordinateTextBox.BackColor = System.Drawing.Color.White;
            this.xCoordinateTextBox.Font = new System.Drawing.Font("Arial", 9F);
            this.xCoordinateTextBox.ForeColor = System.Drawing.Color.Black;
            this.xCoordinateTextBox.Location = new System.Drawing.Point(26, 0);
            this.xCoordinateTextBox.Name = "xCoordinateTextBox";
            this.xCoordinateTextBox.Size = new System.Drawing.Size(66, 21);
            this.xCoordinateTextBox.TabIndex = 1;
            this.xCoordinateTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.xCoordinateTextBox.TextChanged += new System.EventHandler(this.OnXCoordinateTextBoxChanged);
            this.xCoordinateTextBox.Validated += new System.EventHandler(this.OnCoordinateTextBoxValidated);
            this.xCoordinateTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCoordinateTextBoxKeyDown);
            this.xCoordinateTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCoordinateTextBoxKeyPressed);
            this.xCoordinateTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnXCoordinateTextBoxValidating);
            // 
            // yCoordinateTextBox
            // 
            this.yCoordinateTextBox.BackColor = System.Drawing.Color.White;
            this.yCoordinateTextBox.Font = new System.Drawing.Font("Arial", 9F);
            this.yCoordinateTextBox.ForeColor = System.Drawing.Color.Black;
            this.yCoordinateTextBox.Location = new System.Drawing.Point(120, 0);
            this.yCoordinateTextBox.Name = "yCoordinateTextBox";
            this.yCoordinateTextBox.Size = new System.Drawing.Size(66, 21);
            this.yCoordinateTextBox.TabIndex = 3;
            this.yCoordinateTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.yCoordinateTextBox.TextChanged += new System.EventHandler(this.OnYCoordinateTextBoxChanged);
            this.yCoordinateTextBox.Validated += new System.EventHandler(this.OnCoordinateTextBoxValidated);
            this.yCoordinateTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCoordinateTextBoxKeyDown);
            this.yCoordinateTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCoordinateTextBoxKeyPressed);
            this.yCoordinateTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnYCoordinateTextBoxValidating);
            // 
            // yCoordinateLabel
            // 
            this.yCoordinateLabel.AutoSize = true;
            this.yCoordinateLabel.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.yCoordinateLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.yCoordinateLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.yCoordinateLabel.ForeColor = System.Drawing.Color.Black;
            this.yCoordinateLabel.Location = new System.Drawing.Point(97, 3);
            this.yCoordinateLabel.Name = "yCoordinateLabel";
            this.yCoordinateLabel.Size = new System.Drawing.Size(16, 15);
            this.yCoordinateLabel.TabIndex = 2;
            this.yCoordinateLabel.Text = "Y:";
            this.yCoordinateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // zCoordinateTextBox
            // 
            this.zCoordinateTextBox.BackColor = System.Drawing.Color.White;
            this.zCoordinateTextBox.Font = new System.Drawing.Font("Arial", 9F);
            this.zCoordinateTextBox.ForeColor = System.Drawing.Color.Black;
            this.zCoordinateTextBox.Location = new System.Drawing.Point(213, 0);
            this.zCoordinateTextBox.Name = "zCoordinateTextBox";
            this.zCoordinateTextBox.Size = new System.Drawing.Size(66, 21);
            this.zCoordinateTextBox.TabIndex = 5;
            this.zCoordinateTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.zCoordinateTextBox.TextChanged += new System.EventHandler(this.OnZCoordinateTextBoxChanged);
            this.zCoordinateTextBox.Validated += new System.EventHandler(this.OnCoordinateTextBoxValidated);
            this.zCoordinateTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCoordinateTextBoxKeyDown);
            this.zCoordinateTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCoordinateTextBoxKeyPressed);
            this.zCoordinateTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnZCoordinateTextBoxValidating);
            // 
            // zCoordinateLabel
            // 
            this.zCoordinateLabel.AutoSize = true;
            this.zCoordinateLabel.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.zCoordinateLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.zCoordinateLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.zCoordinateLabel.ForeColor = System.Drawing.Color.Black;
            this.zCoordinateLabel.Location = new System.Drawing.Point(190, 3);
            this.zCoordinateLabel.Name = "zCoordinateLabel";
            this.zCoordinateLabel.Size = new System.Drawing.Size(17, 15);
            this.zCoordinateLabel.TabIndex = 4;
            this.zCoordinateLabel.Text = "Z:";
            this.zCoordinateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // DataGridViewTripleEditor
            // 
            this.Controls.Add(this.zCoordinateTextBox);
            this.Controls.Add(this.zCoordinateLabel);
            this.Controls.Add(this.yCoordinateTextBox);
            this.Controls.Add(this.yCoordinateLabel);
            this.Controls.Add(this.xCoordinateTextBox);
            this.Controls.Add(this.xCoordinateLabel);
            this.Name = "DataGridViewTripleEditor";
            this.Size = new System.Drawing.Size(282, 23);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
