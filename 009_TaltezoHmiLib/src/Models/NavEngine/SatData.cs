
namespace Taltezo.HmiLib.Models.NavEngine
{
    #region SatDataType
    /// <summary>
    /// Tells if the data contains data, or if they are just the sattelite info.
    /// </summary>
    public enum SatDataType
    {
        /// <summary>
        /// Info marks satellite info only; Data marks entries carrying data.
        /// </summary>
        Info = 0,
        Data = 1
    }
    #endregion

    #region SatEventHandler
    /// <summary>
    /// Delivers satellite data wrapped in the event argument.
    /// </summary>
    public delegate void SatelliteEventHandler(object sender, DataEventHandlerArgs<Satellite> args);
    #endregion 
}
