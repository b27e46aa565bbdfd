namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Windows.Forms;

  using Taltezo.ClientConfiguration.Common;
  using Taltezo.ClientConfiguration.VesselConfiguration.View;
  using Taltezo.ClientConfiguration.Windowed.View.Common;
  using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
  using Taltezo.ClientConfiguration.Windowed.View.SubView.Interface;
  using Taltezo.Extensions;
  using Taltezo.HmiLib.VesselShape;
  using Taltezo.HmiLib.VesselShape.Common;
  using Taltezo.HmiLib.VesselShape.Drawing;
  using Taltezo.HmiLib.VesselShape.View;
  using Taltezo.HmiLib.VesselShape.View.Vessel;
  using i18n = Taltezo.Services.i18n;
  using Taltezo.UI.Controls;
  using Taltezo.UI.Drawing;
  using Taltezo.UI.Forms;

  /// <summary>
  /// The splitter (between vessel shape and textboxes) does not work well with
  /// AutoScroll etc. The splitter location is therefore fixed after UI events
  /// which could cause the view to be resized.
  /// </summary>
  /// <seealso cref="Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation.BaseVesselView" />
  /// <seealso cref="IVesselGeometryView" />
  /// <seealso cref="IVesselEditor" />
  /// <seealso cref="IViewEvents" />
  /// <seealso cref="IViewDelegates" />
  /// <seealso cref="IDisposable" />
  /// <seealso cref="ISubView" />
  public class VesselGeometryView : BaseVesselView, IVesselGeometryView
  {
    #region Statics

    /// <summary>
    /// The distance format.
    /// </summary>
    private const string DISTANCE_FORMAT = "0.000";

    /// <summary>
    /// The distance precision.
    /// </summary>
    private const int DISTANCE_PRECISION = 3;

    #endregion

    #region Fields

    /// <summary>
    /// The previous shape.
    /// </summary>
    private SymbolShape _previousShape;

    #endregion

    #region Events

    /// <summary>
    /// Occurs when [vessels shape type changed].
    /// </summary>
    public event EventHandler<VesselShapeTypeChangedEventArgs> VesselShapeTypeChanged;

    /// <summary>
    /// Occurs when [vessel offset changed].
    /// </summary>
    public event EventHandler VesselDrawingOffsetChanged;

    #endregion

    #region Constructors


    /// <summary>
    /// Initializes a new instance of the VesselGeometryView class.
    /// </summary>
    public VesselGeometryView()
      : base()
    {
      // The designer setup must run first, because every line below touches controls it creates.
      InitializeComponent();

      // Every resize re-fixes the split container layout, as the class summary requires.
      Resize += (sender, e) => this.FixSplitContainers();

      // Swaps the error provider's default icon for the one returned by the icon helper.
      errorProvider.Icon = CaldeviaIcons.GetIcon(errorProvider.Icon);

      // Replaces the designer's fixed "m" unit labels with the unit currently configured in
      // UnitConversion.
      ChangeUnits();
    }

    #endregion 

    /// <summary>
    /// Populates the shape list.
    /// </summary>
    /// <param name="shapes">The shapes.</param>
    public void PopulateShapeList(IDictionary<SymbolShape, string> shapes)
    {
      // DataSource must be cleared before Items.Clear, because WinForms rejects changes to Items
      // while a data source is bound.
      shapeSelector.DataSource = null;
      shapeSelector.Items.Clear();
      // An empty dictionary leaves the list empty and _previousShape unchanged, so later reads of
      // VesselShape fall back to Ship.
      if (shapes.Count > 0)
      {
        // Binding may fire SelectedIndexChanged; with events suspended, DefaultShapeSelected still
        // runs but does not raise VesselShapeTypeChanged.
        SuspendEvents();
        // Each combo item's value is the SymbolShape key and its visible text is the dictionary's
        // string.
        shapeSelector.ValueMember = "Key";
        shapeSelector.DisplayMember = "Value";
        shapeSelector.DataSource = DataSourceFromObject(shapes);
        ResumeEvents();

        // vessel is default shape
        shapeSelector.SelectedValue = SymbolShape.Ship;
        // _previousShape is where ResetShapeUsage returns when loading a custom shape is cancelled
        // or fails.
        _previousShape = SymbolShape.Ship;
      }
    }

    /// <summary>
    /// Shows the view.
    /// </summary>
    public override void ShowView()
    {
      // Worked example with the designer sizes: vesselTypePanel.Right is 3 + 624 = 627 and
      // nrpPanel is 204 wide, so the panel lands at X 423, right-aligned under the shape type
      // panel and at the same top as the offset panel.
      if (nrpPanel.Visible)
      {
        // set initial position manually
        nrpPanel.Location = new Point(vesselTypePanel.Right - nrpPanel.Width, drawingOffsetPanel.Top);
      }
      
      // Positioning happens before the base view is shown, so the panel appears in place.
      base.ShowView();
    }

    #region Properties

    /// <summary>
    /// Overall vessel size as typed; Length, Width and Height map to the length, width and depth
    /// boxes.
    /// </summary>
    protected override SizeF3D VesselSize
    {
      get
      {
        // Each box is parsed to three decimals through UnitConversion and narrowed to float, so
        // the result is only as precise as float allows.
        return new SizeF3D(
          Convert.ToSingle(UnitConversion.ParseDistance(_vesselLength.Text, DISTANCE_PRECISION)),
          Convert.ToSingle(UnitConversion.ParseDistance(_vesselWidth.Text, DISTANCE_PRECISION)),
          Convert.ToSingle(UnitConversion.ParseDistance(_vesselDepth.Text, DISTANCE_PRECISION)));
      }
      set
      {
        // Suspending keeps OnVesselDetailsChanged from re-validating and raising data-changed for
        // each of the three programmatic writes.
        SuspendEvents();
        // With format 0.000 a value of 12.5 in the display unit is written as "12.500".
        _vesselLength.Text = UnitConversion.FormatDistance(value.Length, DISTANCE_FORMAT);
        _vesselWidth.Text = UnitConversion.FormatDistance(value.Width, DISTANCE_FORMAT);
        _vesselDepth.Text = UnitConversion.FormatDistance(value.Height, DISTANCE_FORMAT);
        ResumeEvents();
      }
    }

    /// <summary>
    /// Navigations the reference point.
    /// </summary>
    public override PointF3D NavReferencePoint
    {
      // The getter is protected, so outside callers can only push a point in, not read the typed
      // one.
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
        // Recording the pushed point as validated means UpdateVessselDetails will not treat it as
        // a user edit that needs recalculation.
        ValidatedNavigationReferencePoint = value;
        ResumeEvents();
      }
    }

    /// <summary>
    /// Gets or sets the vessel offset.
    /// </summary>
    public override PointF3D VesselDrawingOffset
    {
      get
      {
        // The offset is read back from its text boxes rather than from the base value, so it
        // reflects whatever is currently typed.
        return new PointF3D(
          Convert.ToSingle(UnitConversion.ParseDistance(vesselOffsetX.Text, DISTANCE_PRECISION)),
          Convert.ToSingle(UnitConversion.ParseDistance(vesselOffsetY.Text, DISTANCE_PRECISION)),
          Convert.ToSingle(UnitConversion.ParseDistance(vesselOffsetZ.Text, DISTANCE_PRECISION)));
      }
      set
      {
        // The base receives the value first; the text boxes are then filled silently so
        // OnVesselDrawingOffsetChanged does not raise VesselDrawingOffsetChanged for this
        // programmatic write.
        base.VesselDrawingOffset = value;

        SuspendEvents();
        vesselOffsetX.Text = UnitConversion.FormatDistance(value.X, DISTANCE_FORMAT);
        vesselOffsetY.Text = UnitConversion.FormatDistance(value.Y, DISTANCE_FORMAT);
        vesselOffsetZ.Text = UnitConversion.FormatDistance(value.Z, DISTANCE_FORMAT);
        ResumeEvents();
      }
    }

    /// <summary>
    /// Raises the <see cref="E:EquipmentChanged" /> event.
    /// </summary>
    /// <param name="e">The <see cref="VerifiableConfigurationItemEventArgs{IEquipmentViewObject}"/> instance containing the event data.</param>
    protected override void OnEquipmentChanged(VerifiableConfigurationItemEventArgs<IEquipmentViewObject> e)
    {
      // Base handling runs first; only the two reference-type items then drive the NRP.
      base.OnEquipmentChanged(e);

      // Either a bow-end item or a reference point item defines the NRP, so moving either one
      // moves the NRP boxes.
      if ((e.Item.EquipmentType == EquipmentType.End_Of_Bow) ||
         e.Item.EquipmentType == EquipmentType.Reference_Point)
      {
        // This goes through the setter, so the new point also becomes the validated NRP.
        NavReferencePoint = e.Item.Location;

        // Recalculation is requested only when all three dimensions are positive; see
        // ValidateSize.
        RequestVesselDefinitionRecalculation();
      }
    }

    /// <summary>
    /// Updates the vessel specification.
    /// </summary>
    /// <param name="loa">The loa.</param>
    /// <param name="beam">The beam.</param>
    /// <param name="depth">The depth.</param>
    /// <param name="vesselShape">The vessel shape.</param>
    public override void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape)
    {
      // The base updates the shape specification first, so the checkbox sync and the combo
      // selection below see the new shape.
      base.UpdateVesselSpecification(loa, beam, depth, ref vesselShape);

      // Syncs the drawing check box with whether the new shape uses a custom model.
      UpdateShapeUsage();

      // A shape that is not in the combo list falls back to Ship inside the VesselShape setter.
      VesselShape = vesselShape.VesselShape;
    }


    /// <summary>
    /// Updates the navigation reference point.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <param name="name">The name.</param>
    /// <param name="type">The type.</param>
    /// <param name="location">The location.</param>
    /// <param name="size">The size.</param>
    public override void UpdateNavigationReferencePoint(int id, string name, EquipmentType type, PointF3D location, SizeF3D size)
    {
      // The typed NRP boxes and the validated NRP are updated before the drawn marker is moved.
      NavReferencePoint = location;

      // Only the first matching bow-end or reference point item is moved; when none exists only
      // the text boxes change.
      IEquipmentViewObject rpoint = EquipmentDictionary.Values.FirstOrDefault(candidate => candidate.EquipmentType == EquipmentType.End_Of_Bow || candidate.EquipmentType == EquipmentType.Reference_Point);
      if (rpoint != null)
      {
        rpoint.Location = location;
        // Refresh repaints so the moved marker shows at its new location.
        Refresh();
      }
    }

    #endregion

    
    /// <summary>
    /// Changes the units.
    /// </summary>
    protected override void ChangeUnits()
    {
      // The base conversion runs first; all nine distance unit labels then show the same distance
      // unit.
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

    #region BaseVesselView Members

    /// <summary>
    /// Gets or sets the type of the vessel.
    /// </summary>
    protected  SymbolShape VesselShape
    {
      // A null SelectedValue, as with an empty or unbound list, reads as Ship.
      private get
      {
        return (shapeSelector.SelectedValue == null) ? SymbolShape.Ship : (SymbolShape)shapeSelector.SelectedValue;
      }
      set
      {
        // SelectedIndexChanged still reaches DefaultShapeSelected while suspended, which records
        // the shape but does not raise VesselShapeTypeChanged.
        SuspendEvents();
        shapeSelector.SelectedValue = value;
        ResumeEvents();

        // If shape not defined then switch to simple vessel shape
        if (shapeSelector.SelectedValue == null)
        {
          // A value missing from the list makes SelectedValue read back null; Ship is then
          // selected with events active, so the shape type change event can fire.
          shapeSelector.SelectedValue = SymbolShape.Ship;
        }
      }
    }

    #endregion

    #region Additional Methods

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether [dimensions enabled].
    /// </summary>
    private bool DimensionsEnabled
    {
      get
      {
        // The getter reflects only the length box, because the setter keeps all three boxes in
        // step.
        return _vesselLength.Enabled;
      }
      set
      {
        // Dimensions are locked while a custom model is in use, because the model's world size
        // replaces them.
        _vesselLength.Enabled = value;
        _vesselWidth.Enabled = value;
        _vesselDepth.Enabled = value;
      }
    }

    #endregion

    /// <summary>
    /// Handles the btnImageBrowse_Click event of the btnImageBrowse control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnBtnImageBrowseClick(object sender, EventArgs e)
    {
      // Returns whether a file was loaded; the click handler only needs the side effects.
      DisplayCustomShapeSelectionBox();
    }

    /// <summary>
    /// Handles the CheckedChanged event of the chkUseVesselDeawing control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnChkUseVesselModelCheckedChanged(object sender, EventArgs e)
    {
      // Programmatic check changes made while suspended, such as those from UpdateShapeUsage and
      // OnLoad, are ignored here.
      if (!EventsSuspended)
      {
        if (chkUseVesselModel.Checked)
        {
          CustomShapeSelected();
        }
        else
        {
          // Unchecking returns to the shape currently chosen in the combo box.
          DefaultShapeSelected(VesselShape);
        }
      }
    }

    /// <summary>
    /// Displays the custom shape selection box.
    /// </summary>
    /// <returns></returns>
    private bool DisplayCustomShapeSelectionBox()
    {
      // Stays false on cancel, on an unrecognized extension and on a format error, so callers can
      // skip their own follow-up.
      bool usingNew = false;

      openImageDialog.Title = "Load vessel image";
      // Replaces the filter set at design time, so only these three extensions are offered.
      openImageDialog.Filter =
          "Vessel models (*.svm)|*.svm" +
          "|Vessel vector images (*.svi)|*.svi" +
          "|Old vessel images (*.txt)|*.txt";
      openImageDialog.SupportMultiDottedExtensions = true;

      if (openImageDialog.ShowDialog() == DialogResult.OK)
      {
        try
        {
          string extension = Path.GetExtension(openImageDialog.FileName);
          // Matching ignores case, so "Boat.SVM" is accepted; any other extension goes through
          // ResetShapeUsage instead.
          if (IsTextBasedFile(extension))
          {
            // Builds and installs the shape, raises VesselShapeChanged and requests recalculation
            // before the method reports success.
            CreateTextBasedSpecifcation(openImageDialog.FileName);
            usingNew = true;
          }
          else
          {
            ResetShapeUsage();
          }
        }
        catch (VesselSpecificationException)
        {
          // Only the file name, not the full path, is shown in the message.
          CaldeviaMessageBox.Show(
            string.Format(i18n.ENFormat.FrameworkCulture, "Vessel definition in file \"{0}\" has incorrect format.", Path.GetFileName(openImageDialog.FileName)),
            "Wrong vessel file format",
            MessageButtons.OK,
            MessageIcons.Error);
          ResetShapeUsage();
        }
      }
      else
      {
        // Cancelling the dialog restores the check box and the shape selection to match the
        // current shape.
        ResetShapeUsage();
      }

      return usingNew;
    }

    /// <summary>
    /// Determines whether the specified file extension is a text based file.
    /// </summary>
    /// <param name="fileExtension">The file extension.</param>
    /// <returns>
    ///   <c>true</c> if the specified file extension is text based; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsTextBasedFile(string fileExtension)
    {
      // Each comparison runs only while no earlier extension has matched.
      bool result = string.Equals(fileExtension, ".svm", StringComparison.OrdinalIgnoreCase);
      if (!result)
      {
        result = string.Equals(fileExtension, ".svi", StringComparison.OrdinalIgnoreCase);
      }
      if (!result)
      {
        result = string.Equals(fileExtension, ".txt", StringComparison.OrdinalIgnoreCase);
      }

      return result;
    }

    /// <summary>
    /// Resets the shape usage.
    /// </summary>
    private void ResetShapeUsage()
    {
      // pick shape
      if ((VesselShapeView.VesselShape is ImageBasedVesselShapeImplementation) ||
          (VesselShapeView.VesselShape is TextBasedVesselShapeImplementation))
      {
        // already a custom shape
        chkUseVesselModel.Checked = true;
        // An image or text shape is already installed, so the check box is kept checked and the
        // combo selection is left alone.
        return;
      }

      // return to previously selected shape
      chkUseVesselModel.Checked = false;
      DimensionsEnabled = true;

      // Unchecking above fires CheckedChanged with events active, so DefaultShapeSelected runs for
      // the combo's current shape before the previous default shape is selected back here.
      shapeSelector.SelectedValue = _previousShape; 
    }

    /// <summary>
    /// Customs the shape selected.
    /// </summary>
    private void CustomShapeSelected()
    {
      // Browse is enabled and the dimensions are locked together, driven only by the check box.
      btnImageBrowse.Enabled = chkUseVesselModel.Checked;
      DimensionsEnabled = !chkUseVesselModel.Checked;

      if (!EventsSuspended)
      {
        // new legder type selected
        bool shapeInPlace = false;
        if (VesselShapeTypeChanged != null)
        {
          // A subscriber can report through Result that a shape is already in place; without any
          // subscriber the file dialog path below is taken.
          VesselShapeTypeChangedEventArgs eargs = new VesselShapeTypeChangedEventArgs(VesselShape, true, false);
          VesselShapeTypeChanged(this, eargs);
          
          shapeInPlace = eargs.Result;

          if (shapeInPlace)
          {
            // The installed shape's world size replaces the typed dimensions before the change is
            // announced, so the event carries that size.
            VesselSize = VesselShapeView.VesselShape.VesselWorldSize;

            // The event carries the specification, the three dimensions and the shape's checksum.
            VesselShapeChangedEventArgs vsceargs = new VesselShapeChangedEventArgs(VesselShapeView.VesselShape.Specification, VesselSize.Length, VesselSize.Width, VesselSize.Height, VesselShapeView.VesselShape.CheckSum);
            OnVesselShapeChanged(vsceargs);
          }
        }

        // need to update description
        if (!shapeInPlace)
        {
          // UpdateShapeUsage runs only when a file was loaded; cancelling leaves the check box as
          // ResetShapeUsage set it.
          if (DisplayCustomShapeSelectionBox())
          {
            UpdateShapeUsage();
          }
        }
        else
        {
          // need to update description
          UpdateShapeUsage();
        }
      }
    }

    /// <summary>
    /// Defaults the shape selected.
    /// </summary>
    /// <param name="newShape">The new shape.</param>
    private void DefaultShapeSelected(SymbolShape newShape)
    {
      // Same enable and lock rule as CustomShapeSelected, so both paths leave the controls
      // consistent.
      btnImageBrowse.Enabled = chkUseVesselModel.Checked;
      DimensionsEnabled = !chkUseVesselModel.Checked;

      if (!EventsSuspended)
      {
        // new shape type selected
        if (VesselShapeTypeChanged != null)
        {
          // Unlike the custom path, this form of the event carries only the shape and the check
          // box state and its result is not read.
          VesselShapeTypeChanged(this, new VesselShapeTypeChangedEventArgs(newShape, chkUseVesselModel.Checked));
        }
      }

      // remember the shape as a default shape
      _previousShape = newShape;

      // need to update description
      UpdateShapeUsage();
    }

    /// <summary>
    /// Updates the shape usage.
    /// </summary>
    private void UpdateShapeUsage()
    {
      // Events are suspended so that changing Checked here does not re-enter
      // OnChkUseVesselModelCheckedChanged.
      SuspendEvents();

      // update custom vessel checkbox
      if ((VesselShapeView.VesselShape != null) && (VesselShapeView.VesselShape.Specification.UsesCustomVesselModel))
      {
        // Checked only when a shape exists and its specification uses a custom model; a null shape
        // leaves it unchecked.
        chkUseVesselModel.Checked = true;
      }
      else
      {
        chkUseVesselModel.Checked = false;
      }

      ResumeEvents();
    }

    /// <summary>
    /// Handles the Validating event of the _Vessel control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
    private void OnValidateVesselDetails(object sender, CancelEventArgs e)
    {
      // Runs when focus leaves a dimension or NRP box; programmatic focus changes while suspended
      // are skipped.
      if (!EventsSuspended)
      {
        TextBox tb = sender as TextBox;
        // The text is parsed to three decimals, so "12.34567" validates as 12.346 before any range
        // check.
        float newValue = Convert.ToSingle(UnitConversion.ParseDistance(tb.Text, DISTANCE_PRECISION));

        VesselValidationType type = ValidationTypeFromControl(tb);
        VesselValidationEventArgs ea = new VesselValidationEventArgs(type, newValue);
        // Subscribers to the validating notification decide validity and supply the value to
        // restore.
        OnVesselValidating(ea);

        if (!ea.Valid)
        {
          // An invalid entry is replaced by the original value and the error icon is cleared;
          // Cancel is never set, so focus is still allowed to move on.
          SuspendEvents();
          tb.Text = UnitConversion.FormatDistance(ea.OriginalValue, DISTANCE_FORMAT);
          ResumeEvents();
          SetError(tb, string.Empty);
        }
        else
        {
          // A valid entry is rewritten in normalized form, so "12.5" becomes "12.500".
          SuspendEvents();
          tb.Text = UnitConversion.FormatDistance(newValue, DISTANCE_FORMAT);
          ResumeEvents();
          // This call comes after ResumeEvents because UpdateVessselDetails returns at once while
          // events are suspended.
          UpdateVessselDetails();
        }
      }
    }

    /// <summary>
    /// Validations the type from control.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <returns></returns>
    private VesselValidationType ValidationTypeFromControl(Control control)
    {
      // Controls are matched by reference to map a box to its validation type; a box not listed
      // here maps to None.
      if (ReferenceEquals(control, _vesselLength))
      {
        return VesselValidationType.Length;
      }
      else if (ReferenceEquals(control, _vesselWidth))
      {
        return VesselValidationType.Beam;
      }
      else if (ReferenceEquals(control, _vesselDepth))
      {
        return VesselValidationType.Depth;
      }
      else if (ReferenceEquals(control, nrpX))
      {
        return VesselValidationType.Xnrp;
      }
      else if (ReferenceEquals(control, nrpY))
      {
        return VesselValidationType.Ynrp;
      }
      else if (ReferenceEquals(control, nrpZ))
      {
        return VesselValidationType.Znrp;
      }
      else if (ReferenceEquals(control, vesselOffsetX))
      {
        return VesselValidationType.XOffset;
      }
      else if (ReferenceEquals(control, vesselOffsetY))
      {
        return VesselValidationType.YOffset;
      }
      else if (ReferenceEquals(control, vesselOffsetZ))
      {
        return VesselValidationType.ZOffset;
      }

      return VesselValidationType.None;
    }

    /// <summary>
    /// Handles the <see cref="ITextControl"/> event of the Vessel textboxes.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnVesselDetailsChanged(object sender, EventArgs e)
    {
      // Runs on every keystroke: it only sets or clears the error icon and never rewrites the
      // text.
      if (!EventsSuspended)
      {
        TextBox tb = sender as TextBox;
        float newValue = Convert.ToSingle(UnitConversion.ParseDistance(tb.Text, DISTANCE_PRECISION));

        VesselValidationType type = ValidationTypeFromControl(tb);

        string errorMessage;
        double originalValue;
        // The same validation as on focus loss, but here a failure only shows the message.
        bool validValue = this.ValidateVesselValue(newValue, type, out errorMessage, out originalValue);

        if (validValue)
        {
          SetError(tb, string.Empty);
          // Data-changed is raised only for values that pass validation.
          RaiseDataChangedEvent();
        }
        else
        {
          SetError(tb, errorMessage);
        }
      }
    }

    /// <summary>
    /// Validates the ship value.
    /// </summary>
    /// <param name="newValue">The new value.</param>
    /// <param name="type">The validation type.</param>
    /// <param name="errorMessage">The error message.</param>
    /// <param name="originalValue">The original value.</param>
    /// <returns></returns>
    private bool ValidateVesselValue(float newValue, VesselValidationType type, out string errorMessage, out double originalValue)
    {
      VesselValidationEventArgs ea = new VesselValidationEventArgs(type, newValue);
      OnVesselValidating(ea);

      if (ea.Valid)
      {
        errorMessage = string.Empty;
        // NaN marks that no original value applies when validation succeeds.
        originalValue = double.NaN;
        return true;
      }

      // A failed validation returns the subscriber's message and restore value for the caller to
      // use.
      errorMessage = ea.ErrorMessage;
      originalValue = ea.OriginalValue;
      return false;
    }

    /// <summary>
    /// Updates the vesseel details.
    /// </summary>
    private void UpdateVessselDetails()
    {
      // Returns early while suspended, so programmatic writes never trigger a recalculation.
      if (EventsSuspended)
      {
        return;
      }

      // Recalculation is requested only if the typed size or NRP differs from the last validated
      // values, so re-entering the same number does nothing.
      if (ValidatedVesselSize != VesselSize || ValidatedNavigationReferencePoint != NavReferencePoint)
      {
        RequestVesselDefinitionRecalculation();
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load"/> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The toolbar is hidden for this view after the base load runs.
      ShowToolBar = false;

      // A custom model loaded before the view appeared is reflected silently, without running the
      // check box handler.
      if (VesselShapeView.VesselShape.Specification.UsesCustomVesselModel)
      {
        SuspendEvents();
        DimensionsEnabled = false;
        chkUseVesselModel.Checked = true;
        btnImageBrowse.Enabled = true;
        ResumeEvents();
      }

      // For this product the panel and label describe a centre of gravity instead of the NRP.
      if (Product == Services.Utils.TaltezoProduct.SeaMesh)
      {
        nrpPanel.Text = "Center of gravity";
        lblOriginToRefPoint.Text = "Origin to CG"; 
      }
    }

    /// <summary>
    /// Sets the specified control.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="message">The message.</param>
    protected void SetError(Control control, string message)
    {
      // The icon is placed left of the box on every call; an empty message clears the icon.
      errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
      errorProvider.SetError(control, (string)message);
    }

    /// <summary>
    /// Resets the specified control.
    /// </summary>
    /// <param name="control">The control.</param>
    protected void ResetError(Control control)
    {
      errorProvider.SetError(control, string.Empty);
    }

    /// <summary>
    /// Requests the vessel definition recalculation.
    /// </summary>
    private void RequestVesselDefinitionRecalculation()
    {
      // The size is read once so the check and the event use the same parsed values, while the NRP
      // is read fresh.
      SizeF3D size = VesselSize;
      if (ValidateSize(size))
      {
        // Worked example: a size of 100 × 20 × 0 fails the height check, so no definition event is
        // raised.
        OnVesselDefinitionChanged(new VesselDefinitionEventArgs(size.Length, size.Width, size.Height, NavReferencePoint));
      }
    }

    /// <summary>
    /// Validates the size.
    /// </summary>
    /// <param name="size">The size.</param>
    /// <returns></returns>
    private static bool ValidateSize(SizeF3D size)
    {
      // Every dimension must be strictly positive; a negative or zero value blocks recalculation.
      return !size.IsEmpty && size.Length > 0.0f && size.Width > 0.0f && size.Height > 0.0f;
    }

    /// <summary>
    /// Creates the text based specifcation.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    private void CreateTextBasedSpecifcation(string filePath)
    {
      // The new specification starts from the selected shape and the typed size.
      TextBasedVesselShapeSpecification vs = new TextBasedVesselShapeSpecification(VesselShape, filePath);
      vs.VesselWorldSize = VesselSize;
      // The implementation is installed in the view before its world size is read back.
      VesselShapeView.VesselShape = vs.CreateImplementation();

      // The size reported by the implementation replaces the typed dimensions, silently through
      // the setter.
      VesselSize = VesselShapeView.VesselShape.VesselWorldSize;

      VesselShapeChangedEventArgs e = new VesselShapeChangedEventArgs(VesselShapeView.VesselShape.Specification, VesselSize.Length, VesselSize.Width, VesselSize.Height, VesselShapeView.VesselShape.CheckSum);
      // The change is announced before the check box sync and the recalculation, so listeners see
      // the new shape first.
      OnVesselShapeChanged(e);
      UpdateShapeUsage();
      RequestVesselDefinitionRecalculation();
      // Refresh repaints the view with the new shape.
      Refresh();
    }

    /// <summary>
    /// Creates the image based specification.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    private void CreateImageBasedSpecification(string filePath)
    {
      // Same sequence as the text-based case, using an image-based specification for the file.
      ImageBasedVesselShapeSpecification vs = new ImageBasedVesselShapeSpecification(VesselShape, filePath);
      vs.VesselWorldSize = VesselSize;
      VesselShapeView.VesselShape = vs.CreateImplementation();
      
      VesselSize = VesselShapeView.VesselShape.VesselWorldSize;

      VesselShapeChangedEventArgs e = new VesselShapeChangedEventArgs(VesselShapeView.VesselShape.Specification, VesselSize.Length, VesselSize.Width, VesselSize.Height, VesselShapeView.VesselShape.CheckSum);
      OnVesselShapeChanged(e);
      UpdateShapeUsage();
      RequestVesselDefinitionRecalculation();
      Refresh();
    }

    /// <summary>
    /// Handles the <see cref="ISelectControl"/> event of the shapeSelector control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnShapeSelectedIndexChanged(object sender, EventArgs e)
    {
      // A null selection, as while the list is being rebound, is ignored.
      if (shapeSelector.SelectedValue != null)
      {
        SymbolShape shape = (SymbolShape)shapeSelector.SelectedValue;
        // This runs even while events are suspended; DefaultShapeSelected itself decides whether
        // to raise events.
        DefaultShapeSelected(shape);
      }
    }

    /// <summary>
    /// Handles the TextChanged event of the vesselOffset control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnVesselDrawingOffsetChanged(object sender, EventArgs e)
    {
      // Runs on every keystroke in the three offset boxes.
      if (!EventsSuspended)
      {
        TextBox tb = sender as TextBox;
        float newValue = Convert.ToSingle(UnitConversion.ParseDistance(tb.Text, DISTANCE_PRECISION));

        VesselValidationType type = ValidationTypeFromControl(tb);

        string errorMessage;
        double originalValue;
        bool validValue = this.ValidateVesselValue(newValue, type, out errorMessage, out originalValue);

        if (validValue)
        {
          SetError(tb, string.Empty);

          // Both the notification and the on-screen recalculation happen only when someone
          // subscribes to VesselDrawingOffsetChanged.
          if (VesselDrawingOffsetChanged != null)
          {
            VesselDrawingOffsetChanged(this, e);
            RecalculateVesselOnScreen();
          }
        }
        else
        {
          SetError(tb, errorMessage);
        }
      }
    }

    /// <summary>
    /// Handles the Validating event of the vesselOffset control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
    private void OnVesselDrawingOffsetValidating(object sender, CancelEventArgs e)
    {
      // On focus loss an invalid offset is reverted to the original value; a valid one is
      // normalized to three decimals, with no recalculation here.
      if (!EventsSuspended)
      {
        TextBox tb = sender as TextBox;
        float newValue = Convert.ToSingle(UnitConversion.ParseDistance(tb.Text, DISTANCE_PRECISION));

        VesselValidationType type = ValidationTypeFromControl(tb);
        VesselValidationEventArgs ea = new VesselValidationEventArgs(type, newValue);
        OnVesselValidating(ea);

        if (!ea.Valid)
        {
          SuspendEvents();
          tb.Text = UnitConversion.FormatDistance(ea.OriginalValue, DISTANCE_FORMAT);
          ResumeEvents();
          SetError(tb, string.Empty);
        }
        else
        {
          SuspendEvents();
          tb.Text = UnitConversion.FormatDistance(newValue, DISTANCE_FORMAT);
          ResumeEvents();
        }
      }
    }
    #endregion

    #region Component Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns the error provider created in InitializeComponent, so disposing it
      // releases that provider.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.openImageDialog = new System.Windows.Forms.OpenFileDialog();
      this.vesselTypePanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
      this.chkUseVesselModel = new Taltezo.UI.Controls.CaldeviaCheckBox();
      this.shapeSelector = new Taltezo.UI.Controls.CaldeviaComboBox();
      this.btnImageBrowse = new Taltezo.UI.Controls.CaldeviaButton();
      this._vesselDepth = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this._vesselWidth = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this._vesselLength = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this.caldeviaLabel4 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.caldeviaLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.depthUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.beamUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.loaUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.caldeviaLabel2 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.nrpPanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
      this.caldeviaLabel6 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.nrpZ = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this.nrpY = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this.nrpX = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this.caldeviaLabel7 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.caldeviaLabel8 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.nrpZUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.nrpYUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.nrpXUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.lblOriginToRefPoint = new Taltezo.UI.Controls.CaldeviaLabel();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.drawingOffsetPanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
      this.vesselOffsetZ = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this.vesselOffsetY = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this.vesselOffsetX = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
      this.vesselOffsetZUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.vesselOffsetYUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.vesselOffsetXUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
      this.caldeviaLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.caldeviaLabel5 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.caldeviaLabel9 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.vesselDimensionPanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      this.vesselTypePanel.SuspendLayout();
      this.nrpPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.drawingOffsetPanel.SuspendLayout();
      this.vesselDimensionPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer
      // 
      this.splitContainer.Dock = System.Windows.Forms.DockStyle.None;
      this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      // 
      // splitContainer.Panel2
      // 
      this.splitContainer.Panel2.Controls.Add(this.vesselDimensionPanel);
      this.splitContainer.Panel2.Controls.Add(this.drawingOffsetPanel);
      this.splitContainer.Panel2.Controls.Add(this.nrpPanel);
      this.splitContainer.Panel2.Controls.Add(this.vesselTypePanel);
      this.splitContainer.Size = new System.Drawing.Size(649, 456);
      this.splitContainer.SplitterDistance = 284;
      // 
      // openImageDialog
      // 
      this.openImageDialog.Filter = "Old vessel images (*.caldevia;*.svi;*.txt)|*.caldevia;*.svi;*.txt|Vessel bitmap and model i" +
          "mages (*.sbi;*.svm)|*.sbi;*.svm";
      this.openImageDialog.RestoreDirectory = true;
      // 
      // vesselTypePanel
      // 
      this.vesselTypePanel.Controls.Add(this.chkUseVesselModel);
      this.vesselTypePanel.Controls.Add(this.shapeSelector);
      this.vesselTypePanel.Controls.Add(this.btnImageBrowse);
      this.vesselTypePanel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselTypePanel.Location = new System.Drawing.Point(3, 3);
      this.vesselTypePanel.Name = "vesselTypePanel";
      this.vesselTypePanel.Size = new System.Drawing.Size(624, 50);
      this.vesselTypePanel.TabIndex = 0;
      this.vesselTypePanel.TabStop = false;
      this.vesselTypePanel.Text = "Shape type";
      // 
      // chkUseVesselModel
      // 
      this.chkUseVesselModel.AutoSize = true;
      this.chkUseVesselModel.Cursor = System.Windows.Forms.Cursors.Hand;
      this.chkUseVesselModel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.chkUseVesselModel.Location = new System.Drawing.Point(389, 21);
      this.chkUseVesselModel.Name = "chkUseVesselModel";
      this.chkUseVesselModel.Size = new System.Drawing.Size(131, 15);
      this.chkUseVesselModel.TabIndex = 11;
      this.chkUseVesselModel.Text = "Use vessel drawing";
      this.chkUseVesselModel.UseVisualStyleBackColor = true;
      this.chkUseVesselModel.CheckedChanged += new System.EventHandler(this.OnChkUseVesselModelCheckedChanged);
      // 
      // shapeSelector
      // 
      this.shapeSelector.BackColor = System.Drawing.Color.White;
      this.shapeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.shapeSelector.Font = new System.Drawing.Font("Arial", 9F);
      this.shapeSelector.ForeColor = System.Drawing.Color.Black;
      this.shapeSelector.FormattingEnabled = true;
      this.shapeSelector.Location = new System.Drawing.Point(13, 17);
      this.shapeSelector.Name = "shapeSelector";
      this.shapeSelector.Size = new System.Drawing.Size(153, 23);
      this.shapeSelector.TabIndex = 7;
      this.shapeSelector.SelectedIndexChanged += new System.EventHandler(this.OnShapeSelectedIndexChanged);
      // 
      // btnImageBrowse
      // 
      this.btnImageBrowse.BackColor = System.Drawing.Color.Transparent;
      this.btnImageBrowse.Enabled = false;
      this.btnImageBrowse.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.btnImageBrowse.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.btnImageBrowse.ForeColor = System.Drawing.Color.Black;
      this.btnImageBrowse.Location = new System.Drawing.Point(526, 16);
      this.btnImageBrowse.Name = "btnImageBrowse";
      this.btnImageBrowse.Pushed = false;
      this.btnImageBrowse.Size = new System.Drawing.Size(92, 23);
      this.btnImageBrowse.TabIndex = 9;
      this.btnImageBrowse.Text = "Browse...";
      this.btnImageBrowse.ToggleButton = false;
      this.btnImageBrowse.UseVisualStyleBackColor = true;
      this.btnImageBrowse.Click += new System.EventHandler(this.OnBtnImageBrowseClick);
      // 
      // _vesselDepth
      // 
      this._vesselDepth.BackColor = System.Drawing.Color.White;
      this._vesselDepth.EnterAsTab = true;
      this._vesselDepth.Font = new System.Drawing.Font("Arial", 9F);
      this._vesselDepth.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this._vesselDepth.ForeColor = System.Drawing.Color.Black;
      this._vesselDepth.Location = new System.Drawing.Point(93, 71);
      this._vesselDepth.MaxLength = 20;
      this._vesselDepth.Name = "_vesselDepth";
      this._vesselDepth.RegexPattern = "^[\\.\\d]$";
      this._vesselDepth.Size = new System.Drawing.Size(72, 21);
      this._vesselDepth.TabIndex = 2;
      this._vesselDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._vesselDepth.TextChanged += new System.EventHandler(this.OnVesselDetailsChanged);
      this._vesselDepth.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
      // 
      // _vesselWidth
      // 
      this._vesselWidth.BackColor = System.Drawing.Color.White;
      this._vesselWidth.EnterAsTab = true;
      this._vesselWidth.Font = new System.Drawing.Font("Arial", 9F);
      this._vesselWidth.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this._vesselWidth.ForeColor = System.Drawing.Color.Black;
      this._vesselWidth.Location = new System.Drawing.Point(93, 44);
      this._vesselWidth.MaxLength = 20;
      this._vesselWidth.Name = "_vesselWidth";
      this._vesselWidth.RegexPattern = "^[\\.\\d]$";
      this._vesselWidth.Size = new System.Drawing.Size(72, 21);
      this._vesselWidth.TabIndex = 1;
      this._vesselWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._vesselWidth.TextChanged += new System.EventHandler(this.OnVesselDetailsChanged);
      this._vesselWidth.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
      // 
      // _vesselLength
      // 
      this._vesselLength.BackColor = System.Drawing.Color.White;
      this._vesselLength.EnterAsTab = true;
      this._vesselLength.Font = new System.Drawing.Font("Arial", 9F);
      this._vesselLength.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this._vesselLength.ForeColor = System.Drawing.Color.Black;
      this._vesselLength.Location = new System.Drawing.Point(93, 17);
      this._vesselLength.MaxLength = 20;
      this._vesselLength.Name = "_vesselLength";
      this._vesselLength.RegexPattern = "^[\\.\\d]$";
      this._vesselLength.Size = new System.Drawing.Size(72, 21);
      this._vesselLength.TabIndex = 0;
      this._vesselLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._vesselLength.TextChanged += new System.EventHandler(this.OnVesselDetailsChanged);
      this._vesselLength.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
      // 
      // caldeviaLabel4
      // 
      this.caldeviaLabel4.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel4.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel4.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel4.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel4.Location = new System.Drawing.Point(10, 69);
      this.caldeviaLabel4.Name = "caldeviaLabel4";
      this.caldeviaLabel4.Size = new System.Drawing.Size(84, 23);
      this.caldeviaLabel4.TabIndex = 0;
      this.caldeviaLabel4.Text = "Overall height";
      this.caldeviaLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // caldeviaLabel3
      // 
      this.caldeviaLabel3.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel3.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel3.Location = new System.Drawing.Point(10, 42);
      this.caldeviaLabel3.Name = "caldeviaLabel3";
      this.caldeviaLabel3.Size = new System.Drawing.Size(84, 23);
      this.caldeviaLabel3.TabIndex = 0;
      this.caldeviaLabel3.Text = "Overall width";
      this.caldeviaLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // depthUnitLabel
      // 
      this.depthUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.depthUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.depthUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.depthUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.depthUnitLabel.Location = new System.Drawing.Point(170, 70);
      this.depthUnitLabel.Name = "depthUnitLabel";
      this.depthUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.depthUnitLabel.TabIndex = 0;
      this.depthUnitLabel.Text = "m";
      this.depthUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // beamUnitLabel
      // 
      this.beamUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.beamUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.beamUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.beamUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.beamUnitLabel.Location = new System.Drawing.Point(170, 43);
      this.beamUnitLabel.Name = "beamUnitLabel";
      this.beamUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.beamUnitLabel.TabIndex = 0;
      this.beamUnitLabel.Text = "m";
      this.beamUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // loaUnitLabel
      // 
      this.loaUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.loaUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.loaUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.loaUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.loaUnitLabel.Location = new System.Drawing.Point(170, 18);
      this.loaUnitLabel.Name = "loaUnitLabel";
      this.loaUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.loaUnitLabel.TabIndex = 0;
      this.loaUnitLabel.Text = "m";
      this.loaUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // caldeviaLabel2
      // 
      this.caldeviaLabel2.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel2.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel2.Location = new System.Drawing.Point(11, 17);
      this.caldeviaLabel2.Name = "caldeviaLabel2";
      this.caldeviaLabel2.Size = new System.Drawing.Size(83, 23);
      this.caldeviaLabel2.TabIndex = 0;
      this.caldeviaLabel2.Text = "Overall length";
      this.caldeviaLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // nrpPanel
      // 
      this.nrpPanel.Controls.Add(this.caldeviaLabel6);
      this.nrpPanel.Controls.Add(this.nrpZ);
      this.nrpPanel.Controls.Add(this.nrpY);
      this.nrpPanel.Controls.Add(this.nrpX);
      this.nrpPanel.Controls.Add(this.caldeviaLabel7);
      this.nrpPanel.Controls.Add(this.caldeviaLabel8);
      this.nrpPanel.Controls.Add(this.nrpZUnitLabel);
      this.nrpPanel.Controls.Add(this.nrpYUnitLabel);
      this.nrpPanel.Controls.Add(this.nrpXUnitLabel);
      this.nrpPanel.Controls.Add(this.lblOriginToRefPoint);
      this.nrpPanel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.nrpPanel.Location = new System.Drawing.Point(423, 59);
      this.nrpPanel.Name = "nrpPanel";
      this.nrpPanel.Size = new System.Drawing.Size(204, 105);
      this.nrpPanel.TabIndex = 3;
      this.nrpPanel.TabStop = false;
      this.nrpPanel.Text = "Navigation reference point (NRP)";
      // 
      // caldeviaLabel6
      // 
      this.caldeviaLabel6.AutoSize = true;
      this.caldeviaLabel6.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel6.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel6.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel6.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel6.Location = new System.Drawing.Point(90, 73);
      this.caldeviaLabel6.Name = "caldeviaLabel6";
      this.caldeviaLabel6.Size = new System.Drawing.Size(14, 15);
      this.caldeviaLabel6.TabIndex = 8;
      this.caldeviaLabel6.Text = "Z";
      this.caldeviaLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nrpZ
      // 
      this.nrpZ.BackColor = System.Drawing.Color.White;
      this.nrpZ.EnterAsTab = true;
      this.nrpZ.Font = new System.Drawing.Font("Arial", 9F);
      this.nrpZ.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.nrpZ.ForeColor = System.Drawing.Color.Black;
      this.nrpZ.Location = new System.Drawing.Point(110, 70);
      this.nrpZ.MaxLength = 20;
      this.nrpZ.Name = "nrpZ";
      this.nrpZ.RegexPattern = "^[-\\.\\d]$";
      this.nrpZ.Size = new System.Drawing.Size(55, 21);
      this.nrpZ.TabIndex = 12;
      this.nrpZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.nrpZ.TextChanged += new System.EventHandler(this.OnVesselDetailsChanged);
      this.nrpZ.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
      // 
      // nrpY
      // 
      this.nrpY.BackColor = System.Drawing.Color.White;
      this.nrpY.EnterAsTab = true;
      this.nrpY.Font = new System.Drawing.Font("Arial", 9F);
      this.nrpY.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.nrpY.ForeColor = System.Drawing.Color.Black;
      this.nrpY.Location = new System.Drawing.Point(110, 43);
      this.nrpY.MaxLength = 20;
      this.nrpY.Name = "nrpY";
      this.nrpY.RegexPattern = "^[-\\.\\d]$";
      this.nrpY.Size = new System.Drawing.Size(55, 21);
      this.nrpY.TabIndex = 11;
      this.nrpY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.nrpY.TextChanged += new System.EventHandler(this.OnVesselDetailsChanged);
      this.nrpY.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
      // 
      // nrpX
      // 
      this.nrpX.BackColor = System.Drawing.Color.White;
      this.nrpX.EnterAsTab = true;
      this.nrpX.Font = new System.Drawing.Font("Arial", 9F);
      this.nrpX.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.nrpX.ForeColor = System.Drawing.Color.Black;
      this.nrpX.Location = new System.Drawing.Point(110, 18);
      this.nrpX.MaxLength = 20;
      this.nrpX.Name = "nrpX";
      this.nrpX.RegexPattern = "^[-\\.\\d]$";
      this.nrpX.Size = new System.Drawing.Size(55, 21);
      this.nrpX.TabIndex = 10;
      this.nrpX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.nrpX.TextChanged += new System.EventHandler(this.OnVesselDetailsChanged);
      this.nrpX.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
      // 
      // caldeviaLabel7
      // 
      this.caldeviaLabel7.AutoSize = true;
      this.caldeviaLabel7.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel7.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel7.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel7.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel7.Location = new System.Drawing.Point(91, 46);
      this.caldeviaLabel7.Name = "caldeviaLabel7";
      this.caldeviaLabel7.Size = new System.Drawing.Size(14, 15);
      this.caldeviaLabel7.TabIndex = 0;
      this.caldeviaLabel7.Text = "Y";
      this.caldeviaLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // caldeviaLabel8
      // 
      this.caldeviaLabel8.AutoSize = true;
      this.caldeviaLabel8.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel8.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel8.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel8.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel8.Location = new System.Drawing.Point(90, 21);
      this.caldeviaLabel8.Name = "caldeviaLabel8";
      this.caldeviaLabel8.Size = new System.Drawing.Size(14, 15);
      this.caldeviaLabel8.TabIndex = 0;
      this.caldeviaLabel8.Text = "X";
      this.caldeviaLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nrpZUnitLabel
      // 
      this.nrpZUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.nrpZUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.nrpZUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.nrpZUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.nrpZUnitLabel.Location = new System.Drawing.Point(169, 69);
      this.nrpZUnitLabel.Name = "nrpZUnitLabel";
      this.nrpZUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.nrpZUnitLabel.TabIndex = 0;
      this.nrpZUnitLabel.Text = "m";
      this.nrpZUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // nrpYUnitLabel
      // 
      this.nrpYUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.nrpYUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.nrpYUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.nrpYUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.nrpYUnitLabel.Location = new System.Drawing.Point(169, 42);
      this.nrpYUnitLabel.Name = "nrpYUnitLabel";
      this.nrpYUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.nrpYUnitLabel.TabIndex = 0;
      this.nrpYUnitLabel.Text = "m";
      this.nrpYUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // nrpXUnitLabel
      // 
      this.nrpXUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.nrpXUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.nrpXUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.nrpXUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.nrpXUnitLabel.Location = new System.Drawing.Point(169, 19);
      this.nrpXUnitLabel.Name = "nrpXUnitLabel";
      this.nrpXUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.nrpXUnitLabel.TabIndex = 0;
      this.nrpXUnitLabel.Text = "m";
      this.nrpXUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblOriginToRefPoint
      // 
      this.lblOriginToRefPoint.AutoSize = true;
      this.lblOriginToRefPoint.BackColor = System.Drawing.Color.Transparent;
      this.lblOriginToRefPoint.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.lblOriginToRefPoint.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.lblOriginToRefPoint.ForeColor = System.Drawing.Color.Black;
      this.lblOriginToRefPoint.Location = new System.Drawing.Point(6, 21);
      this.lblOriginToRefPoint.Name = "lblOriginToRefPoint";
      this.lblOriginToRefPoint.Size = new System.Drawing.Size(82, 15);
      this.lblOriginToRefPoint.TabIndex = 0;
      this.lblOriginToRefPoint.Text = "Origin to NRP";
      this.lblOriginToRefPoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // drawingOffsetPanel
      // 
      this.drawingOffsetPanel.Controls.Add(this.vesselOffsetZ);
      this.drawingOffsetPanel.Controls.Add(this.vesselOffsetY);
      this.drawingOffsetPanel.Controls.Add(this.vesselOffsetX);
      this.drawingOffsetPanel.Controls.Add(this.vesselOffsetZUnitLabel);
      this.drawingOffsetPanel.Controls.Add(this.vesselOffsetYUnitLabel);
      this.drawingOffsetPanel.Controls.Add(this.vesselOffsetXUnitLabel);
      this.drawingOffsetPanel.Controls.Add(this.caldeviaLabel1);
      this.drawingOffsetPanel.Controls.Add(this.caldeviaLabel5);
      this.drawingOffsetPanel.Controls.Add(this.caldeviaLabel9);
      this.drawingOffsetPanel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.drawingOffsetPanel.Location = new System.Drawing.Point(213, 59);
      this.drawingOffsetPanel.Name = "drawingOffsetPanel";
      this.drawingOffsetPanel.Size = new System.Drawing.Size(204, 105);
      this.drawingOffsetPanel.TabIndex = 13;
      this.drawingOffsetPanel.TabStop = false;
      this.drawingOffsetPanel.Text = "Origin location in drawing";
      // 
      // vesselOffsetZ
      // 
      this.vesselOffsetZ.BackColor = System.Drawing.Color.White;
      this.vesselOffsetZ.EnterAsTab = true;
      this.vesselOffsetZ.Font = new System.Drawing.Font("Arial", 9F);
      this.vesselOffsetZ.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselOffsetZ.ForeColor = System.Drawing.Color.Black;
      this.vesselOffsetZ.Location = new System.Drawing.Point(84, 71);
      this.vesselOffsetZ.MaxLength = 20;
      this.vesselOffsetZ.Name = "vesselOffsetZ";
      this.vesselOffsetZ.RegexPattern = "^[-\\.\\d]$";
      this.vesselOffsetZ.Size = new System.Drawing.Size(55, 21);
      this.vesselOffsetZ.TabIndex = 5;
      this.vesselOffsetZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vesselOffsetZ.TextChanged += new System.EventHandler(this.OnVesselDrawingOffsetChanged);
      this.vesselOffsetZ.Validating += new System.ComponentModel.CancelEventHandler(this.OnVesselDrawingOffsetValidating);
      // 
      // vesselOffsetY
      // 
      this.vesselOffsetY.BackColor = System.Drawing.Color.White;
      this.vesselOffsetY.EnterAsTab = true;
      this.vesselOffsetY.Font = new System.Drawing.Font("Arial", 9F);
      this.vesselOffsetY.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselOffsetY.ForeColor = System.Drawing.Color.Black;
      this.vesselOffsetY.Location = new System.Drawing.Point(84, 45);
      this.vesselOffsetY.MaxLength = 20;
      this.vesselOffsetY.Name = "vesselOffsetY";
      this.vesselOffsetY.RegexPattern = "^[-\\.\\d]$";
      this.vesselOffsetY.Size = new System.Drawing.Size(55, 21);
      this.vesselOffsetY.TabIndex = 4;
      this.vesselOffsetY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vesselOffsetY.TextChanged += new System.EventHandler(this.OnVesselDrawingOffsetChanged);
      this.vesselOffsetY.Validating += new System.ComponentModel.CancelEventHandler(this.OnVesselDrawingOffsetValidating);
      // 
      // vesselOffsetX
      // 
      this.vesselOffsetX.BackColor = System.Drawing.Color.White;
      this.vesselOffsetX.EnterAsTab = true;
      this.vesselOffsetX.Font = new System.Drawing.Font("Arial", 9F);
      this.vesselOffsetX.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselOffsetX.ForeColor = System.Drawing.Color.Black;
      this.vesselOffsetX.Location = new System.Drawing.Point(84, 18);
      this.vesselOffsetX.MaxLength = 20;
      this.vesselOffsetX.Name = "vesselOffsetX";
      this.vesselOffsetX.RegexPattern = "^[-\\.\\d]$";
      this.vesselOffsetX.Size = new System.Drawing.Size(55, 21);
      this.vesselOffsetX.TabIndex = 3;
      this.vesselOffsetX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vesselOffsetX.TextChanged += new System.EventHandler(this.OnVesselDrawingOffsetChanged);
      this.vesselOffsetX.Validating += new System.ComponentModel.CancelEventHandler(this.OnVesselDrawingOffsetValidating);
      // 
      // vesselOffsetZUnitLabel
      // 
      this.vesselOffsetZUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.vesselOffsetZUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.vesselOffsetZUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselOffsetZUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.vesselOffsetZUnitLabel.Location = new System.Drawing.Point(143, 70);
      this.vesselOffsetZUnitLabel.Name = "vesselOffsetZUnitLabel";
      this.vesselOffsetZUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.vesselOffsetZUnitLabel.TabIndex = 0;
      this.vesselOffsetZUnitLabel.Text = "m";
      this.vesselOffsetZUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vesselOffsetYUnitLabel
      // 
      this.vesselOffsetYUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.vesselOffsetYUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.vesselOffsetYUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselOffsetYUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.vesselOffsetYUnitLabel.Location = new System.Drawing.Point(143, 44);
      this.vesselOffsetYUnitLabel.Name = "vesselOffsetYUnitLabel";
      this.vesselOffsetYUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.vesselOffsetYUnitLabel.TabIndex = 0;
      this.vesselOffsetYUnitLabel.Text = "m";
      this.vesselOffsetYUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vesselOffsetXUnitLabel
      // 
      this.vesselOffsetXUnitLabel.BackColor = System.Drawing.Color.Transparent;
      this.vesselOffsetXUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.OutsideView;
      this.vesselOffsetXUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselOffsetXUnitLabel.ForeColor = System.Drawing.Color.Black;
      this.vesselOffsetXUnitLabel.Location = new System.Drawing.Point(143, 19);
      this.vesselOffsetXUnitLabel.Name = "vesselOffsetXUnitLabel";
      this.vesselOffsetXUnitLabel.Size = new System.Drawing.Size(12, 23);
      this.vesselOffsetXUnitLabel.TabIndex = 0;
      this.vesselOffsetXUnitLabel.Text = "m";
      this.vesselOffsetXUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // caldeviaLabel1
      // 
      this.caldeviaLabel1.AutoSize = true;
      this.caldeviaLabel1.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel1.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel1.Location = new System.Drawing.Point(17, 74);
      this.caldeviaLabel1.Name = "caldeviaLabel1";
      this.caldeviaLabel1.Size = new System.Drawing.Size(62, 15);
      this.caldeviaLabel1.TabIndex = 8;
      this.caldeviaLabel1.Text = "From keel";
      this.caldeviaLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // caldeviaLabel5
      // 
      this.caldeviaLabel5.AutoSize = true;
      this.caldeviaLabel5.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel5.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel5.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel5.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel5.Location = new System.Drawing.Point(18, 47);
      this.caldeviaLabel5.Name = "caldeviaLabel5";
      this.caldeviaLabel5.Size = new System.Drawing.Size(55, 15);
      this.caldeviaLabel5.TabIndex = 0;
      this.caldeviaLabel5.Text = "From CL";
      this.caldeviaLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // caldeviaLabel9
      // 
      this.caldeviaLabel9.AutoSize = true;
      this.caldeviaLabel9.BackColor = System.Drawing.Color.Transparent;
      this.caldeviaLabel9.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Blue;
      this.caldeviaLabel9.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.caldeviaLabel9.ForeColor = System.Drawing.Color.Black;
      this.caldeviaLabel9.Location = new System.Drawing.Point(17, 21);
      this.caldeviaLabel9.Name = "caldeviaLabel9";
      this.caldeviaLabel9.Size = new System.Drawing.Size(67, 15);
      this.caldeviaLabel9.TabIndex = 0;
      this.caldeviaLabel9.Text = "From stern";
      this.caldeviaLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vesselDimensionPanel
      // 
      this.vesselDimensionPanel.Controls.Add(this._vesselDepth);
      this.vesselDimensionPanel.Controls.Add(this._vesselWidth);
      this.vesselDimensionPanel.Controls.Add(this._vesselLength);
      this.vesselDimensionPanel.Controls.Add(this.caldeviaLabel2);
      this.vesselDimensionPanel.Controls.Add(this.loaUnitLabel);
      this.vesselDimensionPanel.Controls.Add(this.beamUnitLabel);
      this.vesselDimensionPanel.Controls.Add(this.depthUnitLabel);
      this.vesselDimensionPanel.Controls.Add(this.caldeviaLabel3);
      this.vesselDimensionPanel.Controls.Add(this.caldeviaLabel4);
      this.vesselDimensionPanel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Arial;
      this.vesselDimensionPanel.Location = new System.Drawing.Point(3, 59);
      this.vesselDimensionPanel.Name = "vesselDimensionPanel";
      this.vesselDimensionPanel.Size = new System.Drawing.Size(204, 105);
      this.vesselDimensionPanel.TabIndex = 14;
      this.vesselDimensionPanel.TabStop = false;
      this.vesselDimensionPanel.Text = "Shape dimension";
      // 
      // VesselGeometryView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "VesselGeometryView";
      this.ShowEquipmentVisible = true;
      this.ShowMonitoringPointsVisible = true;
      this.ShowSensorsVisible = true;
      this.Size = new System.Drawing.Size(1193, 490);
      this.splitContainer.Panel2.ResumeLayout(false);
      this.splitContainer.ResumeLayout(false);
      this.vesselTypePanel.ResumeLayout(false);
      this.vesselTypePanel.PerformLayout();
      this.nrpPanel.ResumeLayout(false);
      this.nrpPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.drawingOffsetPanel.ResumeLayout(false);
      this.drawingOffsetPanel.PerformLayout();
      this.vesselDimensionPanel.ResumeLayout(false);
      this.vesselDimensionPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Container passed to the error provider so it is disposed together with this view.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The dialog's filter is replaced at runtime by DisplayCustomShapeSelectionBox.
    /// </summary>
    private System.Windows.Forms.OpenFileDialog openImageDialog;
    private Taltezo.UI.Controls.CaldeviaGroupBox vesselTypePanel;
    /// <summary>
    /// Holds the Height component of VesselSize.
    /// </summary>
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox _vesselDepth;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox _vesselWidth;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox _vesselLength;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel4;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel3;
    private Taltezo.UI.Controls.CaldeviaLabel depthUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel beamUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel loaUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel2;
    private Taltezo.UI.Controls.CaldeviaButton btnImageBrowse;
    private Taltezo.UI.Controls.CaldeviaGroupBox nrpPanel;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel6;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox nrpZ;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox nrpY;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox nrpX;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel7;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel8;
    private Taltezo.UI.Controls.CaldeviaLabel nrpZUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel nrpYUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel nrpXUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel lblOriginToRefPoint;
    /// <summary>
    /// Bound by PopulateShapeList; its SelectedValue holds a SymbolShape key.
    /// </summary>
    private Taltezo.UI.Controls.CaldeviaComboBox shapeSelector;
    /// <summary>
    /// Shows validation messages beside the dimension, NRP and offset boxes.
    /// </summary>
    private System.Windows.Forms.ErrorProvider errorProvider;
    private Taltezo.UI.Controls.CaldeviaGroupBox drawingOffsetPanel;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel1;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox vesselOffsetZ;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox vesselOffsetY;
    private Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox vesselOffsetX;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel5;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel9;
    private Taltezo.UI.Controls.CaldeviaLabel vesselOffsetZUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel vesselOffsetYUnitLabel;
    private Taltezo.UI.Controls.CaldeviaLabel vesselOffsetXUnitLabel;
    private Taltezo.UI.Controls.CaldeviaGroupBox vesselDimensionPanel;
    /// <summary>
    /// Whether a custom drawing is in use; its state is resynced from the current shape by
    /// UpdateShapeUsage.
    /// </summary>
    private Taltezo.UI.Controls.CaldeviaCheckBox chkUseVesselModel;

    #endregion Component Designer generated code
  }
}
