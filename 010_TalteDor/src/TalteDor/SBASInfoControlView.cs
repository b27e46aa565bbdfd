/*
 * Runs the SBAS information panel as a passive view. The control events it hooks are re-raised as
 * public events, and displayed values are exposed as properties, so the presenter created in the
 * constructor can hold the logic. Data comes in through the Text, Visible, Enabled, ReadOnly,
 * Checked and Value1 properties, and user actions go out through the events, each passing on the
 * original sender and arguments. The BER error plot is drawn outside this class:
 * panelBERErrorPlot_Invalidate asks for a repaint, the panel's Paint is forwarded through
 * panelBERErrorPlotPaint, and panelBERErrorPlot_ClientRectangle gives the area to draw in. Closing
 * goes through CloseControl, whose Dispose call ends in ControlDisposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonCode;

namespace TalteDor
{
  /// <summary>
  /// Adds no layout of its own to SBASInfoControl; it only wires that base class's controls to the
  /// events and properties below.
  /// </summary>
  public class SBASInfoControlView: SBASInfoControl, ISBASInfoControlView, ICustomControl
  {
    /// <summary>
    /// Raised with the panel as sender and the original PaintEventArgs, so the subscriber draws
    /// with e.Graphics during the panel's own paint cycle.
    /// </summary>
    public event System.Windows.Forms.PaintEventHandler panelBERErrorPlotPaint;
    /// <summary>
    /// Mouse down and mouse up are separate events with no shared state here, so any drag state
    /// between them has to be kept by the subscriber.
    /// </summary>
    public event System.Windows.Forms.MouseEventHandler panelBERErrorPlotMouseDown;
    public event System.Windows.Forms.MouseEventHandler panelBERErrorPlotMouseUp;
    public event EventHandler ControlLoad;    //view loaded
    public event EventHandler ControlDisposed;    //view disposed
    public event EventHandler buttonCloseClick;    //Close button
    public event EventHandler buttonXLeftClick;    //button X Left
    public event EventHandler buttonXRightClick;    //button X Right
    public event EventHandler comboBoxSBASPRN1SelectedIndexChanged;    //ComboBox SBAS PRN-1
    public event EventHandler comboBoxSBASPRN2SelectedIndexChanged;    //ComboBox SBAS PRN-2
    public event EventHandler comboBoxSBASPRN3SelectedIndexChanged;    //ComboBox SBAS PRN-3
    public event EventHandler radioButtonSBASAutoModeCheckedChanged;    //Set auto select PRNs
    public event EventHandler radioButtonSBASPRNManualCheckedChanged;    //Set manual select PRNs
    /// <summary>
    /// Set once by the constructor and exposed read-only; nothing in this class replaces or closes
    /// it.
    /// </summary>
    private SerialConnection _myConnection = null;
    public SerialConnection SerialConnection { get { return _myConnection; } }

    public SBASInfoControlView(SerialConnection inConnection)
    {
      _myConnection = inConnection;

      // The presenter is only held in a local, so it stays reachable only through whatever it
      // attaches to this view, such as handlers on the events above.
      SBASInfoControlPresenter presenter = new SBASInfoControlPresenter(this);
      this.Disposed += new EventHandler(SBASControlView_Disposed);    //Control disposed
      panelBERErrorPlot.Paint += new PaintEventHandler(panelBERErrorPlot_Paint);    //Paint error plot
      panelBERErrorPlot.MouseDown += new MouseEventHandler(panelBERErrorPlot_MouseDown);    //Enable to drag plot
      panelBERErrorPlot.MouseUp += new System.Windows.Forms.MouseEventHandler(panelBERErrorPlot_MouseUp);    //Enable to drag plot
      buttonXLeft.Click += new System.EventHandler(buttonXLeft_Click);    //Left button Click
      buttonXRight.Click += new System.EventHandler(buttonXRight_Click);    //Right button click
      // The menu items reuse the button handlers, so buttonXLeftClick and buttonXRightClick fire
      // for both, with the menu item or the button as sender.
      scrollLeftMenuItem.Click += new System.EventHandler(buttonXLeft_Click);    //scroll left menu item
      scrollRightMenuItem.Click += new System.EventHandler(buttonXRight_Click);    //scroll right menu item
      comboBoxSBASPRN1.SelectedIndexChanged += new System.EventHandler(comboBoxSBASPRN1_SelectedIndexChanged);    // comboBoxSBASPRN1 index changed
      comboBoxSBASPRN2.SelectedIndexChanged += new System.EventHandler(comboBoxSBASPRN2_SelectedIndexChanged);    //comboBoxSBASPRN2 index changed
      comboBoxSBASPRN3.SelectedIndexChanged += new System.EventHandler(comboBoxSBASPRN3_SelectedIndexChanged);    //comboBoxSBASPRN3 index changed
      radioButtonSBASAutoMode.CheckedChanged += new System.EventHandler(radioButtonSBASAutoMode_CheckedChanged);    // radioButtonSBASAutoMode checked
      radioButtonSBASPRNManual.CheckedChanged += new System.EventHandler(radioButtonSBASPRNManual_CheckedChanged);    //radioButtonSBASPRNManual checked
      // ControlLoad fires inside the constructor, so only handlers attached before this point, for
      // example by the presenter's constructor that received this view, ever see it; a subscriber
      // added after construction never gets it.
      if (ControlLoad != null)
        ControlLoad(this, new EventArgs());    //View loaded
    }

    /// <summary>
    /// Dispose raises Disposed on this control, and this passes it on as ControlDisposed, giving
    /// subscribers a last chance to release their own resources or unhook.
    /// </summary>
    private void SBASControlView_Disposed(object sender, EventArgs e)
    {
      if (ControlDisposed != null)
        ControlDisposed(sender, e);    //View disposed
    }

    /// <summary>
    /// Like every forwarder here, it checks for null first, so with no subscriber the click does
    /// nothing.
    /// </summary>
    private void buttonClose_Click(object sender, EventArgs e)
    {
      if (buttonCloseClick != null)
        buttonCloseClick(sender, e);    //Close button clicked
    }

    /// <summary>
    /// Forwards the combo box's own sender and arguments, so a handler can tell the three PRN boxes
    /// apart by sender as well as by which event fired.
    /// </summary>
    private void comboBoxSBASPRN1_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxSBASPRN1SelectedIndexChanged != null)
        comboBoxSBASPRN1SelectedIndexChanged(sender, e);    // comboBoxSBASPRN1 index changed
    }

    private void comboBoxSBASPRN2_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxSBASPRN2SelectedIndexChanged != null)
        comboBoxSBASPRN2SelectedIndexChanged(sender, e);    // comboBoxSBASPRN2 index changed
    }

    private void comboBoxSBASPRN3_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxSBASPRN3SelectedIndexChanged != null)
        comboBoxSBASPRN3SelectedIndexChanged(sender, e);    // comboBoxSBASPRN3 index changed
    }

    /// <summary>
    /// Switching between the two radio buttons can raise both events, one for the button losing its
    /// check, so a handler should read the Checked properties rather than assume the new state.
    /// </summary>
    private void radioButtonSBASAutoMode_CheckedChanged(object sender, EventArgs e)
    {
      if (radioButtonSBASAutoModeCheckedChanged != null)
        radioButtonSBASAutoModeCheckedChanged(sender, e);    // radioButtonSBASAutoMode checked changed
    }

    private void radioButtonSBASPRNManual_CheckedChanged(object sender, EventArgs e)
    {
      if (radioButtonSBASPRNManualCheckedChanged!= null)
        radioButtonSBASPRNManualCheckedChanged(sender, e);    // radioButtonSBASPRNManual checked changed
    }

    /// <summary>
    /// Forwards the plot panel's MouseDown, which the constructor hooks to let the plot be dragged;
    /// e carries the button and the position in panel coordinates.
    /// </summary>
    private void panelBERErrorPlot_MouseDown(object sender, MouseEventArgs e)
    {
      if (panelBERErrorPlotMouseDown != null)
        panelBERErrorPlotMouseDown(sender, e);
    }

    /// <summary>
    /// Pairs with MouseDown to end a drag; the position in e can be compared with the one from
    /// MouseDown to get the drag distance.
    /// </summary>
    private void panelBERErrorPlot_MouseUp(object sender, MouseEventArgs e)
    {
      if (panelBERErrorPlotMouseUp != null)
        panelBERErrorPlotMouseUp(sender, e);
    }

    /// <summary>
    /// Runs whenever Windows repaints the panel, including after panelBERErrorPlot_Invalidate, so
    /// the subscriber must redraw the whole plot each time.
    /// </summary>
    private void panelBERErrorPlot_Paint(object sender, PaintEventArgs e)
    {
      if (panelBERErrorPlotPaint != null)
        panelBERErrorPlotPaint(sender, e);
    }

    /// <summary>
    /// Shared by buttonXLeft and scrollLeftMenuItem, as wired in the constructor.
    /// </summary>
    private void buttonXLeft_Click(object sender, EventArgs e)
    {
      if (buttonXLeftClick != null)
        buttonXLeftClick(sender, e);
    }

    /// <summary>
    /// Shared by buttonXRight and scrollRightMenuItem, as wired in the constructor.
    /// </summary>
    private void buttonXRight_Click(object sender, EventArgs e)
    {
      if (buttonXRightClick != null)
        buttonXRightClick(sender, e);
    }

    /// <summary>
    /// Read-only and read fresh from the panel on each call, so it follows resizes; drawing code
    /// can use it to scale the plot to the panel.
    /// </summary>
    public Rectangle panelBERErrorPlot_ClientRectangle
    {
      get
      {
        return panelBERErrorPlot.ClientRectangle;
      }

    }

    /// <summary>
    /// The setter only assigns when the text differs, so a presenter can write every axis label on
    /// each update without resetting unchanged labels.
    /// </summary>
    public string labelPlotScaleX1_Text
    {
      get { return labelPlotScaleX1.Text; }
      set
      {
        if (labelPlotScaleX1.Text != value)
        {
          labelPlotScaleX1.Text = value;
        }
      }
    }

    public string labelPlotScaleX2_Text
    {
      get { return labelPlotScaleX2.Text; }
      set
      {
        if (labelPlotScaleX2.Text != value)
        {
          labelPlotScaleX2.Text = value;
        }
      }
    }

    public string labelPlotScaleX3_Text
    {
      get { return labelPlotScaleX3.Text; }
      set
      {
        if (labelPlotScaleX3.Text != value)
        {
          labelPlotScaleX3.Text = value;
        }
      }
    }

    public string labelPlotScaleX4_Text
    {
      get { return labelPlotScaleX4.Text; }
      set
      {
        if (labelPlotScaleX4.Text != value)
        {
          labelPlotScaleX4.Text = value;
        }
      }
    }

    public string labelPlotScaleX5_Text
    {
      get { return labelPlotScaleX5.Text; }
      set
      {
        if (labelPlotScaleX5.Text != value)
        {
          labelPlotScaleX5.Text = value;
        }
      }
    }

    /// <summary>
    /// These Visible properties cover every third-channel control (combo box, label, BER label,
    /// text boxes, progress bar) so the third PRN can be shown or hidden one control at a time;
    /// they assign with no comparison.
    /// </summary>
    public bool comboBoxSBASPRN3_Visible
    {
      get { return comboBoxSBASPRN3.Visible; }
      set { comboBoxSBASPRN3.Visible = value; }
    }

    public bool labelChannel3PRN_Visible
    {
      get { return labelChannel3PRN.Visible; }
      set { labelChannel3PRN.Visible = value; }
    }

    public bool labelPRN3_BER_Visible
    {
      get { return labelPRN3_BER.Visible; }
      set { labelPRN3_BER.Visible = value; }
    }


    public bool textBoxPRN3_Visible
    {
      get { return textBoxPRN3.Visible; }
      set { textBoxPRN3.Visible = value; }
    }

    public bool textBoxPRN3_Az_Visible
    {
      get { return textBoxPRN3_Az.Visible; }
      set { textBoxPRN3_Az.Visible = value; }
    }

    public bool textBoxPRN3_Ele_Visible
    {
      get { return textBoxPRN3_Ele.Visible; }
      set { textBoxPRN3_Ele.Visible = value; }
    }

    public bool textBoxPRN3_Lon_Visible
    {
      get { return textBoxPRN3_Lon.Visible; }
      set { textBoxPRN3_Lon.Visible = value; }
    }


    public bool verticalProgressBar3_Visible
    {
      get { return verticalProgressBar3.Visible; }
      set { verticalProgressBar3.Visible = value; }
    }

    /// <summary>
    /// The BER label setters use the same compare-then-assign guard as the axis labels.
    /// </summary>
    public string labelPRN1_BER_Text
    {
      get { return labelPRN1_BER.Text; }
      set
      {
        if (labelPRN1_BER.Text != value)
        {
          labelPRN1_BER.Text = value;
        }
      }
    }
    public string labelPRN2_BER_Text
    {
      get { return labelPRN2_BER.Text; }
      set
      {
        if (labelPRN2_BER.Text != value)
        {
          labelPRN2_BER.Text = value;
        }
      }
    }

    public string labelPRN3_BER_Text
    {
      get { return labelPRN3_BER.Text; }
      set
      {
        if (labelPRN3_BER.Text != value)
        {
          labelPRN3_BER.Text = value;
        }
      }
    }

    /// <summary>
    /// Setting Text on a PRN combo box may change its selection, so these setters can in turn raise
    /// the matching SelectedIndexChanged event forwarded above.
    /// </summary>
    public string comboBoxSBASPRN1_Text
    {
      get { return comboBoxSBASPRN1.Text; }
      set
      {
        if (comboBoxSBASPRN1.Text != value)
        {
          comboBoxSBASPRN1.Text = value;
        }
      }
    }

    public string comboBoxSBASPRN2_Text
    {
      get { return comboBoxSBASPRN2.Text; }
      set
      {
        if (comboBoxSBASPRN2.Text != value)
        {
          comboBoxSBASPRN2.Text = value;
        }
      }
    }

    public string comboBoxSBASPRN3_Text
    {
      get { return comboBoxSBASPRN3.Text; }
      set
      {
        if (comboBoxSBASPRN3.Text != value)
        {
          comboBoxSBASPRN3.Text = value;
        }
      }
    }

    /// <summary>
    /// Text boxes per PRN: the plain box and its Az, Ele and Lon boxes, each with the same guard
    /// that skips equal text.
    /// </summary>
    public string textBoxPRN1_Text
    {
      get { return textBoxPRN1.Text; }
      set
      {
        if (textBoxPRN1.Text != value)
        {
          textBoxPRN1.Text = value;
        }
      }
    }

    public string textBoxPRN1_Az_Text
    {
      get { return textBoxPRN1_Az.Text; }
      set
      {
        if (textBoxPRN1_Az.Text != value)
        {
          textBoxPRN1_Az.Text = value;
        }
      }
    }

    public string textBoxPRN1_Ele_Text
    {
      get { return textBoxPRN1_Ele.Text; }
      set
      {
        if (textBoxPRN1_Ele.Text != value)
        {
          textBoxPRN1_Ele.Text = value;
        }
      }
    }

    public string textBoxPRN1_Lon_Text
    {
      get { return textBoxPRN1_Lon.Text; }
      set
      {
        if (textBoxPRN1_Lon.Text != value)
        {
          textBoxPRN1_Lon.Text = value;
        }
      }
    }

    public string textBoxPRN2_Text
    {
      get { return textBoxPRN2.Text; }
      set
      {
        if (textBoxPRN2.Text != value)
        {
          textBoxPRN2.Text = value;
        }
      }
    }

    public string textBoxPRN2_Az_Text
    {
      get { return textBoxPRN2_Az.Text; }
      set
      {
        if (textBoxPRN2_Az.Text != value)
        {
          textBoxPRN2_Az.Text = value;
        }
      }
    }

    public string textBoxPRN2_Ele_Text
    {
      get { return textBoxPRN2_Ele.Text; }
      set
      {
        if (textBoxPRN2_Ele.Text != value)
        {
          textBoxPRN2_Ele.Text = value;
        }
      }
    }

    public string textBoxPRN2_Lon_Text
    {
      get { return textBoxPRN2_Lon.Text; }
      set
      {
        if (textBoxPRN2_Lon.Text != value)
        {
          textBoxPRN2_Lon.Text = value;
        }
      }
    }

    public string textBoxPRN3_Text
    {
      get { return textBoxPRN3.Text; }
      set
      {
        if (textBoxPRN3.Text != value)
        {
          textBoxPRN3.Text = value;
        }
      }
    }

    public string textBoxPRN3_Az_Text
    {
      get { return textBoxPRN3_Az.Text; }
      set
      {
        if (textBoxPRN3_Az.Text != value)
        {
          textBoxPRN3_Az.Text = value;
        }
      }
    }

    public string textBoxPRN3_Ele_Text
    {
      get { return textBoxPRN3_Ele.Text; }
      set
      {
        if (textBoxPRN3_Ele.Text != value)
        {
          textBoxPRN3_Ele.Text = value;
        }
      }
    }

    public string textBoxPRN3_Lon_Text
    {
      get { return textBoxPRN3_Lon.Text; }
      set
      {
        if (textBoxPRN3_Lon.Text != value)
        {
          textBoxPRN3_Lon.Text = value;
        }
      }
    }

    /// <summary>
    /// Assigns with no comparison; WinForms raises CheckedChanged only when the value really
    /// changes, and that change is forwarded as radioButtonSBASAutoModeCheckedChanged.
    /// </summary>
    public bool radioButtonSBASAutoMode_Checked
    {
      get { return radioButtonSBASAutoMode.Checked; }
      set
      {
        radioButtonSBASAutoMode.Checked = value;
      }
    }
    
    /// <summary>
    /// Same as the auto mode setter; a change made from code is forwarded as
    /// radioButtonSBASPRNManualCheckedChanged just like a user click.
    /// </summary>
    public bool radioButtonSBASPRNManual_Checked
    {
      get { return radioButtonSBASPRNManual.Checked; }
      set
      {
        radioButtonSBASPRNManual.Checked = value;
      }
    }

    /// <summary>
    /// Value1 belongs to the progress bar type used here; as with the text properties, the setter
    /// skips the write when the value is unchanged.
    /// </summary>
    public int verticalProgressBar1_Value1
    {
      get { return verticalProgressBar1.Value1; }
      set
      {
        if (verticalProgressBar1.Value1 != value)
        {
          verticalProgressBar1.Value1 = value;
        }
      }
    }
    public int verticalProgressBar2_Value1
    {
      get { return verticalProgressBar2.Value1; }
      set
      {
        if (verticalProgressBar2.Value1 != value)
        {
          verticalProgressBar2.Value1 = value;
        }
      }
    }
    public int verticalProgressBar3_Value1
    {
      get { return verticalProgressBar3.Value1; }
      set
      {
        if (verticalProgressBar3.Value1 != value)
        {
          verticalProgressBar3.Value1 = value;
        }
      }
    }

    /// <summary>
    /// Enabled properties let a presenter lock PRN choice, for example while auto mode is checked;
    /// they assign without comparison.
    /// </summary>
    public bool comboBoxSBASPRN1_Enabled
    {
      get { return comboBoxSBASPRN1.Enabled; }
      set
      {
        comboBoxSBASPRN1.Enabled = value;
      }
    }

    public bool comboBoxSBASPRN2_Enabled
    {
      get { return comboBoxSBASPRN2.Enabled; }
      set
      {
        comboBoxSBASPRN2.Enabled = value;
      }
    }

    public bool comboBoxSBASPRN3_Enabled
    {
      get { return comboBoxSBASPRN3.Enabled; }
      set
      {
        comboBoxSBASPRN3.Enabled = value;
      }
    }

    /// <summary>
    /// ReadOnly keeps the text visible but stops the user from editing it, unlike Enabled on the
    /// combo boxes.
    /// </summary>
    public bool textBoxPRN1_ReadOnly
    {
      get { return textBoxPRN1.ReadOnly; }
      set
      {
        textBoxPRN1.ReadOnly = value;
      }
    }

    public bool textBoxPRN2_ReadOnly
    {
      get { return textBoxPRN2.ReadOnly; }
      set
      {
        textBoxPRN2.ReadOnly = value;
      }
    }

    public bool textBoxPRN3_ReadOnly
    {
      get { return textBoxPRN3.ReadOnly; }
      set
      {
        textBoxPRN3.ReadOnly = value;
      }
    }

    /// <summary>
    /// Only marks the panel for repaint; the drawing itself happens later in the Paint event
    /// forwarded as panelBERErrorPlotPaint.
    /// </summary>
    public void panelBERErrorPlot_Invalidate()
    {
      panelBERErrorPlot.Invalidate();
    }

    /// <summary>
    /// Dispose raises Disposed, so ControlDisposed subscribers run before this returns; the view is
    /// unusable afterwards, and the result is always DialogResult.None.
    /// </summary>
    public DialogResult CloseControl()
    {
      this.Dispose();
      return DialogResult.None;
    }
  }
}
