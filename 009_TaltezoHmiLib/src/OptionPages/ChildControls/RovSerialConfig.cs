/*
 * Lets a user pick a serial port, a baud rate and a combined parity/data/stop-bit preset, and
 * exposes each choice as a typed property. The constructor fills the baud-rate list from a
 * dictionary bound through a BindingSource, and the preset list with two fixed entries. The port
 * list must be supplied through AvailablePorts before Port can select anything. Parity, DataBits
 * and StopBits all read and write the same preset combo box by index, so setting any one of them
 * also changes the other two.
 */
using Taltezo.HmiLib.Network;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Taltezo.HmiLib.OptionPages.ChildControls
{
  public class RovSerialConfig : Taltezo.UI.Controls.CaldeviaUserControl
  {
    private System.ComponentModel.IContainer components;
    private Taltezo.UI.Controls.CaldeviaGroupBox caldeviaGroupBox1;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel3;
    private Taltezo.UI.Controls.CaldeviaComboBox cmdBaudRate;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel2;
    private Taltezo.UI.Controls.CaldeviaComboBox cmbPort;
    private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel1;
    private Taltezo.UI.Controls.CaldeviaComboBox cmbParityDataStopBits;

    public RovSerialConfig()
    {
      InitializeComponent();

      // Set up baud rates:
      Dictionary<SerialPortSetup.EBaudRate, string> baudRate = new Dictionary<SerialPortSetup.EBaudRate,string>();
      // Each key is an enum value whose display text comes from BaudRateToString; BaudRate depends
      // on the key being the selected value.
      baudRate.Add(SerialPortSetup.EBaudRate.BAUD_4800, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_4800));
      baudRate.Add(SerialPortSetup.EBaudRate.BAUD_9600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_9600));
      baudRate.Add(SerialPortSetup.EBaudRate.BAUD_19200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_19200));
      baudRate.Add(SerialPortSetup.EBaudRate.BAUD_38400, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_38400));
      baudRate.Add(SerialPortSetup.EBaudRate.BAUD_57600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_57600));
      baudRate.Add(SerialPortSetup.EBaudRate.BAUD_115200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_115200));

      var source = new BindingSource() {DataSource = baudRate};
      cmdBaudRate.DataSource = source;
      // With ValueMember set to "Key", SelectedValue returns the enum itself, which the BaudRate
      // getter casts back.
      cmdBaudRate.ValueMember = "Key";
      cmdBaudRate.DisplayMember = "Value";

      // Parity, stop bits and data bits:
      cmbParityDataStopBits.Items.Add("N-8-1");
      // Index 0 is N-8-1 and index 1 is O-7-2; Parity, DataBits and StopBits hard-code these
      // indexes, so reordering or adding entries changes what they report.
      cmbParityDataStopBits.Items.Add("O-7-2");
    }

    public ICollection<string> AvailablePorts
    {
      set
      {
        // Replacing the items drops any current selection, so Port should be set after this.
        cmbPort.Items.Clear();
        cmbPort.Items.AddRange(value.ToArray());
      }
    }

    public string Port
    {
      get
      {
        if(cmbPort.SelectedItem != null)
        {
          return cmbPort.SelectedItem.ToString();
        }
        else
        {
          return string.Empty;
        }
      }
      set
      {
        foreach(string item in cmbPort.Items)
        {
          // The match ignores case, so "com3" selects "COM3"; if nothing matches, the selection
          // stays as it was.
          if(string.Equals(item, value, System.StringComparison.OrdinalIgnoreCase))
          {
            cmbPort.SelectedItem = item;
            break;
          }
        }
      }
    }

    public SerialPortSetup.EBaudRate BaudRate
    {
      get
      {
        if(cmdBaudRate.SelectedValue != null)
        {
          return (SerialPortSetup.EBaudRate) cmdBaudRate.SelectedValue;
        }
        // With nothing selected, the getter falls back to 38400.
        return SerialPortSetup.EBaudRate.BAUD_38400;
      }
      set
      {
        cmdBaudRate.SelectedValue = value;
      }
    }

    public SerialPortSetup.EParity Parity
    {
      get
      {
        if(cmbParityDataStopBits.SelectedIndex >= 0)
        {
          return cmbParityDataStopBits.SelectedIndex == 0 ? SerialPortSetup.EParity.NONE : SerialPortSetup.EParity.ODD;
        }
        return SerialPortSetup.EParity.NONE;
      }
      set
      {
        cmbParityDataStopBits.SelectedIndex = (value == SerialPortSetup.EParity.ODD) ? 1 : 0;
      }
    }

    public byte DataBits
    {
      get
      {
        if(cmbParityDataStopBits.SelectedIndex >= 0)
        {
          return (byte) (cmbParityDataStopBits.SelectedIndex == 0 ? 8 : 7);
        }
        return 8;
      }
      set
      {
        // Example: setting DataBits to 7 selects O-7-2, which also makes Parity ODD and StopBits
        // 2; any other value selects N-8-1.
        cmbParityDataStopBits.SelectedIndex = (value == 7 ? 1 : 0);
      }
    }

    public byte StopBits
    {
      get
      {
        if(cmbParityDataStopBits.SelectedIndex >= 0)
        {
          return cmbParityDataStopBits.SelectedIndex == 0 ? (byte)1 : (byte)2;
        }
        return 1;
      }
      set
      {
        cmbParityDataStopBits.SelectedIndex = (value == 2 ? 1 : 0);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Every combo box uses DropDownList, so only listed entries can be chosen.
    /// </summary>
    private void InitializeComponent()
    {
      this.caldeviaGroupBox1 = new Taltezo.UI.Controls.CaldeviaGroupBox();
      this.caldeviaLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.cmbPort = new Taltezo.UI.Controls.CaldeviaComboBox();
      this.caldeviaLabel2 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.cmdBaudRate = new Taltezo.UI.Controls.CaldeviaComboBox();
      this.caldeviaLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.cmbParityDataStopBits = new Taltezo.UI.Controls.CaldeviaComboBox();
      this.caldeviaGroupBox1.SuspendLayout();
      this.SuspendLayout();
      //
      // caldeviaGroupBox1
      //
      this.caldeviaGroupBox1.Controls.Add(this.cmbParityDataStopBits);
      this.caldeviaGroupBox1.Controls.Add(this.caldeviaLabel3);
      this.caldeviaGroupBox1.Controls.Add(this.cmdBaudRate);
      this.caldeviaGroupBox1.Controls.Add(this.caldeviaLabel2);
      this.caldeviaGroupBox1.Controls.Add(this.cmbPort);
      this.caldeviaGroupBox1.Controls.Add(this.caldeviaLabel1);
      this.caldeviaGroupBox1.Dock = DockStyle.Fill;
      this.caldeviaGroupBox1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.caldeviaGroupBox1.Location = new Point(0, 0);
      this.caldeviaGroupBox1.Name = "caldeviaGroupBox1";
      this.caldeviaGroupBox1.Size = new Size(492, 65);
      this.caldeviaGroupBox1.TabIndex = 0;
      this.caldeviaGroupBox1.TabStop = false;
      this.caldeviaGroupBox1.Text = "Serial settings";
      //
      // caldeviaLabel1
      //
      this.caldeviaLabel1.AutoSize = true;
      this.caldeviaLabel1.BackColor = Color.FromArgb(239, 239, 239);
      this.caldeviaLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
      this.caldeviaLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.caldeviaLabel1.ForeColor = Color.Black;
      this.caldeviaLabel1.Location = new Point(6, 26);
      this.caldeviaLabel1.Name = "caldeviaLabel1";
      this.caldeviaLabel1.Size = new Size(29, 15);
      this.caldeviaLabel1.TabIndex = 0;
      this.caldeviaLabel1.Text = "Port";
      this.caldeviaLabel1.TextAlign = ContentAlignment.MiddleCenter;
      //
      // cmbPort
      //
      this.cmbPort.BackColor = Color.White;
      this.cmbPort.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbPort.Font = new Font("Arial", 9F);
      this.cmbPort.ForeColor = Color.Black;
      this.cmbPort.FormattingEnabled = true;
      this.cmbPort.Location = new Point(41, 23);
      this.cmbPort.Name = "cmbPort";
      this.cmbPort.Size = new Size(80, 23);
      this.cmbPort.TabIndex = 1;
      //
      // caldeviaLabel2
      //
      this.caldeviaLabel2.AutoSize = true;
      this.caldeviaLabel2.BackColor = Color.FromArgb(239, 239, 239);
      this.caldeviaLabel2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
      this.caldeviaLabel2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.caldeviaLabel2.ForeColor = Color.Black;
      this.caldeviaLabel2.Location = new Point(127, 26);
      this.caldeviaLabel2.Name = "caldeviaLabel2";
      this.caldeviaLabel2.Size = new Size(60, 15);
      this.caldeviaLabel2.TabIndex = 2;
      this.caldeviaLabel2.Text = "Baud rate";
      this.caldeviaLabel2.TextAlign = ContentAlignment.MiddleCenter;
      //
      // cmdBaudRate
      //
      this.cmdBaudRate.BackColor = Color.White;
      this.cmdBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmdBaudRate.Font = new Font("Arial", 9F);
      this.cmdBaudRate.ForeColor = Color.Black;
      this.cmdBaudRate.FormattingEnabled = true;
      this.cmdBaudRate.Location = new Point(193, 23);
      this.cmdBaudRate.Name = "cmdBaudRate";
      this.cmdBaudRate.Size = new Size(80, 23);
      this.cmdBaudRate.TabIndex = 3;
      //
      // caldeviaLabel3
      //
      this.caldeviaLabel3.AutoSize = true;
      this.caldeviaLabel3.BackColor = Color.FromArgb(239, 239, 239);
      this.caldeviaLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
      this.caldeviaLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.caldeviaLabel3.ForeColor = Color.Black;
      this.caldeviaLabel3.Location = new Point(279, 26);
      this.caldeviaLabel3.Name = "caldeviaLabel3";
      this.caldeviaLabel3.Size = new Size(119, 15);
      this.caldeviaLabel3.TabIndex = 4;
      this.caldeviaLabel3.Text = "Parity, data, stop bits";
      this.caldeviaLabel3.TextAlign = ContentAlignment.MiddleCenter;
      //
      // cmbParityDataStopBits
      //
      this.cmbParityDataStopBits.BackColor = Color.White;
      this.cmbParityDataStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbParityDataStopBits.Font = new Font("Arial", 9F);
      this.cmbParityDataStopBits.ForeColor = Color.Black;
      this.cmbParityDataStopBits.FormattingEnabled = true;
      this.cmbParityDataStopBits.Location = new Point(404, 23);
      this.cmbParityDataStopBits.Name = "cmbParityDataStopBits";
      this.cmbParityDataStopBits.Size = new Size(80, 23);
      this.cmbParityDataStopBits.TabIndex = 5;
      //
      // RovSerialConfig
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.caldeviaGroupBox1);
      this.Name = "RovSerialConfig";
      this.Size = new Size(492, 65);
      this.caldeviaGroupBox1.ResumeLayout(false);
      this.caldeviaGroupBox1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
