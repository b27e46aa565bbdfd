using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// Displayes a value that holds three values (Taltezo.Services.PositionStandard).
    /// </summary>
    public class DataGridViewTripleColumn : DataGridViewColumn
    {
        private bool _indicateReadOnly;
        private DataGridViewTripleValue _minimum;
        private DataGridViewTripleValue _maximum;

        /// <summary>
        /// Occurs when a value edited in a cell of this column is validated.
        /// </summary>
        public event EventHandler<DataGridViewTripleValueValidationEventArgs> Validating;
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewTripleColumn"/> class.
        /// </summary>
        public DataGridViewTripleColumn():this(new DataGridViewTripleCell())
        {
        }
        private int _precision = 2;
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewTripleColumn"/> class.
        /// </summary>
        /// <param name="cellTemplate">The cell template.</param>
        public DataGridViewTripleColumn(DataGridViewTripleCell cellTemplate):base(cellTemplate)
        {
            // Validation raised through the template's event reaches this column's OnValidating.
            cellTemplate.Validating += new EventHandler<DataGridViewTripleValueValidationEventArgs>(OnValidating);
        }
        /// <summary>
        /// Gets or sets a value indicating whether the cell should be drawn differently when read only.
        /// </summary>
        /// <value><c>true</c> if indicate read only; otherwise, <c>false</c>.</value>
        public bool IndicateReadOnly
        {
            get { return _indicateReadOnly; }
            set
            {
                // Propagates to the template and existing cells only when the value actually
                // changes. The other properties propagate on every set.
                if (_indicateReadOnly != value)
                {
                    _indicateReadOnly = value;
                    // The template is updated so that rows added later get the value as well.
                    TripleCellTemplate.IndicateReadOnly = value;
                    // Iterate over all pre-existing cells
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection rows = this.DataGridView.Rows;
                        Int32 rowCount = rows.Count;
                        // Fast enumeration: Shared is immediately available
                        // Traditional loop is faster than foreach with indexed result sets...
                        for (Int32 index = 0; index < rowCount; ++index)
                        {
                            // SharedRow avoids unsharing rows. A change to a shared cell applies
                            // to every row that shares it.
                            DataGridViewTripleCell cell = rows.SharedRow(index).Cells[this.Index] as DataGridViewTripleCell;
                            // Cells of another type in this column are left unchanged.
                            if (cell != null)
                                cell.IndicateReadOnly = value;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the precision, which is the amount of decimals to display.
        /// </summary>
        /// <value>The precision.</value>
        public int Precision
        {
            get { return _precision; }
            set
            {
                _precision = value;
                TripleCellTemplate.Precision = value;
                // Iterate over all pre-existing cells
                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    Int32 rowCount = rows.Count;
                    // Fast enumeration: Shared is immediately available
                    // Traditional loop is faster than foreach with indexed result sets...
                    for (Int32 index = 0; index < rowCount; ++index)
                    {
                        DataGridViewTripleCell cell = rows.SharedRow(index).Cells[this.Index] as DataGridViewTripleCell;
                        if (cell != null)
                            cell.Precision = value;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the minimum value, which is the lower bounds of valid values
        /// </summary>
        /// <value>The mininum.</value>
        public DataGridViewTripleValue Mininum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                // The minimum and maximum objects are shared by reference with the template and
                // all cells, so altering one instance affects every cell.
                TripleCellTemplate.Mininum = value;
                // Iterate over all pre-existing cells
                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    Int32 rowCount = rows.Count;
                    // Fast enumeration: Shared is immediately available
                    // Traditional loop is faster than foreach with indexed result sets...
                    for (Int32 index = 0; index < rowCount; ++index)
                    {
                        DataGridViewTripleCell cell = rows.SharedRow(index).Cells[this.Index] as DataGridViewTripleCell;
                        if (cell != null)
                            cell.Mininum = value;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the maximum value, which is the upper bounds of valid values
        /// </summary>
        /// <value>The maximum.</value>
        public DataGridViewTripleValue Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                TripleCellTemplate.Maximum = value;
                // Iterate over all pre-existing cells
                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    Int32 rowCount = rows.Count;
                    // Fast enumeration: Shared is immediately available
                    // Traditional loop is faster than foreach with indexed result sets...
                    for (Int32 index = 0; index < rowCount; ++index)
                    {
                        DataGridViewTripleCell cell = rows.SharedRow(index).Cells[this.Index] as DataGridViewTripleCell;
                        if (cell != null)
                            cell.Maximum = value;
                    }
                }
            }
        }

        #region DataGridViewColumn
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null passes this check. Any other template not derived from
                // DataGridViewTripleCell is rejected.
                if (value != null && !typeof(DataGridViewTripleCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("Value provided for CellTemplate must be of type DataGridViewDirectedValueElements.DataGridViewDirectedValueCell or derive from it.");
                }
                base.CellTemplate = value;
                // Connect template with validation routine
                TripleCellTemplate.Validating += new EventHandler<DataGridViewTripleValueValidationEventArgs>(OnValidating);
            }
        }
        /// <summary>
        /// Gets the triple cell template.
        /// </summary>
        /// <value>The triple cell template.</value>
        protected DataGridViewTripleCell TripleCellTemplate
        {
            // Null when no template is set.
            get { return this.CellTemplate as DataGridViewTripleCell; }
        }
        #endregion

        #region Implementation
        #region Object
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(64);
            sb.Append("DataGridViewDividedColumn { Name=");
            sb.Append(Name);
            sb.Append(", Index=");
            sb.Append(Index.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture));
            sb.Append(" }");
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// Creates a copy of this column.
        /// </summary>
        /// <returns>Returns the cloned column.</returns>
        public override object Clone()
        {
            // The clone is not yet in a grid, so the property setters below update only its
            // template.
            DataGridViewTripleColumn clone = (base.Clone() as DataGridViewTripleColumn);
            clone.IndicateReadOnly = this.IndicateReadOnly;
            clone.Precision = this.Precision;
            clone.Mininum = this.Mininum;
            clone.Maximum = this.Maximum;
            // The clone forwards its Validating to this column's event.
            clone.Validating += new EventHandler<DataGridViewTripleValueValidationEventArgs>(OnValidating);
            // Assigning the template through the setter connects the clone to the cloned
            // template's validation.
            clone.CellTemplate = this.CellTemplate.Clone() as DataGridViewTripleCell;
            return clone;
        }
        /// <summary>
        /// Handles cell validation and can be used to cancel the cell command that triggered this event.
        /// </summary>
        /// <param name="grid">The calling class instance.</param>
        /// <param name="e">The DataGridViewTripleValueValidationEventArgs{DatagridViewTripleValue} instance containing the event data.</param>
        void OnValidating(object grid, DataGridViewTripleValueValidationEventArgs e)
        {
            // Re-connect to the next step in line
            if (Validating!=null)
            {
                // IsValidated is set after the handlers run, so handlers cannot rely on it. It is
                // true only when at least one column handler is attached.
                Validating(grid, e);
                e.IsValidated = true;
            }
            else
            {
                e.IsValidated = false;
            }
        }
        #endregion
    }
    /// <summary>
    /// Provides validation for <see cref="DataGridViewTripleEditor"/>.
    /// </summary>
    public class DataGridViewEditorValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewEditorValidationEventArgs"/> class.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        public DataGridViewEditorValidationEventArgs(DataGridViewTripleValue newValue)
        {
            // Value is fixed here. Handlers report a replacement through ValidValue.
            Value = newValue;
        }
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The new value.</value>
        public DataGridViewTripleValue Value { get; private set; }
        
        // set by the DataGridViewTripleColumn.Validate..
        internal bool IsValidated { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [is value valid].
        /// </summary>
        /// <value><c>true</c> if [is value valid]; otherwise, <c>false</c>.</value>
        public bool Valid { get; set; }
        /// <summary>
        /// Gets or sets a value indicating the valid value which corresponds to the closest valid value of Value
        /// </summary>
        /// <value>A <see cref="DataGridViewTripleValue"/> containing the relevant value or null.</value>
        public DataGridViewTripleValue ValidValue { get; set; }
        /// <summary>
        /// Gets or sets the fault message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
    /// <summary>
    /// Provides relevant value and parameters for <see cref="DataGridViewTripleValue"/> validation.
    /// </summary>
    public class DataGridViewTripleValueValidationEventArgs : DataGridViewEditorValidationEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewTripleValueValidationEventArgs"/> class.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        /// <param name="row">The row.</param>
        public DataGridViewTripleValueValidationEventArgs(DataGridViewTripleValue newValue, int row) : base(newValue)
        {
            // The row of the cell being edited, taken from that cell when the editor validates.
            RowIndex = row;
        }
        /// <summary>
        /// Gets the row index.
        /// </summary>
        /// <value>The row index.</value>
        public int RowIndex { get;private set; }
    }
}
