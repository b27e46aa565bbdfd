namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Used to describe which 464 DGPS Radio type is preferred (if any).
    /// </summary>
    public enum Dgps464RadioType
    {
        /// <summary>
        /// Off means no 464 radio is preferred.
        /// </summary>
        Off,
        Old,
        New
    }
}
