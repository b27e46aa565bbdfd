/*
 * Converts between text and ConstrainedType so that a property grid can edit such a value as text.
 * Typed text becomes a new ConstrainedType that copies the current value's type, constraints and
 * strictness, with the text converted to that type as its value. Conversion to string uses the
 * value's ToString.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.Utility
{
	/// <summary>
	/// Lets a value of a non-strict <see cref="ConstrainedType"/> be typed in as text, besides being picked
	/// from its constraints.
	/// </summary>
	internal class ContrainedTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			// The current value is read through the context's descriptor. Without a context, or
			// when the value is not a ConstrainedType, the base converter handles the input.
			ConstrainedType current = (context != null && context.PropertyDescriptor != null) ?
				context.PropertyDescriptor.GetValue(context.Instance) as ConstrainedType : null;
			if (text == null || current == null)
			{
				return base.ConvertFrom(context, culture, value);
			}
			ConstrainedType result = new ConstrainedType();
			result.Type = current.Type;
			result.Constraints = current.Constraints;
			result.Strict = current.Strict;
			// A null Type keeps the raw text. Otherwise the text is parsed with the invariant
			// culture, so "1.5" gives 1.5 whatever the UI culture. Text that the type cannot parse
			// makes Convert.ChangeType throw.
			result.Value = current.Type != null ? Convert.ChangeType(text, current.Type, CultureInfo.InvariantCulture) : text;
			return result;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is ConstrainedType)
			{
				return value.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
