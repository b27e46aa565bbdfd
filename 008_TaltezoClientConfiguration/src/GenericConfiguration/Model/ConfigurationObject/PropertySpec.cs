using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
	/// <summary>
	/// Describes one property that a <see cref="PropertyBag"/> shows: name, type, category and description.
	/// </summary>
	public class PropertySpec
	{
		public PropertySpec(string name, Type type, string category)
			: this(name, type, category, null)
		{
		}

		public PropertySpec(string name, Type type, string category, string description)
		{
			Name = name;
			Type = type;
			Category = category;
			Description = description;
		}

		public string Name { get; private set; }

		public Type Type { get; private set; }

		public string Category { get; private set; }

		public string Description { get; private set; }

		/// <summary>
		/// Extra attributes (for example a type converter) given to the property; may be null.
		/// </summary>
		public Attribute[] Attributes { get; set; }
	}
}
