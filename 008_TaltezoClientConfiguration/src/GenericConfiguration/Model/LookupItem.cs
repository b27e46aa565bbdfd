using System.ComponentModel;
using System;
using System.Globalization;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// A class for providing collections of lookup items.
    /// </summary>
    [TypeConverter(typeof(LookupItemConverter))]
    public class LookupItem
    {
        /// <summary>
        /// Id may be any object; only DisplayName is used for display and for converting text back
        /// to an item.
        /// </summary>
        private object id;
        private string displayName;

        public LookupItem(object id, string displayName)
        {
            this.id = id;
            this.displayName = displayName;
        }

        public object Id
        {
            get
            {
                return this.id;
            }
        }
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        /// <summary>
        /// The grid and combo boxes show this text, and ConvertFrom matches typed or chosen text
        /// against it.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }


    /// <summary>
    /// A typconverter for class LookupItem.
    /// This will provide items for the PropertyGrid or when using combobox controls.
    /// </summary>
    public class LookupItemConverter : TypeConverter
    {
        public LookupItemConverter() : base()
        {
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Needs to return true to provide lookup items.
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Values cannnot be modified. Only lookup items may be selected.
            return true;
        }

        /// <summary>
        /// Returns the base result, null, when there is no context, so no list is offered then.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // When the user has selected certain property in the PropertyGrid, this method will be called.

            // Check if context is null. This may happen when using this typeconverter for combobox controls.
            if (context != null)
            {
                // For the context to be valid it has to have a valid Owner.
                // Also, it has to expose lookup items.
                if (context.Instance is ILookupSupport)
                {
                    ILookupSupport owner = context.Instance as ILookupSupport;

                    //
                    // Call GetLookupItems (of the owner) to return all
                    // lookup items relevent to the property we want to set.
                    //

                    System.ComponentModel.PropertyDescriptor pd = context.PropertyDescriptor;
                    if (owner != null)
                    {

                        // The property name picks which items the owner offers.
                        LookupItem[] lookupItems = owner.GetLookupItems(pd.Name);
                        return new TypeConverter.StandardValuesCollection(lookupItems);
                    }
                }
                else
                {
                    // The message carries the context's type name.
                    throw new NotImplementedException("Owner class has to implement ILookupSupport: " + context.GetType().FullName);
                }
            }
            // Note that base.GetStandardValues returns null.
            return base.GetStandardValues(context);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are accepted so text chosen or typed in the grid can be turned back into a
            // LookupItem.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value throws here before any lookup is made.
            if (value.GetType() == typeof(string))
            {
                // Without a context a string falls through to the base converter, which throws
                // NotSupportedException.
                if (context != null)
                {
                    ILookupSupport owner = context.Instance as ILookupSupport;

                    System.ComponentModel.PropertyDescriptor pd = context.PropertyDescriptor;
                    if (owner != null)
                    {
                        LookupItem[] lookupItems = owner.GetLookupItems(pd.Name);
                        string name = (string)value;
                        // Matching is exact and case-sensitive; the first item with that display
                        // name wins, so with duplicate names the earlier item is returned.
                        foreach (LookupItem li in lookupItems)
                        {
                            if (li.DisplayName == name)
                            {
                                return li;
                            }
                        }
                        // Unmatched text gives null rather than an exception.
                        return null;
                    }
                    else
                    {
                        throw new NotImplementedException("Owner class has to implement ILookupSupport: " + context.GetType().FullName);
                    }
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
