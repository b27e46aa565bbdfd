using Taltezo.Services.Nmea;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Ais {
    /// <summary>
    /// Acknowledge message with id 13, decoded with the same layout as message 7
    /// </summary>
    public class VdlMsg13 : VdlMsg7 {

        #region Constructors
        /// <summary>
        /// Sets id 13 and then decodes through the message 7 layout inherited from VdlMsg7.
        /// </summary>
        public VdlMsg13(NmeaSentence s) {
            SetCommonFields(s, 13);
            if(Complete) {
                Decode();
            }
        }
        #endregion //Constructors
    }
}
