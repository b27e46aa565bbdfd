/*
 * SBAS state (tracking mode, tracked and operational systems, test mode) is read-only through this
 * interface. New values go in as Save arguments (the mode, firstPrn, secondPrn and the test flag)
 * rather than through setters.
 */
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Controller;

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
        bool Save(IStorageContainer storageContainer, SbasMode trackingMode, int firstPrn, int secondPrn, bool testModeEnabled);
    }
}
