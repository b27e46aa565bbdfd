/*
 * Contract for IALA settings: a search mode, a double frequency and an MSK bit rate. They are
 * loaded and saved through a storage container, and SupportsIala checks support for each product.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IIalaModel
    {
        IalaSearchMode SearchMode { get; set; }
        double Frequency { get; set; }
        MskBitRate BitRate { get; set; }
        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
        bool SupportsIala(TaltezoProduct product);
    }
}
