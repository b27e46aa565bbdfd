using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View {
	/// <summary>
	/// Method for calculation of a secondary sensor relation based on the two sensordata. 
	/// The method returns true if the relation can be calculated,false if not. 
	/// The primarySensorLocation is given relative to the secondary sensor location : secondary sensor location+new offset == primarySensorLocation.
	/// </summary>
	public delegate bool SecondaryGnssSensorOffsetCalculationDelegate(int secondarySensorID, PointF3D primarySensorLocation, PointF3D secondarySensorLocation,out float baseLineLength, out float antennaOrientation, out float heightDifference);
}
