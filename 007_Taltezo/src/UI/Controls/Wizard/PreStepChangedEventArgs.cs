using System.ComponentModel;

namespace Taltezo.UI.Controls.Wizard
{
	/// <summary>
	/// Raised by a <see cref="Wizard"/> before it leaves a step; setting Cancel keeps it on that step.
	/// </summary>
	public class PreStepChangedEventArgs : CancelEventArgs
	{
		public PreStepChangedEventArgs(uint currentStep, StepDirection direction)
		{
			CurrentStep = currentStep;
			Direction = direction;
		}

		/// <summary>
		/// The step the wizard is about to leave.
		/// </summary>
		public uint CurrentStep { get; private set; }

		/// <summary>
		/// The way the wizard is about to move.
		/// </summary>
		public StepDirection Direction { get; private set; }
	}
}
