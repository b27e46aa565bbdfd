/*
 * Describes an interrogator subview built on the vessel view and editor contracts. AddInterrogator
 * places one unit from its ids, serial, name, IP address, 3D location, orientation and transponder
 * view objects.
 */
using System;

using Taltezo.HmiLib.VesselShape.Common;

using Taltezo.ClientConfiguration.VesselConfiguration.View;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IInterrogatorView : IBaseVesselView, IVesselEditor, ClientConfiguration.Common.View.IViewEvents, ClientConfiguration.Common.View.IViewDelegates, ISubView, IDisposable {
		void AddInterrogator(Int32 id, Int32 DPId, String serial, String name, System.Net.IPAddress ipAddress, PointF3D location, float orientation,
                             HmiLib.VesselShape.View.Vessel.TransponderViewObject[] transponders);
	}
}
