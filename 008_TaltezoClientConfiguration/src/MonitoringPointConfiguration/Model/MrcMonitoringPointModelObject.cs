using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model
{
    /// <summary>
    /// Model Object that encapsulates the data necessary to draw a small circle as a visual indicator of a MRC
    /// </summary>
    public class MrcMonitoringPointModelObject : MonitoringPointModelObject
    {
        ///<summary>
        /// Default constructor
        ///</summary>
        ///<param name="contextName">Human understandable identifier for point</param>
        public MrcMonitoringPointModelObject(string contextName) : base(contextName)
        {
        }

        /// <summary>
        /// Three space-separated numbers with three decimals each. For example, 1.5, -2 and 0.25
        /// give "1.500 -2.000 0.250".
        /// </summary>
        protected override string LocationStringFormat
        {
            get
            {
                return "{0:0.000} {1:0.000} {2:0.000}";   // For MRC dynamic configuration in ICD
            }
        }
    }
}
