/*
 * Shows one link's status as a row of child controls: two link-name labels, an active-device
 * count, a device count, an age bar meter and a round status button, plus a tooltip on the meter.
 * The host adds the controls to a parent with AttachToParent and positions them with Resize.
 * Property setters push each new value into the labels, the meter and tooltip items looked up by
 * string identifier. The tooltip is built in the constructor before any setter can run, because
 * the setters and UpdateText all look up its items. Clicks on the round button are re-raised as
 * ButtonClicked with this item as sender, and Dispose releases every child control and the
 * tooltip.
 */
using System;
using System.Collections.Generic;
using Taltezo.UI.Controls;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.Views.Controls;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.UI.Forms;

namespace Taltezo.HmiLib.Views.StatusView
{
    #region Class BarStatusItem

    public class BarStatusItem : IBarStatusItem, IDisposable
    {
        #region Private Members

        private int _id;
        private string _linkName;
        private LinkTypes _linkType;
        private LinkStatus _linkStatus;
        private BarItemLabel _linkNameLabelLine1;
        private BarItemLabel _linkNameLabelLine2;
        private CaldeviaFillLabel _deviceCountLabel;
        private CaldeviaFillLabel _activeDeviceCountLabel;
        private BarMeter _barMeter;
        private BevelRoundButton _linkButton;

        private bool _disposed = false;

        /// <summary>
        /// int.MinValue marks a count that has not been set, and UpdateText shows "--" for it.
        /// </summary>
        private int _deviceCount = int.MinValue;
        /// <summary>
        /// ActiveDeviceCount only accepts values up to DeviceCount. While DeviceCount is still
        /// int.MinValue, only int.MinValue passes, so an assignment of 3 is dropped until
        /// DeviceCount is set.
        /// </summary>
        private int _activeDeviceCount = int.MinValue;
        /// <summary>
        /// NaN means no usable age. It comes through to the meter as a NaN bar value and to the
        /// tooltip as NaN.
        /// </summary>
        private double _signalAge = double.NaN;

        /// <summary>
        /// Holds six label items keyed by the identifiers given in InitializeToolTip; setters find
        /// items by those strings.
        /// </summary>
        private CaldeviaToolTip _toolTip;

        #endregion

        #region Events

        public event EventHandler<EventArgs> ButtonClicked;

        #endregion

        public BarStatusItem(int id)
        {
            _id = id;
            // The button starts as ButtonFace, which matches what LinkStatusToCaldeviaColourType
            // returns for Inactive. The LinkStatus setter only recolours on a change.
            _linkStatus = LinkStatus.Inactive;
            _linkNameLabelLine1 = new BarItemLabel();
            _linkNameLabelLine1.TextAlign = ContentAlignment.MiddleRight;
            _linkNameLabelLine1.FontType = CaldeviaFontTypes.Default9;
            _linkNameLabelLine1.FontColour = CaldeviaColourTypes.White;
            _linkNameLabelLine2 = new BarItemLabel();
            _linkNameLabelLine2.TextAlign = ContentAlignment.MiddleRight;
            _linkNameLabelLine2.FontType = CaldeviaFontTypes.Default9;
            _linkNameLabelLine2.FontColour = CaldeviaColourTypes.White;
            _deviceCountLabel = new CaldeviaFillLabel();
            _deviceCountLabel.TextAlign = ContentAlignment.TopLeft;
            _deviceCountLabel.FillRatio = 1.3f;
            _deviceCountLabel.FontType = CaldeviaFontTypes.Default9;
            _deviceCountLabel.FontColour = CaldeviaColourTypes.Black;
            _activeDeviceCountLabel = new CaldeviaFillLabel();
            _activeDeviceCountLabel.FillRatio = 1.3f;
            _activeDeviceCountLabel.TextAlign = ContentAlignment.TopRight;
            _activeDeviceCountLabel.FontType = CaldeviaFontTypes.Default9;
            _activeDeviceCountLabel.FontColour = CaldeviaColourTypes.White;
            _barMeter = new BarMeter();
            
            _barMeter.DiagramColour = CaldeviaColourTypes.Black;
            _barMeter.BackgroundColour = CaldeviaColourTypes.ButtonFace;
            _barMeter.BarColour = CaldeviaColourTypes.LineColour;
            // These defaults hold until MaxSignalAge is assigned, which also recomputes
            // SegmentCount from the new maximum.
            _barMeter.BarMaxValue = 20.0;
            _barMeter.BarValue = 0.0;
            _barMeter.SegmentCount = 20;
            _barMeter.ShowSegments = true;
            _barMeter.DiagramWidthRelation = 0.5;
            _barMeter.BarWidthRelation = 0.6;
            _linkButton = new BevelRoundButton();

            _linkButton.FontColour = CaldeviaColourTypes.White;
            _linkButton.FontSizeRelation = 0.05f;
            _linkButton.FontType = CaldeviaFontTypes.Default9;
            _linkButton.ButtonColour = CaldeviaColourTypes.ButtonFace;
            _linkButton.Enabled = true;
            _linkButton.ShowButtonShine = true;

            // Must follow the meter setup, because the MaxAge item reads MaxSignalAge, which comes
            // from _barMeter.BarMaxValue (20 at this point). The item constructors take the
            // current property values: null name, int.MinValue counts and NaN age.
            InitializeToolTip();

            _linkButton.ButtonClicked += new EventHandler<EventArgs>(_linkButton_ButtonClicked);
        }

