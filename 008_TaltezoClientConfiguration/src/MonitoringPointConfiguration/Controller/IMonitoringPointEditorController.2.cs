/*
 * Contract for the controller that links the monitoring point editor view to its data model. It
 * fills the view through Load or Reload and reports configuration edits and magnification changes
 * as separate events.
 */
using System;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.View;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.Controller
{
    public interface IMonitoringPointEditorController
    {
        event EventHandler ConfigurationModified;

        event EventHandler<MonitoringPointMagnificationChangedEventArgs> MonitoringPointMagnificationChanged;

        IMonitoringPointEditor View { set; get; }

        IMonitoringPointEditorModel DataModel { set; get; }

        void Load();

        void Reload();
    }
}
