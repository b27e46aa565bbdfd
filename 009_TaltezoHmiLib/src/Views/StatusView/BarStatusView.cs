/*
 * Windows Forms control that shows one BarStatusItem row per correction link, at most nine, in
 * ascending ID order, with two age labels under the bars. SetItem creates a row for a new link ID
 * at its sorted position and then copies name, status, type, device counts and ages from the
 * LinkInfo into it. Every add, remove or resize reruns RecalulateLayout, and row button clicks are
 * forwarded as ButtonClicked carrying the row's link type. The view subscribes to theme colour
 * changes in its constructor and unsubscribes in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.UI.Views;
using Taltezo.UI.Drawing;
using Taltezo.UI.Controls;
using Taltezo.HmiLib.Models.DataEntities;
using System.ComponentModel;
using System.Drawing;

namespace Taltezo.HmiLib.Views.StatusView
{
    public class BarStatusView : ComponentBase, IBarStatusView
    {
        #region Private fields
        private List<BarStatusItem> _items;
        /// <summary>
        /// RecalulateLayout caps each row's height at this fraction of the usable width.
        /// </summary>
        private double _heightWidthRelation = 0.15;

        #endregion
        #region Constructors

        public BarStatusView()
        {
            // User painting with optimized double buffering, plus ResizeRedraw so the whole
            // control repaints whenever its size changes.
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);

            _items = new List<BarStatusItem>();

            _minimumAgeLabel = new CaldeviaFillLabel();
            _minimumAgeLabel.Text = "0";
            _minimumAgeLabel.TextAlign = ContentAlignment.MiddleRight;
            _minimumAgeLabel.ScaleHeightOnly = true;
            _minimumAgeLabel.FontType = CaldeviaFontTypes.Medium;
            _minimumAgeLabel.FontColour = CaldeviaColourTypes.LabelText;

            _maximumAgeLabel = new CaldeviaFillLabel();
            _maximumAgeLabel.Text = "Max Age";
            _maximumAgeLabel.TextAlign = ContentAlignment.MiddleLeft;
            _maximumAgeLabel.ScaleHeightOnly = true;
            _maximumAgeLabel.FontType = CaldeviaFontTypes.Medium;
            _maximumAgeLabel.FontColour = CaldeviaColourTypes.LabelText;

            Controls.Add(_minimumAgeLabel);
            Controls.Add(_maximumAgeLabel);

            // The colour event keeps a reference to this handler until Dispose removes it.
            CaldeviaColours.SystemColoursChanged += new EventHandler(CaldeviaColours_SystemColoursChanged);

            BackColor = CaldeviaColours.GetColour(CaldeviaColourTypes.WindowBackground);

        }

        /// <summary>
        /// Reapplies the current window background to both age labels, every row's labels and the
        /// view itself.
        /// </summary>
        void CaldeviaColours_SystemColoursChanged(object sender, EventArgs e)
        {
            _minimumAgeLabel.BackColor = CaldeviaColours.WindowBackground;
            _maximumAgeLabel.BackColor = CaldeviaColours.WindowBackground;
            foreach (var item in _items)
            {
                item.SetLabelsBackColor(CaldeviaColours.WindowBackground);
            }
            BackColor = CaldeviaColours.GetColour(CaldeviaColourTypes.WindowBackground);
        }

        #endregion
        #region Events
        public event EventHandler<LinkButtonEventArgs> ButtonClicked;
        #endregion
        #region Public properties
        [DefaultValue(0.15)]
        public double HeightWidthRelation
        {
            get { return _heightWidthRelation; }
            set {
                // Zero and negative values are ignored; an accepted value lays the rows out again
                // and repaints at once.
                if (value > 0.0)
                {
                    _heightWidthRelation = value;
                    RecalulateLayout();
                    Refresh();
                }
            }
        }

        public override string Title
        {
            get { return "DGNSS Age View"; }
        }

        public int StatusBarItemCount
        {
            get { return _items.Count; }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<BarStatusItem> Items
        {
            get { return _items.AsReadOnly(); }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Created in the constructor and positioned by RecalulateLayout below the last row.
        /// </summary>
        private CaldeviaFillLabel _minimumAgeLabel;
        private CaldeviaFillLabel _maximumAgeLabel;

        /// <summary>
        /// Inserts the row at index, hooks it to this view and its click event, and lays the rows
        /// out again; returns false without changes once nine rows exist.
        /// </summary>
        private bool AddStatusBarItem(int index, BarStatusItem item)
        {
            if (_items.Count < 9)
            {
                _items.Insert(index, item);
                item.AttachToParent(this);
                item.ButtonClicked += item_ButtonClicked;
                RecalulateLayout();
                Refresh();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clicks with no subscriber, or raised by anything other than a BarStatusItem, are
        /// dropped.
        /// </summary>
        void item_ButtonClicked(object sender, EventArgs e)
        {
            if (ButtonClicked != null)
            {
                BarStatusItem item = sender as BarStatusItem;
                if (item != null)
                {
                    LinkButtonEventArgs args = new LinkButtonEventArgs(item.LinkType);
                    ButtonClicked(this, args);
                }
            }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// An unknown ID gives null, which the overload below finds not contained, so the call does
        /// nothing.
        /// </summary>
        public void RemoveStatusBarItem(int id)
        {
            BarStatusItem item = GetObjectInstanceByID(id);
            RemoveStatusBarItem(item);
        }

        /// <summary>
        /// Out-of-range indices throw ArgumentOutOfRangeException, unlike removal by ID, which
        /// ignores unknown IDs.
        /// </summary>
        public void RemoveStatusBarItemAtIndex(int index)
        {
            if (index >= 0 && index < _items.Count)
            {
                RemoveStatusBarItem(_items[index]);
            }
            else
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }

        /// <summary>
        /// Rows not in this view are ignored.
        /// </summary>
        public void RemoveStatusBarItem(BarStatusItem item)
        {
            if (_items.Contains(item))
            {
                item.RemoveFromParent(this);
                _items.Remove(item);
                item.Dispose();
                RecalulateLayout();
                Refresh();
            }
        }

        /// <summary>
        /// Rows are detached and disposed while the list is intact, and the list is cleared only
        /// after the loop, since removing inside foreach would throw.
        /// </summary>
        public void ClearStatusBarView()
        {
            if (_items.Count > 0)
            {
                foreach (var item in _items)
                {
                    item.RemoveFromParent(this);
                    item.Dispose();
                }
                _items.Clear();
                RecalulateLayout();
                Refresh();
            }
        }

        #endregion
        #region Events implementation
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            // With no rows, a centred placeholder text is drawn on the background instead.
            if (_items.Count == 0)
            {
                string label = "No correction link data";
                SizeF textSize = pevent.Graphics.MeasureString(label, CaldeviaFonts.MediumFont);
                PointF textLocation = new PointF((ClientRectangle.Width - textSize.Width) / 2, (ClientRectangle.Height - textSize.Height) / 2);
                pevent.Graphics.DrawString(label, CaldeviaFonts.MediumFont, CaldeviaBrushes.LabelText, textLocation);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Layout is recomputed before the base handler raises Resize, so handlers of that
            // event already see the new positions.
            RecalulateLayout();
            base.OnResize(e);
        }

        /// <summary>
        /// Reserves a 4% strip of the inner height above and below the rows. Each row's height is
        /// the smaller of an equal share of the rest and HeightWidthRelation times the width, and
        /// the leftover height is split evenly above and below. For a 200x100 client with three
        /// rows, the inner area is 198x98 and the strip 3.92. The share is 90.16/3 = 30.05 and the
        /// width cap 0.15*198 = 29.7, so rows are 29.7 high and everything shifts down (98 -
        /// 96.94)/2 = 0.53.
        /// </summary>
        private void RecalulateLayout()
        {
            // SuspendLayout with ResumeLayout(false) batches the label moves without forcing an
            // immediate layout pass.
            SuspendLayout();

            if (_items.Count > 0)
            {
                // Calculate container area
                RectangleF containerLayout = ClientRectangle;
                containerLayout.Inflate(-1, -1);
                float heightOffset = containerLayout.Height * 0.04f; // 4%
                RectangleF items2Layout = containerLayout;
                items2Layout.Offset(0,heightOffset);
                items2Layout.Height -= 2f * heightOffset;

                // Calculate total size of the bar items
                float itemHeightConstraint = items2Layout.Height / _items.Count;
                float itemWidthConstraint = Convert.ToSingle(HeightWidthRelation) * items2Layout.Width;
                float itemHeight = Math.Min(itemHeightConstraint, itemWidthConstraint);
                float barsHeight = itemHeight * _items.Count;

                // Calculate the offsets and total height
                float totalHeight = 2f * heightOffset + barsHeight;
                float heighestOffset = (containerLayout.Height - totalHeight) / 2;
                containerLayout.Offset(0, heighestOffset);
                items2Layout.Offset(0, heighestOffset);

                // Layouting bar items
                RectangleF itemRect = new RectangleF(items2Layout.Left, items2Layout.Top, items2Layout.Width, itemHeight);
                // After the loop itemRect sits just below the last row, and the age labels are
                // placed there.
                for (int i = 0; i < _items.Count; i++)
                {
                    _items[i].Resize(itemRect);
                    itemRect.Location = new PointF(0, itemRect.Bottom);
                }

                // Layouting Min and Max age labels
                float minAgeLabelWidthConstraint = _items[0].LinkButtonBounds.Width + _items[0].BarDiagramBounds.Width / 2f;
                float maxAgeLabelWidthConstraint = _items[0].StationBounds.Width + _items[0].BarDiagramBounds.Width / 2f;
                
                RectangleF minAgeNameConstraint = new RectangleF(_items[0].LinkButtonBounds.Left, containerLayout.Top,
                    minAgeLabelWidthConstraint, heightOffset);
                RectangleF maxAgeNameConstraint = new RectangleF(minAgeNameConstraint.Right, containerLayout.Top,
                    maxAgeLabelWidthConstraint,heightOffset);

                // Each age label takes half the last row's bar diagram width and the height of the
                // reserved strip, one at the diagram's left edge and one at its right edge.
                float minAgeWidthConstraint = _items[_items.Count-1].BarDiagramBounds.Width / 2f;
                float maxAgeWidthConstraint = _items[_items.Count - 1].BarDiagramBounds.Width / 2f;
                float minAgeHeightConstraint = heightOffset;
                float maxAgeHeightConstraint = heightOffset;

                RectangleF minAgeConstraint =
                    new RectangleF(_items[_items.Count - 1].BarDiagramBounds.Left, itemRect.Top,
                                   minAgeWidthConstraint, minAgeHeightConstraint);
                RectangleF maxAgeConstraint =
                    new RectangleF(_items[_items.Count - 1].BarDiagramBounds.Right - maxAgeWidthConstraint, itemRect.Top,
                                   maxAgeWidthConstraint, maxAgeHeightConstraint);

                _minimumAgeLabel.Location = Point.Round(maxAgeConstraint.Location);
                _minimumAgeLabel.Size = Size.Round(maxAgeConstraint.Size);

                _maximumAgeLabel.Location = Point.Round(minAgeConstraint.Location);
                _maximumAgeLabel.Size = Size.Round(minAgeConstraint.Size);

                _minimumAgeLabel.Visible = true;
                _maximumAgeLabel.Visible = true;

            }
            else
            {
                // Both labels are hidden when there are no rows, leaving only the placeholder
                // text.
                _minimumAgeLabel.Visible = false;
                _maximumAgeLabel.Visible = false;
            }

            ResumeLayout(false);
        }

        #endregion
        #region IBarStatusView Members
        /// <summary>
        /// Returns null when no row has this ID.
        /// </summary>
        public IBarStatusItem GetItemByID(int id)
        {
            return GetObjectInstanceByID(id);
        }
        public IBarStatusItem GetItemByIndex(int index)
        {
            // As with removal by index, an out-of-range index throws.
            if (index >= 0 && index < _items.Count)
            {
                return _items[index];
            }
            else
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }

        private BarStatusItem GetObjectInstanceByID(int id)
        {
            return _items.FirstOrDefault((BarStatusItem candidate) => candidate.ID == id);
        }

        /// <summary>
        /// Returns false without changes when id differs from the link's interface ID, or when the
        /// link is new and nine rows already exist. Otherwise the row is created if needed and
        /// updated, and true is returned even when no field changed.
        /// </summary>
        public bool SetItem(int id, LinkInfo linkInfo)
        {
            if (id != linkInfo.Key.InterfaceID)
            {
                return false;
            }

            int newIndex;
            BarStatusItem item = GetObjectInstanceByID(id);
            if (item == null)
            {
                if (_items.Count < 9)
                {
                    item = new BarStatusItem(id);
                    newIndex = FindBarIdPosition(id);
                    AddStatusBarItem(newIndex, item);
                }
                else
                {
                    return false;
                }
            }

            UpdateItem(item, linkInfo);
            return true;
        }

        /// <summary>
        /// Returns the index of the first row whose ID is greater than id, or the row count if none
        /// is, which keeps rows in ascending ID order; IDs 1, 4, 7 give 2 for id 5 and 3 for id 9.
        /// </summary>
        private int FindBarIdPosition(int id)
        {
            int ret = -1;
            int i = 0;
            if (_items.Count == 0)
            {
                ret = 0;
            }
            else
            {
                for (i = 0; i < _items.Count; i++)
                {
                    BarStatusItem item = _items[i];
                    if (id < item.ID)
                    {
                        ret = i;
                        break;
                    }
                }
                if (ret < 0)
                {
                    ret = i;
                }
            }

            return ret;
        }

        public void SetSignalAgeValue(int id, double age)
        {
            // Unknown IDs are ignored.
            IBarStatusItem item = GetObjectInstanceByID(id);
            if (item != null)
            {
                item.SignalAge = age;
            }
        }

        /// <summary>
        /// Rows with an empty link name are set Inactive whatever status is passed.
        /// </summary>
        public void SetLinkStatus(LinkStatus status)
        {
            foreach (var item in _items)
            {
                if (item.LinkName.Length > 0)
                {
                    item.LinkStatus = status;
                }
                else
                {
                    item.LinkStatus = LinkStatus.Inactive;
                }
            }
        }

        public void SetLinkInvalidData()
        {
            // Off the UI thread the call is marshalled with Invoke, which waits until the rows
            // have been reset.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(SetLinkInvalidData));
            }
            else
            {
                foreach (var item in _items)
                {
                    // Resets each row to NaN ages, int.MinValue device counts and an UNKNOWN link
                    // type.
                    item.SignalAge = double.NaN;
                    item.MaxSignalAge = double.NaN;
                    item.ActiveDeviceCount = int.MinValue;
                    item.DeviceCount = int.MinValue;
                    item.LinkType = LinkTypes.UNKNOWN;
                }
            }
        }

        /// <summary>
        /// Returns whether any field changed; ages are compared through DoubleEqual so two NaN ages
        /// do not count as a change.
        /// </summary>
        private bool UpdateItem(BarStatusItem item, LinkInfo linkInfo)
        {
            bool changed = false;

            LinkTypes itemType = linkInfo.Type;

            if (string.CompareOrdinal(item.LinkName, linkInfo.Name) != 0)
            {
                item.LinkName = linkInfo.Name;
                changed = true;
            }
            if (item.LinkStatus != linkInfo.Status)
            {
                item.LinkStatus = linkInfo.Status;
                changed = true;
            }
            if (item.LinkType != itemType)
            {
                item.LinkType = itemType;
                changed = true;
            }
            if (item.DeviceCount != linkInfo.DeviceCount)
            {
                item.DeviceCount = linkInfo.DeviceCount;
                changed = true;
            }
            if (item.ActiveDeviceCount != linkInfo.ActiveDeviceCount)
            {
                item.ActiveDeviceCount = linkInfo.ActiveDeviceCount;
                changed = true;
            }
            if (!DoubleEqual(item.MaxSignalAge, linkInfo.MaxSignalAge))
            {
                item.MaxSignalAge = linkInfo.MaxSignalAge;
                changed = true;
            }
            if (!DoubleEqual(item.SignalAge, linkInfo.SignalAge))
            {
                item.SignalAge = linkInfo.SignalAge;
                changed = true;
            }


            return changed;
        }

        private static bool DoubleEqual(double candidate1, double candidate2)
        {
            if (double.IsNaN(candidate1) && double.IsNaN(candidate2))
            {
                return true;
            }
            return candidate1.Equals(candidate2);
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Removes the colour-change handler so the theme event no longer references this view,
        /// then disposes both labels and every remaining row.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CaldeviaColours.SystemColoursChanged -= CaldeviaColours_SystemColoursChanged;
                _maximumAgeLabel.Dispose();
                _minimumAgeLabel.Dispose();
                Controls.Clear();
                
                foreach (BarStatusItem item in _items)
                {
                    item.Dispose();
                }
            }

            base.Dispose(disposing);
        }

		#endregion
	}
}
