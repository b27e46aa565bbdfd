using Taltezo.Services.Sensors;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// NMEAProperties specialization for the Meteorology NMEA Sensors. 
    /// </summary>
    internal class MeteorologyProperties : NmeaProperties
    {
        /// <summary>
        /// The one and only constructor for the class.
        /// </summary>
        public MeteorologyProperties()
            : base(NetworkDirection.In)
        {
        }
    }
}
