/*
 * Declares a submodel holding a helideck light operation state, loaded from and saved to a storage
 * container.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    using HmiLib.VesselShape.Model;

    public interface IHelideckLightModel {
        HelideckLightOperationState OperationState { get; set; }
        bool Load(IStorageContainer storageContainer);
        bool Save(IStorageContainer storageContainer);
    }
}
