namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Interface for lookup support for a client-classt configuration object.
    /// The returned lookupitems are dependent on the value of the property name.
    /// </summary>
    public interface ILookupSupport
    {
        /// <summary>
        /// Gets the lookup items for the specified property name.
        /// </summary>
        /// <param name="propertyName">The name of the property which value will be used.</param>
        /// <returns>The lookup items as a list of <see cref="LookupItem"/>.</returns>
        LookupItem[] GetLookupItems(string propertyName);
    }
}
