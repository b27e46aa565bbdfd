/*
 * Classifies a monitoring point as a plain point, an Mru, or invalid.
 */
namespace Taltezo.HmiLib.VesselShape.Common {
	public enum MonitoringPointType {
		MonitoringPoint,
		Mru,
		Invalid
	}
}
