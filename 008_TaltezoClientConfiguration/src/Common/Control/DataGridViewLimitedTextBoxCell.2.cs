using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// Specialization of a <see cref="DataGridViewTextBoxCell"/> that accepts
    /// no entries or entries matching a certain <see cref="Regex"/> pattern (defaults to
    /// "[.]").
    /// </summary>
    internal class DataGridViewLimitedTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// When false the cell keeps its normal colours even if read-only.
        /// </summary>
        private bool _indicateReadOnly;
        /// <summary>
        /// Default pattern; the DefaultValue attribute below names a different, anchored string, so
        /// designer reset and this field disagree.
        /// </summary>
        private string _regExPattern = @"[.]";

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        public DataGridViewLimitedTextBoxCell()
        {
        }

        /// <summary>
        /// Tells whether to change background/foreground color to inidcate read-only state of cell.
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
        /// Lower bound on the range of valid values to be entered. May be <see langref="null" />.
        /// </summary>
        public object Mininum { get; set; }


        /// <summary>
        /// Upper bound on the range of valid values to be entered. May be <see langref="null" />.
        /// </summary>
        public object Maximum { get; set; }

        /// <summary>
        /// Gets or sets the<see cref="Regex"/> pattern to use when user enters data into 
        /// cell. An input will be checked against this pattern. Default is RegexPattern = "[.]".
        /// </summary>
        [Description(@"The Regex pattern to use when allowing input from user.")]
        [DefaultValue(@"^[.]$")]
        public string RegexPattern
        {
            get
            {
                return _regExPattern;
            }
            set
            {
                _regExPattern = value;
            }
        }

        /// <summary>
        /// Creates a copy of this cell including its input limits.
        /// </summary>
        public override object Clone()
        {
            // Base Clone copies only base cell state; the limits below must be copied by hand or
            // cloned template cells lose them.
            DataGridViewLimitedTextBoxCell dgvcell = base.Clone() as DataGridViewLimitedTextBoxCell;
            dgvcell.IndicateReadOnly = IndicateReadOnly;
            dgvcell.Mininum = Mininum;
            dgvcell.Maximum = Maximum;
            dgvcell.RegexPattern = RegexPattern;
            return dgvcell;
        }

        /// <summary>
        /// Returns a string describing the position of this cell.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(64);
            sb.Append("DataGridViewLimitedTextBoxCell { ColumnIndex=");
            // Culture-fixed formatting keeps the text the same on every machine locale.
            sb.Append(this.ColumnIndex.ToString(ENFormat.FrameworkCulture));
            sb.Append(", RowIndex=");
            sb.Append(this.RowIndex.ToString(ENFormat.FrameworkCulture));
            sb.Append(" }");
            return sb.ToString();
        }

        /// <summary>
        /// The column's value type, as a cell of .NET takes it (a cell of Mono keeps object), so the
        /// editor's limits and the parsed value have the column's type.
        /// </summary>
        public override Type ValueType
        {
            get { return OwningColumn != null && OwningColumn.ValueType != null ? OwningColumn.ValueType : base.ValueType; }
            set { base.ValueType = value; }
        }

        /// <summary>
        /// Gets or sets the type of the cell's underlying editing control.
        /// </summary>
        public override Type EditType
        {
            get
            {
                // The grid creates this editor type for the cell, which is why
                // InitializeEditingControl can cast EditingControl to it.
                return typeof(DataGridViewLimitedTextBoxEditor);
            }
        }

        /// <summary>
        /// Sets the value of the cell's associated editing control to initial value.
        /// </summary>
        /// <param name="rowIndex">Index of the associated row.</param>
        /// <param name="initialFormattedValue">Initial formatted value.</param>
        /// <param name="dataGridViewCellStyle">Style of the data grid view cell.</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Events stay suspended while limits and value are pushed, so the editor does not
            // validate or report a change half-configured.
            DataGridViewLimitedTextBoxEditor editor = DataGridView.EditingControl as DataGridViewLimitedTextBoxEditor;
            editor.SuspendEvents();
            editor.ValueType = ValueType;
            editor.Mininum = Mininum;
            editor.Maximum = Maximum;
            editor.RegexPattern = RegexPattern;
            // Value is set after the limits, so it is checked against the limits that now apply.
            editor.Value = Value;
            // Base initialisation runs while events are still suspended; ResumeEvents must come
            // last.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            editor.ResumeEvents();
        }
    }
}
