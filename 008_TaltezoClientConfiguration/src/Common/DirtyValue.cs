using System;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Common
{
    /// <summary>
    /// A value that remembers the value it was loaded with, so that an edit can be told apart from a load.
    /// Setting <see cref="InitialValue"/> loads a value (not dirty); setting <see cref="Value"/> edits it.
    /// </summary>
    /// <typeparam name="T">Type of the value.</typeparam>
    public class DirtyValue<T>
    {
        private T _initialValue;
        private T _value;

        /// <summary>Raised when <see cref="Value"/> changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Raised when a value is loaded through <see cref="InitialValue"/>.</summary>
        public event EventHandler InitialValueChanged;

        public DirtyValue()
            : this(default(T))
        {
        }

        public DirtyValue(T initialValue)
        {
            _initialValue = initialValue;
            _value = initialValue;
        }

        /// <summary>
        /// The loaded value. Setting it sets <see cref="Value"/> too, so the value is no longer dirty.
        /// </summary>
        public T InitialValue
        {
            get { return _initialValue; }
            set
            {
                _initialValue = value;
                _value = value;
                EventHandler handler = InitialValueChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The current (edited) value.
        /// </summary>
        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }
                _value = value;
                EventHandler handler = ValueChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// True when <see cref="Value"/> differs from <see cref="InitialValue"/>.
        /// </summary>
        public bool IsDirty
        {
            get { return !EqualityComparer<T>.Default.Equals(_value, _initialValue); }
        }

        /// <summary>
        /// Makes the current value the initial one (after it has been saved).
        /// </summary>
        public void ResetDirtyFlag()
        {
            _initialValue = _value;
        }

        public override string ToString()
        {
            return _value == null ? String.Empty : _value.ToString();
        }
    }
}
