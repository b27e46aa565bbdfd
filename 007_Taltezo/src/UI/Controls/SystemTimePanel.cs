/*
 * A top-bar panel that shows the time and, optionally, the date in two fill labels. Both are
 * refreshed once a second from GPSTime.UtcNow by a timer. On each tick CheckColours compares
 * GPSTime.ClockStatus with the last seen status and recolours the labels and the panel background
 * only when it has changed. OnResize stacks the two labels or gives the time label the whole
 * panel, depending on ShowDate.
 */
using System;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Drawing;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Design;
using Taltezo.Services.Conversion;

namespace Taltezo.UI.Controls
{
	public class SystemTimePanel : CaldeviaTopBarPanel
	{
		/// <summary>
		/// Inset in pixels for the status frame drawn in OnPaintBackground.
		/// </summary>
		private const int PADDING = 2;
		private CaldeviaFillLabel time;
		private CaldeviaFillLabel date;
		private bool _show_date;
		private Timer dateupdate;
		private SensorStatus clockStatus;
		
		public SystemTimePanel() : base()		
		{
			this.SetStyle(ControlStyles.UserPaint
			              | ControlStyles.ResizeRedraw
			              | ControlStyles.OptimizedDoubleBuffer, true);		
			time = new CaldeviaFillLabel();
			time.Text = GetTime();
			time.FontType = CaldeviaFontTypes.Small;
			time.FontColour = CaldeviaColourTypes.LightBackground;
			// Both labels start with the unsafe colours that match clockStatus Unknown, so
			// CheckColours need not run before the first tick.
			time.BackgroundColour = CaldeviaColourTypes.UnsafeBackground;
			
			date = new CaldeviaFillLabel();			
			date.Text = GetDate();
			date.TextAlign = ContentAlignment.MiddleCenter;
			date.FontType = CaldeviaFontTypes.Small;
			date.FontColour = CaldeviaColourTypes.LightBackground;
			date.BackgroundColour = CaldeviaColourTypes.UnsafeBackground;
			
			// The field starts false, so this assignment runs the setter, which shows the date
			// label and lays out both labels.
			ShowDate = true;
			clockStatus = SensorStatus.Unknown;
			if (!DesignMode) {
				dateupdate = new Timer();
				dateupdate.Interval = 1000;
				dateupdate.Enabled = true;
				dateupdate.Tick += new EventHandler(dateupdate_Tick);
			}
			Controls.Add(date);
			Controls.Add(time);
		}
		
		public bool ShowDate {
			get { return _show_date; }
			set {
				if (_show_date != value) {
					_show_date = value;
					date.Visible = _show_date;
					OnResize(EventArgs.Empty);
				}
			}
		}
		
		private static string GetTime() {
			return DateAndTime.CurrentTimeFormat(GPSTime.UtcNow);
		}
		private static string GetDate() {
			return DateAndTime.CurrentDateFormat(GPSTime.UtcNow);
		}
		
		/// <summary>
		/// One pixel is taken off for DrawRectangle's edge, then PADDING off each side; for
		/// example, a 100 x 50 panel gives (2, 2, 95, 45).
		/// </summary>
		private Rectangle ActualClientRectangle {
			get {
				Rectangle rect = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width-1, ClientRectangle.Height -1);
				rect.Inflate(-PADDING, -PADDING);
				return rect;
			}
		}
		
		private void dateupdate_Tick(object sender, EventArgs e)
		{
		    CheckColours();
			date.Text = GetDate();
			time.Text = GetTime();
		}
		private void CheckColours()
		{
			// Acts only when the status changes. Normal makes both labels transparent with Value
			// text; Reduced uses the caution background; any other status uses unsafe colours.
			if (clockStatus != GPSTime.ClockStatus) {
				clockStatus = GPSTime.ClockStatus;
				switch (clockStatus) {
					case SensorStatus.Normal:
						date.Transparent = true;
						time.Transparent = true;
						date.FontColour = CaldeviaColourTypes.Value;
						time.FontColour = CaldeviaColourTypes.Value;
						break;
					case SensorStatus.Reduced:
						date.Transparent = false;
						time.Transparent = false;
						date.FontColour = CaldeviaColourTypes.Value;
						time.FontColour = CaldeviaColourTypes.Value;
						date.BackgroundColour = CaldeviaColourTypes.CautionBackground;
						time.BackgroundColour = CaldeviaColourTypes.CautionBackground;
						break;
					case SensorStatus.Unknown:
					case SensorStatus.Invalid:
					default:
						date.Transparent = false;
						time.Transparent = false;
						date.FontColour = CaldeviaColourTypes.LightBackground;
						time.FontColour = CaldeviaColourTypes.LightBackground;
						date.BackgroundColour = CaldeviaColourTypes.UnsafeBackground;
						time.BackgroundColour = CaldeviaColourTypes.UnsafeBackground;
						break;
				}
				Refresh();
			}
		}
		
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			
			// Normal status paints nothing extra; Reduced fills with caution and any other status
			// with unsafe, each framed by a dark line.
			if (clockStatus != SensorStatus.Normal) {			
				System.Drawing.Brush brsh = null;
				switch(clockStatus) {
						case SensorStatus.Reduced:
							brsh = CaldeviaBrushes.CautionBackground;
							break;
						case SensorStatus.Invalid:
						default:
							brsh = CaldeviaBrushes.UnsafeBackground;
							break;
				}
				Rectangle rect = ActualClientRectangle;
				e.Graphics.FillRectangle(brsh, rect);
				e.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, rect);				
			}
			
		}
		/// <summary>
		/// With the date shown, each label is Width - 6 wide and Height / 2 - 4 tall, with time
		/// placed directly under date. For example, height 60 gives date at 4–30 and time at 30–56,
		/// and the time ends up bottom-aligned. Without the date, time is inset 12 px top and
		/// bottom and centred.
		/// </summary>
		protected override void OnResize(EventArgs eventargs)
		{			
			if (ShowDate) {				
				date.Location = new Point(3, 4);
				date.Size = new Size(ClientRectangle.Width - 6, (ClientRectangle.Height/2 - 4));				
				time.TextAlign = ContentAlignment.TopCenter;
				time.Location = new Point(3, date.Bottom);
				time.Size = new Size(ClientRectangle.Width - 6, (ClientRectangle.Height/2 -4));				
				time.TextAlign = ContentAlignment.BottomCenter;
			} else {
				time.Location = new Point(3, 12);
				time.Size = new Size(ClientRectangle.Width - 6, ClientRectangle.Height - 24);				
				time.TextAlign = ContentAlignment.MiddleCenter;
			}
			base.OnResize(eventargs);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
			// The timer is disposed after the base, so no further ticks update the labels.
			if (disposing && dateupdate != null) {
				dateupdate.Dispose();
			}
		}
	}
}
