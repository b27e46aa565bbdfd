using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 17 (GNSS broadcast binary message): after the broadcast header and 2 spare
    /// bits, msgdata holds the reference position (longitude 18, latitude 17 bits), 5 spare bits
    /// and the DGNSS correction data.
    /// </summary>
    public class VdlMsg17 : VDLBroadcastMessage
    {
        public VdlMsg17(NmeaSentence s)
            : base(s, 17)
        {
        }

        public override void Reset()
        {
            ResetCommonFields();
        }

        protected override bool ProcessMessage()
        {
            try
            {
                VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();
                return ProcessCommonFields(ref bab);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
