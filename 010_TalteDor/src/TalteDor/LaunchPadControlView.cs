/*
 * A WinForms launch-pad control that turns each of its fifteen button clicks into a public event
 * of matching name for outside code to handle. The constructor builds a LaunchPadControlPresenter
 * around this view, then routes every button's Click through a private handler that raises the
 * matching event with the original sender and arguments. The miniV flag on the shared GPSDatabase
 * instance decides, once at construction, whether three of the buttons are shown. CloseControl
 * disposes the control and reports DialogResult.None.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TalteDor
{
  /// <summary> 
  /// A View class for the launch pad. This control presents the user with buttons that open the receiver information pages and the configuration pages.
  /// </summary> 
  public class LaunchPadControlView : LaunchPadControl, ILaunchPadControlView, ICustomControl
  {

    // events
    public event EventHandler buttonReceiverInfoClick;
    /// <summary>
    /// Each event here, like buttonReceiverInfoClick above, is raised only by its private handler
    /// below, so its sender is the clicked button rather than this view.
    /// </summary>
    public event EventHandler buttonHeadingInfoClick;
    public event EventHandler buttonPositionInfoClick;
    public event EventHandler buttonSatelliteInfoClick;
    public event EventHandler buttonSBASInfoClick;
    public event EventHandler buttonBeaconInfoClick;
    public event EventHandler buttonLBandInfoClick;
    public event EventHandler buttonAboutClick;
    public event EventHandler buttonHeadingConfigClick;
    public event EventHandler buttonPositioningConfigClick;
    public event EventHandler buttonDGPSConfigClick;
    public event EventHandler buttonMessagesConfigClick;
    public event EventHandler buttonReceiverConfigClick;
    public event EventHandler buttonTerminalConfigClick;
    public event EventHandler buttonDiagnosticsConfigClick;

    
    /// <summary> 
    /// Create a new instance of the LaunchPad Control View class.
    /// </summary>  
    public LaunchPadControlView()
    {
      // create the presenter
      ILaunchPadControlView v = this;
      // The presenter is given this object through the ILaunchPadControlView interface; only the
      // local variable holds the reference, so the view keeps no field pointing back to it.
      LaunchPadControlPresenter p = new LaunchPadControlPresenter(v);

      // capture controls events
      this.buttonReceiverInfo.Click += new EventHandler(buttonReceiverInfo_Click);
      // Every button gets exactly one subscription, pairing it with the handler of the same stem;
      // the DGPS button is wired in this order but its handler is placed last in the region below.
      this.buttonHeadingInfo.Click += new EventHandler(buttonHeadingInfo_Click);
      this.buttonPositionInfo.Click += new EventHandler(buttonPositionInfo_Click);
      this.buttonSatelliteInfo.Click += new EventHandler(buttonSatelliteInfo_Click);
      this.buttonSBASInfo.Click += new EventHandler(buttonSBASInfo_Click);
      this.buttonBeaconInfo.Click += new EventHandler(buttonBeaconInfo_Click);
      this.buttonLBandInfo.Click += new EventHandler(buttonLBandInfo_Click);
      this.buttonAbout.Click += new EventHandler(buttonAbout_Click);
      this.buttonHeadingConfig.Click += new EventHandler(buttonHeadingConfig_Click);
      this.buttonPositioningConfig.Click += new EventHandler(buttonPositioningConfig_Click);
      this.buttonDGPSConfig.Click += new EventHandler(buttonDGPSConfig_Click);
      this.buttonMessagesConfig.Click += new EventHandler(buttonMessagesConfig_Click);
      this.buttonReceiverConfig.Click += new EventHandler(buttonReceiverConfig_Click);
      this.buttonTerminalConfig.Click += new EventHandler(buttonTerminalConfig_Click);
      this.buttonDiagnosticsConfig.Click += new EventHandler(buttonDiagnosticsConfig_Click);

      // check for miniV to disable beacon and L-band controls
      if (CommonCode.GPSDatabase.Instance.miniV)
      {
        // With miniV set, the beacon info, L-band info and messages config buttons are hidden, so
        // their click events cannot be raised from this view by the user.
        this.buttonBeaconInfo.Visible = false;
        this.buttonLBandInfo.Visible = false;
        this.buttonMessagesConfig.Visible = false;
      }
      else
      {
        // Visibility is set in both branches, so the result depends only on the flag as read here;
        // miniV is read once, and a later change to it does not update an existing view.
        this.buttonBeaconInfo.Visible = true;
        this.buttonLBandInfo.Visible = true;
        this.buttonMessagesConfig.Visible = true;
      }
    }
    #region Internal Event Handlers
    /// <summary>
    /// The null check means a click with no subscribers does nothing instead of throwing; sender
    /// and e pass through unchanged, and every handler in this region follows the same pattern.
    /// </summary>
    private void buttonReceiverInfo_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonReceiverInfoClick != null) buttonReceiverInfoClick(sender, e); ;
    }
    private void buttonHeadingInfo_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonHeadingInfoClick != null) buttonHeadingInfoClick(sender, e); ;
    }
    private void buttonPositionInfo_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonPositionInfoClick != null) buttonPositionInfoClick(sender, e); ;
    }
    private void buttonSatelliteInfo_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonSatelliteInfoClick != null) buttonSatelliteInfoClick(sender, e); ;
    }
    private void buttonSBASInfo_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonSBASInfoClick != null) buttonSBASInfoClick(sender, e); ;
    }
    private void buttonBeaconInfo_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonBeaconInfoClick != null) buttonBeaconInfoClick(sender, e); ;
    }
    private void buttonLBandInfo_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonLBandInfoClick != null) buttonLBandInfoClick(sender, e); ;
    }
    private void buttonAbout_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonAboutClick != null) buttonAboutClick(sender, e); ;
    }
    private void buttonHeadingConfig_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonHeadingConfigClick != null) buttonHeadingConfigClick(sender, e); ;
    }
    private void buttonPositioningConfig_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonPositioningConfigClick != null) buttonPositioningConfigClick(sender, e); ;
    }
    private void buttonMessagesConfig_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonMessagesConfigClick != null) buttonMessagesConfigClick(sender, e); ;
    }
    private void buttonReceiverConfig_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonReceiverConfigClick != null) buttonReceiverConfigClick(sender, e); ;
    }
    private void buttonTerminalConfig_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonTerminalConfigClick != null) buttonTerminalConfigClick(sender, e); ;
    }
    private void buttonDiagnosticsConfig_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonDiagnosticsConfigClick != null) buttonDiagnosticsConfigClick(sender, e); ;
    }
    /// <summary>
    /// Same forwarding as the others, for the DGPS config button.
    /// </summary>
    private void buttonDGPSConfig_Click(object sender, System.EventArgs e)
    {
      // forward events
      if (buttonDGPSConfigClick != null) buttonDGPSConfigClick(sender, e); ;
    }
  

    #endregion

    #region ICustomControl implementation
    /// <summary>
    /// Implements ICustomControl by disposing this control, and WinForms disposes its child buttons
    /// along with it, so the control must not be used after this call.
    /// </summary>
    public System.Windows.Forms.DialogResult CloseControl()
    {
      // close the control
      Dispose();
      // None is returned in every case, so a caller can't learn an OK or Cancel outcome from
      // closing this control.
      return DialogResult.None;
    }
    #endregion
  }
}
