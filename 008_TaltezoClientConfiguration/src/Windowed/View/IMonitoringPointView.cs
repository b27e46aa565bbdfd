/*
 * Contract for the monitoring point editor view, combining the editor, event, delegate, disposal
 * and sub-view contracts. It has the same sensor and equipment show/hide toggles as
 * IBaseVesselView, and adds a statistics-disabled flag and a MaxMonitoringPoints count.
 */
using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface IMonitoringPointView : IMonitoringPointEditor, IViewEvents, IViewDelegates, IDisposable, ISubView
    {
        event EventHandler<ShowHideItemsEventArgs> ShowHideSensors;
        event EventHandler<ShowHideItemsEventArgs> ShowHideEquipment;
        bool ShowSensors { get; set; }
        bool ShowEquipment { get; set; }
        bool ShowEquipmentVisible { get; set; }
        bool IsStatisticsDisabled { get; set; }
        int MaxMonitoringPoints { get; set; }
    }
}
