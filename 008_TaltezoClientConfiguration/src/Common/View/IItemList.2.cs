using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
	/// <summary>
	/// Item list interface
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IItemList<T> where T : IConfigurationScreenObject
    {
        /// <summary>
        /// Collection of items
        /// </summary>
        ICollection<T> Items { get; }

        /// <summary>
        /// Current selected item
        /// </summary>
        T CurrentItem { set; get; }

        /// <summary>
        /// Collection of secondary layers
        /// </summary>
        ICollection<IConfigurationLayer<IConfigurationScreenObject>> SecondaryLayers { get; }
    }
}
