using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View {
	/// <summary>
	/// This is the implementation of a strategy object to convert measurements from
	/// the meter-based coordinate system to pixel-based coordinate system. It describes
	/// a conversion method that is used throughout the implicit "configuration view
	/// object" system.
	/// </summary>
	public static class ConfigurationDelegates {
		/// <summary>
		/// The item form also takes the vessel size and reference point; PixelConversion converts a
		/// location and size alone.
		/// </summary>
		public delegate BoxF ItemPixelConversion(PointF3D location, SizeF3D size, SizeF3D vesselSize, ReferencePoint referencePoint);
		public delegate BoxF PixelConversion(PointF3D location, SizeF3D size);
	}
}
