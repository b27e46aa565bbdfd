using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// 2D editor view interface
    /// </summary>
    public interface IConfigurationEditorView
    {
        /// <summary>
        /// Bounds of the view
        /// </summary>
        BoxF ViewBounds { get; }

        /// <summary>
        /// Bounds of the client area
        /// </summary>
        BoxF ClientBounds { get; }

        /// <summary>
        /// Bounds of the vessel
        /// </summary>
        BoxF VesselBounds { get; set; }

        /// <summary>
        /// Reference point
        /// </summary>
        ReferencePoint ReferencePoint { get; set; }

        /// <summary>
        /// Gets the vessel size override object
        /// </summary>
        IVesselSizeOverride VesselSizeOverride { get; }

        /// <summary>
        /// Clears the view
        /// </summary>
        void Clear();

        /// <summary>
        /// Create a new layer on top of the VesselEditorControl
        /// </summary>
        /// <param name="name">Name of new layer</param>
        /// <param name="itemToScreen">Conversion delegate to screen</param>
        /// <returns>Layer interface</returns>
        IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name, 
            ConfigurationDelegates.PixelConversion itemToScreen);

        /// <summary>
        /// Get ana existing layer based on name - Returns null if non matching is found
        /// </summary>
        /// <param name="name">Name of layer</param>
        /// <returns>Layer interface</returns>
        IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name);
    }
}
