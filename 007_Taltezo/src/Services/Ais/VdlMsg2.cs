/*
 * Reuses VdlMsg1 unchanged, passing its base constructor the sentence and 2.
 */
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    public class VdlMsg2 : VdlMsg1
    {
        public VdlMsg2(NmeaSentence s) : base(s, 2)
        {
        }
    }
}
