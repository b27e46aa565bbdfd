/*
 * Declares the contracts between screen code and the logic that drives it. Two enums name the
 * screens and the outcomes a dialog can end with. Each interface describes one screen as the
 * events it raises plus flat properties and methods, each named after a widget and the one member
 * it exposes, such as its text, enabled flag or selected index. Several parts recur across views:
 * a SerialConnection getter, ControlLoad and ControlDisposed events, and UpdateRows/Bind pairs
 * over a property grid's rows and columns. Dialog-style views carry both the Windows Forms
 * DialogResult and the FormDialogResult declared here.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Management;

namespace TalteDor
{
    /// <summary>
    /// Identifies each screen that can be shown. Values are implicit and count up from 0 (LaunchPad
    /// is 0, DiagnosticsConfig is 16), so inserting or reordering members shifts the number of
    /// every later member and breaks any code that stores or casts them as integers.
    /// </summary>
    public enum ControlTypes
    {
        LaunchPad,
        AboutInfo,
        DGPSInfo,
        HeadingInfo,
        ReceiverInfo,
        PositionInfo,
        SatellitesInfo,
        SBASInfo,
        LBandInfo,
        BeaconInfo,
        DGPSConfig,
        Terminal,
        MessagesConfig,
        ReceiverConfig,
        HeadingConfig,
        PositioningConfig,
        DiagnosticsConfig
    }

    /// <summary>
    /// Outcome of a dialog beyond the Windows Forms DialogResult, so a caller can tell closing the
    /// dialog apart from dropping the connection or ending the program. None is 0 and so is the
    /// default value of any field of this type.
    /// </summary>
    public enum FormDialogResult
    {
        None,
        Close,
        Disconnect,
        ExitApplication
    };

    /// <summary>
    /// Gives a hosted screen a chance to decide how it closes. The caller gets a standard
    /// DialogResult back and can act on it.
    /// </summary>
    public interface ICustomControl
    {
        System.Windows.Forms.DialogResult CloseControl();
    }

    /// <summary>
    /// Contract for the main window that hosts the other screens in its controls panel and offers
    /// back and home navigation.
    /// </summary>
    public interface IMainFormView
    {
        /// <summary>
        /// Occurs when the form is loaded.
        /// </summary>
        event EventHandler MainFormViewLoad;

        /// <summary>
        /// Occurs when the back button is clicked.
        /// </summary>
        event EventHandler buttonBackClick;

        /// <summary>
        /// Occurs when the home button is clicked.
        /// </summary>
        event EventHandler buttonHomeClick;

        /// <summary>
        /// Occurs when the Exit menu item is clicked.
        /// </summary>
        event EventHandler exitToolStripMenuItemClick;

        /// <summary>
        /// Occurs when the main form is closing
        /// </summary>
        event FormClosingEventHandler MainFormClosing;

        /// <summary>
        /// Lets navigation logic grey out the back button, for example when there is no earlier
        /// screen to return to.
        /// </summary>
        bool buttonBack_Enabled { set; get; }

        /// <summary>
        /// Specifies wether or not a prompt will be displayed on closing.
        /// </summary>
        bool PromptBeforeClose { set; get; }
        
        /// <summary>
        /// Gets the form control collection.
        /// </summary>
        Control.ControlCollection panelControls_Controls { get; }
        
        /// <summary>
        /// Gets or sets the size of the Controls panel.
        /// </summary>
        /// <remarks>
        /// This will be actions from the MainForm_Load delegate on the Controller
        /// </remarks>
        Size panelControls_Size { get; set; }
        
        /// <summary>
        /// Gets the MainForm control collection.
        /// </summary>
        /// <remarks>
        /// Used for adding child control forms to.
        /// </remarks>
        Control.ControlCollection MainForm_Controls { get; }
        
        /// <summary>
        /// Checks is we need to invoke the current thread.  
        /// </summary>
        bool InvokeRequired { get; }
        
        /// <summary>
        /// This pair lets the caller raise or lower the update panel in z-order without exposing
        /// the panel itself.
        /// </summary>
        void panelUpdate_BringToFront();
        void panelUpdate_SendToBack();

        /// <summary>
        /// Sets the focus to the Controls panel.
        /// </summary>
        /// <remarks>
        /// Used to restore the focus to the mouse back button so the user can press his back button eithout clicking the window
        /// </remarks>
        void panelControls_Focus();

        /// <summary>
        /// Conceals the form from the user.
        /// </summary>
        new void Hide();

        /// <summary>
        /// Displays the form to the user.
        /// </summary>
        new void Show();

        /// <summary>
        /// Closes the form
        /// </summary>
        /// <param name="ShowExitPrompt"></param>
        new void Close(bool ShowExitPrompt);
    }

    /// <summary>
    /// The About screen needs only one writable label, so its contract is a single property.
    /// </summary>
    public interface IAboutControlView
    {
        string labelPMVersion_Text { set; get; }
    }

    /// <summary>
    /// The launch pad only raises events, one per button, and needs no properties. The handler
    /// behind each event decides which screen to open.
    /// </summary>
    public interface ILaunchPadControlView
    {

        event EventHandler buttonReceiverInfoClick;
        event EventHandler buttonHeadingInfoClick;
        event EventHandler buttonPositionInfoClick;
        event EventHandler buttonSatelliteInfoClick;
        event EventHandler buttonSBASInfoClick;
        event EventHandler buttonBeaconInfoClick;
        event EventHandler buttonLBandInfoClick;

        /// <summary>
        /// The About button sits apart from the two groups of buttons around it: information
        /// screens above, configuration screens below.
        /// </summary>
        event EventHandler buttonAboutClick;

        event EventHandler buttonHeadingConfigClick;
        event EventHandler buttonPositioningConfigClick;
        event EventHandler buttonDGPSConfigClick;
        event EventHandler buttonMessagesConfigClick;
        event EventHandler buttonReceiverConfigClick;
        event EventHandler buttonTerminalConfigClick;
        event EventHandler buttonDiagnosticsConfigClick;
    }

    /// <summary>
    /// Contract for the connection screen, which offers serial, TCP/IP, CAN and demo-file modes
    /// through separate settings panels.
    /// </summary>
    public interface IConnectionControl
    {
        event EventHandler ControlLoad;
        event EventHandler buttonSearchClick;
        event EventHandler buttonDemoClick;
        event EventHandler buttonGoToPocketMAXClick;
        event EventHandler buttonGoToConfigMinClick;
        event EventHandler ControlDisposed;
        event EventHandler comboBoxModeSelectedIndexChanged;
        event EventHandler menuItemExitClick;
        event EventHandler buttonDemoFileOKClick;
        event EventHandler buttonDemoFileCancelClick;
        event EventHandler comboBoxDemoFileOptionsSelectedIndexChanged;
        event EventHandler comboBoxConnectionTypeSelectedIndexChanged;

        /// <summary>
        /// These match the signatures of Control.Invoke and Control.BeginInvoke, so a
        /// Control-derived class can satisfy them with its inherited methods. Callers on a worker
        /// thread use them, after checking InvokeRequired, to run updates on the UI thread.
        /// </summary>
        new object Invoke(Delegate method, params object[] args);
        new IAsyncResult BeginInvoke(Delegate method, params object[] args);

        /// <summary>
        /// Among the views declared here, only this one has a setter for the connection. The others
        /// expose it read-only.
        /// </summary>
        global::CommonCode.SerialConnection SerialConnection { set; get; }

        /// <summary>
        /// Enable flags let the logic lock the inputs while a search or connection attempt runs and
        /// unlock them afterwards.
        /// </summary>
        bool buttonDemo_Enabled { set; get; }
        bool buttonSearch_Enabled { set; get; }
        bool comboBoxBaudRate_Enabled { set; get; }
        bool comboBoxPorts_Enabled { set; get; }
        bool comboBoxMode_Enabled { set; get; }
        bool comboBoxConnectionType_Enabled { set; get; }
        bool textBoxIP_Enabled { set; get; }
        bool textBoxPort_Enabled{ set; get; }

        /// <summary>
        /// Selected indices are exchanged as plain ints. For a Windows Forms ComboBox, -1 means
        /// that nothing is selected.
        /// </summary>
        int comboBoxMode_SelectedIndex { set; get; }
        int comboBoxDemoFileOptions_SelectedIndex { set; get; }
        int comboBoxConnectionType_SelectedIndex { set; get; }

        /// <summary>
        /// Free text for port, baud rate and IP settings is passed as strings. Any parsing and
        /// range checks happen in the code that reads these properties.
        /// </summary>
        string comboBoxPorts_Text { set; get; }
        string comboBoxConnectionType_Text { set; get; }
        string comboBoxBaudRate_Text { set; get; }
        string buttonSearch_Text { set; get; }
        string buttonDemo_Text { set; get; }
        string labelStatusLine1_Text { set; get; }
        string labelStatusLine2_Text { set; get; }
        string labelStatusLine3_Text { set; get; }
        string textBoxIP_Text { set; get; }
        string textBoxPort_Text { set; get; }

        /// <summary>
        /// Each BringToFront/SendToBack pair raises or lowers one panel, so the logic can show the
        /// settings that fit the selected mode by z-order.
        /// </summary>
        void panelDemoFile_BringToFront();
        void panelDemoFile_SendToBack();
        void panelStatus_BringToFront();
        void panelStatus_SendToBack();
        void panelSerialSettings_BringToFront();
        void panelSerialSettings_SendToBack();
        void panelTCPIPSettings_BringToFront();
        void panelTCPIPSettings_SendToBack();
        void panelCANSettings_BringToFront();
        void panelCANSettings_SendToBack();

        /// <summary>
        /// Lets background callbacks decide whether they must go through Invoke or BeginInvoke
        /// before touching any of the widget properties above.
        /// </summary>
        bool InvokeRequired { get; }
        /// <summary>
        /// Returns the live item collection of the ports list, so the caller can clear and refill
        /// it in place.
        /// </summary>
        ComboBox.ObjectCollection comboBoxPorts_Items { get; }
        int comboBoxPorts_SelectedIndex { set; get; }
        DialogResult DialogResult { set; get; }
        /// <summary>
        /// Carries the richer outcome beside the standard DialogResult. A caller that opened this
        /// screen as a dialog reads both after it closes.
        /// </summary>
        FormDialogResult FormDialogResult { set; get; }
    }

    /// <summary>
    /// The DGPS hub screen only offers links to the beacon, SBAS and L-band screens.
    /// </summary>
    public interface IDGPSInfoControlView
    {
        event EventHandler buttonBeaconInfoClick;
        event EventHandler buttonSBASInfoClick;
        event EventHandler buttonLBandInfoClick;
    }

    /// <summary>
    /// Contract for the live heading display: numeric text boxes, status LEDs, and three gauges
    /// that the caller draws itself.
    /// </summary>
    public interface IHeadingStatusControlView
    {
        event EventHandler ControlLoad;

        event EventHandler ControlDisposed;

        event EventHandler buttonCloseClick;

        event EventHandler comboBoxSpeedTypeSelectedIndexChanged;
        event EventHandler comboBoxROTUnitsSelectedIndexChanged;

        /// <summary>
        /// Drawing is done by whoever handles these Paint events, using the Graphics in the event
        /// arguments and the matching ClientRectangle below as bounds.
        /// </summary>
        event PaintEventHandler panelVectorDashboardPaint;
        event PaintEventHandler panelVectorDashboardROTPaint;
        event PaintEventHandler panelVectorDashboardSpeedPaint;
        
        /// <summary>
        /// Read-only, so the heading screen uses whatever connection it was given and cannot
        /// replace it.
        /// </summary>
        global::CommonCode.SerialConnection SerialConnection { get; }

        string textBoxSpeed_Text { set; get; }

        string textBoxCOG_Text { set; get; }

        string textBoxROT_Text { set; get; }

        string textBoxHeading_Text { set; get; }

        string textBoxPitch_Text { set; get; }

        string textBoxHeave_Text { set; get; }

        string textBoxRoll_Text { set; get; }

        string textBoxYAW_Text { set; get; }
        
        string labelSpeedTitle_Text { set; get; }

        string labelROTTitle_Text { set; get; }
 
        /// <summary>
        /// The speed-type and ROT-unit selections change how the values are shown. The matching
        /// SelectedIndexChanged events let the caller reformat the text and titles right away.
        /// </summary>
        int comboBoxSpeedType_SelectedIndex { set; get; }
        int comboBoxROTUnits_SelectedIndex { set; get; }
        
        /// <summary>
        /// Client bounds of each gauge panel, used to scale drawing to the panel's current size.
        /// </summary>
        System.Drawing.Rectangle panelVectorDashboard_ClientRectangle { get; }
        System.Drawing.Rectangle panelVectorDashboardROT_ClientRectangle { get; }
        System.Drawing.Rectangle panelVectorDashboardSpeed_ClientRectangle { get; }

        System.Drawing.Color BackgroundColor { get; }
        
        /// <summary>
        /// The LED images can only be set, so code that needs the current LED state must track it
        /// itself.
        /// </summary>
        Image pictureBoxCommsLED_Image { set; }
        Image pictureBoxGPSLED_Image { set; }
        Image pictureBoxDiffLED_Image { set; }

        Image pictureBoxHeadingLED_Image { set; }
        
        /// <summary>
        /// Requests a repaint of one gauge. For a Windows Forms panel this later raises the
        /// matching Paint event above, so new data should be stored before calling.
        /// </summary>
        void panelVectorDashboard_Invalidate();
        void panelVectorDashboardROT_Invalidate();
        void panelVectorDashboardSpeed_Invalidate();

        /// <summary>
        /// Heading status text and LED visibility can be read and written, so the caller can hide
        /// the LED when no heading status applies.
        /// </summary>
        string labelHeadingStatus_Text { set; get; }
        bool pictureBoxHeadingLED_Visible { set; get; }
    }

    /// <summary>
    /// Contract for the heading configuration screen: a property grid, a tilt calibration button
    /// and a start/stop run with an elapsed-time readout.
    /// </summary>
    public interface IHeadingConfigControlView
    {
        event EventHandler buttonCloseClick;

        event EventHandler buttonSearchClick;

        event EventHandler buttonCalibrateTiltClick;
        /// <summary>
        /// One button toggles start and stop. buttonStartStop_Text lets the logic relabel it to
        /// match the current state.
        /// </summary>
        event EventHandler buttonStartStopClick;

        /// <summary>
        /// The visibility of the elapsed-time label and box, and of the save-status panel, can be
        /// switched separately, so each must be set on its own.
        /// </summary>
        bool panelSaveStatus_Visible { set; get; }
        bool labelTimeRunning_Visible { set; get; }
        string labelTimeRunning_Text { set; get; }
        bool textBoxTimeRunning_Visible { set; get; }
        string textBoxTimeRunning_Text { set; get; }

        event EventHandler ControlLoad;

        event EventHandler ControlDisposed;

        event EventHandler SettingsChanged;

        /// <summary>
        /// Rows and columns of the embedded property grid. After changing them, the caller uses the
        /// UpdateRows and Bind methods below to bring the grid in line with them.
        /// </summary>
        CustomControls.CustomRowCollection propertiesControlView1_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlView1_Columns { get; }

        void propertiesControlView1_UpdateRows();
        void propertiesControlView1_Bind();

        global::CommonCode.SerialConnection SerialConnection { get; }

        /// <summary>
        /// A method pair here, where other views expose a panelStatus_Visible flag for the same
        /// kind of panel.
        /// </summary>
        void ShowPanelStatus();
        void HidePanelStatus();

        string labelSaveStatus_Text { set; get; }
        string labelStatus_Text { set; get; } 
        string textBoxCOG_Text { set; get; }
        string textBoxHBIAS_Text { set; get; }
        string textBoxHeading_Text { set; get; }

        string buttonStartStop_Text { set; get; }
    }

    /// <summary>
    /// Contract for the position screen: a property grid plus the same LED set and heading status
    /// as the heading display.
    /// </summary>
    public interface IPositionControlView
    {
        event EventHandler ControlLoad;
        event EventHandler buttonCloseClick;
        event EventHandler ControlDisposed ;

        CustomControls.CustomRowCollection propertiesControlView1_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlView1_Columns { get; }

        void propertiesControlView1_UpdateRows();
        void propertiesControlView1_Bind();

        /// <summary>
        /// Four set-only LED images, one per status: comms, GPS, differential and heading.
        /// </summary>
        Image pictureBoxCommsLED_Image { set; }
        Image pictureBoxGPSLED_Image { set; }
        Image pictureBoxDiffLED_Image { set; }
        Image pictureBoxHeadingLED_Image { set; }

        global::CommonCode.SerialConnection SerialConnection { get; }

        string labelHeadingStatus_Text { set; get; }
        bool pictureBoxHeadingLED_Visible { set; get; }
    }

    /// <summary>
    /// Contract for the satellite screen: a polar plot drawn by the caller, SNR bar charts per
    /// constellation, and count text boxes.
    /// </summary>
    public interface ISatellitesInfoControlView
    {
        /// <summary>
        /// The polar plot is drawn by the handler of this event, within
        /// panelSatellitePolarPlot_ClientRectangle.
        /// </summary>
        event PaintEventHandler panelSatellitePolarPlotPaint;

        /// <summary>
        /// A plain EventHandler raised by the view. Handlers decide what to refresh when it fires.
        /// </summary>
        event EventHandler SatelliteDataChanged;

        event EventHandler ControlDisposed;
        event EventHandler ControlLoad;
        event EventHandler radioButtonMasterCheckedChanged;

        /// <summary>
        /// Satellite counts are passed as text, so the caller formats the numbers.
        /// </summary>
        string textBoxGNSSTracked_Text { set; get; }
        string textBoxAboveMask_Text { set; get; }
        string textBoxCorrections_Text { set; get; }
        string textBoxUsedL1_Text { set; get; }
        string textBoxUsedL2_Text { set; get; }
        string textBoxUsedG1_Text { set; get; }
        string textBoxUsedG2_Text { set; get; }
        string textBoxSBASTracked_Text { set; get; }
        string textBoxSBASUsed_Text { set; get; }
        /// <summary>
        /// The master/slave radio buttons can be hidden. radioButtonMasterCheckedChanged tells the
        /// caller when the choice changes.
        /// </summary>
        bool radioButtonMaster_Visible { set; get; }
        bool radioButtonSlave_Visible { set; get; }
        bool radioButtonMaster_Checked { set; get; }

        /// <summary>
        /// Read-only tab positions. Comparing them with tabControlSNRBars_SelectedIndex tells the
        /// caller whether the Galileo or GLONASS tab is showing.
        /// </summary>
        int tabPageSNRGalileo_Index { get; }
        int tabPageSNRGLONASS_Index { get; }

        int tabControlSNRBars_SelectedIndex { set; get; }
        /// <summary>
        /// The live tab page collection, so pages can be added or removed at run time.
        /// </summary>
        TabControl.TabPageCollection tabControlSNRBars_TabPages { get; }

        bool textBoxSBASTracked_Visible { set; get; }
        bool textBoxSBASUsed_Visible { set; get; }

        bool labelSBASTracked_Visible { set; get; }
        bool labelSBASUsed_Visible { set; get; }
        bool labelSBASSatsStatic_Visible { set; get; }

        /// <summary>
        /// Arrays of the SNR bar controls, one array per constellation. The caller updates
        /// individual bars by index, and the array length sets the number of satellites that can be
        /// shown.
        /// </summary>
        CustomControls.VerticalProgressBarHeaderText[] vGPSProgressBars { get; }
        CustomControls.VerticalProgressBarHeaderText[] vGLONASSProgressBars { get; }
        
        Color BackgroundColor { get; }
        System.Drawing.Rectangle panelSatellitePolarPlot_ClientRectangle { get; }
        void panelSatellitePolarPlot_Invalidate();

        global::CommonCode.SerialConnection SerialConnection { get; }
    }

    /// <summary>
    /// Contract for the SBAS screen: up to three PRN channels, each with text fields and a bar,
    /// plus a bit-error plot that the caller draws and can scroll.
    /// </summary>
    public interface ISBASInfoControlView
    {
        /// <summary>
        /// Mouse down and up on the plot panel are passed to the caller, as are the left and right
        /// buttons below, so the caller drives how the plot responds.
        /// </summary>
        event PaintEventHandler panelBERErrorPlotPaint;
        event MouseEventHandler panelBERErrorPlotMouseDown;
        event MouseEventHandler panelBERErrorPlotMouseUp;

        event EventHandler ControlLoad;
        event EventHandler ControlDisposed;
        event EventHandler buttonCloseClick;


        event EventHandler buttonXLeftClick;
        event EventHandler buttonXRightClick;

        /// <summary>
        /// One selection event per PRN channel, so each channel can be retuned on its own.
        /// </summary>
        event EventHandler comboBoxSBASPRN1SelectedIndexChanged;
        event EventHandler comboBoxSBASPRN2SelectedIndexChanged;
        event EventHandler comboBoxSBASPRN3SelectedIndexChanged;

        /// <summary>
        /// Automatic and manual PRN selection each have a CheckedChanged event. Either radio button
        /// changing can fire one.
        /// </summary>
        event EventHandler radioButtonSBASAutoModeCheckedChanged;
        event EventHandler radioButtonSBASPRNManualCheckedChanged;

        /// <summary>
        /// Five axis labels for the bit-error plot. The caller rewrites them whenever the visible
        /// range moves.
        /// </summary>
        string labelPlotScaleX1_Text { set; get; }
        string labelPlotScaleX2_Text { set; get; }
        string labelPlotScaleX3_Text { set; get; }
        string labelPlotScaleX4_Text { set; get; }
        string labelPlotScaleX5_Text { set; get; }

        /// <summary>
        /// In automatic mode the caller can disable the PRN combo boxes and make the PRN text boxes
        /// read-only, and undo both in manual mode.
        /// </summary>
        bool comboBoxSBASPRN1_Enabled { set; get; }
        bool comboBoxSBASPRN2_Enabled { set; get; }
        bool comboBoxSBASPRN3_Enabled { set; get; }

        bool textBoxPRN1_ReadOnly { set; get; }
        bool textBoxPRN2_ReadOnly { set; get; }
        bool textBoxPRN3_ReadOnly { set; get; }

        string comboBoxSBASPRN1_Text { set; get; }
        string comboBoxSBASPRN2_Text { set; get; }
        string comboBoxSBASPRN3_Text { set; get; }
        /// <summary>
        /// Channel 3 has a visibility flag for each of its widgets, so hiding the third channel
        /// means setting every one of these flags.
        /// </summary>
        bool labelChannel3PRN_Visible { set; get; }

        bool comboBoxSBASPRN3_Visible { set; get; }
        bool textBoxPRN3_Az_Visible { set; get; }
        bool textBoxPRN3_Ele_Visible { set; get; }
        bool textBoxPRN3_Lon_Visible { set; get; }
        bool labelPRN3_BER_Visible { set; get; }
        bool verticalProgressBar3_Visible { set; get; }
        bool textBoxPRN3_Visible{ set; get; }

        bool radioButtonSBASAutoMode_Checked { set; get; }
        bool radioButtonSBASPRNManual_Checked { set; get; }

        string labelPRN1_BER_Text { set; get; }
        string labelPRN2_BER_Text { set; get; }
        string labelPRN3_BER_Text { set; get; }

        string textBoxPRN1_Text { set; get; }
        string textBoxPRN1_Az_Text { set; get; }
        string textBoxPRN1_Ele_Text { set; get; }
        string textBoxPRN1_Lon_Text { set; get; }

        string textBoxPRN2_Text { set; get; }
        string textBoxPRN2_Az_Text { set; get; }
        string textBoxPRN2_Ele_Text { set; get; }
        string textBoxPRN2_Lon_Text { set; get; }

        string textBoxPRN3_Text { set; get; }
        string textBoxPRN3_Az_Text { set; get; }
        string textBoxPRN3_Ele_Text { set; get; }
        string textBoxPRN3_Lon_Text { set; get; }

        /// <summary>
        /// Bar values for the three channels. The range they accept depends on the bar control
        /// behind them.
        /// </summary>
        int verticalProgressBar1_Value1 { set; get; }
        int verticalProgressBar2_Value1 { set; get; }
        int verticalProgressBar3_Value1 { set; get; }

        global::CommonCode.SerialConnection SerialConnection { get; }

        /// <summary>
        /// Matches the signature of Control.BackColor, so an implementing control can satisfy it
        /// with its inherited property.
        /// </summary>
        System.Drawing.Color BackColor { set; get; }

        System.Drawing.Rectangle panelBERErrorPlot_ClientRectangle { get; }

        void panelBERErrorPlot_Invalidate();

    }

    /// <summary>
    /// Contract for the L-band screen: read-only style text status fields and one signal bar.
    /// </summary>
    public interface ILBandInfoControlView
    {
        event EventHandler ControlLoad;
        event EventHandler ControlDisposed;
        event EventHandler buttonCloseClick;

        string textBoxSpotBeam_Text { set; get; }
        string textBoxOmnistarFreqUsed_Text { set; get; }
        string textBoxOmnistarDataRate_Text { set; get; }
        string textBoxSubscriptionStatus_Text { set; get; }
        string textBoxRegionStatus_Text { set; get; }
        string textBoxSatLinkStatus_Text { set; get; }
        string textBoxMaritimeStatus_Text { set; get; }
        string textBoxRemoteSiteStatus_Text { set; get; }
        string textBoxAlmanacStatus_Text { set; get; }
        string textBoxPositionStatus_Text { set; get; }
        string textBoxTimeStatus_Text { set; get; }
        string textBoxSatUpdateStatus_Text { set; get; }
        string textBoxOmnistarLongitude_Text { set; get; }
        string textBoxOmnistarElevation_Text { set; get; }
        string textBoxOmniStarAzimuth_Text { set; get; }
        /// <summary>
        /// The single signal-strength bar, set as an integer.
        /// </summary>
        int verticalProgressBar1_Value1 { set; get; }
    }

    /// <summary>
    /// Contract for receiver information: identity and version text, port settings, and an N2K
    /// section that can be shown or hidden.
    /// </summary>
    public interface IReceiverInfoControlView
    {
        string textBoxSerialNumber_Text { set; get; }
        string textBoxHardwareVersion_Text { set; get; }
        string textBoxProductionDate_Text { set; get; }
        string textBoxSoftwareVersion_Text { set; get; }
        string textBoxSubscriptionCode_Text { set; get; }
        string textBoxSubscriptions_Text { set; get; }
        string textBoxN2KManufacturerID_Text { set; get; }
        string textBoxN2KModelID_Text { set; get; }
        string textBoxN2KModelVersion_Text { set; get; }
        string textBoxN2KProductCode_Text { set; get; }
        string textBoxN2KSoftwareVersion_Text { set; get; }
        string textBoxPortA_Text { set; get; }
        string textBoxPortB_Text { set; get; }
        /// <summary>
        /// The N2K fields are shown or hidden as a block rather than one by one.
        /// </summary>
        void ShowN2KControls();
        void HideN2KControls();
        /// <summary>
        /// Lets the caller switch the screen layout based on a single flag.
        /// </summary>
        void Setup_miniV(bool bminiv);
    }

    /// <summary>
    /// Contract for DGPS configuration: manual tuning by MSK rate and frequency, or tuning by
    /// region, country and station from a list.
    /// </summary>
    public interface IDGPSConfigControlView
    {
        CustomControls.CustomRowCollection propertiesControlView1_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlView1_Columns { get; }

        event EventHandler ControlLoaded;
        event EventHandler ControlDisposed;
        event EventHandler buttonCloseClick;
        event EventHandler buttonManualTuneClick;
        event EventHandler buttonAutomaticTuneClick;
        event EventHandler buttonTuneDatabaseClick;
        event EventHandler buttonTuneNameClick;
        event EventHandler comboBoxRegionSelectedIndexChanged;
        event EventHandler comboBoxCountrySelectedIndexChanged;
        event EventHandler comboBoxStationSelectedIndexChanged;
        /// <summary>
        /// Raised by the view when a grid setting is edited, separate from the button and combo box
        /// events.
        /// </summary>
        event EventHandler SettingsChanged; 

        /// <summary>
        /// Each cascading list exposes its index, text, enabled flag and items, so the caller can
        /// refill a lower level (country, then station) when a higher one changes.
        /// </summary>
        int comboBoxManualMSK_SelectedIndex { set; get; }
        int comboBoxManualFreq_SelectedIndex { set; get; }
        int comboBoxRegion_SelectedIndex { set; get; }
        int comboBoxStation_SelectedIndex { set; get; }
        int comboBoxCountry_SelectedIndex { set; get; }

        string comboBoxManualMSK_Text { set; get; }
        string comboBoxManualFreq_Text { set; get; }
        string comboBoxCountry_Text { set; get; }
        string comboBoxRegion_Text { set; get; }
        string comboBoxStation_Text { set; get; }

        bool comboBoxCountry_Enabled { set; get; }
        bool comboBoxRegion_Enabled { set; get; }
        bool comboBoxStation_Enabled { set; get; }
        bool buttonTuneName_Enabled { set; get; }

        /// <summary>
        /// Status panel shown while a tuning operation runs, with labelStatus_Text as its message.
        /// </summary>
        bool panelStatus_Visible { set; get; }
        string labelStatus_Text { set; get; }

        /// <summary>
        /// Live item collections for every list, filled by the caller and not by the view.
        /// </summary>
        System.Windows.Forms.ComboBox.ObjectCollection comboBoxCountry_Items { get; }
        System.Windows.Forms.ComboBox.ObjectCollection comboBoxManualMSK_Items { get; }
        System.Windows.Forms.ComboBox.ObjectCollection comboBoxManualFreq_Items { get; }
        System.Windows.Forms.ComboBox.ObjectCollection comboBoxStation_Items { get; }
        System.Windows.Forms.ComboBox.ObjectCollection comboBoxRegion_Items { get; }

        global::CommonCode.SerialConnection SerialConnection { get; }

        void propertiesControlView1_UpdateRows();
        void propertiesControlView1_Bind();

    }

    /// <summary>
    /// Contract for message output configuration, with one property grid per port (A, B and C).
    /// </summary>
    public interface IMessagesConfigControlView
    {
        event EventHandler ControlLoad;
        event EventHandler ControlDisposed;
        event EventHandler SettingsChanged;

        /// <summary>
        /// One button per port turns off all messages on that port.
        /// </summary>
        event EventHandler buttonAllOffPortAClick;
        event EventHandler buttonAllOffPortBClick;
        event EventHandler buttonAllOffPortCClick;
            
        global::CommonCode.SerialConnection SerialConnection { get; }

        bool panelStatus_Visible { set; get; }
        string labelStatus_Text { set; get; }

        /// <summary>
        /// Each port has its own grid rows and columns, so every change must target the right
        /// port's grid.
        /// </summary>
        CustomControls.CustomRowCollection propertiesControlViewPortA_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlViewPortA_Columns { get; }
        CustomControls.CustomRowCollection propertiesControlViewPortB_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlViewPortB_Columns { get; }
        CustomControls.CustomRowCollection propertiesControlViewPortC_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlViewPortC_Columns { get; }

        /// <summary>
        /// Each port's grid has its own UpdateRows and Bind methods. Updating one port does not
        /// refresh the others.
        /// </summary>
        void propertiesControlViewPortA_UpdateRows();
        void propertiesControlViewPortA_Bind();

        void propertiesControlViewPortB_UpdateRows();
        void propertiesControlViewPortB_Bind();

        void propertiesControlViewPortC_UpdateRows();
        void propertiesControlViewPortC_Bind();
    }
    
    /// <summary>
    /// Contract for receiver configuration actions: load, reset, save and show, with a status
    /// panel.
    /// </summary>
    public interface IReceiverConfigControlView
    {
        event EventHandler buttonLoadConfigClick;
        event EventHandler buttonResetConfigClick;
        event EventHandler buttonSaveConfigClick;
        event EventHandler buttonShowConfigClick; 

        global::CommonCode.SerialConnection SerialConnection { get; }

        string labelStatus_Text { set; get; }

        /// <summary>
        /// Show and hide methods for the status panel used while an action runs.
        /// </summary>
        void ShowStatusPanel();
        void HideStatusPanel();

        /// <summary>
        /// A method on the view that the caller calls for a receiver reset.
        /// </summary>
        void OnReceiverReset();
    }

    /// <summary>
    /// Contract for the prompt shown when serial data stops arriving. The user can ignore it or
    /// reconnect, and the choice comes back through the two result properties.
    /// </summary>
    public interface ISerialStreamTimeoutControlView
    {
        global::CommonCode.SerialConnection SerialConnection { get; }
        event EventHandler buttonIgnoreClick;
        event EventHandler buttonReConnectClick;
        string labelReset_Text { set; get; }
        string labelDataRx_Text { set; get; }
        /// <summary>
        /// Both results are needed: DialogResult closes a modal dialog, and FormDialogResult tells
        /// the caller whether to disconnect or exit.
        /// </summary>
        DialogResult DialogResult { set; get; }
        FormDialogResult FormDialogResult { set; get; }
    }

    /// <summary>
    /// Contract for the save-settings dialog: write, save and disconnect, save a profile,
    /// disconnect, or close.
    /// </summary>
    public interface ISaveSettingsControlView
    {
        global::CommonCode.SerialConnection SerialConnection { get; }

        event EventHandler buttonCloseClick;
        event EventHandler buttonWriteSettingsClick;
        event EventHandler buttonSaveDisconnectClick;
        event EventHandler buttonSaveProfileClick;
        event EventHandler buttonDisconnectClick;

        event EventHandler ControlLoaded; 

        /// <summary>
        /// The caller can turn off each action button, for example while a write is in progress, so
        /// the user cannot start a second action.
        /// </summary>
        bool buttonSaveDisconnect_Enabled { set; get; }
        bool buttonSaveProfile_Enabled { set; get; }
        bool buttonDisconnect_Enabled { set; get; }
        bool buttonCancel_Enabled { set; get; }
        bool panelStatus_Visible { set; get; }
        string labelStatus_Text { set; get; }
        FormDialogResult FormDialogResult { set; get; }
        DialogResult DialogResult { set; get; }
        
        /// <summary>
        /// Returns the dialog's controls to their initial state.
        /// </summary>
        void OnResetControls();

        /// <summary>
        /// Match the signatures of Control.Update and Control.Refresh, so the caller can force an
        /// immediate repaint during a long write on the UI thread.
        /// </summary>
        void Update();

        void Refresh();
    }

    /// <summary>
    /// Contract for positioning configuration: one property grid and a status panel.
    /// </summary>
    public interface IPositioningConfigControlView
    {
        event EventHandler ControlLoad;
        event EventHandler ControlDisposed;
        event EventHandler SettingsChanged;

        bool panelStatus_Visible { set; get; }
        string labelStatus_Text { set; get; }

        void propertiesControlView1_UpdateRows();
        void propertiesControlView1_Bind();

        global::CommonCode.SerialConnection SerialConnection { get; }

        CustomControls.CustomRowCollection propertiesControlView1_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlView1_Columns { get; }
    }

    /// <summary>
    /// Contract for the beacon screen: a property grid and four signal bars.
    /// </summary>
    public interface IBeaconInfoControlView
    {
        event EventHandler ControlLoad;
        event EventHandler ControlDisposed;
        event EventHandler buttonCloseClick;

        CustomControls.CustomRowCollection propertiesControlView1_Rows { get; }
        CustomControls.CustomColumnCollection propertiesControlView1_Columns { get; }

        void propertiesControlView1_Bind();
        void propertiesControlView1_UpdateRows();

        /// <summary>
        /// Four bar values set independently, one per bar.
        /// </summary>
        int verticalProgressBar1_Value1 { set; get; }
        int verticalProgressBar2_Value1 { set; get; }
        int verticalProgressBar3_Value1 { set; get; }
        int verticalProgressBar4_Value1 { set; get; }
    }

    /// <summary>
    /// Contract for the load-configuration dialog, which shows a config file's contents and status
    /// text.
    /// </summary>
    public interface ILoadConfigControlView
    {
        /// <summary>
        /// Occurs when Close button is clicked
        /// </summary>
        event EventHandler buttonCloseClick; 

        // Occurs when the disconnect / close button is clicked
        event EventHandler buttonDisconnectCloseClick;

        // Occurs when form is loaded
        event EventHandler ControlLoad;

        /// <summary>
        /// Read-only, so this dialog loads settings through the connection it was given.
        /// </summary>
        global::CommonCode.SerialConnection SerialConnection { get; }

        DialogResult DialogResult { set; get; }
        FormDialogResult FormDialogResult { set; get; }
        /// <summary>
        /// A readable and writable flag that the view exposes alongside the two button-enable flags
        /// below.
        /// </summary>
        bool Started { set; get; }
        bool buttonClose_Enabled { set; get; }
        bool buttonDisconnectClose_Enabled { set; get; }

        // property for text of TextBox for displaying config file data
        string textBoxFileData_Text { set; get; }

        // property for text for a label for display instructions and status
        string labelStatus_Text { set; get; } 

        // property for input/output text for the file name for the config file
        string ConfigFileName { set; get; }

        bool this_ControlBox { set; get; }
    }

}
