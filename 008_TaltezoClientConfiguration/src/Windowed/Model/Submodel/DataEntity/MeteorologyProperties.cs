using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.MRU;
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Meteorology communication configuration properties.
    /// </summary>
    internal class MeteorologyProperties : NmeaProperties
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeteorologyProperties"/> class.
        /// </summary>
        public MeteorologyProperties()
            : base(NetworkDirection.In)
        {
        }
    }
}
