using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
	/// <summary>
	/// Handler signature for events that carry property specification data.
	/// </summary>
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary>
    /// Configuration data property interface to allow for hierarchical node property getter and setter in a collection
    /// </summary>
	public interface IPropertyData
	{
        /// <summary>
        /// Change records the storage change state that goes with the value.
        /// </summary>
        string Name { get; }
        object Value { get; set; }
        StorageChange Change { get; set; }
	}
}
