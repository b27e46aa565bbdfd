using System;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Utility class providing parameter information of user interface (UI) events.
    /// </summary>
    /// <typeparam name="T">
    /// The type of item encapsulated in arguments.
    /// </typeparam>
    public class MouseHitTestEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initialises a new instance of this class.
        /// </summary>
        /// <param name="items">
        /// List of arguments.
        /// </param>
        public MouseHitTestEventArgs(ICollection<T> items)
        {
            // The collection is kept by reference, so later changes to it by the raiser are seen
            // by handlers.
            Items = items;
        }

        /// <summary>
        /// Gets the parameter list of this event.
        /// </summary>
        public ICollection<T> Items { get; private set; }
    }
}
