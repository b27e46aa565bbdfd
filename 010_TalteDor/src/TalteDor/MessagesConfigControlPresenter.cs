/*
 * Drives a message-output configuration screen with three serial ports (A, B and C) by handling
 * the view's load, dispose, settings-changed and per-port "all off" events, and works on the
 * shared GPSDatabase instance. On load it builds the column headers and rows for each port's grid,
 * binds the view to the database, and starts a 2-second WinForms timer that refreshes all three
 * grids. Each setting row pairs a read-only cell bound to the port's Original config object with a
 * drop-down cell bound to its Data config object, so the grid shows the starting and edited values
 * side by side. Applying settings runs a fixed sequence of configurator calls on the view's serial
 * connection, and the database's save status is shown in a label only while that sequence runs.
 * Disposal clears a flag and disposes the timer, which ends the periodic refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonCode;
using canlibCLSNET;
using System.Threading;
using CustomControls;
namespace TalteDor
{
	/// <summary>
	/// Presenter with no UI of its own: it reaches the screen only through the
	/// IMessagesConfigControlView members and the data only through the GPSDatabase instance. All
	/// its work starts from view events wired in the constructor, so nothing happens until the view
	/// raises ControlLoad, which must come before any refresh, because the rows that UpdateRows
	/// works on are created there.
	/// </summary>
	public class MessagesConfigControlPresenter
    {
        // Private variables
        IMessagesConfigControlView view;
        /// <summary>
        /// Set once in the constructor from GPSDatabase.Instance and never reassigned, so every
        /// handler reads and writes the same Original and Data config objects for ports A, B and C
        /// that the grids are bound to.
        /// </summary>
        GPSDatabase db;
        /// <summary>
        /// Created with the presenter but only configured and started in view_ControlLoad; until
        /// then it neither ticks nor has a Tick handler. It is disposed in view_ControlDisposed,
        /// and nothing recreates it, so a presenter is good for one load/dispose cycle of its view.
        /// </summary>
        System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        /// <summary>
        /// Guard read by timer1_Tick: it becomes true when the timer is started on load and false
        /// on disposal, so a Tick that is already queued when the control goes away does not touch
        /// the view's grids.
        /// </summary>
        bool TimerEnabled;

        /// <summary>
        /// Stores the view, takes the database instance and subscribes six view events. No grid
        /// work happens here, because the view's grids are only filled once the view raises
        /// ControlLoad.
        /// </summary>
        public MessagesConfigControlPresenter(IMessagesConfigControlView View)
        {
            // Setup private variables
            view = View;
            // The same instance is used by the row builders, the "all off" handlers and the
            // save-status handler, so a change made through one path is visible to the others
            // without copying.
            db = CommonCode.GPSDatabase.Instance;

            // Add event bindings to view here
            view.ControlLoad += new EventHandler(view_ControlLoad);
            view.ControlDisposed += new EventHandler(view_ControlDisposed);
            // SettingsChanged is the only path that sends configuration to the device; the grid
            // edits themselves only change the Data config objects.
            view.SettingsChanged += new EventHandler(view_SettingsChanged);
            // Three separate handlers, one per port, each reset only its own port's Data config
            // and refresh only that port's grid.
            view.buttonAllOffPortAClick += new EventHandler(view_buttonAllOffPortAClick);
            view.buttonAllOffPortBClick += new EventHandler(view_buttonAllOffPortBClick);
            view.buttonAllOffPortCClick += new EventHandler(view_buttonAllOffPortCClick);
        }

        /// <summary>
        /// Copies the database's current save status text into the status label each time the
        /// database reports a change. It is subscribed only for the length of view_SettingsChanged,
        /// so status changes outside that sequence are not shown.
        /// </summary>
        private void db_SaveStatusStringChanged(object sender, EventArgs e)
        {
            // Reads SaveStatusString at the moment the event fires, so when several updates come
            // in during the sequence the label ends up with the last one.
            view.labelStatus_Text = db.SaveStatusString;
        }
        /// <summary>
        /// Runs the apply sequence synchronously on the caller's thread. The status handler is
        /// attached before the first configurator call and removed after the last, which limits
        /// label updates to this window; attaching it later would miss progress reported by the
        /// earlier calls.
        /// </summary>
        private void view_SettingsChanged(object sender, EventArgs e)
        {
            // Get notifications of changes to the db.SaveStatusString
            db.SaveStatusStringChanged += new EventHandler(db_SaveStatusStringChanged);

            // The status panel is made visible before the long-running calls so that the label
            // updates from db_SaveStatusStringChanged have somewhere visible to appear; this
            // method never hides it again.
            view.panelStatus_Visible = true;
            // The order of these four calls is kept as written: required messages are turned off
            // first, then the configuration is written out, the settings are queried again, and
            // only then are the required messages set up again with false as the argument.
            view.SerialConnection.Configurator.TurnOffRequiredMessages();
            // Writes the receiver configuration through the serial connection's Configurator; the
            // values it uses come from outside this class, which only triggers the write.
            view.SerialConnection.Configurator.WriteOutReceiverConfig();
            // Queried again after the write, so that whatever the database holds afterwards comes
            // from the device rather than only from the edits in the grid.
            view.SerialConnection.Configurator.ReQueryReceiverSettings();
            // Last step of the sequence; after it returns the status handler is removed. Removing
            // with a new delegate works because .NET delegate equality compares the target object
            // and the method, not the delegate instance.
            view.SerialConnection.Configurator.SetupRequiredMessages(false);

            // Stop getting real-time notifications of changes to the db.SaveStatusString
            db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
        }
        /// <summary>
        /// One-time setup when the view loads: columns first, then rows, then binding, then the
        /// refresh timer. Columns must exist before the rows whose three items fill them, and
        /// binding is done after the rows are in place.
        /// </summary>
        private void view_ControlLoad(object sender, EventArgs e)
        {
            // Creates the Parameter, Original and Current headers on all three grids; every
            // setting row added next supplies exactly one item for each of these columns.
            AddColumnsToPropertyControl();
            // Builds and adds the rows for ports A, B and C. Row content depends on
            // db.AuthorizedGLONASS at this moment, and since load is the only caller, a later
            // change to that flag does not change the grids.
            AddRowsToPropertyControl();

            // Bind DB to property controls
            view.propertiesControlViewPortA_Bind();
            // Each port's grid is bound separately; the three calls have no data dependency on
            // each other and could run in any order among themselves.
            view.propertiesControlViewPortB_Bind();
            view.propertiesControlViewPortC_Bind();

            //Setup Timer
            timer1.Interval = 2000;
            // Enabling the timer before the Tick handler is attached is harmless here: a
            // System.Windows.Forms.Timer raises Tick through the UI message loop, so no tick can
            // run before this method returns and the handler is in place.
            timer1.Enabled = true;
            // Must be true before the manual call below, or that first refresh would be skipped by
            // the guard in timer1_Tick.
            TimerEnabled = true;
            // The handler is attached in the load handler rather than the constructor, so a view
            // that never loads never gets periodic refreshes. Loading a second time would attach
            // the handler again and run each refresh twice per tick.
            timer1.Tick += new EventHandler(timer1_Tick);

            // First call for UI
            timer1_Tick(null, null);
        }
        /// <summary>
        /// Disposal clears the flag and releases timer1, so no later Tick reaches the view.
        /// </summary>
        private void view_ControlDisposed(object sender, EventArgs e)
        {
            // Cleared before the dispose so any Tick that is already in the message queue falls
            // through the guard in timer1_Tick without touching the view.
            TimerEnabled = false;
            // After this the timer is not restarted anywhere in this class, and TimerEnabled stays
            // false.
            timer1.Dispose();
        }
        /// <summary>
        /// Refreshes the rows of all three port grids from their bound config objects. With the
        /// 2000 ms interval set on load, a change made to a Data or Original config elsewhere shows
        /// up in the grid within about two seconds, or at once after an "all off" click.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Only the flag is checked, not the timer itself, so the manual first call from
            // view_ControlLoad with null sender and arguments runs as long as the flag was set
            // beforehand; neither argument is used.
            if (TimerEnabled)
            {
                // Ports are refreshed in a fixed A, B, C order on the UI thread; each call works
                // only on its own port's grid.
                view.propertiesControlViewPortA_UpdateRows();
                view.propertiesControlViewPortB_UpdateRows();
                view.propertiesControlViewPortC_UpdateRows();
            }
        }
        /// <summary>
        /// Resets port A's editable configuration and redraws that grid at once instead of waiting
        /// up to two seconds for the next tick. Only DataConfigPortA is touched, so the Original
        /// column keeps showing the values it had before.
        /// </summary>
        private void view_buttonAllOffPortAClick(object sender, EventArgs e)
        {
            // Initialize is called with false; what each field becomes is decided inside the
            // config type, and this presenter only calls it and redraws.
            db.DataConfigPortA.Initialize(false);
            
            // Update the Rows collection of the property control
            view.propertiesControlViewPortA_UpdateRows();
        }
        /// <summary>
        /// Same as the port A handler but limited to DataConfigPortB and the port B grid; ports A
        /// and C are left as they are.
        /// </summary>
        private void view_buttonAllOffPortBClick(object sender, EventArgs e)
        {
            // Only the Data object for port B is reset; OriginalConfigPortB, shown in the
            // read-only column, is not touched here.
            db.DataConfigPortB.Initialize(false);
            
            // Update the Rows collection of the property control
            view.propertiesControlViewPortB_UpdateRows();
        }
        /// <summary>
        /// Same as the port A handler but limited to DataConfigPortC and the port C grid; ports A
        /// and B are left as they are.
        /// </summary>
        private void view_buttonAllOffPortCClick(object sender, EventArgs e)
        {
            // Only the Data object for port C is reset; OriginalConfigPortC, shown in the
            // read-only column, is not touched here.
            db.DataConfigPortC.Initialize(false);
            
            // Update the Rows collection of the property control
            view.propertiesControlViewPortC_UpdateRows();
        }
        /// <summary>
        /// Defines the three columns of each port grid in one fixed order: Parameter, Original and
        /// Current. The row builders add each row's items in that same order (label, read-only
        /// Original value, editable Current value), so changing the column order here without
        /// changing the item order would put values under the wrong headers.
        /// </summary>
        private void AddColumnsToPropertyControl()
        {
            // Add Column Names
            view.propertiesControlViewPortA_Columns.Clear();
            // The Parameter column uses a different Add overload from the other two, passing an
            // empty string and no alignment; all three columns pass -2 as the width argument.
            view.propertiesControlViewPortA_Columns.Add("ParameterColumn", "Parameter", "", -2);
            // Headed "Original" but keyed "OptionsColumn"; it holds the second item of each row,
            // the read-only value bound to the port's Original config object.
            view.propertiesControlViewPortA_Columns.Add("OptionsColumn", "Original", -2, HorizontalAlignment.Left);
            // Holds each row's third item, the drop-down bound to the port's Data config object,
            // which is the value the user edits.
            view.propertiesControlViewPortA_Columns.Add("ValueColumn", "Current", -2, HorizontalAlignment.Left);
            
            // Add Column Names
            view.propertiesControlViewPortB_Columns.Add("ParameterColumn", "Parameter", "", -2);
            // Port B gets the same three columns as port A, with the same keys, headers and
            // widths.
            view.propertiesControlViewPortB_Columns.Add("OptionsColumn", "Original", -2, HorizontalAlignment.Left);
            view.propertiesControlViewPortB_Columns.Add("ValueColumn", "Current", -2, HorizontalAlignment.Left);

            // Add Column Names
            view.propertiesControlViewPortC_Columns.Add("ParameterColumn", "Parameter", "", -2);
            // Port C gets the same three columns as ports A and B, with the same keys, headers and
            // widths.
            view.propertiesControlViewPortC_Columns.Add("OptionsColumn", "Original", -2, HorizontalAlignment.Left);
            view.propertiesControlViewPortC_Columns.Add("ValueColumn", "Current", -2, HorizontalAlignment.Left);
        }
        /// <summary>
        /// Builds every row for port A, then adds them to the grid in a fixed grouped order. Six
        /// bold category rows carry only a label, while each setting row carries a label, a
        /// read-only cell bound to OriginalConfigPortA and a drop-down bound to DataConfigPortA,
        /// both using the same property name string. For example, the GGA row binds "sGGARate" on
        /// both objects, so its Original and Current cells show the starting and edited GGA rate
        /// for this port.
        /// </summary>
        private void AddPortARows()
        {
            #region Port A
            // Category 
            CustomRow rowSetup = new CustomRow("Setup", new Font("Tahoma", 9.0f, FontStyle.Bold));
            // Category rows have a single item, so their Original and Current cells stay empty and
            // they act as group headings above the setting rows added after them.
            rowSetup.Items.Add("Setup");

            // Category 
            CustomRow rowDiagnostics = new CustomRow("Diagnostics", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowDiagnostics.Items.Add("Diagnostics");

            // Category 
            CustomRow rowRAIM = new CustomRow("RAIM", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowRAIM.Items.Add("RAIM");

            // Category 
            CustomRow rowPosition = new CustomRow("Position", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowPosition.Items.Add("Position");

            // Category 
            CustomRow rowHeading = new CustomRow("Heading", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowHeading.Items.Add("Heading");

            // Category 
            CustomRow rowRTK = new CustomRow("RTK", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowRTK.Items.Add("RTK");

            // Comm port baudrate
            CustomRow rowBaudRate = new CustomRow("BaudRate");
            // The baud-rate row is the only setting row whose drop-down lists speeds rather than
            // message rates; it is placed under the Setup heading.
            rowBaudRate.Items.Add("Baud Rate");
            // The property is given as a string, so the name must match a member of the config
            // type exactly; a misspelled name is not caught at compile time.
            rowBaudRate.Items.Add(db.OriginalConfigPortA, "sBaudRate", EditMode.ReadOnly,true);
            // Six choices from "4800" to "115200". The strings become the displayed choices, so
            // what the Data object receives from a selection depends on the bound property, not on
            // this presenter.
            rowBaudRate.Items.Add(db.DataConfigPortA, "sBaudRate", EditMode.DropDown, new string[] { "4800", "9600", "19200", "38400", "57600", "115200" },true, true);
            rowBaudRate.ToolTipText = "Serial Port Baud Rate";
            
            // GPGGA Message
            CustomRow rowGGA = new CustomRow("GGA");
            rowGGA.Items.Add("$GPGGA");
            // Every setting row follows this pattern: the read-only cell reads the named property
            // from the Original object, and the drop-down on the next line writes the same
            // property on the Data object.
            rowGGA.Items.Add(db.OriginalConfigPortA, "sGGARate", EditMode.ReadOnly,true);
            // The full rate list has ten entries: "Off", three slower periods (10 s, 5 s, 2 s) and
            // six rates from 1 Hz to 20 Hz. Rows using it let the user choose any of the ten for
            // this message on this port.
            rowGGA.Items.Add(db.DataConfigPortA, "sGGARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGGA.ToolTipText = "Detailed GPS position data";

            // GPGLL
            CustomRow rowGLL = new CustomRow("GLL");
            rowGLL.Items.Add("$GPGLL");
            rowGLL.Items.Add(db.OriginalConfigPortA, "sGLLRate", EditMode.ReadOnly,true);
            rowGLL.Items.Add(db.DataConfigPortA, "sGLLRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGLL.ToolTipText = "Geographic position - lat/long";

            // GPALM
            CustomRow rowALM = new CustomRow("ALM");
            rowALM.Items.Add("$GPALM");
            rowALM.Items.Add(db.OriginalConfigPortA, "sALMRate", EditMode.ReadOnly,true);
            // ALM is offered only as "Off" or "1 Hz", a two-entry list used on every port; the
            // same short list is used for CMR, DFX, ROX, RTCM, PASHR and RD1.
            rowALM.Items.Add(db.DataConfigPortA, "sALMRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowALM.ToolTipText = "GPS almanac data";

            // GPDTM
            CustomRow rowDTM = new CustomRow("DTM");
            rowDTM.Items.Add("$GPDTM");
            rowDTM.Items.Add(db.OriginalConfigPortA, "sDTMRate", EditMode.ReadOnly,true);
            // On port A the DTM drop-down offers the full ten-entry list, while the port B and
            // port C builders offer only "Off" and "1 Hz" for the same property.
            rowDTM.Items.Add(db.DataConfigPortA, "sDTMRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowDTM.ToolTipText = "Datum reference";

            // GPGNS
            CustomRow rowGNS = new CustomRow("GNS");
            rowGNS.Items.Add("$GPGNS");
            rowGNS.Items.Add(db.OriginalConfigPortA, "sGNSRate", EditMode.ReadOnly,true);
            rowGNS.Items.Add(db.DataConfigPortA, "sGNSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGNS.ToolTipText = "Detailed position data from single or combined (GPS, GLONASS) GNSS";

            // GPGRS
            CustomRow rowGRS = new CustomRow("GRS");
            rowGRS.Items.Add("$GPGRS");
            rowGRS.Items.Add(db.OriginalConfigPortA, "sGRSRate", EditMode.ReadOnly,true);
            rowGRS.Items.Add(db.DataConfigPortA, "sGRSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGRS.ToolTipText = "Supports Receiver Autonomous Integrity Monitoring (RAIM)";
            
            // GPGSA
            CustomRow rowGSA = new CustomRow("GSA");
            rowGSA.Items.Add("$GPGSA");
            rowGSA.Items.Add(db.OriginalConfigPortA, "sGSARate", EditMode.ReadOnly,true);
            rowGSA.Items.Add(db.DataConfigPortA, "sGSARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGSA.ToolTipText = "GPS DOP and active satellites";

            // GPGST 
            CustomRow rowGST = new CustomRow("GST");
            rowGST.Items.Add("$GPGST");
            rowGST.Items.Add(db.OriginalConfigPortA, "sGSTRate", EditMode.ReadOnly,true);
            rowGST.Items.Add(db.DataConfigPortA, "sGSTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGST.ToolTipText = "GNSS pseudorange error statistics";

            // GPGSV
            CustomRow rowGSV = new CustomRow("GSV");
            rowGSV.Items.Add("$GPGSV");
            rowGSV.Items.Add(db.OriginalConfigPortA, "sGSVRate", EditMode.ReadOnly,true);
            rowGSV.Items.Add(db.DataConfigPortA, "sGSVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGSV.ToolTipText = "GNSS satellites in view";

            // GPRMC
            CustomRow rowRMC = new CustomRow("RMC");
            rowRMC.Items.Add("$GPRMC");
            rowRMC.Items.Add(db.OriginalConfigPortA, "sRMCRate", EditMode.ReadOnly,true);
            rowRMC.Items.Add(db.DataConfigPortA, "sRMCRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowRMC.ToolTipText = "Recommended min. specific GNSS data";

            // GPRRE
            CustomRow rowRRE = new CustomRow("RRE");
            rowRRE.Items.Add("$GPRRE");
            rowRRE.Items.Add(db.OriginalConfigPortA, "sRRERate", EditMode.ReadOnly,true);
            rowRRE.Items.Add(db.DataConfigPortA, "sRRERate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowRRE.ToolTipText = "Range residual message";

            // GPVTG
            CustomRow rowVTG = new CustomRow("VTG");
            rowVTG.Items.Add("$GPVTG");
            rowVTG.Items.Add(db.OriginalConfigPortA, "sVTGRate", EditMode.ReadOnly,true);
            rowVTG.Items.Add(db.DataConfigPortA, "sVTGRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowVTG.ToolTipText = "COG and ground speed";

            // GPZDA
            CustomRow rowZDA = new CustomRow("ZDA");
            rowZDA.Items.Add("$GPZDA");
            rowZDA.Items.Add(db.OriginalConfigPortA, "sZDARate", EditMode.ReadOnly,true);
            rowZDA.Items.Add(db.DataConfigPortA, "sZDARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowZDA.ToolTipText = "Time and date";

            // HDT
            CustomRow rowHDT = new CustomRow("HDT");
            rowHDT.Items.Add("$GPHDT");
            rowHDT.Items.Add(db.OriginalConfigPortA, "sHDTRate", EditMode.ReadOnly,true);
            rowHDT.Items.Add(db.DataConfigPortA, "sHDTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDT.ToolTipText = "True heading, GPS-derived";

            // HEV
            CustomRow rowHEV = new CustomRow("HEV");
            rowHEV.Items.Add("$GPHEV");
            rowHEV.Items.Add(db.OriginalConfigPortA, "sHEVRate", EditMode.ReadOnly,true);
            rowHEV.Items.Add(db.DataConfigPortA, "sHEVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHEV.ToolTipText = "Heave value in meters";

            // HDG
            CustomRow rowHDG = new CustomRow("HDG");
            rowHDG.Items.Add("$GPHDG");
            rowHDG.Items.Add(db.OriginalConfigPortA, "sHDGRate", EditMode.ReadOnly,true);
            rowHDG.Items.Add(db.DataConfigPortA, "sHDGRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDG.ToolTipText = "Magnetic deviation and variation";

            // HDM
            CustomRow rowHDM = new CustomRow("HDM");
            rowHDM.Items.Add("$GPHDM");
            rowHDM.Items.Add(db.OriginalConfigPortA, "sHDMRate", EditMode.ReadOnly,true);
            rowHDM.Items.Add(db.DataConfigPortA, "sHDMRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDM.ToolTipText = "Magnetic heading of the vessel derived from the true heading calculated";

            // ROT
            CustomRow rowROT = new CustomRow("ROT");
            rowROT.Items.Add("$GPROT");
            rowROT.Items.Add(db.OriginalConfigPortA, "sROTRate", EditMode.ReadOnly,true);
            rowROT.Items.Add(db.DataConfigPortA, "sROTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowROT.ToolTipText = "Rate of turn";

            // HPR
            CustomRow rowHPR = new CustomRow("HPR");
            // The label here is "$PSAT,HPR" while the row key and property use "HPR"; the label is
            // only shown text, and binding goes by the property name.
            rowHPR.Items.Add("$PSAT,HPR");
            rowHPR.Items.Add(db.OriginalConfigPortA, "sHPRRate", EditMode.ReadOnly,true);
            rowHPR.Items.Add(db.DataConfigPortA, "sHPRRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHPR.ToolTipText = "Heading, pitch, roll, and time in single message (proprietary";

            // GLGSV
            CustomRow rowGLGSV = new CustomRow("GLGSV");
            // Built on every call, but this row and the GNGNS and GNGSA rows below are only added
            // to the grid when db.AuthorizedGLONASS is true.
            rowGLGSV.Items.Add("$GLGSV");
            rowGLGSV.Items.Add(db.OriginalConfigPortA, "sGLGSVRate", EditMode.ReadOnly,true);
            rowGLGSV.Items.Add(db.DataConfigPortA, "sGLGSVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // GNGNS
            CustomRow rowGNGNS = new CustomRow("GNGNS");
            rowGNGNS.Items.Add("$GNGNS");
            rowGNGNS.Items.Add(db.OriginalConfigPortA, "sGNGNSRate", EditMode.ReadOnly,true);
            rowGNGNS.Items.Add(db.DataConfigPortA, "sGNGNSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // GNGSA
            CustomRow rowGNGSA = new CustomRow("GNGSA");
            rowGNGSA.Items.Add("$GNGSA");
            rowGNGSA.Items.Add(db.OriginalConfigPortA, "sGNGSARate", EditMode.ReadOnly,true);
            rowGNGSA.Items.Add(db.DataConfigPortA, "sGNGSARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // CMR
            CustomRow rowCMR = new CustomRow("CMR");
            rowCMR.Items.Add("$CMR");
            rowCMR.Items.Add(db.OriginalConfigPortA, "sCMRRate", EditMode.ReadOnly,true);
            // This row and the DFX, ROX and RTCM rows below have no tooltip set; they are placed
            // under the RTK heading when the rows are added.
            rowCMR.Items.Add(db.DataConfigPortA, "sCMRRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // DFX
            CustomRow rowDFX = new CustomRow("DFX");
            rowDFX.Items.Add("$DFX");
            rowDFX.Items.Add(db.OriginalConfigPortA, "sDFXRate", EditMode.ReadOnly,true);
            rowDFX.Items.Add(db.DataConfigPortA, "sDFXRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // ROX
            CustomRow rowROX = new CustomRow("ROX");
            rowROX.Items.Add("$ROX");
            rowROX.Items.Add(db.OriginalConfigPortA, "sROXRate", EditMode.ReadOnly,true);
            rowROX.Items.Add(db.DataConfigPortA, "sROXRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // RTCM3
            CustomRow rowRTCM3 = new CustomRow("RTCM");
            // The row key is "RTCM" and the label "$RTCM", but the bound property is "sRTCM3Rate",
            // so a search by key and a search by property name will not match the same text.
            rowRTCM3.Items.Add("$RTCM");
            rowRTCM3.Items.Add(db.OriginalConfigPortA, "sRTCM3Rate", EditMode.ReadOnly,true);
            rowRTCM3.Items.Add(db.DataConfigPortA, "sRTCM3Rate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // PASHR
            CustomRow rowPASHR = new CustomRow("PASHR");
            rowPASHR.Items.Add("$PASHR");
            rowPASHR.Items.Add(db.OriginalConfigPortA, "sPASHRRate", EditMode.ReadOnly,true);
            rowPASHR.Items.Add(db.DataConfigPortA, "sPASHRRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // $PTSS1
            CustomRow rowPTSS1 = new CustomRow("PTSS1");
            rowPTSS1.Items.Add("$PTSS1");
            rowPTSS1.Items.Add(db.OriginalConfigPortA, "sPTSS1Rate", EditMode.ReadOnly,true);
            // PTSS1 uses the full ten-entry rate list, unlike PASHR just above, which is limited
            // to "Off" and "1 Hz"; both are placed under the Heading heading.
            rowPTSS1.Items.Add(db.DataConfigPortA, "sPTSS1Rate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // RD1
            CustomRow rowRD1 = new CustomRow("RD1");
            rowRD1.Items.Add("$RD1");
            rowRD1.Items.Add(db.OriginalConfigPortA, "sRD1Rate", EditMode.ReadOnly,true);
            rowRD1.Items.Add(db.DataConfigPortA, "sRD1Rate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowRD1.ToolTipText = "SBAS diagnostic information";

            // Add rows to property control
            view.propertiesControlViewPortA_Rows.Add(rowSetup);
            // Rows appear in the grid in the order they are added here, not the order they were
            // created above. The first group is the Setup heading followed by the baud-rate row.
            view.propertiesControlViewPortA_Rows.Add(rowBaudRate);

            // Diagnostics group: heading plus eight rows (ALM, DTM, GSA, GST, GSV, RRE, ZDA, RD1).
            // RD1 is created last above but added here under Diagnostics.
            view.propertiesControlViewPortA_Rows.Add(rowDiagnostics);
            view.propertiesControlViewPortA_Rows.Add(rowALM);
            view.propertiesControlViewPortA_Rows.Add(rowDTM);
            view.propertiesControlViewPortA_Rows.Add(rowGSA);
            view.propertiesControlViewPortA_Rows.Add(rowGST);
            view.propertiesControlViewPortA_Rows.Add(rowGSV);
            view.propertiesControlViewPortA_Rows.Add(rowRRE);
            view.propertiesControlViewPortA_Rows.Add(rowZDA);
            view.propertiesControlViewPortA_Rows.Add(rowRD1);

            // Position group: heading plus GGA, GLL, GNS, RMC and VTG, followed by the three
            // GLONASS rows when authorized.
            view.propertiesControlViewPortA_Rows.Add(rowPosition);
            view.propertiesControlViewPortA_Rows.Add(rowGGA);
            view.propertiesControlViewPortA_Rows.Add(rowGLL);
            view.propertiesControlViewPortA_Rows.Add(rowGNS);
            view.propertiesControlViewPortA_Rows.Add(rowRMC);
            view.propertiesControlViewPortA_Rows.Add(rowVTG);
            // With the flag set all 36 rows built above are added; without it 33 are, and the
            // GLGSV, GNGNS and GNGSA rows are discarded. Count for the flag set: 2 Setup + 9
            // Diagnostics + 9 Position + 2 RAIM + 9 Heading + 5 RTK = 36.
            if (db.AuthorizedGLONASS)
            {
                view.propertiesControlViewPortA_Rows.Add(rowGLGSV);
                view.propertiesControlViewPortA_Rows.Add(rowGNGNS);
                view.propertiesControlViewPortA_Rows.Add(rowGNGSA);
            }

            // RAIM group: the heading and the single GRS row.
            view.propertiesControlViewPortA_Rows.Add(rowRAIM);
            view.propertiesControlViewPortA_Rows.Add(rowGRS);

            // Heading group: heading plus HDG, HDM, HEV, HDT, ROT, PASHR, PTSS1 and HPR, eight
            // setting rows in all.
            view.propertiesControlViewPortA_Rows.Add(rowHeading);
            view.propertiesControlViewPortA_Rows.Add(rowHDG);
            view.propertiesControlViewPortA_Rows.Add(rowHDM);
            view.propertiesControlViewPortA_Rows.Add(rowHEV);
            view.propertiesControlViewPortA_Rows.Add(rowHDT);
            view.propertiesControlViewPortA_Rows.Add(rowROT);
            // PASHR and PTSS1 carry no tooltip, unlike the other setting rows of this group.
            view.propertiesControlViewPortA_Rows.Add(rowPASHR);
            view.propertiesControlViewPortA_Rows.Add(rowPTSS1);
            view.propertiesControlViewPortA_Rows.Add(rowHPR);

            // RTK group, the last one: heading plus CMR, DFX, ROX and RTCM, all limited to "Off"
            // or "1 Hz".
            view.propertiesControlViewPortA_Rows.Add(rowRTK);
            view.propertiesControlViewPortA_Rows.Add(rowCMR);
            view.propertiesControlViewPortA_Rows.Add(rowDFX);
            view.propertiesControlViewPortA_Rows.Add(rowROX);
            view.propertiesControlViewPortA_Rows.Add(rowRTCM3);
            #endregion
        }
        /// <summary>
        /// Builds port B's rows with the same keys, labels, tooltips, grouping and GLONASS
        /// condition as port A, but binds to OriginalConfigPortB and DataConfigPortB. The one
        /// difference in content is the DTM drop-down, which offers only "Off" and "1 Hz" here.
        /// Changes to the row layout have to be repeated in all three builders to keep the grids
        /// matching.
        /// </summary>
        private void AddPortBRows()
        {
            #region Port B
            // Category 
            CustomRow rowSetup = new CustomRow("Setup", new Font("Tahoma", 9.0f, FontStyle.Bold));
            // Each builder creates its own CustomRow and Font objects, so no row instance is
            // shared between the grids of two ports.
            rowSetup.Items.Add("Setup");

            // Category 
            CustomRow rowDiagnostics = new CustomRow("Diagnostics", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowDiagnostics.Items.Add("Diagnostics");

            // Category 
            CustomRow rowRAIM = new CustomRow("RAIM", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowRAIM.Items.Add("RAIM");

            // Category 
            CustomRow rowPosition = new CustomRow("Position", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowPosition.Items.Add("Position");

            // Category 
            CustomRow rowHeading = new CustomRow("Heading", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowHeading.Items.Add("Heading");

            // Category 
            CustomRow rowRTK = new CustomRow("RTK", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowRTK.Items.Add("RTK");

            // Comm port baudrate
            CustomRow rowBaudRate = new CustomRow("BaudRate");
            rowBaudRate.Items.Add("Baud Rate");
            // Reads sBaudRate from port B's Original object; the Current cell on the next line
            // edits the same property on port B's Data object, independent of ports A and C.
            rowBaudRate.Items.Add(db.OriginalConfigPortB, "sBaudRate", EditMode.ReadOnly,true);
            rowBaudRate.Items.Add(db.DataConfigPortB, "sBaudRate", EditMode.DropDown, new string[] { "4800", "9600", "19200", "38400", "57600", "115200" },true, true);
            rowBaudRate.ToolTipText = "Serial Port Baud Rate";
            
            // GPGGA Message
            CustomRow rowGGA = new CustomRow("GGA");
            rowGGA.Items.Add("$GPGGA");
            rowGGA.Items.Add(db.OriginalConfigPortB, "sGGARate", EditMode.ReadOnly,true);
            rowGGA.Items.Add(db.DataConfigPortB, "sGGARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGGA.ToolTipText = "Detailed GPS position data";

            // GPGLL
            CustomRow rowGLL = new CustomRow("GLL");
            rowGLL.Items.Add("$GPGLL");
            rowGLL.Items.Add(db.OriginalConfigPortB, "sGLLRate", EditMode.ReadOnly,true);
            rowGLL.Items.Add(db.DataConfigPortB, "sGLLRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGLL.ToolTipText = "Geographic position - lat/long";

            // GPALM
            CustomRow rowALM = new CustomRow("ALM");
            rowALM.Items.Add("$GPALM");
            rowALM.Items.Add(db.OriginalConfigPortB, "sALMRate", EditMode.ReadOnly,true);
            rowALM.Items.Add(db.DataConfigPortB, "sALMRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowALM.ToolTipText = "GPS almanac data";

            // GPDTM
            CustomRow rowDTM = new CustomRow("DTM");
            rowDTM.Items.Add("$GPDTM");
            rowDTM.Items.Add(db.OriginalConfigPortB, "sDTMRate", EditMode.ReadOnly,true);
            // Two-entry list for DTM on port B, where port A uses the ten-entry list; a value
            // chosen on port A outside "Off" or "1 Hz" has no matching choice here.
            rowDTM.Items.Add(db.DataConfigPortB, "sDTMRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowDTM.ToolTipText = "Datum reference";

            // GPGNS
            CustomRow rowGNS = new CustomRow("GNS");
            rowGNS.Items.Add("$GPGNS");
            rowGNS.Items.Add(db.OriginalConfigPortB, "sGNSRate", EditMode.ReadOnly,true);
            rowGNS.Items.Add(db.DataConfigPortB, "sGNSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGNS.ToolTipText = "Detailed position data from single or combined (GPS, GLONASS) GNSS";

            // GPGRS
            CustomRow rowGRS = new CustomRow("GRS");
            rowGRS.Items.Add("$GPGRS");
            rowGRS.Items.Add(db.OriginalConfigPortB, "sGRSRate", EditMode.ReadOnly,true);
            rowGRS.Items.Add(db.DataConfigPortB, "sGRSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGRS.ToolTipText = "Supports Receiver Autonomous Integrity Monitoring (RAIM)";

            // GPGSA
            CustomRow rowGSA = new CustomRow("GSA");
            rowGSA.Items.Add("$GPGSA");
            rowGSA.Items.Add(db.OriginalConfigPortB, "sGSARate", EditMode.ReadOnly,true);
            rowGSA.Items.Add(db.DataConfigPortB, "sGSARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGSA.ToolTipText = "GPS DOP and active satellites";

            // GPGST 
            CustomRow rowGST = new CustomRow("GST");
            rowGST.Items.Add("$GPGST");
            rowGST.Items.Add(db.OriginalConfigPortB, "sGSTRate", EditMode.ReadOnly,true);
            rowGST.Items.Add(db.DataConfigPortB, "sGSTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGST.ToolTipText = "GNSS pseudorange error statistics";

            // GPGSV
            CustomRow rowGSV = new CustomRow("GSV");
            rowGSV.Items.Add("$GPGSV");
            rowGSV.Items.Add(db.OriginalConfigPortB, "sGSVRate", EditMode.ReadOnly,true);
            rowGSV.Items.Add(db.DataConfigPortB, "sGSVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGSV.ToolTipText = "GNSS satellites in view";

            // GPRMC
            CustomRow rowRMC = new CustomRow("RMC");
            rowRMC.Items.Add("$GPRMC");
            rowRMC.Items.Add(db.OriginalConfigPortB, "sRMCRate", EditMode.ReadOnly,true);
            rowRMC.Items.Add(db.DataConfigPortB, "sRMCRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowRMC.ToolTipText = "Recommended min. specific GNSS data";

            // GPRRE
            CustomRow rowRRE = new CustomRow("RRE");
            rowRRE.Items.Add("$GPRRE");
            rowRRE.Items.Add(db.OriginalConfigPortB, "sRRERate", EditMode.ReadOnly,true);
            rowRRE.Items.Add(db.DataConfigPortB, "sRRERate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowRRE.ToolTipText = "Range residual message";

            // GPVTG
            CustomRow rowVTG = new CustomRow("VTG");
            rowVTG.Items.Add("$GPVTG");
            rowVTG.Items.Add(db.OriginalConfigPortB, "sVTGRate", EditMode.ReadOnly,true);
            rowVTG.Items.Add(db.DataConfigPortB, "sVTGRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowVTG.ToolTipText = "COG and ground speed";

            // GPZDA
            CustomRow rowZDA = new CustomRow("ZDA");
            rowZDA.Items.Add("$GPZDA");
            rowZDA.Items.Add(db.OriginalConfigPortB, "sZDARate", EditMode.ReadOnly,true);
            rowZDA.Items.Add(db.DataConfigPortB, "sZDARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowZDA.ToolTipText = "Time and date";

            // HDT
            CustomRow rowHDT = new CustomRow("HDT");
            rowHDT.Items.Add("$GPHDT");
            rowHDT.Items.Add(db.OriginalConfigPortB, "sHDTRate", EditMode.ReadOnly,true);
            rowHDT.Items.Add(db.DataConfigPortB, "sHDTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDT.ToolTipText = "True heading, GPS-derived";

            // HEV
            CustomRow rowHEV = new CustomRow("HEV");
            rowHEV.Items.Add("$GPHEV");
            rowHEV.Items.Add(db.OriginalConfigPortB, "sHEVRate", EditMode.ReadOnly,true);
            rowHEV.Items.Add(db.DataConfigPortB, "sHEVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHEV.ToolTipText = "Heave value in meters";

            // HDG
            CustomRow rowHDG = new CustomRow("HDG");
            rowHDG.Items.Add("$GPHDG");
            rowHDG.Items.Add(db.OriginalConfigPortB, "sHDGRate", EditMode.ReadOnly,true);
            rowHDG.Items.Add(db.DataConfigPortB, "sHDGRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDG.ToolTipText = "Magnetic deviation and variation";

            // HDM
            CustomRow rowHDM = new CustomRow("HDM");
            rowHDM.Items.Add("$GPHDM");
            rowHDM.Items.Add(db.OriginalConfigPortB, "sHDMRate", EditMode.ReadOnly,true);
            rowHDM.Items.Add(db.DataConfigPortB, "sHDMRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDM.ToolTipText = "Magnetic heading of the vessel derived from the true heading calculated";

            // ROT
            CustomRow rowROT = new CustomRow("ROT");
            rowROT.Items.Add("$GPROT");
            rowROT.Items.Add(db.OriginalConfigPortB, "sROTRate", EditMode.ReadOnly,true);
            rowROT.Items.Add(db.DataConfigPortB, "sROTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowROT.ToolTipText = "Rate of turn";

            // HPR
            CustomRow rowHPR = new CustomRow("HPR");
            rowHPR.Items.Add("$PSAT,HPR");
            rowHPR.Items.Add(db.OriginalConfigPortB, "sHPRRate", EditMode.ReadOnly,true);
            rowHPR.Items.Add(db.DataConfigPortB, "sHPRRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHPR.ToolTipText = "Heading, pitch, roll, and time in single message (proprietary";

            // GLGSV
            CustomRow rowGLGSV = new CustomRow("GLGSV");
            rowGLGSV.Items.Add("$GLGSV");
            rowGLGSV.Items.Add(db.OriginalConfigPortB, "sGLGSVRate", EditMode.ReadOnly,true);
            // Created for every build, but shown only when the GLONASS condition below holds.
            rowGLGSV.Items.Add(db.DataConfigPortB, "sGLGSVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // GNGNS
            CustomRow rowGNGNS = new CustomRow("GNGNS");
            rowGNGNS.Items.Add("$GNGNS");
            rowGNGNS.Items.Add(db.OriginalConfigPortB, "sGNGNSRate", EditMode.ReadOnly,true);
            rowGNGNS.Items.Add(db.DataConfigPortB, "sGNGNSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // GNGSA
            CustomRow rowGNGSA = new CustomRow("GNGSA");
            rowGNGSA.Items.Add("$GNGSA");
            rowGNGSA.Items.Add(db.OriginalConfigPortB, "sGNGSARate", EditMode.ReadOnly,true);
            rowGNGSA.Items.Add(db.DataConfigPortB, "sGNGSARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // CMR
            CustomRow rowCMR = new CustomRow("CMR");
            rowCMR.Items.Add("$CMR");
            rowCMR.Items.Add(db.OriginalConfigPortB, "sCMRRate", EditMode.ReadOnly,true);
            rowCMR.Items.Add(db.DataConfigPortB, "sCMRRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // DFX
            CustomRow rowDFX = new CustomRow("DFX");
            rowDFX.Items.Add("$DFX");
            rowDFX.Items.Add(db.OriginalConfigPortB, "sDFXRate", EditMode.ReadOnly,true);
            rowDFX.Items.Add(db.DataConfigPortB, "sDFXRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // ROX
            CustomRow rowROX = new CustomRow("ROX");
            rowROX.Items.Add("$ROX");
            rowROX.Items.Add(db.OriginalConfigPortB, "sROXRate", EditMode.ReadOnly,true);
            rowROX.Items.Add(db.DataConfigPortB, "sROXRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // RTCM3
            CustomRow rowRTCM3 = new CustomRow("RTCM");
            rowRTCM3.Items.Add("$RTCM");
            rowRTCM3.Items.Add(db.OriginalConfigPortB, "sRTCM3Rate", EditMode.ReadOnly,true);
            rowRTCM3.Items.Add(db.DataConfigPortB, "sRTCM3Rate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // PASHR
            CustomRow rowPASHR = new CustomRow("PASHR");
            rowPASHR.Items.Add("$PASHR");
            rowPASHR.Items.Add(db.OriginalConfigPortB, "sPASHRRate", EditMode.ReadOnly,true);
            rowPASHR.Items.Add(db.DataConfigPortB, "sPASHRRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // $PTSS1
            CustomRow rowPTSS1 = new CustomRow("PTSS1");
            rowPTSS1.Items.Add("$PTSS1");
            rowPTSS1.Items.Add(db.OriginalConfigPortB, "sPTSS1Rate", EditMode.ReadOnly,true);
            rowPTSS1.Items.Add(db.DataConfigPortB, "sPTSS1Rate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // RD1
            CustomRow rowRD1 = new CustomRow("RD1");
            rowRD1.Items.Add("$RD1");
            rowRD1.Items.Add(db.OriginalConfigPortB, "sRD1Rate", EditMode.ReadOnly,true);
            rowRD1.Items.Add(db.DataConfigPortB, "sRD1Rate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowRD1.ToolTipText = "SBAS diagnostic information";

            // Add rows to property control
            view.propertiesControlViewPortB_Rows.Add(rowSetup);
            // Added in the same order as port A, so the same setting sits at the same position in
            // all three grids.
            view.propertiesControlViewPortB_Rows.Add(rowBaudRate);

            view.propertiesControlViewPortB_Rows.Add(rowDiagnostics);
            view.propertiesControlViewPortB_Rows.Add(rowALM);
            view.propertiesControlViewPortB_Rows.Add(rowDTM);
            view.propertiesControlViewPortB_Rows.Add(rowGSA);
            view.propertiesControlViewPortB_Rows.Add(rowGST);
            view.propertiesControlViewPortB_Rows.Add(rowGSV);
            view.propertiesControlViewPortB_Rows.Add(rowRRE);
            view.propertiesControlViewPortB_Rows.Add(rowZDA);
            view.propertiesControlViewPortB_Rows.Add(rowRD1);

            view.propertiesControlViewPortB_Rows.Add(rowPosition);
            view.propertiesControlViewPortB_Rows.Add(rowGGA);
            view.propertiesControlViewPortB_Rows.Add(rowGLL);
            view.propertiesControlViewPortB_Rows.Add(rowGNS);
            view.propertiesControlViewPortB_Rows.Add(rowRMC);
            view.propertiesControlViewPortB_Rows.Add(rowVTG);
            // Same check as for port A, read again at this point; all three ports see the same
            // value of the flag within one call to AddRowsToPropertyControl.
            if (db.AuthorizedGLONASS)
            {
                view.propertiesControlViewPortB_Rows.Add(rowGLGSV);
                view.propertiesControlViewPortB_Rows.Add(rowGNGNS);
                view.propertiesControlViewPortB_Rows.Add(rowGNGSA);
            }
            // Port B's add sequence continues with RAIM, Heading and RTK exactly as for port A;
            // with the flag set it adds 36 rows, otherwise 33.
            view.propertiesControlViewPortB_Rows.Add(rowRAIM);
            view.propertiesControlViewPortB_Rows.Add(rowGRS);

            view.propertiesControlViewPortB_Rows.Add(rowHeading);
            view.propertiesControlViewPortB_Rows.Add(rowHDG);
            view.propertiesControlViewPortB_Rows.Add(rowHDM);
            view.propertiesControlViewPortB_Rows.Add(rowHEV);
            view.propertiesControlViewPortB_Rows.Add(rowHDT);
            view.propertiesControlViewPortB_Rows.Add(rowROT);
            view.propertiesControlViewPortB_Rows.Add(rowPASHR);
            view.propertiesControlViewPortB_Rows.Add(rowPTSS1);
            view.propertiesControlViewPortB_Rows.Add(rowHPR);

            view.propertiesControlViewPortB_Rows.Add(rowRTK);
            view.propertiesControlViewPortB_Rows.Add(rowCMR);
            view.propertiesControlViewPortB_Rows.Add(rowDFX);
            view.propertiesControlViewPortB_Rows.Add(rowROX);
            view.propertiesControlViewPortB_Rows.Add(rowRTCM3);
            #endregion
        }
        /// <summary>
        /// Builds port C's rows, matching port B in every row and list, including the two-entry DTM
        /// drop-down, and binds them to OriginalConfigPortC and DataConfigPortC.
        /// </summary>
        private void AddPortCRows()
        {
            #region Port C
            // Category 
            CustomRow rowSetup = new CustomRow("Setup", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowSetup.Items.Add("Setup");

            // Category 
            CustomRow rowDiagnostics = new CustomRow("Diagnostics", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowDiagnostics.Items.Add("Diagnostics");

            // Category 
            CustomRow rowRAIM = new CustomRow("RAIM", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowRAIM.Items.Add("RAIM");

            // Category 
            CustomRow rowPosition = new CustomRow("Position", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowPosition.Items.Add("Position");

            // Category 
            CustomRow rowHeading = new CustomRow("Heading", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowHeading.Items.Add("Heading");

            // Category 
            CustomRow rowRTK = new CustomRow("RTK", new Font("Tahoma", 9.0f, FontStyle.Bold));
            rowRTK.Items.Add("RTK");

            // Comm port baudrate
            CustomRow rowBaudRate = new CustomRow("BaudRate");
            rowBaudRate.Items.Add("Baud Rate");
            // Reads sBaudRate from port C's Original object; the Current cell on the next line
            // edits the same property on port C's Data object.
            rowBaudRate.Items.Add(db.OriginalConfigPortC, "sBaudRate", EditMode.ReadOnly,true);
            rowBaudRate.Items.Add(db.DataConfigPortC, "sBaudRate", EditMode.DropDown, new string[] { "4800", "9600", "19200", "38400", "57600", "115200" },true, true);
            rowBaudRate.ToolTipText = "Serial Port Baud Rate";
            
            // GPGGA Message
            CustomRow rowGGA = new CustomRow("GGA");
            rowGGA.Items.Add("$GPGGA");
            rowGGA.Items.Add(db.OriginalConfigPortC, "sGGARate", EditMode.ReadOnly,true);
            rowGGA.Items.Add(db.DataConfigPortC, "sGGARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGGA.ToolTipText = "Detailed GPS position data";

            // GPGLL
            CustomRow rowGLL = new CustomRow("GLL");
            rowGLL.Items.Add("$GPGLL");
            rowGLL.Items.Add(db.OriginalConfigPortC, "sGLLRate", EditMode.ReadOnly,true);
            rowGLL.Items.Add(db.DataConfigPortC, "sGLLRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGLL.ToolTipText = "Geographic position - lat/long";

            // GPALM
            CustomRow rowALM = new CustomRow("ALM");
            rowALM.Items.Add("$GPALM");
            rowALM.Items.Add(db.OriginalConfigPortC, "sALMRate", EditMode.ReadOnly,true);
            rowALM.Items.Add(db.DataConfigPortC, "sALMRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowALM.ToolTipText = "GPS almanac data";

            // GPDTM
            CustomRow rowDTM = new CustomRow("DTM");
            rowDTM.Items.Add("$GPDTM");
            rowDTM.Items.Add(db.OriginalConfigPortC, "sDTMRate", EditMode.ReadOnly,true);
            // Two-entry list for DTM on port C, the same as port B and shorter than port A's ten
            // entries.
            rowDTM.Items.Add(db.DataConfigPortC, "sDTMRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowDTM.ToolTipText = "Datum reference";

            // GPGNS
            CustomRow rowGNS = new CustomRow("GNS");
            rowGNS.Items.Add("$GPGNS");
            rowGNS.Items.Add(db.OriginalConfigPortC, "sGNSRate", EditMode.ReadOnly,true);
            rowGNS.Items.Add(db.DataConfigPortC, "sGNSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGNS.ToolTipText = "Detailed position data from single or combined (GPS, GLONASS) GNSS";

            // GPGRS
            CustomRow rowGRS = new CustomRow("GRS");
            rowGRS.Items.Add("$GPGRS");
            rowGRS.Items.Add(db.OriginalConfigPortC, "sGRSRate", EditMode.ReadOnly,true);
            rowGRS.Items.Add(db.DataConfigPortC, "sGRSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGRS.ToolTipText = "Supports Receiver Autonomous Integrity Monitoring (RAIM)";
            
            // GPGSA
            CustomRow rowGSA = new CustomRow("GSA");
            rowGSA.Items.Add("$GPGSA");
            rowGSA.Items.Add(db.OriginalConfigPortC, "sGSARate", EditMode.ReadOnly,true);
            rowGSA.Items.Add(db.DataConfigPortC, "sGSARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGSA.ToolTipText = "GPS DOP and active satellites";

            // GPGST 
            CustomRow rowGST = new CustomRow("GST");
            rowGST.Items.Add("$GPGST");
            rowGST.Items.Add(db.OriginalConfigPortC, "sGSTRate", EditMode.ReadOnly,true);
            rowGST.Items.Add(db.DataConfigPortC, "sGSTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGST.ToolTipText = "GNSS pseudorange error statistics";

            // GPGSV
            CustomRow rowGSV = new CustomRow("GSV");
            rowGSV.Items.Add("$GPGSV");
            rowGSV.Items.Add(db.OriginalConfigPortC, "sGSVRate", EditMode.ReadOnly,true);
            rowGSV.Items.Add(db.DataConfigPortC, "sGSVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowGSV.ToolTipText = "GNSS satellites in view";

            // GPRMC
            CustomRow rowRMC = new CustomRow("RMC");
            rowRMC.Items.Add("$GPRMC");
            rowRMC.Items.Add(db.OriginalConfigPortC, "sRMCRate", EditMode.ReadOnly,true);
            rowRMC.Items.Add(db.DataConfigPortC, "sRMCRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowRMC.ToolTipText = "Recommended min. specific GNSS data";

            // GPRRE
            CustomRow rowRRE = new CustomRow("RRE");
            rowRRE.Items.Add("$GPRRE");
            rowRRE.Items.Add(db.OriginalConfigPortC, "sRRERate", EditMode.ReadOnly,true);
            rowRRE.Items.Add(db.DataConfigPortC, "sRRERate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowRRE.ToolTipText = "Range residual message";

            // GPVTG
            CustomRow rowVTG = new CustomRow("VTG");
            rowVTG.Items.Add("$GPVTG");
            rowVTG.Items.Add(db.OriginalConfigPortC, "sVTGRate", EditMode.ReadOnly,true);
            rowVTG.Items.Add(db.DataConfigPortC, "sVTGRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowVTG.ToolTipText = "COG and ground speed";

            // GPZDA
            CustomRow rowZDA = new CustomRow("ZDA");
            rowZDA.Items.Add("$GPZDA");
            rowZDA.Items.Add(db.OriginalConfigPortC, "sZDARate", EditMode.ReadOnly,true);
            rowZDA.Items.Add(db.DataConfigPortC, "sZDARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowZDA.ToolTipText = "Time and date";

            // HDT
            CustomRow rowHDT = new CustomRow("HDT");
            rowHDT.Items.Add("$GPHDT");
            rowHDT.Items.Add(db.OriginalConfigPortC, "sHDTRate", EditMode.ReadOnly,true);
            rowHDT.Items.Add(db.DataConfigPortC, "sHDTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDT.ToolTipText = "True heading, GPS-derived";

            // HEV
            CustomRow rowHEV = new CustomRow("HEV");
            rowHEV.Items.Add("$GPHEV");
            rowHEV.Items.Add(db.OriginalConfigPortC, "sHEVRate", EditMode.ReadOnly,true);
            rowHEV.Items.Add(db.DataConfigPortC, "sHEVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHEV.ToolTipText = "Heave value in meters";

            // HDG
            CustomRow rowHDG = new CustomRow("HDG");
            rowHDG.Items.Add("$GPHDG");
            rowHDG.Items.Add(db.OriginalConfigPortC, "sHDGRate", EditMode.ReadOnly,true);
            rowHDG.Items.Add(db.DataConfigPortC, "sHDGRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDG.ToolTipText = "Magnetic deviation and variation";

            // HDM
            CustomRow rowHDM = new CustomRow("HDM");
            rowHDM.Items.Add("$GPHDM");
            rowHDM.Items.Add(db.OriginalConfigPortC, "sHDMRate", EditMode.ReadOnly,true);
            rowHDM.Items.Add(db.DataConfigPortC, "sHDMRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHDM.ToolTipText = "Magnetic heading of the vessel derived from the true heading calculated";

            // ROT
            CustomRow rowROT = new CustomRow("ROT");
            rowROT.Items.Add("$GPROT");
            rowROT.Items.Add(db.OriginalConfigPortC, "sROTRate", EditMode.ReadOnly,true);
            rowROT.Items.Add(db.DataConfigPortC, "sROTRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowROT.ToolTipText = "Rate of turn";

            // HPR
            CustomRow rowHPR = new CustomRow("HPR");
            rowHPR.Items.Add("$PSAT,HPR");
            rowHPR.Items.Add(db.OriginalConfigPortC, "sHPRRate", EditMode.ReadOnly,true);
            rowHPR.Items.Add(db.DataConfigPortC, "sHPRRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);
            rowHPR.ToolTipText = "Heading, pitch, roll, and time in single message (proprietary";

            // GLGSV
            CustomRow rowGLGSV = new CustomRow("GLGSV");
            rowGLGSV.Items.Add("$GLGSV");
            rowGLGSV.Items.Add(db.OriginalConfigPortC, "sGLGSVRate", EditMode.ReadOnly,true);
            rowGLGSV.Items.Add(db.DataConfigPortC, "sGLGSVRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // GNGNS
            CustomRow rowGNGNS = new CustomRow("GNGNS");
            rowGNGNS.Items.Add("$GNGNS");
            rowGNGNS.Items.Add(db.OriginalConfigPortC, "sGNGNSRate", EditMode.ReadOnly,true);
            rowGNGNS.Items.Add(db.DataConfigPortC, "sGNGNSRate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // GNGSA
            CustomRow rowGNGSA = new CustomRow("GNGSA");
            rowGNGSA.Items.Add("$GNGSA");
            rowGNGSA.Items.Add(db.OriginalConfigPortC, "sGNGSARate", EditMode.ReadOnly,true);
            rowGNGSA.Items.Add(db.DataConfigPortC, "sGNGSARate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // CMR
            CustomRow rowCMR = new CustomRow("CMR");
            rowCMR.Items.Add("$CMR");
            rowCMR.Items.Add(db.OriginalConfigPortC, "sCMRRate", EditMode.ReadOnly,true);
            rowCMR.Items.Add(db.DataConfigPortC, "sCMRRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // DFX
            CustomRow rowDFX = new CustomRow("DFX");
            rowDFX.Items.Add("$DFX");
            rowDFX.Items.Add(db.OriginalConfigPortC, "sDFXRate", EditMode.ReadOnly,true);
            rowDFX.Items.Add(db.DataConfigPortC, "sDFXRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // ROX
            CustomRow rowROX = new CustomRow("ROX");
            rowROX.Items.Add("$ROX");
            rowROX.Items.Add(db.OriginalConfigPortC, "sROXRate", EditMode.ReadOnly,true);
            rowROX.Items.Add(db.DataConfigPortC, "sROXRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // RTCM3
            CustomRow rowRTCM3 = new CustomRow("RTCM");
            rowRTCM3.Items.Add("$RTCM");
            rowRTCM3.Items.Add(db.OriginalConfigPortC, "sRTCM3Rate", EditMode.ReadOnly,true);
            rowRTCM3.Items.Add(db.DataConfigPortC, "sRTCM3Rate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // PASHR
            CustomRow rowPASHR = new CustomRow("PASHR");
            rowPASHR.Items.Add("$PASHR");
            rowPASHR.Items.Add(db.OriginalConfigPortC, "sPASHRRate", EditMode.ReadOnly,true);
            rowPASHR.Items.Add(db.DataConfigPortC, "sPASHRRate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);

            // $PTSS1
            CustomRow rowPTSS1 = new CustomRow("PTSS1");
            rowPTSS1.Items.Add("$PTSS1");
            rowPTSS1.Items.Add(db.OriginalConfigPortC, "sPTSS1Rate", EditMode.ReadOnly,true);
            rowPTSS1.Items.Add(db.DataConfigPortC, "sPTSS1Rate", EditMode.DropDown, new string[] { "Off", "10 sec", "5 sec", "2 sec", "1 Hz", "2 Hz", "4 Hz", "5 Hz", "10 Hz", "20 Hz" },true, true);

            // RD1
            CustomRow rowRD1 = new CustomRow("RD1");
            rowRD1.Items.Add("$RD1");
            rowRD1.Items.Add(db.OriginalConfigPortC, "sRD1Rate", EditMode.ReadOnly,true);
            rowRD1.Items.Add(db.DataConfigPortC, "sRD1Rate", EditMode.DropDown, new string[] { "Off", "1 Hz" },true, true);
            rowRD1.ToolTipText = "SBAS diagnostic information";

            // Add rows to property control
            view.propertiesControlViewPortC_Rows.Add(rowSetup);
            // Added in the same grouped order as ports A and B.
            view.propertiesControlViewPortC_Rows.Add(rowBaudRate);

            view.propertiesControlViewPortC_Rows.Add(rowDiagnostics);
            view.propertiesControlViewPortC_Rows.Add(rowALM);
            view.propertiesControlViewPortC_Rows.Add(rowDTM);
            view.propertiesControlViewPortC_Rows.Add(rowGSA);
            view.propertiesControlViewPortC_Rows.Add(rowGST);
            view.propertiesControlViewPortC_Rows.Add(rowGSV);
            view.propertiesControlViewPortC_Rows.Add(rowRRE);
            view.propertiesControlViewPortC_Rows.Add(rowZDA);
            view.propertiesControlViewPortC_Rows.Add(rowRD1);

            view.propertiesControlViewPortC_Rows.Add(rowPosition);
            view.propertiesControlViewPortC_Rows.Add(rowGGA);
            view.propertiesControlViewPortC_Rows.Add(rowGLL);
            view.propertiesControlViewPortC_Rows.Add(rowGNS);
            view.propertiesControlViewPortC_Rows.Add(rowRMC);
            view.propertiesControlViewPortC_Rows.Add(rowVTG);
            // Same GLONASS check as the other two ports; when false the three GLONASS rows built
            // above are not added to port C's grid.
            if (db.AuthorizedGLONASS)
            {
                view.propertiesControlViewPortC_Rows.Add(rowGLGSV);
                view.propertiesControlViewPortC_Rows.Add(rowGNGNS);
                view.propertiesControlViewPortC_Rows.Add(rowGNGSA);
            }

            // The remaining groups (RAIM, Heading, RTK) follow in the same order as on the other
            // ports, giving 36 rows with the flag set or 33 without it.
            view.propertiesControlViewPortC_Rows.Add(rowRAIM);
            view.propertiesControlViewPortC_Rows.Add(rowGRS);

            view.propertiesControlViewPortC_Rows.Add(rowHeading);
            view.propertiesControlViewPortC_Rows.Add(rowHDG);
            view.propertiesControlViewPortC_Rows.Add(rowHDM);
            view.propertiesControlViewPortC_Rows.Add(rowHEV);
            view.propertiesControlViewPortC_Rows.Add(rowHDT);
            view.propertiesControlViewPortC_Rows.Add(rowROT);
            view.propertiesControlViewPortC_Rows.Add(rowPASHR);
            view.propertiesControlViewPortC_Rows.Add(rowPTSS1);
            view.propertiesControlViewPortC_Rows.Add(rowHPR);

            view.propertiesControlViewPortC_Rows.Add(rowRTK);
            view.propertiesControlViewPortC_Rows.Add(rowCMR);
            view.propertiesControlViewPortC_Rows.Add(rowDFX);
            view.propertiesControlViewPortC_Rows.Add(rowROX);
            view.propertiesControlViewPortC_Rows.Add(rowRTCM3);
            #endregion
        }
        /// <summary>
        /// Fills all three port grids by calling the three builders in turn. It runs only from
        /// view_ControlLoad, after the columns have been set up.
        /// </summary>
        private void AddRowsToPropertyControl()
        {
            // Clear out all the Rows in the property control
            view.propertiesControlViewPortA_Rows.Clear();

            // Builders run in A, B, C order; each adds only to its own port's grid, so the order
            // does not change the result.
            AddPortARows();
            // Port B's rows are added here without the grid being cleared first; this method only
            // clears port A's rows.
            AddPortBRows();
            // Port C's rows are added here without the grid being cleared first; this method only
            // clears port A's rows.
            AddPortCRows();
        }
    }
}