        /// <summary>
        /// The identifier strings here ("LinkName", "AverageAge", and so on) must match the ones
        /// used in the setters and UpdateText. Those lookups use an "as" cast and then write
        /// tt.Value, so a mismatch leaves tt null there.
        /// </summary>
        private void InitializeToolTip()
        {
            _toolTip = new CaldeviaToolTip();
            _toolTip.Size = new System.Drawing.Size(190, 100);
            CaldeviaToolTipLabelItem tooltipLinkName = new CaldeviaToolTipLabelItem("LinkName", new CaldeviaToolTipLabelItem.FormatValue(ValueFormatting.FormatLabel), "Link:", LinkName);
            CaldeviaToolTipLabelItem tooltipStationCount = new CaldeviaToolTipLabelItem("StationCount", new CaldeviaToolTipLabelItem.FormatValue(ValueFormatting.FormatStationCount), "Stations:", DeviceCount);
            CaldeviaToolTipLabelItem tooltipStationUsedCount = new CaldeviaToolTipLabelItem("StationUsedCount", new CaldeviaToolTipLabelItem.FormatValue(ValueFormatting.FormatStationCount), "Stations used:", ActiveDeviceCount);
            CaldeviaToolTipLabelItem tooltipAverageAge = new CaldeviaToolTipLabelItem("AverageAge", new CaldeviaToolTipLabelItem.FormatValue(FormatAverageAge), "Average age:", SignalAge);
            CaldeviaToolTipLabelItem tooltipMaxAge = new CaldeviaToolTipLabelItem("MaxAge", new CaldeviaToolTipLabelItem.FormatValue(ValueFormatting.FormatAge), "Max age:", MaxSignalAge);
            CaldeviaToolTipLabelItem tooltipLinkStatus = new CaldeviaToolTipLabelItem("LinkStatus", new CaldeviaToolTipLabelItem.FormatValue(ValueFormatting.FormatStatus), "Link status:" ,LinkStatus);
            _toolTip.AddToolTipItem(tooltipLinkName);
            _toolTip.AddToolTipItem(tooltipStationCount);
            _toolTip.AddToolTipItem(tooltipStationUsedCount);
            _toolTip.AddToolTipItem(tooltipAverageAge);
            _toolTip.AddToolTipItem(tooltipMaxAge);
            _toolTip.AddToolTipItem(tooltipLinkStatus);


        }

