using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.Utility
{
    /// <summary>
    /// A value of a given Type with optional inclusive bounds. It is edited as text through
    /// RangedTypeConverter.
    /// </summary>
    [TypeConverter(typeof(RangedTypeConverter))]
    [DefaultProperty("Value")]
    internal class RangedType
    {
        /// <summary>
        /// The type
        /// </summary>
        public Type Type { get; set; }
        /// <summary>
        /// The value
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Minimum value of Value
        /// </summary>
        public object Minimum { get; set; }
        /// <summary>
        /// Maximum value of Value
        /// </summary>
        public object Maximum { get; set; }

        /// <summary>
        /// Convert to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Throws when Value is null.
            return Value.ToString();
        }
    }

    /// <summary>
    /// Custom type converter for <see cref="RangedType"/>
    /// </summary>
    internal class RangedTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to 
        /// the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you want to convert from.</param>
        /// <returns>true if this converter can be used to convert from the specified type; otherwise, false.</returns>
        /// <PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1"/><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*"/></PermissionSet>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, 
        /// using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        /// <PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1"/><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" PathDiscovery="*AllFiles*"/></PermissionSet>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
        /// <exception cref="FormatException">The value is out of range.</exception>
        /// <PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1"/><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*"/></PermissionSet>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The current RangedType is read from the edited property so its Type and bounds
                // guide the parse. A context without a property descriptor, or a property that is
                // not a RangedType, fails here.
                var propertyType = context.PropertyDescriptor.GetValue(null) as RangedType;
                // Parses with the shared framework culture, not the culture argument, so decimal
                // separators do not depend on the user's locale.
                object convertedFromString = Convert.ChangeType(value, propertyType.Type, ENFormat.FrameworkCulture);

                // Check that convertedFromString is in range
                if (InRange(convertedFromString, propertyType.Minimum, propertyType.Maximum))
                {
                    // The existing instance is changed in place and returned, so its bounds and
                    // Type carry over.
                    propertyType.Value = convertedFromString;
                    return propertyType;
                }
                else
                {
                    string rangeString = RangeToString(propertyType.Minimum, propertyType.Maximum);
                    // The message shows the rejected value, e.g. "Value 12 is not within range [0,
                    // 10]."
                    throw new FormatException(string.Format(ENFormat.FrameworkCulture, "Value {0} is not within range {1}.", convertedFromString, rangeString));
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the <paramref name="value"/> parameter to.</param>
        /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
        /// <PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1"/><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*"/></PermissionSet>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is RangedType && destinationType == typeof(string))
            {
                var rangedType = value as RangedType;
                // The value is formatted with the framework culture so it round-trips through
                // ConvertFrom.
                return Convert.ToString(rangedType.Value, ENFormat.FrameworkCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns true if <see cref="value"/> is between <see cref="minimum"/> and <see cref="maximum"/> (inclusive)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        /// <returns></returns>
        private bool InRange(object value, object minimum, object maximum)
        {
            bool returnValue = true;
            // A value that is not IComparable is always accepted.
            var comparableValue = value as IComparable;

            if (comparableValue != null)
            {
                if (minimum != null)
                {
                    // CompareTo needs the bound to be the same runtime type as the value. For
                    // example, an int value against a double bound throws ArgumentException.
                    returnValue = (comparableValue.CompareTo(minimum) >= 0);
                }
                if (maximum != null)
                {
                    // The &= keeps a failed minimum check from being cleared by the maximum check.
                    returnValue &= (comparableValue.CompareTo(maximum) <= 0);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Return a string representation of the range
        /// </summary>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        /// <returns></returns>
        private string RangeToString(object minimum, object maximum)
        {
            string returnValue = String.Empty;

            // An open bound is shown with an angle bracket, e.g. "[0,>" has no maximum and "<,10]"
            // has no minimum.
            if (minimum != null)
            {
                if (maximum != null)
                {
                    returnValue = String.Format(ENFormat.FrameworkCulture, "[{0}, {1}]", minimum, maximum);
                }
                else
                {
                    returnValue = String.Format(ENFormat.FrameworkCulture, "[{0},>", minimum);
                }
            }
            else
            {
                // With both bounds null this gives "<,]". InRange always accepts in that case, so
                // it is not reached from ConvertFrom.
                returnValue = String.Format(ENFormat.FrameworkCulture, "<,{0}]", maximum);
            }
            return returnValue;
        }
    }
}
