/*
 * Contract for a named layer of T items on a host control that can be shown or hidden. It raises
 * events on add, change and delete, and deletes and looks up items by integer id.
 */
using System;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.View
{
    public interface IConfigurationLayer<T>
    {
        event EventHandler<ConfigurationLayerEventArgs<T>> ItemAdded;

        event EventHandler<ConfigurationLayerEventArgs<T>> ItemChanged;

        event EventHandler<ConfigurationLayerEventArgs<T>> ItemDeleted;

        string Name { get; }

        Control HostControl { get; }

        bool Visible { get; set; }

        void AddItem(T item);

        void ChangeItem(T item);

        void DeleteItem(int id);

        T GetItem(int id);
    }
}
