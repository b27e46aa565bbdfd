/*
 * An MRU annotation text, filled from a storage container.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel
{
    public interface IMRUDescriptionModel
    {
        string Annotation { get; set; }

        void InitializeData(IStorageContainer storageContainer);
    }
}
