namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Use to describe positive and negative axis orientation
    /// on a coordinate system
    /// </summary>
    public enum AxisOrientation
    {
        /// <summary>
        /// Explicit values fix the codes for each direction.
        /// </summary>
        Postive = 0,
        Negative = 1
    }
}
