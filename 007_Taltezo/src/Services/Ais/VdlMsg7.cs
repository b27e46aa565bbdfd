/*
 * Decodes an AIS acknowledgement message: after the header, it reads between one and four pairs,
 * each a destination MMSI and a sequence number. The public constructor stores the common fields
 * with id 7 and decodes only when the sentence is Complete. ProcessMessage passes a single
 * bitsandbytes cursor by ref through every Get call, so the order of the calls must match the
 * field order. A pair is read only when vdlmsg is long enough to hold it, so a shorter message
 * leaves the later pairs unread.
 */
using Taltezo.Services.Nmea;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Ais {
    /// <summary>
    /// Acknowledge message: up to four destination MMSIs with sequence numbers
    /// </summary>
    public class VdlMsg7 : AisMessage {
        // ITU1371 tags
        private uint destmmsi1;            // 30-bit MMSI
        private byte seqno1;                // 2-bit unsigned
        private uint destmmsi2;            // 30-bit MMSI
        private byte seqno2;                // 2-bit unsigned
        private uint destmmsi3;            // 30-bit MMSI
        private byte seqno3;                // 2-bit unsigned
        private uint destmmsi4;            // 30-bit MMSI
        private byte seqno4;                // 2-bit unsigned
        #region Properties
        #endregion //Properties
        #region Constructors
        /// <summary>
        /// Lets a subclass such as VdlMsg13 run SetCommonFields with its own id and then reuse this
        /// decoding.
        /// </summary>
        protected VdlMsg7() {
        }

        public VdlMsg7(NmeaSentence s) {
            SetCommonFields(s, 7);
            if(Complete) {
                Decode();
            }
        }
        #endregion //Constructors
        #region Public Methods

        /// <summary>
        /// Zeroes every pair; after this, a pair that a short message did not carry reads as MMSI 0
        /// with sequence 0.
        /// </summary>
        public override void Reset() {
            destmmsi1 = 0;
            seqno1 = 0;
            destmmsi2 = 0;
            seqno2 = 0;
            destmmsi3 = 0;
            seqno3 = 0;
            destmmsi4 = 0;
            seqno4 = 0;
        }

        #endregion //Public methods

        #region Private and Protected Methods

        protected override bool ProcessMessage() {
            VdlMessage.bitsandbytes bab;
            bab = new VdlMessage.bitsandbytes();
            // header
            if(vdlmsg.Length < 9) {
                return false;
            }
            // The calls must stay in this order: each one continues from the cursor that the
            // previous call left in bab.
            GetVDLMsgID(ref bab);
            GetRepeatIndicator(ref bab);
            GetSourceMMSI(ref bab);
            GetSpare(ref bab, 2);
            destmmsi1 = GetDestinationMMSI(ref bab);
            seqno1 = GetSequenceNumber(ref bab);
            // Each length threshold is 4 above the last (9, 13, 17, 21), one step for each 32-bit
            // pair of a 30-bit MMSI and a 2-bit sequence number.
            if (vdlmsg.Length >= 13) {
                destmmsi2 = GetDestinationMMSI(ref bab);
                seqno2 = GetSequenceNumber(ref bab);
            }
            if(vdlmsg.Length >= 17) {
                destmmsi3 = GetDestinationMMSI(ref bab);
                seqno3 = GetSequenceNumber(ref bab);
            }
            if(vdlmsg.Length >= 21) {
                destmmsi4 = GetDestinationMMSI(ref bab);
                seqno4 = GetSequenceNumber(ref bab);
            }
            return true;
        }
        #endregion //Private methods
        #region Auxiliary Methods

        public uint DestinationMMSI1 {
            get { return destmmsi1; }
        }

        public byte SequenceNumber1 {
            get { return seqno1; }
        }

        public uint DestinationMMSI2 {
            get { return destmmsi2; }
        }

        public byte SequenceNumber2 {
            get { return seqno2; }
        }
        public uint DestinationMMSI3 {
            get { return destmmsi3; }
        }
        public byte SequenceNumber3 {
            get { return seqno3; }
        }
        public uint DestinationMMSI4 {
            get { return destmmsi4; }
        }
        public byte SequenceNumber4 {
            get { return seqno4; }
        }

        protected uint GetDestinationMMSI(ref VdlMessage.bitsandbytes bab) {
            int temp = 0;
            // The cursor returned by breakbyte replaces the caller's bab, so the next read starts
            // after these 30 bits.
            bab = VdlMessage.breakbyte(vdlmsg, ref temp, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
            return (uint)temp;
        }

        protected byte GetSequenceNumber(ref VdlMessage.bitsandbytes bab) {
            int temp = 0;
            bab = VdlMessage.breakbyte(vdlmsg, ref temp, 0, 2, bab.ucCurrentPos, bab.ucCurrentByte);
            // A 2-bit field holds 0 to 3, so the modulo leaves it as it is, for example 3 % 255 =
            // 3.
            return (byte)(temp%255);
        }

        #endregion //Auxiliary Methods

    }
}
