/*
 * Read-only SBAS state: the tracking mode, tracked and operational systems as SbasSystem flags,
 * and test mode, plus a satellite lookup per system. Save takes two PRNs and the test-mode flag as
 * arguments.
 */
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface ISbasModel
    {
        SbasMode TrackingMode { get; }
        SbasSystem TrackedSystems { get; }

        SbasSystem OperationalSystems { get; }

        bool TestModeEnabled { get; }

        ICollection<SbasSatellite> GetSystemSatellites(SbasSystem system);

        bool IsSystemOperational(SbasSystem system);

        bool Load(IStorageContainer storageContainer);

        bool Save(IStorageContainer storageContainer, int firstPrn, int secondPrn, bool testModeEnabled);
    }
}
