using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model {
	/// <summary>
	/// Simple configuration object model interface, providing the minimum information required to
	/// represent the information in a vessel frame configuration set. 
	/// </summary>
	public interface IConfigurationModelObject {
		int Id { get; }
		string Name { get; set; }
		PointF3D Location { get; set; }
		SizeF3D Size { get; set; }
		BoxF Bounds { get; }
		string ContextName { get; }
		/// <summary>
		/// Load and Save both take the translator, so values can be moved between the native stored
		/// frame and the system frame.
		/// </summary>
		bool Load(IStorageContainer container, IReferencePointTranslator translator);
		bool Save(IStorageContainer container, IReferencePointTranslator translator);
	}
}
