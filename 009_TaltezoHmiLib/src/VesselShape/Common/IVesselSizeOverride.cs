/*
 * Exposes read-only LOA, beam and depth values plus a validity flag.
 */
namespace Taltezo.HmiLib.VesselShape.Common {

	public interface IVesselSizeOverride {
		float LOA { get; }
		float Beam { get; }
		float Depth { get; }
		bool IsValid { get; }
	}
}
