/*
 * One observation on a monitoring point: a sensor variable, the statistic kind taken from it, and
 * warning and alarm values. The object is read from and written to a storage container through
 * Load and Save, which report their outcome as a bool.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    /// <summary>
    /// This is used to represent VesselMonitoringSystem Config
    /// </summary>
    public interface IMonitoringObservationPointModelObject
    {
        int ID { get; }

        int ParentMonitoringPointId { get; }

        ISensorVariable Variable { get; set; }

        StatisticType ValueType { get; set; }

        double WarningValue { get; set; }

        double AlarmValue { get; set; }

        string ContextName { get; }

        bool Load(IStorageContainer container);

        bool Save(IStorageContainer container);
    }
}
