/*
 * Builds one row of an event list out of four child controls that a host control owns and places:
 * an acknowledge button plus time, source and message labels. The item is not a control itself.
 * AddToControl and RemoveFromControl put the children into a host's collection, and ResizeControls
 * lays them out left to right within a given rectangle. Assigning AlarmEntry fills the children
 * from the entry. A child is shown only when the item is visible and its entry is non-null with a
 * severity other than Unknown.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.AppFramework.Events;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;
using Taltezo.UI.Controls;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Conversion;

namespace Taltezo.UI.Controls.EventList
{
    class EventListItem : IDisposable 
	{
		private EventAckButton cbAck;
		private CaldeviaFillLabel lblTime;
		private CaldeviaFillLabel lblSource;
		private CaldeviaFillLabel lblMessage;
		private DateTime? tt;
		private IAlarmEntry alm;
	    public event EventHandler Clicked;

		bool visible = true;

        public EventListItem()
		{
			CreateControls();
		}

		void CreateControls()
		{
			cbAck = new EventAckButton();
			cbAck.Click += cbAck_Click;
			lblTime = new CaldeviaFillLabel();
			lblTime.ScaleHeightOnly = true;
			lblTime.Transparent = true;
			lblTime.TextAlign = ContentAlignment.MiddleLeft;

			lblSource = new CaldeviaFillLabel();
			lblSource.ScaleHeightOnly = true;
			lblSource.Transparent = true;
			lblSource.TextAlign = ContentAlignment.MiddleLeft;

			lblMessage = new CaldeviaFillLabel();
			lblMessage.ScaleHeightOnly = true;
			lblMessage.Transparent = true;
			lblMessage.TextAlign = ContentAlignment.MiddleLeft;

			cbAck.Text = "";
			lblTime.Text = DateTime.Now.ToLongTimeString();
			lblTime.FontType = CaldeviaFontTypes.AlarmSmall;
			lblSource.Text = "";
			lblSource.FontType = CaldeviaFontTypes.AlarmSmall;
			lblMessage.Text = "";
			lblMessage.FontType = CaldeviaFontTypes.AlarmSmall;

			// The field starts true, so this assignment goes through the setter and hides every
			// child until an entry is assigned.
			Visible = false;
		}


        private void cbAck_Click(object sender, EventArgs e)
		{
            Clicked?.Invoke(this, e);
		}

		public void AddToControl(Control.ControlCollection cc)
		{
			// Dispose sets the children to null, so the item can be added to a host again after
			// disposal because the children are rebuilt here.
			if (this.cbAck == null)
				CreateControls();
			cc.Add(cbAck);
			cc.Add(lblTime);
			cc.Add(lblSource);
			cc.Add(lblMessage);
		}

		public void RemoveFromControl(Control.ControlCollection cc)
		{
			// Nothing to remove once the item has been disposed.
			if (this.cbAck == null)
				return;
			cc.Remove(cbAck);
			cc.Remove(lblTime);
			cc.Remove(lblSource);
			cc.Remove(lblMessage);
		}

		public void RefreshTime()
		{
			lblTime.Text = " " + DateAndTime.CurrentTimeFormat(this.tt); 
		}

		public IAlarmEntry AlarmEntry
		{
			get
			{
				return this.alm;
			}
			set
			{
				if (cbAck == null)
					CreateControls();
				if (value != null)
				{
					cbAck.Checked = false;
					cbAck.Type = value.Severity;
					// The button also shows as active for an entry with no state that is not
					// auto-acknowledged, even when it is not active.
					cbAck.Active = value.IsActive || ((value.Stateless && !value.AutoAck)); //Memory and not autoack shows active
					this.tt = value.TimeTag;
					lblTime.Text = " " + DateAndTime.CurrentTimeFormat(this.tt);
					lblSource.Text = " " + value.Source;
					lblMessage.Text = " " + value.Message;
				}
				alm = value;
				// Visibility is worked out again even when the value is null, so clearing the
				// entry hides the whole row.
				cbAck.Visible = (this.visible) && (alm != null) && (alm.Severity != EventSeverity.Unknown);
				lblTime.Visible = (this.visible) && (alm != null) && (alm.Severity != EventSeverity.Unknown);
				lblSource.Visible = (this.visible) && (alm != null) && (alm.Severity != EventSeverity.Unknown);
				lblMessage.Visible = (this.visible) && (alm != null) && (alm.Severity != EventSeverity.Unknown);
			}
		}

		void OnStateChanged(object sender, EventArgs e)
		{
			cbAck.Active = alm.IsActive;
			cbAck.Checked = alm.IsAcknowledged;
		}

		internal void ResizeControls(Rectangle rect)
		{
			if (Visible)
			{
				// Widths are percentages of the row. For a 400-pixel row at x = 0 in a non-US time
				// format, the button gets 20 pixels, time 52 and source 68. The source label then
				// ends at 140, and the message label gets the remaining 260.
				int ackWidthPct = 5;
				int timeWidthPct = DateAndTime.GetCurrentTimeFormat() == TimeFormat.USTimeFormat ? 18 : 13;
				int sourceWidthPct = 17;

				cbAck.Location = rect.Location;
				cbAck.Size = new Size((int)(rect.Width * ackWidthPct / 100.0), rect.Height);
				cbAck.Enabled = true;

				lblTime.Location = new Point(cbAck.Right, rect.Y);
				lblTime.Size = new Size((int)(rect.Width * timeWidthPct / 100.0), rect.Height);

				lblSource.Location = new Point(lblTime.Right, rect.Y);
				lblSource.Size = new Size((int)(rect.Width * sourceWidthPct / 100.0), rect.Height);

				lblMessage.Location = new Point(lblSource.Right, rect.Y);
				lblMessage.Size = new Size(rect.Width - lblSource.Right, rect.Height);
			}
			else
			{
				this.Visible = false;
				cbAck.Enabled = false;
			}
		}


		#region Properties

		internal bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				if (visible != value)
				{
					visible = value;
					cbAck.Visible = (this.visible) && (alm != null) && (alm.Severity != EventSeverity.Unknown);
					lblTime.Visible = cbAck.Visible;
					// A source label with zero width is kept hidden even when the rest of the row
					// is shown.
					lblSource.Visible = cbAck.Visible && (lblSource.Width > 0);
					lblMessage.Visible = cbAck.Visible;
				}
			}
		}
		#endregion

		/// <summary>
		/// Disposes the children and clears the fields. After this, AddToControl or an AlarmEntry
		/// assignment creates new controls.
		/// </summary>
		public void Dispose()
		{
			cbAck.Dispose();
			lblTime.Dispose();
			lblSource.Dispose();
			lblMessage.Dispose();
			cbAck = null;
			lblTime = null;
			lblSource = null;
			lblMessage = null;
		}
	}
}
