using System;
using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// An abstract class for VHF data link broadcast messages. Inherited by the 
    /// AisMessage classes.
    /// </summary>
    public abstract class VDLBroadcastMessage : AisMessage
    {
        protected byte[] msgdata;
        protected DateTime received = DateTime.MinValue;

        /// <summary>
        /// The receive time is set before Decode runs, so decoding code can already read it.
        /// Incomplete sentences are not decoded.
        /// </summary>
        public VDLBroadcastMessage(NmeaSentence s, int msgno)
        {
            SetCommonFields(s, msgno);
            received = GPSTime.UtcNow;
            if (Complete)
                Decode();
        }
        protected void ResetCommonFields()
        {
            msgdata = null;
        }

        /// <summary>
        /// Returns false when fewer than the five header bytes are present, leaving msgdata
        /// unchanged.
        /// </summary>
        protected bool ProcessCommonFields(ref VdlMessage.bitsandbytes bab)
        {
            // Make sure enough data
            if (vdlmsg.Length < 5) return false;

            // And common elements ...
            GetVDLMsgID(ref bab);
            GetRepeatIndicator(ref bab);
            GetSourceMMSI(ref bab);

            // The payload is everything after the five header bytes. For example, a 21-byte
            // message gives a 16-byte msgdata.
            msgdata = new byte[vdlmsg.Length - 5];
            for (int i = 0; i < msgdata.Length; i++)
                msgdata[i] = vdlmsg[i + 5];
            return true;
        }
        /// <summary>
        /// The date and time when this message was received
        /// </summary>
        public DateTime Received
        {
            get { return received; }
        }
    }
}
