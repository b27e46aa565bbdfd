using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel {
	/// <summary>
	/// The vessel model object that has an overall size (loa, beam, and height), origo offset 
	/// relative to the screens refrence point, and a vessel specification (i.e. the shape of the
	/// vessel as a polygon of points. The interface also provides validation methods that will
	/// be used to ensure that the size information in the configuration set is valid.
	/// </summary>
	public interface IVesselModelObject {
		string Data { get; }
		bool IsVesselShapeLocatedRemote { get; }
		bool IsVesselShapeCustomized { get; }
		float LOA { get; set; }
		float Beam { get; set; }
		float Height { get; set; }
		PointF3D VesselModelOffset { get; set; }
		float ProximityLimit { get; set; }
		IVesselShapeSpecification VesselSpecification { get; set; }
		/// <summary>
		/// Checksum of the custom vessel model drawing last sent to the unit.
		/// </summary>
		ushort VesselModelChecksum { get; set; }
		/// <summary>
		/// Call the matching Validate method before assigning a size; on failure the reason comes
		/// back in errorMessage.
		/// </summary>
		bool ValidateLoa(float newLoa, out string errorMessage);
		bool ValidateBeam(float newBeam, out string errorMessage);
		bool ValidateHeight(float newHeight, out string errorMessage);
		/// <summary>
		/// Remote handling is chosen per call by this flag, separately from
		/// IsVesselShapeLocatedRemote.
		/// </summary>
		bool Load(IStorageContainer container, bool loadRemote);
		void LoadSpecification(SymbolShape shapeType, string shapeFormat, bool shapeRemote);
		bool LoadFromExternalSource(IExternalSource externalSource);
		bool Save(IStorageContainer container, bool storeRemote);
  }
}
