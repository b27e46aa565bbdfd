using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>A panel that paints double-buffered, for the dashboards drawn on it every tick.</summary>
    public class CustomPanel : Panel
    {
        public CustomPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }
    }
}
