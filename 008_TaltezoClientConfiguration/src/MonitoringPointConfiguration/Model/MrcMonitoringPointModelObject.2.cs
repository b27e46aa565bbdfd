/*
 * A monitoring point model object that only overrides the location format: three numbers, each
 * with three decimals, separated by spaces.
 */
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Graph;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model
{
    class MrcMonitoringPointModelObject : MonitoringPointModelObject
    {
        public MrcMonitoringPointModelObject(string contextName)
            : base(contextName)
        {

        }
        protected override string LocationStringFormat
        {
            get
            {
                // Placeholders 0 to 2 take the three location arguments, so 1.5, 2 and 0.25 format
                // as "1.500 2.000 0.250".
                return "{0:0.000} {1:0.000} {2:0.000}";
            }
        }
    }
}
