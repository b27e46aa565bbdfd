/*
 * Abstract base for configuration editor views that keeps three screen-space boxes (whole view,
 * client area, vessel), a reference point, an owned vessel shape and a set of named secondary
 * layers. ResizeView drives the layout in a fixed order: it derives the view and client boxes from
 * the control size, then raises events so subscribers supply the vessel box and then the reference
 * point location from it. Assigning the vessel box pushes it into the vessel shape, and changes to
 * the reference point or the shape's opacity lead to UpdateCache and Refresh. Externally injected
 * meter/pixel delegates are reached through forwarders that add the current vessel size and
 * reference point.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Common;
using System.Drawing;
using System.ComponentModel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.Utils;
using Taltezo.UI.Views;
using ConfigurationDelegates = Taltezo.HmiLib.VesselShape.View.ConfigurationDelegates;

namespace Taltezo.ClientConfiguration.Common.View
{
    [TypeDescriptionProvider(typeof(DesignerBaseConfigurationViewProvider))]
    public abstract class BaseConfigurationView : ComponentBase, IConfigurationEditorView, IVesselSpecification, IViewDelegates
    {
        private BoxF _vesselBounds;
        private BoxF _clientBounds;
        private BoxF _viewBounds;
        private ReferencePoint _referencePoint;
        private IVesselShapeImplementation _vesselShape;

        /// <summary>
        /// Layers are keyed by name, so each name can hold one layer; CreateSecondaryLayer refuses
        /// a name that is already present.
        /// </summary>
        private Dictionary<string, IConfigurationLayer<IConfigurationScreenObject>> _secondaryLayers;

        /// <summary>
        /// Both conversion delegates stay null until a caller assigns them; the forwarders below
        /// then return an empty box instead of calling them.
        /// </summary>
        private ConfigurationDelegates.ItemPixelConversion _itemMetersToPixels;
        private ConfigurationDelegates.ItemPixelConversion _itemPixelsToMeters;

        protected BaseConfigurationView()
        {
            _vesselBounds = new BoxF(PointF3D.Default, SizeF3D.Default);
            _clientBounds = new BoxF(PointF3D.Default, SizeF3D.Default);
            _viewBounds = new BoxF(PointF3D.Default, SizeF3D.Default);
            // Assigned through the property rather than the field so the location and name change
            // handlers get attached from the start.
            ReferencePoint = new ReferencePoint();
            _secondaryLayers = new Dictionary<string, IConfigurationLayer<IConfigurationScreenObject>>();
        }

        public abstract void UpdateCache();

        public event EventHandler<CursorPositionEventArgs> CursorPositionChanged;

        public event EventHandler<VesselLayoutEventArgs> VesselScreenLayoutRecalculate;

        public event EventHandler<ReferencePointLayoutEventArgs> ReferencePointScreenLayoutRecalculate;

        public BoxF ViewBounds
        {
            get
            {
                return _viewBounds;
            }
            protected set
            {
                _viewBounds = value;
            }
        }

        public BoxF ClientBounds
        {
            get
            {
                return _clientBounds;
            }
            protected set
            {
                _clientBounds = value;
            }
        }

        public BoxF VesselBounds
        {
            get
            {
                return _vesselBounds;
            }
            set
            {
                if (!_vesselBounds.Equals(value))
                {
                    _vesselBounds = value;
                }

                // This check is separate from the one above, so the shape is resynced even when
                // the stored box already equals the value; Refresh runs only when the shape's own
                // bounds actually differed.
                if (VesselShape != null && !VesselShape.VesselScreenBounds.Equals(value))
                {
                    VesselShape.VesselScreenBounds = value;
                    Refresh();
                }
            }
        }

        public ReferencePoint ReferencePoint
        {
            get
            {
                return _referencePoint;
            }
            set
            {
                // Only a differing value is stored and subscribed, so assigning the current point
                // again does not attach its handlers a second time.
                if (_referencePoint != value)
                {
                    _referencePoint = value;
                    _referencePoint.LocationChanged += OnReferencePointLocationChanged;
                    _referencePoint.NameChanged += OnReferencePointNameChanged;
                }
            }
        }

        /// <summary>
        /// Y origin of the vessel box plus half its Width, e.g. Y = 40 and Width = 200 give 140.
        /// </summary>
        public float CenterLine
        {
            get
            {
                float centerLine = VesselBounds.Location.Y;
                centerLine += VesselBounds.Size.Width / 2.0f;
                return centerLine;
            }
        }

        /// <summary>
        /// Z origin of the vessel box plus its Height, e.g. Z = 10 and Height = 50 give 60.
        /// </summary>
        public float Keel
        {
            get
            {
                float keel = VesselBounds.Location.Z;
                keel += VesselBounds.Size.Height;
                return keel;
            }
        }

        public IVesselShapeImplementation VesselShape
        {
            get
            {
                return this._vesselShape;
            }
            set
            {
                // The old shape loses the opacity handler and is disposed unless the same instance
                // is assigned again; Refresh runs on every assignment, including null.
                EventHandler<VesselShapeOpacityChangedEventArgs> x = this.OnVesselShapeOpacityChanged;
                if (this._vesselShape != null)
                {
                    this._vesselShape.VesselShapeOpacityChanged -= x;
                    if (!ReferenceEquals(this._vesselShape, value))
                    {
                        _vesselShape.Dispose();
                    }
                }

                this._vesselShape = value;
                if (this._vesselShape != null)
                {
                    this._vesselShape.VesselShapeOpacityChanged += x;
                }

                this.Refresh();
            }
        }

        /// <summary>
        /// Returns the same shape object seen through IVesselSizeOverride, so it is null whenever
        /// no shape is set.
        /// </summary>
        public IVesselSizeOverride VesselSizeOverride
        {
            get
            {
                return _vesselShape;
            }
        }

        /// <summary>
        /// The dictionary's live values collection, so later layer creation or Clear shows through
        /// it.
        /// </summary>
        public ICollection<IConfigurationLayer<IConfigurationScreenObject>> SecondaryLayers
        {
            get
            {
                return _secondaryLayers.Values;
            }
        }

        public ConfigurationDelegates.ItemPixelConversion ConvertItemMetersToPixels
        {
            protected get
            {
                return _itemMetersToPixels;
            }
            set
            {
                _itemMetersToPixels = value;
            }
        }

        public ConfigurationDelegates.ItemPixelConversion ConvertItemPixelsToMeters
        {
            protected get
            {
                return _itemPixelsToMeters;
            }
            set
            {
                _itemPixelsToMeters = value;
            }
        }

        /// <summary>
        /// Falls back to PointF3D.Default while no shape is set, so layout events still get an
        /// origin.
        /// </summary>
        protected PointF3D VesselOrigo
        {
            get
            {
                if (VesselShape != null)
                {
                    return VesselShape.VesselOrigo;
                }
                return PointF3D.Default;
            }
        }

        /// <summary>
        /// Drops only the secondary layers; bounds, reference point and vessel shape stay as they
        /// are.
        /// </summary>
        public virtual void Clear()
        {
            _secondaryLayers.Clear();
        }

        // create and add the configuration layer.
        public IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name, ConfigurationDelegates.PixelConversion itemToScreen)
        {
            // A duplicate name yields null rather than an exception, so callers must check the
            // result.
            if (_secondaryLayers.ContainsKey(name))
                return null;

            // The layer receives this view and the caller's item-to-screen conversion; the view
            // then listens to the layer's add, change and delete events through the virtual hooks
            // below.
            IConfigurationLayer<IConfigurationScreenObject> layer = new ConfigurationLayer(name, this, itemToScreen);
            _secondaryLayers.Add(layer.Name, layer);
            layer.ItemAdded += OnLayerItemAdded;
            layer.ItemChanged += OnLayerItemChanged;
            layer.ItemDeleted += OnLayerItemDeleted;

            return layer;
        }

        public IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name)
        {
            // An unknown name returns null.
            if (_secondaryLayers.ContainsKey(name))
                return _secondaryLayers[name];

            return null;
        }

        protected void OnCursorPositionChanged(CursorPositionEventArgs e)
        {
            // Raised only when something is subscribed; the same pattern holds for the two layout
            // events below.
            if (CursorPositionChanged != null)
                CursorPositionChanged(this, e);
        }

        protected void OnVesselScreenLayoutRecalculate(VesselLayoutEventArgs e)
        {
            if (VesselScreenLayoutRecalculate != null)
                VesselScreenLayoutRecalculate(this, e);
        }

        protected void OnReferencePointScreenLayoutRecalculate(ReferencePointLayoutEventArgs e)
        {
            if (ReferencePointScreenLayoutRecalculate != null)
                ReferencePointScreenLayoutRecalculate(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The vessel shape is owned by this view and disposed only on an explicit dispose, not
            // from a finalizer path.
            if (disposing)
            {
                if(_vesselShape != null)
                    _vesselShape.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Passes the current vessel box size and reference point along with the item's location
        /// and size.
        /// </summary>
        protected BoxF ConvertItemMetersToPixelsForwarder(PointF3D location, SizeF3D size)
        {
            if (ConvertItemMetersToPixels != null)
            {
                return ConvertItemMetersToPixels(location, size, VesselBounds.Size, ReferencePoint);
            }

            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        }

        protected BoxF ConvertItemPixelsToMetersForwarder(PointF3D location, SizeF3D size)
        {
            if (ConvertItemPixelsToMeters != null)
            {
                return ConvertItemPixelsToMeters(location, size, VesselBounds.Size, ReferencePoint);
            }

            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        }

        /// <summary>
        /// Example: an 800x600 view with ratios 0.9 and 0.8 gives a 720x480 client box offset to
        /// (40, 60), centred in the view; the depth axis reuses the height values.
        /// </summary>
        protected void ResizeView(Size viewSize, float surroundingWidthRatio, float surroundingHeightRatio)
        {
            ViewBounds = new BoxF(new PointF3D(0f, 0f, 0f), new SizeF3D(viewSize.Width, viewSize.Height, viewSize.Height));

            float aspectHeight = viewSize.Height * surroundingHeightRatio;
            float aspectWidth = viewSize.Width * surroundingWidthRatio;
            // viewSize.Width / 2 is integer division, so an odd width such as 801 contributes 400,
            // not 400.5.
            float xOffset = (viewSize.Width / 2) - (aspectWidth / 2.0f);
            float yOffset = (viewSize.Height / 2) - (aspectHeight / 2.0f);
            ClientBounds = new BoxF(new PointF3D(xOffset, yOffset, yOffset), new SizeF3D(aspectWidth, aspectHeight, aspectHeight));

            // Subscribers are expected to fill e.VesselBounds from the client box and origin; the
            // value is read back only after the event returns.
            VesselLayoutEventArgs e = new VesselLayoutEventArgs(ClientBounds, VesselOrigo);
            OnVesselScreenLayoutRecalculate(e);
            VesselBounds = e.VesselBounds;

            // Must run after VesselBounds is updated because the reference point layout is
            // computed from the new vessel box.
            ReferencePointLayoutEventArgs args = new ReferencePointLayoutEventArgs(VesselBounds, VesselOrigo);
            OnReferencePointScreenLayoutRecalculate(args);
            ReferencePoint.Location = args.ReferencePoint;
        }

        /// <summary>
        /// Empty hooks for derived views; they are attached to each layer created by
        /// CreateSecondaryLayer.
        /// </summary>
        protected virtual void OnLayerItemDeleted(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
        }

        protected virtual void OnLayerItemChanged(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
        }

        protected virtual void OnLayerItemAdded(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
        }

        /// <summary>
        /// An opacity change only needs a redraw, not a cache rebuild.
        /// </summary>
        protected virtual void OnVesselShapeOpacityChanged(object sender, VesselShapeOpacityChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// The cache is rebuilt before Refresh so the redraw uses the reference point's new name or
        /// location.
        /// </summary>
        private void OnReferencePointNameChanged(object sender, EventArgs e)
        {
            UpdateCache();
            Refresh();
        }

        private void OnReferencePointLocationChanged(object sender, EventArgs e)
        {
            UpdateCache();
            Refresh();
        }
    }
}
