using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.Control {
	/// <summary>
	/// Column whose limits (read-only marking, bounds, pattern) are kept here and pushed both to
	/// the template cell and to every cell already in the grid.
	/// </summary>
	internal class DataGridViewLimitedTextBoxColumn : DataGridViewColumn {
		private bool _indicateReadOnly = false;
		private object _minimum;
		private object _maximum;
		private string _regExPattern = "[.]";

		public DataGridViewLimitedTextBoxColumn()
			: base(new DataGridViewLimitedTextBoxCell()) {
		}

		public DataGridViewLimitedTextBoxColumn(DataGridViewLimitedTextBoxCell cellTemplate)
			: base(cellTemplate) {
		}

		public bool IndicateReadOnly
		{
			get {
				return _indicateReadOnly;
			}
			set {
				// Only a real change is passed on; setting the same value again touches no cells.
				if (_indicateReadOnly != value) {
					_indicateReadOnly = value;
					LimtitedCellTemplate.IndicateReadOnly = value;

					// Take care of the rest of the cells already created 
					// This should be done by the cell, but is not since 
					// cells don't have a link to owning column
					if (DataGridView != null) {
						DataGridViewRowCollection rows = this.DataGridView.Rows;
						int rowCount = rows.Count;
						for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
							// SharedRow reads the row without unsharing it, so one update to a
							// shared row's cell reaches every row sharing it. Cells of another
							// type are skipped.
							DataGridViewLimitedTextBoxCell cell = rows.SharedRow(rowIndex).Cells[this.Index] as DataGridViewLimitedTextBoxCell;
							if (cell != null) {
								cell.IndicateReadOnly = value;
							}
						}
					}
				}
			}
		}

		public object Mininum
		{
			get { return _minimum; }
			set {
				// Unlike IndicateReadOnly, this always passes the value on, even when it is
				// unchanged.
				_minimum = value;

				LimtitedCellTemplate.Mininum = value;
				// Take care of the rest of the cells already created 
				// This should be done by the cell, but is not since 
				// cells don't have a link to owning column
				if (DataGridView != null) {
					DataGridViewRowCollection rows = this.DataGridView.Rows;
					int rowCount = rows.Count;
					for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
						DataGridViewLimitedTextBoxCell cell = rows.SharedRow(rowIndex).Cells[this.Index] as DataGridViewLimitedTextBoxCell;
						if (cell != null) {
							cell.Mininum = value;
						}
					}
				}
			}
		}

		public object Maximum
		{
			get { return _maximum; }
			set {
				_maximum = value;

				LimtitedCellTemplate.Maximum = value;
				// Take care of the rest of the cells already created 
				// This should be done by the cell, but is not since 
				// cells don't have a link to owning column
				if (DataGridView != null) {
					DataGridViewRowCollection rows = this.DataGridView.Rows;
					int rowCount = rows.Count;
					for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
						DataGridViewLimitedTextBoxCell cell = rows.SharedRow(rowIndex).Cells[this.Index] as DataGridViewLimitedTextBoxCell;
						if (cell != null) {
							cell.Maximum = value;
						}
					}
				}
			}
		}

		[Description("The Regex pattern to use when allowing input from user.")]
		[DefaultValue("^[.]$")]
		public string RegexPattern
		{
			get { return _regExPattern; }
			set {
				_regExPattern = value;

				LimtitedCellTemplate.RegexPattern = value;
				// Take care of the rest of the cells already created 
				// This should be done by the cell, but is not since 
				// cells don't have a link to owning column
				if (DataGridView != null) {
					DataGridViewRowCollection rows = this.DataGridView.Rows;
					int rowCount = rows.Count;
					for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
						DataGridViewLimitedTextBoxCell cell = rows.SharedRow(rowIndex).Cells[this.Index] as DataGridViewLimitedTextBoxCell;
						if (cell != null) {
							cell.RegexPattern = value;
						}
					}
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override DataGridViewCell CellTemplate
		{
			get {
				return base.CellTemplate;
			}
			set {
				// Ensure that the cell used for the template is a DataGridViewLimitedTextBoxCell.
				if (value != null && !(typeof(DataGridViewLimitedTextBoxCell).IsAssignableFrom(value.GetType()))) {
					throw new InvalidCastException("Value provided for CellTemplate must be of type DataGridViewLimitedTextBoxCell or derive from it.");
				}
				base.CellTemplate = value;
			}
		}

		protected DataGridViewLimitedTextBoxCell LimtitedCellTemplate
		{
			get {
				// Null when the template is null; the type check in CellTemplate rules out any
				// other cell type.
				return CellTemplate as DataGridViewLimitedTextBoxCell;
			}
			set {
				CellTemplate = value;
			}
		}

		public override string ToString() {
			StringBuilder sb = new StringBuilder(64);
			sb.Append("DataGridViewLimitedTextBoxCell { Name=");
			sb.Append(Name);
			sb.Append(", Index=");
			sb.Append(Index.ToString(ENFormat.FrameworkCulture));
			sb.Append(" }");
			return sb.ToString();
		}

		public override object Clone() {
			// The new column is not in a grid yet, so these setters reach only its template, which
			// is then replaced by a clone of this column's template.
			DataGridViewLimitedTextBoxColumn dataGridViewColumn = (base.Clone() as DataGridViewLimitedTextBoxColumn);
			dataGridViewColumn.IndicateReadOnly = IndicateReadOnly;
			dataGridViewColumn.Mininum = Mininum;
			dataGridViewColumn.Maximum = Maximum;
			dataGridViewColumn.RegexPattern = RegexPattern;
			dataGridViewColumn.CellTemplate = CellTemplate.Clone() as DataGridViewLimitedTextBoxCell;
			return dataGridViewColumn;
		}
	}
}
