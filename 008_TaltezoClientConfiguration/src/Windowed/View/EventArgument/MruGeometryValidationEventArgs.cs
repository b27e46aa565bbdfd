/*
 * Carries one geometry value of one sensor for validation; the sensor, property type and value are
 * fixed, while the result, message and original value are outputs.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class MruGeometryValidationEventArgs : EventArgs
    {
        public MruGeometryValidationEventArgs(int sensorId, MruGeometryPropertyType type, double value)
        {
            SensorIdentifier = sensorId;
            PropertyType = type;
            Value = value;
        }

        public int SensorIdentifier { get; private set; }

        public MruGeometryPropertyType PropertyType { get; private set; }

        public double Value { get; private set; }

        public MruGeometryValidationType Result { get; set; }

        public string ValidationMessage { get; set; }

        /// <summary>
        /// Defaults to 0, so a value of zero cannot tell an unset original apart from a real
        /// original of zero.
        /// </summary>
        public double OriginalValue { get; set; }
    }
}
