/*
 * Checks a configuration value against an inclusive minimum, an inclusive maximum and an optional
 * list of allowed values, all taken from ConfigMetaInfo. Each bound and list entry is converted to
 * the parameter's type with the framework culture. ValidateValue runs the checks in the order
 * minimum, maximum, value set and reports the first one that fails.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.VesselShape.Model
{
    public class ConfigurationParameterValidator : IStorageParameterValidator
    {
        private object _minValue;

        private object _maxValue;

        private ICollection<object> _valueList;

        private bool _strictValueList;

        public ConfigurationParameterValidator(Type type, ConfigMetaInfo metaInfo)
        {
            // A null or empty Min or Max means there is no bound. A string that cannot be
            // converted to the type makes the constructor throw.
            _minValue = !string.IsNullOrEmpty(metaInfo.Min) ? Convert.ChangeType(metaInfo.Min, type, ENFormat.FrameworkCulture) : null;
            _maxValue = !string.IsNullOrEmpty(metaInfo.Max) ? Convert.ChangeType(metaInfo.Max, type, ENFormat.FrameworkCulture) : null;

            _valueList = new List<object>(metaInfo.GetNumEnumValues());
            // If StrictEnum is missing, the list is treated as not strict.
            _strictValueList = metaInfo.StrictEnum.HasValue ? metaInfo.StrictEnum.Value : false;
            for (int i = 0; i < metaInfo.GetNumEnumValues(); i++)
            {
                _valueList.Add(Convert.ChangeType(metaInfo.GetEnumValue(i), type, ENFormat.FrameworkCulture));
            }
        }

        #region IParameterValidator Members

        public object MinimumValue
        {
            get { return _minValue; }
        }

        public object MaximumValue
        {
            get { return _maxValue; }
        }

        public System.Collections.Generic.ICollection<object> ValueSet
        {
            get { return _valueList; }
        }

        /// <summary>
        /// An empty list accepts any value, and a non-strict list also accepts any value. A strict
        /// list requires Equals to match one of its entries. That match depends on the type, so a
        /// boxed long 5 does not equal an entry stored as int 5.
        /// </summary>
        public bool ValueSetValidation(object value)
        {
            if (_valueList.Count > 0)
            {
                if (_strictValueList)
                {
                    foreach (object item in _valueList)
                    {
                        if (value.Equals(item))
                        {
                            return true;
                        }   
                    }
                }
                return !_strictValueList;
            }
            return true;
        }

        /// <summary>
        /// A value that is not IComparable passes. The comparison is &gt;= 0, so the bound itself
        /// is allowed: with a minimum of 0, the value 0 passes and -1 fails.
        /// </summary>
        public bool MinimumValidation(object value)
        {
            if (_minValue != null)
            {
                if (value is IComparable)
                {
                    IComparable comparable = value as IComparable;
                    return comparable.CompareTo(_minValue) >= 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Like the minimum check, the bound is inclusive: with a maximum of 10, the value 10
        /// passes and 11 fails.
        /// </summary>
        public bool MaximumValidation(object value)
        {
            if (_maxValue != null)
            {
                if (value is IComparable)
                {
                    IComparable comparable = value as IComparable;
                    return comparable.CompareTo(_maxValue) <= 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Only one failure is reported. A value below the minimum that is also missing from a
        /// strict list returns MinimumFailure.
        /// </summary>
        public ValidationResult ValidateValue(object value)
        {
            ValidationResult result = ValidationResult.Success;
            if (!MinimumValidation(value))
            {
                result = ValidationResult.MinimumFailure;
            }
            else if (!MaximumValidation(value))
            {
                result = ValidationResult.MaximumFailure;
            }
            else if (!ValueSetValidation(value))
            {
                result = ValidationResult.ValueSetFailure;
            }
            return result;           
        }

        #endregion
    }
}
