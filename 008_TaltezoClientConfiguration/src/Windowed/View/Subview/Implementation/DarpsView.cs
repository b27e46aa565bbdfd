/*
 * Edits one DARPS configuration: the identifier, the unit number, the antenna location, the
 * bridge-wing output, and the monitoring points used for DARPS and for both anchors. Each setting
 * is held in a DirtyValue exposed through IDarpsView. When a DirtyValue gets a new initial value,
 * its handler copies it into the matching control with events suspended. When the user commits a
 * change, the control's handler writes it back into Value, and ValueChanged then raises the view's
 * data-changed event. MonitoringPoints should be assigned before the point selections get initial
 * values, because a combo can only select a key that is already bound to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
using Taltezo.ClientConfiguration.Common;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public partial class DarpsView : BaseView, IDarpsView
    {
        /// <summary>
        /// The three point selections hold keys of MonitoringPoints and start at -1 until a value
        /// is loaded; the identifier starts at 0, the unit number at 1, the antenna at Forward, and
        /// bridge-wing output at enabled.
        /// </summary>
        private readonly DirtyValue<int> _selectedMonitoringPoint;
        private readonly DirtyValue<int> _anchorPoint1;
        private readonly DirtyValue<int> _anchorPoint2;
        private readonly DirtyValue<ushort> _identifier;
        private readonly DirtyValue<int> _darpsNumber;
        private readonly DirtyValue<bool> _enableBridgeWingDisplay;
        private readonly DirtyValue<MonitorOrientation> _antennaLocation;
        /// <summary>
        /// Private copy of the point list; the DARPS combo and both anchor combos bind to it.
        /// </summary>
        private IDictionary<int, string> _monitoringPoints;

        /// <summary>
        /// InitializeComponent runs first because the error-provider setup at the end of the
        /// constructor uses the designer's controls.
        /// </summary>
        public DarpsView()
        {
            InitializeComponent();

            // Initialize the data binding
            _selectedMonitoringPoint = new DirtyValue<int>(-1);
            // Every DirtyValue gets two handlers: InitialValueChanged pushes the loaded value into
            // its control, and ValueChanged reports a user edit through OnDataFieldChanged.
            _selectedMonitoringPoint.InitialValueChanged += OnSelectedMonitoringPointInitialValueChanged;
            _selectedMonitoringPoint.ValueChanged += OnDataFieldChanged;

            _enableBridgeWingDisplay = new DirtyValue<bool>(true);
            _enableBridgeWingDisplay.InitialValueChanged += OnEnableBridgeWingDisplayInitialValueChanged;
            _enableBridgeWingDisplay.ValueChanged += OnDataFieldChanged;

            _anchorPoint1 = new DirtyValue<int>(-1);
            _anchorPoint1.InitialValueChanged += OnAnchorPoint1InitialValueChanged;
            _anchorPoint1.ValueChanged += OnDataFieldChanged;

            _anchorPoint2 = new DirtyValue<int>(-1);
            _anchorPoint2.InitialValueChanged += OnAnchorPoint2InitialValueChanged;
            _anchorPoint2.ValueChanged += OnDataFieldChanged;

            _identifier = new DirtyValue<ushort>(0);
            _identifier.InitialValueChanged += OnIdentifierInitialValueChanged;
            _identifier.ValueChanged += OnDataFieldChanged;

            _darpsNumber = new DirtyValue<int>(1);
            _darpsNumber.InitialValueChanged += OnDarpsNumberInitialValueChanged;
            _darpsNumber.ValueChanged += OnDataFieldChanged;

            _antennaLocation = new DirtyValue<MonitorOrientation>(MonitorOrientation.Forward);
            _antennaLocation.InitialValueChanged += OnAntennaLocationInitialValueChanged;
            _antennaLocation.ValueChanged += OnDataFieldChanged;

            _monitoringPoints = new Dictionary<int, string>();

            // Set icons on error providers
            idErrorProvider.Icon = CaldeviaIcons.GetIcon(idErrorProvider.Icon);
            idErrorProvider.SetIconAlignment(txtIdentifier, ErrorIconAlignment.MiddleLeft);
            mpErrorProvider.Icon = CaldeviaIcons.GetIcon(mpErrorProvider.Icon);
            mpErrorProvider.SetIconAlignment(cmbMonitoringPoint, ErrorIconAlignment.MiddleLeft);
        }

        #region Implementation of IDarpsView

        public IDictionary<int, string> MonitoringPoints
        {
            get { return _monitoringPoints; }
            // Copying into a new dictionary means later changes to the caller's dictionary do not
            // reach the bound combos.
            set
            {
                // Make sure we break all bindings
                _monitoringPoints = new Dictionary<int, string>(value);
                // With no points, the DARPS point combo is emptied and flagged, because nothing
                // can be selected.
                if (_monitoringPoints.Count == 0)
                {
                    cmbMonitoringPoint.DataSource = null;
                    cmbMonitoringPoint.Items.Clear();
                    mpErrorProvider.SetError(cmbMonitoringPoint, "A monitoring point needs to be defined in the monitoring point view");
                }
                else
                {
                    // Set the items in the monitoring point source
                    BindingSource monitoringSource = new BindingSource();
                    // Each combo gets its own BindingSource so each keeps its own current
                    // position; a shared source would make a selection in one combo move the
                    // others.
                    monitoringSource.DataSource = _monitoringPoints;
                    cmbMonitoringPoint.DataSource = monitoringSource;
                    // Binding Key as the value member makes SelectedValue return the int key,
                    // which the selection handlers cast to int.
                    cmbMonitoringPoint.ValueMember = "Key";
                    cmbMonitoringPoint.DisplayMember = "Value";

                    // Set the items in the anchor source 1
                    BindingSource anchorSource1 = new BindingSource();
                    anchorSource1.DataSource = _monitoringPoints;
                    cmbAnchorPoint1.DataSource = anchorSource1;
                    cmbAnchorPoint1.ValueMember = "Key";
                    cmbAnchorPoint1.DisplayMember = "Value";

                    // Set the items in the anchor source 2
                    BindingSource anchorSource2 = new BindingSource();
                    anchorSource2.DataSource = _monitoringPoints;
                    cmbAnchorPoint2.DataSource = anchorSource2;
                    cmbAnchorPoint2.ValueMember = "Key";
                    cmbAnchorPoint2.DisplayMember = "Value";

                    // Clears the error left by an earlier empty list.
                    mpErrorProvider.SetError(cmbMonitoringPoint, String.Empty);
                }
            }
        }

        /// <summary>
        /// The fields are readonly, so each property always returns the same DirtyValue created in
        /// the constructor.
        /// </summary>
        public DirtyValue<int> SelectedMonitoringPoint { get { return _selectedMonitoringPoint; } }

        public DirtyValue<int> AnchorPoint1 { get { return _anchorPoint1; } }

        public DirtyValue<int> AnchorPoint2 { get { return _anchorPoint2; } }

        public DirtyValue<ushort> Identifier { get { return _identifier; } }

        public DirtyValue<int> DarpsNumber { get { return _darpsNumber; } }

        public DirtyValue<MonitorOrientation> AntennaLocation { get { return _antennaLocation; } }

        public DirtyValue<bool> EnableBridgeWingDisplay { get { return _enableBridgeWingDisplay; } }

        #endregion

        #region Private methods

        private void OnAntennaLocationInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            // Each button is checked only on an exact match, so a value that is neither Forward
            // nor Aft leaves both unchecked.
            rbAntennaForward.Checked = (AntennaLocation.Value == MonitorOrientation.Forward);
            rbAntennaAft.Checked = (AntennaLocation.Value == MonitorOrientation.Aft);
            ResumeEvents();
        }

        private void OnEnableBridgeWingDisplayInitialValueChanged(object sender, EventArgs eventArgs)
        {
            SuspendEvents();
            cbBridgeWingDisplay.Checked = EnableBridgeWingDisplay.Value;
            ResumeEvents();
        }

        private void OnDarpsNumberInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            // Values below 2 select DARPS 1 and values above 1 select DARPS 2, so exactly one is
            // checked: 0 gives DARPS 1, and 5 gives DARPS 2.
            rbDarpsOne.Checked = (DarpsNumber.Value < 2);
            rbDarpsTwo.Checked = (DarpsNumber.Value > 1);
            ResumeEvents();
        }

        private void OnIdentifierInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            // Formats with the same culture that the identifier handlers use to parse, so the text
            // reads back as the same number.
            txtIdentifier.Text = Identifier.Value.ToString(ENFormat.FrameworkCulture);
            ResumeEvents();
        }

        private void OnAnchorPoint2InitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            cmbAnchorPoint2.SelectedValue = AnchorPoint2.Value;
            ResumeEvents();
        }

        private void OnAnchorPoint1InitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            cmbAnchorPoint1.SelectedValue = AnchorPoint1.Value;
            ResumeEvents();
        }

        private void OnSelectedMonitoringPointInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            // A key that is not in the bound list leaves SelectedValue null. For example, the
            // start value -1 with points {3: "Bow"} selects nothing, so the error is shown.
            cmbMonitoringPoint.SelectedValue = SelectedMonitoringPoint.Value;
            if ((_monitoringPoints.Count > 0) &&
                (cmbMonitoringPoint.SelectedValue == null))
            {
                mpErrorProvider.SetError(cmbMonitoringPoint, "A DARPS monitoring point must be selected");
            }
            ResumeEvents();
        }

        /// <summary>
        /// Shared by all seven DirtyValues, so any user edit raises the same data-changed event.
        /// </summary>
        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Runs on every keystroke and only updates the error shown; the value is stored in
        /// OnIdentifierValidated.
        /// </summary>
        private void OnIdentifierChanged(object sender, EventArgs e)
        {
            // Check if valid
            if (!EventsSuspended)
            {
                if (String.IsNullOrEmpty(txtIdentifier.Text)){
                    idErrorProvider.SetError(txtIdentifier, "A DARPS identifier must be provided");
                }
                else
                {
                    int id = Int32.Parse(txtIdentifier.Text, ENFormat.FrameworkCulture);
                    // The box allows five characters, so an entry such as "99999" parses as an int
                    // but is above 65535 and is only flagged.
                    if (id > UInt16.MaxValue)
                    {
                        idErrorProvider.SetError(txtIdentifier, "DARPS identifier cannot exceed " + UInt16.MaxValue);
                    }
                    else
                    {
                        idErrorProvider.SetError(txtIdentifier, String.Empty);
                    }
                }
            }
        }

        private void OnIdentifierValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!EventsSuspended)
            {
                // If the identifier is empty, revert to the previous value
                if (String.IsNullOrEmpty(txtIdentifier.Text))
                {
                    // Restoring the text means the Validated handler that follows parses the
                    // stored number rather than an empty string. For example, with 12 stored,
                    // clearing the box shows 12 again.
                    txtIdentifier.Text = Identifier.Value.ToString(ENFormat.FrameworkCulture);
                }
            }
        }

        private void OnIdentifierValidated(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                // A value above 65535 is not stored, so Identifier keeps its previous value and the
                // error stays shown. For example, "70000" leaves it unchanged.
                int id = Int32.Parse(txtIdentifier.Text, ENFormat.FrameworkCulture);
                if (id <= UInt16.MaxValue)
                {
                    // The range check above makes this conversion fit in a ushort.
                    Identifier.Value = Convert.ToUInt16(id);
                    idErrorProvider.SetError(txtIdentifier, String.Empty);
                }
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires for user selections, not for the programmatic
        /// SelectedValue assignments made when initial values are loaded.
        /// </summary>
        private void OnMonitoringPointSelectionChangeCommitted(object sender, EventArgs e)
        {
            // Update the source
            if (!EventsSuspended)
            {
                if (cmbMonitoringPoint.SelectedValue != null)
                {
                    SelectedMonitoringPoint.Value = (int)cmbMonitoringPoint.SelectedValue;
                    mpErrorProvider.SetError(cmbMonitoringPoint, String.Empty);
                }
                else
                {
                    mpErrorProvider.SetError(cmbMonitoringPoint, "A DARPS monitoring point must be selected");
                }
            }
        }

        private void OnAnchorPoint1SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Update the source
            if (!EventsSuspended)
            {
                // Anchor points have no error provider; when nothing is selected, the stored value
                // is simply left unchanged.
                if (cmbAnchorPoint1.SelectedValue != null)
                {
                    AnchorPoint1.Value = (int)cmbAnchorPoint1.SelectedValue;
                }
            }
        }

        private void OnAnchorPoint2SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                if (cmbAnchorPoint2.SelectedValue != null)
                {
                    AnchorPoint2.Value = (int)cmbAnchorPoint2.SelectedValue;
                }
            }
        }

        /// <summary>
        /// Both DARPS buttons use this handler, so switching fires it twice, once for each button.
        /// Both calls read rbDarpsTwo and assign the same number.
        /// </summary>
        private void OnDarpsNumberCheckedChanged(object sender, EventArgs e)
        {
            // Update the source
            if (!EventsSuspended)
            {
                DarpsNumber.Value = (rbDarpsTwo.Checked) ? 2 : 1;
            }
        }

        /// <summary>
        /// Only the Forward button is wired here. Because the two buttons share a group, switching
        /// to Aft unchecks Forward, which still fires this handler.
        /// </summary>
        private void OnAntennaLocationCheckedChanged(object sender, EventArgs e)
        {
             if (!EventsSuspended)
            {
                AntennaLocation.Value = (rbAntennaForward.Checked)
                                            ? MonitorOrientation.Forward
                                            : MonitorOrientation.Aft;
            }
        }

        /// <summary>
        /// Writes the check state straight into the DirtyValue, which then reports the edit through
        /// OnDataFieldChanged.
        /// </summary>
        private void OnEnableBridgeWingDisplayChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                EnableBridgeWingDisplay.Value = cbBridgeWingDisplay.Checked;
            }

        }
        #endregion
    }
}
