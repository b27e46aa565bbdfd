/*
 * Defines a grid column whose cells hold three-number values and keeps its column-wide settings in
 * step with every cell: read-only indication, decimal precision, minimum and maximum. Each setter
 * stores the value, pushes it into the cell template so new rows inherit it, and then updates this
 * column's cell in every existing row of the attached grid. Validation raised by the template cell
 * goes through the private handler, which re-raises it as the column's own Validating event and
 * records on the arguments whether any subscriber ran. Clone copies the settings and a cloned
 * template.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.Control
{
	public class DataGridViewTripleColumn : DataGridViewColumn
	{
		bool _indicateReadOnly;
		DataGridViewTripleValue _minimum;
		DataGridViewTripleValue _maximum;
		int _precision = 2;
		public event EventHandler<DataGridViewTripleValueValidationEventArgs> Validating;

		public DataGridViewTripleColumn() : this(new DataGridViewTripleCell()) {}
		
		public DataGridViewTripleColumn(DataGridViewTripleCell cellTemplate) : base(cellTemplate) 
		{
			cellTemplate.Validating += OnValidating;
		}

		public bool IndicateReadOnly
		{
			get { return _indicateReadOnly; }
			set
			{
				// Only a real change is propagated, so assigning the same flag again skips the row
				// walk. The other setters always propagate.
				if (_indicateReadOnly != value)
				{
					_indicateReadOnly = value;
					TripleCellTemplate.IndicateReadOnly = value;

					if (DataGridView != null)
					{
						DataGridViewRowCollection dgvRows = DataGridView.Rows;

						int rowCount = dgvRows.Count;
						for (int i = 0; i < rowCount; i++)
						{
							// SharedRow reads the row without unsharing it, so updating many rows
							// does not make the grid create a separate row object for each one.
							// Cells of other types fail the as-cast and are skipped.
							DataGridViewTripleCell dgvDvc = dgvRows.SharedRow(i).Cells[Index] as DataGridViewTripleCell;
							if (dgvDvc != null)
							{
								dgvDvc.IndicateReadOnly = value;
							}
						}
					}
				}
			}
		}

		public int Precision
		{
			get { return _precision; }
			set
			{
				_precision = value;
				TripleCellTemplate.Precision = value;

				if (DataGridView != null)
				{
					DataGridViewRowCollection dgvRows = DataGridView.Rows;

					int rowCount = dgvRows.Count;
					for (int i = 0; i < rowCount; i++)
					{
						DataGridViewTripleCell dgvDvc = dgvRows.SharedRow(i).Cells[Index] as DataGridViewTripleCell;
						if (dgvDvc != null)
						{
							dgvDvc.Precision = value;
						}
					}
				}
			}
		}

		public DataGridViewTripleValue Mininum
		{
			get { return _minimum; }
			set
			{
				_minimum = value;
				TripleCellTemplate.Mininum = value;

				if (DataGridView != null)
				{
					DataGridViewRowCollection dgvRows = DataGridView.Rows;

					int rowCount = dgvRows.Count;
					for (int i = 0; i < rowCount; i++)
					{
						DataGridViewTripleCell dgvDvc = dgvRows.SharedRow(i).Cells[Index] as DataGridViewTripleCell;
						if (dgvDvc != null)
						{
							dgvDvc.Mininum = value;
						}
					}
				}
			}
		}

		public DataGridViewTripleValue Maximum
		{
			get { return _maximum; }
			set
			{
				_maximum = value;
				TripleCellTemplate.Maximum = value;

				if (DataGridView != null)
				{
					DataGridViewRowCollection dgvRows = DataGridView.Rows;

					int rowCount = dgvRows.Count;
					for (int i = 0; i < rowCount; i++)
					{
						DataGridViewTripleCell dgvDvc = dgvRows.SharedRow(i).Cells[Index] as DataGridViewTripleCell;
						if (dgvDvc != null)
						{
							dgvDvc.Maximum = value;
						}
					}
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override DataGridViewCell CellTemplate
		{
			get { return base.CellTemplate; }
			set 
			{
				// Null passes this check. Any template that is not a DataGridViewTripleCell, or
				// derived from it, is rejected with InvalidCastException.
				if (value != null && !typeof(DataGridViewTripleCell).IsAssignableFrom(value.GetType()))
				{
					throw new InvalidCastException("Value provided for CellTemplate must be of type DataGridViewDirectedValueElements.DataGridViewDirectedValueCell or derive from it.");
				}
				base.CellTemplate = value;
				// Subscribing to the new template lets its validation reach this column's handler
				// and, through it, the column's Validating subscribers.
				TripleCellTemplate.Validating += OnValidating;
			}
		}

		protected DataGridViewTripleCell TripleCellTemplate
		{
			get { return CellTemplate as DataGridViewTripleCell; }
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(64);
			sb.Append("DataGridViewDividedColumn { Name=");
			sb.Append(Name);
			sb.Append(", Index=");
			sb.Append(Index.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture));
			sb.Append(" }");
			return sb.ToString();
		}

		public override object Clone()
		{
			DataGridViewTripleColumn vcol = base.Clone() as DataGridViewTripleColumn;

			vcol.IndicateReadOnly = IndicateReadOnly;
			vcol.Precision = Precision;
			vcol.Mininum = Mininum;
			vcol.Maximum = Maximum;
			vcol.Validating += OnValidating;
			vcol.CellTemplate = CellTemplate.Clone() as DataGridViewTripleCell;

			return vcol;
		}

		private void OnValidating(object sender, DataGridViewTripleValueValidationEventArgs e)
		{
			// IsValidated tells the cell whether any column subscriber handled the event. With no
			// subscriber it is false, and this handler leaves Valid and Message untouched.
			if (Validating != null)
			{
				Validating(sender, e);
				e.IsValidated = true;
			}
			else
			{
				e.IsValidated = false;
			}
		}
	}
}
