/*
 * Heave period, damping and filter settings, loaded and saved per product. FilterDataSource maps
 * int filter values to strings, and IsHeaveFilterAutomatic tests a candidate int of the same kind
 * as HeaveFilter.
 */
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IHeaveConfigModel
    {
        bool IsHeaveWarning { get; }

        double HeavePeriod { get; set; }
        double HeaveDamping { get; set; }
        int HeaveFilter { get; set; }
        bool FilterMode { get; set; }

        Dictionary<int, string> FilterDataSource { get; }

        bool IsHeaveFilterAutomatic(int candidate);
        bool Load(IStorageContainer storageContainer, TaltezoProduct product);
        bool Save(IStorageContainer storageContainer, TaltezoProduct product);
    }
}
