namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface
{
    /// <summary>
    /// Callback interface for attention form a SubController to the main controller.
    /// </summary>
    /// Use to query the state of the whole application without knowing anything about other sub controllers.
    /// Useful when reporting status in Comms or AutoMount.
    public interface IControllerQuery
    {
        /// <summary>
        /// True if any open editor has unsaved changes.
        /// </summary>
        bool IsConfigurationDirty { get; }
    }
}
