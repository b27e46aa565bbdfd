/*
 * Decodes AIS VDL payloads: message 14 as broadcast text, and the shared header of addressed
 * messages. Each decoder walks the raw bytes in vdlmsg with a bitsandbytes cursor that every field
 * reader takes by ref and advances, so fields must be read in their on-air order. Processing
 * returns false instead of throwing when the payload is too short or a read fails. Addressed
 * messages also keep the bytes after their header in msgdata.
 */
using System;
using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;
using Taltezo.Services.Calculations;

namespace Taltezo.Services.Ais
{
    public class VdlMsg14 : VDLBroadcastMessage
    {
        private string text;

        public VdlMsg14(NmeaSentence s)
            : base(s, 14)
        {
            // Stamped with the system clock, whereas addressed messages use GPSTime.
            received = DateTime.UtcNow;
            SetCommonFields(s, 14);
        }

        public override void Reset()
        {
            ResetCommonFields();
            text = "";
        }

        protected override bool ProcessMessage()
        {
            try
            {
                VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();

                if (ProcessCommonFields(ref bab))
                {
                    GetSpare(ref bab,2);
                    // Two spare bits follow the header before the text, and '@' fill characters
                    // are stripped from the decoded text.
                    text = GetMessageText(ref bab).Replace("@", "");
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Any failure while reading bits, such as running past the payload, is reported as
                // an undecodable message.
                return false;
            }
            return true;
        }

        public string Text
        {
            get { return text; }
        }

        protected string GetMessageText(ref VdlMessage.bitsandbytes bab)
        {
            // The text is the payload minus the 40 bits before it, counted in whole 6-bit
            // characters; e.g. 10 bytes give 80 - 40 = 40 bits, so 6 characters, and the last 4
            // bits are dropped.
            int bits = vdlmsg.Length * 8 - 40;
            return DecodeString(ref bab, bits / 6);
        }
    }

    public abstract class VDLAddressedMessage : AisMessage
    {
        protected byte[] msgdata = null;
        protected bool repeat = false;
        protected short seqno = 0;
        protected uint destination = 0;
        protected bool retransmit = false;
        protected DateTime received = DateTime.MinValue;  

        protected VDLAddressedMessage(NmeaSentence s, int msgno)
        {
            // Decode runs only when Complete is true, so an incomplete sentence leaves the fields
            // at their defaults.
            received = GPSTime.UtcNow;
            SetCommonFields(s, msgno);

            if (Complete)
            {
                Decode();
            }
        }

        protected void ResetCommonFields()
        {
            msgdata = null;
            repeat = false;
            seqno = 0;
            destination = 0;
            retransmit = false;
        }

        protected bool ProcessCommonFields(ref VdlMessage.bitsandbytes bab)
        {
            // Nine bytes (72 bits) hold the addressed header: the fields read here add 2 + 30 + 1
            // + 1 bits after the message ID, repeat indicator and source MMSI.
            if (vdlmsg.Length < 9) return false;
            GetVDLMsgID(ref bab);
            GetRepeatIndicator(ref bab);
            GetSourceMMSI(ref bab);
            seqno = GetSequenceNumber(ref bab);
            destination = GetDestinationID(ref bab);
            retransmit = GetRetransmitFlag(ref bab);
            GetSpare(ref bab, 1);
            // Everything after the header is copied as raw bytes; a payload of exactly 9 bytes
            // yields an empty array.
            msgdata = new byte[vdlmsg.Length - 9];

            for (int i = 0; i < msgdata.Length; i++)
            {
                msgdata[i] = vdlmsg[9 + i];
            }
            return true;
        }

        protected byte GetSequenceNumber(ref VdlMessage.bitsandbytes bab)
        {
            int tmp = 0;
            bab = VdlMessage.breakbyte(vdlmsg, ref tmp, 0, 2, bab.ucCurrentPos, bab.ucCurrentByte);
            return (byte)(tmp < 4 ? tmp : -1);
        }

        protected uint GetDestinationID(ref VdlMessage.bitsandbytes bab)
        {
            int tmp = 0;
            bab = VdlMessage.breakbyte(vdlmsg, ref tmp, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
            return (uint)tmp;
        }

        protected bool GetRetransmitFlag(ref VdlMessage.bitsandbytes bab)
        {
            int tmp = 0;
            bab = VdlMessage.breakbyte(vdlmsg, ref tmp, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
            if (tmp != 0) return true;
            return false;
        }

        public bool RetransmitFlag
        {
            get { return retransmit; }
        }

        public uint DestinationMMSI
        {
            get { return destination; }
        }

        public short SequenceNumber
        {
            get { return seqno; }
        }

        public DateTime Received
        {
            get { return received; }
        }

    }
}
