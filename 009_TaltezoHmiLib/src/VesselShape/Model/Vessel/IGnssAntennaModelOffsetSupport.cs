/*
 * Equipment model object that carries a settable baseline length, heading offset and height
 * difference.
 */
namespace Taltezo.HmiLib.VesselShape.Model.Vessel {
	public interface IGnssAntennaModelOffsetSupport : IEquipmentModelObject {
		float BaselineLength { get; set; }
		float HeadingOffset { get; set; }
		float HeightDifference { get; set; }
	}
}
