using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
  /// <summary>
  /// Holds sizes and locations in metres in the view object but exposes them in pixels through the
  /// conversion delegates. Top and side images are cached as bitmaps centred on the origin.
  /// </summary>
  public abstract class BaseEquipmentScreenObject: IEquipmentScreenObject
  {
    /// <summary>
    /// Because this is zero, ValidateSize requires every dimension to be strictly positive.
    /// </summary>
    private static float MIN_SIZE = 0.0F;
    /// <summary>
    /// These are alpha values from 0 to 255 for the non-design colours.
    /// </summary>
    private static int FOREGROUND_TRANSPARENCY = 112;
    private static int BACKGROUND_TRANSPARENCY = 75;
    private Bitmap _topBitmap; // cache
    private Bitmap _sideBitmap; // cache
    private PointF _locationOnTopBitmap;
    private PointF _locationOnSideBitmap;
    private bool _selected;
    private IEquipmentViewObject _viewObject;
    private bool _disposed;
    private bool _designMode;
    private Brush _foregroundBrush;
    private Pen _foregroundPen;
    private Brush _backgroundBrush;
    private Pen _backgroundPen;
    private ISelectionBox _selection;

    private Region3D _bounds;
    private Region3D _toolBarBounds;
    private bool _showToolBar;
    private bool _useCache;
    private ConfigurationDelegates.PixelConversion _metersToPixels;
    private ConfigurationDelegates.PixelConversion _pixelsToMeters;

    public abstract bool Selectable
    {
      get;
    }

    protected abstract void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize);
    protected abstract void DrawTopViewToBitmap(Graphics gTop, SizeF topSize);

    protected BaseEquipmentScreenObject(IEquipmentViewObject viewObject)
    {
      _viewObject = viewObject;

      Color fgColor = CaldeviaColours.GetColour(Color.FromArgb(FOREGROUND_TRANSPARENCY, CaldeviaColours.DarkDarkLine));
      Color bgColor = CaldeviaColours.GetColour(Color.FromArgb(BACKGROUND_TRANSPARENCY, CaldeviaColours.DarkBackground));

      _foregroundPen = new Pen(fgColor);
      _backgroundPen = new Pen(bgColor);
      _foregroundBrush = new SolidBrush(fgColor);
      _backgroundBrush = new SolidBrush(bgColor);
      _bounds = new Region3D();
      _toolBarBounds = new Region3D();
      _useCache = true;
      // Resized is virtual and runs here before any derived constructor body, so overrides and
      // SizeOnBitmap must not rely on fields set by that body.
      Resized(true);

    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~BaseEquipmentScreenObject()
    {
      // Do not re-create Dispose clean-up code here.
      // Calling Dispose(false) is optimal for readability and maintainability.
      Dispose(false);
    }

    /// <summary>
    /// The direction of the screen object. See IEquipmentScreenObject.Direction
    /// for more detailed information.
    /// </summary>
    public float Direction
    {
      get
      {
        return _viewObject.Direction;
      }
      protected set
      {
        // The value is normalized before comparing, so an equivalent heading causes no redraw.
        float v = Convert.ToSingle(Units.NormalizeHeading(value));
        if (_viewObject.Direction != v)
        {
          _viewObject.Direction = v;
          // The cached images are redrawn for the new heading, and the bitmaps keep their size.
          Refresh(Size);
        }
      }
    }

    public EquipmentType EquipmentType
    {
      get
      {
        return _viewObject.EquipmentType;
      }
    }

    public PointF3D Location
    {
      get
      {
        // The getter returns pixels, but the setter takes metres, which is why PerformMove
        // converts back before assigning.
        return ConvertMetersToPixelsForwarder(_viewObject.Location, _viewObject.Size).Location;
      }
      set
      {
        PointF3D l = _viewObject.Location;
        if (!l.Equals(value))
        {
          // A NaN on any axis keeps that axis's current value, so callers can change only some
          // axes.
          _viewObject.Location = new PointF3D(ValidateValue(value.X, _viewObject.Location.X), ValidateValue(value.Y, _viewObject.Location.Y), ValidateValue(value.Z, _viewObject.Location.Z));
          SelectionBox.Location = ConvertMetersToPixelsForwarder(_viewObject.Location, _viewObject.Size).Location;
        }
      }
    }

    /// <summary>
    /// Size of the object as displayed on a screen.
    /// Setting this value might change the apparent size of the object depending on
    /// apparent shape.
    /// </summary>
    public virtual SizeF3D Size
    {
      get
      {
        return ConvertMetersToPixelsForwarder(_viewObject.Location, _viewObject.Size).Size;
      }
      protected set
      {
        // The value is in metres and is compared with the stored metres. Sizes that are empty or
        // not strictly positive are dropped without notice.
        if (!_viewObject.Size.Equals(value))
        {
          if (ValidateSize(value))
          {
            _viewObject.Size = value;
            // Bitmaps are recreated only when the new size no longer fits. Otherwise they are
            // reused and redrawn.
            Resized(!CheckFitsOnBitmaps());
            SelectionBox.Size = ConvertMetersToPixelsForwarder(_viewObject.Location, _viewObject.Size).Size;

          }
        }
      }

    }

    public bool Selected
    {
      get
      {
        return _selected;
      }
      set
      {
        _selected = value;
      }
    }

    public string Name
    {
      get
      {
        return _viewObject.Name;
      }
      set
      {
        // The comparison is ordinal and case-sensitive.
        if (string.CompareOrdinal(value, _viewObject.Name) != 0)
        {
          _viewObject.Name = value;
        }
      }
    }

    public int Id
    {
      get
      {
        return _viewObject.Id;
      }
    }

    public IConfigurationViewObject ViewObject
    {
      get
      {
        return _viewObject;
      }
    }

    public Region3D Bounds
    {
      get
      {
        // The same instance is recomputed on every get, so a caller holding the reference sees it
        // change.
        RecomputeBounds(_bounds);
        return _bounds;
      }
    }

    public virtual Region3D ToolBarBounds
    {
      get
      {
        RecomputeToolBarBounds(_toolBarBounds);
        return _toolBarBounds;
      }
    }

    public ConfigurationDelegates.PixelConversion ConvertMetersToPixels
    {
      protected get
      {
        return _metersToPixels;
      }
      set
      {
        _metersToPixels = value;
      }
    }

    public ConfigurationDelegates.PixelConversion ConvertPixelsToMeters
    {
      protected get
      {
        return _pixelsToMeters;
      }
      set
      {
        _pixelsToMeters = value;
      }
    }

    public bool DesignMode
    {
      get
      {
        return _designMode;
      }
      set
      {
        if (_designMode != value)
        {
          _designMode = value;
          // Design mode changes the bitmap size (five times) and the colours, so the cache is
          // rebuilt.
          UpdateCache();
        }
      }
    }

    public bool ShowToolBar
    {
      get
      {
        return _showToolBar;
      }
      set
      {
        _showToolBar = value;
      }
    }

    public bool UseCache
    {
      get
      {
        return _useCache;
      }
      set
      {
        if (_useCache != value)
        {
          _useCache = value;
          // Turning the cache off keeps the old bitmaps. Turning it on rebuilds them because they
          // may be stale.
          if (value)
          {
            UpdateCache();
          }
        }
      }
    }

    /// <summary>
    /// Update the cached vessel image.
    /// </summary>
    public void UpdateCache()
    {
      Resized(true);
    }

    public void Paint(ViewMode viewMode, Graphics g)
    {
      // Nothing is painted, including the selection box, until both bitmaps exist, even when
      // UseCache is off.
      if (_topBitmap != null && _sideBitmap != null)
      {
        switch (viewMode)
        {
          case ViewMode.Top:

            if (UseCache)
            {
              // Drawing unscaled will paint out the bitmap as is. This is in contrast to DrawImage which
              // will scale the image to fit as in a region of the width and height set in the method call.
              g.DrawImageUnscaled(_topBitmap, -(int)Math.Round(_topBitmap.Width / 2.0), -(int)Math.Round(_topBitmap.Height / 2.0));
            }
            else
            {
              GraphicsContainer c3 = g.BeginContainer();
              // This is a beast of a translation. The Location of a vessel is defined
              // to be the center of the vessel. By default when drawing the first example corner of the vessel,
              // is located in the upper left corner of the drawing area.
              // We need to translate the vessel  to fit at the Location. This is done by translating in the forward
              // direction half of the size of length and width - the default drawing area.

              g.TranslateTransform(-Size.Length / 2, -Size.Width / 2);
              DrawTopViewToBitmap(g, Size.XYPlane);
              g.EndContainer(c3);
            }
            break;
          case ViewMode.Side:
            if (UseCache)
            {
              g.DrawImageUnscaled(_sideBitmap, -(int)Math.Round(_sideBitmap.Width / 2.0), -(int)Math.Round(_sideBitmap.Height / 2.0));
            }
            else
            {
              GraphicsContainer c4 = g.BeginContainer();
              g.TranslateTransform(-Size.Length / 2, -Size.Height / 2);
              DrawSideViewToBitmap(g, Size.XZPlane);
              g.EndContainer(c4);
            }
            break;
        }

        if (Selected)
        {
          SelectionBox.Draw(g, viewMode);
        }
      }
    }

    protected virtual void Resized(bool recreateBitmaps)
    {
      // Create new bitmaps of modified size if needed
      if (UseCache)
      {
        if (recreateBitmaps)
        {
          UpdateBitmapCache(SizeOnBitmap);
        }

        if (_topBitmap != null && _sideBitmap != null)
        {
          // This is the bitmap centre minus half the object. Example: a 62 px bitmap and length 30
          // give 31 - 15 = 16.
          _locationOnTopBitmap = new PointF((_topBitmap.Width / 2) - Size.Length / 2f, (_topBitmap.Height / 2) - Size.Width / 2f);
          _locationOnSideBitmap = new PointF((_sideBitmap.Width / 2) - Size.Length / 2f, (_sideBitmap.Height / 2) - Size.Height / 2f);
          Refresh(Size);
        }
      }
    }

    /// <summary>
    /// Location and size are in metres. Each setter may redraw, and a null name keeps the current
    /// one.
    /// </summary>
    public void Update(PointF3D location, SizeF3D size, float direction, string name)
    {
      // This is the same as setting the Size and Location properties
      Location = location;
      Size = size;
      Direction = direction;
      if (name != null)
      {
        Name = name;
      }
    }

    public virtual void PerformMove(PointF3D delta)
    {
      if (ViewObject.CanRelocate)
      {
        // The delta is added in pixels to the pixel location. Axes given as NaN stay unchanged.
        PointF3D l = Location;
        if (!float.IsNaN(delta.X))
        {
          l.X += delta.X;
        }
        if (!float.IsNaN(delta.Y))
        {
          l.Y += delta.Y;
        }
        if (!float.IsNaN(delta.Z))
        {
          l.Z += delta.Z;
        }
        // Only the location part of the conversion is used, so a default size is passed.
        Location = ConvertPixelsToMetersForwarder(l, SizeF3D.Default).Location;
      }
    }

    public virtual void PerformSizing(PointF3D delta)
    {
      if (ViewObject.CanResize)
      {
        SizeF3D s = Size;
        if (!float.IsNaN(delta.X))
        {
          s.Length += delta.X;
        }
        if (!float.IsNaN(delta.Y))
        {
          s.Width += delta.Y;
        }
        if (!float.IsNaN(delta.Z))
        {
          s.Height += delta.Z;
        }

        Size = ConvertPixelsToMetersForwarder(PointF3D.Default, s).Size;
      }
    }

    public virtual void PerformRotation(PointF3D delta)
    {
      if (ViewObject.CanRotate)
      {
        // Only delta.X carries the rotation. Y and Z are ignored.
        float v = Convert.ToSingle(Units.NormalizeHeading(_viewObject.Direction + delta.X));
        Direction = v;
      }
    }

    public bool MouseHitTest(PointF3D mousePoint)
    {
      // Only a selected object can be hit, and only through its selection box.
      return Selected && SelectionBox.ContainsMouse(mousePoint);
    }

    public void CheckMouseOver(PointF3D mousePoint, MouseButtons button)
    {
      if(Selected)
      {
        SelectionBox.MouseOver(mousePoint);
      }
    }

    public virtual void PerformToolBarAction(PointF3D mousePoint, MouseButtons button)
    {
      // default implementation does nothing.
    }

    public ISelectionBoxEvents Selection
    {
      get
      {
        return SelectionBox;
      }
    }

    #region Color management

    protected Pen ForegroundPen
    {
      get
      {
        if (DesignMode)
        {
          return CaldeviaPens.DarkDarkLine;
        }
        // Each access disposes the previous pen, so a pen from an earlier access must not be used
        // after another one. The shared design-mode pens are never disposed here.
        _foregroundPen.Dispose();
        Color foregroundColor = CaldeviaColours.GetColour(Color.FromArgb(FOREGROUND_TRANSPARENCY, CaldeviaColours.DarkDarkLine));
        _foregroundPen = new Pen(foregroundColor);
        return _foregroundPen;
      }
    }

    protected Brush ForegroundBrush
    {
      get
      {
        if (DesignMode)
        {
          return CaldeviaBrushes.DarkDarkLine;
        }
        // This follows the same rule as ForegroundPen: each access disposes the brush returned
        // before.
        _foregroundBrush.Dispose();
        Color foregroundColor = CaldeviaColours.GetColour(Color.FromArgb(FOREGROUND_TRANSPARENCY, CaldeviaColours.DarkDarkLine));
        _foregroundBrush = new SolidBrush(foregroundColor);
        return _foregroundBrush;
      }
    }

    protected Pen BackgroundPen
    {
      get
      {
        if (DesignMode)
        {
          return CaldeviaPens.DarkBackground;
        }
        _backgroundPen.Dispose();
        Color backgroundColor = CaldeviaColours.GetColour(Color.FromArgb(BACKGROUND_TRANSPARENCY, CaldeviaColours.DarkBackground));
        _backgroundPen = new Pen(backgroundColor);
        return _backgroundPen;
      }
    }

    protected Brush BackgroundBrush
    {
      get
      {
        if (DesignMode)
        {
          return CaldeviaBrushes.DarkBackground;
        }
        _backgroundBrush.Dispose();
        Color backgroundColor = CaldeviaColours.GetColour(Color.FromArgb(BACKGROUND_TRANSPARENCY, CaldeviaColours.DarkBackground));
        _backgroundBrush = new SolidBrush(backgroundColor);
        return _backgroundBrush;
      }
    }

    protected Brush TextBrush
    {
      get
      {
        if (DesignMode)
        {
          return CaldeviaBrushes.ControlText;
        }
        return CaldeviaBrushes.LabelText;
      }
    }

    #endregion

    private void UpdateBitmapCache(SizeF3D size)
    {
      if (_topBitmap != null)
      {
        _topBitmap.Dispose();
      }
      if (_sideBitmap != null)
      {
        _sideBitmap.Dispose();
      }

      // The top and side bitmaps share one square size.
      int bitmapSize = BitmapSize(size, DesignMode);
      int topWidth = bitmapSize;
      int topHeight = bitmapSize;
      int sideWidth = bitmapSize;
      int sideHeight = bitmapSize;

      // BitmapSize never returns less than 5, so both bitmaps are always created.
      if (topWidth > 0 && topHeight > 0 && sideWidth > 0 && sideHeight > 0)
      {
        _topBitmap = new Bitmap(topWidth, topHeight);
        _sideBitmap = new Bitmap(sideWidth, sideHeight);
      }
    }

    private static int BitmapSize(SizeF3D size, bool designMode)
    {
      // There is a 2 px margin. Example: length 30 and width 12 give 32, or 160 in design mode,
      // and negative sizes fall back to 5.
      int maxLength = (int)Math.Round(Math.Max(Math.Max(size.Length, size.Width), size.Height)) + 2;
      if (designMode)
      {
        maxLength *= 5;
      }
      return Math.Max(maxLength, 5);
    }

    private static float ValidateValue(float value, float defaultValue)
    {
      if (float.IsNaN(value))
      {
        return defaultValue;
      }
      return value;
    }

    private static bool ValidateSize(SizeF3D size)
    {
      if (!size.IsEmpty)
      {
        if (size.Length > MIN_SIZE && size.Width > MIN_SIZE && size.Height > MIN_SIZE)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// This method will repaint the vessel, using the defined anchor point
    /// as the center of the vessel. It will not move the vessel.
    /// </summary>
    private void Refresh(SizeF3D size)
    {
      // Both bitmaps must exist before this is called.
      using (Graphics g = Graphics.FromImage(_topBitmap))
      {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.TextRenderingHint = TextRenderingHint.AntiAlias;
        // Clearing to transparent leaves only the shape visible over the layout.
        g.Clear(Color.Transparent);

        SizeF sTop = new SizeF(size.Length, size.Width);
        g.TranslateTransform(_locationOnTopBitmap.X, _locationOnTopBitmap.Y);
        DrawTopViewToBitmap(g, sTop);
      }

      using (Graphics g = Graphics.FromImage(_sideBitmap))
      {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.TextRenderingHint = TextRenderingHint.AntiAlias;
        g.Clear(Color.Transparent);
        SizeF sSide = new SizeF(size.Length, size.Height);
        g.TranslateTransform(_locationOnSideBitmap.X, _locationOnSideBitmap.Y);
        DrawSideViewToBitmap(g, sSide);
      }
    }

    // Selection box is persisted once constructed. There is no point in making new
    // each time.
    protected virtual ISelectionBox SelectionBox
    {
      get
      {
        if (_selection == null)
        {
          _selection = new SelectionBox(this, Location, Size);
        }
        else
        {
          _selection.Location = Location;
          _selection.Size = Size;
        }
        // The flags are refreshed on every access, so changes to the view object's capabilities
        // take effect.
        _selection.SupportsMove = ViewObject.CanRelocate;
        _selection.SupportsSizing = ViewObject.CanResize;
        _selection.SupportsRotation = ViewObject.CanRotate;

        return _selection;
      }
    }

    protected bool CheckFitsOnBitmaps()
    {
      SizeF3D sb = SizeOnBitmap; // Compute size once
      if (_topBitmap != null && _sideBitmap != null)
      {
        if (sb.Length > _topBitmap.Width || sb.Width > _topBitmap.Height)
        {
          return false; // Does not fit on bitmap anymore.
        }
        if (sb.Length > _sideBitmap.Width || sb.Height > _sideBitmap.Height)
        {
          return false; // Does not fit on bitmap anymore.
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Overridden when the drawing extends beyond Size, as the torch does.
    /// </summary>
    protected virtual SizeF3D SizeOnBitmap
    {
      get
      {
        return Size;
      }
    }

    // ============ Dispose pattern implementation =========== //
    #region Dispose design implementation

    /// <summary>
    /// Disposes unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);

      // The finalizer has nothing left to do once the object is disposed.
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// This is the implementation part of the Dispose pattern. When using the
    /// pattern, this method should contain all the code needed to free unmanaged
    /// resource.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // Implementation of disposing of the object
      // If disposing equals true, dispose all managed
      // and unmanaged resources.
      if (!_disposed)
      {
        // On the finalizer path managed objects may already be finalized, so only the flag is set.
        if (disposing)
        {
          // Dispose managed resources.
          if (_topBitmap != null)
          {
            _topBitmap.Dispose();
          }
          if (_sideBitmap != null)
          {
            _sideBitmap.Dispose();
          }
          if (_backgroundBrush != null)
          {
            _backgroundBrush.Dispose();
          }
          if (_backgroundPen != null)
          {
            _backgroundPen.Dispose();
          }
          if (_foregroundBrush != null)
          {
            _foregroundBrush.Dispose();
          }
          if (_foregroundPen != null)
          {
            _foregroundPen.Dispose();
          }
          if (_bounds != null)
          {
            _bounds.Dispose();
          }
        }

        // Indicate that the instance has been disposed.
        _disposed = true;
      }
    }

    #endregion

    #region Coordinate services forwarder

    protected BoxF ConvertMetersToPixelsForwarder(PointF3D location, SizeF3D size)
    {
      if (ConvertMetersToPixels != null)
      {
        // Without a delegate the values pass through unchanged, so metres are treated as pixels.
        return ConvertMetersToPixels(location, size);
      }
      return new BoxF(location, size);
    }

    protected BoxF ConvertPixelsToMetersForwarder(PointF3D location, SizeF3D size)
    {
      if (ConvertPixelsToMeters != null)
      {
        return ConvertPixelsToMeters(location, size);
      }
      return new BoxF(location, size);
    }

    #endregion

    protected virtual void RecomputeBounds(Region3D currentBounds)
    {
      PointF3D l = Location;
      SizeF3D s = Size;

      // Find the 'center' location for this object. All sides will
      // be offsetted half the size of the width, length and height for each plane
      // respectively.
      PointF3D nl = new PointF3D(l.X - s.Length / 2, l.Y - s.Width / 2, l.Z - s.Height / 2);
      currentBounds.Redefine(nl, s);
      // The rotation is about Location, the object's centre.
      currentBounds.RotateAt(0, _viewObject.Direction, l);
    }

    protected virtual void RecomputeToolBarBounds(Region3D currentBounds)
    {
      // do nothing.
    }
  }
}
