namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Describes the category of the navigation data source
    /// </summary>
    public enum DataSourceCategory
    {
        /// <summary>
        /// The data source is considered to be a normal data source
        /// </summary>
        Normal,
        /// <summary>
        /// The data source is considered to be a replay data source from file
        /// </summary>
        Replay,
        /// <summary>
        /// The data source is considered to be simulated data source
        /// </summary>
        Simulated,
        /// <summary>
        /// The data source is considered to be swing test or other debugging mode with limited response capabilities
        /// </summary>
        Debug,
        /// <summary>
        /// This is the data source connected to the Drametix Real time press portal
        /// </summary>
        KSXServices
    }
}
