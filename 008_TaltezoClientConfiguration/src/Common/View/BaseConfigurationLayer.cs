/*
 * Base class for a named layer of items of type T, keyed by integer id and drawn on a host Windows
 * Forms control. Subclasses implement adding and changing: they store items through NativeItems
 * and call OnItemAdded or OnItemChanged to raise the matching events. Deletion and lookup are
 * handled here. Toggling visibility or deleting an item calls Refresh on the host control so it
 * repaints.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    public abstract class BaseConfigurationLayer<T> : IConfigurationLayer<T>
    {
        private string _name;

        private System.Windows.Forms.Control _hostControl;

        private Dictionary<int, T> _items;

        /// <summary>
        /// Screen conversion delegate from the constructor; subclasses read it through OnScreen.
        /// </summary>
        private ConfigurationDelegates.PixelConversion _onScreen;

        private bool _visible;

        public BaseConfigurationLayer(string name, System.Windows.Forms.Control hostControl, ConfigurationDelegates.PixelConversion onScreen)
        {
            _name = name;

            _hostControl = hostControl;

            _items = new Dictionary<int, T>();

            _onScreen = onScreen;

            _visible = true;
        }

        public event EventHandler<ConfigurationLayerEventArgs<T>> ItemAdded;

        public event EventHandler<ConfigurationLayerEventArgs<T>> ItemChanged;

        public event EventHandler<ConfigurationLayerEventArgs<T>> ItemDeleted;

       
        public string Name
        {
            get { return _name; }
        }

        public ICollection<T> Items
        {
            get { return _items.Values; }
        }

        public System.Windows.Forms.Control HostControl
        {
            get { return _hostControl; }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set 
            { 
                // Refresh only when the value actually changes, so setting the same value again
                // causes no repaint.
                if (value != _visible)
                {
                    _visible = value;

                    _hostControl.Refresh();
                }
            }
        }

        public abstract void AddItem(T item);

        public abstract void ChangeItem(T item);

        public void DeleteItem(int id)
        {
            if (_items.ContainsKey(id))
            {
                // The item is read before Remove so that ItemDeleted handlers still receive the
                // removed object.
                T item = _items[id];

                _items.Remove(id);

                OnItemDeleted(item);
            }

            // Runs even when the id was not found: an unknown id raises no event but still
            // repaints the host.
            _hostControl.Refresh();
        }

        public T GetItem(int id)
        {
            T item = default(T);

            // On a miss, TryGetValue leaves default(T), so callers get null for reference types
            // instead of an exception.
            _items.TryGetValue(id, out item);

            return item;
        }


        protected ConfigurationDelegates.PixelConversion OnScreen
        {
            get { return _onScreen; }
        }

        /// <summary>
        /// This is the live dictionary, not a copy. Changes made through it show up in Items
        /// without raising any event.
        /// </summary>
        protected Dictionary<int, T> NativeItems
        {
            get { return _items; }
        }

        protected virtual void OnItemAdded(T item)
        {
            if (ItemAdded != null)
            {
                ItemAdded(this, new ConfigurationLayerEventArgs<T>(item));
            }
        }

        protected virtual void OnItemChanged(T item)
        {
            if (ItemChanged != null)
            {
                ItemChanged(this, new ConfigurationLayerEventArgs<T>(item));
            }
        }

        protected virtual void OnItemDeleted(T item)
        {
            if (ItemDeleted != null)
            {
                ItemDeleted(this, new ConfigurationLayerEventArgs<T>(item));
            }
        }
    }
}
