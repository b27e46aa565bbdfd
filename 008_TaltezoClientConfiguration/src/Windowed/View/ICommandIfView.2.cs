namespace Taltezo.ClientConfiguration.Windowed.View
{
    using System;

    /// <summary>
    /// base view for tcp/ip and tcp/ip serial port monitor. 
    /// </summary>
    public interface ICommandIfView
    {
        /// <summary>
        /// Shows the view
        /// </summary>
        void ShowView();

        /// <summary>
        /// Hides the view.
        /// </summary>
        void HideView();

        /// <summary>
        /// event triggered when data was change.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// Clears the view.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets or sets tcp port
        /// </summary>
        string TcpPort { get; set; }
    }
}
