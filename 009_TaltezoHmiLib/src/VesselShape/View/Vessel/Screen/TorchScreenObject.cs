/*
 * Draws a cone-shaped torch whose apparent shape follows its direction. The top view draws a
 * tapered outline from the anchor outward, turned by the direction. The side view gets a scale
 * factor and mirror flag from CalculateTorchRotation and squeezes a fixed outline by them, or
 * draws an end-on cone at 90 and 270 degrees. Bounds and the selection box reuse the same rotation
 * result and a doubled horizontal extent, so the turned cone stays inside them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
  public class TorchScreenObject : BaseEquipmentScreenObject
  {
    /// <summary>
    /// Side-view outline in a 45 by 30 unit space, wide end along the bottom near x 0 to 5 and
    /// narrow end at the top right; scaling x by width/45 and y by height/30 makes it fill the
    /// given size.
    /// </summary>
    private static PointF[] torch = 
        new PointF[]
          {
            /* 44.5, 2 height corresponds to 0.113-0.4m */
            new PointF(0, 30),
            new PointF(43.5F, 2),
            new PointF(43, 2),
            new PointF(43, 1.9f),
            new PointF(43.9f, 1.9f),
            new PointF(43.9f, 0),
            new PointF(44.1f, 0),
            new PointF(44.1f, 1.9f),
            new PointF(45, 1.9f),
            new PointF(45, 2),
            new PointF(44.5f, 2),
            new PointF(5, 30)
          };

    /// <summary>
    /// Backing field for the overridden SelectionBox; the base class keeps its own, which this
    /// class never fills.
    /// </summary>
    private ISelectionBox _selection;

    public TorchScreenObject(TorchViewObject viewObject) : base(viewObject)
    { }

    /// <summary>
    /// The top view reaches a full length out from the centre in any direction, so the cache
    /// bitmaps need twice the length on both horizontal axes. Example: length 10, height 4 gives
    /// (20, 20, 4), and the base BitmapSize then makes a 22-pixel square bitmap (110 in design
    /// mode).
    /// </summary>
    protected override SizeF3D SizeOnBitmap
    {
      get
      {
        SizeF3D size = Size;
        return new SizeF3D(size.Length * 2, size.Length * 2, size.Height);
      }
    }

    /// <summary>
    /// Paints its contents on the Bitmap passed in. The caller should thus call BitmapSize
    /// to determine what size the parameter should have before this is called.
    /// </summary>
    protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
    {
      GraphicsContainer c1 = gTop.BeginContainer();
      gTop.SmoothingMode = SmoothingMode.AntiAlias;
      gTop.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

      using(Matrix m = new Matrix())
      {
        // Moves the origin to the centre of the area and turns it by Direction, passed through
        // Units.RadToDeg because Matrix.Rotate takes degrees.
        m.Translate(topSize.Width / 2, topSize.Height / 2);

        float rotationAngle = Convert.ToSingle(Units.RadToDeg(Direction));
        m.Rotate(rotationAngle);
        gTop.Transform = m;

        // The outline spans the full height at x = 0 and narrows to the middle 60% at x = width.
        // Example: height 10 gives y0 = -5, y2 = -3, y3 = 3, y5 = 5.
        float y0 = -topSize.Height / 2;
        float y2 = y0 + topSize.Height * .2F;
        float y3 = y0 + topSize.Height * .8F;
        float y5 = y0 + topSize.Height;

        using(GraphicsPath p = new GraphicsPath())
        {
          p.AddLine(0, y0, topSize.Width, y2);
          p.AddLine(topSize.Width, y2, topSize.Width, y3);
          p.AddLine(topSize.Width, y3, 0, y5);
          p.CloseFigure();
          gTop.FillPath(BackgroundBrush, p);
          gTop.DrawPath(ForegroundPen, p);
        }
      }

      gTop.EndContainer(c1);
    }

    /// <summary>
    /// Paints its contents on the Bitmap passed in. The caller should thus call BitmapSize
    /// to determine what size the parameter should have before this is called.
    /// </summary>
    protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
    {
      GraphicsContainer c1 = gSide.BeginContainer();
      gSide.SmoothingMode = SmoothingMode.AntiAlias;
      gSide.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

      gSide.TranslateTransform(sideSize.Width / 2, 0);

      TorchRotation t = CalculateTorchRotation();
      if(!t.ParalellView)
      {
        using(Matrix mirror = new Matrix(-1, 0, 0, 1, 0, 0))
        {
          // TransformPoints overwrites the array it is given, so a copy is transformed to keep the
          // shared static outline unchanged.
          PointF[] cloneTorch = (PointF[])torch.Clone();
          using(Matrix m = new Matrix())
          {
            // Example: width 20 and factor 0.5 give an x scale of 20/45 × 0.5, putting the tip
            // about 10 units from the centre.
            m.Scale(
              sideSize.Width / 45.0F * t.RotationScaleFactor, /* Width of torch */
              sideSize.Height / 30.0F); /* Height of torch */
            if(t.PerformMirroring)
            {
              m.Multiply(mirror);
            }
            m.TransformPoints(cloneTorch);
              
            gSide.FillPolygon(BackgroundBrush, cloneTorch);
            gSide.DrawPolygon(ForegroundPen, cloneTorch);
          }
        }
      }
      else
      {
        // End-on view: a symmetric cone centred on x = 0, wide at the bottom and narrowed to the
        // middle 60% at the top. Example: width 10 gives x0 = -5, x2 = -3, x3 = 3, x5 = 5.
        float x0 = -Size.Width / 2;
        float x2 = x0 + Size.Width * .2F;
        float x3 = x0 + Size.Width * .8F;
        float x5 = x0 + Size.Width;
        using(GraphicsPath p = new GraphicsPath())
        {
          p.AddLine(x0, sideSize.Height, x2, 0);
          p.AddLine(x2, 0, x3, 0);
          p.AddLine(x3, 0, x5, sideSize.Height);
          p.CloseFigure();
          gSide.FillPath(BackgroundBrush, p);
          gSide.DrawPath(ForegroundPen, p);
        }
      }

      if(DesignMode)
      {
        gSide.DrawString(Name, CaldeviaFonts.SmallFont, TextBrush, 0, Size.Height);
      }
      gSide.EndContainer(c1);
    }

    protected override ISelectionBox SelectionBox
    {
      get
      {
        // Let the selection box be twice the apparent length of the torch on the screen.
        SizeF3D size2 = Size;
        SizeF3D size = new SizeF3D(size2.Length * 2, Size.Length * 2, Size.Height);
        
        if(_selection == null)
        {
          _selection = new SelectionBox(this, Location, size);
          // The support flags are copied only when the box is first built; later calls update just
          // its location and size.
          _selection.SupportsMove = ViewObject.CanRelocate;
          _selection.SupportsSizing = ViewObject.CanResize;
          _selection.SupportsRotation = ViewObject.CanRotate;
        }
        else
        {
          _selection.Location = Location;
          _selection.Size = size;
        }

        return _selection;
      }
    }

    public override bool Selectable
    {
      get { return true; }
    }

    protected override void RecomputeBounds(Region3D currentBounds)
    {
      PointF3D location = Location;
      SizeF3D size = Size;

      // Size is not changed, it is however moved
      PointF3D newLocation = new PointF3D(location.X, location.Y - size.Width / 2, location.Z - size.Height / 2);

      // Unlike the base class, X is not shifted back by half the length: the box starts at the
      // anchor and runs forward, centred only in Y and Z, then turns about the anchor.
      currentBounds.Redefine(newLocation, size);
      currentBounds.RotateAt(0, Direction, location);

      // Scale according to new size.
      // To make it 'cone like' as a function of height and horisontal distance
      TorchRotation t = CalculateTorchRotation();
      using(Matrix mirror = new Matrix(-1, 0, 0, 1, 0, 0))
      {
        using(Matrix m = new Matrix())
        {
          // The surrounding translations make the scale act about the anchor, so the bounds shrink
          // and flip by the same factor and mirror flag as the side-view outline.
          m.Translate(location.X, location.Z);
          m.Scale(t.RotationScaleFactor, 1);
          if(t.PerformMirroring)
          {
            m.Multiply(mirror);
          }
          m.Translate(-location.X, -location.Z);
          currentBounds.Transform(m, null);
        }
      }
    }

    private TorchRotation CalculateTorchRotation()
    {
      // Starts as the default, factor 0 with both flags false; an angle of 360 or more that is not
      // a multiple of 90 matches no branch and comes back like this.
      TorchRotation result = new TorchRotation();
      float rotation = Convert.ToSingle(Units.RadToDeg(Direction));
      // Off-axis angles get 1 near 0 and 180, falling to 0 near 90 and 270, mirrored in quadrants
      // 2 and 3. Example: 30 gives 0.667, 120 gives 0.333 mirrored, 200 gives 0.778 mirrored, 300
      // gives 0.333.
      if(!(rotation % 90F == 0))
      {
        //Rotate to a none layed down position
        if(rotation < 90) // quad 1
        {
          result = new TorchRotation((90F - rotation) / 90F, false, false);
        }
        else if(rotation < 180) // quad 2
        {
          result = new TorchRotation((rotation - 90F) / 90F, true, false);
        }
        else if(rotation < 270) // quad 3
        {
          result = new TorchRotation((270F - rotation) / 90F, true, false);
        }
        else if(rotation < 360) // quad 4
        {
          result = new TorchRotation((rotation - 270F) / 90F, false, false);
        }
      }
      else if(rotation == 90 || rotation == 270)
      {
        // Paralell to X-axis
        result = new TorchRotation(0, true, true);
      }
      else if(rotation == 0)
      {
        // Layed down on x-axis vampire fashion looking straight down at y-axis
        result = new TorchRotation(1, false, false);
      }
      else
      {
        // Obviously not forward
        result = new TorchRotation(1, true, false);
      }
    
      return result;
    }

    /// <summary>
    /// Horizontal scale for the side outline and bounds, whether x is flipped, and whether the
    /// end-on cone is drawn instead.
    /// </summary>
    private struct TorchRotation
    {
      private float _rotationScaleFactor;
      private bool _performMirroring;
      private bool _paralellView;

      public TorchRotation(float rotationScaleFactor, bool performMirroring, bool paralellView)
      {
        _rotationScaleFactor = rotationScaleFactor;
        _performMirroring = performMirroring;
        _paralellView = paralellView;
      }

      public float RotationScaleFactor
      {
        get { return _rotationScaleFactor; }
      }
      public bool PerformMirroring
      {
        get { return _performMirroring; }
      }
      public bool ParalellView
      {
        get { return _paralellView; }
      }
    }
  }
}
