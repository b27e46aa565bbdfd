using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 5 (static and voyage related data, class A): AIS version, IMO number, call
    /// sign, name, type of ship and cargo, dimensions, fix device, ETA, draught, destination and
    /// DTE (424 bits, normally sent in two sentences).
    /// </summary>
    public class VdlMsg5 : AisMessage
    {
        public VdlMsg5(NmeaSentence s)
        {
            SetCommonFields(s, 5);
            if (Complete)
            {
                Decode();
            }
        }

        public override void Reset()
        {
            imo = 0;
            callsign = "";
            name = "";
            cargoship = 0;
            refpos = new AisAntennaReferencePosition();
            posFixDevType = AisPosFixDevice.Undefined;
            eta = DateTime.MinValue;
            draught = 0;
            destination = "";
            dte = false;
        }

        protected override bool ProcessMessage()
        {
            try
            {
                // 424 bits; the last two (DTE and spare) may be cut off by fill bits.
                if (vdlmsg.Length >= 53)
                {
                    bitsandbytes bab = new bitsandbytes();
                    int itemp = 0;
                    GetVDLMsgID(ref bab);
                    GetRepeatIndicator(ref bab);
                    GetSourceMMSI(ref bab);
                    GetSpare(ref bab, 2);   // AIS version indicator
                    bab = breakbyte(vdlmsg, ref itemp, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
                    imo = (uint)itemp;
                    callsign = TrimString(DecodeString(ref bab, 7));
                    name = TrimString(DecodeString(ref bab, 20));
                    cargoship = GetShipAndCargo(ref bab);
                    refpos = GetReferencePosition(ref bab);
                    posFixDevType = GetPosFixDevice(ref bab);
                    eta = GetETA(ref bab);
                    bab = breakbyte(vdlmsg, ref itemp, 0, 8, bab.ucCurrentPos, bab.ucCurrentByte);
                    // Tenths of a metre, e.g. 125 -> 12.5 m.
                    draught = itemp / 10.0;
                    destination = TrimString(DecodeString(ref bab, 20));
                    dte = GetDTE(ref bab);
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Month 4 bits, day 5, hour 5, minute 6. The year is not sent: the current UTC year is
        /// used. Any field at its "not available" value (month 0, day 0, hour 24, minute 60)
        /// gives DateTime.MinValue.
        /// </summary>
        private DateTime GetETA(ref bitsandbytes bab)
        {
            int month = 0, day = 0, hour = 0, minute = 0;
            bab = breakbyte(vdlmsg, ref month, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);
            bab = breakbyte(vdlmsg, ref day, 0, 5, bab.ucCurrentPos, bab.ucCurrentByte);
            bab = breakbyte(vdlmsg, ref hour, 0, 5, bab.ucCurrentPos, bab.ucCurrentByte);
            bab = breakbyte(vdlmsg, ref minute, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte);
            int year = DateTime.UtcNow.Year;
            if (month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month) || hour > 23 || minute > 59)
                return DateTime.MinValue;
            return new DateTime(year, month, day, hour, minute, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// '@' pads AIS text: it becomes a space, and the padding is trimmed.
        /// </summary>
        private static string TrimString(string instr)
        {
            return instr.Replace('@', ' ').Trim();
        }


        /// <summary>
        /// IMO number; 0 when not available.
        /// </summary>
        public uint IMONumber
        {
            get { return imo; }
        }

        public string CallSign
        {
            get { return callsign; }
        }

        public string Name
        {
            get { return name; }
        }

        public byte CargoAndShip
        {
            get { return cargoship; }
        }

        public AisAntennaReferencePosition ReferencePoint
        {
            get { return refpos; }
        }

        public AisPosFixDevice PositioningDevice
        {
            get { return posFixDevType; }
        }

        /// <summary>
        /// Estimated time of arrival (UTC); DateTime.MinValue when not available.
        /// </summary>
        public DateTime ETA
        {
            get { return eta; }
        }

        /// <summary>
        /// Maximum present static draught in metres.
        /// </summary>
        public double MaxStaticDraught
        {
            get { return draught; }
        }

        public string Destination
        {
            get { return destination; }
        }

        /// <summary>
        /// The DTE bit as sent (true: data terminal not available).
        /// </summary>
        public bool DTE
        {
            get { return dte; }
        }

        uint imo;
        string callsign = "";
        string name = "";
        byte cargoship;
        AisAntennaReferencePosition refpos;
        AisPosFixDevice posFixDevType;
        DateTime eta = DateTime.MinValue;
        double draught;
        string destination = "";
        bool dte;
    }
}
