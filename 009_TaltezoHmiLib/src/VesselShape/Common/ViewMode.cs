namespace Taltezo.HmiLib.VesselShape.Common {
	/// <summary>
	/// Viewing plane of the vessel frame that is used for the op
	/// </summary>
	public enum ViewMode {
		/// <summary>
		/// Top is member 0 and therefore the default view mode.
		/// </summary>
		Top,
		Side
	}
}
