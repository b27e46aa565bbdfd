/*
 * Operational-limits model that raises OperationLimitValidationHandler and property-change
 * notifications. It holds its limit list inside a DirtyValue and loads and saves through a
 * container plus named externals.
 */
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ICap437OperationalLimitsModel : INotifyPropertyChanged
    {
        event EventHandler<OperationLimitValidationArgs> OperationLimitValidationHandler;

        bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals);
        bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals);

        DirtyValue<List<OperationalLimitProperty>> Limits { get; }
    }
}
