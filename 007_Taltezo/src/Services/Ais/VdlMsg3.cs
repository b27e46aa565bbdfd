using Taltezo.Services.Ais;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Class to decode Ais Message type 3 - Position Report (Assigned schedule)
    /// </summary>
    /// <remarks>
    /// <para>Message 3 has a length of 168 bits for 24/48Khz AIS building blocks. For 12-kHz
    /// building blocks, it has a length of 170 to allow for the 9-6-2 bit error distribution.</para>
    /// </remarks>
    public class VdlMsg3 : VdlMsg1
    {
        /// <summary>
        /// Reuses the message 1 decoder and passes 3 as the message number.
        /// </summary>
        public VdlMsg3(Taltezo.Services.Nmea.NmeaSentence s)
            : base(s, 3)
        {
        }
    }
}
