using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Bundles interfaces with the parsed port configurations
    /// </summary>
    public class ParsedInterface
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the PortSetup associated with the interface
        /// </summary>
        public PortSetup PortSetup {get; set;}

        /// <summary>
        /// Gets or sets whether the interface is undefined or not
        /// </summary>
        public bool IsUndefined {get; set;}

        #endregion
    }
}
