/*
 * Merges the monitoring-point and configuration model object contracts and adds a read-only
 * description and statistics time span.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface IMonitoringPointModelExtended : IMonitoringPointModelObject, IConfigurationModelObject
    {
        string Description { get; }
        int StatisticsTimeSpan { get; }
    }
}
