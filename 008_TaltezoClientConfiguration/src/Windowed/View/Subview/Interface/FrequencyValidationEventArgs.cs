/*
 * Carries a frequency to be checked; a handler sets Valid, which starts false, and may add a
 * message.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    public class FrequencyValidationEventArgs : EventArgs
    {
        public FrequencyValidationEventArgs(double frequency)
        {
            Frequency = frequency;
        }

        public double Frequency { get; private set; }
        public bool Valid { get; set; }
        public string ValidationMessage { get; set; }
    }
}
