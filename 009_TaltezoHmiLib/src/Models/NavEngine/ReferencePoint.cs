namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Undefined is zero, so an unset point reads as Undefined.
    /// </summary>
    public enum ReferencePoint : int
    {
        /// <summary>
        /// undefined reference point
        /// </summary>
        Undefined=0,
        /// <summary>
        /// Navigation reference point
        /// </summary>
        NRP,
        /// <summary>
        /// Navigation engine antenna position CRP_posite
        /// </summary>
        NavEngineAntenna, 
        /// <summary>
        /// AIS antenna position as a reference point.
        /// </summary>
        AISAntenna   
    }
}
