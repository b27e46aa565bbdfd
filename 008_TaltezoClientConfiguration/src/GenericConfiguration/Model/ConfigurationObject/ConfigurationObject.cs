using System;
using System.Collections.Generic;
using System.Reflection;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
    /// <summary>
    /// Base class for editable configuration objects. It raises Modified for its own changes and
    /// for those of registered children, and serves lookup lists per property name.
    /// </summary>
    public abstract class ConfigurationObject : IConfigurationObject, ILookupSupport
    {
        private Dictionary<String, LookupProxy> lookupProxyDictionary;
        
        public ConfigurationObject()
        {
            this.lookupProxyDictionary = new Dictionary<String, LookupProxy>();
        }

        /// <summary>
        /// Subclasses call this after changing a value so that listeners, including parent objects,
        /// see the change.
        /// </summary>
        protected void SetConfigurationModified()
        {
            if (Modified != null)
            {
                Modified(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds the modified handler for a child configuration object
        /// </summary>
        /// <param name="childConfigurationObject">The child configuration object</param>
        protected void AddChildModifiedHandler(ConfigurationObject childConfigurationObject)
        {
            // Changes bubble up: a child's Modified raises this object's Modified, which in turn
            // reaches its own parent. The handler is never removed.
            childConfigurationObject.Modified += OnChildConfigurationObjectModified;
        }

        private void OnChildConfigurationObjectModified(object sender, EventArgs e)
        {
            this.SetConfigurationModified();
        }

        #region IConfigurationObject Members

        public event EventHandler Modified;

        #endregion

        #region ILookupSupport Members

        /// <summary>
        /// Gets the lookup items for the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        public LookupItem[] GetLookupItems(String propertyName)
        {
            LookupProxy lookupProxy = null;

            // A property without a registered handler yields an empty array, never null.
            if (this.lookupProxyDictionary.TryGetValue(propertyName, out lookupProxy))
            {
                // Evaluate the event to get the lookup items
                return lookupProxy.GetLookupItems(this);
            }
            // Return an empty array
            return new LookupItem[0];
        }

        #endregion

        /// <summary>
        /// Adds a lookup handler.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="getLookupItems">The get lookup items.</param>
        public void AddLookupHandler(String propertyName, GetLookupItemsDelegate getLookupItems, EventArgs e)
        {
            // propertyName must name a public property of the runtime type. Registering the same
            // name twice throws from Dictionary.Add.
            Type type = this.GetType();
            PropertyInfo getPropertyInfo = type.GetProperty(propertyName);
            
            if (getPropertyInfo != null)
            {
                this.lookupProxyDictionary.Add(propertyName, new LookupProxy(getLookupItems, e));
            }
            else
            {
                throw new ArgumentException("There is no parameter with the name " + propertyName);
            }
        }

        /// <summary>
        /// Lookup proxy object - issue the handler instead of the event handler.
        /// </summary>
        private class LookupProxy
        {
            /// <summary>
            /// Lookup handler
            /// </summary>
            private GetLookupItemsDelegate getLookupItems;

            /// <summary>
            /// The EventArgs given at registration are passed unchanged on every lookup.
            /// </summary>
            private EventArgs e;

            /// <summary>
            /// Initializes a new instance of the <see cref="LookupProxy"/> class.
            /// </summary>
            /// <param name="getLookupItems">The get lookup items handler.</param>
            public LookupProxy(GetLookupItemsDelegate getLookupItems, EventArgs e)
            {
                this.getLookupItems = getLookupItems;
                this.e = e;
            }

            /// <summary>
            /// Gets the lookup items.
            /// </summary>
            /// <param name="sender">The configuration item.</param>
            /// <returns></returns>
            public LookupItem[] GetLookupItems(object sender)
            {
                // The sender is the configuration object that owns this proxy.
                return this.getLookupItems(sender, e);
            }
        }

        public delegate LookupItem[] GetLookupItemsDelegate(object sender, EventArgs e);
    }
}
