namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    /// <summary>
    /// The view of the vessel equipment screen: the vessel editor with the equipment (cranes, A-frames,
    /// moon pools, helidecks), which the user adds, moves, resizes, turns and deletes.
    /// </summary>
    public interface IVesselEquipmentView : IBaseVesselView
    {
    }
}
