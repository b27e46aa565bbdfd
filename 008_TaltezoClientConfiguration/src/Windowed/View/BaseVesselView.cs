/*
 * Hosts the vessel editor control and keeps a dictionary of equipment view objects, keyed by id,
 * in step with it, turning the editor's screen-level events into view-object events for
 * subscribers. Outside code feeds data in through AddEquipmentObject, UpdateEquipmentObject,
 * UpdateVesselSpecification and the reference-point methods, and gets user edits back through
 * EquipmentAdded, EquipmentChanged and EquipmentDeleted. Screen geometry is not computed here:
 * RecalculateVesselOnScreen raises layout events whose subscribers fill in the vessel bounds and
 * the reference point location, and these are then pushed into the editor. Meter and pixel
 * conversion also goes through delegates set from outside, reached through forwarders. Protected
 * virtual Internal* hooks and On* raisers let derived views act at each step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

using Taltezo.Services.GeoLib;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using static Taltezo.HmiLib.VesselShape.View.ConfigurationDelegates;

using Taltezo.ClientConfiguration.Properties;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public partial class BaseVesselView : BaseView, IBaseVesselView
    {
        #region Fields

        /// <summary>
        /// The equipment currently highlighted, or null when nothing is; SelectedEquipmentId
        /// reports null as id -1.
        /// </summary>
        private IEquipmentViewObject _selectedEquipment;
        /// <summary>
        /// Equipment view objects keyed by their Id. AddEquipmentObject and the editor's
        /// EquipmentAdded event fill it; OnEquipmentDeleted and Clear empty it.
        /// </summary>
        private readonly Dictionary<int, IEquipmentViewObject> _equipment;
        /// <summary>
        /// Vessel world size. VesselSize and ValidatedVesselSize both read and write this one
        /// field.
        /// </summary>
        private SizeF3D _validatedVesselSize;
        /// <summary>
        /// Current navigation reference point; only this class and derived views can read it,
        /// through the protected getter of NavReferencePoint.
        /// </summary>
        private PointF3D _navigationReferencePoint;
        /// <summary>
        /// Set together with _navigationReferencePoint in UpdateNavigationReferencePoint; later
        /// writes to NavReferencePoint leave it unchanged.
        /// </summary>
        private PointF3D _validatedNavigationReferencePoint;
        /// <summary>
        /// Reference point in world units, as passed to UpdateReferencePoint. It is separate from
        /// the editor's own ReferencePoint, which holds the screen location.
        /// </summary>
        private ReferencePoint _referencePoint;
        /// <summary>
        /// Conversion delegates supplied from outside through the public setters. While they are
        /// null the forwarders return an empty box.
        /// </summary>
        private ItemPixelConversion _itemMetersToPixels;
        private ItemPixelConversion _itemPixelsToMeters;

        /// <summary>
        /// Toolbar buttons built in InitializeEquipmentAdditionButtons, one for each equipment type
        /// the user can place. They are kept as fields so the hover handlers can swap their images.
        /// </summary>
        private ToolStripButton _aFrame;
        private ToolStripButton _crane;
        private ToolStripButton _moonPool;
        private ToolStripButton _helideck;
        private ToolStripButton _dgnssAntenna;
        private ToolStripButton _torch;
        private ToolStripButton _hiPAP;
        private ToolStripButton _interrogator;
        #endregion

        /// <summary>
        /// Turns on user painting with optimized double buffering before InitializeComponent
        /// creates the child controls, then connects the editor's events and adds the equipment
        /// buttons.
        /// </summary>
        public BaseVesselView()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            _equipment = new Dictionary<int, IEquipmentViewObject>();
            // Assigned through the property, not the field, so the setter subscribes the repaint
            // handlers to the new point's LocationChanged and NameChanged events.
            ReferencePoint = new ReferencePoint();

            vesselShapeView.EquipmentAdded += OnEquipmentAdded;
            vesselShapeView.EquipmentDeleted += OnEquipmentDeleted;
            vesselShapeView.EquipmentSelected += OnEquipmentSelected;
            vesselShapeView.EquipmentDeselected += OnEquipmentDeselected;
            vesselShapeView.EquipmentLocationChanging += OnEquipmentLocationChanging;
            vesselShapeView.EquipmentLocationChanged += OnEquipmentLocationChanged;
            vesselShapeView.EquipmentSizeChanged += OnEquipmentSizeChanged;
            vesselShapeView.EquipmentDirectionChanged += OnEquipmentDirectionChanged;
            vesselShapeView.ReferencePointScreenLayoutRecalculate += OnReferencePointScreenLayoutRecalculate;
            vesselShapeView.VesselScreenLayoutRecalculate += OnVesselScreenLayoutRecalculate;
            vesselShapeView.CursorPositionChanged += OnCursorPositionChanged;
            vesselShapeView.NavReferencePointLayoutRecalculate += OnNavReferencePointLayoutRecalculate;
            // The editor is given these forwarders rather than the outside delegates. The
            // delegates can therefore be set or replaced at any later time, and an empty box comes
            // back while none is set.
            vesselShapeView.ConvertItemMetersToPixels = ConvertItemMetersToPixelsForwarder;
            vesselShapeView.ConvertItemPixelsToMeters = ConvertItemPixelsToMetersForwarder;
            // Must come after InitializeComponent, because it adds buttons to vesselShapeView.
            InitializeEquipmentAdditionButtons();

        }

        #region Events

        /// <summary>
        /// For the events with layout in their name, subscribers are expected to fill in screen
        /// geometry on the event arguments; RecalculateVesselOnScreen and UpdateReferencePoint read
        /// those values back after raising them.
        /// </summary>
        public event EventHandler<CursorPositionEventArgs> CursorPositionChanged;
        public event EventHandler<VesselLayoutEventArgs> VesselScreenLayoutRecalculate;
        public event EventHandler<ReferencePointLayoutEventArgs> ReferencePointScreenLayoutRecalculate;
        public event EventHandler<VesselDefinitionEventArgs> VesselDefinitionChanged;
        public event EventHandler<ReferencePointEventArgs> ReferencePointChanged;
        /// <summary>
        /// Raised from OnEquipmentChanged, and only while EnableDataChangedEvent is true.
        /// </summary>
        public event EventHandler<VerifiableConfigurationItemEventArgs<IEquipmentViewObject>> EquipmentChanged;
        public event EventHandler<ConfigurationItemEventArgs<IEquipmentViewObject>> EquipmentAdded;
        public event EventHandler<ItemIdEventArgs> EquipmentDeleted;
        public event EventHandler<ItemValidationEventArgs<IEquipmentViewObject>> EquipmentValidating;
        public event EventHandler<ItemScreenAccessEventArgs> NavReferencePointLayoutRecalculate;
        public event EventHandler<VesselShapeChangedEventArgs> VesselShapeChanged;
        public event EventHandler<VesselValidationEventArgs> VesselValidating;
        public event EventHandler<ReferencePointValidationEventArgs> ReferencePointValidating;
        public event EventHandler<ShowHideItemsEventArgs> ShowHideMonitoringPoints;
        public event EventHandler<ShowHideItemsEventArgs> ShowHideSensors;
        public event EventHandler<ShowHideItemsEventArgs> ShowHideEquipment;
        #endregion

        #region  IConfigurationView members

        /// <summary>
        /// Creates a named layer in the editor that converts through the two-argument forwarder.
        /// Whenever an item is added, changed or deleted on the layer, the whole vessel layout is
        /// recomputed.
        /// </summary>
        public IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name)
        {
            IConfigurationLayer<IConfigurationScreenObject> layer = VesselShapeView.CreateSecondaryLayer(name, ConvertItemMetersToPixelsForwarder);
            layer.ItemAdded += OnLayerItemAdded;
            layer.ItemChanged += OnLayerItemChanged;
            layer.ItemDeleted += OnLayerItemDeleted;
            return layer;
        }

        /// <summary>
        /// Returns the editor's layer as it is. Unlike CreateSecondaryLayer, it attaches no
        /// handlers to the returned layer.
        /// </summary>
        public IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name)
        {
            return VesselShapeView.GetSecondaryLayer(name);
        }

        /// <summary>
        /// Reads and sets the checkbox itself. Setting a different value fires CheckedChanged,
        /// which raises ShowHideSensors and recomputes the layout when that event has subscribers.
        /// </summary>
        public bool ShowSensors
        {
            get { return chkShowConfiguredSensors.Checked; }
            set { chkShowConfiguredSensors.Checked = value; }
        }

        /// <summary>
        /// Shows or hides the checkbox and repacks the row. An unchanged value returns early, so no
        /// relayout happens.
        /// </summary>
        public bool ShowSensorsVisible
        {
            get { return chkShowConfiguredSensors.Visible; }
            set
            {
                if (chkShowConfiguredSensors.Visible == value) return;
                chkShowConfiguredSensors.Visible = value;
                RelocateShowCheckBoxes();
            }
        }

        public bool ShowEquipment
        {
            get { return chkShowConfiguredEquipment.Checked; }
            set { chkShowConfiguredEquipment.Checked = value; }
        }

        /// <summary>
        /// Same pattern as ShowSensorsVisible: an unchanged value skips the relayout.
        /// </summary>
        public bool ShowEquipmentVisible
        {
            get { return chkShowConfiguredEquipment.Visible; }
            set
            {
                if (chkShowConfiguredEquipment.Visible == value) return;
                chkShowConfiguredEquipment.Visible = value;
                RelocateShowCheckBoxes();
            }
        }

        public bool ShowMonitoringPoints
        {
            get { return chkShowMonitoringPoints.Checked; }
            set { chkShowMonitoringPoints.Checked = value; }
        }

        /// <summary>
        /// Same pattern as ShowSensorsVisible: an unchanged value skips the relayout.
        /// </summary>
        public bool ShowMonitoringPointsVisible
        {
            get { return chkShowMonitoringPoints.Visible; }
            set
            {
                if (chkShowMonitoringPoints.Visible == value) return;
                chkShowMonitoringPoints.Visible = value;
                RelocateShowCheckBoxes();
            }
        }

        /// <summary>
        /// The setter is public and the getter protected: outside code supplies the conversion, and
        /// only this class and derived views call it, through the forwarders.
        /// </summary>
        public ItemPixelConversion ConvertItemMetersToPixels
        {
            protected get { return _itemMetersToPixels; }
            set { _itemMetersToPixels = value; }
        }

        public ItemPixelConversion ConvertItemPixelsToMeters
        {
            protected get { return _itemPixelsToMeters; }
            set { _itemPixelsToMeters = value; }
        }

        /// <summary>
        /// Returns -1 when nothing is selected. Setting an id that is not in the dictionary clears
        /// the selection: setting 5 with no entry 5 stores null and sends -1 to the editor. In both
        /// cases the control is invalidated so that it repaints.
        /// </summary>
        public virtual int SelectedEquipmentId
        {
            get
            {
                if (SelectedEquipment != null) return SelectedEquipment.Id;
                return -1;
            }
            set
            {
                if (_equipment.ContainsKey(value))
                {
                    SelectedEquipment = _equipment[value];
                }
                else
                {
                    SelectedEquipment = null;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Virtual so derived views can react to a new navigation reference point. Outside code can
        /// only write it.
        /// </summary>
        public virtual PointF3D NavReferencePoint
        {
            protected get { return _navigationReferencePoint; }
            set { _navigationReferencePoint = value; }
        }

        public virtual PointF3D VesselDrawingOffset { get; set; }

        /// <summary>
        /// Hands out the editor's size-override object directly; this class keeps no copy.
        /// </summary>
        public IVesselSizeOverride VesselSizeOverride
        {
            get
            {
                return vesselShapeView.VesselSizeOverride;
            }
        }

        /// <summary>The most equipment items the user may have on the vessel.</summary>
        public int MaxEquipmentCount
        {
            get { return vesselShapeView.MaxEquipmentItems; }
            set { vesselShapeView.MaxEquipmentItems = value; }
        }

        /// <summary>
        /// Passes straight through to the editor, which InitializeComponent sets to true.
        /// </summary>
        public bool DrawMeasureLines
        {
            get { return vesselShapeView.DrawMeasureLines; }
            set { vesselShapeView.DrawMeasureLines = value; }
        }
        #endregion

        #region IVesselEditor members

        /// <summary>
        /// An id already in the dictionary is ignored, so a repeat call neither replaces nor
        /// updates that item. Otherwise the shared factory creates the view object, the
        /// InternalAddEquipmentObject hook sees it, it is stored, and only then is it wrapped in a
        /// screen object for the editor.
        /// </summary>
        public void AddEquipmentObject(int id, string name, EquipmentType type, PointF3D location, SizeF3D size,
                                       float direction)
        {
            if (!_equipment.ContainsKey(id))
            {
                IEquipmentViewObject viewObject = EquipmentViewObjectFactory.Instance.CreateEquipment(type, id, name, location, size, direction);
                InternalAddEquipmentObject(viewObject);
                _equipment.Add(id, viewObject);

                // OnEquipmentAdded checks ContainsKey before Dictionary.Add. So if the editor
                // reports this item back, no second entry is attempted, and the exception Add
                // would throw on a duplicate key cannot occur.
                var equipmentScreenObject = EquipmentScreenObjectFactory.CreateEquipment(viewObject);
                vesselShapeView.AddEquipmentObject(equipmentScreenObject);
            }
        }

        protected virtual void InternalAddEquipmentObject(IEquipmentViewObject equipment)
        {
        }

        /// <summary>
        /// Unknown ids are ignored. The stored view object is changed in place, so every holder of
        /// that reference sees the new values. A fresh screen object built from it then replaces
        /// the editor's copy.
        /// </summary>
        public void UpdateEquipmentObject(PointF3D location, SizeF3D size, EquipmentType type, int id,
                                          string name, float direction, EulerAngles mountingAngle)
        {
            if (EquipmentDictionary.ContainsKey(id))
            {
                IEquipmentViewObject viewObject = EquipmentDictionary[id];

                viewObject.Name = name;
                viewObject.Location = location;
                viewObject.Size = size;
                viewObject.Direction = direction;
                ((IConfigurationViewObject)viewObject).Angle =  mountingAngle;

                InternalUpdateEquipmentObject(viewObject);
                var equipmentScreenObject = EquipmentScreenObjectFactory.CreateEquipment(viewObject);
                vesselShapeView.UpdateEquipmentObject(equipmentScreenObject);
            }
        }

        protected virtual void InternalUpdateEquipmentObject(IEquipmentViewObject equipment)
        {
        }

        /// <summary>
        /// Removes the item from the editor and runs the hook. The dictionary entry is not removed
        /// here; OnEquipmentDeleted removes it when the editor raises EquipmentDeleted.
        /// </summary>
        public void DeleteEquipmentObject(int id)
        {
            vesselShapeView.DeleteEquipmentObject(id);
            InternalDeleteEquipmentObject(id);
        }

        protected virtual void InternalDeleteEquipmentObject(int id)
        {
        }

        /// <summary>
        /// Clears the selection first, which sends id -1 to the editor. It then empties the
        /// dictionary and the editor, and asks the equipment factory to free all equipment ids.
        /// </summary>
        public virtual void Clear()
        {
            // Goes through the property so that ChangeCurrentEquipment(-1) and a repaint happen
            // before the dictionary is emptied.
            SelectedEquipmentId = -1;
            _equipment.Clear();
            vesselShapeView.Clear();
            EquipmentViewObjectFactory.Instance.FreeAllEquipmentIds();
        }

        /// <summary>
        /// Stores loa, beam and depth as the world size and writes it into the caller's
        /// specification before building an implementation; for example, 80, 20 and 8 become
        /// SizeF3D(80, 20, 8). An implementation that defines its own world size replaces these
        /// values. VesselSpecificationException leads to a basic fallback shape and a reported
        /// error; other exceptions are not caught here. After either path the layout is recomputed.
        /// </summary>
        public virtual void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape)
        {
            _validatedVesselSize = new SizeF3D(loa, beam, depth);
            // Written through the virtual property as well as the field, so a derived view that
            // overrides VesselSize sees each new size.
            VesselSize = _validatedVesselSize;

            vesselShape.VesselWorldSize = _validatedVesselSize;
            try
            {
                IVesselShapeImplementation implementation = vesselShape.CreateImplementation();
                vesselShapeView.VesselShape = implementation;
                // When the shape carries its own dimensions, these take over from loa, beam and
                // depth in both the field and VesselSize.
                if (implementation.DefinesVesselWorldSize)
                {
                    _validatedVesselSize = implementation.VesselWorldSize;
                    VesselSize = _validatedVesselSize;
                }
            }
            catch (VesselSpecificationException ex)
            {
                // Replaces the caller's specification through the ref parameter, so the caller
                // ends up holding the fallback that is shown. The fallback gets whatever size is
                // stored in _validatedVesselSize at this point.
                vesselShape = new BasicVesselShapeSpecification {VesselWorldSize = _validatedVesselSize};
                vesselShapeView.VesselShape = vesselShape.CreateImplementation();
                ReportVesselShapeLoadError(ex.Message);
            }

            RecalculateVesselOnScreen();
        }

        /// <summary>
        /// Raises the reference-point layout event with the editor's current bounds and origo so
        /// that subscribers compute the screen location. That location goes to the editor's
        /// reference point, while the world location, name and orientation go to this class's
        /// ReferencePoint. VesselShape.VesselOrigo is read here, so a vessel shape must already be
        /// set, as UpdateVesselSpecification does.
        /// </summary>
        public virtual void UpdateReferencePoint(PointF3D location, string name, RefPointOrientation orientation)
        {
            var refPointArgs = new ReferencePointLayoutEventArgs(vesselShapeView.VesselBounds, vesselShapeView.VesselShape.VesselOrigo);
            OnReferencePointScreenLayoutRecalculate(refPointArgs);

            vesselShapeView.ReferencePoint.Name = name;
            vesselShapeView.ReferencePoint.Location = refPointArgs.ReferencePoint;
            vesselShapeView.ReferencePoint.Orientation = orientation;
                                                                    
            // This world-unit point is the one whose LocationChanged and NameChanged handlers call
            // Refresh.
            ReferencePoint.Location = location;
            ReferencePoint.Name = name;
            ReferencePoint.Orientation = orientation;
        }

        /// <summary>
        /// Records location as both the validated and the current navigation reference point. The
        /// current one is written through the virtual property, so overrides run.
        /// </summary>
        public virtual void UpdateNavigationReferencePoint(int id, string name, EquipmentType type, PointF3D location, SizeF3D size)
        {
            _validatedNavigationReferencePoint = location;
            NavReferencePoint = location;
        }
        #endregion

        #region Protected properties

        protected VesselEditorView VesselShapeView
        {
            get { return vesselShapeView; }
        }

        /// <summary>
        /// The same dictionary instance as _equipment. Changes a derived view makes through it are
        /// seen by the add, update, delete and selection paths.
        /// </summary>
        protected Dictionary<int, IEquipmentViewObject> EquipmentDictionary
        {
            get { return _equipment; }
        }

        /// <summary>
        /// Same backing field as VesselSize, but not virtual, so no override comes between the
        /// caller and the field.
        /// </summary>
        protected SizeF3D ValidatedVesselSize
        {
            get { return _validatedVesselSize; }
            set { _validatedVesselSize = value; }
        }

        protected PointF3D ValidatedNavigationReferencePoint
        {
            get { return _validatedNavigationReferencePoint; }
            set { _validatedNavigationReferencePoint = value; }
        }

        /// <summary>
        /// Each assignment subscribes repaint handlers to the new point's LocationChanged and
        /// NameChanged events.
        /// </summary>
        protected virtual ReferencePoint ReferencePoint
        {
            get { return _referencePoint; }
            set
            {
                _referencePoint = value;
                _referencePoint.LocationChanged += OnReferencePointLocationChanged;
                _referencePoint.NameChanged += OnReferencePointNameChanged;
            }
        }

        /// <summary>
        /// Pushes the selection into the editor by id, or -1 when cleared. The setter does not
        /// check that the object is in the dictionary.
        /// </summary>
        protected virtual IEquipmentViewObject SelectedEquipment
        {
            get { return _selectedEquipment; }
            set
            {
                _selectedEquipment = value;
                if (_selectedEquipment != null)
                {
                    VesselShapeView.ChangeCurrentEquipment(_selectedEquipment.Id);
                }
                else
                {
                    VesselShapeView.ChangeCurrentEquipment(-1);
                }
            }
        }

        protected virtual SizeF3D VesselSize
        {
            get { return _validatedVesselSize; }
            set { _validatedVesselSize = value; }
        }

        /// <summary>
        /// Passes the editor's toolbar flag through; OnLoad turns it off for fixed views.
        /// </summary>
        protected bool ShowToolBar
        {
            get { return VesselShapeView.ShowToolBar; }
            set { VesselShapeView.ShowToolBar = value; }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Virtual so a derived view can report the problem differently. The base class shows a
        /// warning box with only an OK button, naming the fallback to the default shape.
        /// </summary>
        protected virtual void ReportVesselShapeLoadError(string message)
        {
            string msg = "There was a problem loading the vessel shape (" + message + "). Switching to default.";
            CaldeviaMessageBox.Show(msg, "Problem loading vessel", MessageButtons.OK, MessageIcons.Warning);
        }

        protected virtual void InitializeEquipmentAdditionButtons()
        {
            _aFrame = new ToolStripButton
                          {
                              AutoSize = false,
                              DisplayStyle = ToolStripItemDisplayStyle.Image,
                              Image = CaldeviaImages.GetImage(Resources.aframe_passive),
                              ImageScaling = ToolStripItemImageScaling.None,
                              ImageTransparentColor = Color.Magenta,
                              Name = "aFrame",
                              Size = new Size(28, 28),
                              ToolTipText = @"Add new aframe"
                          };

            // MouseLeave and MouseEnter swap the passive and active images;
            // CaldeviaImages.GetImage is called again on every hover change.
            _aFrame.MouseLeave += OnAframeMouseLeave;
            _aFrame.MouseEnter += OnAframeMouseEnter;
            _aFrame.Click += OnAddAframeClick;

            _crane = new ToolStripButton
                         {
                             AutoSize = false,
                             DisplayStyle = ToolStripItemDisplayStyle.Image,
                             Image = CaldeviaImages.GetImage(Resources.crane_passive),
                             ImageScaling = ToolStripItemImageScaling.None,
                             ImageTransparentColor = Color.Magenta,
                             Name = "crane",
                             Size = new Size(28, 28),
                             ToolTipText = @"Add new crane"
                         };

            _crane.MouseLeave += OnCraneMouseLeave;
            _crane.MouseEnter += OnCraneMouseEnter;
            _crane.Click += OnAddCraneClick;

            _moonPool = new ToolStripButton
                            {
                                AutoSize = false,
                                DisplayStyle = ToolStripItemDisplayStyle.Image,
                                Image = CaldeviaImages.GetImage(Resources.moonpool_passive),
                                ImageScaling = ToolStripItemImageScaling.None,
                                ImageTransparentColor = Color.Magenta,
                                Name = "moonPool",
                                Size = new Size(28, 28),
                                ToolTipText = @"Add new moon pool"
                            };

            _moonPool.MouseLeave += OnMoonpoolMouseLeave;
            _moonPool.MouseEnter += OnMoonpoolMouseEnter;
            _moonPool.Click += OnAddMoonPoolClick;

            _helideck = new ToolStripButton
                            {
                                AutoSize = false,
                                DisplayStyle = ToolStripItemDisplayStyle.Image,
                                Image = CaldeviaImages.GetImage(Resources.helideck_passive),
                                ImageScaling = ToolStripItemImageScaling.None,
                                ImageTransparentColor = Color.Magenta,
                                Name = "helideck",
                                Size = new Size(28, 28),
                                ToolTipText = @"Add new helideck"
                            };

            _helideck.MouseLeave += OnHelideckMouseLeave;
            _helideck.MouseEnter += OnHelideckMouseEnter;
            _helideck.Click += OnAddHelideckClick;

            _dgnssAntenna = new ToolStripButton
                                {
                                    AutoSize = false,
                                    DisplayStyle = ToolStripItemDisplayStyle.Image,
                                    Image = CaldeviaImages.GetImage(Resources.gps_passive),
                                    ImageScaling = ToolStripItemImageScaling.None,
                                    ImageTransparentColor = Color.Magenta,
                                    Name = "dgnssAntenna",
                                    Size = new Size(28, 28),
                                    ToolTipText = @"Add new correction antenna"
                                };

            _dgnssAntenna.MouseLeave += OnDgnssAntennaMouseLeave;
            _dgnssAntenna.MouseEnter += OnDgnssAntennaMouseEnter;
            _dgnssAntenna.Click += OnAddDgnssAntennaClick;

            _torch = new ToolStripButton
                         {
                             AutoSize = false,
                             DisplayStyle = ToolStripItemDisplayStyle.Image,
                             Image = CaldeviaImages.GetImage(Resources.burner_passive),
                             ImageScaling = ToolStripItemImageScaling.None,
                             ImageTransparentColor = Color.Magenta,
                             Name = "torch",
                             Size = new Size(28, 28),
                             ToolTipText = @"Add new torch"
                         };

            _torch.MouseLeave += OnTorchMouseLeave;
            _torch.MouseEnter += OnTorchMouseEnter;
            _torch.Click += OnAddTorchClick;

            _hiPAP = new ToolStripButton
                         {
                             AutoSize = false,
                             DisplayStyle = ToolStripItemDisplayStyle.Image,
                             Image = CaldeviaImages.GetImage(Resources.hipap_passive),
                             ImageScaling = ToolStripItemImageScaling.None,
                             ImageTransparentColor = Color.Magenta,
                             Name = "hiPAP",
                             Size = new Size(28, 28),
                             ToolTipText = @"Add new HiPAP transponder"
                         };

            _hiPAP.MouseLeave += OnHiPapMouseLeave;
            _hiPAP.MouseEnter += OnHiPapMouseEnter;
            _hiPAP.Click += OnAddHiPapClick;

            _interrogator = new ToolStripButton
                                {
                                    AutoSize = false,
                                    DisplayStyle = ToolStripItemDisplayStyle.Text,
                                    Text = "I",
                                    TextAlign = ContentAlignment.MiddleCenter,
                                    ImageScaling = ToolStripItemImageScaling.None,
                                    ImageTransparentColor = Color.Magenta,
                                    Name = "interrogator",
                                    Size = new Size(28, 28),
                                    ToolTipText = @"Add new Radius interrogator"
                                };

            _interrogator.MouseLeave += OnInterrogatorMouseLeave;
            _interrogator.MouseEnter += OnInterrogatorMouseEnter;
            _interrogator.Click += OnAddInterrogatorClick;

            vesselShapeView.AddEquipmentAdditionButton(_aFrame);
            vesselShapeView.AddEquipmentAdditionButton(_crane);
            vesselShapeView.AddEquipmentAdditionButton(_moonPool);
            vesselShapeView.AddEquipmentAdditionButton(_helideck);
            vesselShapeView.AddEquipmentAdditionButton(_dgnssAntenna);
            vesselShapeView.AddEquipmentAdditionButton(_torch);
            vesselShapeView.AddEquipmentAdditionButton(_hiPAP);
            vesselShapeView.AddEquipmentAdditionButton(_interrogator);
        }

        #endregion

        #region Event Handlers

        #region Equipment Add Buttons Listeners

        /// <summary>
        /// Hover handlers: each one swaps a single button's image between its active and passive
        /// resources and changes nothing else.
        /// </summary>
        private void OnAframeMouseEnter(object sender, EventArgs e)
        {
            _aFrame.Image = CaldeviaImages.GetImage(Resources.aframe_active);
        }

        private void OnAframeMouseLeave(object sender, EventArgs e)
        {
            _aFrame.Image = CaldeviaImages.GetImage(Resources.aframe_passive);
        }

        private void OnCraneMouseLeave(object sender, EventArgs e)
        {
            _crane.Image = CaldeviaImages.GetImage(Resources.crane_passive);
        }

        private void OnCraneMouseEnter(object sender, EventArgs e)
        {
            _crane.Image = CaldeviaImages.GetImage(Resources.crane_active);
        }

        private void OnMoonpoolMouseEnter(object sender, EventArgs e)
        {
            _moonPool.Image = CaldeviaImages.GetImage(Resources.moonpool_active);
        }

        private void OnMoonpoolMouseLeave(object sender, EventArgs e)
        {
            _moonPool.Image = CaldeviaImages.GetImage(Resources.moonpool_passive);
        }

        private void OnHelideckMouseLeave(object sender, EventArgs e)
        {
            _helideck.Image = CaldeviaImages.GetImage(Resources.helideck_passive);
        }

        private void OnHelideckMouseEnter(object sender, EventArgs e)
        {
            _helideck.Image = CaldeviaImages.GetImage(Resources.helideck_active);
        }

        private void OnDgnssAntennaMouseLeave(object sender, EventArgs e)
        {
            _dgnssAntenna.Image = CaldeviaImages.GetImage(Resources.gps_passive);
        }

        private void OnDgnssAntennaMouseEnter(object sender, EventArgs e)
        {
            _dgnssAntenna.Image = CaldeviaImages.GetImage(Resources.gps_active);
        }

        private void OnTorchMouseLeave(object sender, EventArgs e)
        {
            _torch.Image = CaldeviaImages.GetImage(Resources.burner_passive);
        }

        private void OnTorchMouseEnter(object sender, EventArgs e)
        {
            _torch.Image = CaldeviaImages.GetImage(Resources.burner_active);
        }

        private void OnHiPapMouseLeave(object sender, EventArgs e)
        {
            _hiPAP.Image = CaldeviaImages.GetImage(Resources.hipap_passive);
        }

        private void OnHiPapMouseEnter(object sender, EventArgs e)
        {
            _hiPAP.Image = CaldeviaImages.GetImage(Resources.hipap_active);
        }

        /// <summary>
        /// The interrogator button shows text rather than an image, so its hover handlers have
        /// nothing to swap.
        /// </summary>
        private void OnInterrogatorMouseLeave(object sender, EventArgs e)
        {
        }

        private void OnInterrogatorMouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Click handlers only call ActivateAddEquipment with the button's type and do not touch
        /// the dictionary. OnEquipmentAdded stores an item when the editor raises EquipmentAdded.
        /// </summary>
        protected virtual void OnAddAframeClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.Aframe);
        }

        protected virtual void OnAddCraneClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.Crane);
        }

        protected virtual void OnAddMoonPoolClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.Moonpool);
        }

        protected virtual void OnAddHelideckClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.Helideck);
        }

        protected virtual void OnAddDgnssAntennaClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.DgnssAntenna);
        }

        protected virtual void OnAddTorchClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.Torch);
        }

        protected virtual void OnAddHiPapClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.HiPAP);
        }

        protected virtual void OnAddInterrogatorClick(object sender, EventArgs e)
        {
            vesselShapeView.ActivateAddEquipment(EquipmentType.Interrogator);
        }

        #endregion

        /// <summary>
        /// Direction, size and location changes all go through ProcessEquipmentChangedEvent. The
        /// cast expects the screen object's ViewObject to be an IEquipmentViewObject.
        /// </summary>
        protected virtual void OnEquipmentDirectionChanged(object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            ProcessEquipmentChangedEvent((IEquipmentViewObject)e.Item.ViewObject);
        }

        protected virtual void OnEquipmentSizeChanged(object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            ProcessEquipmentChangedEvent((IEquipmentViewObject)e.Item.ViewObject);
        }

        /// <summary>
        /// Empty in the base class: a location change in progress raises nothing, and only
        /// EquipmentLocationChanged leads to EquipmentChanged.
        /// </summary>
        protected virtual void OnEquipmentLocationChanging(object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
        }

        protected virtual void OnEquipmentLocationChanged(object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            ProcessEquipmentChangedEvent((IEquipmentViewObject)e.Item.ViewObject);
        }

        /// <summary>
        /// Clears the selection only if the deselected id is the current one, so deselecting
        /// another item leaves the selection as it is.
        /// </summary>
        protected virtual void OnEquipmentDeselected(object sender, ItemIdEventArgs e)
        {
            if (SelectedEquipmentId == e.Id) SelectedEquipmentId = -1;
        }

        /// <summary>
        /// Skips the set when the id is already selected, which avoids a repeated
        /// ChangeCurrentEquipment call and repaint.
        /// </summary>
        protected virtual void OnEquipmentSelected(object sender, ItemIdEventArgs e)
        {
            if (SelectedEquipmentId != e.Id) SelectedEquipmentId = e.Id;
        }

        /// <summary>
        /// Runs the delete hook, drops the dictionary entry if there is one, then raises the
        /// outward EquipmentDeleted. An id that is not in the dictionary is not an error.
        /// </summary>
        protected virtual void OnEquipmentDeleted(object sender, ItemIdEventArgs e)
        {
            InternalDeleteEquipmentObject(e.Id);
            if (EquipmentDictionary.ContainsKey(e.Id))
            {
                EquipmentDictionary.Remove(e.Id);
            }
            OnEquipmentDeleted(e);
        }

        /// <summary>
        /// Stores the editor's new item if its id is new, runs the add hook, then raises the
        /// outward EquipmentAdded carrying the view object. The hook runs even when the id was
        /// already stored, for example by AddEquipmentObject, which has already called it once.
        /// </summary>
        protected virtual void OnEquipmentAdded(object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            if (!EquipmentDictionary.ContainsKey(e.Item.Id))
            {
                EquipmentDictionary.Add(e.Item.Id, (IEquipmentViewObject)e.Item.ViewObject);
            }
            InternalAddEquipmentObject((IEquipmentViewObject)e.Item.ViewObject);
            OnEquipmentAdded(new ConfigurationItemEventArgs<IEquipmentViewObject>((IEquipmentViewObject)e.Item.ViewObject));
        }

        /// <summary>
        /// Passes the editor's layout request to this view's subscribers with the same argument
        /// object, so the values they set end up in the editor's own arguments.
        /// </summary>
        protected virtual void OnReferencePointScreenLayoutRecalculate(object sender, ReferencePointLayoutEventArgs e)
        {
            OnReferencePointScreenLayoutRecalculate(e);
        }

        /// <summary>
        /// Passes cursor positions from the editor on to this view's subscribers.
        /// </summary>
        protected virtual void OnCursorPositionChanged(object sender, CursorPositionEventArgs e)
        {
            OnCursorPositionChanged(e);
        }

        /// <summary>
        /// Raisers like this one do nothing when the event has no subscribers.
        /// </summary>
        protected virtual void OnReferencePointValidating(ReferencePointValidationEventArgs e)
        {
            if (ReferencePointValidating != null)
            {
                ReferencePointValidating(this, e);
            }
        }

        protected virtual void OnReferencePointChanged(ReferencePointEventArgs e)
        {
            if (ReferencePointChanged != null)
            {
                ReferencePointChanged(this, e);
            }
        }

        /// <summary>
        /// A name or location change on the world reference point repaints at once with Refresh,
        /// rather than queuing a repaint with Invalidate.
        /// </summary>
        private void OnReferencePointNameChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void OnReferencePointLocationChanged(object sender, EventArgs e)
        {
            Refresh();
        }


        protected virtual void OnVesselValidating(VesselValidationEventArgs e)
        {
            if (VesselValidating != null)
            {
                VesselValidating(this, e);
            }
        }

        protected virtual void OnVesselDefinitionChanged(VesselDefinitionEventArgs e)
        {
            if (VesselDefinitionChanged != null)
            {
                VesselDefinitionChanged(this, e);
            }
        }

        /// <summary>
        /// Passes the editor's vessel layout request on with the same argument object, so
        /// subscribers' results reach the editor.
        /// </summary>
        private void OnVesselScreenLayoutRecalculate(object sender, VesselLayoutEventArgs e)
        {
            OnVesselScreenLayoutRecalculate(e);
        }

        private void OnNavReferencePointLayoutRecalculate(object sender, ItemScreenAccessEventArgs e)
        {
            OnNavReferencePointLayoutRecalculate(e);
        }

        /// <summary>
        /// Adding, changing or deleting any item on a secondary layer recomputes the whole vessel
        /// layout.
        /// </summary>
        protected void OnLayerItemAdded(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            RecalculateVesselOnScreen();
        }

        protected void OnLayerItemChanged(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            RecalculateVesselOnScreen();
        }

        protected void OnLayerItemDeleted(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            RecalculateVesselOnScreen();
        }

        /// <summary>
        /// Raises EquipmentChanged before the update hook and the layout recompute, so subscribers
        /// see the view object's new values before a derived view's hook runs.
        /// </summary>
        protected virtual void ProcessEquipmentChangedEvent(IEquipmentViewObject equipment)
        {
            OnEquipmentChanged(new VerifiableConfigurationItemEventArgs<IEquipmentViewObject>(equipment));
            InternalUpdateEquipmentObject(equipment);
            RecalculateVesselOnScreen();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Lays out in two passes. First, subscribers to VesselScreenLayoutRecalculate fill
        /// VesselBounds from the editor's client bounds and the shape's origo. Then the reference
        /// point is placed inside those new bounds, which is why it must come second. When there is
        /// no vessel shape, PointF3D.Default is used as origo.
        /// </summary>
        protected void RecalculateVesselOnScreen()
        {
            PointF3D origo = vesselShapeView.VesselShape != null
                                 ? vesselShapeView.VesselShape.VesselOrigo
                                 : PointF3D.Default;
            VesselLayoutEventArgs vesselArgs = new VesselLayoutEventArgs(vesselShapeView.ClientBounds, origo);
            OnVesselScreenLayoutRecalculate(vesselArgs);

            vesselShapeView.VesselBounds = vesselArgs.VesselBounds;

            ReferencePointLayoutEventArgs refPointArgs = new ReferencePointLayoutEventArgs(vesselArgs.VesselBounds, origo);
            OnReferencePointScreenLayoutRecalculate(refPointArgs);
            vesselShapeView.ReferencePoint.Location = refPointArgs.ReferencePoint;

            // Refresh repaints at once, so the new layout is drawn before this method returns.
            Refresh();
        }

        /// <summary>
        /// Overload handed to secondary layers. It fills in the editor's current vessel bounds size
        /// and screen reference point, then calls the outside converter. With no converter set, it
        /// returns a BoxF built from PointF3D.Empty and SizeF3D.Empty.
        /// </summary>
        protected virtual BoxF ConvertItemMetersToPixelsForwarder(PointF3D location, SizeF3D size)
        {
            if (ConvertItemMetersToPixels != null)
            {
                return ConvertItemMetersToPixels(location, size, vesselShapeView.VesselBounds.Size, vesselShapeView.ReferencePoint);
            }
            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        }

        /// <summary>
        /// Full form handed to the editor in the constructor; the editor supplies the screen size
        /// and reference point itself.
        /// </summary>
        protected virtual BoxF ConvertItemMetersToPixelsForwarder(PointF3D location, SizeF3D size,
                                                                  SizeF3D screenVesselSize,
                                                                  ReferencePoint screenReferencePoint)
        {
            if (ConvertItemMetersToPixels != null)
            {
                return ConvertItemMetersToPixels(location, size, screenVesselSize, screenReferencePoint);
            }
            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        }

        /// <summary>
        /// Same pattern for the reverse conversion, from pixels to meters, with the same empty box
        /// when no delegate is set.
        /// </summary>
        protected virtual BoxF ConvertItemPixelsToMetersForwarder(PointF3D location, SizeF3D size,
                                                                  SizeF3D screenVesselSize,
                                                                  ReferencePoint screenReferencePoint)
        {
            if (ConvertItemPixelsToMeters != null)
            {
                return ConvertItemPixelsToMeters(location, size, screenVesselSize, screenReferencePoint);
            }
            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        }

        protected virtual void OnEquipmentValidating(ItemValidationEventArgs<IEquipmentViewObject> e)
        {
            if (EquipmentValidating != null)
            {
                EquipmentValidating(this, e);
            }
        }

        /// <summary>
        /// Raised only when there is a subscriber and BaseView's EnableDataChangedEvent is true.
        /// Setting that flag false silences change reports, while the added and deleted events
        /// still fire.
        /// </summary>
        protected virtual void OnEquipmentChanged(VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            if (EquipmentChanged != null && EnableDataChangedEvent)
            {
                EquipmentChanged(this, e);
            }
        }

        protected virtual void OnEquipmentAdded(ConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            if (EquipmentAdded != null)
            {
                EquipmentAdded(this, e);
            }
        }

        protected virtual void OnEquipmentDeleted(ItemIdEventArgs e)
        {
            if (EquipmentDeleted != null)
            {
                EquipmentDeleted(this, e);
            }
        }

        /// <summary>
        /// Hides the toolbar for a view marked Fixed. The expression can only turn the toolbar off,
        /// so a toolbar hidden earlier stays hidden.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ShowToolBar = ShowToolBar && !Fixed;
        }

        /// <summary>
        /// Draws customized background.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The background colour is read from CaldeviaColours on every paint, just before the base
            // class fills the background.
            BackColor = CaldeviaColours.WindowBackground;
            base.OnPaintBackground(e);
        }

        protected virtual void OnCursorPositionChanged(CursorPositionEventArgs e)
        {
            if (CursorPositionChanged != null)
            {
                CursorPositionChanged(this, e);
            }
        }

        protected virtual void OnVesselShapeChanged(VesselShapeChangedEventArgs e)
        {
            if (VesselShapeChanged != null)
            {
                VesselShapeChanged(this, e);
            }
        }

        protected virtual void OnVesselScreenLayoutRecalculate(VesselLayoutEventArgs e)
        {
            if (VesselScreenLayoutRecalculate != null)
            {
                VesselScreenLayoutRecalculate(this, e);
            }
        }

        protected virtual void OnReferencePointScreenLayoutRecalculate(ReferencePointLayoutEventArgs e)
        {
            if (ReferencePointScreenLayoutRecalculate != null)
            {
                ReferencePointScreenLayoutRecalculate(this, e);
            }
        }

        protected virtual void OnNavReferencePointLayoutRecalculate(ItemScreenAccessEventArgs e)
        {
            if (NavReferencePointLayoutRecalculate != null)
            {
                NavReferencePointLayoutRecalculate(this, e);
            }
        }

        protected virtual void ChangeUnits()
        {
        }

        /// <summary>
        /// Raises ShowHideMonitoringPoints with the checkbox's new state and recomputes the layout.
        /// With no subscriber, nothing changes beyond the tick in the checkbox.
        /// </summary>
        private void OnShowMonitoringPointsCheckedChanged(object sender, EventArgs e)
        {
            if (ShowHideMonitoringPoints != null)
            {
                var chbox = sender as CheckBox;
                ShowHideMonitoringPoints(this, new ShowHideItemsEventArgs(chbox.Checked));
                RecalculateVesselOnScreen();
            }
        }

        /// <summary>
        /// Same as the monitoring points handler, for ShowHideSensors.
        /// </summary>
        private void OnShowSensorsCheckedChanged(object sender, EventArgs e)
        {
            if (ShowHideSensors != null)
            {
                var chbox = sender as CheckBox;
                ShowHideSensors(this, new ShowHideItemsEventArgs(chbox.Checked));
                RecalculateVesselOnScreen();
            }
        }

        /// <summary>
        /// Same as the monitoring points handler, for ShowHideEquipment.
        /// </summary>
        private void OnShowEquipmentCheckedChanged(object sender, EventArgs e)
        {
            if (ShowHideEquipment != null)
            {
                var chbox = sender as CheckBox;
                ShowHideEquipment(this, new ShowHideItemsEventArgs(chbox.Checked));
                RecalculateVesselOnScreen();
            }
        }
        #endregion

        /// <summary>
        /// Packs the visible checkboxes left to right. The sensors checkbox is never moved, so its
        /// Left marks the start of the row even when it is hidden. Each next box starts at the
        /// previous Right plus both margins. For example, sensors at Left 3 with width 102 end at
        /// 105; with margins of 3, equipment goes to 111, ends at 226 with width 115, and
        /// monitoring points go to 232. Hidden boxes keep their old Left.
        /// </summary>
        private void RelocateShowCheckBoxes()
        {
            if (ShowSensorsVisible)
            {
                if (ShowEquipmentVisible)
                {
                    chkShowConfiguredEquipment.Left = chkShowConfiguredSensors.Right + chkShowConfiguredSensors.Margin.Right + chkShowConfiguredEquipment.Margin.Left;
                    if (ShowMonitoringPointsVisible)
                    {
                        chkShowMonitoringPoints.Left = chkShowConfiguredEquipment.Right + chkShowConfiguredEquipment.Margin.Right + chkShowMonitoringPoints.Margin.Left;
                    }
                }
                else
                {
                    if (ShowMonitoringPointsVisible)
                    {
                        chkShowMonitoringPoints.Left = chkShowConfiguredSensors.Right + chkShowConfiguredSensors.Margin.Right + chkShowMonitoringPoints.Margin.Left;
                    }
                }
            }
            else
            {
                // With sensors hidden, equipment takes the sensors' place and monitoring points
                // follow it.
                if (ShowEquipmentVisible)
                {
                    chkShowConfiguredEquipment.Left = chkShowConfiguredSensors.Left;
                    if (ShowMonitoringPointsVisible)
                    {
                        chkShowMonitoringPoints.Left = chkShowConfiguredEquipment.Right + chkShowConfiguredEquipment.Margin.Right + chkShowMonitoringPoints.Margin.Left;
                    }
                }
                else
                {
                    // When only monitoring points are visible, that checkbox moves to the start of
                    // the row.
                    if (ShowMonitoringPointsVisible)
                    {
                        chkShowMonitoringPoints.Left = chkShowConfiguredSensors.Left;
                    }
                }
            }
        }
    }
}
