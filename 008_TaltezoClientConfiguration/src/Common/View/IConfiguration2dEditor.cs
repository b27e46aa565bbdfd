using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Interface for Configurators that show equipment/sensors in relation to a vessel.
    /// </summary>
    /// <typeparam name="T">Type of items.</typeparam>
    public interface IConfiguration2dEditor<T>
        where T : IConfigurationScreenObject
    {
        /// <summary>
        /// Get or set the list of items to show.
        /// </summary>
        IItemList<T> ItemList { set; }

        /// <summary>
        /// Get or set the Model for the current vessel.
        /// </summary>
        IEnvironmentState<T> EnvironmentState { set; }

        /// <summary>
        /// Get or set the vessel specification.
        /// </summary>
        IVesselSpecification VesselSpecification { set; }

        /// <summary>
        /// Get or set the vessel projection.
        /// </summary>
        IVesselProjection VesselProjection { set; }

        /// <summary>
        /// Turns caching of graphics objects on or off. 
        /// Useful when needing to optimize repaints.
        /// </summary>
        /// <remarks>Should initially be false. Set to true when more repaints than edit operations are done.</remarks>
        bool UseCache { set; }

        /// <summary>
        /// Raise an event when the client area is resized.
        /// </summary>
        event System.EventHandler Resized;
    }
}
