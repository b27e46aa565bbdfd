/*
 * Hosts two MonitoringPoint2dEditor controls, a side projection and a top projection, which draw
 * and edit one shared dictionary of monitoring point screen objects keyed by Id; the view is
 * passed to both as item list, environment state and vessel specification. Selection, deselection,
 * location changes and additions reported by either editor are raised again as this view's own
 * events, and the other editor is repainted so the two projections stay in step. Adding a point
 * starts in ActivateAddMonitoringPoint, which builds a temporary screen object inside an
 * AddConfigurationItemStatus and sets CurrentAction to AddNewItem. It ends when an editor raises
 * AddedNewItem, and OnAddNewMonitoringPoint then converts the temporary view object into a
 * permanent one and stores a new screen object for it. Escape or an editor abort goes through
 * AbortAction, and screen objects are disposed on delete, on Clear and when the view is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.Properties;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Configuration;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;
using VesselSide = Taltezo.HmiLib.VesselShape.Drawing.VesselSideProjection;
using VesselTop = Taltezo.HmiLib.VesselShape.Drawing.VesselTopProjection;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View
{
    public partial class MonitoringPointEditorView : BaseConfigurationView, IMonitoringPointEditorView, IItemList<IMonitoringPointScreenObject>, IEnvironmentState<IMonitoringPointScreenObject>
    {
        public override string Title
        {
            get { return "Monitoring point configuration"; }
        }

        #region Private Fields

        /// <summary>
        /// These two fractions are handed to ResizeView in OnViewResized, together with the size
        /// both editors have in common.
        /// </summary>
        private const float CLIENT_SIZE_RATIO_WIDTH = 0.85f;
        private const float CLIENT_SIZE_RATIO_HEIGHT = 0.75f;

        /// <summary>
        /// The selected point, also exposed as CurrentItem. It is null when nothing is selected,
        /// and it is cleared after a toolbar delete.
        /// </summary>
        private IMonitoringPointScreenObject _selectedMonitoringPoint;
        /// <summary>
        /// Dictionary.Add throws on a duplicate Id, which is why AddMonitoringPoint checks
        /// ContainsKey before storing.
        /// </summary>
        private Dictionary<int, IMonitoringPointScreenObject> _monitoringPoints;
        /// <summary>
        /// Starts at 1 in the constructor. It is copied onto every point stored or created here.
        /// </summary>
        private float _magnification;
        /// <summary>
        /// Starts at int.MaxValue. ActivateAddMonitoringPoint refuses a new point once the stored
        /// count reaches this value.
        /// </summary>
        private int _maxMonitoringPoints;
        /// <summary>
        /// Null until ActivateAddMonitoringPoint first runs, and replaced by a new status object on
        /// every activation after that.
        /// </summary>
        private AddConfigurationItemStatus<IMonitoringPointScreenObject> _addMonitoringPointStatus;

        #endregion Private Fields

        #region Events

        /// <summary>
        /// Selection events carry only the Id of the point that was selected or deselected in
        /// either editor.
        /// </summary>
        public event EventHandler<ItemIdEventArgs> MonitoringPointSelected;
        public event EventHandler<ItemIdEventArgs> MonitoringPointDeselected;
        /// <summary>
        /// Passes on the editor's event arguments unchanged, whichever projection the move was made
        /// in.
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<IMonitoringPointScreenObject>> MonitoringPointLocationChanged;
        public event EventHandler<ConfigurationItemEventArgs<IMonitoringPointScreenObject>> MonitoringPointAdded;
        public event EventHandler<ItemIdEventArgs> MonitoringPointDeleted;

        #endregion Events

        #region Public Properties

        /// <summary>
        /// Returns the dictionary's live Values collection, so the editors always see points added
        /// or removed after they read it.
        /// </summary>
        public ICollection<IMonitoringPointScreenObject> Items
        {
            get { return _monitoringPoints.Values; }
        }

        /// <summary>
        /// The setter only stores the reference and does not change any Selected flag;
        /// ChangeCurrentMonitoringPoint does that.
        /// </summary>
        public IMonitoringPointScreenObject CurrentItem
        {
            get { return _selectedMonitoringPoint; }
            set { _selectedMonitoringPoint = value; }
        }

        ConfigurationEditorItemAction _currentAction = ConfigurationEditorItemAction.None;
        public ConfigurationEditorItemAction CurrentAction
        {
            get { return _currentAction; }
            // Acts only when the value changes. While a point is being added or moved, both
            // editors show vessel coordinates; for every other action they hide them. The cursor
            // handlers read ShowVesselCoords to decide whether to pass the cursor position to the
            // other editor.
            private set
            {
                if (_currentAction != value)
                {
                    _currentAction = value;
                    switch (_currentAction)
                    {
                        case ConfigurationEditorItemAction.AddNewItem:
                        case ConfigurationEditorItemAction.Move:
                            _vesselSideView.ShowVesselCoords = true;
                            _vesselTopView.ShowVesselCoords = true;
                            break;
                        default:
                            _vesselSideView.ShowVesselCoords = false;
                            _vesselTopView.ShowVesselCoords = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reports the addition in progress. After an addition completes or is aborted it still
        /// holds the last status object.
        /// </summary>
        public AddConfigurationItemStatus<IMonitoringPointScreenObject> ConfigurationItemAddition
        {
            get { return _addMonitoringPointStatus; }
        }

        public float MonitoringPointMagnification
        {
            get { return _magnification; }
            // Setting the same value does nothing. A new value is pushed to every stored point
            // before the single repaint. Points added later pick up the current value when they
            // are stored or created.
            set
            {
                if (_magnification != value)
                {
                    _magnification = value;
                    foreach (IMonitoringPointScreenObject monitoringPoint in _monitoringPoints.Values)
                    {
                        monitoringPoint.Magnification = _magnification;
                    }
                    Refresh();
                }
            }
        }

        public int MaxMonitoringPoints
        {
            get { return _maxMonitoringPoints; }
            // Only accepts a value larger than the current count. For example, with 3 points
            // stored, setting 3 or 2 is ignored and the old limit stays; setting 4 allows exactly
            // one more addition.
            set
            {
                if (value > _monitoringPoints.Count)
                {
                    _maxMonitoringPoints = value;
                }
            }
        }

        public bool ShowToolBar
        {
            get { return _toolStripMonitoringPointConfiguration.Visible; }
            set { _toolStripMonitoringPointConfiguration.Visible = value; }
        }

        #endregion Public Properties

        #region Constructor

        public MonitoringPointEditorView()
        {
            // Must run first, because the two editors wired up below are created here.
            InitializeComponent();

            // Configure the editor for monitoring points
            _vesselSideView.ItemList = this;
            _vesselSideView.EnvironmentState = this;
            _vesselSideView.VesselSpecification = this;
            // Each editor gets its own projection object, so the same points are drawn as side and
            // top views.
            _vesselSideView.VesselProjection = new VesselSide();
            _vesselSideView.InDesignMode = true;

            _vesselTopView.ItemList = this;
            _vesselTopView.EnvironmentState = this;
            _vesselTopView.VesselSpecification = this;
            _vesselTopView.VesselProjection = new VesselTop();
            _vesselTopView.InDesignMode = true;

            // Hook up events
            _vesselTopView.ItemSelected += OnMonitoringPointSelectedTop;
            _vesselTopView.ItemDeselected += OnMonitoringPointDeselectedTop;
            // While a point is dragged in the top view, the side view is repainted on each change
            // so both projections follow the drag live.
            _vesselTopView.ItemLocationChanging += RefreshSideView;
            _vesselTopView.ItemLocationChanged += OnMonitoringPointLocationChanged;
            _vesselTopView.CursorPositionChanged += OnCursorPositionChangedTop;
            // Both editors share one resize handler, because the layout is computed from the size
            // they have in common.
            _vesselTopView.Resized += OnViewResized;
            _vesselTopView.AddedNewItem += OnAddNewMonitoringPoint;
            _vesselTopView.AbortCurrentAction += OnAbortAction;

            _vesselSideView.ItemSelected += OnMonitoringPointSelectedSide;
            _vesselSideView.ItemDeselected += OnMonitoringPointDeselectedSide;
            // The mirror of the top-view wiring: drags in the side view repaint the top view.
            _vesselSideView.ItemLocationChanging += RefreshTopView;
            _vesselSideView.ItemLocationChanged += OnMonitoringPointLocationChanged;
            _vesselSideView.CursorPositionChanged += OnCursorPositionChangedSide;
            _vesselSideView.Resized += OnViewResized;
            _vesselSideView.AddedNewItem += OnAddNewMonitoringPoint;
            _vesselSideView.AbortCurrentAction += OnAbortAction;

            // Starts empty; points arrive through AddMonitoringPoint or a completed addition.
            _monitoringPoints = new Dictionary<int, IMonitoringPointScreenObject>();

            // The designer images are replaced with the versions from CaldeviaImages. The hover
            // handlers below swap between the passive and active variants in the same way.
            _addMP.Image = CaldeviaImages.GetImage(Resources.mp_passive);
            _deleteMP.Image = CaldeviaImages.GetImage(Resources.delete_passive);

            // The colour subscription is removed again in the Disposed handler.
            Disposed += OnMonitoringPointConfigurationEditorViewDisposed;
            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;

            _magnification = 1f;
            _maxMonitoringPoints = int.MaxValue;
        }

        #endregion Constructor

        #region EventHandling

        /// <summary>
        /// Detaches from the colour event and disposes each stored screen object. The dictionary
        /// itself keeps its entries.
        /// </summary>
        private void OnMonitoringPointConfigurationEditorViewDisposed(object sender, EventArgs e)
        {
            CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
            foreach (IMonitoringPointScreenObject monitoringPoint in _monitoringPoints.Values)
            {
                monitoringPoint.Dispose();
            }
        }

        /// <summary>
        /// After a system colour change, reloads the passive toolbar images and rebuilds both
        /// editors' caches so they redraw in the new colours.
        /// </summary>
        private void OnSystemColoursChanged(object sender, EventArgs e)
        {
            _addMP.Image = CaldeviaImages.GetImage(Resources.mp_passive);
            _deleteMP.Image = CaldeviaImages.GetImage(Resources.delete_passive);
            UpdateCache();
        }

        #region MonitoringPoint Events

        /// <summary>
        /// A deselection in the top view is reported by Id, then the side view is repainted so it
        /// also shows the point as deselected.
        /// </summary>
        private void OnMonitoringPointDeselectedTop(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            if (MonitoringPointDeselected != null)
            {
                MonitoringPointDeselected(this, new ItemIdEventArgs(e.Item.Id));
            }
            _vesselSideView.Refresh();
        }

        /// <summary>
        /// The mirror of the top handler: reports the Id and repaints the top view.
        /// </summary>
        private void OnMonitoringPointDeselectedSide(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            if (MonitoringPointDeselected != null)
            {
                MonitoringPointDeselected(this, new ItemIdEventArgs(e.Item.Id));
            }
            _vesselTopView.Refresh();
        }

        /// <summary>
        /// A selection in the top view is reported by Id, and the side view is repainted to show
        /// the new highlight.
        /// </summary>
        private void OnMonitoringPointSelectedTop(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            if (MonitoringPointSelected != null)
            {
                MonitoringPointSelected(this, new ItemIdEventArgs(e.Item.Id));
            }
            _vesselSideView.Refresh();
        }

        /// <summary>
        /// The mirror of the top handler for selections made in the side view.
        /// </summary>
        private void OnMonitoringPointSelectedSide(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            if (MonitoringPointSelected != null)
            {
                MonitoringPointSelected(this, new ItemIdEventArgs(e.Item.Id));
            }
            _vesselTopView.Refresh();
        }

        private void OnMonitoringPointLocationChanged(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            if (MonitoringPointLocationChanged != null)
            {
                MonitoringPointLocationChanged(this, e);
            }
        }

        /// <summary>
        /// Either editor can abort; the action it reports decides what AbortAction resets.
        /// </summary>
        private void OnAbortAction(object sender, AbortActionEventArgs e)
        {
            AbortAction(e.AbortedAction);
        }

        #endregion MonitoringPoint Events

        #region VesselLayout Events

        /// <summary>
        /// Runs the base cursor handling first. While vessel coordinates are shown (adding or
        /// moving), the side view gets the same position and repaints so it tracks the cursor
        /// moving in the top view.
        /// </summary>
        private void OnCursorPositionChangedTop(object sender, CursorPositionEventArgs e)
        {
            OnCursorPositionChanged(e);
            if (_vesselSideView.ShowVesselCoords)
            {
                _vesselSideView.VesselCoords = e.CursorPosition;
                _vesselSideView.Invalidate();
            }
        }

        /// <summary>
        /// The mirror of the top handler: side-view cursor moves are copied into the top view.
        /// </summary>
        private void OnCursorPositionChangedSide(object sender, CursorPositionEventArgs e)
        {
            OnCursorPositionChanged(e);
            if (_vesselTopView.ShowVesselCoords)
            {
                _vesselTopView.VesselCoords = e.CursorPosition;
                _vesselTopView.Invalidate();
            }
        }

        private void OnViewResized(object sender, EventArgs e)
        {
            // Uses the smaller height and width of the two editors. For example, a 708x261 side
            // view and a 708x259 top view give bounds of 708x259.
            int height = Math.Min(_vesselSideView.Height, _vesselTopView.Height);
            int width = Math.Min(_vesselSideView.Width, _vesselTopView.Width);
            Size bounds = new Size(width, height);

            ResizeView(bounds, CLIENT_SIZE_RATIO_WIDTH, CLIENT_SIZE_RATIO_HEIGHT);
        }
        #endregion

        /// <summary>
        /// Escape aborts any running action and is consumed by returning true. With no action
        /// running, or for any other key, normal dialog key handling applies.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                if (CurrentAction != ConfigurationEditorItemAction.None)
                {
                    AbortAction(CurrentAction);
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }
            return base.ProcessDialogKey(keyData);
        }

        #region Toolbar

        /// <summary>
        /// The toolbar button always adds the plain MonitoringPoint type; other types can only be
        /// added by calling ActivateAddMonitoringPoint directly.
        /// </summary>
        private void OnAddMonitoringPointClick(object sender, EventArgs e)
        {
            // The toolbar button always starts adding a monitoring point.
            ActivateAddMonitoringPoint(MonitoringPointType.MonitoringPoint);
        }

        /// <summary>
        /// Raised by an editor once the addition is complete. The edit state is reset first, then
        /// the temporary view object is made permanent and a fresh screen object is stored for it.
        /// </summary>
        private void OnAddNewMonitoringPoint(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            #region Update edit state

            // Going back to None also hides the vessel coordinates in both editors through the
            // CurrentAction setter.
            CurrentAction = ConfigurationEditorItemAction.None;

            _vesselTopView.ShowCursorLines = false;
            _vesselSideView.ShowCursorLines = false;
            _vesselTopView.CursorLinesLabel = string.Empty;
            _vesselSideView.CursorLinesLabel = string.Empty;

            Cursor = Cursors.Default;

            #endregion Update edit state

            // Create permanent screen object
            IMonitoringPointViewObject viewObject = MonitoringPointViewObjectFactory.Instance.
                ConvertTemporaryToPermanent(e.Item.ViewObject as IMonitoringPointViewObject);

            // The permanent screen object is set up exactly like the temporary one in
            // ActivateAddMonitoringPoint, so it converts and scales the same way.
            IMonitoringPointScreenObject monitoringPoint =
                MonitoringPointScreenObjectFactory.CreateMonitoringPoint(viewObject, true);
            monitoringPoint.ConvertMetersToPixels = ConvertItemMetersToPixelsForwarder;
            monitoringPoint.ConvertPixelsToMeters = ConvertItemPixelsToMetersForwarder;
            monitoringPoint.DesignMode = true;
            monitoringPoint.Magnification = _magnification;

            // The point is stored before MonitoringPointAdded is raised, so handlers already find
            // it in Items.
            AddMonitoringPointToMonitoringPointList(monitoringPoint);

            // Signal event
            if (MonitoringPointAdded != null)
            {
                MonitoringPointAdded(this, new ConfigurationItemEventArgs<IMonitoringPointScreenObject>(monitoringPoint));
            }
        }

        /// <summary>
        /// Does nothing unless a point is selected and its view object allows deletion. Deletion
        /// happens only after the user confirms with Yes.
        /// </summary>
        private void OnDeleteMonitoringPointClick(object sender, EventArgs e)
        {
            if ((CurrentItem != null) && CurrentItem.ViewObject.CanDelete)
            {
                DialogResult result = CaldeviaMessageBox.Show("Are you sure you want to delete the selected monitoring point?",
                    "Delete monitoring point", MessageButtons.YesNo, MessageIcons.Question);
                if (result == DialogResult.Yes)
                {
                    // Delete current monitoring point
                    int id = CurrentItem.Id;
                    // The Id was copied beforehand because DeleteMonitoringPoint disposes the
                    // screen object; the event reports that copy.
                    DeleteMonitoringPoint(id);
                    if (MonitoringPointDeleted != null)
                    {
                        MonitoringPointDeleted(this, new ItemIdEventArgs(id));
                    }

                    // Cleared so CurrentItem no longer refers to the disposed object.
                    CurrentItem = null;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Handler for the top editor's ItemLocationChanging, wired in the constructor.
        /// </summary>
        private void RefreshSideView(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            _vesselSideView.Refresh();
        }

        /// <summary>
        /// Handler for the side editor's ItemLocationChanging.
        /// </summary>
        private void RefreshTopView(object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            _vesselTopView.Refresh();
        }

        /// <summary>
        /// Hovering shows the active image; leaving the button restores the passive one.
        /// </summary>
        private void OnAddMonitoringPointMouseEnter(object sender, EventArgs e)
        {
            _addMP.Image = CaldeviaImages.GetImage(Resources.mp_active);
        }

        private void OnAddMonitoringPointMouseLeave(object sender, EventArgs e)
        {
            _addMP.Image = CaldeviaImages.GetImage(Resources.mp_passive);
        }

        private void OnDeleteMonitoringPointMouseEnter(object sender, EventArgs e)
        {
            _deleteMP.Image = CaldeviaImages.GetImage(Resources.delete_active);
        }

        private void OnDeleteMonitoringPointMouseLeave(object sender, EventArgs e)
        {
            _deleteMP.Image = CaldeviaImages.GetImage(Resources.delete_passive);
        }

        #endregion Toolbar

        #endregion EventHandling

        #region Methods

        /// <summary>
        /// Each point is disposed before the dictionary is emptied, because after Clear nothing
        /// would still refer to them. The selection is dropped as well.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _selectedMonitoringPoint = null;
            foreach (IMonitoringPointScreenObject monitoringPoint in _monitoringPoints.Values)
            {
                monitoringPoint.Dispose();
            }
            _monitoringPoints.Clear();
            Invalidate();
        }

        /// <summary>
        /// Points supplied from outside. An Id that is already stored is ignored and the existing
        /// object is kept. Converters and magnification are set here, but DesignMode is left as
        /// given.
        /// </summary>
        public void AddMonitoringPoint(IMonitoringPointScreenObject monitoringPoint)
        {
            // Check if the monitoring point hasn't been added already
            if (!_monitoringPoints.ContainsKey(monitoringPoint.Id))
            {
                monitoringPoint.ConvertMetersToPixels = ConvertItemMetersToPixelsForwarder;
                monitoringPoint.ConvertPixelsToMeters = ConvertItemPixelsToMetersForwarder;
                monitoringPoint.Magnification = _magnification;
                AddMonitoringPointToMonitoringPointList(monitoringPoint);
            }
        }

        /// <summary>
        /// A null point is ignored. The cache is built before storing, and the selection handle and
        /// magnification events are hooked so cursor, action and repaint follow the point.
        /// </summary>
        private void AddMonitoringPointToMonitoringPointList(IMonitoringPointScreenObject monitoringPoint)
        {
            if (monitoringPoint != null)
            {
                monitoringPoint.UpdateCache();
                monitoringPoint.Selection.SelectionHandleEnter += OnSelectionHandleEnter;
                monitoringPoint.Selection.SelectionHandleLeave += OnSelectionHandleLeave;
                monitoringPoint.MagnificationChanged += OnMagnificationChanged;

                _monitoringPoints.Add(monitoringPoint.Id, monitoringPoint);
                Refresh();
            }
        }

        /// <summary>
        /// Copies the name and location into the stored instance rather than replacing it, so that
        /// instance keeps its event hooks. The other Update arguments are passed as an empty size,
        /// 0 and null. An unknown Id is ignored.
        /// </summary>
        public void UpdateMonitoringPoint(IMonitoringPointScreenObject monitoringPoint)
        {
            if (_monitoringPoints.ContainsKey(monitoringPoint.Id))
            {
                IMonitoringPointScreenObject tempPoint = _monitoringPoints[monitoringPoint.Id];
                tempPoint.Name = monitoringPoint.Name;
                tempPoint.Update(monitoringPoint.Location, SizeF3D.Empty, 0f, (string)null);
            }
        }

        /// <summary>
        /// An unknown Id is ignored. The entry is removed before it is disposed. CurrentItem is not
        /// touched here, which is why the toolbar delete clears it itself.
        /// </summary>
        public void DeleteMonitoringPoint(int id)
        {
            if (_monitoringPoints.ContainsKey(id))
            {
                IMonitoringPointScreenObject monitoringPoint = _monitoringPoints[id];
                _monitoringPoints.Remove(id);
                monitoringPoint.Dispose();
                Invalidate();
            }
        }

        /// <summary>
        /// Selecting the current Id again returns without a repaint. Otherwise the old point is
        /// deselected first. An Id that is not stored leaves nothing selected: with 5 current and 7
        /// absent, point 5 is deselected and CurrentItem becomes null.
        /// </summary>
        public void ChangeCurrentMonitoringPoint(int id)
        {
            // Check if the monitoring point is already selected 
            if ((CurrentItem != null) && CurrentItem.Id == id)
            {
                return;
            }

            IMonitoringPointScreenObject selectedMonitoringPoint = null;

            // Deselect the previously selected monitoringPoint
            if (CurrentItem != null)
            {
                CurrentItem.Selected = false;
            }

            // Get the monitoring point to select
            if (_monitoringPoints.ContainsKey(id))
            {
                selectedMonitoringPoint = _monitoringPoints[id];
                selectedMonitoringPoint.Selected = true;
            }

            // Save the selected monitoring point
            CurrentItem = selectedMonitoringPoint;

            // Redraw
            Refresh();
        }

        /// <summary>
        /// A magnification change on any stored point repaints the whole view.
        /// </summary>
        private void OnMagnificationChanged(object sender, MonitoringPointMagnificationChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Leaving a handle restores the default cursor and resets the action, which also hides the
        /// vessel coordinates.
        /// </summary>
        private void OnSelectionHandleLeave(object sender, SelectionBoxEventArgs e)
        {
            Cursor = Cursors.Default;
            CurrentAction = ConfigurationEditorItemAction.None;
        }

        /// <summary>
        /// Maps the handle under the mouse to a cursor and an editor action; Move also makes the
        /// vessel coordinates visible through the CurrentAction setter. Unlisted handle actions
        /// leave the cursor and action unchanged.
        /// </summary>
        private void OnSelectionHandleEnter(object sender, SelectionBoxEventArgs e)
        {
            switch (e.Action)
            {
                case SelectionBoxActions.SizeTopLeft:
                    Cursor = Cursors.SizeNWSE;
                    CurrentAction = ConfigurationEditorItemAction.SizeTopLeft;
                    break;
                case SelectionBoxActions.SizeTopRight:
                    Cursor = Cursors.SizeNESW;
                    CurrentAction = ConfigurationEditorItemAction.SizeTopRight;
                    break;
                case SelectionBoxActions.SizeLowerRight:
                    Cursor = Cursors.SizeNESW;
                    CurrentAction = ConfigurationEditorItemAction.SizeLowerRight;
                    break;
                case SelectionBoxActions.SizeLowerLeft:
                    Cursor = Cursors.SizeNWSE;
                    CurrentAction = ConfigurationEditorItemAction.SizeLowerLeft;
                    break;
                case SelectionBoxActions.RotateCenter:
                    Cursor = Cursors.Cross;
                    CurrentAction = ConfigurationEditorItemAction.RotateCenter;
                    break;
                case SelectionBoxActions.Move:
                    Cursor = Cursors.SizeAll;
                    CurrentAction = ConfigurationEditorItemAction.Move;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Activate monitoring point addition mode.
        /// </summary>
        /// <param name="type">The monitoring point type.</param>
        public void ActivateAddMonitoringPoint(MonitoringPointType type)
        {
            // With the limit at 4 and 4 points stored, the limit message is shown instead. Focus
            // is taken so that Escape reaches ProcessDialogKey while adding.
            if (_monitoringPoints.Count < _maxMonitoringPoints)
            {
                Focus();
                Cursor = Cursors.Cross;
                _vesselSideView.ShowCursorLines = true;
                _vesselTopView.ShowCursorLines = true;
                // Each projection fixes two coordinates, and the labels ask for the first click in
                // either view.
                _vesselSideView.CursorLinesLabel = "Left click to define X- and Z-coordinate";
                _vesselTopView.CursorLinesLabel = "Left click to define X- and Y-coordinate";

                // Create new monitoring point and put it in add mode
                IMonitoringPointViewObject viewObject =
                    MonitoringPointViewObjectFactory.Instance.CreateTemporaryMonitoringPoint(type);

                // The temporary point gets the same converters, design mode and magnification that
                // permanent points use. It is wrapped in a new status object that replaces any
                // earlier one.
                IMonitoringPointScreenObject monitoringPoint =
                    MonitoringPointScreenObjectFactory.CreateMonitoringPoint(viewObject, true);
                monitoringPoint.ConvertMetersToPixels = ConvertItemMetersToPixelsForwarder;
                monitoringPoint.ConvertPixelsToMeters = ConvertItemPixelsToMetersForwarder;
                monitoringPoint.DesignMode = true;
                monitoringPoint.Magnification = _magnification;

                _addMonitoringPointStatus = new AddConfigurationItemStatus<IMonitoringPointScreenObject>(monitoringPoint);
                _addMonitoringPointStatus.StageChanged += OnAddMonitoringPointStageChanged;
                // Set last, so vessel coordinates appear only once the addition is fully set up.
                CurrentAction = ConfigurationEditorItemAction.AddNewItem;
            }
            else
            {
                // Uses culture-invariant framework formatting for the limit in the message.
                CaldeviaMessageBox.Show(
                    string.Format(ENFormat.FrameworkCulture, "No more than {0} monitoring points can be added", _maxMonitoringPoints), 
                    "Limit reached", MessageButtons.OK, MessageIcons.Information);
            }
        }

        /// <summary>
        /// Updates the control's graphic cache.
        /// </summary>
        public override void UpdateCache()
        {
            // Rebuilds the cached graphics of both editors.
            _vesselTopView.RefreshCache();
            _vesselSideView.RefreshCache();
        }

        /// <summary>
        /// Recalculate the position and area of vessel on screen.
        /// </summary>
        private void RecalculateVesselOnScreen()
        {
            // Lays the vessel out inside ClientBounds and stores the resulting bounds both on the
            // view and on the vessel shape. The reference point is then placed from those new
            // bounds, so this order must be kept. Finally the caches are rebuilt and the view is
            // repainted.
            VesselLayoutEventArgs e = new VesselLayoutEventArgs(ClientBounds, VesselShape.VesselOrigo);
            OnVesselScreenLayoutRecalculate(e);
            VesselBounds = e.VesselBounds;
            VesselShape.VesselScreenBounds = e.VesselBounds;

            ReferencePointLayoutEventArgs referenceEventArgs = new ReferencePointLayoutEventArgs(VesselBounds,
                VesselShape.VesselOrigo);
            OnReferencePointScreenLayoutRecalculate(referenceEventArgs);
            ReferencePoint.Location = referenceEventArgs.ReferencePoint;

            UpdateCache();
            Refresh();
        }

        /// <summary>
        /// A NaN Y in the stored location means the first click came from the side view, so the
        /// labels ask for Y in the top view. A real Y means the top view was clicked first, so only
        /// Z remains, to be set in the side view.
        /// </summary>
        private void OnAddMonitoringPointStageChanged(object sender, EventArgs e)
        {
            if (!Single.IsNaN(_addMonitoringPointStatus.StoredLocation.Y))
            {
                _vesselSideView.CursorLinesLabel = "Left click to define Z-coordinate (right click to abort)";
                _vesselTopView.CursorLinesLabel = "Left click side view to define Z-coordinate (right click to abort)";
            }
            else
            {
                _vesselSideView.CursorLinesLabel = "Left click top view to define Y-coordinate (right click to abort)";
                _vesselTopView.CursorLinesLabel = "Left click to define Y-coordinate (right click to abort)";
            }
        }

        /// <summary>
        /// Only an aborted addition needs its cursor lines and labels cleared. Every abort then
        /// returns to no action, the default cursor and a repaint.
        /// </summary>
        private void AbortAction(ConfigurationEditorItemAction abortedAction)
        {
            switch (abortedAction)
            {
                case ConfigurationEditorItemAction.AddNewItem:
                    _vesselTopView.ShowCursorLines = false;
                    _vesselSideView.ShowCursorLines = false;
                    _vesselTopView.CursorLinesLabel = string.Empty;
                    _vesselSideView.CursorLinesLabel = string.Empty;
                    break;
            }

            CurrentAction = ConfigurationEditorItemAction.None;
            Cursor = Cursors.Default;
            Invalidate();
        }
        #endregion Methods
    }
}
