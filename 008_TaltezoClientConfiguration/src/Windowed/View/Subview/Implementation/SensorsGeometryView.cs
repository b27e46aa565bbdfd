using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The sensor geometry screen: the vessel view with the sensors on it.
    /// </summary>
    public class SensorsGeometryView : BaseVesselView, ISensorsGeometryView
    {
    }
}
