using System;
using System.Windows.Forms;

namespace TalteDor
{
  /// <summary>
  /// Drives the save/disconnect dialog; each button path disables the buttons, shows status, sends
  /// receiver commands, then closes the dialog by setting DialogResult.
  /// </summary>
  public class SaveSettingsControlPresenter
  {
    private ISaveSettingsControlView view;
    /// <summary>
    /// Shared singleton, so the SaveStatusStringChanged subscription outlives this dialog unless
    /// removed.
    /// </summary>
    private CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;

    /// <summary>
    /// C-tor
    /// </summary>
    public SaveSettingsControlPresenter(ISaveSettingsControlView View)
    {
      view = View;

      view.buttonCloseClick += new EventHandler(view_buttonCloseClick);
      view.ControlLoaded += new EventHandler(view_ControlLoaded);
      view.buttonDisconnectClick += new EventHandler(view_buttonDisconnectClick);
      view.buttonSaveDisconnectClick += new EventHandler(view_buttonSaveDisconnectClick);
      view.buttonSaveProfileClick += new EventHandler(view_buttonSaveProfileClick);
      view.buttonWriteSettingsClick += new EventHandler(view_buttonWriteSettingsClick);

    
      // Every closing path removes this handler; a path that skips it leaves the singleton pushing
      // status text to a closed view.
      db.SaveStatusStringChanged += new EventHandler(db_SaveStatusStringChanged);
    }

    void view_ControlLoaded(object sender, EventArgs e)
    {
      view.panelStatus_Visible = false;

      // Enable the buttons.
      EnableButtons();
    }

    void view_buttonSwapAppsClick(object sender, EventArgs e)
    {
      // Disable the buttons - Status label already visible
      DisableButtons();
      view.panelStatus_Visible = true;
      // Forces a repaint before the blocking serial calls below, which would otherwise keep the
      // status panel from showing.
      view.Refresh();

      view.SerialConnection.Configurator.SwapRxApplications();
      // Stream is closed only after the receiver commands, since they are sent over it.
      view.SerialConnection.Stream.Close();

      // Unhook delegates and close form with disconnect
      view.FormDialogResult = FormDialogResult.Disconnect;
      view.DialogResult = DialogResult.Cancel;
      // Removal works with a new delegate because delegates to the same method on the same target
      // compare equal.
      db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
    }
    
    void view_buttonWriteSettingsClick(object sender, EventArgs e)
    {
      // Disable the buttons - Status label already visible
      DisableButtons();
      view.panelStatus_Visible = true;
      view.Refresh();

      // We're in a running application without the ablility to disable logging.
      // Therefore leave the logging messages on and just write out the required messages config
      view.SerialConnection.Configurator.WriteOutReceiverConfig();

      // Unhook delegates and close form with disconnect
      view.FormDialogResult = FormDialogResult.Disconnect;
      // Unlike the other disconnect paths, the stream is left open here.
      view.DialogResult = DialogResult.OK;
      db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
    }

    void view_buttonDisconnectClick(object sender, EventArgs e)
    {
      // Disable the buttons - Status label already visible
      DisableButtons();
      view.panelStatus_Visible = true;
      view.Refresh();

      // Messages are turned off before restoring, so the restored configuration is what remains
      // when the port closes.
      view.SerialConnection.Configurator.TurnOffRequiredMessages();
      view.SerialConnection.Configurator.RestoreReceiverConfig();
      view.SerialConnection.Stream.Close();

      // Unhook delegates and close form with disconnect
      view.FormDialogResult = FormDialogResult.Disconnect;
      view.DialogResult = DialogResult.OK;
      db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);

      
    }

    void view_buttonSaveDisconnectClick(object sender, EventArgs e)
    {
      // Disable the buttons.
      DisableButtons();
      view.panelStatus_Visible = true;
      view.Refresh();

      // Order matters: stop required messages, write the config, then save it on the receiver, and
      // close the stream last.
      view.SerialConnection.Configurator.TurnOffRequiredMessages();
      view.SerialConnection.Configurator.WriteOutReceiverConfig();
      view.SerialConnection.Configurator.SaveReceiverSettings();
      view.SerialConnection.Stream.Close();

      // Unhook delegates and close form with disconnect
      view.FormDialogResult = FormDialogResult.Disconnect;
      view.DialogResult = DialogResult.OK;
      db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
    }

    void view_buttonSaveProfileClick(object sender, EventArgs e)
    {
      // Disable the buttons.
      db.SaveStatusString = "Save Profile to File...";
      view.panelStatus_Visible = true;
      DisableButtons();
      view.Refresh();

      // Open up the file dialog to allow the user to name the file.
      System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
      SaveDialog.Filter = "PAR files (*.par)|*.par|All files (*.*)|*.*";

      // Start in the application's directory
      SaveDialog.InitialDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).Replace("file:\\", "");

      if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // If logging is on - must turn off now - otherwise it's too confusing with all the
        // potential weirdness between logging toggling back on and off.
        if (db.LoggingData)
        {
          // Flag is cleared before messages are stopped so the rest of the program sees logging as
          // off while the commands go out.
          db.LoggingData = false;
          view.SerialConnection.Configurator.TurnOffLoggingMessages();
          
        }

        // If we're using full pocket max - turn off the required messages
        if (db.runningInFullPocketMax)
        {
          view.SerialConnection.Configurator.TurnOffRequiredMessages();
          
        }

        view.SerialConnection.Configurator.WriteOutReceiverConfig();
        view.SerialConnection.Configurator.SaveReceiverSettings();

        // Written after the receiver save, so the file reflects what was written to the receiver.
        db.WriteOutConfigToFile(SaveDialog.FileName);

        // Unhook delegates and close form with disconnect.
        view.SerialConnection.Stream.Close();
        view.FormDialogResult = FormDialogResult.Disconnect;
        view.DialogResult = DialogResult.OK;
        db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
      }
      else
      {
        // On a cancelled file dialog the buttons stay disabled, the handler is unhooked, and
        // the dialog closes as Cancel.
        view.DialogResult = DialogResult.Cancel;
        db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
      }
    }

    void view_buttonCloseClick(object sender, EventArgs e)
    {
      // Unhook delegates and close form with Close option.
      view.FormDialogResult = FormDialogResult.Close;
      view.DialogResult = DialogResult.Cancel;
      db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
    }

    /// <summary>
    /// Write Settings is absent from both lists, so its enabled state is never changed here.
    /// </summary>
    private void DisableButtons()
    {
      view.buttonSaveDisconnect_Enabled = false;
      view.buttonSaveProfile_Enabled = false;
      view.buttonDisconnect_Enabled = false;
      view.buttonCancel_Enabled = false;
    }

    private void EnableButtons()
    {
      view.buttonSaveDisconnect_Enabled = true;
      view.buttonSaveProfile_Enabled = true;
      view.buttonDisconnect_Enabled = true;
      view.buttonCancel_Enabled = true;
    }

    void db_SaveStatusStringChanged(object sender, EventArgs e)
    {
      view.panelStatus_Visible = true;
      view.labelStatus_Text = db.SaveStatusString;
    }


  }
}
