/*
 * Decodes AIS message type 19 from an NMEA sentence into the class B motion block plus the name,
 * type of ship and cargo, dimensions, fix device and RAIM flag. The constructor sets the common
 * fields and calls Decode only once the sentence is complete. ProcessMessage reads every field
 * through one bitsandbytes cursor, so the calls must stay in wire order. Reset returns each field
 * to its not-available value.
 */
using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 19 (extended class B position report): regional bits, the motion block, then
    /// name, type of ship and cargo, dimensions, fix device, RAIM and DTE (312 bits).
    /// </summary>
    public class VdlMsg19 : VdlPositionReport
    {
        public VdlMsg19(NmeaSentence s)
        {
            SetCommonFields(s, 19);
            if (Complete)
            {
                Decode();
            }
        }

        public override void Reset()
        {
            ResetMotion();
            name = "";
            cargoship = 0;
            refpos = new AisAntennaReferencePosition();
            posFixDevType = AisPosFixDevice.Undefined;
            raim = false;
        }

        protected override bool ProcessMessage()
        {
            try
            {
                // 39 bytes is the full 312-bit message; a shorter payload returns false without
                // reading any field.
                if (vdlmsg.Length >= 39)
                {
                    bitsandbytes bab = new bitsandbytes();
                    GetVDLMsgID(ref bab);
                    GetRepeatIndicator(ref bab);
                    GetSourceMMSI(ref bab);
                    GetSpare(ref bab, 8);   // regional reserved
                    GetMotion(ref bab);
                    GetSpare(ref bab, 4);   // regional reserved
                    // 20 six-bit characters (120 bits); '@' padding becomes spaces and is trimmed,
                    // so "ALPHA@@@" gives "ALPHA".
                    name = DecodeString(ref bab, 20).Replace('@', ' ').Trim();
                    cargoship = GetShipAndCargo(ref bab);
                    refpos = GetReferencePosition(ref bab);
                    posFixDevType = GetPosFixDevice(ref bab);
                    raim = GetRAIM(ref bab);
                    return true;
                }
            }
            catch (Exception) { }
            // Reached when the payload is short or any read throws.
            return false;
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Two-digit code as decoded; 0 after Reset means not available.
        /// </summary>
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

        public bool RAIM
        {
            get { return raim; }
        }

        string name = "";
        byte cargoship;
        AisAntennaReferencePosition refpos;
        AisPosFixDevice posFixDevType;
        bool raim;
    }
}
