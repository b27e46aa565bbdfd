/*
 * Names the kind of item change, with NotApplicable when none fits.
 */
namespace Taltezo.HmiLib.VesselShape.View {
	public enum ItemChangeType {
		Position,
		Size,
		Orientation,
		Switch,
		NotApplicable
	}
}
