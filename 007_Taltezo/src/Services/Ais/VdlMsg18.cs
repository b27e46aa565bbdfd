using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 18 (standard class B position report): regional bits, the motion block, class
    /// B flags, RAIM and communication state (168 bits).
    /// </summary>
    public class VdlMsg18 : VdlPositionReport
    {
        public VdlMsg18(NmeaSentence s)
        {
            SetCommonFields(s, 18);
            if (Complete)
            {
                Decode();
            }
        }

        public override void Reset()
        {
            ResetMotion();
        }

        protected override bool ProcessMessage()
        {
            try
            {
                if (vdlmsg.Length >= 21)
                {
                    bitsandbytes bab = new bitsandbytes();
                    GetVDLMsgID(ref bab);
                    GetRepeatIndicator(ref bab);
                    GetSourceMMSI(ref bab);
                    GetSpare(ref bab, 8);   // regional reserved
                    GetMotion(ref bab);
                    // Class B flags, RAIM and communication state follow.
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }
    }
}
