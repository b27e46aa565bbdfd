using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Utility
{
    /// <summary>
    /// Makes the monitoring point model object for a product and configuration context: the MRC's own
    /// kind for the MRC, the common one for every other product.
    /// </summary>
    public class MonitoringPointModelFactory
    {
        private static readonly MonitoringPointModelFactory _instance = new MonitoringPointModelFactory();

        private MonitoringPointModelFactory()
        {
        }

        public static MonitoringPointModelFactory Instance
        {
            get { return _instance; }
        }

        public IMonitoringPointModelObject NewMonitoringPoint(TaltezoProduct product, string contextName)
        {
            if (TaltezoProductUtils.IsMrc(product))
                return new MrcMonitoringPointModelObject(contextName);
            return new MonitoringPointModelObject(contextName);
        }
    }
}
