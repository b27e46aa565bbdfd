namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// The model of the vessel geometry screen: the vessel, its shape and reference point, as every
    /// vessel screen loads them (IBaseVesselModel), custom vessel images included.
    /// </summary>
    public interface IVesselGeometryModel : IBaseVesselModel
    {
    }
}
