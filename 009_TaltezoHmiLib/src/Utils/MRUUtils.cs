using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.Utils
{
    /// <summary>
    /// Helpers for MRU mounting: the name of the mounting picture ("MRU?_&lt;connector&gt;_&lt;arrow&gt;",
    /// the '?' standing for the model letter) for the mounting angles of the 16 standard mountings.
    /// </summary>
    public static class MRUUtils
    {
        // Connector and arrow directions with the mounting roll, pitch and yaw in degrees.
        private static readonly object[][] Mountings =
        {
            new object[] { "MRU?_Down_Bow", 0.0, 0.0, 0.0 },
            new object[] { "MRU?_Down_Starboard", 0.0, 0.0, 90.0 },
            new object[] { "MRU?_Down_Aft", 0.0, 0.0, 180.0 },
            new object[] { "MRU?_Down_Port", 0.0, 0.0, -90.0 },
            new object[] { "MRU?_Up_Bow", 180.0, 0.0, 0.0 },
            new object[] { "MRU?_Up_Starboard", 180.0, 0.0, 90.0 },
            new object[] { "MRU?_Up_Aft", 180.0, 0.0, 180.0 },
            new object[] { "MRU?_Up_Port", 180.0, 0.0, -90.0 },
            new object[] { "MRU?_Bow_Starboard", 90.0, 0.0, 90.0 },
            new object[] { "MRU?_Bow_Port", -90.0, 0.0, -90.0 },
            new object[] { "MRU?_Starboard_Aft", 90.0, 0.0, 180.0 },
            new object[] { "MRU?_Starboard_Bow", -90.0, 0.0, 0.0 },
            new object[] { "MRU?_Aft_Port", 90.0, 0.0, -90.0 },
            new object[] { "MRU?_Aft_Starboard", -90.0, 0.0, 90.0 },
            new object[] { "MRU?_Port_Aft", -90.0, 0.0, 180.0 },
            new object[] { "MRU?_Port_Bow", 90.0, 0.0, 0.0 },
        };

        /// <summary>
        /// The picture of the standard mounting nearest to the angles (radians); missing angles count
        /// as zero.
        /// </summary>
        public static string GetMountImageDirection(EulerAngles mountAngle)
        {
            double roll = Degrees(mountAngle != null ? mountAngle.Roll : 0.0);
            double pitch = Degrees(mountAngle != null ? mountAngle.Pitch : 0.0);
            double yaw = Degrees(mountAngle != null ? mountAngle.Yaw : 0.0);
            string best = (string)Mountings[0][0];
            double bestDistance = double.MaxValue;
            foreach (object[] mounting in Mountings)
            {
                double distance = AngleDifference(roll, (double)mounting[1]) + AngleDifference(pitch, (double)mounting[2]) + AngleDifference(yaw, (double)mounting[3]);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = (string)mounting[0];
                }
            }
            return best;
        }

        private static double Degrees(double radians)
        {
            return double.IsNaN(radians) ? 0.0 : Units.RadToDeg(radians);
        }

        private static double AngleDifference(double a, double b)
        {
            double difference = Math.Abs(a - b) % 360.0;
            return difference > 180.0 ? 360.0 - difference : difference;
        }
    }
}
