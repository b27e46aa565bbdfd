using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.View
{
	
	/// <summary>
	/// Configuration layer interface
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IConfigurationLayer<T>
    {
		/// <summary>
		/// Item added event
		/// </summary>
		event EventHandler<ConfigurationLayerEventArgs<T>> ItemAdded;

		/// <summary>
		/// Item changed event
		/// </summary>
        event EventHandler<ConfigurationLayerEventArgs<T>> ItemChanged;

		/// <summary>
		/// Item deleted event
		/// </summary>
		event EventHandler<ConfigurationLayerEventArgs<T>> ItemDeleted;
    	
		/// <summary>
		/// Name of the configuration layer
		/// </summary>
		string Name { get; }
		/// <summary>
		/// Collection of items in the configuration layer
		/// </summary>
        ICollection<T> Items { get; }
		/// <summary>
		/// Host control for the configuration layer
		/// </summary>
		Control HostControl { get; }

		/// <summary>
		/// Visibility of the configuration layer
		/// </summary>
		bool Visible { get; set; }
		/// <summary>
		/// Adds the item to the configuration layer
		/// </summary>
		/// <param name="item">Item to add</param>
		void AddItem(T item);
		/// <summary>
		/// Changes an item in the configuration layer
		/// </summary>
		/// <param name="item">Item to change</param>
		void ChangeItem(T item);
		/// <summary>
		/// Deletes an item in the configuration layer
		/// </summary>
		/// <param name="id">Id of the item to delete</param>
		void DeleteItem(int id);
		/// <summary>
		/// Gets an item based on the id
		/// </summary>
		/// <param name="id">Id of the item to get</param>
		/// <returns>Item matching the id</returns>
		T GetItem(int id);
	}
}
