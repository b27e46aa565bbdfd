namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    /// <summary>
    /// The view of the sensor geometry screen: the vessel editor with the sensors placed on the vessel.
    /// </summary>
    public interface ISensorsGeometryView : IBaseVesselView
    {
    }
}
