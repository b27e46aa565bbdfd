using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Interface for configuration editors which need to manipulate data
    /// using delegates.
    /// </summary>
    public interface IViewDelegates
    {
        /// <summary>
        /// Get or set the converting delegate from meters to pixels.
        /// </summary>
        ConfigurationDelegates.ItemPixelConversion ConvertItemMetersToPixels { set; }

        /// <summary>
        /// Get or set the converting delegate from pixels to meters.
        /// </summary>
        ConfigurationDelegates.ItemPixelConversion ConvertItemPixelsToMeters { set; }
    }
}
