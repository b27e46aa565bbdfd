/*
 * Contract shared by vessel drawing views, combining the vessel editor, view events and delegates,
 * disposal and sub-view contracts. Monitoring points, sensors and equipment each get a show flag,
 * a flag for whether that toggle is visible, and a show/hide event. Secondary drawing layers are
 * created and later fetched by name.
 */
using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface IBaseVesselView : IVesselEditor, IViewEvents, IViewDelegates, IDisposable, ISubView
    {
        event EventHandler<ShowHideItemsEventArgs> ShowHideMonitoringPoints;
        event EventHandler<ShowHideItemsEventArgs> ShowHideSensors;
        event EventHandler<ShowHideItemsEventArgs> ShowHideEquipment;
        bool DrawMeasureLines { get; set; }
        PointF3D VesselDrawingOffset { get; set; }
        bool ShowMonitoringPoints { get; set; }
        bool ShowMonitoringPointsVisible { get; set; }

        bool ShowSensors { get; set; }
        bool ShowSensorsVisible { get; set; }

        bool ShowEquipment { get; set; }
        bool ShowEquipmentVisible { get; set; }
        int MaxEquipmentCount { get; set; }

        /// <summary>
        /// Layers are keyed by name, so GetSecondaryLayer must be given the same string that was
        /// passed to CreateSecondaryLayer.
        /// </summary>
        IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name);
        IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name);
    }
}
