using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Interface for Configurators that show equipment/sensors in relation to a vessel.
    /// </summary>
    public interface IConfigurationEditorView
    {
        /// <summary>
        /// Get the physical bounds of the view.
        /// </summary>
        BoxF ViewBounds { get; }

        /// <summary>
        /// Get the physical bounds of the client area.
        /// </summary>
        BoxF ClientBounds { get; }

        /// <summary>
        /// Gets or sets the bounds of the vessel. Includes the extra offsets in the vesselParameters,
        /// so this gets extended with the length and breadth used in UI coordinates (meter).
        /// </summary>
        /// <value>Real world bounds of the vessel.</value>
        BoxF VesselBounds { get; set; }

        /// <summary>
        /// Gets or sets the type of reference point.
        /// </summary>
        /// <value>Type of nav reference point.</value>
        ReferencePoint ReferencePoint { get; set; }

        /// <summary>
        /// Gets the VesselSizeOverride enabling/disabling scale-conversions made in this IConfigurationEditorView.
        /// </summary>
        IVesselSizeOverride VesselSizeOverride { get; }

        /// <summary>
        /// Resets the View.
        /// </summary>
        void Clear();

        /// <summary>
        /// Create a new secondary layer for the view.
        /// </summary>
        /// <param name="name">The name of the new layer (Shall be unique).</param>
        /// <param name="itemToScreen">The conversion used to place the layer items on the screen.</param>
        /// <returns>An instance of <see cref="IConfigurationLayer{IConfigurationScreenObject}"/>.</returns>
        IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name, ConfigurationDelegates.PixelConversion itemToScreen);

        /// <summary>
        /// Retrieve a secondary layer of the view.
        /// </summary>
        /// <param name="name">The unique name of the layer.</param>
        /// <returns>An instance of <see cref="IConfigurationLayer{IConfigurationScreenObject}"/>.</returns>
        IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name);
    }
}
