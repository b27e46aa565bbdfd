namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
    /// <summary>
    /// Represents the method that handles the PropertySpecValueChanged event.
    /// </summary>
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
