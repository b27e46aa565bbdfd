/*
 * Decodes the bit fields of AIS VDL messages. NMEA sentences are collected by Append until the
 * message is complete; then Decode hands the accumulated payload to NMEA_Decode and calls the
 * subclass's ProcessMessage, which reads the fields through the protected Get readers. Every
 * reader takes a bitsandbytes cursor by ref and keeps the cursor that breakbyte returns. Readers
 * must therefore be called in the exact order the fields appear, and each one moves the cursor
 * past exactly its own width. The nested BinaryMessage classes parse binary application payloads
 * from a byte array the same way, past its first two bytes, and ToBinary6bitString packs a
 * BitBuffer into six-bit ASCII characters.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;
using System.Text;

namespace Taltezo.Services.Ais
{
    public abstract class AisMessage : VdlMessage
    {		
        /// <summary>
        /// GetTrueHdg returns this for any raw heading outside 0–359; a 9-bit field can carry up to
        /// 511, so a raw 400 also comes back as 511.
        /// </summary>
        public const int INVALID_HEADING_DEG = 511;		

        /// <summary>
        /// Resets the object to its initial values so it can be used again.
        /// This method should be overriden by all sub classes and any specific data 
        /// should be cleared as well as the common data.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Each message type implements this to read its fields from the decoded payload in wire
        /// order; Decode calls it only once the message is complete, and its result becomes the
        /// result of Decode and of Append.
        /// </summary>
        protected abstract bool ProcessMessage();

        /// <summary>
        /// Holds the four fields GetITDMA reads, 19 bits in all; ucNumSlots is stored as the raw
        /// 3-bit value plus one.
        /// </summary>
        protected struct comstITDMA
        {
            public System.Byte ucSState;
            public System.UInt16 uhSlotInc;
            public System.Byte ucNumSlots;
            public bool bKeepFlag;
        }

        /// <summary>
        /// Holds the three fields GetSOTDMA reads: a 2-bit sync state, a 3-bit slot timeout and a
        /// 14-bit sub message, 19 bits in all.
        /// </summary>
        protected struct comstSOTDMA
        {
            public System.UInt16 uhSState;
            public System.UInt16 uhSTimeOut;
            public System.UInt16 uhSubMessage;
        }

        /// <summary>
        /// Always decodes the communication state as SOTDMA, whatever the message type, by
        /// delegating to GetSOTDMA.
        /// </summary>
        protected comstSOTDMA GetCommState(ref bitsandbytes bab)
        {
            return GetSOTDMA(ref bab);
        }

        /// <summary>
        /// Base messages report Undefined; types that read the accuracy bit, such as VdlMsg4,
        /// override this to return the decoded value.
        /// </summary>
        public virtual AisPositionAccuracy Accuracy
        {
            get { return AisPositionAccuracy.Undefined; }
        }

        // method to convert the lat or lon value into a real lat or lon value
        public static double VDLPosToRad(int lVDLPos, PositionElement id)
        {
            // An id whose integer value is 0 is taken as latitude (limit 90°) and Longitude gets
            // 180°; any other element gets a 0° limit, so every nonzero input for it is out of
            // range. The input is in 1/10000 minutes, hence the division by 600000 (60 × 10000):
            // 3000000 gives 5°, while 54600000 gives 91°, which exceeds the latitude limit, so 7
            // is returned instead of radians and callers test for that 7.
            int intid = (int)id;
            // convert the given value (1/10000 minutes) to degrees
            double dMinutes = ((double)lVDLPos) / 600000;
            // set the maximum allowed value for said element
            double dMaxC;
            if (intid == 0) //latitude
                dMaxC = 90;
            else if (id == PositionElement.Longitude) //longitude
                dMaxC = 180;
            else
                dMaxC = 0;

            // do check if what was sent into the function was not an allowed value
            // and return 7 if thats the case
            if (Math.Abs(dMinutes) > dMaxC) return 7;
            // convert the degree value into a radian value and return it
            return Taltezo.Services.Conversion.Units.DegToRad(dMinutes);
        }

        /// <summary>
        /// Accepts a sentence only when field 3 matches this message's SequenceID and field 2 is
        /// exactly MsgNo + 1; its payload in field 5 is appended to data and msgNo is incremented.
        /// A non-numeric field 2 makes int.Parse throw. Returns false for a sentence that does not
        /// continue this message, true while parts are still missing, and Decode's result once this
        /// part completes it.
        /// </summary>
        public bool Append(NmeaSentence s)
        {
            if (s[3].Equals(SequenceID.ToString()) &&
                s[2].Length > 0 && int.Parse(s[2]) == MsgNo + 1)
            {
                data += s[5];
                msgNo++;
                // Complete is checked after appending, so the part that completes the message is
                // the one that triggers decoding of the whole payload.
                return Complete ? Decode() : true;
            }
            return false;
        }

        /// <summary>
        /// Returns false until every part has arrived. Then it passes the entire accumulated data
        /// string, from position 0 over its full length, to NMEA_Decode, and lets the subclass read
        /// the fields with ProcessMessage.
        /// </summary>
        protected bool Decode()
        {            
            if (this.Complete)
            {
                tMsgBookKeeping tbk = new tMsgBookKeeping();

                // initially set to zero
                tbk.iPosStart = 0;
                tbk.iLength = this.data.Length;

                this.NMEA_Decode(this.data, tbk);
                return ProcessMessage();                
            }
            return false;
        }

        /// <summary>
        /// Reads the 6-bit message ID; VdlMsg4 calls it first on a fresh cursor, before any other
        /// field.
        /// </summary>
        protected int GetVDLMsgID(ref bitsandbytes bab)
        {
            int iTemp = 0;
            // break the next 6 bits for the MsgId
            bab = breakbyte(vdlmsg, ref iTemp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
            return iTemp;
        }

        /// <summary>
        /// A single bit: any nonzero value yields High and zero yields Low, so this never returns
        /// Undefined.
        /// </summary>
        protected AisPositionAccuracy GetPositionAccuracy(ref bitsandbytes bab)
        {
            AisPositionAccuracy pos;
            int plushc = 0;
            // break the next bit for the accuracy postion status
            bab = breakbyte(vdlmsg, ref plushc, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
            if (plushc != 0)
                pos = AisPositionAccuracy.High;
            else
                pos = AisPositionAccuracy.Low;
            return pos;
        }

        /// <summary>
        /// Reads 28 bits of longitude and then 27 bits of latitude, both signed and in 1/10000
        /// minutes, and converts them to radians. Longitude starts at 181° and latitude at 91°, and
        /// each is replaced only when VDLPosToRad does not return its 7 sentinel. If Geog.IsValid
        /// rejects the result, null is returned, so callers such as VTSWaypoints can end up storing
        /// null entries. The method is static so the binary message classes can apply it to their
        /// own byte arrays.
        /// </summary>
        protected static Geog GetVDLPosition(ref bitsandbytes bab, byte[] data)
        {
            Geog gPos = new Geog();
            int templ;
            templ = 0;

            gPos.Latitude = Units.DegToRad(91.0d);
            gPos.Longitude = Units.DegToRad(181.0d);
            gPos.Altitude = 0;
            // break the next 28 bits for the Longitude
            bab = breakbyte(data, ref templ, 0, 28, bab.ucCurrentPos, bab.ucCurrentByte);

            // The 28-bit field is two's complement: OR-ing with -268435456 sets bits 28–31 so the
            // value becomes a negative int, e.g. raw 268435455 (all 28 bits set) becomes -1 and
            // raw 134217728 becomes -134217728.
            if (templ >= 134217727)
            {
                UInt32 ui32Temp = (UInt32)(templ | (int)-268435456);
                // Round-tripping through bytes reinterprets the uint's bit pattern as an int
                // without an overflow check.
                templ = BitConverter.ToInt32(BitConverter.GetBytes(ui32Temp), 0);
            }
            double dTemp = VDLPosToRad(templ, PositionElement.Longitude);
            // 7 is the out-of-range sentinel from VDLPosToRad; a longitude that passes the 180°
            // check is at most π radians, so it cannot clash with 7.
            if (dTemp != 7)
                gPos.Longitude = dTemp;

            templ = 0;
            // break the next 27 bits for the latitude
            bab = breakbyte(data, ref templ, 0, 27, bab.ucCurrentPos, bab.ucCurrentByte);
            // Same sign extension for the 27-bit latitude: OR-ing with -134217728 sets bits 27–31,
            // so raw 134217727 becomes -1.
            if (templ > 67108863)
            {
                UInt32 ui32Temp = (UInt32)(templ | (int)-134217728);
                templ = BitConverter.ToInt32(BitConverter.GetBytes(ui32Temp), 0);
            }
            dTemp = VDLPosToRad(templ, PositionElement.Latitude);
            if (dTemp != 7)
                gPos.Latitude = dTemp;

            // A null return means the message carried no position that Geog.IsValid accepts;
            // callers must handle it.
            if (Geog.IsValid(gPos))
                return gPos;
            else
                return null;
        }

        /// <summary>
        /// Reads the position from this message's own decoded payload.
        /// </summary>
        protected Geog GetVDLPosition(ref bitsandbytes bab)
        {            
            return GetVDLPosition(ref bab, this.vdlmsg);
        }

        /// <summary>
        /// Reads nofBits and discards them, so the cursor skips spare or reserved fields.
        /// </summary>
        protected void GetSpare(ref bitsandbytes bab, int nofBits)
        {
            int iTemp;
            iTemp = 0;            
            // break the next bits
            bab = breakbyte(vdlmsg, ref iTemp, 0, (byte)nofBits, bab.ucCurrentPos, bab.ucCurrentByte);
        }

        /// <summary>
        /// The 4-bit value (0–15) is cast straight to the enum, so numbers without a named member
        /// come through as unnamed enum values.
        /// </summary>
        protected AisNavigationalStatus GetNavigationalStatus(ref bitsandbytes bab)
        {
            int iTemp;
            iTemp = 0;
            // break the next nibble for the navigational status
            bab = breakbyte(vdlmsg, ref iTemp, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);
            return (AisNavigationalStatus)iTemp;
        }

        /// <summary>
        /// Gets the Rate of Turn from the data.
        /// </summary>
        /// <param name="bab"></param>
        /// <returns>Value in UIC: +/-1/sqrt(degrees per 30s), 0 meanse not being turned, [-126;127]</returns>
        protected sbyte GetROT(ref bitsandbytes bab)
        {
            int itemp;
            itemp = 0;
            // break the next byte for the compound ROT
            bab = breakbyte(vdlmsg, ref itemp, 0, 8, bab.ucCurrentPos, bab.ucCurrentByte);
            // Casting the 8-bit raw value to sbyte reads it as two's complement: 0–127 stay
            // positive, 255 becomes -1 and 128 becomes -128.
            return (sbyte)itemp;
        }

        /// <summary>
        /// The raw 10-bit speed is in tenths of a knot and is converted with Knots2mps, e.g. raw
        /// 125 means 12.5 knots. Raw 1023 yields NaN, and raw 1022 is fixed at 102.2 knots.
        /// </summary>
        protected double GetSOG(ref bitsandbytes bab)
        {
            double tempd;
            int itemp;
            itemp = 0;
            // break the next 10 bits for the speed over ground
            bab = breakbyte(vdlmsg, ref itemp, 0, 10, bab.ucCurrentPos, bab.ucCurrentByte);
            if (itemp == 1022)
                tempd = Taltezo.Services.Conversion.Units.Knots2mps(102.2);
            else if (itemp == 1023)
                tempd = Double.NaN;
            else
                tempd = Taltezo.Services.Conversion.Units.Knots2mps(((double)itemp) / 10);
            return tempd;
        }

        /// <summary>
        /// The raw 12-bit course is in tenths of a degree and is returned in radians, e.g. raw 900
        /// gives 90°, which is π/2. Every raw value from 3600 to 4095 is returned as 2π.
        /// </summary>
        protected double GetCOG(ref bitsandbytes bab)
        {
            double tempd;
            int itemp;
            itemp = 0;
            // break the next 12 bits for the course over gorund
            bab = breakbyte(vdlmsg, ref itemp, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);
            if (itemp >= 3600)
                tempd = 2 * Math.PI;
            else
                tempd = Taltezo.Services.Conversion.Units.DegToRad(((double)itemp) / 10);
            return tempd;
        }

        /// <summary>
        /// Keeps raw headings 0–359 in whole degrees and maps any other 9-bit value (360–511) to
        /// INVALID_HEADING_DEG.
        /// </summary>
        protected ushort GetTrueHdg(ref bitsandbytes bab)
        {
            int itemp;
            ushort ui16Ret;
            itemp = 0;
            // break the next 9 bits for the true heading
            bab = breakbyte(vdlmsg, ref itemp, 0, 9, bab.ucCurrentPos, bab.ucCurrentByte);
            if (itemp < 0 || itemp > 359)
                ui16Ret = INVALID_HEADING_DEG;
            else
                ui16Ret = (ushort)itemp;
            return ui16Ret;
        }

        /// <summary>
        /// Returns the raw 6-bit value (0–63) without any range check.
        /// </summary>
        protected byte GetTimeStamp(ref bitsandbytes bab)
        {
            int itemp;
            itemp = 0;
            // break the next 6 bits for the time-stamp
            bab = breakbyte(vdlmsg, ref itemp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
            return (byte)itemp;
        }

        protected byte GetReservedRegional(ref bitsandbytes bab)
        {
            int itemp;
            itemp = 0;
            // break the next 4 bits from the reserved region for regional apps
            bab = breakbyte(vdlmsg, ref itemp, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);
            return (Byte)itemp;
        }

        /// <summary>
        /// Only a zero bit gives false.
        /// </summary>
        protected bool GetRAIM(ref bitsandbytes bab)
        {
            int iTemp;
            iTemp = 0;
            // break the next bit for the RAIM 
            bab = breakbyte(vdlmsg, ref iTemp, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
            if (iTemp == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Gets the communication state.
        /// </summary>
        /// <param name="bab"></param>
        /// <returns>The SOTDMA communication state.</returns>
        protected comstSOTDMA GetSOTDMA(ref bitsandbytes bab)
        {
            // The three reads move the cursor 19 bits in total; the values are stored raw without
            // interpretation.
            comstSOTDMA temp;
            int itemp = 0;            

            // break the next 2 bits for the sync state
            bab = breakbyte(vdlmsg, ref itemp, 0, 2, bab.ucCurrentPos, bab.ucCurrentByte);
            temp.uhSState = (UInt16)itemp;

            itemp = 0;
            // break the next 3 bits for the slot timeout
            bab = breakbyte(vdlmsg, ref itemp, 0, 3, bab.ucCurrentPos, bab.ucCurrentByte);
            temp.uhSTimeOut = (UInt16)itemp;

            itemp = 0;
            // break the next 14 bits for the sub message
            bab = breakbyte(vdlmsg, ref itemp, 0, 14, bab.ucCurrentPos, bab.ucCurrentByte);
            temp.uhSubMessage = (UInt16)itemp;

            return temp;
        }

        /// <summary>
        /// Reads an ITDMA state of 2 + 13 + 3 + 1 = 19 bits.
        /// </summary>
        protected comstITDMA GetITDMA(ref bitsandbytes bab)
        {
            comstITDMA temp;
            int itemp;
            itemp = 0;

            // break the next 2 bits for the sync state
            bab = breakbyte(vdlmsg, ref itemp, 0, 2, bab.ucCurrentPos, bab.ucCurrentByte);
            temp.ucSState = (Byte)itemp;

            itemp = 0;
            // break the next 13 bits for the slot increment
            bab = breakbyte(vdlmsg, ref itemp, 0, 13, bab.ucCurrentPos, bab.ucCurrentByte);
            temp.uhSlotInc = (UInt16)itemp;

            itemp = 0;
            // break the next 3 bits for the number of slots
            bab = breakbyte(vdlmsg, ref itemp, 0, 3, bab.ucCurrentPos, bab.ucCurrentByte);
            // The 3-bit field holds one less than the slot count, so raw 0–7 gives 1–8 slots.
            temp.ucNumSlots = ((byte)(itemp + 1));

            itemp = 0;
            // break the next bit for the keep flag
            bab = breakbyte(vdlmsg, ref itemp, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
            temp.bKeepFlag = (itemp == 0) ? false : true;

            return temp;
        }

        /// <summary>
        /// Reads year (14 bits), month (4), day (5), hour (5), minute (6) and second (6), 40 bits
        /// in all, and validates each field. Every field is read even after one fails, so the
        /// cursor always ends 40 bits further on and later readers stay aligned. Because of the
        /// &amp;&amp;, DaysInMonth runs only when all fields were valid, so it never sees year 0 or
        /// month 0.
        /// </summary>
        protected DateTime GetUTCTime(ref bitsandbytes bab)
        {
            DateTime tr = default(DateTime);

            int itemp;
            itemp = 0;
            bool bDTValid = true;
            int iYear = 0;
            int iMonth = 0;
            int iDay = 0;
            // These starting values are placeholders only; they reach the DateTime only after each
            // matching field was valid and overwrote them.
            int iHour = 14;
            int iMinute = 60;
            int iSecond = 60;

            // year is 14 bits
            itemp = 0;
            bab = breakbyte(vdlmsg, ref itemp, 0, 14, bab.ucCurrentPos, bab.ucCurrentByte);
            // Year 0 and values above 9999 are invalid (a 14-bit field reaches 16383), which also
            // keeps DateTime's constructor within its range.
            if (itemp > 0 && itemp <= 9999)
                iYear = itemp;
            else bDTValid = false;

            // month is 4 bits
            itemp = 0;
            bab = breakbyte(vdlmsg, ref itemp, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);
            if (itemp > 0 && itemp <= 12)
                iMonth = itemp;
            else bDTValid = false;

            // day is 5 bits
            itemp = 0;
            bab = breakbyte(vdlmsg, ref itemp, 0, 5, bab.ucCurrentPos, bab.ucCurrentByte);
            if (itemp > 0 && itemp <= 31)
                iDay = itemp;
            else bDTValid = false;

            // hour is 5 bits
            itemp = 0;
            bab = breakbyte(vdlmsg, ref itemp, 0, 5, bab.ucCurrentPos, bab.ucCurrentByte);
            // Hours 24 to 31 fit in 5 bits but are rejected here.
            if (itemp >= 0 && itemp < 24)
                iHour = itemp;
            else bDTValid = false;

            // minute is 6 bits
            itemp = 0;
            bab = breakbyte(vdlmsg, ref itemp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
            if (itemp >= 0 && itemp <= 59)
                iMinute = itemp;
            else bDTValid = false;

            // second is 6 bits
            itemp = 0;
            bab = breakbyte(vdlmsg, ref itemp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
            if (itemp >= 0 && itemp <= 59)
                iSecond = itemp;
            else bDTValid = false;

            // Any invalid field yields default(DateTime). Day is also checked against the length
            // of its month, so an impossible date such as 31 February yields default(DateTime) too.
            if (bDTValid && iDay <= DateTime.DaysInMonth(iYear, iMonth))
                tr = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond, 0);

            return tr;
        }

        /// <summary>
        /// The 4-bit value is cast straight to the enum, as in GetNavigationalStatus.
        /// </summary>
        protected AisPosFixDevice GetPosFixDevice(ref bitsandbytes bab)
        {
            int iTemp;
            iTemp = 0;
            // break the next 4 bits for the positioning system
            bab = breakbyte(vdlmsg, ref iTemp, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);
            return (AisPosFixDevice)iTemp;
        }

        protected string DecodeString(ref bitsandbytes bab, int length)
        {
            return DecodeString(ref bab, vdlmsg, length);
        }

        /// <summary>
        /// Reads length six-bit characters (6 × length bits) and maps them to ASCII. Values 0–31
        /// gain bit 6, so 1 becomes 'A' and 0 becomes '@'. Values 32–63 already have bit 5 set and
        /// stay as they are, so 32 is a space and 48 is '0'. A length of zero or less returns an
        /// empty string without moving the cursor.
        /// </summary>
        protected static string DecodeString(ref bitsandbytes bab, byte[] data, int length)
        {
            if (length <= 0)
                return "";
            byte[] chars = new byte[length];
            for (int i = 0; i < length; i++)
            {
                int itemp = 0;
                // break the next 6 bits for one character
                bab = breakbyte(data, ref itemp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
                chars[i] = (byte)(itemp < 32 ? itemp | 64 : itemp | 32);
            }
            return Encoding.ASCII.GetString(chars, 0, length);
        }

        /// <summary>
        /// BitConverter.GetBytes gives the int in machine byte order; element 0 is the low byte on
        /// little-endian platforms, which holds the whole 8-bit value.
        /// </summary>
        protected byte GetShipAndCargo(ref bitsandbytes bab)
        {
            int itemp;
            itemp = 0;
            // break the next byte for the type of ship and cargo
            bab = breakbyte(vdlmsg, ref itemp, 0, 8, bab.ucCurrentPos, bab.ucCurrentByte);
            return BitConverter.GetBytes(itemp)[0];
        }

        /// <summary>
        /// Reads bow 9 bits, stern 9, port 6 and starboard 6, 30 bits in total, and passes them to
        /// Set in that order.
        /// </summary>
        protected AisAntennaReferencePosition GetReferencePosition(ref bitsandbytes bab)
        {
            AisAntennaReferencePosition refPos = default(AisAntennaReferencePosition);
            int itemp;
            itemp = 0;
            // break the next 9 bits for the distance to bow
            bab = breakbyte(vdlmsg, ref itemp, 0, 9, bab.ucCurrentPos, bab.ucCurrentByte);
            short toBow = (short)itemp;
            // break the next 9 bits for the distance to stern
            bab = breakbyte(vdlmsg, ref itemp, 0, 9, bab.ucCurrentPos, bab.ucCurrentByte);
            short toStern = (short)itemp;
            // break the next 6 bits for the distance to port
            bab = breakbyte(vdlmsg, ref itemp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
            short toPort = (short)itemp;
            // break the next 6 bits for the distance to starboard
            bab = breakbyte(vdlmsg, ref itemp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
            short toStarboard = (short)itemp;
            refPos.Set(toBow, toStern, toPort, toStarboard);
            return refPos;
        }

        /// <summary>
        /// Only a bit of exactly 1 gives true.
        /// </summary>
        protected bool GetDTE(ref bitsandbytes bab)
        {
            int iTemp;
            iTemp = 0;
            // break the next bit for the DTE flag
            bab = breakbyte(vdlmsg, ref iTemp, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
            if (iTemp != 1)
                return false;
            return true;
        }

        /// <summary>
        /// Base for the decoded binary application payloads; each subclass reports the function
        /// identifier it decodes.
        /// </summary>
        public abstract class BinaryMessage
        {
            public abstract Int32 FunctionIdentifier { get; }
        }

        /// <summary>
        /// Binary Message Applications
        /// </summary>
        public class TextTelegram : BinaryMessage
        {
            public override Int32 FunctionIdentifier { get { return 0; } }

            /// <summary>
            /// Starts the cursor at byte 2, skipping the first two bytes of data, then reads a
            /// 1-bit acknowledge flag and an 11-bit sequence number.
            /// </summary>
            public TextTelegram(Byte[] data)
            {
                int temp = 0;
                text = "";
                bitsandbytes bab = new bitsandbytes();
                bab.ucCurrentByte = 2;

                temp = 0;
                bab = breakbyte(data, ref temp, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
                this.ack_required = (temp==1)?true:false;

                temp = 0;
                bab = breakbyte(data, ref temp, 0, 11, bab.ucCurrentPos, bab.ucCurrentByte);
                this.seqno = (short)temp;

                // 28 is the 16 skipped bits plus the 12 just read; the rest is text, truncated to
                // whole six-bit characters, so 20 bytes give 160 - 28 = 132 bits and 22
                // characters.
                int bits = data.Length*8 - 28;        // Total - header
                text = DecodeString(ref bab, data, bits/6);
                // '@' is what six-bit code 0 decodes to, so it becomes a space and padding at
                // either end is trimmed.
                if( text != null )
                    text = text.Replace("@", " ").Trim();
            }

            public bool AckRequired { get { return ack_required; } }
            public Int16 SequenceNumber { get { return seqno; } }
            public string Text { get { return text; } }

            private string text;
            private bool ack_required;
            private Int16 seqno;
        }

        public class AckMessage : BinaryMessage
        {
            /// <summary>
            /// Reads a 10-bit DAC code and an 11-bit sequence number, starting at byte 2.
            /// </summary>
            public AckMessage(Byte[] data)
            {
                int temp = 0;
                bitsandbytes bab = new bitsandbytes();
                bab.ucCurrentByte = 2;

                temp = 0;
                bab = breakbyte(data, ref temp, 0, 10, bab.ucCurrentPos, bab.ucCurrentByte);
                this.dac_code = (UInt32) temp;

                temp = 0;
                bab = breakbyte(data, ref temp, 0, 11, bab.ucCurrentPos, bab.ucCurrentByte);
                this.seqno = (short)temp;
            }

            public override Int32 FunctionIdentifier { get { return 1; } }
            public UInt32 IAI_DAC_Code { get { return dac_code; } }
            public Int16 SequenceNumber { get { return seqno; } }

            UInt32 dac_code;
            Int16 seqno;

        }

        public class InterrogationMessage : BinaryMessage
        {
            /// <summary>
            /// Reads a 10-bit DAC code and a 6-bit function identifier, starting at byte 2.
            /// </summary>
            public InterrogationMessage(Byte[] data)
            {
                int temp = 0;
                bitsandbytes bab = new bitsandbytes();
                bab.ucCurrentByte = 2;

                temp = 0;
                bab = breakbyte(data, ref temp, 0, 10, bab.ucCurrentPos, bab.ucCurrentByte);
                this.dac_code = (UInt32) temp;

                temp = 0;
                bab = breakbyte(data, ref temp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
                this.fi_code = (Byte)temp;
            }

            public override Int32 FunctionIdentifier { get { return 2; } }
            public Byte FICode { get { return fi_code; } }
            public UInt32 AI_DAC_Code { get { return dac_code; } }

            UInt32 dac_code;
            Byte fi_code;
        }

        public class CapabilityInterrogation : BinaryMessage
        {
            public CapabilityInterrogation(byte[] data)
            {
                int temp = 0;                

                temp = 0;
                // With a single field to read, it calls breakbyte directly at bit 0 of byte 2 and
                // ignores the returned cursor.
                breakbyte(data, ref temp, 0, 10, 0, 2);
                this.dac_code = (UInt32) temp;
            }

            public override Int32 FunctionIdentifier { get { return 3; } }
            public UInt32 IAI_DAC_Code { get { return dac_code; } }

            UInt32 dac_code;
        }

        public class CapabilityReply : BinaryMessage
        {
            /// <summary>
            /// After the 10-bit DAC code at byte 2, it reads 64 two-bit pairs, 128 bits in total.
            /// The first bit of each pair sets capmask at the index equal to the function
            /// identifier; the second is read only to advance the cursor.
            /// </summary>
            public CapabilityReply(byte[] data)
            {
                int temp = 0;
                bitsandbytes bab = new bitsandbytes();
                bab.ucCurrentByte = 2;

                temp = 0;
                bab = breakbyte(data, ref temp, 0, 10, bab.ucCurrentPos, bab.ucCurrentByte);
                this.dac_code = (UInt32) temp;

                capmask = new bool[64];

                for (int i = 0; i < capmask.Length; i++)
                {
                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
                    capmask[i] = (temp == 1) ? true : false;

                    bab = breakbyte(data, ref temp, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte);
                }
            }

            public override Int32 FunctionIdentifier { get { return 4; } }
            public UInt32 IAI_DAC_Code { get { return dac_code; } }
            
            /// <summary>
            /// Returns false for any identifier outside 0–63 rather than throwing.
            /// </summary>
            public bool HasCapability(int function_identifier)
            {
                return (function_identifier >= 0) && (function_identifier < capmask.Length) && (capmask[function_identifier] == true);
            }

            /// <summary>
            /// Counts the function identifiers whose capability bit was set, from 0 to 64.
            /// </summary>
            public int Count
            {
                get
                {
                    int count = 0;
                    for (int i = 0; i < capmask.Length; i++)
                    {
                        if (capmask[i])
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }

            UInt32 dac_code;
            Boolean[] capmask;
        }

        public class MetData : BinaryMessage
        {
            public override Int32 FunctionIdentifier { get { return 11; } }

            /// <summary>
            /// Reads nothing from data, so a MetData carries only its function identifier 11.
            /// </summary>
            public MetData(byte[] data)
            {
            }
        }

        public class VTSTargets: BinaryMessage
        {
            private Target[] targets;
            
            public enum TargetIdentifierType
            {
                MMSI = 0,
                IMO = 1,
                CallSign = 2,
                Other = 3
            }

            /// <summary>
            /// One decoded 120-bit target record; only the identifier field matching
            /// TargetIdentifier is filled, and the others stay 0 or empty.
            /// </summary>
            public struct Target
            {
                public TargetIdentifierType TargetIdentifier;
                public UInt32 MMSI;
                public UInt32 IMONumber;
                public string CallSign;
                public double Latitude;
                public double Longitude;
                public double COG;
                public byte UTCSecond;
                public double SOG;
            };

            public override Int32 FunctionIdentifier { get { return 16; } }
            public Target[] Targets { get { return targets; } }

            /// <summary>
            /// Each target takes 120 bits, which is 15 bytes (2 + 42 + 4 + 24 + 25 + 9 + 6 + 8).
            /// The count is therefore the bytes after the two skipped ones divided by 15, dropping
            /// any partial record: 47 bytes give 3 targets.
            /// </summary>
            public VTSTargets(byte[] data)
            {
                int temp = 0;
                bitsandbytes bab = new bitsandbytes();
                bab.ucCurrentByte = 2;                

                int number_of_targets = (data.Length-2)/15;
                targets = new Target[number_of_targets];
                for (int i=0; i<number_of_targets; i++)
                {
                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 2, bab.ucCurrentPos, bab.ucCurrentByte); // Read the target identifier type
                    TargetIdentifierType idType = (TargetIdentifierType)temp;

                    temp = 0;
                    targets[i].CallSign = "";
                    targets[i].IMONumber = 0;
                    targets[i].MMSI = 0;

                    // Every branch consumes 42 bits (12 + 30 for MMSI, IMO and other, or 7 six-bit
                    // characters for a call sign), so the following fields line up for any
                    // identifier type.
                    switch( idType )
                    {
                        case TargetIdentifierType.MMSI:
                            targets[i].TargetIdentifier = TargetIdentifierType.MMSI;
                            // Read away twelve bits that the MMSI is not aligned to
                            bab = breakbyte(data, ref temp, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);

                            temp = 0;
                            bab = breakbyte(data, ref temp, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
                            targets[i].MMSI = (uint) temp;
                            break;
                        
                        case TargetIdentifierType.IMO:
                            targets[i].TargetIdentifier = TargetIdentifierType.IMO;
                            // Read away twelve bits that the IMO is not aligned to
                            bab = breakbyte(data, ref temp, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);

                            temp = 0;
                            bab = breakbyte(data, ref temp, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
                            targets[i].IMONumber = (uint) temp;
                            break;
                        
                        case TargetIdentifierType.CallSign:
                            targets[i].TargetIdentifier = TargetIdentifierType.CallSign;
                            targets[i].CallSign = DecodeString(ref bab, data, 7);
                            break;
                        
                        // The 42 identifier bits for this type are read and discarded, so the
                        // cursor here matches the other cases.
                        default:
                            targets[i].TargetIdentifier = TargetIdentifierType.Other;
                            bab = breakbyte(data, ref temp, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);

                            temp = 0;
                            bab = breakbyte(data, ref temp, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
                            break;
                    }

                    temp = 0;
                    // These 4 bits are read and discarded.
                    bab = breakbyte(data, ref temp, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);

                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 24, bab.ucCurrentPos, bab.ucCurrentByte);
                    // The 24-bit latitude is two's complement: OR-ing with -16777216 sets bits
                    // 24–31, so raw 16777215 becomes -1. Raw 3000000 gives 3000000 / 60000 = 50°.
                    if (temp > 8388607)
                    {
                        uint tmp = (uint)(temp | -16777216);
                        temp = BitConverter.ToInt32(BitConverter.GetBytes(tmp), 0);
                    }
                    targets[i].Latitude = Units.DegToRad( temp/60000.0); // Convert from 1/1000 minutes to degrees

                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 25, bab.ucCurrentPos, bab.ucCurrentByte);
                    // The 25-bit longitude is sign-extended the same way, with -33554432 setting
                    // bits 25–31.
                    if (temp > 16777215)
                    {
                        uint tmp = (uint)(temp | -33554432);
                        temp = BitConverter.ToInt32(BitConverter.GetBytes(tmp), 0);
                    }
                    targets[i].Longitude = Units.DegToRad( temp/60000.0); // Convert from 1/1000 minutes to degrees

                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 9, bab.ucCurrentPos, bab.ucCurrentByte);
                    // COG and SOG are stored as raw integers, not converted the way latitude and
                    // longitude are.
                    targets[i].COG = temp;

                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
                    targets[i].UTCSecond = (byte)temp;

                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 8, bab.ucCurrentPos, bab.ucCurrentByte);
                    targets[i].SOG = temp;
                }
            }
        }
        
        public class VTSWaypoints: BinaryMessage
        {
            public Geog[] Waypoints { get { return waypoints; } }
            public string Name { get { return name; } }

            /// <summary>
            /// Reads a 4-bit count (0–15) at byte 2, then 55 bits per waypoint via GetVDLPosition,
            /// then a 30-character name (180 bits). A waypoint that Geog.IsValid rejects is stored
            /// as null.
            /// </summary>
            public VTSWaypoints(byte[] data)
            {
                bitsandbytes bab = new bitsandbytes();
                int temp = 0;
                bab.ucCurrentByte = 2;
                bab = breakbyte(data, ref temp, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);

                waypoints = new Geog[temp];
                for (int i=0; i<waypoints.Length; i++)
                {
                    waypoints[i] = GetVDLPosition(ref bab, data);
                }

                name = DecodeString(ref bab, data, 30);
            }

            public override Int32 FunctionIdentifier { get { return 17; } }

            Geog[] waypoints;
            String name;
        }

        public class VTSAdviceWaypoints: BinaryMessage
        {
            public AdviceWaypoint[] Waypoints { get { return waypoints; } }
            public string Description { get { return name; } }

            public struct AdviceWaypoint
            {
                public Geog Waypoint;
                public ushort AdvisedTurningRadius;
            }
            
            /// <summary>
            /// Same layout as VTSWaypoints, with a 12-bit advised turning radius after each 55-bit
            /// position.
            /// </summary>
            public VTSAdviceWaypoints(byte[] data)
            {
                bitsandbytes bab = new bitsandbytes();
                int temp = 0;
                bab.ucCurrentByte = 2;
                bab = breakbyte(data, ref temp, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);

                waypoints = new AdviceWaypoint[temp];
                for (int i=0; i<waypoints.Length; i++)
                {
                    waypoints[i].Waypoint = GetVDLPosition(ref bab, data);
                    temp = 0;
                    bab = breakbyte(data, ref temp, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);
                    waypoints[i].AdvisedTurningRadius = (ushort)temp;
                }

                name = DecodeString(ref bab, data, 30);
            }

            public override Int32 FunctionIdentifier { get { return 18; } }

            private AdviceWaypoint[] waypoints;
            private string name;
        }
        
        public class HeightOverKeel : BinaryMessage
        {
            public double Height { get { return height; } }

            /// <summary>
            /// Reads 11 bits at byte 2 in tenths: raw 123 gives 12.3.
            /// </summary>
            public HeightOverKeel(byte[] data)
            {
                int temp = 0;
                breakbyte(data, ref temp, 0, 11, 0, 2 );
                height = ((double)temp)/10;
            }

            double height;

            public override Int32 FunctionIdentifier { get { return 19; } }
        }

        public class NumberOfPersonsOnBoard : BinaryMessage
        {
            public int Persons { get { return number; } }

            public NumberOfPersonsOnBoard(byte[] data)
            {
                // Writes the 13-bit value (0–8191) straight into the field; the returned cursor is
                // ignored because nothing follows.
                breakbyte(data, ref number, 0, 13, 0, 2);
            }

            int number;
            public override Int32 FunctionIdentifier { get { return 40; } }
        }

        public class GenericBinaryMessage : BinaryMessage
        {
            public byte[] BinaryData { get { return data;  } }
            public string Description { get { return "Function Identifier " + function_id; } }

            byte[] data = new byte[0];
            int app_id;
            int function_id;
            /// <summary>
            /// Keeps a copy of msgdata without its first two bytes; if msgdata is null or shorter
            /// than two bytes, BinaryData stays an empty array.
            /// </summary>
            public GenericBinaryMessage( int appid, int funcid, byte[] msgdata )
            {
                app_id = appid;
                function_id = funcid;
                if (msgdata != null && msgdata.Length >= 2)
                {
                    this.data = new byte[msgdata.Length - 2];
                    Array.Copy( msgdata, 2, this.data, 0, msgdata.Length - 2 );
                }
            }

            public override Int32 FunctionIdentifier { get { return function_id; } }
            public Int32 ApplicationIdentifier { get { return app_id; } }

        }

		/// <summary>
		/// Packs the first nobits bits of bb into six-bit ASCII characters, rounding up to whole
		/// characters. fillbits is written only when nobits is not a multiple of 6: nobits 20 gives
		/// 4 characters and fillbits 4, while nobits 18 gives 3 characters and leaves the caller's
		/// fillbits unchanged. Returns null for a null or empty buffer or a non-positive nobits.
		/// </summary>
		public static string ToBinary6bitString(BitBuffer bb, int nobits, ref int fillbits)
		{
            if (bb == null || bb.BitLength == 0)
				return null;
			if (nobits<=0)
				return null;
			int bytes = nobits/6;
			if (((nobits%6)!=0))
			{
				fillbits = 6-(nobits%6);
				bytes++;
			}
			byte[] binary = new byte[bytes];
			int offsetbits = 0;
			for (int i=0; i<bytes; i++)
			{
				binary[i]=(byte)SixBitToASCIIByte((uint)bb.GetBits(offsetbits, 6));
				// Each character takes the next 6 bits, so the last one reads past nobits into the
				// fill bits.
				offsetbits += 6;
			}
			return Encoding.ASCII.GetString(binary, 0, bytes);
		}

        /// <summary>
        /// Maps 0–39 to 48–87 ('0' to 'W') and 40–63 to 96–119 ('`' to 'w'), skipping 88–95, as in
        /// the six-bit payload armouring of AIS NMEA sentences.
        /// </summary>
        private static uint SixBitToASCIIByte(uint b)
        {
            return (b >= 40) ? b + 56 : b + 48;
        }
    }
}
