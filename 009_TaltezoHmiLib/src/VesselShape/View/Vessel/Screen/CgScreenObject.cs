/*
 * Draws a centre-of-gravity marker, a circle split into alternating dark and yellow quadrants, the
 * same way in top and side views. Its size is a fixed 20-unit cube held here rather than taken
 * from the view object, and drag-resizing is switched off.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
	public class CgScreenObject: BaseEquipmentScreenObject
	{
    private SizeF3D _size;
    public CgScreenObject(CgViewObject viewObject)
      : base(viewObject)
    {
      _size = new SizeF3D(20, 20, 20);
    }

    /// <summary>
    /// Returns the stored size with no meters-to-pixels conversion; the setter, reached through the
    /// base Update, replaces it without validation, bitmap rebuild or selection box update.
    /// </summary>
    public override SizeF3D Size
    {
      get
      {
        return _size;
      }
      protected set
      {
        _size = value;
      }
    }

    protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
    {
      DrawCenterOfGravity(gTop, topSize);
    }

    protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
    {
      DrawCenterOfGravity(gSide, sideSize);
    }

    public override void PerformSizing(PointF3D delta)
    {
      // does nothing
    }

    public override bool Selectable
    {
      get { return true; }
    }

    private void DrawCenterOfGravity(Graphics g, SizeF size)
    {
      if (!size.IsEmpty)
      {
        RectangleF r = new RectangleF(0, 0, size.Width, size.Height);
        // Fills use the rounded rectangle and outlines use the float one; the caller has already
        // translated the origin so that the circle drawn from (0, 0) ends up centred.
        Rectangle ri = Rectangle.Round(r);
        using (SolidBrush sb = new SolidBrush(CaldeviaColours.GetColour(Color.Yellow)))
        {
          // Draw two black half-circles
          g.FillPie(TextBrush, ri, 90, 90);
          g.FillPie(TextBrush, ri, 270, 90);
          g.DrawPie(BackgroundPen, r, 90, 90);
          g.DrawPie(BackgroundPen, r, 270, 90);

          // Draw two yellow half-circles
          g.FillPie(sb, ri, 0, 90);
          g.FillPie(sb, ri, 180, 90);
          g.DrawPie(BackgroundPen, r, 0, 90);
          g.DrawPie(BackgroundPen, r, 180, 90);
        }
      }
    }
	}
}
