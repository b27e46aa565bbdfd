namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// Possible placement of the configuration panel.
    /// </summary>
    public enum PanelPreference
    {
        /// <summary>
        /// The preferred position of the panel is to the right of the vessel
        /// </summary>
        Right,
        /// <summary>
        /// The preferred position of the panel is below the vessel
        /// </summary>
        Lower
    }
}
