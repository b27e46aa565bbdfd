namespace Taltezo.HmiLib.Media
{
    /// <summary>
    /// Defines interface type of the media device
    /// </summary>
    public enum MediaIntefaceType
    { 
        /// <summary>
        /// A none defined device
        /// </summary>
        None
        ,/// <summary>
        /// IDE interface type
        /// </summary>
        IDE
        ,/// <summary>
        /// USB interface type
        /// </summary>
        USB
        ,/// <summary>
        /// Other
        /// </summary>
        Other
    }
}
