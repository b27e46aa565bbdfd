using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    /// <summary>
    /// Asks for the location of a secondary GNSS antenna from its offset to the primary one (baseline
    /// length, antenna orientation, height difference); the handler sets Location.
    /// </summary>
    public class SecondaryGnssSensorLocationCalculationRequestEventArgs : EventArgs
    {
        public SecondaryGnssSensorLocationCalculationRequestEventArgs(int secondarySensorId, float baseLineLength, float antennaOrientation, float heightDifference)
        {
            SecondarySensorId = secondarySensorId;
            BaseLineLength = baseLineLength;
            AntennaOrientation = antennaOrientation;
            HeightDifference = heightDifference;
            Location = new PointF3D(float.NaN, float.NaN, float.NaN);
        }

        public int SecondarySensorId { get; private set; }
        public float BaseLineLength { get; private set; }
        public float AntennaOrientation { get; private set; }
        public float HeightDifference { get; private set; }
        public PointF3D Location { get; set; }
    }

    /// <summary>
    /// Asks for the offset of a secondary GNSS antenna to the primary one (baseline length, antenna
    /// orientation, height difference) from its location; the handler sets the three offsets.
    /// </summary>
    public class SecondaryGnssSensorOffsetCalculationRequestEventArgs : EventArgs
    {
        public SecondaryGnssSensorOffsetCalculationRequestEventArgs(int secondarySensorId, PointF3D secondarySensorLocation)
        {
            SecondarySensorId = secondarySensorId;
            SecondarySensorLocation = secondarySensorLocation;
            BaseLineLength = AntennaOrientation = HeightDifference = float.NaN;
        }

        public int SecondarySensorId { get; private set; }
        public PointF3D SecondarySensorLocation { get; private set; }
        public float BaseLineLength { get; set; }
        public float AntennaOrientation { get; set; }
        public float HeightDifference { get; set; }
    }
}
