namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Interface for resources used directly by nodes.
    /// </summary>
    public interface IConfigurationEditorResource
    {
        /// <summary>
        /// Returns the Id for the resource.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Returns the actual resource.
        /// </summary>
        object Resource { get; }
    }
}
