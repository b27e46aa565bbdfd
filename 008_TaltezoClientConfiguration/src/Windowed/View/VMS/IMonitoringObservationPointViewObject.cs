/*
 * Cloneable view object for one monitored sensor variable, with its statistic type and its warning
 * and alarm thresholds.
 */
using System;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;

namespace Taltezo.ClientConfiguration.Windowed.View.VMS
{
    public interface IMonitoringObservationPointViewObject : ICloneable
    {
        /// <summary>
        /// Get-only ids tie this point to its parent monitoring point.
        /// </summary>
        int ParentMonitoringPointId { get; }
        int ID { get; }
        ISensorVariable Variable { get; set; }
        StatisticType ValueType { get; set;}
        double WarningValue { get; set; }
        double AlarmValue { get; set; }
    }
}
