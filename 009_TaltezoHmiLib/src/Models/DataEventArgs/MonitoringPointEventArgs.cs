using System;

using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.Services.Conversion;

namespace Taltezo.HmiLib.Models.DataEventArgs
{
    /// <summary>
    /// Arguments of monitoring point events.
    /// </summary>
    public class MonitoringPointEventArgs : System.EventArgs
    {
        /// <summary>
        /// Creates a new MonitoringPointEventArgs instance.
        /// </summary>
        public MonitoringPointEventArgs(MonitoringPoint mp, ITarget t)
        {
            // Both values are set only here and cannot change after construction.
            MonitoringPoint = mp;
            Target = t;
        }

        /// <summary>
        /// The target for which the event occured.
        /// </summary>
        public ITarget Target { get; private set; }

        /// <summary>
        /// The affected monitoring point.
        /// </summary>
        public MonitoringPoint MonitoringPoint { get; private set; }
    }
}
