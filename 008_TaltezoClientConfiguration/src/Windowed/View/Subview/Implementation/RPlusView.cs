/*
 * Lets the user edit an R+ vessel's local and remote identifiers, its remote monitoring point and
 * its drawn shape. The three DirtyValue fields carry the data both ways: setting an initial value
 * from outside writes it into the matching control, and user edits parsed by ValidateTextBox or
 * committed in the combo set Value, which raises the shared data-changed event. The checkbox
 * switches between a custom shape, offered first to VesselShapeTypeChanged subscribers and then to
 * a file dialog, and the default shape. SuspendEvents and ResumeEvents bracket code that changes
 * controls, so handlers that check EventsSuspended skip those changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public partial class RPlusView : BaseVesselView, IVesselEditor, IRPlusView
    {
        /// <summary>
        /// Each value raises InitialValueChanged when set from outside and ValueChanged on edits;
        /// the constructor wires the first to a control update and the second to OnValueChanged.
        /// </summary>
        private readonly DirtyValue<UInt16> _localIdentifier;
        private readonly DirtyValue<UInt16> _remoteIdentifier;
        private readonly DirtyValue<String> _monitoringPoint;

        /// <summary>
        /// For a custom shape a subscriber can set Result to true to say it supplied the shape,
        /// which skips the file dialog.
        /// </summary>
        public event EventHandler<VesselShapeTypeChangedEventArgs> VesselShapeTypeChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="RPlusView"/> class.
        /// </summary>
        public RPlusView()
        {
            // Must run before the error providers' icons are read below.
            InitializeComponent();

            _localIdentifier = new DirtyValue<UInt16> ();
            _localIdentifier.InitialValueChanged += OnLocalIdentifierInitialValueChanged;
            _localIdentifier.ValueChanged += OnValueChanged;

            _remoteIdentifier = new DirtyValue<UInt16> ();
            _remoteIdentifier.InitialValueChanged += OnRemoteIdentifierInitialValueChanged;
            _remoteIdentifier.ValueChanged += OnValueChanged;

            _monitoringPoint = new DirtyValue<string>();
            _monitoringPoint.InitialValueChanged += OnMonitoringPointInitialValueChanged;
            _monitoringPoint.ValueChanged += OnValueChanged;

            // The designer icons are replaced through CaldeviaIcons.
            localIdErrorProvider.Icon = CaldeviaIcons.GetIcon( localIdErrorProvider.Icon );
            remoteIdErrorProvider.Icon = CaldeviaIcons.GetIcon( remoteIdErrorProvider.Icon );
        }

        public DirtyValue<UInt16> LocalIdentifier
        {
            get { return _localIdentifier; }
        }

        /// <summary>
        /// Lets the local identifier be locked while still shown.
        /// </summary>
        public bool LocalIdentifierReadOnly
        {
            get { return txtLocalID.ReadOnly; }
            set { txtLocalID.ReadOnly = value; }
        }

        public DirtyValue<UInt16> RemoteIdentifier
        {
            get { return _remoteIdentifier; }
        }

        public IDictionary<String, String> MonitoringPointDataSource
        {
            set
            {
                // An empty dictionary leaves the combo's existing data source in place; a null one
                // throws on Count.
                if ( value.Count > 0 )
                {
                    combMP.DataSource = DataSourceFromObject( value );
                    // The entry's Value is shown, and its Key is what SelectedValue returns and
                    // what MonitoringPoint stores.
                    combMP.DisplayMember = "Value";
                    combMP.ValueMember = "Key";
                }
            }
        }

        public DirtyValue<String> MonitoringPoint
        {
            get { return _monitoringPoint; }
        }

        #region Base class overrides

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            ShowToolBar = false;

            // Ticks the box with events suspended so OnChkUseVesselModelCheckedChanged does not
            // start the custom-shape flow and its dialog during load.
            if ( VesselShapeView.VesselShape.Specification.UsesCustomVesselModel )
            {
                SuspendEvents();
                chkUseVesselModel.Checked = true;
                btnImageBrowse.Enabled = true;
                ResumeEvents();
            }
        }

        // OnLoad runs once; a reload of the page (Revert, Reload from PU) brings the shape here.
        public override void UpdateVesselSpecification( float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape )
        {
            base.UpdateVesselSpecification( loa, beam, depth, ref vesselShape );
            // UpdateShapeUsage sets Checked under suspended events, so the checkbox handler does
            // nothing and the browse button has to be matched here.
            UpdateShapeUsage();
            btnImageBrowse.Enabled = chkUseVesselModel.Checked;
        }

        #endregion Base class overrides

        #region Event handlers

        private void OnBtnImageBrowseClick( object sender, EventArgs e )
        {
            DisplayCustomShapeSelectionBox();
        }

        private void OnChkUseVesselModelCheckedChanged( object sender, EventArgs e )
        {
            // Only changes made while events are not suspended start a shape flow.
            if ( !EventsSuspended )
            {
                if ( chkUseVesselModel.Checked )
                {
                    CustomShapeSelected();
                }
                else
                {
                    // Unticking passes SymbolShape.Text as the default shape.
                    DefaultShapeSelected( SymbolShape.Text );
                }
            }
        }

        private void OnLocalIdTextedChanged( object sender, EventArgs e )
        {
            UInt16 newValue;

            // With useValue false, invalid text only shows an error and stays in the box; a valid
            // number becomes Value, so each keystroke that parses raises data-changed.
            if ( ValidateTextBox( txtLocalID, LocalIdentifier, localIdErrorProvider, false, out newValue ) )
            {
                LocalIdentifier.Value = newValue;
            }
        }

        private void OnLocalIdValidating( object sender, CancelEventArgs e )
        {
            UInt16 newValue;

            // With useValue true, text such as "abc" or "70000" (above UInt16's 65535) is replaced
            // by the last stored value; valid text is already stored inside ValidateTextBox before
            // this assignment.
            if ( ValidateTextBox( txtLocalID, LocalIdentifier, localIdErrorProvider, true, out newValue ) )
            {
                LocalIdentifier.Value = newValue;
            }
        }

        private void OnRemoteIdTextChanged( object sender, EventArgs e )
        {
            UInt16 newValue;

            // Same flow as the local identifier, applied to RemoteIdentifier.
            if ( ValidateTextBox( txtRemoteID, RemoteIdentifier, localIdErrorProvider, false, out newValue ) )
            {
                RemoteIdentifier.Value = newValue;
            }
        }

        private void OnRemoteIdValidating( object sender, CancelEventArgs e )
        {
            UInt16 newValue;

            if ( ValidateTextBox( txtRemoteID, RemoteIdentifier, localIdErrorProvider, true, out newValue ) )
            {
                RemoteIdentifier.Value = newValue;
            }
        }

        private void OnMonitoringPointCommitted( object sender, EventArgs e )
        {
            // A commit during suspended events is ignored.
            if ( !EventsSuspended )
            {
                if ( combMP.SelectedValue != null )
                {
                    // Stores the key; no selection stores an empty string, not null.
                    _monitoringPoint.Value = combMP.SelectedValue.ToString();
                }
                else
                {
                    _monitoringPoint.Value = String.Empty;
                }
            }
        }

        private void OnValueChanged( object sender, EventArgs e )
        {
            // All three values share this handler, so the page sees one data-changed event
            // whichever value changed.
            RaiseDataChangedEvent();
        }

        private void OnMonitoringPointInitialValueChanged( object sender, EventArgs e )
        {
            // A null initial value leaves the combo's selection unchanged.
            if ( !EventsSuspended && MonitoringPoint.Value != null )
            {
                SuspendEvents ();
                combMP.SelectedValue = MonitoringPoint.Value;
                ResumeEvents ();
            }
        }

        private void OnRemoteIdentifierInitialValueChanged( object sender, EventArgs e )
        {
            if ( !EventsSuspended )
            {
                SuspendEvents();
                // Formats with ENFormat.FrameworkCulture, the culture ValidateTextBox parses with;
                // OnRemoteIdTextChanged does not check EventsSuspended, so it runs on this
                // assignment and writes the parsed number back into Value.
                txtRemoteID.Text = RemoteIdentifier.Value.ToString( ENFormat.FrameworkCulture );
                ResumeEvents();
            }
        }

        private void OnLocalIdentifierInitialValueChanged( object sender, EventArgs e )
        {
            if ( !EventsSuspended )
            {
                SuspendEvents ();
                // Same as the remote identifier: the TextChanged handler runs on this assignment
                // and parses the text back into LocalIdentifier.
                txtLocalID.Text = LocalIdentifier.Value.ToString( ENFormat.FrameworkCulture );
                ResumeEvents ();
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when a file with an accepted extension loads; a cancelled dialog,
        /// another extension or a VesselSpecificationException return false after ResetShapeUsage
        /// matches the checkbox to the current shape.
        /// </summary>
        private bool DisplayCustomShapeSelectionBox()
        {
            bool result = false;

            openImageDialog.Title = "Load vessel image";
            // Replaces the designer's filter every time the dialog opens.
            openImageDialog.Filter = "Vessel models (*.svm)|*.svm|Vessel vector images (*.svi)|*.svi|Old vessel images (*.txt)|*.txt";
            openImageDialog.SupportMultiDottedExtensions = true;

            if ( openImageDialog.ShowDialog () == System.Windows.Forms.DialogResult.OK )
            {
                try
                {
                    string fileExtension = Path.GetExtension ( openImageDialog.FileName );

                    // Only .svm, .svi and .txt files are loaded; any other name typed into the
                    // dialog just resets the checkbox.
                    if ( IsTextBasedFile(fileExtension))
                    {
                        CreateTextBasedSpecifcation ( openImageDialog.FileName );
                        result = true;
                    }
                    else
                    {
                        ResetShapeUsage ();
                    }
                }
                catch ( VesselSpecificationException )
                {
                    // The message shows only the file name, not the full path.
                    CaldeviaMessageBox.Show ( String.Format ( ENFormat.FrameworkCulture, "Vessel definition in file \"{0}\" has incorrect format.", Path.GetFileName ( openImageDialog.FileName ) ),
                                         "Wrong vessel file format",
                                         MessageButtons.OK,
                                         MessageIcons.Error );

                    ResetShapeUsage ();
                }
            }
            else
            {
                ResetShapeUsage ();
            }

            return result;
        }

        /// <summary>
        /// Determines whether [is text based file] [the specified file extension].
        /// </summary>
        /// <param name="fileExtension">The file extension.</param>
        /// <returns>
        ///   <c>true</c> if [is text based file] [the specified file extension]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsTextBasedFile( string fileExtension )
        {
            // Comparison ignores case, so ".SVM" matches; Path.GetExtension returns only the last
            // extension, so "hull.v2.svi" gives ".svi".
            Boolean returnValue = String.Equals( fileExtension, ".svm", StringComparison.OrdinalIgnoreCase );   

            if ( !returnValue )
            {
                returnValue = String.Equals( fileExtension, ".svi", StringComparison.OrdinalIgnoreCase );   
            }

            if ( !returnValue )
            {
                returnValue = String.Equals( fileExtension, ".txt", StringComparison.OrdinalIgnoreCase );   
            }

            // True for .svm, .svi or .txt; an empty extension gives false.
            return returnValue;
        }

        private void CustomShapeSelected()
        {
            // The browse button follows the checkbox even when events are suspended.
            btnImageBrowse.Enabled = chkUseVesselModel.Checked;

            if ( !EventsSuspended )
            {
                bool imageChosen = false;

                // Subscribers get the first chance to supply the shape; when one sets Result true,
                // the size and the shape-changed event are read from VesselShapeView's shape after
                // the handler returns.
                if ( VesselShapeTypeChanged != null )
                {
                    VesselShapeTypeChangedEventArgs args = new VesselShapeTypeChangedEventArgs( SymbolShape.Text, true, false );
                    VesselShapeTypeChanged ( this, args );

                    imageChosen = args.Result;

                    if ( imageChosen )
                    {
                        VesselSize = VesselShapeView.VesselShape.VesselWorldSize;

                        //Updates the visual representation in the vessel pan
                        VesselShapeChangedEventArgs vesselArgs = new VesselShapeChangedEventArgs( VesselShapeView.VesselShape.Specification, VesselSize.Length, VesselSize.Width, VesselSize.Height, VesselShapeView.VesselShape.CheckSum );
                        OnVesselShapeChanged ( vesselArgs );
                    }
                }

                // With no subscriber or a false Result the file dialog is shown, and in either
                // outcome UpdateShapeUsage matches the checkbox to the shape now in
                // VesselShapeView.
                if ( !imageChosen )
                {
                    if ( DisplayCustomShapeSelectionBox () )
                    {
                        UpdateShapeUsage ();
                    }
                    else
                    {
                        UpdateShapeUsage ();
                    }
                }
            }
        }

        private void CreateTextBasedSpecifcation( String filePath )
        {
            // The specification starts from the current world size, and VesselSize is then read
            // back from the created shape; shape-changed, checkbox sync, definition recalculation
            // and repaint follow in that order.
            TextBasedVesselShapeSpecification vesselShapeSpecification = new TextBasedVesselShapeSpecification ( SymbolShape.Text, filePath );
            vesselShapeSpecification.VesselWorldSize = VesselSize;
            VesselShapeView.VesselShape = vesselShapeSpecification.CreateImplementation ();
            VesselSize = VesselShapeView.VesselShape.VesselWorldSize;

            VesselShapeChangedEventArgs args = new VesselShapeChangedEventArgs( VesselShapeView.VesselShape.Specification, VesselSize.Length, VesselSize.Width, VesselSize.Height, VesselShapeView.VesselShape.CheckSum );
            OnVesselShapeChanged ( args );

            UpdateShapeUsage ();

            RequestVesselDefinitionRecalculation ();

            Refresh ();
        }

        private void UpdateShapeUsage()
        {
            // Checked is written under suspended events so the change handler does not start a
            // shape flow again; a null shape counts as not custom.
            SuspendEvents ();

            if ( ( VesselShapeView.VesselShape != null ) &&
                VesselShapeView.VesselShape.Specification.UsesCustomVesselModel )
            {
                chkUseVesselModel.Checked = true;
            }
            else
            {
                chkUseVesselModel.Checked = false;
            }

            ResumeEvents ();
        }

        private void RequestVesselDefinitionRecalculation()
        {
            // Sends the current size with NavReferencePoint to listeners of the definition change.
            SizeF3D size = VesselSize;
            OnVesselDefinitionChanged( new VesselDefinitionEventArgs ( size.Length, size.Width, size.Height, NavReferencePoint ) );
        }

        private void ResetShapeUsage()
        {
            // Decides by implementation type, not the specification flag, and does not suspend
            // events, so a change to Checked runs the handler: cancelling the dialog while the
            // shape is the default one unticks the box and goes through DefaultShapeSelected.
            if ( ( VesselShapeView.VesselShape is ImageBasedVesselShapeImplementation ) ||
                ( VesselShapeView.VesselShape is TextBasedVesselShapeImplementation ) )
            {
                chkUseVesselModel.Checked = true;
            }
            else
            {
                chkUseVesselModel.Checked = false;
            }
        }

        private void DefaultShapeSelected( SymbolShape newShape )
        {
            // Disables browse, since the box is unticked on this path.
            btnImageBrowse.Enabled = chkUseVesselModel.Checked;

            if ( !EventsSuspended && VesselShapeTypeChanged != null )
            {
                // Raised only for user changes, with the checkbox state passed along.
                VesselShapeTypeChanged( this, new VesselShapeTypeChangedEventArgs( newShape, chkUseVesselModel.Checked ) );
            }

            UpdateShapeUsage ();
        }

        private static bool ValidateTextBox<T>(TextBox textBox, DirtyValue<T> previousValue, ErrorProvider errorProvider, Boolean useValue, out T newValue)
        {
            // Text is trimmed, so empty or whitespace-only input is invalid.
            string inputValue = textBox.Text.Trim ();
            Boolean notValid = String.IsNullOrEmpty ( inputValue );

            // Stays 0 when input is invalid; callers use it only when true is returned.
            newValue = default(T);

            if ( !notValid )
            {
                try
                {
                    // For UInt16, "42" gives 42, "4.2" throws FormatException, and "-1" or "65536"
                    // throw OverflowException.
                    newValue = (T)Convert.ChangeType ( inputValue, typeof ( T ), ENFormat.FrameworkCulture );
                }
                catch ( FormatException )
                {
                    notValid = true;
                }
                catch ( OverflowException )
                {
                    notValid = true;
                }
            }

            if ( notValid )
            {
                if ( useValue )
                {
                    // Setting Text raises TextChanged again, which validates the restored text.
                    textBox.Text = previousValue.Value.ToString ();
                    errorProvider.SetError ( textBox, String.Empty );
                }
                else
                {
                    errorProvider.SetError ( textBox, "Given value is not valid." );
                }
            }
            else
            {
                if ( useValue )
                {
                    // Only the Validating path stores the value here; TextChanged callers store it
                    // themselves.
                    previousValue.Value = newValue;
                }

                errorProvider.SetError ( textBox, String.Empty );
            }

            return (!notValid);
        }
    }
}
