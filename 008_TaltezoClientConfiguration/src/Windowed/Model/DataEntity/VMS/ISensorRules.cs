/*
 * Lookup rules that narrow editor choices: the variables a sensor class supports, and the
 * statistics a given variable identifier supports.
 */
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    public interface ISensorRules
    {
        IEnumerable<ISensorVariable> SupportedVariables(SensorClass sensorType);
        IEnumerable<StatisticType> SupportedStatistic(SensorVariableID variableID);
    }
}
