/*
 * A sky plot view holds a vessel shape view and is told of changes through VesselShapeWasUpdated.
 */
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.HmiLib.Views.SatelliteView {
	public interface ISkyPlotView {
		ICustomVesselView VesselShape { get; set; }
		void VesselShapeWasUpdated();
	}
}
