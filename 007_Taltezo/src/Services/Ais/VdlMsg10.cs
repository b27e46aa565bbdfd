using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 10 (UTC and date inquiry): the addressed header only, spare 2, destination
    /// MMSI 30, spare 2 (72 bits). The spares sit where the addressed header keeps its sequence
    /// number and retransmit flag, so those read as 0.
    /// </summary>
    public class VdlMsg10 : VDLAddressedMessage
    {
        public VdlMsg10(NmeaSentence s)
            : base(s, 10)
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
