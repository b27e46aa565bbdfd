using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
	/// <summary>
	/// Class <c>PropertyTable</c> is used by PropertyGrid when displaying ClientConfigurationObjects.
	/// </summary>
	public class PropertyTable : PropertyBag
	{
        /// <summary>
        /// Dictionary to store the value of each property.
        /// The property name is used as a key.
        /// You can get the value of a property with the indexer for this class.
        /// </summary>
        private Dictionary<string, IPropertyData> propValues;


		public PropertyTable(): base()
		{
            propValues = new Dictionary<string, IPropertyData>();
		}

        /// <summary>
        /// Get the property with the specified key.
        /// </summary>
        /// <value>The PropertyData associated with the key. The property name is used as key.</value>
        /// <returns>Value of the specified property.</returns>
        public IPropertyData this[string key]
        {
            get
            {
                // An unknown name returns null rather than throwing; the setter adds a new entry
                // or replaces an existing one.
                if (propValues.ContainsKey(key))
                {
                    return propValues[key];
                }
                return null;
            }
            set
            {
                propValues[key] = value;
            }
        }


        /// <summary>
        /// Assigns the value for the specified propertyname to e.Value.
        /// </summary>
        /// <param name="e">PropertySpecEventArgs with the argument e.Property.Name = The property to Get.</param>
		protected override void OnGetValue(PropertySpecEventArgs e)
		{
            // The property is found so it is assumed here that it is not null.
            e.Value = propValues[e.Property.Name].Value;
			base.OnGetValue(e);
		}


        /// <summary>
        /// Sets the value of the property specified by e.Property.Name to e.Value.
        /// </summary>
        /// <param name="e">Class PropertySpecEventArgs with 
        /// e.Property.Name = The property
        /// e.Value = The value to set.</param>
		protected override void OnSetValue(PropertySpecEventArgs e)
		{
            // Unlike the indexer, this throws KeyNotFoundException when no entry exists for the
            // name, so each shown property needs an entry first.
            propValues[e.Property.Name].Value = e.Value;
			base.OnSetValue(e);
            // The change is flagged only after the value is stored and the base handler has run;
            // an exception above skips it.
            SetConfigurationModified();
		}
	}
}
