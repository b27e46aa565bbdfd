/*
 * Declares minimum, maximum and value-set checks for a stored parameter. ValidateValue returns a
 * single ValidationResult: Success, or the check that failed.
 */
using System.Collections.Generic;

namespace Taltezo.HmiLib.VesselShape.Model {
	public enum ValidationResult { Success, MinimumFailure, MaximumFailure, ValueSetFailure }
	public interface IStorageParameterValidator {
		object MinimumValue { get; }
		object MaximumValue { get; }
		ICollection<object> ValueSet { get; }
		bool ValueSetValidation(object value);
		bool MinimumValidation(object value);
		bool MaximumValidation(object value);
		ValidationResult ValidateValue(object value);
  }
}
