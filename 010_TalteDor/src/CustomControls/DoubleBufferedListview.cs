/*
 * A ListView that turns on double buffering when constructed, reducing flicker.
 */
namespace CustomControls
{
  public class DoubleBufferedListview : System.Windows.Forms.ListView
  {
    public DoubleBufferedListview()
    {
      this.DoubleBuffered = true;
    }
  }
}
