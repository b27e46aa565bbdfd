using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;
using Taltezo.HmiLib.VesselShape.View.Screen;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View
{
	/// <summary>
	/// A custom control to give the ability to display which are 
	/// the existing monitoring points, to add new (of given type),
	/// to remove (existing), and lastly - enable or disable them.
	/// </summary>
	public class MonitoringPoint2dEditor : Configuration2dEditor<IMonitoringPointScreenObject>
	{
		/// <summary>
		/// Constructor. Requests that a cache should NOT be used.
		/// This is in order to avoid having tonnes of tonnes of
		/// images in memory.
		/// </summary>
		public MonitoringPoint2dEditor()
		{ 
			// Turning off the cache keeps the editor from holding many rendered images in memory,
			// at the cost of redrawing each time.
			this.UseCache = false;
		}
	}
}
