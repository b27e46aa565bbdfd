/*
 * Describes the MRU geometry editor, which combines the vessel view and editor contracts with
 * WinForms hosting through GetContainer. Sensors are placed with AddMRUSensor or AddSeapathSensor.
 * The sensor type, variant and arm-to-reference point are read-write, and Boolean flags choose
 * which parts of the editor appear. Events start the automount wizard for an MRUViewObject and ask
 * the caller to validate the geometry.
 */
using System;
using System.Windows.Forms;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;

using Taltezo.Services.GeoLib;

using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IMRUGeometryView : IBaseVesselView, IVesselEditor, Common.View.IViewEvents, Common.View.IViewDelegates, IDisposable {
		event EventHandler<ConfigurationItemEventArgs<MRUViewObject>> StartAutomountWizardEvent;

		event EventHandler<MruGeometryValidationEventArgs> ValidationRequest;


		Control GetContainer();

		IMUType SensorType { get; set; }
		PointF3D MruArmToReferencePoint { get; set; }

		bool SensorTypeShown { get; set; }
		bool SensorTypeEnabled { get; set; }

		bool MRUSelectorVisible { get; set; }
		int AnglePrecision{ get; set; }

		bool ShowMountingAngle { get; set; }
		bool ShowArmToCg { get; set; }

		IMUVariant SensorVariant { get; set; }
		void AddMRUSensor(PointF3D location, SizeF3D size, Int32 id, String name, float direction, EulerAngles angle);
		void AddSeapathSensor(PointF3D location, SizeF3D size, Int32 id, String nam);
	}
}
