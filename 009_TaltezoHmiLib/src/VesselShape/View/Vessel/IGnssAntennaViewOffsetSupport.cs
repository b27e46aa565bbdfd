/*
 * Equipment view object with settable baseline length, heading offset and height difference, plus
 * a beam-mounted flag.
 */
namespace Taltezo.HmiLib.VesselShape.View.Vessel {
	public interface IGnssAntennaViewOffsetSupport : IEquipmentViewObject {
		float BaselineLength { get; set; }
		float HeadingOffset { get; set; }
		float HeightDifference { get; set; }
		bool BeamMounted { get; set; }
	}
}
