/*
 * Exposes a set of properties defined at run time to anything that reads objects through
 * TypeDescriptor, such as a PropertyGrid. GetProperties turns each PropertySpec in Properties into
 * a descriptor that carries its category, description and extra attributes. That descriptor stores
 * nothing itself: its GetValue and SetValue raise the bag's GetValue and SetValue events, so a
 * subscriber holds the actual values. A change to Properties shows up on the next GetProperties
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
	/// <summary>
	/// A configuration object whose properties are not members of a class but the <see cref="PropertySpec"/>s in
	/// <see cref="Properties"/>; it describes them to a PropertyGrid and hands the values through
	/// <see cref="OnGetValue"/> and <see cref="OnSetValue"/>.
	/// </summary>
	public class PropertyBag : ConfigurationObject, ICustomTypeDescriptor
	{
		/// <summary>
		/// The list that GetProperties reads. It is exposed mutably through Properties, so specs
		/// can be added after construction.
		/// </summary>
		private readonly List<PropertySpec> properties = new List<PropertySpec>();

		public event PropertySpecEventHandler GetValue;

		public event PropertySpecEventHandler SetValue;

		public List<PropertySpec> Properties
		{
			get { return properties; }
		}

		protected virtual void OnGetValue(PropertySpecEventArgs e)
		{
			if (GetValue != null)
			{
				GetValue(this, e);
			}
		}

		protected virtual void OnSetValue(PropertySpecEventArgs e)
		{
			if (SetValue != null)
			{
				SetValue(this, e);
			}
		}

		#region ICustomTypeDescriptor

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
			foreach (PropertySpec spec in properties)
			{
				List<Attribute> specAttributes = new List<Attribute>();
				// A null category or description adds no attribute, so the grid files the property
				// under its default category with no help text.
				if (spec.Category != null) specAttributes.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null) specAttributes.Add(new DescriptionAttribute(spec.Description));
				if (spec.Attributes != null) specAttributes.AddRange(spec.Attributes);
				// Each call builds new descriptors, one per spec and in list order, all bound to
				// this bag.
				descriptors.Add(new PropertySpecDescriptor(spec, this, specAttributes.ToArray()));
			}
			return new PropertyDescriptorCollection(descriptors.ToArray());
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// The attributes argument never filters the result, so both overloads return the same
			// set.
			return GetProperties(new Attribute[0]);
		}

		/// <summary>
		/// Passing true makes TypeDescriptor skip this ICustomTypeDescriptor, so these calls do not
		/// recurse back into the bag.
		/// </summary>
		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty() { return null; }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		/// <summary>
		/// The bag itself is the component that PropertyGrid hands to each descriptor's GetValue
		/// and SetValue.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

		#endregion

		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private readonly PropertySpec spec;
			private readonly PropertyBag bag;

			public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attributes)
				: base(spec.Name, attributes)
			{
				this.spec = spec;
				this.bag = bag;
			}

			public override Type ComponentType { get { return bag.GetType(); } }
			/// <summary>
			/// Every property can be written. None can be reset. ShouldSerializeValue returning
			/// false means a grid never shows a value in bold as changed.
			/// </summary>
			public override bool IsReadOnly { get { return false; } }
			public override Type PropertyType { get { return spec.Type; } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }

			public override object GetValue(object component)
			{
				// Value starts as null and a GetValue subscriber fills it in. With no subscriber
				// the grid gets null.
				PropertySpecEventArgs e = new PropertySpecEventArgs(spec, null);
				bag.OnGetValue(e);
				return e.Value;
			}

			public override void SetValue(object component, object value)
			{
				// With no SetValue subscriber, the value the grid passes is not kept anywhere.
				bag.OnSetValue(new PropertySpecEventArgs(spec, value));
			}
		}
	}
}
