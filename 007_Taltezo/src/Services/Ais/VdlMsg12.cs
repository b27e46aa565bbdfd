using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 12 (addressed safety related message): the addressed header followed by up to
    /// 156 six-bit characters of text.
    /// </summary>
    public class VdlMsg12 : VDLAddressedMessage
    {
        private string text = "";

        public VdlMsg12(NmeaSentence s)
            : base(s, 12)
        {
        }

        public override void Reset()
        {
            ResetCommonFields();
            text = "";
        }

        /// <summary>
        /// Any exception while reading bits counts as a failed decode and is not rethrown.
        /// </summary>
        protected override bool ProcessMessage()
        {
            try
            {
                VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();
                if (!ProcessCommonFields(ref bab))
                    return false;
                // Text follows the 72-bit header; '@' is the 6-bit padding character.
                int bits = vdlmsg.Length * 8 - 72;
                text = DecodeString(ref bab, bits / 6).Replace("@", "");
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public string Text
        {
            get { return text; }
        }
    }
}
