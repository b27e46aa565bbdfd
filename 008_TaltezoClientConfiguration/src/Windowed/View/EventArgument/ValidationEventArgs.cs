/*
 * Carries a value of any type for validation, fixed when created; the result, message and original
 * value are outputs to fill in.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class ValidationEventArgs<T> : EventArgs
    {
        private readonly T _value;
        private bool _validationResult;
        private string _message;
        private T _originalValue;

        /// <summary>
        /// Only the value is set here: the result starts false, the message null and the original
        /// value default(T), so an unanswered check fails.
        /// </summary>
        public ValidationEventArgs(T value)
        {
            _value = value;
        }

        public T Value
        {
            get { return _value; }
        }

        public bool ValidationResult
        {
            get { return _validationResult; }
            set { _validationResult = value; }
        }

        public string Message 
        { 
            get { return _message; }
            set { _message = value; }
        }

        public T OriginalValue { 
            get { return _originalValue; }
            set { _originalValue = value; }
        }
    }
}
