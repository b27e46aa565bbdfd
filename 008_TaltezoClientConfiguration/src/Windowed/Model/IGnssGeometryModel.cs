/*
 * Extends the base vessel model with a GNSS antenna and with loaders for several sensor layouts. A
 * heading link uses primary and secondary antenna containers, a Darps setup adds a third
 * container, and single-container variants come with or without named externals. SaveAntennaType
 * and SaveHeadingLinkGnssSensor write parts back. CustomResetAccuracies and CustomSaveAccuracies
 * take a server address and port instead of a container. CalculateMruArmToGnss derives a 3D point
 * from the externals.
 */
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// IVesselEditorModel already comes in through IBaseVesselModel, so naming it again adds no
    /// members.
    /// </summary>
    public interface IGnssGeometryModel : IBaseVesselModel, IVesselEditorModel
    {
        string AntennaType { get; }
        GnssAntennaModelObject GnssAntenna { get; }
        bool SupportSecondaryAntenna { get; set; }

        bool LoadGnssHeadingLinkSensor(IStorageContainer primaryAntennaContainer, IStorageContainer secondaryAntennaContainer, IReferencePointTranslator translator);
        bool LoadGnssSensorWithBaselineAccuracy(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IReferencePointTranslator translator);
        bool LoadGnssSensor(IStorageContainer storageContainer, IReferencePointTranslator translator);
        bool LoadGnssSensor(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals,
                            IReferencePointTranslator translator);
        bool LoadDarpsGnssSensor(IStorageContainer primaryAntennaContainer, IStorageContainer secondaryAntennaContainer, IStorageContainer darpsContainer, IReferencePointTranslator translator);

        bool SaveAntennaType(IDictionary<string, IStorageContainer> externals, string antennaType);
        bool SaveHeadingLinkGnssSensor(IStorageContainer primaryAntennaContainer, IStorageContainer secondaryAntennaContainer, IReferencePointTranslator translator);

        bool CustomResetAccuracies(string serverAddress, ushort serverPort);
        bool CustomSaveAccuracies(string serverAddress, ushort serverPort, double baselineLengthAccuracy, double heigthDiffAccuracy);
        PointF3D CalculateMruArmToGnss(IDictionary<string, IStorageContainer> externals);

    }
}
