/*
 * Two-dimensional configuration editor for IMonitoringPointScreenObject items; its only change to
 * the base editor is switching UseCache off in the constructor.
 */
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View {
    public class MonitoringPoint2dEditor : Configuration2dEditor<IMonitoringPointScreenObject> {
        public MonitoringPoint2dEditor() {
            UseCache = false;
        }
    }
}
