namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Enables support for Controls to smoothly support update
	/// both interval and on the fly.
	/// </summary>
	public interface IRedrawModeSupport
	{
		/// <summary>
		/// Get/Set control redraw mode to enable update
		/// on the fly or at interval.
		/// <seealso cref="Redraw"/>
		/// </summary>
		ControlRedrawMode RedrawMode { get; set; }

		/// <summary>
		///  Redraws the control
		/// </summary>
		void Redraw();

		/// <summary>
		/// Refresh this control
		/// </summary>
		void TriggerRedraw();
	}
}
