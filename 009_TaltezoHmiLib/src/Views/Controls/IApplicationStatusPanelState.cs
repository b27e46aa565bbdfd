using System.Drawing;

namespace Taltezo.HmiLib.Views.Controls {

  /// <summary>
  /// Interface that should be implemented from all application status panel states
  /// </summary>
  public interface IApplicationStatusPanelState {
    /// <summary>
    /// Paints the state indicator
    /// </summary>
    /// <param name="g">Current graphics context</param>
    /// <param name="rect">Rectangle area to paint in</param>
    /// <param name="font">Font to paint the label with</param>
    /// <param name="label">The label to paint</param>
    void PaintIndicator(Graphics g, Rectangle rect, Font font, string label);
  }
}
