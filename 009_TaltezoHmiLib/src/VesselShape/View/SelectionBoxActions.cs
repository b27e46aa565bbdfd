using System;

namespace Taltezo.HmiLib.VesselShape.View {
	/// <summary>
	/// The selection box can support the following modifications. This method is
	/// used to control what user interface artifacts to visualise on screen.
	/// </summary>
	[Flags]
	public enum SelectionBoxActions : int {
		/// <summary>
		/// Flags: combine with |, for example Move | RotateCenter = 16 + 32 = 48. HasFlag(None) is
		/// true for every value.
		/// </summary>
		SizeTopLeft = 1 << 0,
		SizeTopRight = 1 << 1,
		SizeLowerLeft = 1 << 2,
		SizeLowerRight = 1 << 3,
		Move = 1 << 4,
		RotateCenter = 1 << 5,
		Hover = 1 << 6,
		None = 0
	}
}