        /// <summary>
        /// Caps the displayed average age at the current maximum. With MaxSignalAge 20 and value
        /// 25.3 this returns "&gt;20.0s". NaN and values up to the maximum go to
        /// ValueFormatting.FormatAge. The value must be a boxed double for the cast to succeed.
        /// </summary>
        private string FormatAverageAge(object value)
        {
            double dValue = (double)value;
            if (!double.IsNaN(dValue) && dValue > MaxSignalAge)
            {
                return string.Format(ENFormat.FrameworkCulture, ">{0:0.0}s", MaxSignalAge);
            }
            else
            {
                return ValueFormatting.FormatAge(value);
            }
        }


        #region Public Members

        /// <summary>
        /// Only the four labels are recoloured; the meter and the button keep their own colours.
        /// </summary>
        public void SetLabelsBackColor(Color color)
        {
            _linkNameLabelLine1.BackColor = color;
            _linkNameLabelLine2.BackColor = color;
            _deviceCountLabel.BackColor = color;
            _activeDeviceCountLabel.BackColor = color;
        }

        #endregion

        #region Handled Events

        /// <summary>
        /// Re-raises the inner button's click with this item as sender, so subscribers can tell
        /// rows apart through ID.
        /// </summary>
        private void _linkButton_ButtonClicked(object sender, EventArgs e)
        {
            if (ButtonClicked != null)
            {
                ButtonClicked(this, e);
            }
        }

        #endregion

        #region Public Properties

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public string LinkName
        {
            get
            {
                return _linkName;
            }
            set
            {
                _linkName = value;
                // Rewraps the name at the label's current width, so a later Resize may split it
                // differently.
                UpdateText();
            }
        }

        public LinkTypes LinkType
        {
            get
            {
                return _linkType;
            }
            set
            {
                _linkType = value;
            }
        }

        public int DeviceCount
        {
            get
            {
                return _deviceCount;
            }
            set
            {
                _deviceCount = value;
                UpdateText();
            }
        }

        public int ActiveDeviceCount
        {
            get
            {
                return _activeDeviceCount;
            }
            set
            {
                // Values above DeviceCount are ignored without error, and the previous active
                // count and label text stay as they were.
                if (value <= DeviceCount)
                {
                    _activeDeviceCount = value;
                    UpdateText();
                }
            }
        }

        /// <summary>
        /// DeviceCount must be positive before this is assigned. Otherwise any age is stored as
        /// NaN.
        /// </summary>
        public double SignalAge
        {
            get
            {
                return _signalAge;
            }
            set
            {
                if (_deviceCount > 0)
                {
                    // Negative ages are treated as unknown and stored as NaN, the same as when
                    // there are no devices.
                    if (value >= 0)
                    {
                        _signalAge = value;
                    }
                    else
                    {
                        _signalAge = double.NaN;
                    }
                }
                else
                {
                    _signalAge = double.NaN;
                }
                // The bar is refreshed before the tooltip, and the tooltip receives the stored
                // value (possibly NaN), not the raw input.
                UpdateBarValue();
                
                // Update the value for the "AverageAge" tooltip item
                CaldeviaToolTipLabelItem tt = _toolTip.ToolTipItemByIdentifier("AverageAge") as CaldeviaToolTipLabelItem;
                tt.Value = _signalAge;
            }
        }

        /// <summary>
        /// The maximum lives in the meter itself, with no separate field.
        /// </summary>
        public double MaxSignalAge
        {
            get
            {
                return _barMeter.BarMaxValue;
            }
            set
            {
                // The bar value is not recomputed here. It follows the new maximum on the next
                // SignalAge assignment.
                _barMeter.BarMaxValue = value;
                // Update the value for the "MaxAge" tooltip item
                CaldeviaToolTipLabelItem tt = _toolTip.ToolTipItemByIdentifier("MaxAge") as CaldeviaToolTipLabelItem;
                tt.Value = value;
                // Keeps segments proportional, with 90 giving 20 segments. For example 45 gives
                // 10, and 20 gives Math.Round(4.44) = 4.
                _barMeter.SegmentCount = (int)Math.Round(20 * value / 90);
            }
        }

