using System;
using System.Drawing;
using System.Net;

namespace Taltezo.HmiLib.VesselShape.Common {
	/// <summary>
	/// The "Implementation" is instantiated from the "Specification" of the vessel shape. The specification is
	/// the pure XML representation of the shape, while the implementation contains all information required for painting, calculations
	/// and editing of the shape.
	/// </summary>
	public interface IVesselShapeImplementation : IVesselSizeOverride, IDisposable, ICloneable {
		/// <summary>
		/// Declared separately because IDisposable carries no notification of its own; holders of
		/// the shape learn of disposal only through this event.
		/// </summary>
		event EventHandler Disposed;
		event EventHandler<VesselShapeOpacityChangedEventArgs> VesselShapeOpacityChanged;
		/// <summary>
		/// If the shape is remote, this get the bounding box of all the vessel shape points within the screen 
		/// coordinate system
		/// </summary>
		/// <remarks>The system will walk through all points in the outline of the vessel and determine the
		/// boundaries of these. The returned data adds no more value than you could get yourself; but at the cost
		/// of some processing, so we give you this conveniece.</remarks>
		BoxF VesselScreenBounds { get; set; }
		bool DefinesVesselWorldSize { get; }
		/// <summary>
		/// Settable here, unlike LOA, Beam and Depth inherited from IVesselSizeOverride, which are
		/// read-only.
		/// </summary>
		SizeF3D VesselWorldSize { get; set; }
		/// <summary>
		/// A 16-bit value, 0 to 65535, so two different shapes can share a checksum; equal values
		/// do not prove equal shapes.
		/// </summary>
		ushort CheckSum { get; }
		PointF3D Location { get; }
		float ProximityLimit { get; set; }
		IVesselShapeSpecification Specification { get; }
		float Opacity { get; set; }
		bool UseCache { get; set; }
		Color ForegroundColour { get; set; }
		Color BackgroundColour { get; set; }
		/// <summary>
		/// Gets the anchor point, that is the vessel shape point that is closest to the wet surface
		/// </summary>
		PointF3D AnchorPoint { get; }
		/// <summary>
		/// Gets the vessel cache origo
		/// </summary>
		PointF3D VesselOrigo { get; }
		bool PaintLostIndicator { get; set; }

		/// <summary>
		/// Paint and Region both take the viewing plane, so a region is tied to the ViewMode it was
		/// computed for.
		/// </summary>
		void Paint(ViewMode viewMode, Graphics g);
		PointF[] Region(ViewMode viewMode);
		void UpdateCache();
		/// <summary>
		/// Both Serialize overloads report the outcome as a bool rather than returning data.
		/// </summary>
		bool Serialize(IPAddress serverAddress);
		bool Serialize(string filePath);
	}
}
