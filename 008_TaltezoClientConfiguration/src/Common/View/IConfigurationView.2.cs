using System;

namespace Taltezo.ClientConfiguration.Common.View
{
	/// <summary>
	/// Configuration view interface
	/// </summary>
	public interface IConfigurationView
    {
        /// <summary>
        /// Save event
        /// </summary>
        event EventHandler Save;

        /// <summary>
        /// Sets if the save functionality is enabled
        /// </summary>
        bool EnableSave { set; }
    }
}
