/*
 * Surge and sway settings: a period, a damping and an integer filter for each axis, plus age,
 * angle and warning flags. FilterDataSource maps filter numbers to strings, and the two
 * IsFilterAutomatic methods test a candidate filter number. Load and save use a main and a filter
 * container together with the product.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IAuxiliaryModel
    {
        int Age { get; set; }

        double Angle { get; set; }

        bool IsSurgeWarning { get; }

        bool IsSwayWarning { get; }

        double SurgePeriod { get; set; }

        double SurgeDamping { get; set; }

        int SurgeFilter { get; set; }

        double SwayPeriod { get; set; }

        double SwayDamping { get; set; }

        int SwayFilter { get; set; }

        Dictionary<int, string> FilterDataSource { get; }

        bool IsSurgeFilterAutomatic(int candidate);

        bool IsSwayFilterAutomatic(int candidate);

        void InitializeData(IStorageContainer mainContainer, IStorageContainer filterContainer, TaltezoProduct product);

        bool Save(IStorageContainer mainContainer, IStorageContainer filterContainer, TaltezoProduct product);
    }
}
