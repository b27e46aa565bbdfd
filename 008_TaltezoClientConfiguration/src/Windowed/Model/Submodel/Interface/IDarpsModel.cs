/*
 * Holds a monitoring-point name map keyed by int, the selected point and two anchor points as
 * ints, plus identifier, number, bridge-wing display and antenna location. Besides Load and Save,
 * narrower methods load monitoring points, anchor points and the bridge-wing display, and save the
 * latter two. Monitoring points have no save counterpart.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Models.DataEntities;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IDarpsModel
    {
        IDictionary<int, string> MonitoringPoints { get; }

        int SelectedMonitoringPoint { get; set; }
        int AnchorPoint1 { get; set; }
        int AnchorPoint2 { get; set; }

        ushort Identifier { get; set; }
        int DarpsNumber { get; set; }

        bool EnableBridgeWingDisplay { get; set; }
        MonitorOrientation AntennaLocation { get; set; }

        bool LoadMonitoringPoints(IStorageContainer storageContainer);
        bool LoadAnchorPoints(IStorageContainer storageContainer);
        bool LoadBridgeWingDisplay(IStorageContainer storageContainer);

        bool Load(IStorageContainer storageContainer);

        bool SaveAnchorPoints(IStorageContainer storageContainer);
        bool SaveBridgeWingDisplay(IStorageContainer storageContainer);

        bool Save(IStorageContainer storageContainer);

        bool CheckForErrors(out string message);
    }
}
