/*
 * Decodes AIS message 4 from one or more NMEA sentences and exposes its UTC time, position,
 * accuracy, fix device and RAIM flag. The constructors store the common fields and decode at once
 * if the sentence completes the message; otherwise later parts arrive through Append, whose final
 * call runs ProcessMessage.
 */
using System;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    public class VdlMsg4 : AisMessage
    {
        public VdlMsg4(NmeaSentence s)
        {
            SetCommonFields(s, 4);
            if (Complete)
            {
                Decode();
            }
        }
        /// <summary>
        /// Lets derived types reuse this decoding with their own message number.
        /// </summary>
        protected VdlMsg4(NmeaSentence s, int msgno)
        {
            SetCommonFields(s, msgno);
            if (Complete)
            {
                Decode();
            }
        }

        public override void Reset()
        {
            timestamp = new DateTime();
            accuracy = AisPositionAccuracy.Low;
            posFixDevType = AisPosFixDevice.Undefined;
            gPos.Latitude = 181;
            gPos.Longitude = 91;
            gPos.Altitude = 0;
            commState = new comstSOTDMA();
        }

        public override AisPositionAccuracy Accuracy
        {
            get
            {
                return accuracy;
            }
        }

        public AisPosFixDevice FixDevice
        {
            get
            {
                return posFixDevType;
            }
        }

        public Geog Position
        {
            get
            {
                return gPos;
            }
        }

        public DateTime TimeStamp
        {
            get
            {
                return timestamp;
            }
        }

        /// <summary>
        /// Only a 21-byte (168-bit) payload is decoded, reading the fields in wire order so the
        /// shared cursor stays aligned. Any exception becomes false, possibly after some fields
        /// were already updated. Position becomes null when the decoded coordinates are rejected.
        /// </summary>
        protected override bool ProcessMessage()
        {
            try
            {
                // Must be changed if large messages must be displayed (G4575 5.3.4 says up to 158 bits are allowed)
                if (vdlmsg.Length == 21)
                {
                    bitsandbytes bab = new bitsandbytes();
                    // Message ID, repeat indicator and MMSI are read only to advance the cursor;
                    // their return values are discarded here.
                    GetVDLMsgID(ref bab);
                    GetRepeatIndicator(ref bab);
                    GetSourceMMSI(ref bab);
                    timestamp = GetUTCTime(ref bab);
                    accuracy = GetPositionAccuracy(ref bab);
                    gPos = GetVDLPosition(ref bab);
                    posFixDevType = GetPosFixDevice(ref bab);
                    GetSpare(ref bab, 10);
                    RAIMFlag = GetRAIM(ref bab);
                    commState = GetSOTDMA(ref bab);
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        public bool RAIM
        {
            get
            {
                return RAIMFlag;
            }
        }        

        AisPositionAccuracy accuracy;
        AisPosFixDevice posFixDevType;
        bool RAIMFlag;
        DateTime timestamp = new DateTime();
        Geog gPos = new Geog();
        comstSOTDMA commState;
    }
}
