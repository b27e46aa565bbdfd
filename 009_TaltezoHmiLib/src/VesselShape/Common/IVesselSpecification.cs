namespace Taltezo.HmiLib.VesselShape.Common {
	/// <summary>
	/// Vessel shape specification when basic vessel properties are required, but a full shape not needed. This is for example
	/// the REFERENCE frame transformer.
	/// </summary>
	public interface IVesselSpecification {
		/// <summary>
		/// A single BoxF, unlike ICustomVesselView.VesselBounds, which is a PointF[] polygon.
		/// </summary>
		BoxF VesselBounds { get; }
		ReferencePoint ReferencePoint { get; }
		float CenterLine { get; }
		float Keel { get; }
		IVesselShapeImplementation VesselShape { get; }
	}
}
