using System.Collections.Generic;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.Utils;

namespace Taltezo.HmiLib.VesselShape.Model {
	/// <summary>
	/// Represents the information within a vessel shape configuration set.
	/// </summary>
	public interface ICustomVesselModel {
		float LOA { get; }
		float Beam { get; }
		float Height { get; }
		PointF3D VesselModelOffset { get; }
		ReferencePoint ReferencePoint { get; }
		float ProximityLimit { get; set; }
		/// <summary>
		/// The property has no setter, but ICollection still allows items to be added and removed.
		/// </summary>
		ICollection<IEquipmentModelObject> EquipmentList { get; }
		IVesselShapeSpecification VesselShape { get; }
		/// <summary>
		/// Overloads accept either a ConfigContext or an ITarget, matching the two LoadVessel
		/// overloads.
		/// </summary>
		bool LoadEquipmentObjects(ConfigContext vesselContext, TaltezoProduct product);
		bool LoadEquipmentObjects(ITarget target, TaltezoProduct product);
		/// <summary>
		/// Loads vessel shape specification from file on disk (vesselshape.settings or custom). The implementations of
		/// class ICustomVesselView and IVesselShapeImplementation uses the data in vesselconfigContext to determine
		/// the size of the vessel.
		/// </summary>
		bool LoadVessel(ConfigContext vesselConfigContext, string ipAddress);
		/// <summary>
		/// Loads vessel shape specification, after first guessing the remoteness of the vesselshape from target.
		/// (ConfigContext is found using a ConfigContextBuilder in this method.)
		/// </summary>
		bool LoadVessel(ITarget target, string ipAddress);
	}
}
