using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
	/// <summary>
	/// Carries the property and its value when a <see cref="PropertyBag"/> gets or sets a value.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		public PropertySpecEventArgs(PropertySpec property, object value)
		{
			Property = property;
			Value = value;
		}

		public PropertySpec Property { get; private set; }

		public object Value { get; set; }
	}
}
