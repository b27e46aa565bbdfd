/*
 * Contract for magnetic variation settings that raises property change notifications. The
 * variation and three int selections are wrapped in DirtyValue, and each selection has a matching
 * list of int and display string pairs. Load also receives named external containers, and Save
 * returns an OperationResponse rather than a bool.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IMagneticVariationModel : INotifyPropertyChanged
    {
        bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals);
        OperationResponse Save(IStorageContainer container);
        DirtyValue<double> MagneticVar { get; set; }

        DirtyValue<int> MagneticVarInterface { get; set; }
        DirtyValue<int> MagneticVarSource { get; set; }
        DirtyValue<int> MagneticVarHeading { get; set; }

        List<KeyValuePair<int, string>> MagneticVarInterfaceList { get; }
        List<KeyValuePair<int, string>> MagneticVarSourceList { get; }
        List<KeyValuePair<int, string>> MagneticVarHeadingList { get; }
    }
}
