/*
 * A Windows Forms control that shows satellite tracking data: signal strength bars for each
 * constellation, a polar plot panel and text boxes of used and tracked counts. It hands its
 * widgets to a presenter through the ISatellitesInfoControlView interface. The constructor stores
 * the serial connection, builds the presenter with this view, and hooks the control's own paint,
 * radio button, dispose and load events so they are raised again as public events. Load fills the
 * three bar arrays and only then raises ControlLoad. Each text property setter raises
 * SatelliteDataChanged only when the new text differs from what is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonCode;

using CustomControls;

using SR;

namespace TalteDor
{
	public class SatellitesInfoControlView : SatellitesInfoControl, TalteDor.ISatellitesInfoControlView, ICustomControl
	{
		/// <summary>
		/// Set once in the constructor and only read through the SerialConnection property.
		/// </summary>
		private SerialConnection _myConnection;

		public event PaintEventHandler panelSatellitePolarPlotPaint;

		public event EventHandler SatelliteDataChanged;

		public event EventHandler ControlDisposed;

		public event EventHandler ControlLoad;

		public event EventHandler radioButtonMasterCheckedChanged;

		public SerialConnection SerialConnection
		{
			get { return _myConnection; }
		}

		GPSDatabase db = GPSDatabase.Instance;

		/// <summary>
		/// Each array has 16 slots, and slot i holds the bar whose name ends in i+1, so slot 0
		/// holds bar 01. All slots stay null until the Load handler runs, so readers must wait for
		/// ControlLoad.
		/// </summary>
		VerticalProgressBarHeaderText[] _myGPSProgressBars = new VerticalProgressBarHeaderText[16];
		VerticalProgressBarHeaderText[] _myGLONASSProgressBars = new VerticalProgressBarHeaderText[16];
		VerticalProgressBarHeaderText[] _myGalileoProgressBars = new VerticalProgressBarHeaderText[16];

		public SatellitesInfoControlView(SerialConnection inConnection)
		{
			_myConnection = inConnection;

			ISatellitesInfoControlView myView = this;

			// The presenter is not kept in a field. It is built before the internal handlers are
			// attached, so it can subscribe to the public events before any Load or Paint fires.
			new SatellitesInfoControlPresenter(myView);

			panelSatellitePolarPlot.Paint += new PaintEventHandler(panelSatellitePolarPlot_Paint);
			radioButtonMaster.CheckedChanged += new EventHandler(radioButtonMaster_CheckedChanged);
			Disposed += new EventHandler(SatellitesInfoControlView_Disposed);
			Load += new EventHandler(SatellitesInfoControlView_Load);

			// The legend pictures get fixed circle images that match the colours used for each
			// satellite category.
			pictureBoxGLONASS.Image = SharedResources.BrownCircle;
			pictureBoxSBAS.Image = SharedResources.YellowCircle;
			pictureBoxAboveMask.Image = SharedResources.OrangeCircle;
			pictureBoxBelowMask.Image = SharedResources.WhiteCircle;
			// Opens the control on the first tab of the bar tab control.
			tabControlSNRBars.SelectedIndex = 0;
		}

		/// <summary>
		/// Runs when the control is first loaded, after the designer has created the bar controls,
		/// so their references can be copied into the arrays.
		/// </summary>
		void SatellitesInfoControlView_Load(object sender, EventArgs e)
		{
			_myGPSProgressBars[0] = vProgressBarGPS01;
			_myGPSProgressBars[1] = vProgressBarGPS02;
			_myGPSProgressBars[2] = vProgressBarGPS03;
			_myGPSProgressBars[3] = vProgressBarGPS04;
			_myGPSProgressBars[4] = vProgressBarGPS05;
			_myGPSProgressBars[5] = vProgressBarGPS06;
			_myGPSProgressBars[6] = vProgressBarGPS07;
			_myGPSProgressBars[7] = vProgressBarGPS08;
			_myGPSProgressBars[8] = vProgressBarGPS09;
			_myGPSProgressBars[9] = vProgressBarGPS10;
			_myGPSProgressBars[10] = vProgressBarGPS11;
			_myGPSProgressBars[11] = vProgressBarGPS12;
			_myGPSProgressBars[12] = vProgressBarGPS13;
			_myGPSProgressBars[13] = vProgressBarGPS14;
			_myGPSProgressBars[14] = vProgressBarGPS15;
			_myGPSProgressBars[15] = vProgressBarGPS16;

			_myGLONASSProgressBars[0] = vProgressBarGLONASS01;
			_myGLONASSProgressBars[1] = vProgressBarGLONASS02;
			_myGLONASSProgressBars[2] = vProgressBarGLONASS03;
			_myGLONASSProgressBars[3] = vProgressBarGLONASS04;
			_myGLONASSProgressBars[4] = vProgressBarGLONASS05;
			_myGLONASSProgressBars[5] = vProgressBarGLONASS06;
			_myGLONASSProgressBars[6] = vProgressBarGLONASS07;
			_myGLONASSProgressBars[7] = vProgressBarGLONASS08;
			_myGLONASSProgressBars[8] = vProgressBarGLONASS09;
			_myGLONASSProgressBars[9] = vProgressBarGLONASS10;
			_myGLONASSProgressBars[10] = vProgressBarGLONASS11;
			_myGLONASSProgressBars[11] = vProgressBarGLONASS12;
			_myGLONASSProgressBars[12] = vProgressBarGLONASS13;
			_myGLONASSProgressBars[13] = vProgressBarGLONASS14;
			_myGLONASSProgressBars[14] = vProgressBarGLONASS15;
			_myGLONASSProgressBars[15] = vProgressBarGLONASS16;

			_myGalileoProgressBars[0] = vProgressBarGalileo01;
			_myGalileoProgressBars[1] = vProgressBarGalileo02;
			_myGalileoProgressBars[2] = vProgressBarGalileo03;
			_myGalileoProgressBars[3] = vProgressBarGalileo04;
			_myGalileoProgressBars[4] = vProgressBarGalileo05;
			_myGalileoProgressBars[5] = vProgressBarGalileo06;
			_myGalileoProgressBars[6] = vProgressBarGalileo07;
			_myGalileoProgressBars[7] = vProgressBarGalileo08;
			_myGalileoProgressBars[8] = vProgressBarGalileo09;
			_myGalileoProgressBars[9] = vProgressBarGalileo10;
			_myGalileoProgressBars[10] = vProgressBarGalileo11;
			_myGalileoProgressBars[11] = vProgressBarGalileo12;
			_myGalileoProgressBars[12] = vProgressBarGalileo13;
			_myGalileoProgressBars[13] = vProgressBarGalileo14;
			_myGalileoProgressBars[14] = vProgressBarGalileo15;
			_myGalileoProgressBars[15] = vProgressBarGalileo16;

			// Raised after all 48 slots are filled, so a handler sees complete arrays. Nothing is
			// raised when there are no subscribers.
			if (ControlLoad != null)
			{
				ControlLoad(this, new EventArgs());
			}
		}

		/// <summary>
		/// Passes on the original sender and arguments, so listeners see the control as the sender.
		/// </summary>
		void SatellitesInfoControlView_Disposed(object sender, EventArgs e)
		{
			if (ControlDisposed != null)
			{
				ControlDisposed(sender, e);
			}
		}

		void radioButtonMaster_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonMasterCheckedChanged != null)
			{
				radioButtonMasterCheckedChanged(sender, e);
			}
		}

		/// <summary>
		/// The panel's painting is left entirely to subscribers. With none attached, the panel only
		/// draws its own background.
		/// </summary>
		void panelSatellitePolarPlot_Paint(object sender, PaintEventArgs e)
		{
			if (panelSatellitePolarPlotPaint != null)
			{
				panelSatellitePolarPlotPaint(sender, e);
			}
		}

		#region ISatellitesInfoControlView

		/// <summary>
		/// Invalidate queues a repaint. That repaint later raises the panel's Paint event and so
		/// panelSatellitePolarPlotPaint.
		/// </summary>
		public void panelSatellitePolarPlot_Invalidate()
		{
			panelSatellitePolarPlot.Invalidate();
		}

		/// <summary>
		/// The client area gives the size subscribers use to work out the plot's geometry when they
		/// paint.
		/// </summary>
		public Rectangle panelSatellitePolarPlot_ClientRectangle
		{
			get
			{
				return panelSatellitePolarPlot.ClientRectangle;
			}
		}

		/// <summary>
		/// Comparing first means that setting the same text again raises nothing. When the text
		/// changes, SatelliteDataChanged is invoked with no null check and with null sender and
		/// arguments. A handler must therefore be attached before any differing value is set.
		/// </summary>
		public string textBoxAboveMask_Text
		{
			get
			{
				return textBoxAboveMask.Text;
			}
			set
			{
				if (textBoxAboveMask.Text != value)
				{
					textBoxAboveMask.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		/// <summary>
		/// Follows the same rule as textBoxAboveMask_Text: the text changes and the event fires
		/// only when the value differs.
		/// </summary>
		public string textBoxCorrections_Text
		{
			get
			{
				return textBoxCorrections.Text;
			}
			set
			{
				if (textBoxCorrections.Text != value)
				{
					textBoxCorrections.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		/// <summary>
		/// Uses the same change-only notification as the other text properties.
		/// </summary>
		public string textBoxUsedL1_Text
		{
			get
			{
				return textBoxUsedL1.Text;
			}
			set
			{
				if (textBoxUsedL1.Text != value)
				{
					textBoxUsedL1.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		public string textBoxUsedL2_Text
		{
			get
			{
				return textBoxUsedL2.Text;
			}
			set
			{
				if (textBoxUsedL2.Text != value)
				{
					textBoxUsedL2.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		public string textBoxUsedG1_Text
		{
			get
			{
				return textBoxUsedG1.Text;
			}
			set
			{
				if (textBoxUsedG1.Text != value)
				{
					textBoxUsedG1.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		public string textBoxUsedG2_Text
		{
			get
			{
				return textBoxUsedG2.Text;
			}
			set
			{
				if (textBoxUsedG2.Text != value)
				{
					textBoxUsedG2.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		/// <summary>
		/// Uses the same change-only notification. For example, setting "8" when "8" is shown
		/// raises nothing, while setting "9" raises SatelliteDataChanged once.
		/// </summary>
		public string textBoxGNSSTracked_Text
		{
			get
			{
				return textBoxGNSSTracked.Text;
			}
			set
			{
				if (textBoxGNSSTracked.Text != value)
				{
					textBoxGNSSTracked.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		public string textBoxSBASUsed_Text
		{
			get
			{
				return textBoxSBASUsed.Text;
			}
			set
			{
				if (textBoxSBASUsed.Text != value)
				{
					textBoxSBASUsed.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		public string textBoxSBASTracked_Text
		{
			get
			{
				return textBoxSBASTracked.Text;
			}
			set
			{
				if (textBoxSBASTracked.Text != value)
				{
					textBoxSBASTracked.Text = value;
					SatelliteDataChanged.Invoke(null, null);
				}
			}
		}

		/// <summary>
		/// The visibility and checked properties pass straight through to their controls and raise
		/// no SatelliteDataChanged.
		/// </summary>
		public bool radioButtonMaster_Visible
		{
			get
			{
				return radioButtonMaster.Visible;
			}
			set
			{
				radioButtonMaster.Visible = value;
			}
		}

		public bool radioButtonSlave_Visible
		{
			get
			{
				return radioButtonSlave.Visible;
			}
			set
			{
				radioButtonSlave.Visible = value;
			}
		}

		/// <summary>
		/// Read-only, giving the control's back colour to code that paints to match it.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				return BackColor;
			}
		}

		/// <summary>
		/// The guard skips assigning an index that is already selected.
		/// </summary>
		public int tabControlSNRBars_SelectedIndex
		{
			get
			{
				return tabControlSNRBars.SelectedIndex;
			}
			set
			{
				if (tabControlSNRBars.SelectedIndex != value)
				{
					tabControlSNRBars.SelectedIndex = value;
				}
			}
		}

		/// <summary>
		/// Returns the live tab page collection, so adding or removing pages through it changes the
		/// shown tabs.
		/// </summary>
		public TabControl.TabPageCollection tabControlSNRBars_TabPages
		{
			get
			{
				return tabControlSNRBars.TabPages;
			}
		}

		public bool textBoxSBASTracked_Visible
		{
			get
			{
				return textBoxSBASTracked.Visible;
			}
			set
			{
				textBoxSBASTracked.Visible = value;
			}
		}

		public bool textBoxSBASUsed_Visible
		{
			get
			{
				return textBoxSBASUsed.Visible;
			}
			set
			{
				textBoxSBASUsed.Visible = value;
			}
		}

		public bool labelSBASTracked_Visible
		{
			get
			{
				return labelSBASTracked.Visible;
			}
			set
			{
				labelSBASTracked.Visible = value;
			}
		}

		public bool labelSBASUsed_Visible
		{
			get
			{
				return labelSBASUsed.Visible;
			}
			set
			{
				labelSBASUsed.Visible = value;
			}
		}

		public bool labelSBASSatsStatic_Visible
		{
			get
			{
				return labelSBASSatsStatic.Visible;
			}
			set
			{
				labelSBASSatsStatic.Visible = value;
			}
		}

		public bool radioButtonMaster_Checked
		{
			get
			{
				return radioButtonMaster.Checked;
			}
			set
			{
				radioButtonMaster.Checked = value;
			}
		}

		/// <summary>
		/// Returns the array itself, not a copy, so callers read the very bars shown on screen. Its
		/// entries are null until Load has run.
		/// </summary>
		public VerticalProgressBarHeaderText[] vGPSProgressBars
		{
			get
			{
				return _myGPSProgressBars;
			}
		}

		public VerticalProgressBarHeaderText[] vGLONASSProgressBars
		{
			get
			{
				return _myGLONASSProgressBars;
			}
		}

		/// <summary>
		/// IndexOf gives -1 when the page is not in the tab control's collection, for example after
		/// it has been removed through tabControlSNRBars_TabPages.
		/// </summary>
		public int tabPageSNRGalileo_Index
		{
			get
			{
				return tabControlSNRBars.TabPages.IndexOf(tabPageSNRGalileo);
			}
		}

		public int tabPageSNRGLONASS_Index
		{
			get
			{
				return tabControlSNRBars.TabPages.IndexOf(tabPageSNRGLONASS);
			}
		}

		/// <summary>
		/// Disposing raises Disposed, which is forwarded as ControlDisposed before this method
		/// returns DialogResult.None.
		/// </summary>
		public DialogResult CloseControl()
		{
			this.Dispose();
			return DialogResult.None;
		}

		#endregion
	}
}
