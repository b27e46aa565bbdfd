using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Common {
	/// <summary>
	/// Specification of a vessel shape is the (serialized) type/content of the vesselshape. Overriden sizes (loa,beam,height) are
	/// defined in the configuration file and are passed via the ConfiguratinEntry interface.
	/// </summary>
	public interface IVesselShapeSpecification {
		/// <summary>
		/// Read-only, so the symbol type of a specification is fixed, while its world size can
		/// still be reassigned.
		/// </summary>
		SymbolShape VesselShape { get; }
		/// <returns>
		/// Default world size of the vessel.
		/// </returns>
		SizeF3D VesselWorldSize { get; set; }
		/// <summary>
		/// Creates an Implementation for this Specification object. The specification is the persisted part of the vessel shape, while the implementation can be manipulated during run-time of the application.
		/// </summary>
		/// <returns>The created implementation.</returns>
		IVesselShapeImplementation CreateImplementation();
		/// <summary>
		/// True when the shape is drawn from a custom vessel model (a text or image drawing).
		/// </summary>
		bool UsesCustomVesselModel { get; }
	}
}
