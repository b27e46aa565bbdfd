/*
 * Contract for a single ushort alert handling value, tracked as a DirtyValue with change
 * notification and persisted through a storage container.
 */
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IMruAlertHandlingModel : INotifyPropertyChanged
    {
        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
        DirtyValue<ushort> AlertHandlingValue { get; set; }
    }
}
