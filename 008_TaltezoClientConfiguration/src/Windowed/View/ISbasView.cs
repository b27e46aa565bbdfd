/*
 * Contract for an SBAS view. The tracking mode can be read and written, the tracked system can
 * only be read, and the operational system can only be set. Satellites are added by PRN with their
 * tracking state and system.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface ISbasView : IDisposable, ISubView
    {
        SbasMode TrackingMode { get; set; }

        SbasSystem TrackedSystem { get; }
        SbasSystem OperationalSystem { set; }

        IList<int> TrackedSatellites { get; }
        bool TestModeEnabled { get; set; }

        void SetTestModeSupport(bool visible, bool enabled);
        void AddSatellite(int prn, bool tracked, SbasSystem system);
        void Clear();
    }
}
