/*
 * Carries a proposed triple value to validation handlers, which answer through Valid, ValidValue
 * and Message; the column sets the internal IsValidated flag.
 */
using System;

namespace Taltezo.ClientConfiguration.Common.Control
{
	public class DataGridViewEditorValidationEventArgs : EventArgs
	{
		public DataGridViewEditorValidationEventArgs(DataGridViewTripleValue newValue)
		{
			Value = newValue;
		}

		public DataGridViewTripleValue Value { get; private set; }
		internal bool IsValidated { get; set; }

		public bool Valid { get; set; }
		public DataGridViewTripleValue ValidValue { get; set; }
		public string Message { get; set; }
	}
}
