using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	/// <summary>
	/// All members are settable, so subscribers see whatever the raiser last assigned. Nothing here
	/// checks RowIndex or CellIndex against the table.
	/// </summary>
	public class SensorPriorityDataChangedArgs : EventArgs
	{
		/// <summary>
		///		RowIndex of SensorPrioritySubViewData determing 
		///		which sensor configuration is to be affected
		/// </summary>
		public int RowIndex { set; get; }

		/// <summary>
		///		CellIndex starting from 1, 0 indicating that 
		///		alarm priority is changed
		/// </summary>
		public int CellIndex { set; get; }

		public int PriorityIndex { set; get; }

		public string InterfaceName { get; set; }
	}

	public class OperationLimitDataChangedArgs : EventArgs
	{
		public int RowIndex { set; get; }
		public int CellIndex { set; get; }
		public string HelicopterCategory { set; get; }
		public string DayOrNight { set; get; }
		public double NewValue { get; set; }
	}

	/// <summary>
	/// This class is used as an event argument to validate the selected frequency.
	/// </summary>
	public class FrequencyValidationEventArgs : EventArgs
	{
		/// <summary>
		/// Selected frequency in MHz
		/// </summary>
		public double Frequency { get; private set; }

		/// <summary>
		/// This is the retrieved validaty for the entered frequency
		/// </summary>
		public bool Valid { get; set; }

		/// <summary>
		/// This is the validation message returned with the input frequency
		/// </summary>
		public string ValidationMessage { get; set; }

		/// <summary>
		/// In case an invalid frequency is entered, this is the last valid frequency passed with the request
		/// </summary>
		public double LastValidFrequency { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frequency">Selected frequency</param>
		public FrequencyValidationEventArgs(double frequency)
		{
			// Frequency is fixed here because its setter is private. A handler answers only
			// through Valid, ValidationMessage and LastValidFrequency, which stay false, null and
			// 0 until it sets them.
			this.Frequency = frequency;
		}
	}
}
