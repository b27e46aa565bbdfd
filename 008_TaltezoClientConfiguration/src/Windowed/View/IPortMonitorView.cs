namespace Taltezo.ClientConfiguration.Windowed.View
{
    /// <summary>
    /// base view for tcp/ip and tcp/ip serial port monitor. 
    /// </summary>
    public interface IPortMonitorView : ISubView
    {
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
