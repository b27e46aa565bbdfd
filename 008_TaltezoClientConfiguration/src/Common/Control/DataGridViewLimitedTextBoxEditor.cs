using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// Editing control class, that restricts input based on KEYSTROKE and min and max values based on the valuetype provided.
    /// Can't be used alone, only used internaly for the Value types indicated. 
    /// </summary>
    internal class DataGridViewLimitedTextBoxEditor : DataGridViewTextBoxEditingControl
    {
        private object _currentValue;
        private object _initialValue;
        private object _minimumValue;
        private object _maximumValue;
        private int _suspendEventsCounter;
        private bool _valueChanged;
        private bool _textBoxChanged;
        /// <summary>
        /// Matched against one keystroke at a time, so a pattern has to accept single characters.
        /// For example, "[0-9.-]" admits digits, period and minus.
        /// </summary>
        private Regex _regex = new Regex("^[.]$");

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataGridViewLimitedTextBoxEditor()
        {
            // With ReplaceComma on, a typed ',' becomes '.', so the regex must accept '.' for a
            // comma to get through. MaxLength caps the text at 10 characters.
            ReplaceComma = true;
            MaxLength = 10;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the string used for restricting input to within parameters set by re.
        /// </summary>
        [System.ComponentModel.DefaultValue("^[.]$")]
        [System.ComponentModel.Description("The Regex pattern to use when allowing input from user.")]
        public string RegexPattern
        {
            get
            {
                // A null regex means keystrokes are not filtered at all, and OnKeyPress falls
                // through to the base behaviour.
                if (_regex == null)
                {
                    return string.Empty;
                }
                return _regex.ToString();
            }
            set 
            {
                // A null or empty pattern turns filtering off instead of compiling an empty regex.
                if (string.IsNullOrEmpty(value))
                {
                    _regex = null;
                    return;
                }
                // The regex is rebuilt only when the pattern text changes. An invalid pattern
                // throws here, from the Regex constructor.
                if(!string.Equals(RegexPattern, value)) 
                {
                    _regex = new Regex(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether comma should be allowed or if it should be replaced by period.
        /// </summary>
        [System.ComponentModel.Description("Indicates if comma should be replaced by period.")]
        [System.ComponentModel.DefaultValue(true)]
        public bool ReplaceComma { get; set; }

        /// <summary>
        /// Gets the minimum avilable value for the valuetypes. If not the same type as
        /// Value, a error will be thrown.
        /// </summary>
        public object Mininum
        {
            get { return _minimumValue; }
            set
            {
                // A null limit is ignored and the previous limit stays in place.
                if (value != null)
                {
                    var valueType = value.GetType();
                    // The type must match exactly, because CompareTo in ValidateTextBoxValue
                    // throws on mixed types. ValueType must therefore be set first.
                    if (valueType == ValueType)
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
        /// Gets the maxmimum avilable value for the valuetypes. If not the same type as
        /// Value, a error will be thrown.
        /// </summary>
        public object Maximum
        {
            get { return _maximumValue; }
            set
            {
                if (value != null)
                {
                    var valueType = value.GetType();
                    if (valueType == ValueType)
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
        /// Gets or sets the format of the value, if value supports IFormatable, else its ignored.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the value of the controls. Has to be of same type as the valueType.
        /// </summary>
        public object Value
        {
            get
            {
                // If text in textbox, try convert it to value type.
                if (!string.IsNullOrEmpty(Text))
                {
                    try
                    {
                        // Text is parsed on every read. If parsing fails, the last successfully
                        // parsed value is returned.
                        _currentValue = Convert.ChangeType(Text, ValueType, ENFormat.FrameworkCulture);
                    }
                    catch (FormatException ) { } // If exception, keep old value.
                    catch (InvalidCastException ) { } // If exception, keep old value.
                    catch (OverflowException ) { } // If exception, keep old value.
                }
                return _currentValue;
            }
            set
            {
                // Suppressed so that OnTextChanged does not mark this programmatic text as a user
                // change. The counter nests with any outer SuspendEvents.
                SuspendEvents();
                if (value != null)
                {
                    var valueType = value.GetType();
                    if (valueType == ValueType)
                    {
                        if (value is IFormattable)
                        {
                            var formatValue = value as IFormattable;
                            // Uses the cell-style Format and the same culture that the getter
                            // parses with, so the text reads back as the same value. For example,
                            // 1.5 with Format "0.00" gives "1.50".
                            Text = formatValue.ToString(Format, ENFormat.FrameworkCulture);
                        }
                        else
                        {
                            Text = value.ToString();
                        }
                        // OnValidating restores this value when the input fails validation.
                        // Setting null clears the text and the initial value.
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
                _valueChanged = false;
                ResumeEvents();
            }
        }

        /// <summary>
        /// Gets or sets the value type.
        /// </summary>
        public Type ValueType { get; set; }

        /// <summary>
        /// Gets the default null or default(ValueType) value if not the same as ValueType.
        /// </summary>
        private object DefaultValue
        {
            get
            {
                if(ValueType.IsValueType == false)
                {
                    return null;
                }
                // Yields the type's zero value, for example 0.0 for double.
                return Activator.CreateInstance(ValueType);
            }
        }

        /// <summary>
        /// Determines if events currently are activly suppressed.
        /// </summary>
        protected bool IsEventsSupressed
        {
            // A counter, so nested Suspend/Resume pairs work. Every SuspendEvents needs a matching
            // ResumeEvents, or the events stay suppressed.
            get { return _suspendEventsCounter > 0; }
        }

        #endregion

        #region Private Helpers
        /// <summary>
        /// Formats a value as string, if it implements IFormatable, this will be used,
        /// else it will be normal to string.
        /// </summary>
        /// <param name="value">The value to format.</param>
        /// <returns>The value formated as string.</returns>
        private string FormatValue(object value)
        {
            if (value is IFormattable)
            {
                var formatable = value as IFormattable;
                return formatable.ToString(Format, ENFormat.FrameworkCulture);
            }
            return value.ToString();
        }

        #endregion

        #region Publics

        /// <summary>
        /// Suppresses the Events, use together with resume events.
        /// </summary>
        public void SuspendEvents()
        {
            _suspendEventsCounter++;
        }

        /// <summary>
        /// Resumes the Events, use together with suspendEvents.
        /// </summary>
        public void ResumeEvents()
        {
            _suspendEventsCounter--;
        }

        /// <summary>
        /// Indicate what formatting to use for the displaying of the text.
        /// </summary>
        /// <param name="dataGridViewCellStyle">Styles to display text with.</param>
        public override void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.ApplyCellStyleToEditingControl(dataGridViewCellStyle);
            // Stored so that Value formatting and limit messages follow the cell style's format
            // string.
            Format = dataGridViewCellStyle.Format;
        }

        /// <summary>
        /// OnTextChanged event implementation.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            object value;
            // Validation is skipped while suppressed. Otherwise it runs on every text change,
            // refreshing the cell's ErrorText, and only convertible in-range text counts as a
            // change.
            if (!IsEventsSupressed && ValidateTextBoxValue(out value))
            {
                _textBoxChanged = true;
            }
        }

        /// <summary>
        /// OnKeyPress, checks the input against a regular expressin pattern (RegexPattern) to allow
        /// only allowed values to be entered.
        /// KeyChar of special characters or spaces are ignored other keys will be restricted based on
        /// RegexPattern.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters, space (32) and characters above 255 bypass the regex entirely.
            if (_regex != null && e.KeyChar >= 33 && e.KeyChar <= 255)
            {
                // Just allow period in floating numbers. Convert comma to period.
                if (ReplaceComma && e.KeyChar == ',')
                {
                    e.KeyChar = '.';
                }
                // Setting Handled to true drops the keystroke.
                e.Handled = !_regex.IsMatch(new string(e.KeyChar, 1));
            }
            else
            {
                base.OnKeyPress(e);
            }
        }

        /// <summary>
        /// Validates if value is correct. If not set it back to previous value.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            object value;

            //If value does not validates, set it back to initalvalue
            if (!ValidateTextBoxValue(out value))
            {
                // Empty, unparsable or out-of-range text all revert to the value loaded at edit
                // start. The Value setter also resets _valueChanged.
                Value = _initialValue;
                EditingControlDataGridView.CurrentCell.ErrorText = string.Empty;
            }
        }

        /// <summary>
        /// Set value if the value changed. And if the value has the same type as ValueType.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);

            //If any value change has occured, set flag so datagrid view will know.
            _valueChanged = _valueChanged || _textBoxChanged;

            _textBoxChanged = false;
            // The dirty state is reported before the value is written back to the current cell.
            EditingControlDataGridView.NotifyCurrentCellDirty(_valueChanged);
            EditingControlDataGridView.CurrentCell.Value = Value;
        }

        /// <summary>
        /// Validates the text value to be of correct type and within min and max values.
        /// </summary>
        /// <param name="value">returns a converted value if it can be converted, else it returns DefaultValue.</param>
        /// <returns></returns>
        private bool ValidateTextBoxValue(out object value)
        {
            bool retValue = true;
            // On any failure the caller receives default(ValueType) or null, never the rejected
            // text.
            value = DefaultValue;

            EditingControlDataGridView.CurrentCell.ErrorText = string.Empty;

            //Check if textbox has value
            if (!string.IsNullOrEmpty(Text))
            {
                // Check if value can be of same type as valueType.
                try
                {
                    value = Convert.ChangeType(Text, ValueType, ENFormat.FrameworkCulture);

                    //Check if value is comparable.
                    if (value is IComparable)
                    {
                        // Validate value to be within thresholds, if so, set it.
                        var tValue = (IComparable) value;

                        // Minimum is checked first, so text below the minimum never reaches the
                        // maximum check and only one error is shown.
                        if (Mininum != null && tValue.CompareTo(Mininum) < 0)
                        {
                            EditingControlDataGridView.CurrentCell.ErrorText = "Value is less than minimum (" + FormatValue(Mininum) + ")";
                            retValue = false;
                        }
                        else if (Maximum != null && tValue.CompareTo(Maximum) > 0)
                        {
                            EditingControlDataGridView.CurrentCell.ErrorText = "Value is greater than maximum (" + FormatValue(Maximum) + ")";
                            retValue = false;
                        }
                    }
                    else
                    {
                        // A type that cannot be compared against the limits is always treated as
                        // invalid.
                        retValue = false;
                    }
                }
                catch (FormatException)
                {
                    EditingControlDataGridView.CurrentCell.ErrorText = "Input is not a number";
                    retValue = false;
                }
                catch (InvalidCastException)
                {
                    EditingControlDataGridView.CurrentCell.ErrorText = "Input is not a number";
                    retValue = false;
                }
                catch (OverflowException)
                {
                    EditingControlDataGridView.CurrentCell.ErrorText = "Input is not a number";
                    retValue = false;
                }
            }
            else
            {
                // Empty text is invalid, so clearing a cell reverts it in OnValidating.
                retValue = false;
            }
            return retValue;
        }

        #endregion
    }
}
