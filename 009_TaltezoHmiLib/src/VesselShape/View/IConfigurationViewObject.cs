using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.VesselShape.View {
	/// <summary>
	/// ICloneable.Clone returns object, so callers must cast the clone back.
	/// </summary>
	public interface IConfigurationViewObject : ICloneable {
		// Location of the reference point for the item on the vessel
		PointF3D Location { get; set; }
		/// <summary>
		/// Orientation of the actual item
		/// </summary>
		EulerAngles Angle { get; set; }
		SizeF3D Size { get; set; }
		string Name { get; set; }
		int Id { get; }
		bool CanRelocate { get; }
		bool CanResize { get; }
		bool CanRotate { get; }
		bool CanRename { get; }
		bool CanDelete { get; }
	}
}
