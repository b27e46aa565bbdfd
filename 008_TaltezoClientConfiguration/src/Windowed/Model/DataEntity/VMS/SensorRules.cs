/*
 * Reports which sensor variables and statistics a sensor class may use, taking both lists from
 * SensorVariableMapper. Only motion sensors get a list: NMEA and proprietary classes throw
 * NotSupportedException, and any other class yields null.
 */
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    internal class SensorRules : ISensorRules
    {
        public IEnumerable<ISensorVariable> SupportedVariables(SensorClass sensorType)
        {
            switch (sensorType)
            {
                case SensorClass.Motion:
                    var variables = SensorVariableMapper.GetVariables(SensorType.Mru);
                    // The Mru variable list is filtered to drop air temperature and air humidity,
                    // then materialised with ToList.
                    return variables.Where(sensorVariable => sensorVariable.Id != (ushort)SensorVariableID.AirTemperature 
                                                        && sensorVariable.Id != (ushort)SensorVariableID.AirHumidity).ToList();
                case SensorClass.Nmea:
                    throw new NotSupportedException("NMEA is not supported in this version");
                case SensorClass.Prop:
                    throw new NotSupportedException("Propriatary is not supported in this version");
                default:
                    return null;
            }
        }
        /// <summary>
        /// The lookup uses only the numeric id of the variable and does not depend on the sensor
        /// class.
        /// </summary>
        public IEnumerable<StatisticType> SupportedStatistic(SensorVariableID variableID)
        {
            return SensorVariableMapper.GetStatisticTypes((UInt16)variableID);
        }
    }
}
