/*
 * Contract for one observation-variable entry: it pairs a sensor index and a location index with
 * the variable and statistic to observe, and adds warning and alarm limit ranges. It is cloneable
 * and saves and loads itself through an IStorageContainer, each call reporting its outcome as a
 * bool.
 */
using Taltezo.ClientConfiguration.Common;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using Taltezo.HmiLib.VesselShape.Model;
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    public interface IObservationVariableModelObject : ICloneable
    {
        bool Enabled { get; set; }
        string OvIndex { get; }

        uint SensorIndex { get; set; }
        uint LocationIndex { get; set; }
        ISensorVariable Variable { get; set; }
        StatisticType StatisticType { get; set; }

        MinMaxValue<double> WarningLimit { get; set; }
        MinMaxValue<double> AlarmLimit { get; set; }

        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
    }
}
