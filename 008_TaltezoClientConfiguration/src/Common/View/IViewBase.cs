namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Base for views shown under a tab, using Title as the header.
    /// </summary>
    public interface IViewBase
    {
        /// <summary>
        /// Gets the name of the view suiteable for use as a tab header.
        /// </summary>
        /// <value>A string to show as a tab.</value>
        string Title { get; }
    }
}
