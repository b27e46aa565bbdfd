/*
 * Keeps a layer of screen objects keyed by integer id inside a host control, and tells listeners
 * when an item is added, changed or removed. The abstract base owns the item dictionary, the
 * visibility flag and the event-raising helpers. The concrete ConfigurationLayer supplies AddItem
 * and ChangeItem, and gives each new item the layer's meters-to-pixels conversion before storing
 * it. Subclasses reach the store through NativeItems and the conversion through OnScreen. Each
 * add, change or delete refreshes the host control so it repaints, and raises the matching event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    public abstract class BaseConfigurationLayer<T> : IConfigurationLayer<T>
    {
        //Instance data

        private string _name;

        private Control _hostControl;

        /// <summary>
        /// Keyed by item id; because this is a Dictionary, adding a second item with an id already
        /// present throws instead of replacing the first.
        /// </summary>
        private Dictionary<int, T> _items;
        /// <summary>
        /// Given to every item that ConfigurationLayer.AddItem stores, so all items of one layer
        /// share the same scale.
        /// </summary>
        private HmiLib.VesselShape.View.ConfigurationDelegates.PixelConversion _onScreen;
        private bool _visible;

        #region Events

        //Implementation of IConfigurationLayer<T>
        public event EventHandler<ConfigurationLayerEventArgs<T>> ItemAdded;
        public event EventHandler<ConfigurationLayerEventArgs<T>> ItemChanged;
        public event EventHandler<ConfigurationLayerEventArgs<T>> ItemDeleted;
        #endregion

        #region Constructors

        public BaseConfigurationLayer(string name, Control hostControl, HmiLib.VesselShape.View.ConfigurationDelegates.PixelConversion onScreen)
        {
            _name = name;
            _hostControl = hostControl;
            _items = new Dictionary<int, T>();
            _onScreen = onScreen;
            _visible = true;
        }
        #endregion

        #region Abstract methods

        public abstract void AddItem(T item);

        public abstract void ChangeItem(T item);

        #endregion

        //Implementation of IConfigurationLayer<T>

        #region Properties

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the dictionary's live value collection, so it reflects later adds and deletes;
        /// its order is not guaranteed.
        /// </summary>
        public System.Collections.Generic.ICollection<T> Items
        {
            get { return _items.Values; }
        }

        public Control HostControl
        {
            get { return _hostControl; }
        }

        public bool Visible
        {
            get { return _visible; }
            // Repaints only when the flag really changes, so setting the same value twice costs no
            // refresh.
            set { if (value != _visible) { _visible = value; _hostControl.Refresh(); } }
        }
        #endregion

        /// <summary>
        /// An unknown id is ignored, but the host is still refreshed. The item is removed before
        /// ItemDeleted is raised, so handlers no longer see it in Items.
        /// </summary>
        public void DeleteItem(int id)
        {
            if (_items.ContainsKey(id))
            {
                T item = _items[id];
                _items.Remove(id);
                OnItemDeleted(item);
            }
            _hostControl.Refresh();
        }

        /// <summary>
        /// Returns default(T) when the id is absent, which is null for reference types such as
        /// IConfigurationScreenObject.
        /// </summary>
        public T GetItem(int id)
        {
            T item = default(T);
            _items.TryGetValue(id, out item);
            return item;
        }

        //For inheritance

        #region Properties

        protected HmiLib.VesselShape.View.ConfigurationDelegates.PixelConversion OnScreen
        {
            get { return _onScreen; }
        }

        protected Dictionary<int, T> NativeItems
        {
            get { return _items; }
        }

        #endregion

        #region Event raising

        protected virtual void OnItemAdded(T item)
        {
            // Null when nobody has subscribed, so the event is raised only if there are listeners.
            if (ItemAdded != null)
                ItemAdded(this, new ConfigurationLayerEventArgs<T>(item));
        }

        protected virtual void OnItemChanged(T item)
        {
            if (ItemChanged != null)
                ItemChanged(this, new ConfigurationLayerEventArgs<T>(item));
        }

        protected virtual void OnItemDeleted(T item)
        {
            if (ItemDeleted != null)
                ItemDeleted(this, new ConfigurationLayerEventArgs<T>(item));
        }
        #endregion
    }

    public class ConfigurationLayer : BaseConfigurationLayer<IConfigurationScreenObject>
    {
        #region Constructor

        public ConfigurationLayer(string name, Control hostControl, HmiLib.VesselShape.View.ConfigurationDelegates.PixelConversion onScreen)
            : base(name, hostControl, onScreen)
        {

        }
        #endregion

        #region Overrides

        /// <summary>
        /// Null items are skipped. The conversion is assigned before UpdateCache runs, so the cache
        /// update already has it. A duplicate Id makes Add throw, before the refresh and before the
        /// event.
        /// </summary>
        public override void AddItem(IConfigurationScreenObject item)
        {
            if (item != null)
            {
                item.ConvertMetersToPixels = OnScreen;

                item.UpdateCache();
                NativeItems.Add(item.Id, item);
                HostControl.Refresh();
                OnItemAdded(item);
            }
        }

        /// <summary>
        /// Copies location, size, direction and name onto the stored instance instead of replacing
        /// it, so the stored object keeps its conversion delegate. Ids that are not present are
        /// ignored, and the event carries the caller's item, not the stored one.
        /// </summary>
        public override void ChangeItem(IConfigurationScreenObject item)
        {
            if (NativeItems.ContainsKey(item.Id))
            {
                IConfigurationScreenObject cacheVersion = NativeItems[item.Id];
                cacheVersion.Update(item.ViewObject.Location, item.ViewObject.Size, item.Direction, item.Name);
                HostControl.Refresh();
                OnItemChanged(item);
            }
        }
        #endregion
    }
}
