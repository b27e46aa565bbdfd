/*
 * Holds one named configuration value with its type, an optional description and an optional
 * validator. Values given to a constructor are stored without checks. The Value setter accepts
 * null at once, and otherwise requires the exact declared type and a passing validation before it
 * replaces the stored value.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    using System;
    using Taltezo.HmiLib.VesselShape.Model;
    using Taltezo.Services.i18n;

    public class ConfigurationParameter : IStorageParameter
    {
        private string _description;
        private string _identifier;
        private Type _type;
        private IStorageParameterValidator _validator;
        private object _value;

        /// <summary>
        /// An untyped value is turned into a string with ENFormat.FrameworkCulture and typed as
        /// string, so later assignments must also pass strings.
        /// </summary>
        public ConfigurationParameter(string identifier, object value)
            : this(identifier, typeof(string), null, null, Convert.ToString(value, ENFormat.FrameworkCulture))
        { }

        public ConfigurationParameter(string identifier, Type type, object value)
            : this(identifier, type, null, null, value)
        { }

        public ConfigurationParameter(string identifier, Type type, string description, IStorageParameterValidator validator, object value)
        {
            _description = description;
            _identifier = identifier;
            _type = type;
            _validator = validator;
            // The initial value is not checked against the type or the validator.
            _value = value;
        }

        public string Description
        {
            get { return _description; }
        }

        public string Identifier
        {
            get { return _identifier; }
        }

        public Type Type
        {
            get { return _type; }
        }

        public object Value
        {
            get { return _value; }
            set
            {
                // Null clears the value without a type or validator check.
                if (value != null)
                {
                    // The runtime type must match exactly: an int given to a double parameter, or
                    // a subclass instance, goes to the wrong-type exception.
                    if (value.GetType() == this.Type)
                    {
                        // An equal value is ignored and is not validated again.
                        if (Value == null || !Value.Equals(value))
                        {
                            ValidationResult result = ValidationResult.Success;
                            if (_validator != null)
                            {
                                result = _validator.ValidateValue(value);
                            }
                            // Any result other than Success throws, and the previous value is
                            // kept.
                            if (result == ValidationResult.Success)
                            {
                                _value = value;
                            }
                            else
                            {
                                throw new ArgumentException("Value breaks validation rules: " + result.ToString(), "value");
                            }
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Value has wrong type. Expected " + _type.ToString(), "value");
                    }
                }
                else
                {
                    _value = null;
                }
            }
        }

        public IStorageParameterValidator Validator
        {
            get { return _validator; }
        }

        /// <summary>
        /// The Value setter never changes this property.
        /// </summary>
        public StorageChange Change { get; set; }
    }
}
