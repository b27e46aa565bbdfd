/*
 * Hosts two editable vessel drawings, a side projection above a top projection in a fixed
 * horizontal split, and keeps one dictionary of equipment screen objects keyed by id that both
 * drawings read back through this view. Each drawing's select, deselect, move, resize and rotate
 * events are re-raised as this view's own events with the view as sender, and they trigger a
 * redraw of the other drawing so the two projections stay in step. Adding equipment takes two
 * steps: a toolbar action builds a temporary item and enters the add-new-item action, then a
 * drawing's AddedNewItem event converts it into a permanent item, stores it and raises
 * EquipmentAdded. Escape, or a drawing's abort event, returns the view to no action. The current
 * action decides whether cursor coordinates are shown, and the selection handles of stored items
 * set the cursor shape and the action.
 */
namespace Taltezo.ClientConfiguration.VesselConfiguration.View
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Taltezo.ClientConfiguration.Properties;
	using Taltezo.ClientConfiguration.Common.View;
	using Taltezo.UI.Controls;
	using Taltezo.UI.Drawing;
	using Taltezo.UI.Forms;

	using Taltezo.Services.i18n;
	
	using Taltezo.HmiLib.VesselShape.Common;
	using Taltezo.HmiLib.VesselShape.Configuration;
	using Taltezo.HmiLib.VesselShape.View;
	using Taltezo.HmiLib.VesselShape.View.Vessel;
	using static Taltezo.HmiLib.VesselShape.View.ConfigurationDelegates;
	using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;

	/// <summary>
	/// The view implements the item list and environment state interfaces so the constructor can
	/// hand this same instance to both drawings, which therefore see one shared set of equipment
	/// objects.
	/// </summary>
	public class VesselEditorView : BaseConfigurationView, IVesselEditorView, IItemList<IEquipmentScreenObject>, IEnvironmentState<IEquipmentScreenObject>
	{
		/// <summary>
		/// Width and height ratios passed to ResizeView, together with the smaller of the two
		/// drawing sizes, whenever either drawing reports a resize.
		/// </summary>
		private const float CLIENT_SIZE_RATIO_WIDTH = 0.85f;
		private const float CLIENT_SIZE_RATIO_HEIGHT = 0.75f;

		#region Designer fields.

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStrip _toolStripVesselConfiguration;
		private System.Windows.Forms.ToolStripButton _deleteEquip;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private CaldeviaSplitContainer splitContainer1;
		private Vessel2dEditor _vesselSideView;
		private Vessel2dEditor _vesselTopView;

		#endregion
		/// <summary>
		/// Backing field of CurrentItem. ChangeCurrentEquipment sets it, and Clear and the delete
		/// button reset it to null; the drawings' selection handlers only flip the Selected flag
		/// and leave this field as it is.
		/// </summary>
		private IEquipmentScreenObject _selectedEquipment;
		/// <summary>
		/// Every add path skips an id that is already present. Values are disposed when they are
		/// removed by DeleteEquipmentObject, by Clear, or when the view itself is disposed.
		/// </summary>
		private Dictionary<int, IEquipmentScreenObject> _equipment;
		/// <summary>
		/// Starts at int.MaxValue, which means no limit. The setter accepts only values above the
		/// current count, so ActivateAddEquipment's check that the count is below the limit still
		/// holds after a change.
		/// </summary>
		private int _maxEquipmentItems;
		/// <summary>
		/// Backing field of CurrentAction. Writing it directly skips the setter's update of
		/// ShowVesselCoords.
		/// </summary>
		private ConfigurationEditorItemAction _currentAction;
        /// <summary>
        /// Holds the temporary item made by the latest ActivateAddEquipment call and is exposed
        /// through ConfigurationItemAddition; each new add request replaces it.
        /// </summary>
        private AddConfigurationItemStatus<IEquipmentScreenObject> _addEquipmentStatus;

        #region events

        /// <summary>
        /// Selection events carry only the item id, taken from whichever drawing raised the change.
        /// </summary>
        public event EventHandler<ItemIdEventArgs> EquipmentSelected;
        public event EventHandler<ItemIdEventArgs> EquipmentDeselected;

        /// <summary>
        /// Raised from either drawing while a location is changing, before the other drawing is
        /// refreshed; the Changed event comes from the same handler for both drawings.
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentLocationChanging;
        public event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentLocationChanged;

        public event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentSizeChanged;

        public event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentDirectionChanged;

        /// <summary>
        /// Raised after the permanent item has been stored in the dictionary, so subscribers can
        /// already find it through Items.
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentAdded;
        /// <summary>
        /// Raised only by the delete button path after the user confirms; DeleteEquipmentObject by
        /// itself does not raise it.
        /// </summary>
        public event EventHandler<ItemIdEventArgs> EquipmentDeleted;

        /// <summary>
        /// Raised by OnCgLayoutRecalculate with a reference point built from the base view's
        /// reference point, centre line and keel, plus the current vessel bounds size.
        /// </summary>
        public event EventHandler<ItemScreenAccessEventArgs> NavReferencePointLayoutRecalculate;
        #endregion

        /// <summary>
        /// Construct a new view for editing a vessel.
        /// </summary>
        public VesselEditorView ()
        {
            // This must run first, because the drawings and the tool strip are created here; every
            // line below dereferences them.
            InitializeComponent();
            //  because: http://stackoverflow.com/questions/441704/c-sharp-windows-forms-what-are-common-pitfalls-when-designing-form-and-controls
            EventHandler resizeHandler = (sender, e) => Taltezo.Extensions.SplitContainerFix.FixSplitContainers(this);
            // Each resize of this view re-applies the split container layout through the shared
            // extension helper.
            this.Resize += resizeHandler;

            // Assigning the field directly skips the setter, so ShowVesselCoords keeps the false
            // value from the designer.
            _currentAction = ConfigurationEditorItemAction.None;

            // This view serves as item list, environment state and vessel specification for both
            // drawings, so both draw the same dictionary.
            _vesselSideView.ItemList = this;
            _vesselSideView.EnvironmentState = this;
            _vesselSideView.VesselSpecification = this;

            // The projection object decides which plane the drawing shows; the top drawing gets
            // the top projection below.
            _vesselSideView.VesselProjection = new Taltezo.HmiLib.VesselShape.Drawing.VesselSideProjection();
            // Overrides the designer's false value so the drawing allows editing.
            _vesselSideView.InDesignMode = true;

            _vesselTopView.ItemList = this;
            _vesselTopView.EnvironmentState = this;
            _vesselTopView.VesselSpecification = this;

            _vesselTopView.VesselProjection = new Taltezo.HmiLib.VesselShape.Drawing.VesselTopProjection();
            _vesselTopView.InDesignMode = true;

            // The top drawing's handlers forward its events outward and refresh the side drawing;
            // the side drawing mirrors this further down.
            _vesselTopView.ItemSelected += OnEquipmentSelectedTop;
            _vesselTopView.ItemDeselected += OnEquipmentDeselectedTop;

            _vesselTopView.ItemLocationChanging += RefreshSideView;	// the changing of a location in one view implies a change in
            // the other view and therefore we need to do this explicitly 
            // to show that change
            _vesselTopView.ItemLocationChanging += OnEquipmentLocationChangingTop;
            // Finished location, size and direction changes from both drawings share one handler
            // each, because they only re-raise the event.
            _vesselTopView.ItemLocationChanged += OnEquipmentLocationChanged;

            // Size and direction changes in progress only redraw the other drawing and are not
            // re-raised while they happen; only the finished change is re-raised.
            _vesselTopView.ItemSizeChanging += RefreshSideView;
            _vesselTopView.ItemSizeChanged += OnEquipmentSizeChanged;

            _vesselTopView.ItemDirectionChanging += RefreshSideView;
            _vesselTopView.ItemDirectionChanged += OnEquipmentDirectionChanged;

            // Cursor events from each drawing feed the coordinate readout of the other drawing.
            _vesselTopView.CursorPositionChanged += OnCursorPositionChangedTop;
            _vesselTopView.Resized += OnViewResized;

            // Both drawings share the add and abort handlers, so completing or cancelling an add
            // in either drawing ends it for both.
            _vesselTopView.AddedNewItem += OnAddNewEquipment;
            _vesselTopView.AbortCurrentAction += OnAbortAction;

            _vesselSideView.ItemSelected += OnEquipmentSelectedSide;
            _vesselSideView.ItemDeselected += OnEquipmentDeselectedSide;

            // Unlike the top drawing, the side drawing's location changing handler refreshes the
            // top drawing itself, so no separate refresh handler is attached here.
            _vesselSideView.ItemLocationChanging += OnEquipmentLocationChangingSide;
            _vesselSideView.ItemLocationChanged += OnEquipmentLocationChanged;

            _vesselSideView.ItemSizeChanging += RefreshTopView;
            _vesselSideView.ItemSizeChanged += OnEquipmentSizeChanged;

            _vesselSideView.ItemDirectionChanging += RefreshTopView;
            _vesselSideView.ItemDirectionChanged += OnEquipmentDirectionChanged;

            _vesselSideView.CursorPositionChanged += OnCursorPositionChangedSide;
            _vesselSideView.Resized += OnViewResized;

            _vesselSideView.AddedNewItem += OnAddNewEquipment;
            _vesselSideView.AbortCurrentAction += OnAbortAction;

            // Equipment dictionary keyed by Id; see the field for its rules.
            _equipment = new Dictionary<int, IEquipmentScreenObject>();

            // No limit by default; callers lower or raise it through MaxEquipmentItems.
            _maxEquipmentItems = int.MaxValue;
            // The delete icon is loaded through the image helper here, again on colour changes,
            // and swapped on hover.
            _deleteEquip.Image = CaldeviaImages.GetImage(Resources.delete_passive);
            // The colour change event is static, so the Disposed handler detaches it; otherwise
            // the static event would keep this view alive and call into disposed controls.
            this.Disposed += OnVesselConfigurationEditorViewDisposed;
            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
        }

        /// <summary>
        /// Detaches from the static colour event and disposes every stored equipment object when
        /// the control is disposed.
        /// </summary>
        private void OnVesselConfigurationEditorViewDisposed(object sender, EventArgs e)
        {
            // Detaches first so a colour change arriving during teardown cannot reach this view.
            CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
            foreach(var equipment in _equipment.Values)
            {
                equipment.Dispose();
            }
        }

        /// <summary>
        /// Reloads the delete icon and rebuilds both drawings' caches so they repaint with the new
        /// system colours.
        /// </summary>
        private void OnSystemColoursChanged (object sender, EventArgs e)
        {
            _deleteEquip.Image = CaldeviaImages.GetImage(Resources.delete_passive);

            UpdateCache();
        }

        /// <summary>
        /// Re-raises with this view as sender, so subscribers see the editor rather than the
        /// drawing that changed.
        /// </summary>
        private void OnEquipmentDirectionChanged (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            if (this.EquipmentDirectionChanged != null)
                this.EquipmentDirectionChanged(this, e);
        }

        private void OnEquipmentSizeChanged (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            if (this.EquipmentSizeChanged != null)
                this.EquipmentSizeChanged(this, e);
        }

        /// <summary>
        /// Raises the outward event first and then redraws the side drawing synchronously, so the
        /// other projection shows the new position while dragging.
        /// </summary>
        private void OnEquipmentLocationChangingTop (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            if (this.EquipmentLocationChanging != null)
                this.EquipmentLocationChanging(this, e);

            //Update the side view with the changed view object.
            this.RefreshSideView(sender, e);
        }

        private void OnEquipmentLocationChangingSide (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            if (this.EquipmentLocationChanging != null)
                this.EquipmentLocationChanging(this, e);

            //Update the top view with the changed view object.
            this.RefreshTopView(sender, e);
        }

        /// <summary>
        /// Shared by both drawings; it only re-raises the event with this view as sender.
        /// </summary>
        private void OnEquipmentLocationChanged (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            if (this.EquipmentLocationChanged != null)
                this.EquipmentLocationChanged(this, e);
        }

        /// <summary>
        /// A drawing asked to cancel; the aborted action decides which guides AbortAction hides.
        /// </summary>
        private void OnAbortAction (object sender, AbortActionEventArgs e)
        {
            AbortAction(e.AbortedAction);
        }

        /// <summary>
        /// Looks up the stored object by the event item's id, so an id missing from the dictionary
        /// throws KeyNotFoundException. The Selected flag sits on the shared object, so
        /// invalidating the side drawing is enough for it to show the change.
        /// </summary>
        private void OnEquipmentDeselectedTop (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            _equipment[e.Item.Id].Selected = false;

            if (this.EquipmentDeselected != null)
            {
                this.EquipmentDeselected(this, new ItemIdEventArgs(e.Item.Id));
            }

            _vesselSideView.Invalidate();
        }

        /// <summary>
        /// Mirror of the top handler: clears the flag, reports the id and repaints the top drawing.
        /// </summary>
        private void OnEquipmentDeselectedSide (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            _equipment[e.Item.Id].Selected = false;

            if (this.EquipmentDeselected != null)
            {
                this.EquipmentDeselected(this, new ItemIdEventArgs(e.Item.Id));
            }

            _vesselTopView.Invalidate();
        }

        /// <summary>
        /// Sets Selected on the shared object and reports the id; CurrentItem is not changed here.
        /// </summary>
        private void OnEquipmentSelectedTop (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            _equipment[e.Item.Id].Selected = true;

            if (this.EquipmentSelected != null)
            {
                this.EquipmentSelected(this, new ItemIdEventArgs(e.Item.Id));
            }

            _vesselSideView.Invalidate();
        }

        /// <summary>
        /// Mirror of the top handler for a selection made in the side drawing.
        /// </summary>
        private void OnEquipmentSelectedSide (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            _equipment[e.Item.Id].Selected = true;

            if (this.EquipmentSelected != null)
            {
                this.EquipmentSelected(this, new ItemIdEventArgs(e.Item.Id));
            }

            _vesselTopView.Invalidate();
        }

        /// <summary>
        /// Passes the position to the base view's handler, then copies it into the side drawing's
        /// readout only while that readout is on, which happens during Move and AddNewItem.
        /// </summary>
        private void OnCursorPositionChangedTop (object sender, CursorPositionEventArgs e)
        {
            this.OnCursorPositionChanged(e);

            if (_vesselSideView.ShowVesselCoords)
            {
                _vesselSideView.VesselCoords = e.CursorPosition;
                // The side drawing is repainted so the copied coordinates show at once.
                _vesselSideView.Invalidate();
            }
        }

        /// <summary>
        /// Mirror of the top handler; the top drawing gets the new coordinates but is not
        /// explicitly repainted here.
        /// </summary>
        private void OnCursorPositionChangedSide (object sender, CursorPositionEventArgs e)
        {
            this.OnCursorPositionChanged(e);

            if (_vesselTopView.ShowVesselCoords)
            {
                _vesselTopView.VesselCoords = e.CursorPosition;
            }
        }

        /// <summary>
        /// Uses the smaller width and the smaller height of the two drawings, so the result fits
        /// both. For example, side 708x261 and top 700x263 give 700x261.
        /// </summary>
        private void OnViewResized (object sender, EventArgs e)
        {
            int height = Math.Min(_vesselSideView.Height, _vesselTopView.Height);
            int width = Math.Min(_vesselSideView.Width, _vesselTopView.Width);

            Size size = new Size(width, height);

            ResizeView(size, CLIENT_SIZE_RATIO_WIDTH, CLIENT_SIZE_RATIO_HEIGHT);
        }

        /// <summary>
        /// Ends the add action, hides the cursor guides and restores the default cursor before the
        /// permanent item is built.
        /// </summary>
        private void OnAddNewEquipment (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            this.CurrentAction = ConfigurationEditorItemAction.None;

            _vesselTopView.ShowCursorLines = false;
            _vesselSideView.ShowCursorLines = false;
            _vesselTopView.CursorLinesLabel = string.Empty;
            _vesselSideView.CursorLinesLabel = string.Empty;

            this.Cursor = Cursors.Default;

            // The event item's view object is exchanged for a permanent one through the factory,
            // and a new screen object wraps it; the screen object carried by the event is not
            // stored.
            IEquipmentViewObject viewObject = EquipmentViewObjectFactory.Instance.ConvertTemporaryToPermanent(e.Item.ViewObject as IEquipmentViewObject);
            IEquipmentScreenObject equipment = EquipmentScreenObjectFactory.CreateEquipment(viewObject, false);
            // The conversion delegates route the item's meter and pixel conversions through this
            // view's forwarders.
            equipment.ConvertMetersToPixels = new PixelConversion(ConvertItemMetersToPixelsForwarder);
            equipment.ConvertPixelsToMeters = new PixelConversion(ConvertItemPixelsToMetersForwarder);
            equipment.DesignMode = true;

            // Stored before EquipmentAdded is raised, so subscribers can already find the item by
            // id.
            AddEquipmentToEquipmentList(equipment);

            if (this.EquipmentAdded != null)
            {
                this.EquipmentAdded(this, new ConfigurationItemEventArgs<IEquipmentScreenObject>(equipment));
            }
        }

        /// <summary>
        /// Refresh repaints synchronously rather than only marking the control dirty, so the other
        /// projection follows the drag without lag.
        /// </summary>
        private void RefreshSideView (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            _vesselSideView.Refresh();
        }

        private void RefreshTopView (object sender, ConfigurationItemEventArgs<IEquipmentScreenObject> e)
        {
            _vesselTopView.Refresh();
        }

        /// <summary>
        /// Each toolbar add handler only maps its button to an equipment type for
        /// ActivateAddEquipment.
        /// </summary>
        private void OnAddAframeClick (object sender, EventArgs e)
        {
            ActivateAddEquipment(EquipmentType.Aframe);
        }

        private void OnAddCraneClick (object sender, EventArgs e)
        {
            ActivateAddEquipment(EquipmentType.Crane);
        }

        private void OnAddMoonPoolClick (object sender, EventArgs e)
        {
            ActivateAddEquipment(EquipmentType.Moonpool);
        }

        private void OnAddHelideckClick (object sender, EventArgs e)
        {
            ActivateAddEquipment(EquipmentType.Helideck);
        }

        private void OnAddCGClick (object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts an add. While the count is below the limit it focuses the view, shows a cross
        /// cursor and labelled guide lines in both drawings, builds a temporary item at the default
        /// point, stores it as the addition status and enters AddNewItem. At the limit it shows a
        /// message and the action stays unchanged; for example, a limit of 3 with 3 stored items
        /// shows the message.
        /// </summary>
        public void ActivateAddEquipment (EquipmentType equipmentType)
        {
            if (_equipment.Count < _maxEquipmentItems)
            {
                // Focus lets Escape reach this view's ProcessDialogKey, so the pending add can be
                // cancelled from the keyboard.
                this.Focus();
                this.Cursor = Cursors.Cross;
                _vesselSideView.ShowCursorLines = true;
                _vesselTopView.ShowCursorLines = true;
                _vesselSideView.CursorLinesLabel = "Left click to define X- and Z-coordinate";
                _vesselTopView.CursorLinesLabel = "Left click to define X- and Y-coordinate";

                // The temporary view object comes from the factory; OnAddNewEquipment later
                // converts the placed item into a permanent one.
                IEquipmentViewObject viewObject = EquipmentViewObjectFactory.Instance.CreateTemporaryEquipment(equipmentType, PointF3D.Default);
                IEquipmentScreenObject equipment = EquipmentScreenObjectFactory.CreateEquipment(viewObject, false);
                equipment.ConvertMetersToPixels = new PixelConversion(ConvertItemMetersToPixelsForwarder);
                equipment.ConvertPixelsToMeters = new PixelConversion(ConvertItemPixelsToMetersForwarder);
                equipment.DesignMode = true;

                _addEquipmentStatus = new AddConfigurationItemStatus<IEquipmentScreenObject>(equipment);

                // Set last, because entering AddNewItem through the setter turns on the coordinate
                // readout in both drawings.
                this.CurrentAction = ConfigurationEditorItemAction.AddNewItem;
            }
            else
            {
                // The limit is formatted with the framework culture for the message text.
                CaldeviaMessageBox.Show(
                    String.Format(ENFormat.FrameworkCulture, "No more than {0} equipment items can be added", _maxEquipmentItems),
                    "Limit reached");
            }
        }

        /// <summary>
        /// Every layer change handled by the base view also rebuilds both drawings' caches so they
        /// show it.
        /// </summary>
        protected override void OnLayerItemAdded (object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            base.OnLayerItemAdded(sender, e);
            UpdateCache();
        }

        protected override void OnLayerItemChanged (object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            base.OnLayerItemChanged(sender, e);
            UpdateCache();
        }

        protected override void OnLayerItemDeleted (object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            base.OnLayerItemDeleted(sender, e);
            UpdateCache();
        }

        /// <summary>
        /// Escape during any action other than None aborts that action and reports the key as
        /// handled; any other key, or Escape with no action, goes to the base class.
        /// </summary>
        protected override bool ProcessDialogKey (Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                if (this.CurrentAction != ConfigurationEditorItemAction.None)
                {
                    this.AbortAction(this.CurrentAction);

                    return true;
                }
                else
                {
                    return base.ProcessDialogKey(keyData);
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Hover swaps the delete icon to its active image, and leaving restores the passive one.
        /// </summary>
        private void _deleteEquip_MouseEnter (object sender, EventArgs e)
        {
            _deleteEquip.Image = CaldeviaImages.GetImage(Resources.delete_active);
        }

        private void _deleteEquip_MouseLeave (object sender, EventArgs e)
        {
            _deleteEquip.Image = CaldeviaImages.GetImage(Resources.delete_passive);
        }

        /// <summary>
        /// Inserts an outside button just before the hidden separator and then shows it; null
        /// buttons and names already present are ignored. Starting from [separator, delete], the
        /// first button goes to index 0, giving [b1, separator, delete], and a second goes to index
        /// 1, giving [b1, b2, separator, delete].
        /// </summary>
        public void AddEquipmentAdditionButton (ToolStripButton button)
        {
            if (button != null && !_toolStripVesselConfiguration.Items.ContainsKey(button.Name))
            {
                int sepIdx = _toolStripVesselConfiguration.Items.IndexOf(toolStripSeparator);
                _toolStripVesselConfiguration.Items.Insert(sepIdx, button);
                toolStripSeparator.Visible = true;
            }
        }


        #region IVesselEditorView Members

        /// <summary>
        /// Returns all equipment objects.
        /// </summary>
        public ICollection<IEquipmentScreenObject> Items
        {
            // Returns the dictionary's live value collection, so later adds and deletes show
            // through it.
            get
            {
                return _equipment.Values;
            }
        }

        /// <summary>
        /// Gets and sets the current equipment.
        /// </summary>
        public IEquipmentScreenObject CurrentItem
        {
            // Plain accessor; setting it does not change any Selected flag, which
            // ChangeCurrentEquipment handles.
            get
            {
                return _selectedEquipment;
            }
            set
            {
                _selectedEquipment = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not to draw grey lines
        /// connecting the images coordinate origo to the coordinates of the screen object.
        /// </summary>
        public bool DrawMeasureLines
        {
            // Reads the side drawing only. The setter compares against the side drawing, then
            // updates and refreshes both so they stay equal.
            get
            {
                return _vesselSideView.DrawMeasureLines;
            }
            set
            {
                if (_vesselSideView.DrawMeasureLines != value)
                {
                    _vesselSideView.DrawMeasureLines = value;
                    _vesselSideView.Refresh();

                    _vesselTopView.DrawMeasureLines = value;
                    _vesselTopView.Refresh();
                }
            }
        }

        #endregion


        #region IVesselConfigurationEditorView Members

        /// <summary>
        /// Gets the current action in this view.
        /// </summary>
        public ConfigurationEditorItemAction CurrentAction
        {
            // Current editing action. The private setter does nothing when the value is unchanged;
            // otherwise Move and AddNewItem turn the coordinate readout on in both drawings and
            // any other action turns it off.
            get
            {
                return _currentAction;
            }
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
        /// Gets and sets the maximum number of equipment items allowed in this view.
        /// </summary>
        public int MaxEquipmentItems
        {
            // Accepts only values above the current count. With 4 items stored, setting 4 or 2
            // keeps the old limit, and setting 5 is accepted and allows exactly one more add.
            get
            {
                return _maxEquipmentItems;
            }
            set
            {
                if (value > _equipment.Count)
                {
                    _maxEquipmentItems = value;
                }
            }
        }

        /// <summary>
        /// Gets whether or not to show the toolbar in this view.
        /// </summary>
        public bool ShowToolBar
        {
            // Shows or hides the tool strip, which holds the delete button and any buttons added
            // through AddEquipmentAdditionButton.
            get
            {
                return _toolStripVesselConfiguration.Visible;
            }
            set
            {
                _toolStripVesselConfiguration.Visible = value;
            }
        }

        /// <summary>
        /// Gets the status of addition of configuration.
        /// </summary>
        public AddConfigurationItemStatus<IEquipmentScreenObject> ConfigurationItemAddition
        {
            // The temporary item from the latest ActivateAddEquipment call, or null before the
            // first one.
            get
            {
                return _addEquipmentStatus;
            }
        }

        #endregion

        public override string Title
        {
            get
            {
                // Fixed title text returned to the base view.
                return "Vessel configuration";
            }
        }

        /// <summary>
        /// Clears the base view first, then drops the selection, disposes and removes every stored
        /// item, and invalidates the view.
        /// </summary>
        public override void Clear ()
        {
            base.Clear();

            _selectedEquipment = null;
            foreach (var equipment in _equipment.Values)
            {
                equipment.Dispose();
            }
            _equipment.Clear();
            this.Invalidate();
        }

        /// <summary>
        /// Public entry for existing items: attaches this view's conversion forwarders, then stores
        /// the item. It does not set DesignMode or raise EquipmentAdded, and an id that is already
        /// stored leaves the call without effect.
        /// </summary>
        public void AddEquipmentObject (IEquipmentScreenObject equipment)
        {
            if (!_equipment.ContainsKey(equipment.Id))
            {
                equipment.ConvertMetersToPixels = new PixelConversion(ConvertItemMetersToPixelsForwarder);
                equipment.ConvertPixelsToMeters = new PixelConversion(ConvertItemPixelsToMetersForwarder);
                AddEquipmentToEquipmentList(equipment);
            }
        }

        /// <summary>
        /// Shared store step: null items and duplicate ids are skipped, the cache is rebuilt before
        /// the item becomes visible, and the selection handle events are hooked so hovering a
        /// handle sets the cursor and the action.
        /// </summary>
        private void AddEquipmentToEquipmentList (IEquipmentScreenObject equipment)
        {
            if (equipment != null && !_equipment.ContainsKey(equipment.Id))
            {
                equipment.UpdateCache(); // to avoid flickering.
                equipment.Selection.SelectionHandleEnter += OnSelectionHandleEnter;
                equipment.Selection.SelectionHandleLeave += OnSelectionHandleLeave;
                _equipment.Add(equipment.Id, equipment);

                //Refresh the screen to show newly added item.
                this.Refresh();
            }
        }

        /// <summary>
        /// Copies name, location, size and direction onto the stored object, so it keeps its own
        /// handlers and conversions; an id that is not stored is ignored.
        /// </summary>
        public void UpdateEquipmentObject (IEquipmentScreenObject equipment)
        {
            if (_equipment.ContainsKey(equipment.Id))
            {
                IEquipmentScreenObject updatedEquipment = _equipment[equipment.Id];

                updatedEquipment.Name = equipment.Name;
                updatedEquipment.Update(equipment.ViewObject.Location, equipment.ViewObject.Size, equipment.Direction, equipment.Name);
                updatedEquipment.UpdateCache(); //To avoid flickering

                //Refresh the screen to show updated location and size.
                this.Refresh();
            }
        }

        /// <summary>
        /// Removes the item before disposing it and refreshes. It neither raises EquipmentDeleted
        /// nor frees the id in the factory; OnEquipmentDelete does both and clears CurrentItem
        /// first.
        /// </summary>
        public void DeleteEquipmentObject (int id)
        {
            if (_equipment.ContainsKey(id))
            {
                IEquipmentScreenObject equipment = _equipment[id];
                _equipment.Remove(id);
                equipment.Dispose();

                //Refresh the screen to show updated items.
                this.Refresh();
            }
        }

        /// <summary>
        /// Switches the selection. The same id returns at once; otherwise the old item is
        /// deselected, and the new one is selected if stored. An unknown id leaves no current item,
        /// so ChangeCurrentEquipment(-1) clears the selection.
        /// </summary>
        public void ChangeCurrentEquipment (int id)
        {
            if (this.CurrentItem != null && this.CurrentItem.Id == id)
            {
                return;
            }

            IEquipmentScreenObject equipment = null;

            if (this.CurrentItem != null)
                this.CurrentItem.Selected = false;

            if (_equipment.ContainsKey(id))
            {
                equipment = _equipment[id];
                equipment.Selected = true;
            }

            this.CurrentItem = equipment;

            this.Refresh();
        }

        /// <summary>
        /// Leaving any selection handle restores the default cursor and ends the action, which also
        /// hides the coordinate readout.
        /// </summary>
        private void OnSelectionHandleLeave (object sender, SelectionBoxEventArgs e)
        {
            this.Cursor = Cursors.Default;
            this.CurrentAction = ConfigurationEditorItemAction.None;
        }

        /// <summary>
        /// Maps the hovered handle to a cursor shape and the matching editor action; Move also
        /// turns the coordinate readout on through the setter. Unknown handle actions leave cursor
        /// and action as they are.
        /// </summary>
        private void OnSelectionHandleEnter (object sender, SelectionBoxEventArgs e)
        {
            switch (e.Action)
            {
                case SelectionBoxActions.SizeTopLeft:
                    this.Cursor = Cursors.SizeNWSE;
                    this.CurrentAction = ConfigurationEditorItemAction.SizeTopLeft;
                    break;

                case SelectionBoxActions.SizeTopRight:
                    this.Cursor = Cursors.SizeNESW;
                    this.CurrentAction = ConfigurationEditorItemAction.SizeTopRight;
                    break;

                case SelectionBoxActions.SizeLowerRight:
                    this.Cursor = Cursors.SizeNESW;
                    this.CurrentAction = ConfigurationEditorItemAction.SizeLowerRight;
                    break;

                case SelectionBoxActions.SizeLowerLeft:
                    this.Cursor = Cursors.SizeNWSE;
                    this.CurrentAction = ConfigurationEditorItemAction.SizeLowerLeft;
                    break;

                case SelectionBoxActions.RotateCenter:
                    this.Cursor = Cursors.Cross;
                    this.CurrentAction = ConfigurationEditorItemAction.RotateCenter;
                    break;

                case SelectionBoxActions.Move:
                    this.Cursor = Cursors.SizeAll;
                    this.CurrentAction = ConfigurationEditorItemAction.Move;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Invokes when the delete equipment button is pressed.
        /// </summary>
        private void OnEquipmentDelete (object sender, EventArgs e)
        {
            // Acts only with a current item whose view object allows deletion, and only after the
            // user confirms with Yes.
            if (this.CurrentItem != null && this.CurrentItem.ViewObject.CanDelete)
            {
                if (CaldeviaMessageBox.Show("Are you sure you want to delete the selected equipment?", "Delete equipment", MessageButtons.YesNo, MessageIcons.Question) == DialogResult.Yes)
                {
                    // The id is captured before CurrentItem is cleared, then the item is removed
                    // and disposed, its id is returned to the factory and the outward event is
                    // raised.
                    int idToDelete = this.CurrentItem.Id;
                    this.CurrentItem = null;
                    this.DeleteEquipmentObject(idToDelete);
                    EquipmentViewObjectFactory.Instance.FreeEquipmentId(idToDelete);

                    if (this.EquipmentDeleted != null)
                    {
                        this.EquipmentDeleted(this, new ItemIdEventArgs(idToDelete));
                    }

                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Event-handler overload that only passes the conversion arguments on.
        /// </summary>
        private void OnCgLayoutRecalculate (object sender, SystemConversionEventArgs e)
        {
            OnCgLayoutRecalculate(e);
        }

        /// <summary>
        /// Builds a throwaway reference point from the base view's reference point X, the centre
        /// line as Y and the keel as Z, and raises the event with it and the vessel bounds size.
        /// Without subscribers nothing is built.
        /// </summary>
        protected void OnCgLayoutRecalculate (SystemConversionEventArgs e)
        {
            if (NavReferencePointLayoutRecalculate != null)
            {
                var conversionState = e;

                var localReferencePoint = new PointF3D(ReferencePoint.Location.X, CenterLine, Keel);
                var tempRefPoint = new ReferencePoint();
                tempRefPoint.Location = localReferencePoint;
                var layoutConversion = new ItemScreenAccessEventArgs(conversionState, this.VesselBounds.Size, tempRefPoint);
                NavReferencePointLayoutRecalculate(this, layoutConversion);
            }
        }

        /// <summary>
        /// Rebuilds both drawings' caches; called after colour changes and after every layer add,
        /// change or delete.
        /// </summary>
        public override void UpdateCache ()
        {
            _vesselTopView.RefreshCache();
            _vesselSideView.RefreshCache();
        }
        #region private void AbortAction(ConfigurationEditorItemAction abortedAction)

        /// <summary>
        /// Cancels an action. For AddNewItem it first hides the cursor guides and their labels; for
        /// every action it then returns to None, restores the default cursor and invalidates the
        /// view.
        /// </summary>
        private void AbortAction (ConfigurationEditorItemAction abortedAction)
        {
            switch (abortedAction)
            {
                case ConfigurationEditorItemAction.AddNewItem:
                    {
                        _vesselTopView.ShowCursorLines = false;
                        _vesselSideView.ShowCursorLines = false;
                        _vesselTopView.CursorLinesLabel = string.Empty;
                        _vesselSideView.CursorLinesLabel = string.Empty;
                    }
                    break;
            }

            this.CurrentAction = ConfigurationEditorItemAction.None;
            this.Cursor = Cursors.Default;
            this.Invalidate();
        }
        #endregion
        /// <summary>
        /// Dispose managed resources.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // Disposes the designer container; stored equipment is disposed by the Disposed
            // handler attached in the constructor.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            // Resource manager used only to load the two spare button images below.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VesselEditorView));
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._toolStripVesselConfiguration = new System.Windows.Forms.ToolStrip();
            this._deleteEquip = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new CaldeviaSplitContainer();
            this._vesselSideView = new Vessel2dEditor();
            this._vesselTopView = new Vessel2dEditor();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            // Layout is suspended while the controls are configured and resumed at the end, so
            // layout runs once.
            this._toolStripVesselConfiguration.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 31);
            // Hidden until AddEquipmentAdditionButton inserts a button in front of it.
            this.toolStripSeparator.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
            // 
            // _toolStripVesselConfiguration
            // 
            this._toolStripVesselConfiguration.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator,
            this._deleteEquip});
            // The tool strip starts with only the hidden separator and the delete button; outside
            // add buttons are inserted in front of the separator.
            this._toolStripVesselConfiguration.Location = new System.Drawing.Point(0, 0);
            this._toolStripVesselConfiguration.Name = "_toolStripVesselConfiguration";
            this._toolStripVesselConfiguration.Size = new System.Drawing.Size(708, 31);
            this._toolStripVesselConfiguration.TabIndex = 0;
            this._toolStripVesselConfiguration.Text = "toolStrip1";
            // 
            // _deleteEquip
            // 
            this._deleteEquip.AutoSize = false;
            // A fixed 28x28 button that shows its image unscaled; the image is replaced from the
            // constructor onward.
            this._deleteEquip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._deleteEquip.Image = global::Taltezo.ClientConfiguration.Properties.Resources.delete_passive;
            this._deleteEquip.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._deleteEquip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._deleteEquip.Name = "_deleteEquip";
            this._deleteEquip.Size = new System.Drawing.Size(28, 28);
            this._deleteEquip.ToolTipText = "Delete vessel equipment";
            // Hover handlers swap the icon, and Click runs the confirmed delete.
            this._deleteEquip.MouseLeave += new System.EventHandler(this._deleteEquip_MouseLeave);
            this._deleteEquip.MouseEnter += new System.EventHandler(this._deleteEquip_MouseEnter);
            this._deleteEquip.Click += new System.EventHandler(this.OnEquipmentDelete);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 23);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // The splitter cannot be dragged. Horizontal orientation stacks Panel1, the side
            // drawing, above Panel2, the top drawing, at 261 of 524 pixels.
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 31);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._vesselSideView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._vesselTopView);
            this.splitContainer1.Size = new System.Drawing.Size(708, 524);
            this.splitContainer1.SplitterDistance = 261;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 5;
            // 
            // _vesselSideView
            // 
            this._vesselSideView.BackColor = System.Drawing.Color.Transparent;
            // Both drawings fill their panels, so a split resize changes their sizes and raises
            // their Resized events.
            this._vesselSideView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._vesselSideView.InDesignMode = false;
            this._vesselSideView.Location = new System.Drawing.Point(0, 0);
            this._vesselSideView.Name = "_vesselSideView";
            this._vesselSideView.ShowCoordDirection = true;
            this._vesselSideView.ShowCursorLines = false;
            this._vesselSideView.ShowVesselCoords = false;
            this._vesselSideView.Size = new System.Drawing.Size(708, 261);
            this._vesselSideView.TabIndex = 6;
            // 
            // _vesselTopView
            // 
            this._vesselTopView.BackColor = System.Drawing.Color.Transparent;
            this._vesselTopView.Dock = System.Windows.Forms.DockStyle.Fill;
            // The designer leaves design mode off; the constructor switches it on after
            // InitializeComponent returns.
            this._vesselTopView.InDesignMode = false;
            this._vesselTopView.Location = new System.Drawing.Point(0, 0);
            this._vesselTopView.Name = "_vesselTopView";
            this._vesselTopView.ShowCoordDirection = true;
            this._vesselTopView.ShowCursorLines = false;
            this._vesselTopView.ShowVesselCoords = false;
            this._vesselTopView.Size = new System.Drawing.Size(708, 261);
            this._vesselTopView.TabIndex = 6;
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            // Image loaded from the resource file under this key.
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton4.Text = "toolStripButton4";
            // 
            // VesselConfigurationEditorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // Adding the split container before the tool strip lets the top-docked tool strip take
            // the top edge first, so the fill-docked split gets the remaining area.
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._toolStripVesselConfiguration);
            this.Name = "VesselConfigurationEditorView";
            this.Size = new System.Drawing.Size(708, 555);
            // Resumes the suspended layouts in the reverse order of suspension and lays out the
            // view once.
            this._toolStripVesselConfiguration.ResumeLayout(false);
            this._toolStripVesselConfiguration.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion

        #region Experimental

        /// <summary>
        /// Same split container fix as the constructor's resize lambda, written as a named handler.
        /// </summary>
        private void VesselConfigurationEditorView_Resize (object sender, System.EventArgs e)
        {
            //  because: http://stackoverflow.com/questions/441704/c-sharp-windows-forms-what-are-common-pitfalls-when-designing-form-and-controls
            Taltezo.Extensions.SplitContainerFix.FixSplitContainers(this);
        }
        #endregion
    }
}
