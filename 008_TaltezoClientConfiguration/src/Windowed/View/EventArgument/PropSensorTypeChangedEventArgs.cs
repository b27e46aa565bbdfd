/*
 * Signals a new sensor type, given as a string and stored without checks.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class PropSensorTypeChangedEventArgs : EventArgs
    {
        public PropSensorTypeChangedEventArgs(string newSensorType)
        {
            SensorType = newSensorType;
        }

        public string SensorType { get; private set; }
    }
}
