namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Relative position fix type, where Raw is a 
    /// non-dempened,undampened relative position, float
    /// is a damped relative positio, and rtk is a 'true'
    ///rte 
    /// </summary>
    public enum RelativeFixType
    {
        /// <summary>
        /// Invalid is zero; the remaining members rise from raw through float to RTK.
        /// </summary>
        Invalid=0,
        Raw,
        Float,
        Rtk
    }
}
