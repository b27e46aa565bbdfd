/*
 * Magnetic variation value and direction plus the magnetic-north choice, loaded and saved per
 * product through one container.
 */
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IGyroModel
    {
        double VariationValue { get; set; }
        MagneticVariationDirection VariationDirection { get; set; }

        bool UseMagneticNorth { get; set; }

        bool Load(IStorageContainer storageContainer, TaltezoProduct product);
        bool Save(IStorageContainer storageContainer, TaltezoProduct product);
    }
}
