/*
 * Contract for target processing settings: a height aiding mode with a read-only aided height, an
 * elevation mask and two double timeouts. HeightAidingModeDataSet maps modes to display strings,
 * and CheckForErrors returns its message through an out parameter.
 */
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ITargetProcessingModel
    {
        HeightAidingType HeightAidingMode { get; set; }
        double AidedHeight { get; }
        double ElevationMask { get; set; }
        double ValidTimeOut { get; set; }
        double DataTimeOut { get; set; }
        IDictionary<HeightAidingType, string> HeightAidingModeDataSet { get; }
        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
        bool CheckForErrors(out string message);
    }
}
