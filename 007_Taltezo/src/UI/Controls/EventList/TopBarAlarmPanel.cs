/*
 * Shows unacknowledged alarms in a top bar: two rows when contracted and up to ten when the expand
 * button is pushed, plus a label counting alarms beyond ten. SetEvents copies the alarm list into
 * a fixed pool of ten EventListItem controls and records the counts and the highest active
 * severity. It then calls RefreshPanel, which lays out the items, resizes the panel and updates
 * the button. Lists that arrive before the window handle exists are held and applied from
 * OnHandleCreated, and calls from other threads are marshalled with Invoke. Clicking an item
 * raises SingleAlarmAcknowledged.
 */
namespace Taltezo.UI.Controls.EventList
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Taltezo.Services.AppFramework.Events;
    using Taltezo.Services.Conversion;
    using Taltezo.UI.Drawing;
    using Taltezo.UI.Views;

    public class TopBarAlarmPanel : CaldeviaShadePanel, IAlarmView
    {
        /// <summary>
        /// Raised from item_Clicked with the clicked item's alarm entry; the panel itself changes
        /// nothing when an item is clicked.
        /// </summary>
        public event EventHandler<AlarmEntryEventArgs<IAlarmEntry>> SingleAlarmAcknowledged;
        public event EventHandler<AlarmAcknowledgedEventArgs> MultipleAlarmsAcknowledged;

        private const int Spacing = 4;
        private const int ContractedSize = 2; // # of alarms shown when contracted
        /// <summary>
        /// Also the size of the item pool built in the constructor and the cap on topbar_alarms;
        /// the pool never grows.
        /// </summary>
        private const int ExpandedSize = 10; // max # of alarms shown

        /// <summary>
        /// Recomputed in OnResize as half the panel height while contracted, so two rows fill it;
        /// left unchanged while expanded, so rows keep their size as the panel grows.
        /// </summary>
        private int ItemHeight = 27; // height of one event item
        /// <summary>
        /// Client size recorded by the last RefreshPanel; OnResize lays out again only when the
        /// size differs from it.
        /// </summary>
        private Size last_size = new Size(0, 0); // last value when resizing
        private readonly List<EventListItem> entries = new List<EventListItem>();
        private readonly List<IAlarmEntry> waitingList = new List<IAlarmEntry>();
        private readonly AlarmPanelExpandButton btnExpand;
        private readonly CaldeviaFillLabel lblIndicator;
        private int unacked_alarms; // number of unacked alarms
        /// <summary>
        /// Set to the copied count by SetEvents and then recomputed by RefreshPanel; OnPaint draws
        /// one separator per displayed alarm.
        /// </summary>
        private int displayed_alarms; // number of actually displayed alarms
        private int topbar_alarms; // number of alarms displayed on the full list
        /// <summary>
        /// Highest severity among active entries in the first ten of the last list, compared by
        /// integer value; Unknown when none is active.
        /// </summary>
        private EventSeverity most_important; // severity of most important alarm

        public TopBarAlarmPanel() {

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                          ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
                          true);

            this.btnExpand = new AlarmPanelExpandButton {
                ToggleButton = true,
                Pushed = false,
                Number = 0,
                Severity = EventSeverity.Unknown,
                State = AlarmPanelExpandButton.ButtonState.Empty
            };
            this.btnExpand.PushedChanged += this.btnExpand_PushedChanged;

            this.lblIndicator = new CaldeviaFillLabel {
                ScaleHeightOnly = true,
                Text = "(0 more in list)",
                TextAlign = ContentAlignment.MiddleCenter,
                FontType = CaldeviaFontTypes.Small,
                Transparent = true,
                Visible = false
            };

            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.lblIndicator);

            // create 10 item controls
            for (var i = 0; i < ExpandedSize; i++) {
                // All ten items exist from the start and are only shown or hidden; SetEvents fills
                // them by index and RefreshPanel decides visibility.
                var item = new EventListItem();
                this.entries.Add(item);
                item.AddToControl(this.Controls);
                item.Visible = false;
                item.Clicked += this.item_Clicked;
            }

            DateAndTime.TimeFormatChanged += this.DateAndTime_TimeFormatChanged;
        }

        /// <summary>
        /// Lays out the panel again, lets each item reformat its time, then repaints at once.
        /// </summary>
        private void DateAndTime_TimeFormatChanged(object sender, EventArgs e) {
            this.RefreshPanel();
            foreach (var item in this.entries)
            {
                item.RefreshTime();
            }
            this.Refresh();
        }


        private void btnExpand_PushedChanged(object sender, EventArgs e) {
            this.RefreshPanel();
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // Draws a hatched line under each displayed row at multiples of ItemHeight; every line
            // stops 2*Spacing before the expand button except the last, which stops at Spacing.
            var hatch = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50,
                                                                CaldeviaColours.DarkDarkLine, CaldeviaColours.DarkBackground);
            var pen = new Pen(hatch);
            var y = this.ItemHeight;
            for (var i = 0; i < this.displayed_alarms; i++) {
                e.Graphics.DrawLine(pen, Spacing, y,
                                    this.ClientRectangle.Width - this.btnExpand.Width - ((i < this.displayed_alarms - 1) ? 2 : 1) * Spacing, y);
                y += this.ItemHeight;
            }
            pen.Dispose();
            hatch.Dispose();
        }

        protected override void OnResize(EventArgs eventargs) {
            if (!this.btnExpand.Pushed)
                this.ItemHeight = this.Size.Height / 2;

            // Example: a 54-pixel panel gives ItemHeight 27, butthei 19 and s = 8 + 38 = 46, so
            // the button is 23 by 46 pixels, spanning both contracted rows, placed Spacing from
            // the top right.
            var butthei = this.ItemHeight - 2 * Spacing;
            var s = 2 * Spacing + 2 * butthei;

            this.btnExpand.Size = new Size(s / 2, s);
            this.btnExpand.Location = new Point(this.ClientRectangle.Width - Spacing - this.btnExpand.Size.Width, Spacing);

            // RefreshPanel records the size before it sets Height, so the resize it causes lays
            // out once more and the pass after that, with the size unchanged, stops here.
            if (this.last_size != ClientRectangle.Size)
                this.RefreshPanel();
            base.OnResize(eventargs);
        }

        /// <summary>
        /// Examples: pushed gives Expanded whatever the count; 2 unacked gives Empty, 7 gives
        /// CollapsedAll since all fit when expanded, and 12 gives CollapsedMore.
        /// </summary>
        private static AlarmPanelExpandButton.ButtonState GetExpandState(int unacked, bool expanded) {
            if (expanded)
                return AlarmPanelExpandButton.ButtonState.Expanded;
            if (unacked <= ContractedSize)
                return AlarmPanelExpandButton.ButtonState.Empty;
            return (unacked <= ExpandedSize) ? AlarmPanelExpandButton.ButtonState.CollapsedAll : AlarmPanelExpandButton.ButtonState.CollapsedMore;
        }

        private void RefreshPanel() {
            this.last_size = ClientRectangle.Size;
            var y = Spacing;
            var h = this.ItemHeight - 2 * Spacing;

            this.btnExpand.Number = this.unacked_alarms;
            this.btnExpand.Severity = this.most_important;
            this.btnExpand.ShowFocus = this.topbar_alarms > ContractedSize;

            // With two or fewer alarms there is nothing more to show, so a pushed button is
            // released before the state and row count are worked out.
            if (this.topbar_alarms <= ContractedSize && this.btnExpand.Pushed)
                this.btnExpand.Pushed = false;

            this.btnExpand.State = GetExpandState(this.unacked_alarms, this.btnExpand.Pushed);

            // Example: 7 alarms show 7 rows when pushed and 2 when not.
            this.displayed_alarms = this.btnExpand.Pushed ? Math.Min(ExpandedSize, this.topbar_alarms) : Math.Min(ContractedSize, this.topbar_alarms);

            var count = 0;
            var panelheight = 0;
            Rectangle r;
            // Every item is positioned, shown or not; rows are h high with 2*Spacing between
            // displayed ones, and panelheight follows the last visible item but never ends above
            // the first two slots. Example with ItemHeight 27 and 5 rows: y goes 4, 31, 58, 85,
            // 112, then 112 + 19 + 4 = 135.
            foreach (var item in entries) {
                item.Visible = item.AlarmEntry != null && count < this.displayed_alarms;
                r = new Rectangle(Spacing, y, this.ClientRectangle.Width - this.btnExpand.Width - 2 * Spacing, h);
                item.ResizeControls(r);
                y += h + Spacing * ((count < this.displayed_alarms - 1) ? 2 : 1);
                if (item.Visible || count < ContractedSize)
                    panelheight = y;
                count++;
            }

            // Expanded panels add one ItemHeight for the count label when more alarms exist than
            // the ten rows; contracted panels are always exactly two rows high.
            if (this.btnExpand.Pushed) {
                if (this.unacked_alarms > this.topbar_alarms && this.btnExpand.Pushed)
                    panelheight += this.ItemHeight; // room for the "more in list indicator"
            }
            else
                panelheight = this.ItemHeight * ContractedSize;

            this.Height = panelheight;

            // The label sits in the last h pixels of the panel; for example 14 unacked gives "(4
            // elements not displayed)".
            if (this.unacked_alarms > this.topbar_alarms &&
                this.btnExpand.State == AlarmPanelExpandButton.ButtonState.Expanded) {
                this.lblIndicator.Location = new Point(Spacing, this.ClientRectangle.Height - h);
                this.lblIndicator.Size = new Size(this.ClientRectangle.Width - 2 * Spacing, h);
                this.lblIndicator.Visible = true;
                this.lblIndicator.Text = String.Format("({0} element{1} not displayed)",
                                                       this.unacked_alarms - this.topbar_alarms, this.unacked_alarms - this.topbar_alarms == 1 ? "" : "s");
            }
            else
                this.lblIndicator.Visible = false;

            this.Invalidate();
        }

        private void item_Clicked(object sender, EventArgs e) {
            // Items raise Clicked with themselves as sender; any other sender is ignored.
            var ev = sender as EventListItem;
            if (ev == null)
                return;

            if (this.SingleAlarmAcknowledged != null)
                this.SingleAlarmAcknowledged(this, new AlarmEntryEventArgs<IAlarmEntry> { Alarm = ev.AlarmEntry });
        }


        #region IAlarmView Members
        public IComparer<IAlarmEntry> Comparer { private get; set; }

        /// <summary>
        /// The nohistory dictionary is not used; only the list is shown.
        /// </summary>
        public void SetEvents(List<IAlarmEntry> list, Dictionary<AlarmHistoryKey, IAlarmEntry> nohistory) {
            this.SetEvents(list);
        }
        #endregion

        /// <summary>
        /// Returns false when the list is only stored for later, and true once applied on the
        /// control's thread.
        /// </summary>
        public bool SetEvents(List<IAlarmEntry> list){
            // Before the handle exists Invoke cannot be used, so a copy of the list is kept for
            // OnHandleCreated; a later call replaces it.
            if (!IsHandleCreated) {
                waitingList.Clear();
                waitingList.AddRange(list);
                return false;
            }

            // Runs this method again synchronously on the control's thread and returns its result.
            if (InvokeRequired)
                return (bool)Invoke(new UpdateControls(SetEvents), new object[] { list });

            var dirty = false;
            most_important = EventSeverity.Unknown;
            var n = 0;
            // Copies up to ten entries in order; an entry that fills an empty slot or differs by
            // Equals from the one shown marks the panel dirty.
            for (; n < Math.Min(ExpandedSize, list.Count); n++) {
                dirty |= ShouldUpdateEntry(entries[n].AlarmEntry, list[n]);
                entries[n].AlarmEntry = list[n];
                if (list[n].IsActive && (int)(list[n].Severity) > (int)most_important)
                    most_important = list[n].Severity;
            }
            displayed_alarms = n;
            // Slots past the list's end are emptied and hidden; slots already empty change
            // nothing.
            for (; n < ExpandedSize; n++) {
                if (entries[n].AlarmEntry == null)
                    continue;
                entries[n].AlarmEntry = null;
                entries[n].Visible = false;
                dirty = true;
            }
            // A change in the total count alone also forces a layout, since the button number and
            // the label depend on it, even when the first ten entries are the same.
            dirty |= unacked_alarms != list.Count;
            unacked_alarms = list.Count;
            topbar_alarms = Math.Min(ExpandedSize, unacked_alarms);
            // When nothing changed the layout is left as is; most_important is still updated but
            // reaches the button only on the next RefreshPanel.
            if (dirty)
                this.RefreshPanel();
            return true;
        }

        /// <summary>
        /// Empties every slot and resets counts, severity and button before one layout pass, which
        /// then hides all items.
        /// </summary>
        public void Clear() {
            foreach (var item in this.entries)
                item.AlarmEntry = null;
            topbar_alarms = unacked_alarms = displayed_alarms = 0;
            most_important = EventSeverity.Unknown;
            btnExpand.Pushed = false;
            btnExpand.Number = 0;
            btnExpand.Severity = EventSeverity.Unknown;
            btnExpand.State = AlarmPanelExpandButton.ButtonState.Empty;
            this.RefreshPanel();
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // Applies a list that arrived before the handle; SetEvents returns true now that the
            // handle exists, so the stored list is emptied.
            if (waitingList.Count > 0 && SetEvents(waitingList))
                waitingList.Clear();
        }

        /// <summary>
        /// An empty slot always counts as changed; otherwise Equals on the current entry decides.
        /// </summary>
        private static bool ShouldUpdateEntry(IAlarmEntry currentEntry, IAlarmEntry newEntry) {
            if (currentEntry == null)
                return true;
            return !currentEntry.Equals(newEntry);
        }

        /// <summary>
        /// Wraps one alarm entry as event arguments; only code in the same assembly can create it.
        /// </summary>
        public class IAlarmEntryArgs : EventArgs
        {
            private readonly IAlarmEntry entry;
            internal IAlarmEntryArgs(IAlarmEntry entry){ this.entry = entry;}
            public IAlarmEntry IAlarmEntry { get { return this.entry; } }
        }

        /// <summary>
        /// Matches SetEvents(List) so that method can be passed to Invoke.
        /// </summary>
        private delegate bool UpdateControls(List<IAlarmEntry> alarms);
    }
}
