/*
 * Placeholder sensor for an empty slot that carries only an index and a class, is named Not
 * configured, and reports IsConfigured as false.
 */
using Taltezo.Services.Sensors;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    internal class UnconfiguredSensorModelObject : SensorModelObject
    {
        /// <summary>
        /// Enabled is not set here, so it keeps its default of false.
        /// </summary>
        public UnconfiguredSensorModelObject(uint index, SensorClass source)
        {
            Name = "Not configured";
            Index = index;
            Source = source;
        }

        public override bool IsConfigured { get => false; }
    }
}
