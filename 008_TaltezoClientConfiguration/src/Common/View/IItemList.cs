using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Interface for a list of items that can hold one current <see cref="IConfigurationScreenObject"/> based item.
    /// </summary>
    /// <typeparam name="T">Type of items.</typeparam>
    public interface IItemList<T> where T : IConfigurationScreenObject
    {
        /// <summary>
        /// Get the item list of type T.
        /// </summary>
        ICollection<T> Items { get; }

        /// <summary>
        /// Get or set the current item of type T.
        /// </summary>
        T CurrentItem { get; set; }

        /// <summary>
        /// Get a list containing other layers than that of T.
        /// </summary>
        ICollection<IConfigurationLayer<IConfigurationScreenObject>> SecondaryLayers { get; }
    }
}
