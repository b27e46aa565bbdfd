/*
 * Shows a wait dialog while the engine, the processing unit or the system starts, restarts or
 * stops. Each public Show method replaces the picture, the message text and Title, then
 * PresentMessage shows the form and pumps pending window messages so that it appears immediately.
 * Only ShowStart and ShowRestart use the restart image; the other Show methods use the shutdown
 * image.
 */
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.Properties;

namespace Taltezo.UI.Forms
{
  /// <summary>
  /// Simple dialog that asks the user to wait while the engine or system is starting, restarting or stopping.
  /// </summary>
  public partial class EngineRestartMessage : DialogBox
  {
    public EngineRestartMessage() : base()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Show is modeless, so the caller keeps running. DoEvents then processes pending messages,
    /// including paints, so the dialog is drawn before control returns. Nothing here closes the
    /// dialog, so the caller must.
    /// </summary>
    private void PresentMessage()
    {
      this.StartPosition = FormStartPosition.CenterScreen;
      this.TopLevel = true;
      this.Show();
      Application.DoEvents();
    }

    /// <summary>
    /// Each Show method reuses the same form, so a later call replaces the image, the text and
    /// Title in place.
    /// </summary>
    public void ShowStart()
    {
      picShutdown.Image = CaldeviaImages.GetImage(Resources.RestartEngine96x96);
      lblMessage.Text = "Starting NAV Engine. Please wait..."; 
      lblMessage.TextAlign = ContentAlignment.MiddleCenter;
      
      Title = "Starting";
      PresentMessage();
    }

    public void ShowRestart()
    {
      picShutdown.Image = CaldeviaImages.GetImage(Resources.RestartEngine96x96);
      lblMessage.Text ="Restarting NAV Engine. Please wait...";
      lblMessage.TextAlign = ContentAlignment.MiddleCenter;
      
      Title = "Restarting";
      PresentMessage();
    }

    public void ShowStop()
    {
      picShutdown.Image = CaldeviaImages.GetImage(Resources.ShutdownEngine96x96);
      lblMessage.Text = "Stopping NAV Engine. Please wait..."; 
      lblMessage.TextAlign = ContentAlignment.MiddleCenter;
     
      Title = "Stopping";
      PresentMessage();
    }

    public void ShowPURestart()
    {
      picShutdown.Image = CaldeviaImages.GetImage(Resources.ShutdownEngine96x96);     
      lblMessage.Text = "Rebooting processing unit. Please wait..."; 
      lblMessage.TextAlign = ContentAlignment.MiddleCenter;
     
      Title = "Rebooting";
      PresentMessage();
    }

    public void ShowSystemRestart()
    {
      picShutdown.Image = CaldeviaImages.GetImage(Resources.ShutdownEngine96x96);     
      lblMessage.Text = "Rebooting system. Please wait..."; 
      lblMessage.TextAlign = ContentAlignment.MiddleCenter;
     
      Title = "Rebooting";
      PresentMessage();
    }

    public void ShowPUShutdown()
    {
      picShutdown.Image = CaldeviaImages.GetImage(Resources.ShutdownEngine96x96);     
      lblMessage.Text = "Stopping processing unit. Please wait..."; 
      lblMessage.TextAlign = ContentAlignment.MiddleCenter;
     
      Title = "Stopping";
      PresentMessage();
    }

    public void ShowSystemShutdown()
    {
      picShutdown.Image = CaldeviaImages.GetImage(Resources.ShutdownEngine96x96);     
      lblMessage.Text = "Stopping system. Please wait..."; 
      lblMessage.TextAlign = ContentAlignment.MiddleCenter;
     
      Title = "Stopping";
      PresentMessage();
    }
  }
}
