/*
 * Holds an editable annotation that is initialized from a storage container; no save method is
 * declared.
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
