/*
 * Load-only limits model with property-change notification. Unlike ICap437OperationalLimitsModel,
 * its Limits is a plain list and it declares no Save or validation event.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using System.Collections.Generic;
using System.ComponentModel;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IHcaOperationalLimitsModel : INotifyPropertyChanged
    {
        bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals);

        List<OperationalLimitProperty> Limits { get; }
    }
}
