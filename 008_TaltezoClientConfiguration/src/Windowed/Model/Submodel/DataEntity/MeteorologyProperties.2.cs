using Taltezo.Services.Ipc.Provider;
using Taltezo.Services.LifeCycle;
using Taltezo.Sensors.Winnav.Source.Ipc;
using Taltezo.Services.EventProcessing;
using Taltezo.Services.EventProcessing.Sensors;
using Taltezo.Services.Sensors;
using Taltezo.Services.Validation;
using Taltezo.Services.EventProcessing.Sensors.Winnav.Meteorology;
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
