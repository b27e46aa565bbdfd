using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Interface for a configuration layer. A configuration layer 
    /// holds items of type <see cref="IConfigurationScreenObject"/>.
    /// </summary>
    public interface IConfigurationLayer<T>
    {
        /// <summary>
        /// Raise an event when an item has been added.
        /// </summary>
        event System.EventHandler<ConfigurationLayerEventArgs<T>> ItemAdded;

        /// <summary>
        /// Raise an event when an item has been changed.
        /// </summary>
        event System.EventHandler<ConfigurationLayerEventArgs<T>> ItemChanged;

        /// <summary>
        /// Raise an event when an item has been deleted.
        /// </summary>
        event System.EventHandler<ConfigurationLayerEventArgs<T>> ItemDeleted;

        /// <summary>
        /// Returns the name of this layer.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns the items held by this layer.
        /// </summary>
        ICollection<T> Items { get; }

        /// <summary>
        /// Returns the host control that must be provided to the MouseHandler of a
        /// <see cref="IConfiguration2dEditor{T}"/> if the layer is to be managed by that 
        /// editor.
        /// </summary>
        System.Windows.Forms.Control HostControl { get; }

        /// <summary>
        /// Gets or sets the visible state of this layer
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Add a new item to this layer.
        /// </summary>
        /// <param name="item">A new item.</param>
        void AddItem(T item);

        /// <summary>
        /// Change an item already held in this layer.
        /// </summary>
        /// <param name="item">An item that will replace an existing item.</param>
        void ChangeItem(T item);

        /// <summary>
        /// Delete an item in this layer.
        /// </summary>
        /// <param name="id">The id of the item to delete.</param>
        void DeleteItem(int id);

        /// <summary>
        /// Get an item in this layer.
        /// </summary>
        /// <param name="id">The id of the item to get.</param>
        /// <returns>The item with the given id.</returns>
        T GetItem(int id);
    }
}
