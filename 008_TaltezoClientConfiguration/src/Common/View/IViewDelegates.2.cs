using System;

using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
	/// <summary>
	/// View delegate interface
	/// </summary>
	public interface IViewDelegates
    {
        /// <summary>
        /// Convert item meters to pixels
        /// </summary>
        ConfigurationDelegates.ItemPixelConversion ConvertItemMetersToPixels { set; }

        /// <summary>
        /// Convert item pixels to meters
        /// </summary>
        ConfigurationDelegates.ItemPixelConversion ConvertItemPixelsToMeters { set; }
    }
}
