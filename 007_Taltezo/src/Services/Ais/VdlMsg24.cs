/*
 * Decodes an AIS message 24 static data report, which arrives in two parts, from an NMEA sentence.
 * A complete sentence is decoded at construction. ProcessMessage threads one bitsandbytes cursor
 * through the header reads and the part number, and the part number selects the fields that
 * follow: part 0 gives the name, and part 1 gives the cargo/ship value, vendor id, call sign and
 * antenna reference position. Fields of the other part keep what they held before. Decoded strings
 * lose their '@' padding and surrounding spaces.
 */
using System;

using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// AIS 24 Static data Report - Msg 24
    /// </summary>
    public class VdlMsg24 : AisMessage
    {
        #region Private Members
        byte partno;
        string name = "";
        byte cargoship = 0;
        string vendor = "";
        string callsign = "";
        AisAntennaReferencePosition refpos;
        #endregion
        #region Constructors
        /// <summary>
        /// Passes 24 as the expected message id. An incomplete sentence is not decoded, and
        /// ReferencePoint stays null until Reset or a part 1 decode assigns it.
        /// </summary>
        public VdlMsg24(NmeaSentence sentence):base()
        {
            SetCommonFields(sentence, 24);
            if (this.Complete)
            {
                Decode();
            }
        }
        #endregion
        #region Override methods
        public override void Reset()
        {
            partno = 0;
            name = "";
            cargoship = 0;
            vendor = "";
            callsign = "";
            refpos = new AisAntennaReferencePosition();
        }
        #endregion
        #region Protected methods
        protected override bool ProcessMessage()
        {
            // Shorter messages are rejected before any field is read; part 1 needs at least 21,
            // which is checked once the part number is known.
            if (vdlmsg.Length < 20) return false;
            // The cursor is passed by ref through every Get call, so the order of these reads must
            // match the field order of the message.
            VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();
            this.GetVDLMsgID(ref bab);
            this.GetRepeatIndicator(ref bab);
            this.GetSourceMMSI(ref bab);
            this.partno = this.GetPartNumber(ref bab);
            // Part numbers other than 0 and 1 fall through, leaving every field unchanged while
            // still returning true.
            if (partno == 0)
            {
                this.name = this.TrimString(this.DecodeString(ref bab, 20));
            }
            else if (partno == 1)
            {
                if (vdlmsg.Length < 21)
                    return false;

                this.cargoship = this.GetCargoAndShip(ref bab);
                this.vendor = this.TrimString(this.DecodeString(ref bab, 7));
                this.callsign = this.TrimString(this.DecodeString(ref bab, 7));
                this.refpos = this.GetReferencePosition(ref bab);
            }
            return true;
        }
        private string TrimString(string instr)
        {
            if (instr == null)
                return "";
            // Example: "AB@@@" becomes "AB   " and then "AB"; a field of padding alone yields an
            // empty string.
            instr = instr.Replace('@', ' ');
            return instr.Trim();

        }
        private byte GetPartNumber(ref VdlMessage.bitsandbytes bab)
        {
            int u = 0;
            bab = VdlMessage.breakbyte(vdlmsg, ref u, 0, 2, bab.ucCurrentPos, bab.ucCurrentByte);
            // The modulo leaves 0 to 254 unchanged and maps 255 to 0, so part number 1 stays 1;
            // GetCargoAndShip applies the same step to its value.
            return (byte)(u % 255);
        }

        protected byte GetCargoAndShip(ref VdlMessage.bitsandbytes bab)
        {
            int u = 0;
            bab = VdlMessage.breakbyte(vdlmsg, ref u, 0, 8, bab.ucCurrentPos, bab.ucCurrentByte);
            return (byte)(u % 255);
        }

        #endregion
        #region Public properties
        public byte MessagePartNumber
        {
            get
            {
                return partno;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
        }
        public int CargoAndShip
        {
            get
            {
                return this.cargoship;
            }
        }
        public string VendorId
        {
            get
            {
                return vendor;
            }
        }
        public string CallSign
        {
            get
            {
                return this.callsign;
            }
        }

        public AisAntennaReferencePosition ReferencePoint
        {
            get
            {
                return this.refpos;
            }
        }
        #endregion
    }
}
