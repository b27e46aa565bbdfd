/*
 * Adds the row index given at construction to the triple-value validation arguments.
 */
namespace Taltezo.ClientConfiguration.Common.Control
{
	public class DataGridViewTripleValueValidationEventArgs : DataGridViewEditorValidationEventArgs
	{
		public DataGridViewTripleValueValidationEventArgs(DataGridViewTripleValue newValue, int row) : base(newValue)
		{
			RowIndex = row;
		}

		public int RowIndex { get; private set; }
	}
}
