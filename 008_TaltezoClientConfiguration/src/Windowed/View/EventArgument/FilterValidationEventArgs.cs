/*
 * Carries a damping value and a period for validation, each with a flag saying whether it should
 * be checked; the outcome comes back in Valid and Message.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class FilterValidationEventArgs : EventArgs
    {
        private readonly double _damping;
        private readonly double _period;
        private bool _valid;
        /// <summary>
        /// Both values are always stored; these flags only say which of them to check.
        /// </summary>
        private readonly bool _validateDamping;
        private readonly bool _validatePeriod;

        public FilterValidationEventArgs(double damping, bool validateDamping, double period, bool validatePeriod)
        {
            _damping = damping;
            _validateDamping = validateDamping;
            _period = period;
            _validatePeriod = validatePeriod;
            // Starts invalid, so the filter counts as valid only once something sets Valid to
            // true.
            _valid = false;
        }

        public double Damping
        {
            get { return _damping; }
        }

        public bool ValidateDamping
        {
            get { return _validateDamping; }
        }

        public double Period
        {
            get { return _period; }
        }

        public bool ValidatePeriod
        {
            get { return _validatePeriod; }
        }

        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        public string Message { get; set; }
    }
}