        public LinkStatus LinkStatus
        {
            get
            {
                return _linkStatus;
            }
            set
            {
                // Setting the same status again does nothing, so the colour, tooltip and text are
                // not refreshed.
                if (_linkStatus != value)
                {
                    _linkStatus = value;
                    _linkButton.ButtonColour = LinkStatusToCaldeviaColourType(value);
                    // Update the value for the "LinkStatus" tooltip item
                    CaldeviaToolTipLabelItem tt = _toolTip.ToolTipItemByIdentifier("LinkStatus") as CaldeviaToolTipLabelItem;
                    tt.Value = value;

                    // Needed because Inactive forces both count labels to "--" regardless of the
                    // stored counts.
                    UpdateText();
                }
            }
        }

        public Rectangle LinkButtonBounds
        {
            get
            {
                return _linkButton.Bounds;
            }
        }

        public Rectangle BarDiagramBounds
        {
            get { return _barMeter.Bounds; }
        }

        public Rectangle StationBounds
        {
            get 
            {
                // Spans from the active-count label's location with both labels' widths added. The
                // small gap Resize leaves between them is not included.
                return new Rectangle(_activeDeviceCountLabel.Location, new Size(_activeDeviceCountLabel.Width + _deviceCountLabel.Width, _activeDeviceCountLabel.Height));
            }
        }

        #endregion

        #region Control Members

        public void AttachToParent(Control parent)
        {
            // A null parent is ignored, and nothing is added.
            if (parent != null)
            {
                parent.Controls.Add(_linkNameLabelLine1);
                parent.Controls.Add(_linkNameLabelLine2);
                parent.Controls.Add(_deviceCountLabel);
                parent.Controls.Add(_activeDeviceCountLabel);
                parent.Controls.Add(_barMeter);
                parent.Controls.Add(_linkButton);
                // Attach tool tips to bar meter (for signal age)
                _toolTip.SetToolTip(_barMeter, 0, 1000);
            }
        }

        /// <summary>
        /// Detaches the six controls without disposing them, so the item can be attached to another
        /// parent later. The tooltip registration on the meter is left as it is.
        /// </summary>
        public void RemoveFromParent(Control parent)
        {
            if (parent != null)
            {
                parent.Controls.Remove(_linkNameLabelLine1);
                parent.Controls.Remove(_linkNameLabelLine2);
                parent.Controls.Remove(_deviceCountLabel);
                parent.Controls.Remove(_activeDeviceCountLabel);
                parent.Controls.Remove(_barMeter);
                parent.Controls.Remove(_linkButton);
            }
        }

