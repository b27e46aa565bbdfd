/*
 * Shows one link as a status button with its wrapped name, plus a tooltip listing station counts,
 * average and maximum signal age, and link status. The base class builds the controls and calls
 * InitializeToolTip while it is being constructed. Each setter here stores its value and then
 * pushes it into the tooltip item with the matching identifier, so the identifiers used in
 * InitializeToolTip and in the setters must stay equal.
 */
namespace Taltezo.HmiLib.Views.Controls
{
    using System.Drawing;
    using Taltezo.HmiLib.Views.StatusView;
    using Taltezo.UI.Forms;
    using Taltezo.Services.i18n;

    /// <summary>
    /// Represents a link status element.
    /// </summary>
    public class LinkStatusItem : LinkStatusItemBase
    {
        private int deviceCount;
        private int activeDeviceCount;
        private double signalAge;
        private double maxSignalAge;

        /// <summary>
        /// Initializes a new instance of the LinkStatusItem class.
        /// </summary>
        public LinkStatusItem(int identifier) : base(identifier, true)
        {
            // The base constructor runs InitializeToolTip before this body, so the tooltip items
            // are created while these fields still hold 0. The -1 and NaN start values reach the
            // tooltip only once each setter is called.
            this.deviceCount = -1;
            this.activeDeviceCount = -1;
            this.signalAge = double.NaN;
            this.maxSignalAge = double.NaN;
        }

        protected override void InitializeToolTip(CaldeviaToolTip toolTip)
        {
            toolTip.Size = new Size(190, 100);

            CaldeviaToolTipLabelItem linkNameItem = new CaldeviaToolTipLabelItem("LinkName", ValueFormatting.FormatLabel, "Link:", this.LinkName);
            CaldeviaToolTipLabelItem stationCountItem = new CaldeviaToolTipLabelItem("StationCount", ValueFormatting.FormatStationCount, "Stations:", this.DeviceCount);
            CaldeviaToolTipLabelItem stationCountUsedItem = new CaldeviaToolTipLabelItem("StationUsedCount", ValueFormatting.FormatStationCount, "Stations used:", this.ActiveDeviceCount);
            CaldeviaToolTipLabelItem averageAgeItem = new CaldeviaToolTipLabelItem("AverageAge", this.FormatAverageAge, "Average age:", this.SignalAge);
            CaldeviaToolTipLabelItem maxAgeItem = new CaldeviaToolTipLabelItem("MaxAge", ValueFormatting.FormatAge, "Max age:", this.MaxSignalAge);
            CaldeviaToolTipLabelItem linkStatusItem = new CaldeviaToolTipLabelItem("LinkStatus", ValueFormatting.FormatStatus, "Link status:", this.LinkStatus);

            toolTip.AddToolTipItem(linkNameItem);
            toolTip.AddToolTipItem(stationCountItem);
            toolTip.AddToolTipItem(stationCountUsedItem);
            toolTip.AddToolTipItem(averageAgeItem);
            toolTip.AddToolTipItem(maxAgeItem);
            toolTip.AddToolTipItem(linkStatusItem);
        }

        /// <summary>
        /// An average above the maximum is shown as the maximum with a greater-than sign, so an age
        /// of 12.3 with MaxSignalAge 10 gives "&gt;10.0s". A NaN age, or a NaN maximum, fails the
        /// test and falls back to FormatAge.
        /// </summary>
        private string FormatAverageAge(object value)
        {
            // The value must be a boxed double, as the SignalAge initialiser and setter supply;
            // any other type makes this cast throw.
            double age = (double)value;
            if (!double.IsNaN(age) && age > this.MaxSignalAge)
            {
                return string.Format(ENFormat.FrameworkCulture, ">{0:0.0}s", this.MaxSignalAge);
            }

            return ValueFormatting.FormatAge(value);
        }

        #region Properties

        #region DeviceCount

        /// <summary>
        /// Gets or sets the device count.
        /// </summary>
        /// <value>The device count.</value>
        public int DeviceCount
        {
            get 
            { 
                return this.deviceCount;
            }
            
            set 
            { 
                this.deviceCount = value;

                // Setting DeviceCount does not recheck ActiveDeviceCount, so lowering it can leave
                // the active count above the total.
                CaldeviaToolTipLabelItem stationCountItem = this.GetToolTipItemByIdentifier("StationCount");
                stationCountItem.Value = value;
            }
        }

        #endregion DeviceCount

        #region ActiveDeviceCount

        /// <summary>
        /// Gets or sets the active device count.
        /// </summary>
        /// <value>The active device count.</value>
        public int ActiveDeviceCount
        {
            get
            {
                return this.activeDeviceCount;
            }

            set 
            {
                // Values above DeviceCount are dropped without notice. With DeviceCount 5, setting
                // 6 keeps the old value and setting 3 is stored; while DeviceCount is still -1,
                // any value of 0 or more is dropped.
                if (value <= this.DeviceCount)
                {
                    this.activeDeviceCount = value;

                    CaldeviaToolTipLabelItem stationCountUsedItem = this.GetToolTipItemByIdentifier("StationUsedCount");
                    stationCountUsedItem.Value = value;
                }
            }
        }

        #endregion ActiveDeviceCount

        #region SignalAge

        /// <summary>
        /// Gets or sets the signal age.
        /// </summary>
        /// <value>The signal age.</value>
        public double SignalAge
        {
            get 
            { 
                return this.signalAge; 
            }
            
            set 
            {
                this.signalAge = value;

                CaldeviaToolTipLabelItem averageAgeItem = this.GetToolTipItemByIdentifier("AverageAge");
                averageAgeItem.Value = value;
            }
        }

        #endregion SignalAge

        #region MaxSignalAge

        /// <summary>
        /// Gets or sets the max signal age.
        /// </summary>
        /// <value>The max signal age.</value>
        public double MaxSignalAge
        {
            get
            {
                return this.maxSignalAge;
            }

            set
            {
                // The AverageAge item is not touched here; its formatter reads MaxSignalAge
                // whenever it is called.
                this.maxSignalAge = value;

                CaldeviaToolTipLabelItem maxAgeItem = this.GetToolTipItemByIdentifier("MaxAge");
                maxAgeItem.Value = value;
            }
        }

        #endregion MaxSignalAge

        #endregion Properties

    }
}
