/*
 * Contract for the screen-level monitoring point editor view. It combines a window title, the 2D
 * editor bounds and secondary layers, and cursor and layout events. Points are added, updated,
 * deleted and made current by id. The user's own location changes, additions, deletions and
 * selections come back through the matching events.
 */
using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View
{
    public interface IMonitoringPointEditorView : IViewBase, IConfigurationEditorView, IViewEvents
    {
        event EventHandler<ConfigurationItemEventArgs<IMonitoringPointScreenObject>> MonitoringPointLocationChanged;

        event EventHandler<ConfigurationItemEventArgs<IMonitoringPointScreenObject>> MonitoringPointAdded;

        event EventHandler<ItemIdEventArgs> MonitoringPointDeleted;

        event EventHandler<ItemIdEventArgs> MonitoringPointSelected;

        event EventHandler<ItemIdEventArgs> MonitoringPointDeselected;

        float MonitoringPointMagnification { set; get; }

        int MaxMonitoringPoints { set; get; }

        void AddMonitoringPoint(IMonitoringPointScreenObject monitoringPoint);
        void UpdateMonitoringPoint(IMonitoringPointScreenObject monitoringPoint);
        void DeleteMonitoringPoint(int id);
        void ActivateAddMonitoringPoint(MonitoringPointType type);
        void ChangeCurrentMonitoringPoint(int id);
    }
}
