using System;

namespace Taltezo.UI.Controls.Wizard
{
	/// <summary>
	/// The way a wizard moves between its steps.
	/// </summary>
	public enum StepDirection
	{
		Next,
		Prev
	}

	/// <summary>
	/// Raised by a <see cref="Wizard"/> after it has arrived on a step.
	/// </summary>
	public class StepChangedEventArgs : EventArgs
	{
		public StepChangedEventArgs(uint currentStep, StepDirection direction)
		{
			CurrentStep = currentStep;
			Direction = direction;
		}

		/// <summary>
		/// The step the wizard has arrived on (0, 1, 2, ...).
		/// </summary>
		public uint CurrentStep { get; private set; }

		/// <summary>
		/// The way the wizard moved to arrive there.
		/// </summary>
		public StepDirection Direction { get; private set; }
	}
}
