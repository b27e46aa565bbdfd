/*
 * Bit flags, one per size, NRP or model offset axis, so several targets combine in one value; for
 * example, Loa | Beam = 3.
 */
using System;

namespace Taltezo.HmiLib.VesselShape.View {
	[Flags]
	public enum VesselValidationType {
		None = 0,
		Loa = 1 << 0,
		Beam = 1 << 1,
		Height = 1 << 2,
		NrpX = 1 << 3,
		NrpY = 1 << 4,
		NrpZ = 1 << 5,
		ModelOffsetX = 1 << 6,
		ModelOffsetY = 1 << 7,
		ModelOffsetZ = 1 << 8,
	}
}
