using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The vessel equipment screen: the vessel view with its equipment editor.
    /// </summary>
    public class VesselEquipmentView : BaseVesselView, IVesselEquipmentView
    {
    }
}
