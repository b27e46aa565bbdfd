using System;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Event arguments for configuration layer events
    /// </summary>
    /// <typeparam name="T"><see cref="T"/> holds information about the event</typeparam>
    public class ConfigurationLayerEventArgs<T> : EventArgs
    {
        /// <summary>
        /// The item is set once in the constructor and is exposed read-only.
        /// </summary>
        private T _item;
        /// <summary>
        /// Initializes a new instance of the ConfigurationLayerEventArgs class.
        /// </summary>
        /// <param name="item">Item responsible for generating the event.</param>
        public ConfigurationLayerEventArgs(T item)
        {
            // The item can be null when T is a reference type. Nothing here checks it.
            _item = item;
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        public T Item
        { 
            get 
            {
                return _item;
            }
        }

    }

}
