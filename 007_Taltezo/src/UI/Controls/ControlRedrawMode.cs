namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Enumerate supported update modes.
	/// 
	/// </summary>
	public enum ControlRedrawMode
	{
		/// <summary>
		/// interval mode (default) redraws control on a regular interval.
		/// </summary>
		Interval,

        /// <summary>
        /// immediate mode redraws control only when property of control
        /// are changed explicit by client. A property change should normally
        /// trigger a "firePropertyChange(Redraw.Mode" in the end (protected by <c>RedrawMode</c>).
        /// </summary>
		Immediate
	}
}