        /// <summary>
        /// Splits the width left to right into name 20%, button 5%, meter 60.5%, active count 7%,
        /// gap 0.5% and count 7%, which adds up to 100%. For bounds 1000 wide that gives 200, 50,
        /// 605, 70, 5 and 70.
        /// </summary>
        public void Resize(RectangleF bounds)
        {
            float fontHeightLabel = bounds.Height * 0.14f;
            float topHeightLabel = bounds.Top + bounds.Height * 0.25f;
            float topHeightAux = bounds.Top + bounds.Height * 0.325f;
            float heightLabel = bounds.Height * 0.5f;
            float heightItem = bounds.Height * 0.35f;

            // Font size is set before wrapping because WordWrap measures text with the label's
            // font.
            _linkNameLabelLine1.FontSize = fontHeightLabel;
            _linkNameLabelLine2.FontSize = fontHeightLabel;

            // Wrapping must happen before the check below, since whether line two has text decides
            // the vertical layout.
            UpdateLinkLabelText(bounds.Width * 0.2f);

            float topLinkNameLabel2;
            // Two lines sit at 20% to 55% and 55% to 90% of the height. A single line sits at
            // 32.5% to 67.5%, centred like the count labels.
            if (!string.IsNullOrEmpty(_linkNameLabelLine2.Text))
            {
                topLinkNameLabel2 = bounds.Top + bounds.Height * 0.2f;
                _linkNameLabelLine2.Visible = true;
            }
            else
            {
                topLinkNameLabel2 = topHeightAux;
                _linkNameLabelLine2.Visible = false;
            }

            RectangleF linkNameRectItem1 = new RectangleF(bounds.Left, topLinkNameLabel2, bounds.Width * 0.2f, heightItem);
            RectangleF linkNameRectItem2 = new RectangleF(bounds.Left, linkNameRectItem1.Bottom, bounds.Width * 0.2f, heightItem);

            // The button slot takes the middle half of the height, from 25% to 75%.
            RectangleF linkButtonRect = new RectangleF(linkNameRectItem1.Right, topHeightLabel, bounds.Width * 0.05f, heightLabel);
            RectangleF barDiagramRect = new RectangleF(linkButtonRect.Right, bounds.Top, bounds.Width * 0.605f, bounds.Height);
            // The active-count label is 1.3 times the item height, and the device-count label to
            // its right is 0.8 times.
            RectangleF stationCountRectAux = new RectangleF(barDiagramRect.Right, topHeightAux, bounds.Width * 0.07f, heightItem * 1.3f);
            float offset = bounds.Width * 0.005f;
            RectangleF stationCountRect = new RectangleF(stationCountRectAux.Right + offset, topHeightAux, bounds.Width * 0.07f, heightItem * 0.8f);

            _linkNameLabelLine1.Location = Point.Round(linkNameRectItem1.Location);
            _linkNameLabelLine1.Size = Size.Round(linkNameRectItem1.Size);

            _linkNameLabelLine2.Location = Point.Round(linkNameRectItem2.Location);
            // Copies line one's rounded size so both name lines match exactly.
            _linkNameLabelLine2.Size = _linkNameLabelLine1.Size;
            
            // Makes the button square and centres it in its slot. For bounds 1000x40 the slot is
            // 50x20, so the button is 20x20 with its left edge 15 px into the slot.
            float size = Math.Min(linkButtonRect.Width, linkButtonRect.Height);
            float radius = size / 2;
            PointF center = new PointF(linkButtonRect.Left + (linkButtonRect.Width / 2), linkButtonRect.Top + (linkButtonRect.Height / 2));
            PointF location = new PointF(center.X - radius, center.Y - radius);
            _linkButton.Location = Point.Round(location);
            _linkButton.Size = Size.Round(new SizeF(size, size));

            _barMeter.Location = Point.Round(barDiagramRect.Location);
            _barMeter.Size = Size.Round(barDiagramRect.Size);

            _activeDeviceCountLabel.Location = Point.Round(stationCountRectAux.Location);
            _activeDeviceCountLabel.Size = Size.Round(stationCountRectAux.Size);

            _deviceCountLabel.Location = Point.Round(stationCountRect.Location);
            _deviceCountLabel.Size = Size.Round(stationCountRect.Size);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses the label's current width, which before the first Resize is whatever size the
        /// control was created with.
        /// </summary>
        private void UpdateText()
        {
            UpdateLinkLabelText(_linkNameLabelLine1.Width);
            
            // Inactive shows "--" for both counts even when counts are stored. Any other status
            // shows the numbers, or "--" for unset ones.
            if (LinkStatus == LinkStatus.Inactive)
            {
                _activeDeviceCountLabel.Text = "--";
                _deviceCountLabel.Text = "--";
            }
            else
            {
                if (ActiveDeviceCount != int.MinValue)
                {
                    _activeDeviceCountLabel.Text = Convert.ToString(ActiveDeviceCount, ENFormat.FrameworkCulture);
                }
                else
                {
                    _activeDeviceCountLabel.Text = "--";
                }
                if (DeviceCount != int.MinValue)
                {
                    _deviceCountLabel.Text = Convert.ToString(DeviceCount, ENFormat.FrameworkCulture);
                }
                else
                {
                    _deviceCountLabel.Text = "--";
                }
            }
            // Hard code to be sure text changes
            CaldeviaToolTipLabelItem tt = _toolTip.ToolTipItemByIdentifier("LinkName") as CaldeviaToolTipLabelItem;
            tt.Value = LinkName;
            tt = _toolTip.ToolTipItemByIdentifier("StationCount") as CaldeviaToolTipLabelItem;
            tt.Value = DeviceCount;
            tt = _toolTip.ToolTipItemByIdentifier("StationUsedCount") as CaldeviaToolTipLabelItem;
            tt.Value = ActiveDeviceCount;
        }

        /// <summary>
        /// WordWrap always returns two elements, so both indexes are safe.
        /// </summary>
        private void UpdateLinkLabelText(float availableWidth)
        {
            string[] words = WordWrap(LinkName, availableWidth);
            _linkNameLabelLine1.Text = words[0];
            _linkNameLabelLine2.Text = words[1];
        }

        /// <summary>
        /// The bar shows the time left before the maximum, so a fresher signal draws a fuller bar.
        /// With max 20 and age 5 the bar is 15; with age 25 the result is -5 and the bar is set to
        /// NaN.
        /// </summary>
        private void UpdateBarValue()
        {
            if (double.IsNaN(_signalAge))
            {
                _barMeter.BarValue = double.NaN;
                return;
            }
            
            double barVal = _barMeter.BarMaxValue - _signalAge;
            
            if (barVal >= 0)
            {
                _barMeter.BarValue = barVal;
            }
            else
            {
                _barMeter.BarValue = double.NaN;
            }
        }

        /// <summary>
        /// Splits text into at most two lines: the part that fits the width, and the whole
        /// remainder. Null or empty text returns {text, ""} without measuring.
        /// </summary>
        private string[] WordWrap(string text, float availableWidth)
        {
            string[] res = { text, string.Empty };
            if (!string.IsNullOrEmpty(text))
            {
                // Measures with a Graphics object for the first label's window, so that label's
                // handle is used (and created if needed).
                using (Graphics g = Graphics.FromHwnd(_linkNameLabelLine1.Handle))
                {
                    // Assure that line has a little margin to border
                    availableWidth -= 5;
                    // FitStringToSpace splits the text at what fits in the width. Both parts are
                    // trimmed, so leading and trailing spaces do not count.
                    FitStringResult fitRes = FitString.FitStringToSpace(g, _linkNameLabelLine1.Font, text, availableWidth, false);
                    res[0] = fitRes.FittedString.Trim();
                    res[1] = fitRes.UnFittedString.Trim();
                    // When nothing fits, for example a single word wider than the label, the whole
                    // remainder moves to line one and line two stays empty.
                    if (string.IsNullOrEmpty(res[0]))
                    {
                        res[0] = res[1];
                        res[1] = string.Empty;
                    }
                }
            }
            return res;
        }
        
        /// <summary>
        /// NoData and TimeOut share the alarm colour. Inactive and any unlisted status fall to
        /// ButtonFace, the button's colour from the constructor.
        /// </summary>
        private static CaldeviaColourTypes LinkStatusToCaldeviaColourType(LinkStatus status)
        {
            switch (status)
            {
                case Taltezo.HmiLib.Models.DataEntities.LinkStatus.OK:
                    return CaldeviaColourTypes.LineColour;
                case Taltezo.HmiLib.Models.DataEntities.LinkStatus.Warning:
                    return CaldeviaColourTypes.YellowWarningLine;
                case Taltezo.HmiLib.Models.DataEntities.LinkStatus.NoData:
                case Taltezo.HmiLib.Models.DataEntities.LinkStatus.TimeOut:
                    return CaldeviaColourTypes.Alarmcolour;
                default:
                    return CaldeviaColourTypes.ButtonFace;
            }
        }
        
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Finalization is suppressed after the children are released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls harmless. With disposing false, nothing is
        /// released and the object is only marked disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _linkNameLabelLine1.Dispose();
                    _linkNameLabelLine2.Dispose();
                    _deviceCountLabel.Dispose();
                    _activeDeviceCountLabel.Dispose();
                    _barMeter.Dispose();
                    _linkButton.Dispose();
                    _toolTip.Dispose();
                }
                _disposed = true;

            }
        }

        #endregion
    }
    #endregion
}
