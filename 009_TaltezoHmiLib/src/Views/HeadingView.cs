/*
 * A Windows Forms view that shows a heading through an inner headingControl. Most properties
 * forward their value to that control. The Heading setter ignores changes that would not alter the
 * label at the current number of decimals. It also starts the control's animation when the heading
 * becomes NaN and stops it when a number arrives. HeadingStatus is turned into a colour type, and
 * OnResize keeps the control inset by 3% of the client size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Taltezo.Services.AppFramework;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;
using Taltezo.UI.Views;
using Taltezo.UI.Controls;

namespace Taltezo.HmiLib.Views
{
    /// <summary>
	/// This control displays a heading. 
	/// </summary>
	public partial class HeadingView : ComponentBase, IHeadingView
    {
        #region Private members

        /// <summary>
        /// Starting at NaN means the first numeric assignment always counts as a change in
        /// IsHeadingDifferent.
        /// </summary>
        private double _heading = double.NaN;
        private SensorStatus _headingStatus = SensorStatus.Normal;
        private bool _headUp = false;
	    /// <summary>
	    /// Sets both the label decimals and the precision used to decide whether a new heading
	    /// counts as a change.
	    /// </summary>
	    private int _headingLabelDecimals = 1;

        #endregion


        #region Constructors

        /// <summary>
        /// Public constructor.
        /// </summary>
        public HeadingView()
        {
            // this is to avoid flickering during paint
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // 
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion

     
        #region Properties

        public override string Title
        {
            get { return "Heading view"; }
        }


        /// <summary>
        /// Number of decimals when presenting the heading as text
        /// </summary>
        [Description("The number of decimals in the heading label")]
        [DefaultValue(1)]
        public int HeadingLabelDecimals
        {
            get { return _headingLabelDecimals; }
            set
            {
                // An unchanged value returns without touching the control; 0 is accepted and any
                // negative value throws.
                if (_headingLabelDecimals != value)
                {
                    if (value >= 0)
                    {
                        _headingLabelDecimals = value;
                        headingControl.HeadingLabelDecimals = value;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("Number of decimals must be larger than 0");
                    }
                }
            }
        }
        
        

        /// <summary>
        /// Get or set whether the compass should orient itself after the heading or not
        /// </summary>
        [Description("Compass is oriented with the heading")]
        [DefaultValue(false)]
        public bool HeadUp
        {
            get { return _headUp; }
            set 
            {
                if (value != _headUp)
                {
                    _headUp = value;
                    headingControl.HeadUp = _headUp;
                    // Invalidate repaints the view after the compass orientation changes.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the current heading in radians.
        /// </summary>
        [Description("Current heading.")]
        [DefaultValue(double.NaN)]
        public double Heading
        {
            get { return _heading; }
            set
            {
                // Comparing at label precision avoids redraws that would not alter the shown text.
                // With 1 decimal, 1.0000 rad (57.30°) and 1.0005 rad (57.32°) both round to 57.3,
                // so the second value is not stored.
                if (IsHeadingDifferent(_heading, value, _headingLabelDecimals))
                {
                    _heading = value;
                    headingControl.Heading = _heading;
                    // Assigning NaN while the heading is already NaN is not a change, so this
                    // branch runs only on a transition between a number and NaN.
                    if (double.IsNaN(_heading)){
                        base.AddAnimation((ICaldeviaAnimate)headingControl);
                    }
                    else{
                        base.RemoveAnimation((ICaldeviaAnimate)headingControl);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the current heading status.
        /// </summary>
        [Description("Current heading status.")]
        [DefaultValue(SensorStatus.Normal)]
        public SensorStatus HeadingStatus
        {
            get { return _headingStatus; }
            set
            {
                if (_headingStatus != value)
                {
                    _headingStatus = value;
                    // Only a status change recolours the control; the mapping is done by
                    // HeadingStatusToStxColourType.
                    headingControl.HeadingColour = HeadingStatusToStxColourType(_headingStatus);
                }
            }
        }

        /// <summary>
        /// Status and StatusColour keep no state of their own and read and write the inner control
        /// directly.
        /// </summary>
        [DefaultValue("")]
        [Description("Status label")]
        public string Status
        {
            get { return headingControl.Status; }
            set { headingControl.Status = value; }
        }

        [Description("Status label colour")]
        [DefaultValue(CaldeviaColourTypes.Caption)]
        public CaldeviaColourTypes StatusColour
        {
            get { return headingControl.StatusColour; }
            set { headingControl.StatusColour = value; }
        }
        #endregion

        #region OnEvent methods

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e">The event's arguments.</param>
        protected override void OnResize(EventArgs e)
        {
            // take care of resize so the layout isn't broken
            base.OnResize(e);

            RectangleF r = ClientRectangle;
            // Inflating by negative amounts shrinks each side by 3%. A 330×330 client area becomes
            // 310.2 wide at offset 9.9, which Rectangle.Round turns into (10, 10, 310, 310).
            r.Inflate(-r.Width * 0.03f, -r.Height * 0.03f);
            headingControl.Bounds = Rectangle.Round(r);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Normal (valid) gives the heading label's own colour, and Invalid and NotAvailable get
        /// their own colour types. Every other status falls through to the default branch.
        /// </summary>
        private static CaldeviaColourTypes HeadingStatusToStxColourType(SensorStatus status)
        {
            // Disabled and any value not listed map to Invalid, Invalid maps to Warning,
            // NotAvailable maps to StatusNotAvailable, and Normal maps to DarkLine.
            switch (status)
            {
                case SensorStatus.Disabled:
                    return CaldeviaColourTypes.Invalid;

                case SensorStatus.Invalid:
                    return CaldeviaColourTypes.Warning;

                case SensorStatus.NotAvailable:
                    return CaldeviaColourTypes.StatusNotAvailable;

                case SensorStatus.Normal:
                    return CaldeviaColourTypes.DarkLine;

                default:
                    return CaldeviaColourTypes.Invalid;
            }
        }

        /// <summary>
        /// NaN to NaN is no change, while NaN to a number or a number to NaN is always a change.
        /// Two numbers are compared after conversion to degrees and rounding with Math.Round's
        /// default to-even midpoint rule, at the label's decimal count.
        /// </summary>
        private static bool IsHeadingDifferent(double oldHeading, double newHeading, int precision)
        {
            if (double.IsNaN(oldHeading))
            {
                return !double.IsNaN(newHeading);
            }
            
            if (double.IsNaN(newHeading))
            {
                return true;
            }
            
            return Math.Abs(Math.Round(Units.RadToDeg(oldHeading), precision) -
                            Math.Round(Units.RadToDeg(newHeading), precision)) > 0;            
        }
        #endregion

   }
}
