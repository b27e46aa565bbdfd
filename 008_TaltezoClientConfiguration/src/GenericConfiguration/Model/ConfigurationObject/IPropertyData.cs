using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
    /// <summary>
    /// Interface for hosting data for a single property.
    /// </summary>
    public interface IPropertyData
    {
        /// <summary>
        /// Gets the property name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets a new value for this property.
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Gets or sets the mode of this property.
        /// </summary>
        StorageChange Change { get; set; }
    }
}
