/*
 * Edits a vessel's geometry: shape type, overall size, navigation reference point (or centre of
 * gravity) and origin offset in the drawing, each held as text in unit-aware boxes. Each keystroke
 * is checked through OnVesselValidating, and that check only flags errors or raises data-changed.
 * Leaving a box reverts invalid text or reformats valid text and, for size and NRP, requests a
 * recalculation when the values differ from the validated ones. Choosing the file shape first asks
 * VesselShapeTypeChanged subscribers whether the loaded shape can stay; otherwise it loads a
 * vector file and writes its size back before raising OnVesselShapeChanged. Writes from code run
 * inside SuspendEvents/ResumeEvents so the handlers skip their events.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Taltezo.ClientConfiguration.Common;
    using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
    using Taltezo.ClientConfiguration.Windowed.View.SubView.Interface;
    using Taltezo.HmiLib.VesselShape.Common;
    using Taltezo.HmiLib.VesselShape.Drawing;
    using Taltezo.HmiLib.VesselShape.View;
    using Taltezo.HmiLib.VesselShape.View.Vessel;
    using Taltezo.Services.i18n;
    using Taltezo.Services.Utils;
    using Taltezo.UI.Drawing;
    using Taltezo.UI.Forms;

    /// <summary>
    /// View for Vessel Geometry Editor.
    /// </summary>
    public partial class VesselGeometryView : BaseVesselView, IVesselGeometryView
    {
        #region Fields (5)

        /// <summary>
        /// Output format for every distance written back into a text box, so each shown value has
        /// three decimals, such as "12.500".
        /// </summary>
        private const string DISTANCE_FORMAT = "0.000";
        /// <summary>
        /// Precision passed to every ParseDistance call, kept equal to the three decimals of
        /// DISTANCE_FORMAT.
        /// </summary>
        private const int DISTANCE_PRECISION = 3;
        /// <summary>
        /// Last shape whose selection was accepted; ResetShapeUsage selects it again when a file
        /// shape load is cancelled or fails and no file-based shape is active.
        /// </summary>
        private SymbolShape _previousShape;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselGeometryView"/> class.
        /// </summary>
        public VesselGeometryView()
        {
            // Must run first: it creates errorProvider and the unit labels that the next two steps
            // write to.
            InitializeComponent();

            errorProvider.Icon = CaldeviaIcons.GetIcon(errorProvider.Icon);

            // Sets every distance unit label to UnitConversion.UnitDistance, replacing the "m"
            // text set in the designer.
            ChangeUnits();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Occurs when [vessel shape type changed].
        /// </summary>
        public event EventHandler<VesselShapeTypeChangedEventArgs> VesselShapeTypeChanged;

        /// <summary>
        /// Occurs when the vessel drawing offset changed.
        /// </summary>
        public event EventHandler VesselDrawingOffsetChanged;

        #endregion

        #region Methods (47)

        /// <summary>
        /// Sets the supported vessel shapes.
        /// </summary>
        /// <param name="shapes">The vessel shapes.</param>
        public void PopulateShapeList(IDictionary<SymbolShape, string> shapes)
        {
            // The data source is detached first because WinForms does not allow Items.Clear on a
            // data-bound combo box; with an empty dictionary the list stays empty and
            // _previousShape is left untouched.
            shapeSelector.DataSource = null;
            shapeSelector.Items.Clear();
            if (shapes.Count > 0)
            {
                // Binding can raise SelectedIndexChanged; suspending events makes the shape
                // handlers skip raising VesselShapeTypeChanged for the interim selection.
                SuspendEvents();
                shapeSelector.ValueMember = "Key";
                shapeSelector.DisplayMember = "Value";
                shapeSelector.DataSource = BaseView.DataSourceFromObject(shapes);
                ResumeEvents();

                // Selected after ResumeEvents, so a change to Scalable runs through
                // OnShapeSelectedIndexChanged normally; _previousShape is set here as well, so it
                // is Scalable even if no SelectedIndexChanged is raised.
                shapeSelector.SelectedValue = SymbolShape.Scalable;
                _previousShape = SymbolShape.Scalable;
            }
        }

        /// <summary>
        /// Shows the view contents.
        /// </summary>
        public override void ShowView()
        {
            // Aligns the NRP panel to the right edge of the shape type panel and to the top of the
            // drawing offset panel; with the designer layout, 3 + 624 - 204 gives X 423 and Top
            // 59, the designer position.
            if (nrpPanel.Visible)
            {
                nrpPanel.Location = new System.Drawing.Point(vesselTypePanel.Right - nrpPanel.Width, drawingOffsetPanel.Top);
            }

            base.ShowView();
        }

        /// <summary>
        /// Gets the size of the vessel in [m].
        /// </summary>
        /// <value>The size of the vessel.</value>
        protected override SizeF3D VesselSize
        {
            // Parsed from the text boxes on every access, so it reflects what is typed even before
            // validation; Height comes from the depth box.
            get
            {
                return new SizeF3D(
                    Convert.ToSingle(UnitConversion.ParseDistance(_vesselLength.Text, DISTANCE_PRECISION)),
                    Convert.ToSingle(UnitConversion.ParseDistance(_vesselWidth.Text, DISTANCE_PRECISION)),
                    Convert.ToSingle(UnitConversion.ParseDistance(_vesselDepth.Text, DISTANCE_PRECISION)));
            }

            set
            {
                // Suspended so the TextChanged and Validating handlers neither validate nor raise
                // data-changed for values set from code.
                SuspendEvents();
                _vesselLength.Text = UnitConversion.FormatDistance(value.Length, DISTANCE_FORMAT);
                _vesselWidth.Text = UnitConversion.FormatDistance(value.Width, DISTANCE_FORMAT);
                _vesselDepth.Text = UnitConversion.FormatDistance(value.Height, DISTANCE_FORMAT);
                ResumeEvents();
            }
        }

        /// <summary>
        /// Gets or sets the navigation reference point.
        /// </summary>
        /// <value>The navigation reference point.</value>
        public override PointF3D NavReferencePoint
        {
            // Read from the NRP boxes on every access, like VesselSize.
            protected get
            {
                return new PointF3D(
                    Convert.ToSingle(UnitConversion.ParseDistance(nrpX.Text, DISTANCE_PRECISION)),
                    Convert.ToSingle(UnitConversion.ParseDistance(nrpY.Text, DISTANCE_PRECISION)),
                    Convert.ToSingle(UnitConversion.ParseDistance(nrpZ.Text, DISTANCE_PRECISION)));
            }

            set
            {
                SuspendEvents();
                nrpX.Text = UnitConversion.FormatDistance(value.X, DISTANCE_FORMAT);
                nrpY.Text = UnitConversion.FormatDistance(value.Y, DISTANCE_FORMAT);
                nrpZ.Text = UnitConversion.FormatDistance(value.Z, DISTANCE_FORMAT);

                // Recording the value as validated means UpdateVessselDetails compares later edits
                // against this point rather than against an older one.
                ValidatedNavigationReferencePoint = value;
                this.ResumeEvents();
            }
        }

        /// <summary>
        /// Gets or sets the vessel drawing offset.
        /// </summary>
        /// <value>The vessel drawing offset.</value>
        public override PointF3D VesselDrawingOffset
        {
            // Parsed fresh from the three offset boxes on every access.
            get
            {
                return new PointF3D(
                    Convert.ToSingle(UnitConversion.ParseDistance(vesselOffsetX.Text, DISTANCE_PRECISION)),
                    Convert.ToSingle(UnitConversion.ParseDistance(vesselOffsetY.Text, DISTANCE_PRECISION)),
                    Convert.ToSingle(UnitConversion.ParseDistance(vesselOffsetZ.Text, DISTANCE_PRECISION)));
            }

            set
            {
                // Base is updated before the boxes, and the box writes are suspended, so
                // OnVesselDrawingOffsetChanged does not raise VesselDrawingOffsetChanged for a
                // value that came from code.
                base.VesselDrawingOffset = value;

                SuspendEvents();
                vesselOffsetX.Text = UnitConversion.FormatDistance(value.X, DISTANCE_FORMAT);
                vesselOffsetY.Text = UnitConversion.FormatDistance(value.Y, DISTANCE_FORMAT);
                vesselOffsetZ.Text = UnitConversion.FormatDistance(value.Z, DISTANCE_FORMAT);
                ResumeEvents();
            }
        }

        /// <summary>
        /// Updates the vessel details after a equipment manipulation.
        /// </summary>
        /// <param name="e">The equipment argument.</param>
        protected override void OnEquipmentChanged(VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
        {
            base.OnEquipmentChanged(e);

            // Only CG and navigation reference point equipment drive the NRP fields; any other
            // equipment goes through the base handling alone.
            if (e.Item.EquipmentType == EquipmentType.CG || e.Item.EquipmentType == EquipmentType.NavigationReferencePoint)
            {
                // The setter also marks the location as validated; the recalculation then uses the
                // current size from the boxes and this point.
                NavReferencePoint = e.Item.Location;
                RequestVesselDefinitionRecalculation();
            }
        }

        /// <summary>
        /// Forwards the shape type change.
        /// </summary>
        /// <param name="loa">The length over all.</param>
        /// <param name="beam">The beam over all.</param>
        /// <param name="depth">The overall depth.</param>
        /// <param name="vesselShape">The vessel shape.</param>
        public override void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape)
        {
            // vesselShape is read after the base call, which takes it by ref; the selector then
            // shows that shape without raising VesselShapeTypeChanged, because the VesselShape
            // setter suspends events.
            base.UpdateVesselSpecification(loa, beam, depth, ref vesselShape);

            VesselShape = vesselShape.VesselShape;
            UpdateShapeDescription();
        }

        /// <summary>
        /// Updates the navigation reference point on e position changed.
        /// </summary>
        /// <param name="id">The equipment id.</param>
        /// <param name="name">The name of the equipment.</param>
        /// <param name="type">The type of equipment.</param>
        /// <param name="location">The vessel edit point.</param>
        /// <param name="size">The size of the point.</param>
        public override void UpdateNavigationReferencePoint(int id, string name, EquipmentType type, PointF3D location, SizeF3D size)
        {
            // Updates the NRP boxes and the validated point; unlike OnEquipmentChanged, no
            // recalculation is requested here.
            NavReferencePoint = location;

            // Only the first CG or NRP equipment found is moved; with none, nothing is redrawn.
            IEquipmentViewObject nrp = EquipmentDictionary.Values.FirstOrDefault(candidate => candidate.EquipmentType == EquipmentType.CG || candidate.EquipmentType == EquipmentType.NavigationReferencePoint);

            if (nrp != null)
            {
                nrp.Location = location;
                Refresh();
            }
        }

        /// <summary>
        /// Applies settings for current unit.
        /// </summary>
        protected override void ChangeUnits()
        {
            // This override only relabels the nine distance units; it does not rewrite the values
            // in the text boxes.
            base.ChangeUnits();

            loaUnitLabel.Text = UnitConversion.UnitDistance;
            beamUnitLabel.Text = UnitConversion.UnitDistance;
            depthUnitLabel.Text = UnitConversion.UnitDistance;
            vesselOffsetXUnitLabel.Text = UnitConversion.UnitDistance;
            vesselOffsetYUnitLabel.Text = UnitConversion.UnitDistance;
            vesselOffsetZUnitLabel.Text = UnitConversion.UnitDistance;
            nrpXUnitLabel.Text = UnitConversion.UnitDistance;
            nrpYUnitLabel.Text = UnitConversion.UnitDistance;
            nrpZUnitLabel.Text = UnitConversion.UnitDistance;
        }

        /// <summary>
        /// Sets the shape type.
        /// </summary>
        /// <value>The type of the shape.</value>
        protected SymbolShape VesselShape
        {
            private get
            {
                // An empty selection, such as while the list is being rebound, reads as Scalable.
                return shapeSelector.SelectedValue != null ? (SymbolShape)shapeSelector.SelectedValue : SymbolShape.Scalable;
            }

            set
            {
                // Suspending makes the selection handlers skip raising VesselShapeTypeChanged and
                // opening the file dialog; they still set the browse button and dimension boxes
                // and, for default shapes, _previousShape.
                SuspendEvents();
                shapeSelector.SelectedValue = value;
                ResumeEvents();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [dimensions enabled].
        /// </summary>
        /// <value><c>true</c> if [dimensions enabled]; otherwise, <c>false</c>.</value>
        private bool DimensionsEnabled
        {
            get
            {
                // Reads only the length box; the setter keeps all three boxes in the same state.
                return _vesselLength.Enabled;
            }

            set
            {
                _vesselLength.Enabled = value;
                _vesselWidth.Enabled = value;
                _vesselDepth.Enabled = value;
            }
        }

        private void OnBtnImageBrowseClick(object sender, EventArgs e)
        {
            // Unlike ChangeToCustomVesselShape, the button opens the dialog without checking the
            // selection; it is enabled only where a file shape is selected.
            DisplayCustomShapeSelectionBox();
        }

        /// <summary>
        /// Changes to custom vessel shape.
        /// </summary>
        private bool ChangeToCustomVesselShape()
        {
            bool result = false;

            // The dialog opens only while the selector still shows the file shape; otherwise the
            // result is false and nothing is loaded.
            if ((this.shapeSelector.SelectedValue != null) && ((SymbolShape)this.shapeSelector.SelectedValue == SymbolShape.File))
            {
                result = DisplayCustomShapeSelectionBox();
            }

            return result;
        }

        /// <summary>
        /// Browses for a scalable image definition.
        /// </summary>
        private bool DisplayCustomShapeSelectionBox()
        {
            bool result = false;

            // Title and filter are set on each call, replacing the filter given in the designer,
            // so the dialog lists .svi and .txt files.
            openImageDialog.Title = "Open vessel definition";
            openImageDialog.Filter = "Vessel vector images (*.svi)|*.svi|Old vessel images (*.txt)|*.txt";
            openImageDialog.SupportMultiDottedExtensions = true;

            if (openImageDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string fileExtension = Path.GetExtension(openImageDialog.FileName);

                    // A name with another extension, which can still be typed into the dialog,
                    // loads nothing and only restores the selection.
                    if (IsTextBasedFile(fileExtension))
                    {
                        // The result is true only when this load completes; a
                        // VesselSpecificationException from it is reported and the selection
                        // restored.
                        CreateTextBasedSpecifcation(openImageDialog.FileName);
                        result = true;
                    }
                    else
                    {
                        ResetShapeUsage();
                    }
                }
                catch (VesselSpecificationException)
                {
                    // The message names only the file, not its folder, through Path.GetFileName.
                    CaldeviaMessageBox.Show(
                        string.Format(ENFormat.FrameworkCulture, "Vessel definition in file \"{0}\" has incorrect format.", 
                            Path.GetFileName(openImageDialog.FileName)),
                        "Unsupported vessel file format",
                        MessageButtons.OK,
                        MessageIcons.Error);
                    ResetShapeUsage();
                }
            }
            else
            {
                // Cancelling the dialog also restores the selection, and the result stays false.
                ResetShapeUsage();
            }

            return result;
        }

        private static bool IsTextBasedFile(string fileExtension)
        {
            // Path.GetExtension keeps the leading dot and the comparison ignores case, so
            // "Hull.SVI" and "hull.txt" both match.
            bool fileExtensionMatches = string.Equals(fileExtension, ".svi", StringComparison.OrdinalIgnoreCase);

            if (!fileExtensionMatches)
            {
                fileExtensionMatches = string.Equals(fileExtension, ".txt", StringComparison.OrdinalIgnoreCase);
            }

            return fileExtensionMatches;
        }

        private void ResetShapeUsage()
        {
            // While a bitmap or vector shape is still active the selector stays on File; otherwise
            // it returns to _previousShape. These writes are not suspended, so a change of index
            // runs OnShapeSelectedIndexChanged again; a revert to Scalable, for instance, goes
            // through DefaultShapeSelected and raises VesselShapeTypeChanged.
            if (VesselShapeView.VesselShape is ImageBasedVesselShapeImplementation || VesselShapeView.VesselShape is TextBasedVesselShapeImplementation)
            {
                shapeSelector.SelectedValue = SymbolShape.File;
            }
            else
            {
                shapeSelector.SelectedValue = _previousShape;
            }
        }

        /// <summary>
        /// Selects the custom shape to edit.
        /// </summary>
        private void CustomShapeSelected()
        {
            // The button and dimension boxes are switched even while events are suspended; for a
            // file shape the size is read back from the shape instead of typed.
            btnImageBrowse.Enabled = true;
            DimensionsEnabled = false;

            if (!EventsSuspended)
            {
                bool isValid = false;
                if (VesselShapeTypeChanged != null)
                {
                    // Subscribers are asked whether the currently loaded shape can serve as the
                    // file shape; their answer comes back in args.Result, and with no subscriber
                    // it stays false.
                    VesselShapeTypeChangedEventArgs args = new VesselShapeTypeChangedEventArgs(SymbolShape.File, false, isValid);
                    VesselShapeTypeChanged(this, args);
                    isValid = args.Result;

                    if (isValid)
                    {
                        // The accepted shape's world size goes into the boxes first, so the
                        // shape-changed event built from VesselSize carries it.
                        VesselSize = VesselShapeView.VesselShape.VesselWorldSize;
                        VesselShapeChangedEventArgs e = new VesselShapeChangedEventArgs(
                            VesselShapeView.VesselShape.Specification,
                            VesselSize.Length,
                            VesselSize.Width,
                            VesselSize.Height);
                        OnVesselShapeChanged(e);
                    }
                }

                // When the current shape cannot be used, the file dialog decides; only a
                // successful load commits File as _previousShape, while a cancelled or failed load
                // has already been reverted by ResetShapeUsage.
                if (!isValid)
                {
                    if (ChangeToCustomVesselShape())
                    {
                        _previousShape = SymbolShape.File;
                        UpdateShapeDescription();
                    }
                }
                else
                {
                    _previousShape = SymbolShape.File;
                    UpdateShapeDescription();
                }
            }
        }

        private void DefaultShapeSelected(SymbolShape newShape)
        {
            // Default shapes take their size from the boxes, so the boxes are enabled and the
            // browse button disabled.
            btnImageBrowse.Enabled = false;
            DimensionsEnabled = true;

            // The event carries no answer back, and _previousShape is updated even while events
            // are suspended.
            if (!EventsSuspended && VesselShapeTypeChanged != null)
            {
                VesselShapeTypeChanged(this, new VesselShapeTypeChangedEventArgs(newShape, false));
            }

            _previousShape = newShape;
            UpdateShapeDescription();
        }

        private void UpdateShapeDescription()
        {
            // The label follows the selector, but within the File case it is chosen by the
            // implementation actually loaded into VesselShapeView.
            if (VesselShape == SymbolShape.File)
            {
                if (VesselShapeView.VesselShape is TextBasedVesselShapeImplementation)
                {
                    lblShapeDescription.Text = "Vector based shape";
                }
                else
                {
                    if (VesselShapeView.VesselShape is ImageBasedVesselShapeImplementation)
                    {
                        lblShapeDescription.Text = "Bitmap based shape";
                    }
                    else
                    {
                        lblShapeDescription.Text = "Unknown shape";
                    }
                }
            }
            else
            {
                lblShapeDescription.Text = "Scalable shape";
            }
        }

        /// <summary>
        /// Runs on Validating, when focus leaves a dimension or NRP box; this handler never sets
        /// e.Cancel, so it does not hold focus.
        /// </summary>
        private void OnValidateVesselDetails(object sender, CancelEventArgs e)
        {
            if (!EventsSuspended)
            {
                TextBox control = sender as TextBox;
                float value = Convert.ToSingle(UnitConversion.ParseDistance(control.Text, DISTANCE_PRECISION));
                VesselValidationType type = ValidationTypeFromControl(control);
                VesselValidationEventArgs args = new VesselValidationEventArgs(type, value);
                OnVesselValidating(args);
                // An invalid entry is replaced by args.OriginalValue and its error icon cleared,
                // undoing what OnVesselDetailsChanged flagged while typing.
                if (!args.Valid)
                {
                    this.SuspendEvents();
                    control.Text = UnitConversion.FormatDistance(args.OriginalValue, DISTANCE_FORMAT);
                    this.ResumeEvents();
                    this.SetError(control, string.Empty);
                }
                else
                {
                    this.SuspendEvents();
                    // A valid entry is rewritten in DISTANCE_FORMAT so the box shows three
                    // decimals, then the boxes are compared against the validated values.
                    control.Text = UnitConversion.FormatDistance(value, DISTANCE_FORMAT);
                    this.ResumeEvents();
                    this.UpdateVessselDetails();
                }
            }
        }

        private VesselValidationType ValidationTypeFromControl(Control control)
        {
            // Matched by reference against each box in turn; any other control yields None.
            if (object.ReferenceEquals(control, _vesselLength))
            {
                return VesselValidationType.Loa;
            }

            if (object.ReferenceEquals(control, _vesselWidth))
            {
                return VesselValidationType.Beam;
            }

            if (object.ReferenceEquals(control, _vesselDepth))
            {
                return VesselValidationType.Height;
            }

            if (object.ReferenceEquals(control, nrpX))
            {
                return VesselValidationType.NrpX;
            }

            if (object.ReferenceEquals(control, nrpY))
            {
                return VesselValidationType.NrpY;
            }

            if (object.ReferenceEquals(control, nrpZ))
            {
                return VesselValidationType.NrpZ;
            }

            if (object.ReferenceEquals(control, vesselOffsetX))
            {
                return VesselValidationType.ModelOffsetX;
            }

            if (object.ReferenceEquals(control, vesselOffsetY))
            {
                return VesselValidationType.ModelOffsetY;
            }

            if (object.ReferenceEquals(control, vesselOffsetZ))
            {
                return VesselValidationType.ModelOffsetZ;
            }

            return VesselValidationType.None;
        }

        private void OnVesselDetailsChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                // Runs on every keystroke: the value is checked and flagged, but reformatting and
                // recalculation wait for Validating.
                TextBox control = sender as TextBox;
                float value = Convert.ToSingle(UnitConversion.ParseDistance(control.Text, DISTANCE_PRECISION));
                VesselValidationType type = ValidationTypeFromControl(control);

                string errorMessage;
                double dummy;
                // Only the error message is used here; the original value matters only on
                // Validating.
                if (ValidateVesselValue(value, type, out errorMessage, out dummy))
                {
                    SetError(control, string.Empty);
                    // Data-changed is raised only for values the validators accept.
                    RaiseDataChangedEvent();
                }
                else
                {
                    SetError(control, errorMessage);
                }
            }
        }

        private bool ValidateVesselValue(float newValue, VesselValidationType type, out string errorMessage, out double originalValue)
        {
            // Validation is delegated to OnVesselValidating; the outcome is read back from the
            // arguments.
            VesselValidationEventArgs args = new VesselValidationEventArgs(type, newValue);
            OnVesselValidating(args);

            if (!args.Valid)
            {
                errorMessage = args.ErrorMessage;
                originalValue = args.OriginalValue;
                return false;
            }

            errorMessage = string.Empty;
            // NaN marks that no original value applies when the entry is valid.
            originalValue = double.NaN;
            return true;
        }

        private void UpdateVessselDetails()
        {
            // Skipped while events are suspended, so values written from code request no
            // recalculation.
            if (EventsSuspended)
            {
                return;
            }

            // Recalculation is requested only when the size or NRP in the boxes differs from the
            // validated ones; editing a box back to its validated value requests nothing.
            if (ValidatedVesselSize != VesselSize || ValidatedNavigationReferencePoint != NavReferencePoint)
            {
                RequestVesselDefinitionRecalculation();
            }
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Control.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            ShowToolBar = false;

            // A stored file shape is selected with events suspended, so loading neither asks
            // subscribers nor opens the file dialog; the browse button and dimension boxes are set
            // here as well.
            if (VesselShapeView.VesselShape.Specification.VesselShape == SymbolShape.File)
            {
                SuspendEvents();
                VesselShape = SymbolShape.File;
                btnImageBrowse.Enabled = true;
                DimensionsEnabled = false;
                ResumeEvents();
            }

            // For this product the panel labels name the centre of gravity instead of the NRP; the
            // fields and validation types stay the same.
            if (this.Product == TaltezoProduct.DPControlPerformanceMonitor)
            {
                nrpPanel.Text = "Center of gravity";
                lblOriginToRefPoint.Text = "Origin to CG";
            }

            // Base load runs last, after the selection and labels are set.
            base.OnLoad(e);
        }

        /// <summary>
        /// Sets the error.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="message">The error message.</param>
        protected void SetError(Control control, string message)
        {
            // An empty message clears the icon, which is how accepted input removes an earlier
            // error.
            this.errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
            this.errorProvider.SetError(control, message);
        }

        /// <summary>
        /// Resets the error.
        /// </summary>
        /// <param name="control">The control.</param>
        protected void ResetError(Control control)
        {
            this.errorProvider.SetError(control, string.Empty);
        }

        /// <summary>
        /// Requests a vessel definition recalculation due to e.g. vesselsize or navigation reference point changed.
        /// </summary>
        private void RequestVesselDefinitionRecalculation()
        {
            // Size is read once so the check and the event use the same parsed values; the NRP is
            // parsed from its boxes at that moment.
            SizeF3D vesselSize = VesselSize;
            if (ValidateSize(vesselSize))
            {
                OnVesselDefinitionChanged(new VesselDefinitionEventArgs(vesselSize.Length, vesselSize.Width, vesselSize.Height, NavReferencePoint));
            }
        }

        /// <summary>
        /// Validates the specified size.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns>True if the size is valid.</returns>
        private static bool ValidateSize(SizeF3D size)
        {
            // Every dimension must be positive: 100 × 20 × 0, for example, is rejected because the
            // height is zero, and no recalculation is requested.
            return !size.IsEmpty && size.Length > 0.0f && size.Width > 0.0f && size.Height > 0.0f;
        }

        /// <summary>
        /// Creates the text based specification.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void CreateTextBasedSpecifcation(string filePath)
        {
            // The specification is seeded with the sizes in the boxes before the implementation is
            // created from it.
            TextBasedVesselShapeSpecification spec = new TextBasedVesselShapeSpecification(filePath);
            spec.VesselWorldSize = this.VesselSize;
            this.VesselShapeView.VesselShape = spec.CreateImplementation();

            // size will be update by the vessel shape definition
            this.VesselSize = this.VesselShapeView.VesselShape.VesselWorldSize;

            // Built after the size is written back, so the event carries the shape's own size as
            // parsed again from the reformatted boxes, at three decimals.
            VesselShapeChangedEventArgs e = new VesselShapeChangedEventArgs(
                VesselShapeView.VesselShape.Specification,
                VesselSize.Length,
                VesselSize.Width,
                VesselSize.Height);
            OnVesselShapeChanged(e);
            this.UpdateShapeDescription();
            // Shape change, description, recalculation and repaint follow in that order;
            // ValidateSize skips the recalculation when the shape yields a non-positive dimension.
            this.RequestVesselDefinitionRecalculation();
            this.Refresh();
        }

        /// <summary>
        /// Creates the image based specification.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void CreateImageBasedSpecification(string filePath)
        {
            // Same sequence as CreateTextBasedSpecifcation, for a bitmap shape read through a
            // FileSource.
            ImageBasedVesselShapeSpecification spec = new ImageBasedVesselShapeSpecification(new FileSource(filePath, true));
            spec.VesselWorldSize = this.VesselSize;
            VesselShapeView.VesselShape = spec.CreateImplementation();

            // size will be update by the vessel shape definition
            VesselSize = VesselShapeView.VesselShape.VesselWorldSize;

            VesselShapeChangedEventArgs e = new VesselShapeChangedEventArgs(
                VesselShapeView.VesselShape.Specification,
                VesselSize.Length,
                VesselSize.Width,
                VesselSize.Height);
            OnVesselShapeChanged(e);
            this.UpdateShapeDescription();
            this.RequestVesselDefinitionRecalculation();
            this.Refresh();
        }

        /// <summary>
        /// Handles shape selection.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event information.</param>
        private void OnShapeSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A null selection, as while the data source is detached, is ignored.
            if (this.shapeSelector.SelectedValue != null)
            {
                SymbolShape newShape = (SymbolShape)this.shapeSelector.SelectedValue;
                // File goes to the custom path and returns, so DefaultShapeSelected never receives
                // it.
                if (newShape == SymbolShape.File)
                {
                    this.CustomShapeSelected();
                    return;
                }

                this.DefaultShapeSelected(newShape);
            }
        }

        /// <summary>
        /// Called when [vessel offset changed].
        /// </summary>
        /// <param name="sender">The send.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnVesselDrawingOffsetChanged(object sender, EventArgs e)
        {
            // Each keystroke in an offset box is validated; a valid value is passed to
            // VesselDrawingOffsetChanged subscribers and the vessel is recalculated on screen.
            if (!EventsSuspended)
            {
                TextBox control = sender as TextBox;
                float value = Convert.ToSingle(UnitConversion.ParseDistance(control.Text, DISTANCE_PRECISION));
                VesselValidationType type = ValidationTypeFromControl(control);

                string errorMessage;
                double dummy;
                if (ValidateVesselValue(value, type, out errorMessage, out dummy))
                {
                    SetError(control, string.Empty);
                    // Without a subscriber a valid offset only clears the error; the on-screen
                    // vessel is not recalculated.
                    if (this.VesselDrawingOffsetChanged != null)
                    {
                        // map new offset directly to my vessel view
                        this.VesselDrawingOffsetChanged(this, e);
                        RecalculateVesselOnScreen();
                    }
                }
                else
                {
                    SetError(control, errorMessage);
                }
            }
        }

        /// <summary>
        /// Validates the vessel offset values.
        /// </summary>
        /// <param name="sender">The send.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnVesselDrawingOffsetValidating(object sender, CancelEventArgs e)
        {
            // Same revert-or-reformat as OnValidateVesselDetails, but no recalculation follows;
            // offset changes reach listeners through OnVesselDrawingOffsetChanged instead.
            if (!EventsSuspended)
            {
                TextBox control = sender as TextBox;
                float value = Convert.ToSingle(UnitConversion.ParseDistance(control.Text, DISTANCE_PRECISION));
                VesselValidationType type = ValidationTypeFromControl(control);
                VesselValidationEventArgs args = new VesselValidationEventArgs(type, value);
                OnVesselValidating(args);
                if (!args.Valid)
                {
                    this.SuspendEvents();
                    control.Text = UnitConversion.FormatDistance(args.OriginalValue, DISTANCE_FORMAT);
                    this.ResumeEvents();
                    this.SetError(control, string.Empty);
                }
                else
                {
                    this.SuspendEvents();
                    control.Text = UnitConversion.FormatDistance(value, DISTANCE_FORMAT);
                    this.ResumeEvents();
                }
            }
        }

        #endregion // Methods
    }
}
