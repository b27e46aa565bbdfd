/*
 * A single operation-state setting, loaded from and saved to a storage container, with each call
 * reporting a bool.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IHelideckLightModel
    {
        HelideckLightOperationState OperationState { get; set; }

        bool Load(IStorageContainer storageContainer);
        bool Save(IStorageContainer storageContainer);
    }
}
