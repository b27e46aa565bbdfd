namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Interface for operations on a node.
    /// </summary>
    public interface IConfigurationOperation
    {
        /// <summary>
        /// Returns the Id for the operation.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Returns the displayname of the operation.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Invoke the operation.
        /// </summary>
        void Invoke();
    }
}
