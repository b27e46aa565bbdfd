using System.Text;
using System.Windows.Forms;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.Control
{
    // Implementation based on: http://msdn.microsoft.com/en-us/library/7tas5c80.aspx
    /// <summary>
    /// CellTemplate class that can be used with DataGridViewLimitedTextBoxColumn.
    /// This class can be used to restrict Keystrokes and values in the Minimum and Maxmimum properties will be used for restricting Input.
    /// Minimum and Maximum values has to be of same type as cell value type.
    /// Please notice that allthough it is possible to set a greater precision on Minimum and Maximum compared to the cell value type.
    /// Minimum and Maximum will still be set by the precisionlevel of the cell value type. To avoid confusion set them in precisionlevel of value type.
    /// This Cell has been extended to support clone, default values and toString.
    /// </summary>
    internal class DataGridViewLimitedTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Stored only and handed on by Clone; this cell never reads it to change how it is drawn.
        /// </summary>
        private bool _indicateReadOnly;
        /// <summary>
        /// With this default only a '.' keystroke passes the editor's per-character check, so
        /// columns need their own pattern.
        /// </summary>
        private string _regExPattern = "[.]";

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataGridViewLimitedTextBoxCell()
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets whether read only columns cells should indicate that they are read only (Gray in color).
        /// Defaults to false.
        /// </summary>
        public bool IndicateReadOnly
        {
            get { return _indicateReadOnly; }
            set
            {
                _indicateReadOnly = true; // true only allowed.
                // Since this control is basically a textbox.
                // IReadOnly is obtainable by setting the readonly property
                // on either a cell, column or row, so we shouldn't set that here.
            }
        }

        /// <summary>
        /// Gets or sets the minimum value for the cell. Has to be of same type as cell Value.
        /// </summary>
        public object Mininum { get; set; }

        /// <summary>
        /// Gets or sets the maximum value for the cell. Has to be of same type as cell Value.
        /// </summary>
        public object Maximum { get; set; }

        /// <summary>
        /// Gets or sets the string used for restricting input to within parameters set by re.
        /// </summary>
        [System.ComponentModel.Description("The Regex pattern to use when allowing input from user.")]
        [System.ComponentModel.DefaultValue("^[.]$")]
        public string RegexPattern
        {
            get { return _regExPattern; } 
            set 
            { 
                _regExPattern = value; 
            }
        }

        #endregion

        #region Publics

        /// <summary>
        /// Implmenation of clone, so that the class may be used in a Collection.
        /// </summary>
        /// <returns>A copy of the current cell.</returns>
        public override object Clone()
        {
            // base.Clone creates an instance of this derived type but copies only base-cell state,
            // so every added property is copied here by hand.
            var cell = base.Clone() as DataGridViewLimitedTextBoxCell;
            cell.IndicateReadOnly = this.IndicateReadOnly;
            cell.Mininum = this.Mininum;
            cell.Maximum = this.Maximum;
            cell.RegexPattern = this.RegexPattern;

            return cell;
        }

        /// <summary>
        /// Default toString implementation.
        /// </summary>
        /// <returns>The className of the cell and its columncoordinates.</returns>
        public override string ToString()
        {
            var builder = new StringBuilder(64);
            builder.Append("DataGridViewLimitedTextBoxCell { ColumnIndex=");
            // Uses the same culture as the editor's value parsing, so the text does not change
            // with the user's regional settings.
            builder.Append(ColumnIndex.ToString(ENFormat.FrameworkCulture));
            builder.Append(", RowIndex=");
            builder.Append(RowIndex.ToString(ENFormat.FrameworkCulture));
            builder.Append(" }");
            return builder.ToString();
        }

        #endregion

        #region Overrides of DataGridViewTextBoxCell

        /// <summary>
        /// Gets the type of the editing control, that inherits from DataGridViewTextBoxEditingControl.
        /// </summary>
        public override System.Type EditType
        {
            get { return typeof (DataGridViewLimitedTextBoxEditor); }
        }

        /// <summary>
        /// Initializes the Control, setting the properties.
        /// </summary>
        /// <param name="rowIndex">The rowindex of the cell.</param>
        /// <param name="initialFormattedValue">A formattedvalue, to include in the initializing</param>
        /// <param name="dataGridViewCellStyle">The cellStyle</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The grid has already created its editing control from EditType, so this cast relies
            // on EditType naming DataGridViewLimitedTextBoxEditor.
            var editor = DataGridView.EditingControl as DataGridViewLimitedTextBoxEditor;

            // ValueType must be assigned before Mininum, Maximum and Value, because those editor
            // setters compare against it and throw when the type differs. Events stay suspended so
            // this programmatic text is not counted as a user edit.
            editor.SuspendEvents();
            editor.ValueType = ValueType;
            editor.Mininum = Mininum;
            editor.Maximum = Maximum;
            editor.RegexPattern = RegexPattern;
            editor.Value = Value;

            // The base call writes initialFormattedValue into Text, so it stays inside the
            // suspended section as well.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            editor.ResumeEvents();
        }

        #endregion
    }
}
