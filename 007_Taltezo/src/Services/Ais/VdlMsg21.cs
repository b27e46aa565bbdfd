using System;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 21 (aids-to-navigation report): type of AtoN, name, accuracy, position,
    /// dimensions, fix device, time stamp, off-position and virtual flags, RAIM and the name
    /// extension (272 to 360 bits).
    /// </summary>
    public class VdlMsg21 : AisMessage
    {
        public VdlMsg21(NmeaSentence s)
        {
            SetCommonFields(s, 21);
            if (Complete)
            {
                Decode();
            }
        }

        public override void Reset()
        {
            name = "";
            gPos = null;
        }

        protected override bool ProcessMessage()
        {
            try
            {
                if (vdlmsg.Length >= 34)
                {
                    bitsandbytes bab = new bitsandbytes();
                    GetVDLMsgID(ref bab);
                    GetRepeatIndicator(ref bab);
                    GetSourceMMSI(ref bab);
                    GetSpare(ref bab, 5);   // type of AtoN
                    name = DecodeString(ref bab, 20);
                    GetPositionAccuracy(ref bab);
                    gPos = GetVDLPosition(ref bab);
                    GetReferencePosition(ref bab);
                    GetPosFixDevice(ref bab);
                    // time stamp 6, off-position 1, regional 8, RAIM 1, virtual 1, assigned 1,
                    // spare 1
                    GetSpare(ref bab, 19);
                    // The name extension fills whole 6-bit characters after bit 272.
                    int extension = (data.Length * 6 - fillbits - 272) / 6;
                    if (extension > 0)
                        name += DecodeString(ref bab, Math.Min(extension, 14));
                    name = name.Replace('@', ' ').Trim();
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }


        /// <summary>
        /// Name of the aid, extension included.
        /// </summary>
        public string Name
        {
            get { return name; }
        }


        /// <summary>
        /// Null when the position is not available.
        /// </summary>
        public Geog Position
        {
            get { return gPos; }
        }







        string name = "";
        Geog gPos;
    }
}
