/*
 * Passive view for a heading dashboard: it holds the serial connection it was given, builds its
 * presenter in the constructor, and relays panel paints, combo-box selection changes and its own
 * disposal out through public events. The presenter receives this instance through the
 * IHeadingStatusControlView interface. It pushes readings back in through string, index and image
 * properties. It redraws the three dashboard panels by calling the matching Invalidate methods,
 * which come back as the forwarded Paint events. CloseControl disposes the control, and that
 * disposal is reported through ControlDisposed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TalteDor
{
  public class HeadingInfoControlView : HeadingControl, 
                                    IHeadingStatusControlView,
                                    TalteDor.ICustomControl
  {
    #region IView Members
    public event EventHandler ControlLoad;

    public event EventHandler ControlDisposed;
    
    public event EventHandler buttonCloseClick;

    public event EventHandler comboBoxSpeedTypeSelectedIndexChanged;

    public event EventHandler comboBoxROTUnitsSelectedIndexChanged;

    public event PaintEventHandler panelVectorDashboardPaint;

    public event PaintEventHandler panelVectorDashboardROTPaint;

    public event PaintEventHandler panelVectorDashboardSpeedPaint;

    /// <summary>
    /// Set only by the constructor and exposed read-only through SerialConnection; there is no null
    /// check, so a null connection is handed on as is.
    /// </summary>
    CommonCode.SerialConnection myConnection;

    public CommonCode.SerialConnection SerialConnection
    {
      get { return myConnection; }
    }


    #endregion

    /// <summary>
    /// C-tor
    /// </summary>
    public HeadingInfoControlView(CommonCode.SerialConnection inConnection)
    {
      myConnection = inConnection;

      // The presenter is created before the event wiring and the ControlLoad check below, and is
      // not kept in a field, so this view holds no reference back to it.
      IHeadingStatusControlView IHeadingStatusControlView_this = this;
      HeadingInfoControlPresenter s_headingStatusControl = new HeadingInfoControlPresenter(IHeadingStatusControlView_this);

      // Handle custom Event handling here. Shared event handling goes in the presenter.
      panelVectorDashboard.Paint += new PaintEventHandler(panelVectorDashboard_Paint);
      panelVectorDashboardROT.Paint += new PaintEventHandler(panelVectorDashboardROT_Paint);
      panelVectorDashboardSpeed.Paint += new PaintEventHandler(panelVectorDashboardSpeed_Paint);

      this.Disposed += new EventHandler(HeadingStatusControlView_Disposed);
      comboBoxSpeedType.SelectedIndexChanged += new EventHandler(comboBoxSpeedType_SelectedIndexChanged);
      comboBoxROTUnits.SelectedIndexChanged += new EventHandler(comboBoxROTUnits_SelectedIndexChanged);

      

      // ControlLoad is raised inside the constructor, so only handlers attached during
      // construction, such as by the presenter created above, can receive it; with no subscriber,
      // the event is skipped.
      if (ControlLoad != null)
      {
        this.ControlLoad(this, new EventArgs());
      }
    }

    /// <summary>
    /// Unlike the other forwarders, this one passes the view as sender and fresh EventArgs, so
    /// subscribers never see the combo box itself as sender.
    /// </summary>
    private void comboBoxROTUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxROTUnitsSelectedIndexChanged != null)
      {
        this.comboBoxROTUnitsSelectedIndexChanged(this, new EventArgs());
      }
    }

    private void comboBoxSpeedType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxSpeedTypeSelectedIndexChanged != null)
      {
          this.comboBoxSpeedTypeSelectedIndexChanged(sender, e);
      }
    }

    /// <summary>
    /// Forwards the control's own Disposed event, including the one triggered by CloseControl,
    /// keeping the original sender and args.
    /// </summary>
    private void HeadingStatusControlView_Disposed(object sender, EventArgs e)
    {
      if (ControlDisposed != null)
      {
          this.ControlDisposed(sender, e);
      }
    }

    /// <summary>
    /// Each Paint forwarder passes the panel's PaintEventArgs through unchanged, so subscribers
    /// draw with the Graphics supplied for that panel's repaint.
    /// </summary>
    private void panelVectorDashboard_Paint(object sender, PaintEventArgs e)
    {
      if (panelVectorDashboardPaint != null)
      {
          this.panelVectorDashboardPaint(sender, e);
      }
    }
    private void panelVectorDashboardROT_Paint(object sender, PaintEventArgs e)
    {
      if (panelVectorDashboardROTPaint != null)
      {
          this.panelVectorDashboardROTPaint(sender, e);
      }
    }

    private void panelVectorDashboardSpeed_Paint(object sender, PaintEventArgs e)
    {
      if (panelVectorDashboardSpeedPaint != null)
      {
          this.panelVectorDashboardSpeedPaint(sender, e);
      }
    }

    /// <summary>
    /// Forwards a close-button click, with the original sender and args, to buttonCloseClick
    /// subscribers.
    /// </summary>
    private void buttonClose_Click(object sender, EventArgs e)
    {
      if (buttonCloseClick != null)
      {
          this.buttonCloseClick(sender, e);
      }
    }

    /// <summary>
    /// Client-area bounds of each dashboard panel, letting subscribers size their drawing to the
    /// panel without reaching into the control.
    /// </summary>
    public Rectangle panelVectorDashboard_ClientRectangle
    {
      get { return panelVectorDashboard.ClientRectangle; }
    }

    public Rectangle panelVectorDashboardROT_ClientRectangle
    {
      get { return panelVectorDashboardROT.ClientRectangle; }
    }

    public Rectangle panelVectorDashboardSpeed_ClientRectangle
    {
      get { return panelVectorDashboardSpeed.ClientRectangle; }
    }

    /// <summary>
    /// Marks the panel for repainting; the redraw happens later on the UI thread and reaches
    /// subscribers through the matching Paint forwarder above.
    /// </summary>
    public void panelVectorDashboard_Invalidate()
    {
      panelVectorDashboard.Invalidate();
    }

    public void panelVectorDashboardROT_Invalidate()
    {
      panelVectorDashboardROT.Invalidate();
    }

    public void panelVectorDashboardSpeed_Invalidate()
    {
      panelVectorDashboardSpeed.Invalidate();
    }

    /// <summary>
    /// Property for the Heading textbox.
    /// </summary>
    public string textBoxHeading_Text
    {
      get { return textBoxHeading.Text; }
      set
      {
        // Assigns only when the text differs, so repeatedly pushing an unchanged reading leaves
        // the text box alone; the other text properties below follow the same rule.
        if (textBoxHeading.Text != value)
        {
          textBoxHeading.Text = value;
        }
      }
    }

    public string textBoxCOG_Text
    {
      get { return textBoxCOG.Text; }
      set
      {
        if (textBoxCOG.Text != value)
        {
          textBoxCOG.Text = value;
        }
      }
    }

    /// <summary>
    /// Property for setting the ROT box.
    /// </summary>
    public string textBoxROT_Text
    {
      get { return textBoxROT.Text; }
      set
      {
        if (textBoxROT.Text != value)
        {
          textBoxROT.Text = value;
        }
      }
    }

    public string textBoxPitch_Text
    {
      get { return textBoxPitch.Text; }
      set 
      {
        if (textBoxPitch.Text != value)
        {
            textBoxPitch.Text = value;
        }
      }
    }

    public string textBoxRoll_Text
    {
      get { return textBoxRoll.Text; }
      set
      {
        if (textBoxRoll.Text != value)
        {
            textBoxRoll.Text = value;
        }
      }
    }

    public string textBoxHeave_Text
    {
      get { return textBoxHeave.Text; }
      set
      {
        if (textBoxHeave.Text != value)
        {
            textBoxHeave.Text = value;
        }
      }
    }

    public string textBoxSpeed_Text
    {
      get { return textBoxSpeed.Text; }
      set
      {
        if (textBoxSpeed.Text != value)
        {
            textBoxSpeed.Text = value;
        }
      }
    }

    public string textBoxYAW_Text
    {
      get { return textBoxYAW.Text; }
      set
      {
        if (textBoxYAW.Text != value)
        {
            textBoxYAW.Text = value;
        }
      }
    }

    public int comboBoxSpeedType_SelectedIndex
    {
      get { return comboBoxSpeedType.SelectedIndex; }
      set
      {
        // Only a real change is assigned; setting SelectedIndex raises SelectedIndexChanged, which
        // this view forwards through comboBoxSpeedTypeSelectedIndexChanged, so code setting this
        // from inside that handler re-enters it once per actual change.
        if (comboBoxSpeedType.SelectedIndex != value)
        {
          comboBoxSpeedType.SelectedIndex = value;
        }
      }
    }

    public int comboBoxROTUnits_SelectedIndex
    {
      get { return comboBoxROTUnits.SelectedIndex; }
      set
      {
        // Same rule as the speed-type index; a change here is forwarded through
        // comboBoxROTUnitsSelectedIndexChanged with the view as sender.
        if (comboBoxROTUnits.SelectedIndex != value)
        {
          comboBoxROTUnits.SelectedIndex = value;
        }
      }
    }

    public Color BackgroundColor
    {
      // Read-only access to this control's own BackColor.
      get { return this.BackColor; }
    }

    /// <summary>
    /// Property for the comm LED on the GPS Status panel.
    /// </summary>
    public System.Drawing.Image pictureBoxCommsLED_Image
    {
      set
      {
        // Images are compared by reference, so only a different Image object is assigned; passing
        // the same instance again leaves the picture box untouched.
        if (pictureBoxCommsLED.Image != value)
        {
          pictureBoxCommsLED.Image = value;
        }
      }
    }

    /// <summary>
    /// Property for the GPS LED on the GPS Status panel.
    /// </summary>
    public System.Drawing.Image pictureBoxGPSLED_Image
    {
      set
      {
        if (pictureBoxGPSLED.Image != value)
        {
          pictureBoxGPSLED.Image = value;
        }
      }
    }

    /// <summary>
    /// Property for the Diiferential LED on the GPS Status panel.
    /// </summary>
    public System.Drawing.Image pictureBoxDiffLED_Image
    {
      set
      {
        if (pictureBoxDiffLED.Image != value)
        {
          pictureBoxDiffLED.Image = value;
        }
      }
    }

    /// <summary>
    /// Property for the Heading LED on the GPS Status panel.
    /// </summary>
    public System.Drawing.Image pictureBoxHeadingLED_Image
    {
      set
      {
        if (pictureBoxHeadingLED.Image != value)
        {
          pictureBoxHeadingLED.Image = value;
        }
      }
    }

    /// <summary>
    /// Property for the visibility of the Heading LED on the GPS Status panel.
    /// </summary>
    public bool pictureBoxHeadingLED_Visible
    {
      get{ return pictureBoxHeadingLED.Visible; }
      // Assigned without a difference check, unlike most setters here.
      set { pictureBoxHeadingLED.Visible = value; }
    }

    /// <summary>
    /// Property for the label on the GPS Status panel.
    /// </summary>
    public string labelHeadingStatus_Text
    {
      get { return labelHeadingStatus.Text; }
      set
      {
        if (labelHeadingStatus.Text != value)
        {
          labelHeadingStatus.Text = value;
        }
      }
    }

    public string labelSpeedTitle_Text
    {
      get { return labelSpeedTitle.Text; }
      // Both title setters assign unconditionally, even when the text is unchanged.
      set { labelSpeedTitle.Text = value; }
    }

    public string labelROTTitle_Text
    {
      get { return labelROTTitle.Text; }
      set { labelROTTitle.Text = value; }
    }

    /// <summary>
    /// Close the control, to get ready for destruction.
    /// </summary>
    public DialogResult CloseControl()
    {
      // Dispose raises Disposed, which reaches ControlDisposed subscribers through
      // HeadingStatusControlView_Disposed before this returns; the control cannot be used
      // afterwards.
      this.Dispose();
      // The result is None in every case.
      return DialogResult.None;
    }
  }
}
