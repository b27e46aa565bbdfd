/*
 * Vessel-editor view contract for placing motion sensor units on a vessel shape, with arm offset,
 * sensor type and angle precision settings. Sensors are added one at a time through the two Add
 * methods. The view raises events to start an automount wizard for a sensor or to request geometry
 * validation.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.Services.GeoLib;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IMRUGeometryView: IBaseVesselView, IVesselEditor
	{
        event EventHandler<ConfigurationItemEventArgs<MRUViewObject>> StartAutomountWizardEvent;
        event EventHandler<MruGeometryValidationEventArgs> ValidationRequest;

		/// <summary>
		/// Returns the WinForms control that hosts the view.
		/// </summary>
		Control GetContainer();

		IMUType SensorType { get; set; }
		PointF3D MruArmToReferencePoint { get; set; }
		bool SensorTypeShown { get; set; }
		bool SensorTypeEnabled { get; set; }
		bool MRUSelectorVisible {get; set;}
		int AnglePrecision { get; set; }
		bool ShowArmToCg { get; set; }

        /// <summary>
        /// Adds a sensor with position, size, direction and Euler orientation; id identifies it
        /// within the view.
        /// </summary>
        void AddMRUSensor(PointF3D location, SizeF3D size, int id, string name, float direction, EulerAngles angle);
		/// <summary>
		/// Takes the same position, size and id as AddMRUSensor, but no direction or orientation.
		/// </summary>
		void AddSeapathSensor(PointF3D location, SizeF3D size, int id, string nam);
   	}
}
