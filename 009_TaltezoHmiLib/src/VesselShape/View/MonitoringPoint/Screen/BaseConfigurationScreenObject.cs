using System;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen
{
    /// <summary>
    /// The base class for the new screen objects.
    /// </summary>
    public abstract class BaseConfigurationScreenObject : IConfigurationScreenObject, IDisposable
    {
        /// <summary>
        /// Sizes must be strictly greater than this on every axis. A size of exactly 1 is rejected,
        /// and so is any NaN component, because NaN comparisons are false.
        /// </summary>
        private const float MIN_SIZE = 1f;

        /// <summary>
        /// Flag set if the screen object is selected
        /// </summary>
        bool _selected;

        /// <summary>
        /// The view object.
        /// </summary>
        IConfigurationViewObject _viewObject;

        /// <summary>
        /// True if disposed.
        /// </summary>
        bool _disposed;

        /// <summary>
        /// True in design mode.
        /// </summary>
        bool _designMode;

        /// <summary>
        /// The selection box.
        /// </summary>
        ISelectionBox _selection;

        /// <summary>
        /// The boundaries of the object.
        /// </summary>
        Region3D _bounds;

        /// <summary>
        /// The boundaries of the tool bar.
        /// </summary>
        Region3D _toolBarBounds;

        /// <summary>
        /// Flag determinating if the tool bar should be shown.
        /// </summary>
        bool _showToolBar;

        /// <summary>
        /// The meter to pixel conversion.
        /// </summary>
        ConfigurationDelegates.PixelConversion _metersToPixels;

        /// <summary>
        /// The pixel to meter conversion.
        /// </summary>
        ConfigurationDelegates.PixelConversion _pixelsToMeters;

        #region Abstract methods

        /// <summary>
        /// Draws the top view of the screen object.
        /// </summary>
        /// <param name="gTop">The graphics object for the top-view.</param>
        /// <param name="topSize">The size of the top-view object.</param>
        protected abstract void DrawTopViewToBitmap(Graphics gTop, SizeF topSize);

        /// <summary>
        /// Draws the side view of the screen object.
        /// </summary>
        /// <param name="gSide">The graphics object for the side-view.</param>
        /// <param name="sideSize">The size of the side-view object.</param>
        protected abstract void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize);

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="viewObject">The view object the screen object is coupled with.</param>
        protected BaseConfigurationScreenObject(IConfigurationViewObject viewObject)
        {
            _viewObject = viewObject;
            _bounds = new Region3D();
            _toolBarBounds = new Region3D();
        }

        /// <summary>
        /// Called by GC when the object is deleted.
        /// </summary>
        ~BaseConfigurationScreenObject()
        {
            // Passes false so that the Region3D fields are left alone on the finalizer path.
            Dispose(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The location of the point of reference.
        /// </summary>
        public virtual PointF3D Location
        {
            get 
            {
                // The view object holds meters. Reads come back converted to pixels, or unchanged
                // when no conversion is set.
                return ConvertMetersToPixelsForwarder(_viewObject.Location,
                                                      _viewObject.Size).Location;
            }
            protected set
            {
                // The setter takes meters while the getter returns pixels. PerformMove converts
                // its pixel result before assigning here.
                PointF3D value3D = _viewObject.Location;
                if (!value3D.Equals(value))
                {
                    // A NaN component keeps the current coordinate, so (NaN, 5, NaN) moves only Y.
                    // Infinities are passed through.
                    PointF3D viewObjectLocation = new PointF3D(ValidateValue(value.X, _viewObject.Location.X),
                                                               ValidateValue(value.Y, _viewObject.Location.Y),
                                                               ValidateValue(value.Z, _viewObject.Location.Z));
                    _viewObject.Location = viewObjectLocation;

                    // Keeps the selection box, which works in pixels, in step with the new
                    // position. This is skipped when the value is unchanged.
                    SelectionBox.Location = ConvertMetersToPixelsForwarder(_viewObject.Location, _viewObject.Size).Location;
                }
            }
        }

        /// <summary>
        /// The physical size of the screen object.
        /// </summary>
        public virtual SizeF3D Size
        {
            get
            {
                return ConvertMetersToPixelsForwarder(_viewObject.Location,
                                                      _viewObject.Size).Size;
            }
            protected set
            {
                // Invalid sizes are dropped silently. The old size stays and the selection box is
                // not touched.
                if ((!_viewObject.Size.Equals(value)) && ValidateSize(value))
                {
                    _viewObject.Size = value;

                    SelectionBox.Size = ConvertMetersToPixelsForwarder(_viewObject.Location, _viewObject.Size).Size;
                }
            }
        }

        /// <summary>
        /// The direction. Not used by this screen object yet.
        /// </summary>
        public float Direction
        {
            // Always 0. Update also ignores its direction argument.
            get { return 0f; }
        }

        /// <summary>
        /// Flag set if the screen object is selected
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        /// <summary>
        /// The selection box events.
        /// </summary>
        public ISelectionBoxEvents Selection
        {
            get { return SelectionBox; }
        }

        /// <summary>
        /// True if this screen object can be selected.
        /// </summary>
        public bool Selectable
        {
            get { return true; }
        }

        /// <summary>
        /// The name of the screen object.
        /// </summary>
        public string Name
        {
            get { return _viewObject.Name; }
            set
            {
                _viewObject.Name = value;
            }
        }

        /// <summary>
        /// The id of the screen object.
        /// </summary>
        public int Id
        {
            get { return _viewObject.Id; }
        }

        /// <summary>
        /// The view object the screen object is coupled with.
        /// </summary>
        public IConfigurationViewObject ViewObject
        {
            get { return _viewObject;  }
        }

        /// <summary>
        /// The physical boundaries of the object.
        /// </summary>
        public Region3D Bounds
        {
            get 
            {
                // Each read recomputes into the same Region3D instance, so a reference from an
                // earlier read is refreshed too.
                RecomputeBounds(_bounds);
                return _bounds;
            }
        }

        /// <summary>
        /// The physical boundaries of the tool bar.
        /// </summary>
        public Region3D ToolBarBounds
        {
            get
            {
                // The base recomputation does nothing, so unless a derived class overrides it this
                // keeps the region from the constructor.
                RecomputeToolBarBounds(_toolBarBounds);
                return _toolBarBounds;
            }
        }

        /// <summary>
        /// The meter to pixel conversion.
        /// </summary>
        public ConfigurationDelegates.PixelConversion ConvertMetersToPixels
        {
            protected get
            {
                // Set by the host. When null, the forwarders below hand back location and size
                // unchanged.
                return _metersToPixels;
            }
            set
            {
                _metersToPixels = value;
            }
        }

        /// <summary>
        /// The pixel to meter conversion.
        /// </summary>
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

        /// <summary>
        /// Flag set if the screen object is in design mode.
        /// </summary>
        public bool DesignMode
        {
            get { return _designMode; }

            set
            {
                // UpdateCache runs only on an actual change.
                if (_designMode != value)
                {
                    _designMode = value;
                    UpdateCache();
                }
            }
        }

        public bool ShowToolBar
        {
            get { return _showToolBar; }
            set { _showToolBar = value; }
        }

        public bool UseCache
        {
            get { return false; }
            set { }
        }

        public void UpdateCache()
        {

        }

        #endregion

        #region Interface IScreenObject

        /// <summary>
        /// Paints the screen object.
        /// </summary>
        /// <param name="viewMode">The current cross section.</param>
        /// <param name="g">The graphics object used to draw with.</param>
        public void Paint(ViewMode viewMode, Graphics g)
        {
            // Size is read once. The top view draws Length by Width and the side view Length by
            // Height. Any other mode draws no body but still draws the selection.
            SizeF3D size = Size;

            switch (viewMode)
            {
                case ViewMode.Top:
                    SizeF sizeTop = new SizeF(size.Length, size.Width);
                    DrawTopViewToBitmap(g, sizeTop);
                    break;

                case ViewMode.Side:
                    SizeF sizeSide = new SizeF(size.Length, size.Height);
                    DrawSideViewToBitmap(g, sizeSide);
                    break;
            }

            // Drawn after the body so the tool bar and selection box sit on top. The selection box
            // is drawn last.
            if (Selected)
            {
                if (ShowToolBar)
                {
                    DrawToolBar(g, viewMode);
                }
                SelectionBox.Draw(g, viewMode);
            }
        }

        /// <summary>
        /// Updates the screen object.
        /// </summary>
        /// <param name="location">The new location of the screen object.</param>
        /// <param name="size">The new size of the screen object.</param>
        /// <param name="direction">The new direction of the screen object.</param>
        /// <param name="name">The new name of the screen object.</param>
        public void Update(PointF3D location, SizeF3D size, float direction, string name)
        {
            // Location is set before Size, and both take meters like the property setters. A null
            // name keeps the current name.
            Location = location;
            Size = size;
            if (name != null)
            {
                Name = name;
            }
        }

        /// <summary>
        /// Moves the selected configuration screen object.
        /// </summary>
        /// <param name="delta">The distance to move the screen object in pixels.</param>
        public void PerformMove(PointF3D delta)
        {
            // Location is in pixels here, so the delta is added in pixels and the sum converted
            // back. Example: (100, 40, 0) plus (5, NaN, NaN) gives (105, 40, 0) before conversion.
            PointF3D location = Location;
            if (!float.IsNaN(delta.X))
            {
                location.X += delta.X;
            }
            if (!float.IsNaN(delta.Y))
            {
                location.Y += delta.Y;
            }
            if (!float.IsNaN(delta.Z))
            {
                location.Z += delta.Z;
            }
            // Goes through the forwarder, so without a ConvertPixelsToMeters the location is taken
            // unchanged. Only the location of the result is used, so the default size is passed.
            Location = ConvertPixelsToMetersForwarder(location, SizeF3D.Default).Location;
        }

        /// <summary>
        /// Scales the selected configuration screen object.
        /// </summary>
        /// <param name="delta">The distance to scale the screen object with in pixels.</param>
        public void PerformSizing(PointF3D delta)
        {
            // Doesn't take sizing for now.
        }

        /// <summary>
        /// Rotates the selected configuration screen object.
        /// </summary>
        /// <param name="delta">The difference in orientation.</param>
        public void PerformRotation(PointF3D delta)
        {

        }

        /// <summary>
        /// Hit testing using the mouse pointer as coordinate.
        /// </summary>
        /// <param name="mousePoint">The physical location of the mouse.</param>
        /// <returns>True if the item was hit by the mouse pointer.</returns>
        public bool MouseHitTest(PointF3D mousePoint)
        {
            // Unselected objects never report a hit.
            return (Selected && SelectionBox.ContainsMouse(mousePoint));
        }

        /// <summary>
        /// Lets the screen object check if the mouse is over an interesting area..
        /// </summary>
        /// <param name="mousePoint">The physical location of the mouse.</param>
        /// <param name="button">The current mouse button state.</param>
        public void CheckMouseOver(PointF3D mousePoint, System.Windows.Forms.MouseButtons button)
        {
            // The button state is ignored, and nothing happens while unselected.
            if (Selected)
            {
                SelectionBox.MouseOver(mousePoint);
            }
        }

        public virtual void PerformToolBarAction(PointF3D mousePoint, System.Windows.Forms.MouseButtons button)
        {

        }

        #endregion

        /// <summary>
        /// A string presentation of the screen object.
        /// </summary>
        /// <returns>The name of the screen object.</returns>
        public override string ToString()
        {
            return Name;
        }

        protected virtual void DrawToolBar(Graphics g, ViewMode viewMode)
        {

        }

        /// <summary>
        /// Access to the internal selection box
        /// </summary>
        protected virtual ISelectionBox SelectionBox
        {
            get 
            {
                // Created on first use. On every access it is resynced to the current pixel
                // location and size and to the view object's move, size and rotate permissions.
                if (_selection == null)
                {
                    _selection = new SelectionBox(this, Location, Size);
                }
                else
                {
                    _selection.Location = Location;
                    _selection.Size = Size;
                }
                _selection.SupportsMove = ViewObject.CanRelocate;
                _selection.SupportsSizing = ViewObject.CanResize;
                _selection.SupportsRotation = ViewObject.CanRotate;
                return _selection; 
            }
        }

        /// <summary>
        /// Validation of the screen object values.
        /// </summary>
        /// <param name="value">The new value write.</param>
        /// <param name="defaultValue">The default value incase the new value i invalid.</param>
        /// <returns>A valid value to use.</returns>
        private static float ValidateValue(float value, float defaultValue)
        {
            // Only NaN is replaced. Infinities are returned as given.
            if (float.IsNaN(value))
            {
                return defaultValue;
            }
            return value;
        }

        private static bool ValidateSize(SizeF3D size)
        {
            if (size.Length > MIN_SIZE && size.Width > MIN_SIZE && size.Height > MIN_SIZE)
            {
                return true;
            }
            return false;
        }

        protected BoxF ConvertMetersToPixelsForwarder(PointF3D location, SizeF3D size)
        {
            // Identity fallback when no conversion is set.
            if (ConvertMetersToPixels != null)
            {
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

        #region IDisposable Members

        /// <summary>
        /// Disposes the region.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the region.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless. The regions are released only on the
            // explicit Dispose path.
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_bounds != null)
                    {
                        _bounds.Dispose();
                    }
                    if (_toolBarBounds != null)
                    {
                        _toolBarBounds.Dispose();
                    }
                }
                _disposed = true;
            }
        }
        #endregion

        /// <summary>
        /// Recomputes the boundaries of the polygon.
        /// </summary>
        protected virtual void RecomputeBounds(Region3D currentBounds)
        {
            // Location is the centre, so the minimum corner is location minus half the size.
            // Example: centre (100, 50, 10) and size 20 by 10 by 4 give corner (90, 45, 8).
            PointF3D location = Location;
            SizeF3D size = Size;
            PointF3D bounds = new PointF3D((location.X - size.Length / 2),
                                           (location.Y - size.Width / 2),
                                           (location.Z - size.Height / 2));
            currentBounds.Redefine(bounds, size);
        }

        /// <summary>
        /// Recomputes the boundaries of the tool bar.
        /// </summary>
        protected virtual void RecomputeToolBarBounds(Region3D currentBounds)
        {
            // Implement this one in the derived classes, if needed.
        }
    }
}
