using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// A custom control for the DataGridView.
    /// Provides editing by using a TextBox, but provides the possibility to limit allowed input by using regex pattern.
    /// Also handles replacement of comma by period and does range check.
    /// </summary>
    internal class DataGridViewLimitedTextBoxEditor : DataGridViewTextBoxEditingControl
    {
        /// <summary>
        /// _initialValue is what a failed validation restores; _currentValue is the last text that
        /// parsed.
        /// </summary>
        private object _currentValue;
        private object _initialValue;
        private object _minimumValue;
        private object _maximumValue;
        /// <summary>
        /// A counter rather than a flag, so nested SuspendEvents and ResumeEvents calls pair up;
        /// every suspend needs a matching resume.
        /// </summary>
        private int _suspendEventsCounter;
        private bool _valueChanged;
        private bool _textBoxChanged;
        /// <summary>
        /// The default pattern admits only a period. It is matched against one typed character at a
        /// time, not the whole text.
        /// </summary>
        private Regex _regex = new Regex("^[.]$");

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataGridViewLimitedTextBoxEditor()
        {
            ReplaceComma = true;
            // Limits typed input to ten characters.
            MaxLength = 10;
        }

        /// <summary>
        /// Regex pattern to use when allowing input from user
        /// </summary>
        [DefaultValue("^[.]$")]
        [Description("The Regex pattern to use when allowing input from user.")]
        public string RegexPattern
        {
            get
            {
                if (_regex == null)
                {
                    return String.Empty;
                }

                return _regex.ToString();
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    // An empty pattern turns filtering off; key presses then go straight to the
                    // base text box.
                    _regex = null;
                    return;
                }
                // An unchanged pattern keeps the compiled Regex.
                if (!String.Equals(RegexPattern, value))
                {
                    _regex = new Regex(value);
                }
            }
        }

        /// <summary>
        /// Indicates if comma should be replaced by period
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates if comma should be replaced by period.")]
        public bool ReplaceComma { get; set; }

        /// <summary>
        /// Minimum value allowed in the field
        /// </summary>
        public object Mininum
        {
            get
            {
                return _minimumValue;
            }
            set
            {
                // Null is ignored, so a limit cannot be cleared once set.
                if (value != null)
                {
                    var type = value.GetType();
                    // The type must equal ValueType exactly, so ValueType has to be set first;
                    // e.g. an int limit on a double field throws. This keeps CompareTo during
                    // validation on matching types.
                    if (type == ValueType)
                    {
                        _minimumValue = value;
                    }
                    else
                    {
                        throw new ArgumentException("Minimum value has to be of same type as Value");
                    }
                }
            }
        }

        /// <summary>
        /// Maximum value allowed in the field
        /// </summary>
        public object Maximum
        {
            get
            {
                return _maximumValue;
            }
            set
            {
                if (value != null)
                {
                    var type = value.GetType();
                    if (type == ValueType)
                    {
                        _maximumValue = value;
                    }
                    else
                    {
                        throw new ArgumentException("Maximum value has to be of same type as Value");
                    }
                }
            }
        }

        /// <summary>
        /// Format to use when displaying the value.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// The current value of the editor
        /// </summary>
        public object Value
        {
            get
            {
                if (!String.IsNullOrEmpty(Text))
                {
                    try
                    {
                        // On empty or unparsable text the last successfully parsed value is
                        // returned, not the initial one.
                        _currentValue = Convert.ChangeType(Text, ValueType, ENFormat.FrameworkCulture);
                    }
                    catch (FormatException)
                    {
                        // A exception is handled by the validation logic.
                        // We dont set a new value, and just return the current one.
                    }
                    catch (InvalidCastException)
                    {
                        // A exception is handled by the validation logic.
                        // We dont set a new value, and just return the current one.
                    }
                    catch (OverflowException)
                    {
                        // A exception is handled by the validation logic.
                        // We dont set a new value, and just return the current one.
                    }
                }
                return _currentValue;
            }
            set
            {
                // Events are suspended so that setting Text here does not count as a user edit.
                SuspendEvents();
                if (value != null)
                {
                    var type = value.GetType();

                    if (type == ValueType)
                    {
                        if (value is IFormattable)
                        {
                            var formattable = value as IFormattable;
                            Text = formattable.ToString(Format, ENFormat.FrameworkCulture);
                        }
                        else
                        {
                            Text = value.ToString();
                        }

                        // Remembered as the value to restore when validation fails; a null value
                        // clears the text and the initial value.
                        _initialValue = value;
                    }
                    else
                    {
                        throw new ArgumentException("Value has the wrong type.");
                    }
                }
                else
                {
                    Text = String.Empty;
                    _initialValue = null;
                    _currentValue = null;
                }
                // Setting a value from code resets the change state.
                _valueChanged = false;
                ResumeEvents();
            }
        }

        /// <summary>
        /// Value type that the editable field holds.
        /// </summary>
        public Type ValueType { get; set; }

        /// <summary>
        /// Gets the defalt value for the type.
        /// For value types this is new object of that type, and for reference
        /// types it us null. E.g. int returns 0, while double returns 0.0.
        /// </summary>
        private object DefaultValue
        {
            get
            {
                if (!ValueType.IsValueType)
                {
                    return null;
                }

                // E.g. int gives 0, double gives 0.0.
                return Activator.CreateInstance(ValueType);
            }
        }

        /// <summary>
        /// Indicates if we are currently suppressing events from the TextBox from
        /// reaching our handlers.
        /// </summary>
        protected bool IsEventsSupressed
        {
            get
            {
                return _suspendEventsCounter > 0;
            }
        }

        /// <summary>
        /// Format the value using the given Format
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <returns>The string representation</returns>
        private string FormatValue(object value)
        {
            if (value is IFormattable)
            {
                var formattable = value as IFormattable;
                return formattable.ToString(Format, ENFormat.FrameworkCulture);
            }

            return value.ToString();
        }

        /// <summary>
        /// Suspends all events that would be triggered in e.g. OnTextChanged.
        /// </summary>
        public void SuspendEvents()
        {
            _suspendEventsCounter++;
        }

        /// <summary>
        /// Resumes events suspended by SuspendEvents.
        /// </summary>
        public void ResumeEvents()
        {
            _suspendEventsCounter--;
        }

        /// <summary>
        /// Apply style readable format to string
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public override void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.ApplyCellStyleToEditingControl(dataGridViewCellStyle);
            // The cell style's format string is used when showing values and limits.
            Format = dataGridViewCellStyle.Format;
        }

        /// <summary>
        /// Triggered when text changes and gets manipulated in base class
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (!IsEventsSupressed)
            {
                object value;
                if (ValidateTextBoxValue(out value))
                {
                    // Only text that parses and lies within the limits counts as a change.
                    _textBoxChanged = true;
                }
            }
        }

        /// <summary>
        /// Triggered when key is pressed and gets manipulated in base class
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Characters from '!' up to 255 are filtered; control keys, space and characters above
            // 255 go to the base handler unfiltered.
            if (_regex != null)
            {
                // Handle valid unicode range
                if (e.KeyChar >= '!' && e.KeyChar <= 255)
                {
                    // Handle comma replacement
                    if (ReplaceComma)
                    {
                        if (e.KeyChar == ',')
                        {
                            // Replacement happens before matching, so the pattern has to accept
                            // '.', not ','.
                            e.KeyChar = '.';
                        }
                    }

                    // Only accept input when matching regex pattern
                    e.Handled = !_regex.IsMatch(new string(e.KeyChar, 1));
                    // A handled key is dropped; filtered characters never reach base.OnKeyPress.
                    return;
                }
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Triggered when validation is done on the editor.
        /// Verifies that value is within allowed range and restores
        /// inital value if validation fails.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);

            object value;
            // Empty text also fails, so clearing a cell restores its initial value. The edit is
            // not cancelled; the error text is cleared instead.
            if (!ValidateTextBoxValue(out value))
            {
                Value = _initialValue;
                EditingControlDataGridView.CurrentCell.ErrorText = String.Empty;
            }
        }

        /// <summary>
        /// Triggered when validation is successful and additional handling is required
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);

            // Stays true once any valid edit has happened, until Value is set again.
            _valueChanged = _valueChanged || _textBoxChanged;
            _textBoxChanged = false;
            // Tell DGV that data has changed, and tha it needs to be saved back
            EditingControlDataGridView.NotifyCurrentCellDirty(_valueChanged);
            // Writes the current parsed value back to the cell.
            EditingControlDataGridView.CurrentCell.Value = Value;
        }

        /// <summary>
        /// Helper function for validating and converting the textbox input to the correct type.
        /// </summary>
        /// <param name="value">The validated value</param>
        /// <returns>true if value is valid</returns>
        private bool ValidateTextBoxValue(out object value)
        {
            bool validated = true;

            value = DefaultValue;
            // Cleared first so that a stale message does not remain after a valid entry.
            EditingControlDataGridView.CurrentCell.ErrorText = String.Empty;

            if (!String.IsNullOrEmpty(Text))
            {
                try
                {
                    value = Convert.ChangeType(Text, ValueType, ENFormat.FrameworkCulture);

                    // Compare to min/max value
                    if (value is IComparable)
                    {
                        // Example: ValueType double, Mininum 0.0, Maximum 360.0; "361" fails with
                        // the maximum shown through Format, "-1" with the minimum.
                        var number = value as IComparable;

                        if (Mininum != null && number.CompareTo(Mininum) < 0)
                        {
                            EditingControlDataGridView.CurrentCell.ErrorText = "Value is less than minimum (" + FormatValue(Mininum) + ")";
                            validated = false;
                        }
                        else if (Maximum != null && number.CompareTo(Maximum) > 0)
                        {
                            EditingControlDataGridView.CurrentCell.ErrorText = "Value is greater than maximum (" + FormatValue(Maximum) + ")";
                            validated = false;
                        }
                    }
                    else
                    {
                        // A type that is not IComparable can never validate.
                        validated = false;
                    }
                }
                catch (FormatException)
                {
                    EditingControlDataGridView.CurrentCell.ErrorText = "Input is not a number";
                    validated = false;
                }
                catch (InvalidCastException)
                {
                    EditingControlDataGridView.CurrentCell.ErrorText = "Input is not a number";
                    validated = false;
                }
                catch (OverflowException)
                {
                    EditingControlDataGridView.CurrentCell.ErrorText = "Input is out of range";
                    validated = false;
                }
            }
            else
            {
                validated = false;
            }

            return validated;
        }
    }
}
