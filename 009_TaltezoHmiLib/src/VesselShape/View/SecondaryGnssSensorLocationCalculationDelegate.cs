using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View {
	/// <summary>
	/// Method for calculation of a secondary sensor's location using the primary sensor location and antenna offset.
	/// The method returns true if the location can be calculated,false if not. 
	/// The primary sensor location is given relative to the secondary sensor location : secondary sensor location+offset == primarySensorLocation.
	/// </summary>
	public delegate bool SecondaryGnssSensorLocationCalculationDelegate(int secondarySensorID, PointF3D primarySensorLocation, float baseLineLength,float antennaOrientation, float heightDifference, out PointF3D location);
}
