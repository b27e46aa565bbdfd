/*
 * Contract for meteorology settings: a wind observation period next to a string-keyed set of
 * TimeSpan values, plus helideck pressure and a pressure offset. All are loaded and saved through
 * one storage container.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IMeteorologyModel
    {
        IDictionary<string, TimeSpan> WindObservationPeriodSet { get; }
        TimeSpan WindObservationPeriod { get; set; }
        double PressureHelideck { get; set; }
        double PressureOffset { get; set; }
        bool Load(IStorageContainer storageContainer);
        bool Save(IStorageContainer storageContainer);
    }
}
