using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Interface for a single object used by a client configuration.
    /// </summary>
    public interface IConfigurationObject
    {
        /// <summary>
        /// Notifies any hosting parties that the object has been modified
        /// </summary>
        event EventHandler Modified;
    }
}
