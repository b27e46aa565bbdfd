namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface
{
    /// <summary>
    /// Interface for the MVC to query the MVC.
    /// </summary>
    public interface IControllerQuery
    {
        /// <summary>
        /// Is the configuration dirty, i.e. has changed since last write.
        /// </summary>
        bool IsConfigurationDirty { get; }
    }
}
