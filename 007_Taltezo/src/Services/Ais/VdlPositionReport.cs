using System;
using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// The motion block shared by the class A (1, 2, 3) and class B (18, 19) position reports:
    /// SOG 10, accuracy 1, longitude 28, latitude 27, COG 12, true heading 9 and time stamp 6 bits.
    /// </summary>
    public abstract class VdlPositionReport : AisMessage
    {
        /// <summary>
        /// Reads the motion block at the cursor, in wire order.
        /// </summary>
        protected void GetMotion(ref bitsandbytes bab)
        {
            sog = GetSOG(ref bab);
            accuracy = GetPositionAccuracy(ref bab);
            gPos = GetVDLPosition(ref bab);
            cog = GetCOG(ref bab);
            hdg = GetTrueHdg(ref bab);
            utcsecond = GetTimeStamp(ref bab);
        }

        protected void ResetMotion()
        {
            sog = double.NaN;
            accuracy = AisPositionAccuracy.Low;
            gPos = null;
            cog = 2 * Math.PI;
            hdg = INVALID_HEADING_DEG;
            utcsecond = 60;
        }

        /// <summary>
        /// Speed over ground in m/s, NaN when not available.
        /// </summary>
        public double SOG
        {
            get { return sog; }
        }

        public override AisPositionAccuracy Accuracy
        {
            get { return accuracy; }
        }

        /// <summary>
        /// Null when the position is not available.
        /// </summary>
        public Geog Position
        {
            get { return gPos; }
        }

        /// <summary>
        /// Course over ground in radians; 2*pi when not available.
        /// </summary>
        public double COG
        {
            get { return cog; }
        }

        /// <summary>
        /// True heading in degrees; 511 when not available.
        /// </summary>
        public ushort HDG
        {
            get { return hdg; }
        }

        /// <summary>
        /// Second of the UTC minute the report was made; 60 and above when not available.
        /// </summary>
        public byte UTCSecond
        {
            get { return utcsecond; }
        }

        double sog = double.NaN;
        AisPositionAccuracy accuracy = AisPositionAccuracy.Low;
        Geog gPos;
        double cog = 2 * Math.PI;
        ushort hdg = INVALID_HEADING_DEG;
        byte utcsecond = 60;
    }
}
