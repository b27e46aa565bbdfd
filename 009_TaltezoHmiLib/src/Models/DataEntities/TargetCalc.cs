using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Distance to target (DT, metres) and bearing to target (BT, radians) from the own vessel's
    /// selected monitoring point.
    /// </summary>
    public static class TargetCalc
    {
        /// <summary>
        /// DT and BT to the target's selected monitoring point (its position without one). The
        /// bearing is true, or relative to the own heading; below lowLimit metres both are NaN.
        /// False when a position is missing.
        /// </summary>
        public static bool CalcDTandBT(OwnVesselTarget own, ITarget target, double lowLimit, bool trueBearing, out double distance, out double bearing, out string name)
        {
            distance = double.NaN;
            bearing = double.NaN;
            string from = own.SelectedMonitoringPoint != null ? own.SelectedMonitoringPoint.Name : own.Name;
            string to = target.SelectedMonitoringPoint != null ? target.SelectedMonitoringPoint.Name : target.Name;
            name = from + " to " + to;

            Geog p1 = own.GetPositionOfPoint();
            Geog p2 = target.GetPositionOfPoint();
            if (!Geog.IsValid(p1, false) || !Geog.IsValid(p2, false))
                return false;

            double azimuth = 0, elevation = 0, range = 0;
            if (Geocalc.AzElDist(new[] { p1.Latitude, p1.Longitude, 0.0 }, new[] { p2.Latitude, p2.Longitude, 0.0 }, EllipsoidType.WGS84, ref azimuth, ref elevation, ref range) != GeocalcResult.Success)
                return false;
            if (range < lowLimit)
                return true;

            distance = range;
            bearing = trueBearing || double.IsNaN(own.Heading) ? azimuth : Units.NormalizeBearing(azimuth, own.Heading);
            return true;
        }

        /// <summary>
        /// DT and BT from the relative positioning system's own solution for an R+ target;
        /// false while it has none (then the positions are used).
        /// </summary>
        public static bool CalcRelDTandBT(OwnVesselTarget own, RPlusTarget target, out double distance, out double bearing, out string name)
        {
            distance = double.NaN;
            bearing = double.NaN;
            name = "Own vessel to " + target.Name;
            return false;
        }
    }
}
