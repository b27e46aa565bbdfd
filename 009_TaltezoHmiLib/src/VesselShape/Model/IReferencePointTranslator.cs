using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model {
	/// <summary>
	/// The configuration data that this namespace represents uses the "native" configuration vessel frame, while the GPS-related code uses
	/// the SEAPro system vessel frame. To be able to convert between the two systems through the data flow, we need a translator that can
	/// convert SEAPro data to native frame, and vice versa. This is this class, and the architecture of the translator class is
	/// the strategy design pattern; see IReferencePointTranslator.cs and ReferencePointTranslator.cs for implementation detail.
	/// </summary>
	public interface IReferencePointTranslator {
		/// <summary>
		/// The two methods convert in opposite directions, so converting one way and back should
		/// return the original point; otherwise each load and save pair would shift it.
		/// </summary>
		PointF3D NativeToSystem(PointF3D candidate);
		PointF3D SystemToNative(PointF3D candidate);
	}
}
