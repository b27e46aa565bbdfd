/*
 * Type converter that lets a property grid offer and accept values from a lookup list belonging to
 * each property. The object being edited must implement ILookupSupport. GetLookupItems is called
 * with the edited property's name both when the drop-down is filled and when typed text is
 * converted back. Text maps to the first LookupItem whose DisplayName matches it exactly.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    public class LookupItemConverter : TypeConverter
    {
        public LookupItemConverter()
            : base()
        {
        }

        /// <summary>
        /// Together with GetStandardValuesExclusive returning true, this makes the property grid
        /// show a closed drop-down of lookup values instead of a free text box.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // We have a look up list for this type
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Use values from look up list only
            return true;
        }

        /// <summary>
        /// Without a context, the base implementation is used. With a context whose instance lacks
        /// ILookupSupport, it throws NotImplementedException instead of falling back to the base.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                if (context.Instance is ILookupSupport)
                {
                    ILookupSupport lookupSupport = context.Instance as ILookupSupport;
                    PropertyDescriptor property = context.PropertyDescriptor;

                    if (lookupSupport != null)
                    {
                        // The whole list for this property name is wrapped as-is, so its order is
                        // the drop-down order.
                        System.Collections.ICollection list = lookupSupport.GetLookupItems(property.Name);
                        TypeConverter.StandardValuesCollection collection = new StandardValuesCollection(list);
                        return collection;
                    }
                }
                else
                {
                    throw new NotImplementedException("Owner class has to implement ILookupSupport: " + context.GetType().FullName);
                }

            }
            return base.GetStandardValues(context);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Only string input with a context is resolved here. The match compares DisplayName with
        /// ==, so it is case-sensitive. An unmatched string gives null rather than an exception:
        /// with items "Port" and "Starboard", the input "port" returns null.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string) && context != null)
            {
                ILookupSupport lookupSupport = context.Instance as ILookupSupport;
                PropertyDescriptor property = context.PropertyDescriptor;

                if (lookupSupport != null)
                {
                    LookupItem[] items = lookupSupport.GetLookupItems(property.Name);

                    string searchString = (string)value;
                    foreach (LookupItem item in items)
                    {
                        if (item.DisplayName == searchString)
                            return item;
                    }
                    return null;
                }
                else
                {
                    throw new NotImplementedException("Owner class has to implement ILookupSupport: " + context.GetType().FullName);
                }

            }
            // Non-string input, or a missing context, goes to the base converter.
            return base.ConvertFrom(context, culture, value);
        }

    }
}
