/*
 * Contract for a list of sensor priority entries held in a DirtyValue. The property is get-only,
 * so the wrapper itself can't be replaced through this interface. Load and Save both take a main
 * container and a dictionary of named external containers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ISensorPriorityModel : INotifyPropertyChanged
    {
        bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals);
        bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals);
        DirtyValue<List<SensorPriorityProperty>> SensorPriorityList { get; }
    }
}
