using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// This Column class is a template, for adding DataGridViewLimitedTextBoxCell to a DataGridView. This class has been extended
    /// with additional functionality and logic to centralize to enable maintanance from the header. Can only handle cells that inherit
    /// from DataGridViewLimitedTextBoxCell.
    /// </summary>
    internal class DataGridViewLimitedTextBoxColumn : DataGridViewColumn
    {
        /// <summary>
        /// These fields hold the column's own copies, so the getters never go through the cell
        /// template.
        /// </summary>
        private bool _indicateReadOnly;
        private object _minimum;
        private object _maximum;
        private string _regExPattern = "[.]";

        /// <summary>
        /// Constructor that uses the default DataGridViewLimitedTextBoxCell as the default cell.
        /// </summary>
        public DataGridViewLimitedTextBoxColumn()
            : base(new DataGridViewLimitedTextBoxCell())
        {
        }

        /// <summary>
        /// Constructor that takes a cell as argument.
        /// </summary>
        /// <param name="cellTemplate">the cell the column is based on.This cell has to inherit DataGridViewLimitedTextBoxCell</param>
        public DataGridViewLimitedTextBoxColumn(DataGridViewLimitedTextBoxCell cellTemplate) : base(cellTemplate)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets whether read only columns cells should indicate that they are read only (Gray in color).
        /// </summary>
        public bool IndicateReadOnly
        {
            get { return _indicateReadOnly; }
            set
            {
                // If the value of the readonly propety has been changed,
                // propergate it to all cells in the column.
                if (_indicateReadOnly != value)
                {
                    // cache the value
                    _indicateReadOnly = value;

                    // Set the templates property.
                    LimtitedCellTemplate.IndicateReadOnly = value;

                    // If the column has a grid, set the property on all readonly cells in the column.
                    if (DataGridView != null)
                    {
                        // SharedRow avoids unsharing rows while iterating. A cell reached through
                        // a shared row is one instance used by every row that shares it, so one
                        // assignment covers all of them.
                        var rows = DataGridView.Rows;
                        int rowCount = rows.Count;
                        for (int row = 0; row < rowCount; row++)
                        {
                            var grv = rows.SharedRow(row);
                            // Cells that are not DataGridViewLimitedTextBoxCell are skipped
                            // without error.
                            var cell = grv.Cells[Index] as DataGridViewLimitedTextBoxCell;
                            if (cell != null) cell.IndicateReadOnly = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum value for the column and all cells contained inn it.
        /// </summary>
        public object Minimum
        {
            get { return _minimum; }
            set
            {
                // Unlike IndicateReadOnly, this propagates to the template and every cell even
                // when the value is unchanged.
                _minimum = value;

                // Set the minimum on the templates property.
                LimtitedCellTemplate.Mininum = value;
                // If the column has a grid, set the value on all cells in the column.
                if (DataGridView != null)
                {
                    var rows = DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int row = 0; row < rowCount; row++)
                    {
                        var grv = rows.SharedRow(row);
                        var cell = grv.Cells[Index] as DataGridViewLimitedTextBoxCell;
                        if (cell != null) cell.Mininum = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for the column and all cells contained inn it.
        /// </summary>
        public object Maximum
        {
            get { return _maximum; }
            set
            {
                // The limit has to be the same runtime type as the cell values, for example a
                // boxed double for a double column. The editor throws on an int limit for a double
                // column.
                _maximum = value;

                // Set the maximum on the templates property.
                LimtitedCellTemplate.Maximum = value;

                // If the column has a grid, set the value on all cells in the column.
                if (DataGridView != null)
                {
                    var rows = DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int row = 0; row < rowCount; row++)
                    {
                        var grv = rows.SharedRow(row);
                        var cell = grv.Cells[Index] as DataGridViewLimitedTextBoxCell;
                        if (cell != null) cell.Maximum = value;
                    }
                }
            }
        }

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
                // Every cell gets the same pattern string. The editor compiles it only when it
                // differs from the pattern it already holds.
                _regExPattern = value;

                // Set the pattern on the templates property.
                LimtitedCellTemplate.RegexPattern = value;

                // If the column has a grid, set the string on all cells in the column.
                if (DataGridView != null)
                {
                    var rows = DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int row = 0; row < rowCount; row++)
                    {
                        var grv = rows.SharedRow(row);
                        var cell = grv.Cells[Index] as DataGridViewLimitedTextBoxCell;
                        if (cell != null) cell.RegexPattern = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the template cell to base the column on.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // SetCelltemplate only accepts certain types of cells. So we make sure no one will set a wrong type here.
                if ((value != null) &&
                    !typeof(DataGridViewLimitedTextBoxCell).IsAssignableFrom(value.GetType()))
                {
                    // A null template is let through. Any other type that is not
                    // DataGridViewLimitedTextBoxCell or derived from it is rejected before it
                    // reaches the base.
                    throw new InvalidCastException("Value provided for CellTemplate must be of type DataGridViewLimitedTextBoxCell or derive from it.");
                }
                // Else set it normaly.
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// Used internaly to easier access the cell template.
        /// </summary>
        protected DataGridViewLimitedTextBoxCell LimtitedCellTemplate
        {
            // Returns null when no template is set or when the template is not the limited type.
            get { return CellTemplate as DataGridViewLimitedTextBoxCell; }
            set { CellTemplate = value; }
        }

        #endregion

        #region Publics

        /// <summary>
        /// Default ToString implementation.
        /// </summary>
        /// <returns>The ClassName of the column.</returns>
        public override string ToString()
        {
            var builder = new StringBuilder(64);
            builder.Append("DataGridViewLimitedTextBoxCell { Name=");
            builder.Append(Name);
            builder.Append(", Index=");
            builder.Append(Index.ToString(ENFormat.FrameworkCulture));
            builder.Append(" }");
            return builder.ToString();
        }

        /// <summary>
        /// Implmenation of Clone, so that the class can be used in a collection.
        /// </summary>
        /// <returns>A copy of the column.</returns>
        public override object Clone()
        {
            // A cloned column has no DataGridView, so the setters below update only the clone's
            // own template. The template is then replaced by a clone of this column's template,
            // which carries the same settings.
            var col = base.Clone() as DataGridViewLimitedTextBoxColumn;
            col.IndicateReadOnly = this.IndicateReadOnly;
            col.Minimum = Minimum;
            col.Maximum = Maximum;
            col.RegexPattern = RegexPattern;
            col.CellTemplate = this.CellTemplate.Clone() as DataGridViewLimitedTextBoxCell;
            return col;
        }

        #endregion
    }
}
