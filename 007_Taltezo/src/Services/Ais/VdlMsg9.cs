using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 9 (standard SAR aircraft position report): altitude, SOG in whole knots,
    /// accuracy and position, then COG, time stamp, flags and communication state (168 bits).
    /// </summary>
    public class VdlMsg9 : AisMessage
    {
        public VdlMsg9(NmeaSentence s)
        {
            SetCommonFields(s, 9);
            if (Complete)
            {
                Decode();
            }
        }

        public override void Reset()
        {
            sog = double.NaN;
            gPos = null;
        }

        protected override bool ProcessMessage()
        {
            try
            {
                if (vdlmsg.Length >= 21)
                {
                    bitsandbytes bab = new bitsandbytes();
                    int itemp = 0;
                    GetVDLMsgID(ref bab);
                    GetRepeatIndicator(ref bab);
                    GetSourceMMSI(ref bab);
                    GetSpare(ref bab, 12);  // altitude
                    // Whole knots here, unlike the tenths of the vessel reports; 1023 is not
                    // available and 1022 means 1022 knots or more.
                    bab = breakbyte(vdlmsg, ref itemp, 0, 10, bab.ucCurrentPos, bab.ucCurrentByte);
                    sog = (itemp == 1023) ? double.NaN : Units.Knots2mps(itemp);
                    GetPositionAccuracy(ref bab);
                    gPos = GetVDLPosition(ref bab);
                    // COG, time stamp, altitude sensor, spare, DTE, spare, assigned mode flag,
                    // RAIM and communication state follow.
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }



        /// <summary>
        /// Speed over ground in m/s, NaN when not available.
        /// </summary>
        public double SOG
        {
            get { return sog; }
        }


        /// <summary>
        /// Null when the position is not available.
        /// </summary>
        public Geog Position
        {
            get { return gPos; }
        }




        double sog = double.NaN;
        Geog gPos;
    }
}
