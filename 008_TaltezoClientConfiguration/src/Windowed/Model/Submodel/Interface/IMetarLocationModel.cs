/*
 * Contract for one METAR location string held as a DirtyValue with change notification. It loads
 * and saves only through a dictionary of named external storage containers, with no single main
 * container.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IMetarLocationModel : INotifyPropertyChanged
    {
        bool Load(IDictionary<string, IStorageContainer> externals);
        bool Save(IDictionary<string, IStorageContainer> externals);
        DirtyValue<string> MetarLocation { get; set; }
    }
}
