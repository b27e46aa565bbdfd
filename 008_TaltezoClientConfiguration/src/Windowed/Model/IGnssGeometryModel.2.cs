/*
 * Adds GNSS antenna geometry to the vessel model: the antenna object and its type string, and two
 * ways to load the GNSS sensor, with or without baseline accuracy. The antenna type is saved into
 * the external containers.
 */
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface IGnssGeometryModel : IBaseVesselModel, IVesselEditorModel
    {
        string AntennaType { get; }

        GnssAntennaModelObject GnssAntenna { get; }

        bool LoadGnssSensorWithBaselineAccuracy(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IReferencePointTranslator translator);

        bool LoadGnssSensor(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IReferencePointTranslator translator);

        bool SaveAntennaType(IDictionary<string, IStorageContainer> externals, string antennaType);

        /// <summary>
        /// Both custom calls address an item by id on a server given by address and port, not the
        /// storage containers.
        /// </summary>
        bool CustomResetBaselineAndAccuracies(int id, string serverAddress, ushort serverPort);

        bool CustomSaveBaselineAndAccuracies(int id, string serverAddress, ushort serverPort, double baseline, double baselineLengthAccuracy, double heigthDiffAccuracy);
    }
}
