/*
 * Builds a date-and-time picker with three areas: a Monday-first month grid of day labels on the
 * left, 24 hour labels and four quarter-hour minute labels on the right, and a footer showing the
 * chosen value next to an OK button. Every click and property setter stores its value through
 * SetSelectedDateTime and is clamped by CheckSelectedDateTime to _minDateTime and _maxDateTime.
 * The same refresh sequence then runs: DisplayMonth when the shown month changes, then
 * UpdateTimeLabelsEnableState, SetSelectedDateTimeIndicators and UpdateSelectedDateTime. Labels
 * are created once; after that only their text, enabled state, border and background change.
 * CalculateLayout places everything in proportion to the control's size, but only once the
 * constructor has filled the label arrays.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
using Taltezo.Services.Conversion;

namespace Taltezo.UI.Controls
{
    public class CaldeviaDateTimePicker : CaldeviaUserControl
    {
        /// <summary>
        /// Members run from the largest unit to the smallest. TruncateDateTime keeps a field only
        /// when unit &gt;= that member, so reordering the members changes what gets truncated.
        /// </summary>
        enum DateTimeUnit
        {
            Year,
            Month,
            Day,
            Hour,
            Minute,
            Second
        }

        #region Private fields
        /// <summary>
        /// One heading row of weekday names plus six week rows, which is the most rows a month can
        /// take in DisplayMonth. The seven columns run Monday to Sunday.
        /// </summary>
        private const int ROWCOUNT = 7;
        private const int COLCOUNT = 7;

        /// <summary>
        /// Column headings; their order must match the Monday=0 to Sunday=6 mapping in DayOfWeek.
        /// </summary>
        private string[] DAYS = { "M", "Tu", "W", "Th", "F", "Sa", "Su" };
        /// <summary>
        /// DisplayMonth indexes this with Month - 1 to build the month heading.
        /// </summary>
        private string[] MONTHS = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Des" };

        /// <summary>
        /// The arrays are created as CaldeviaFillLabel[], so array covariance requires every stored
        /// element to be a CaldeviaFillLabel; storing any other CaldeviaLabel subtype throws
        /// ArrayTypeMismatchException at run time.
        /// </summary>
        private CaldeviaLabel[,] _calendar = new CaldeviaFillLabel[ROWCOUNT, COLCOUNT];
        /// <summary>
        /// One label per hour, with the index equal to the hour, laid out six per row.
        /// </summary>
        private CaldeviaLabel[] _hours = new CaldeviaFillLabel[24];
        /// <summary>
        /// Quarter-hour labels with the text 0, 15, 30 and 45. Any other minute can be set through
        /// SelectedDateTime, but no label will be highlighted for it.
        /// </summary>
        private CaldeviaLabel[] _minutes = new CaldeviaFillLabel[4];

        /// <summary>
        /// Both start at the current local time cut to whole minutes. _displayedMonth is the month
        /// shown in the grid and can differ from the selection after Back or Forward clicks.
        /// </summary>
        private DateTime _selectedDateTime = TruncateDateTime(DateTime.Now, DateTimeUnit.Minute);
        private DateTime _displayedMonth = TruncateDateTime(DateTime.Now, DateTimeUnit.Minute);
        /// <summary>
        /// MinValue and MaxValue act as "no limit". TruncateDateTime returns them unchanged, so
        /// comparisons against them stay exact.
        /// </summary>
        private DateTime _minDateTime = DateTime.MinValue;
        private DateTime _maxDateTime = DateTime.MaxValue;

        /// <summary>
        /// Stays false until both label arrays are filled. InitializeComponent sets Size, which
        /// triggers OnResize while the arrays still hold nulls, so CalculateLayout must return
        /// early until this is true.
        /// </summary>
        private bool _viewInitialized;
        #endregion

        #region Designer fields
        private System.ComponentModel.IContainer components;
        private CaldeviaFillLabel caldeviaLblMonth;
        private CaldeviaButton caldeviaBtnBack;
        private CaldeviaButton caldeviaBtnForward;
        private CaldeviaPanel caldeviaPnlBackButton;
        private CaldeviaPanel caldeviaPnlMonth;
        private CaldeviaPanel caldeviaPnlForwardButton;
        private CaldeviaPanel caldeviaPnlCalendar;
        private CaldeviaPanel caldeviaPnlSelectedDateTime;
        private CaldeviaPanel caldeviaPnlTimeSelector;
        private CaldeviaFillLabel caldeviaLblSelectedDateTime;
        private CaldeviaPanel caldeviaPnlOkBtn;
        private CaldeviaButton caldeviaBtnOk;
        private CaldeviaPanel caldeviaPnlTimeHeader;
        private CaldeviaFillLabel caldeviaLblTimeHeader;
        private CaldeviaFillLabel caldeviaLblMinuteText;
        private CaldeviaFillLabel caldeviaLblHourText;
        private CaldeviaPanel caldeviaPnlBottomLeft;
        private CaldeviaPanel caldeviaPnlCalendarInner;
        private CaldeviaPanel caldeviaPnlTimeSelectorInner;
        #endregion

        public CaldeviaDateTimePicker()
        {
            // Draws through an off-screen buffer and repaints the whole control on every resize.
            SetStyle(ControlStyles.UserPaint
                       | ControlStyles.ResizeRedraw
                       | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            InitializeCalendar();
            InitializeTimeSelector();
            // Set only now that _calendar, _hours and _minutes hold labels, because
            // CalculateLayout dereferences every element.
            _viewInitialized = true;
            CalculateLayout();
            // Follows the same order as the property setters. The grid is filled first because
            // SetSelectedDateTimeIndicators reads day numbers back from the label text.
            DisplayMonth(_selectedDateTime);
            UpdateTimeLabelsEnableState(_selectedDateTime);
            SetSelectedDateTimeIndicators(_selectedDateTime);
            UpdateSelectedDateTime(_selectedDateTime);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The Location and Size values set here are overwritten by CalculateLayout once
        /// _viewInitialized is true. The Margin values are kept, and they set the insets used by
        /// SetControlSizeAndLocation.
        /// </summary>
        private void InitializeComponent()
        {
            this.caldeviaLblMonth = new CaldeviaFillLabel();
            this.caldeviaBtnBack = new CaldeviaButton();
            this.caldeviaBtnForward = new CaldeviaButton();
            this.caldeviaPnlBackButton = new CaldeviaPanel();
            this.caldeviaPnlMonth = new CaldeviaPanel();
            this.caldeviaPnlForwardButton = new CaldeviaPanel();
            this.caldeviaPnlCalendar = new CaldeviaPanel();
            this.caldeviaPnlCalendarInner = new CaldeviaPanel();
            this.caldeviaPnlSelectedDateTime = new CaldeviaPanel();
            this.caldeviaLblSelectedDateTime = new CaldeviaFillLabel();
            this.caldeviaPnlTimeSelector = new CaldeviaPanel();
            this.caldeviaPnlTimeSelectorInner = new CaldeviaPanel();
            this.caldeviaLblHourText = new CaldeviaFillLabel();
            this.caldeviaLblMinuteText = new CaldeviaFillLabel();
            this.caldeviaPnlOkBtn = new CaldeviaPanel();
            this.caldeviaBtnOk = new CaldeviaButton();
            this.caldeviaPnlTimeHeader = new CaldeviaPanel();
            this.caldeviaLblTimeHeader = new CaldeviaFillLabel();
            this.caldeviaPnlBottomLeft = new CaldeviaPanel();
            this.caldeviaPnlBackButton.SuspendLayout();
            this.caldeviaPnlMonth.SuspendLayout();
            this.caldeviaPnlForwardButton.SuspendLayout();
            this.caldeviaPnlCalendar.SuspendLayout();
            this.caldeviaPnlSelectedDateTime.SuspendLayout();
            this.caldeviaPnlTimeSelector.SuspendLayout();
            this.caldeviaPnlTimeSelectorInner.SuspendLayout();
            this.caldeviaPnlOkBtn.SuspendLayout();
            this.caldeviaPnlTimeHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // caldeviaLblMonth
            // 
            this.caldeviaLblMonth.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.caldeviaLblMonth.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaLblMonth.Bold = false;
            this.caldeviaLblMonth.FillRatio = 1.3F;
            this.caldeviaLblMonth.Font = new System.Drawing.Font("Arial", 11.53846F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.caldeviaLblMonth.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaLblMonth.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaLblMonth.ForeColor = System.Drawing.Color.Black;
            this.caldeviaLblMonth.Location = new System.Drawing.Point(25, 8);
            this.caldeviaLblMonth.MaxText = "";
            this.caldeviaLblMonth.Name = "caldeviaLblMonth";
            this.caldeviaLblMonth.ScaleHeightOnly = true;
            this.caldeviaLblMonth.Size = new System.Drawing.Size(76, 15);
            this.caldeviaLblMonth.TabIndex = 1;
            this.caldeviaLblMonth.Text = "caldeviaFillLabel1";
            this.caldeviaLblMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // caldeviaBtnBack
            // 
            this.caldeviaBtnBack.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.caldeviaBtnBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaBtnBack.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaBtnBack.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaBtnBack.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaBtnBack.ForeColor = System.Drawing.Color.Black;
            this.caldeviaBtnBack.Location = new System.Drawing.Point(4, 4);
            this.caldeviaBtnBack.Name = "caldeviaBtnBack";
            this.caldeviaBtnBack.Pushed = false;
            this.caldeviaBtnBack.Size = new System.Drawing.Size(23, 23);
            this.caldeviaBtnBack.TabIndex = 2;
            this.caldeviaBtnBack.Text = "<";
            this.caldeviaBtnBack.ToggleButton = false;
            this.caldeviaBtnBack.UseVisualStyleBackColor = true;
            this.caldeviaBtnBack.Click += new System.EventHandler(this.caldeviaBtnBack_Click);
            // 
            // caldeviaBtnForward
            // 
            this.caldeviaBtnForward.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.caldeviaBtnForward.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaBtnForward.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaBtnForward.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaBtnForward.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaBtnForward.ForeColor = System.Drawing.Color.Black;
            this.caldeviaBtnForward.Location = new System.Drawing.Point(4, 4);
            this.caldeviaBtnForward.Name = "caldeviaBtnForward";
            this.caldeviaBtnForward.Pushed = false;
            this.caldeviaBtnForward.Size = new System.Drawing.Size(23, 23);
            this.caldeviaBtnForward.TabIndex = 3;
            this.caldeviaBtnForward.Text = ">";
            this.caldeviaBtnForward.ToggleButton = false;
            this.caldeviaBtnForward.UseVisualStyleBackColor = true;
            this.caldeviaBtnForward.Click += new System.EventHandler(this.caldeviaBtnForward_Click);
            // 
            // caldeviaPnlBackButton
            // 
            this.caldeviaPnlBackButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlBackButton.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlBackButton.Controls.Add(this.caldeviaBtnBack);
            this.caldeviaPnlBackButton.DrawEdge = false;
            this.caldeviaPnlBackButton.Location = new System.Drawing.Point(11, 13);
            this.caldeviaPnlBackButton.Margin = new System.Windows.Forms.Padding(10, 6, 3, 3);
            this.caldeviaPnlBackButton.Name = "caldeviaPnlBackButton";
            this.caldeviaPnlBackButton.Size = new System.Drawing.Size(30, 30);
            this.caldeviaPnlBackButton.TabIndex = 4;
            // 
            // caldeviaPnlMonth
            // 
            this.caldeviaPnlMonth.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlMonth.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlMonth.Controls.Add(this.caldeviaLblMonth);
            this.caldeviaPnlMonth.DrawEdge = false;
            this.caldeviaPnlMonth.Location = new System.Drawing.Point(47, 13);
            this.caldeviaPnlMonth.Name = "caldeviaPnlMonth";
            this.caldeviaPnlMonth.Size = new System.Drawing.Size(156, 30);
            this.caldeviaPnlMonth.TabIndex = 5;
            // 
            // caldeviaPnlForwardButton
            // 
            this.caldeviaPnlForwardButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlForwardButton.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlForwardButton.Controls.Add(this.caldeviaBtnForward);
            this.caldeviaPnlForwardButton.DrawEdge = false;
            this.caldeviaPnlForwardButton.Location = new System.Drawing.Point(209, 13);
            this.caldeviaPnlForwardButton.Margin = new System.Windows.Forms.Padding(3, 6, 10, 3);
            this.caldeviaPnlForwardButton.Name = "caldeviaPnlForwardButton";
            this.caldeviaPnlForwardButton.Size = new System.Drawing.Size(30, 30);
            this.caldeviaPnlForwardButton.TabIndex = 5;
            // 
            // caldeviaPnlCalendar
            // 
            this.caldeviaPnlCalendar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlCalendar.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlCalendar.Controls.Add(this.caldeviaPnlCalendarInner);
            this.caldeviaPnlCalendar.DrawEdge = false;
            this.caldeviaPnlCalendar.Location = new System.Drawing.Point(8, 50);
            this.caldeviaPnlCalendar.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.caldeviaPnlCalendar.Name = "caldeviaPnlCalendar";
            this.caldeviaPnlCalendar.Size = new System.Drawing.Size(230, 200);
            this.caldeviaPnlCalendar.TabIndex = 6;
            // 
            // caldeviaPnlCalendarInner
            // 
            this.caldeviaPnlCalendarInner.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlCalendarInner.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.caldeviaPnlCalendarInner.DrawEdge = false;
            this.caldeviaPnlCalendarInner.Location = new System.Drawing.Point(13, 12);
            this.caldeviaPnlCalendarInner.Margin = new System.Windows.Forms.Padding(10);
            this.caldeviaPnlCalendarInner.Name = "caldeviaPnlCalendarInner";
            this.caldeviaPnlCalendarInner.Size = new System.Drawing.Size(210, 180);
            this.caldeviaPnlCalendarInner.TabIndex = 8;
            // 
            // caldeviaPnlSelectedDateTime
            // 
            this.caldeviaPnlSelectedDateTime.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlSelectedDateTime.Controls.Add(this.caldeviaLblSelectedDateTime);
            this.caldeviaPnlSelectedDateTime.DrawEdge = false;
            this.caldeviaPnlSelectedDateTime.Location = new System.Drawing.Point(90, 256);
            this.caldeviaPnlSelectedDateTime.Name = "caldeviaPnlSelectedDateTime";
            this.caldeviaPnlSelectedDateTime.Size = new System.Drawing.Size(300, 30);
            this.caldeviaPnlSelectedDateTime.TabIndex = 7;
            // 
            // caldeviaLblSelectedDateTime
            // 
            this.caldeviaLblSelectedDateTime.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.caldeviaLblSelectedDateTime.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaLblSelectedDateTime.Bold = true;
            this.caldeviaLblSelectedDateTime.FillRatio = 1.3F;
            this.caldeviaLblSelectedDateTime.Font = new System.Drawing.Font("Arial", 11.53846F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.caldeviaLblSelectedDateTime.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaLblSelectedDateTime.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaLblSelectedDateTime.ForeColor = System.Drawing.Color.Black;
            this.caldeviaLblSelectedDateTime.Location = new System.Drawing.Point(107, 8);
            this.caldeviaLblSelectedDateTime.MaxText = "";
            this.caldeviaLblSelectedDateTime.Name = "caldeviaLblSelectedDateTime";
            this.caldeviaLblSelectedDateTime.ScaleHeightOnly = true;
            this.caldeviaLblSelectedDateTime.Size = new System.Drawing.Size(76, 15);
            this.caldeviaLblSelectedDateTime.TabIndex = 2;
            this.caldeviaLblSelectedDateTime.Text = "caldeviaFillLabel1";
            this.caldeviaLblSelectedDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // caldeviaPnlTimeSelector
            // 
            this.caldeviaPnlTimeSelector.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlTimeSelector.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlTimeSelector.Controls.Add(this.caldeviaPnlTimeSelectorInner);
            this.caldeviaPnlTimeSelector.DrawEdge = false;
            this.caldeviaPnlTimeSelector.Location = new System.Drawing.Point(242, 50);
            this.caldeviaPnlTimeSelector.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.caldeviaPnlTimeSelector.Name = "caldeviaPnlTimeSelector";
            this.caldeviaPnlTimeSelector.Size = new System.Drawing.Size(230, 200);
            this.caldeviaPnlTimeSelector.TabIndex = 7;
            // 
            // caldeviaPnlTimeSelectorInner
            // 
            this.caldeviaPnlTimeSelectorInner.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlTimeSelectorInner.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.caldeviaPnlTimeSelectorInner.Controls.Add(this.caldeviaLblHourText);
            this.caldeviaPnlTimeSelectorInner.Controls.Add(this.caldeviaLblMinuteText);
            this.caldeviaPnlTimeSelectorInner.DrawEdge = false;
            this.caldeviaPnlTimeSelectorInner.Location = new System.Drawing.Point(10, 12);
            this.caldeviaPnlTimeSelectorInner.Margin = new System.Windows.Forms.Padding(10);
            this.caldeviaPnlTimeSelectorInner.Name = "caldeviaPnlTimeSelectorInner";
            this.caldeviaPnlTimeSelectorInner.Size = new System.Drawing.Size(210, 180);
            this.caldeviaPnlTimeSelectorInner.TabIndex = 8;
            // 
            // caldeviaLblHourText
            // 
            this.caldeviaLblHourText.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.caldeviaLblHourText.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaLblHourText.Bold = true;
            this.caldeviaLblHourText.FillRatio = 1.3F;
            this.caldeviaLblHourText.Font = new System.Drawing.Font("Arial", 11.53846F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.caldeviaLblHourText.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaLblHourText.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaLblHourText.ForeColor = System.Drawing.Color.Black;
            this.caldeviaLblHourText.Location = new System.Drawing.Point(6, 10);
            this.caldeviaLblHourText.MaxText = "";
            this.caldeviaLblHourText.Name = "caldeviaLblHourText";
            this.caldeviaLblHourText.ScaleHeightOnly = true;
            this.caldeviaLblHourText.Size = new System.Drawing.Size(76, 15);
            this.caldeviaLblHourText.TabIndex = 3;
            this.caldeviaLblHourText.Text = "Hours";
            this.caldeviaLblHourText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // caldeviaLblMinuteText
            // 
            this.caldeviaLblMinuteText.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.caldeviaLblMinuteText.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaLblMinuteText.Bold = true;
            this.caldeviaLblMinuteText.FillRatio = 1.3F;
            this.caldeviaLblMinuteText.Font = new System.Drawing.Font("Arial", 11.53846F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.caldeviaLblMinuteText.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaLblMinuteText.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaLblMinuteText.ForeColor = System.Drawing.Color.Black;
            this.caldeviaLblMinuteText.Location = new System.Drawing.Point(9, 93);
            this.caldeviaLblMinuteText.MaxText = "";
            this.caldeviaLblMinuteText.Name = "caldeviaLblMinuteText";
            this.caldeviaLblMinuteText.ScaleHeightOnly = true;
            this.caldeviaLblMinuteText.Size = new System.Drawing.Size(76, 15);
            this.caldeviaLblMinuteText.TabIndex = 4;
            this.caldeviaLblMinuteText.Text = "Minutes";
            this.caldeviaLblMinuteText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // caldeviaPnlOkBtn
            // 
            this.caldeviaPnlOkBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlOkBtn.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlOkBtn.Controls.Add(this.caldeviaBtnOk);
            this.caldeviaPnlOkBtn.DrawEdge = false;
            this.caldeviaPnlOkBtn.Location = new System.Drawing.Point(392, 256);
            this.caldeviaPnlOkBtn.Name = "caldeviaPnlOkBtn";
            this.caldeviaPnlOkBtn.Size = new System.Drawing.Size(80, 30);
            this.caldeviaPnlOkBtn.TabIndex = 6;
            // 
            // caldeviaBtnOk
            // 
            this.caldeviaBtnOk.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaBtnOk.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaBtnOk.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaBtnOk.ForeColor = System.Drawing.Color.Black;
            this.caldeviaBtnOk.Location = new System.Drawing.Point(5, 7);
            this.caldeviaBtnOk.Name = "caldeviaBtnOk";
            this.caldeviaBtnOk.Pushed = false;
            this.caldeviaBtnOk.Size = new System.Drawing.Size(70, 20);
            this.caldeviaBtnOk.TabIndex = 0;
            this.caldeviaBtnOk.Text = "OK";
            this.caldeviaBtnOk.ToggleButton = false;
            this.caldeviaBtnOk.UseVisualStyleBackColor = true;
            this.caldeviaBtnOk.Click += new System.EventHandler(this.caldeviaBtnOk_Click);
            // 
            // caldeviaPnlTimeHeader
            // 
            this.caldeviaPnlTimeHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlTimeHeader.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlTimeHeader.Controls.Add(this.caldeviaLblTimeHeader);
            this.caldeviaPnlTimeHeader.DrawEdge = false;
            this.caldeviaPnlTimeHeader.Location = new System.Drawing.Point(247, 14);
            this.caldeviaPnlTimeHeader.Name = "caldeviaPnlTimeHeader";
            this.caldeviaPnlTimeHeader.Size = new System.Drawing.Size(220, 30);
            this.caldeviaPnlTimeHeader.TabIndex = 6;
            // 
            // caldeviaLblTimeHeader
            // 
            this.caldeviaLblTimeHeader.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.caldeviaLblTimeHeader.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaLblTimeHeader.Bold = false;
            this.caldeviaLblTimeHeader.FillRatio = 1.3F;
            this.caldeviaLblTimeHeader.Font = new System.Drawing.Font("Arial", 11.53846F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.caldeviaLblTimeHeader.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            this.caldeviaLblTimeHeader.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.caldeviaLblTimeHeader.ForeColor = System.Drawing.Color.Black;
            this.caldeviaLblTimeHeader.Location = new System.Drawing.Point(57, 8);
            this.caldeviaLblTimeHeader.MaxText = "";
            this.caldeviaLblTimeHeader.Name = "caldeviaLblTimeHeader";
            this.caldeviaLblTimeHeader.ScaleHeightOnly = true;
            this.caldeviaLblTimeHeader.Size = new System.Drawing.Size(76, 15);
            this.caldeviaLblTimeHeader.TabIndex = 1;
            this.caldeviaLblTimeHeader.Text = "Set time";
            this.caldeviaLblTimeHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // caldeviaPnlBottomLeft
            // 
            this.caldeviaPnlBottomLeft.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.caldeviaPnlBottomLeft.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.caldeviaPnlBottomLeft.DrawEdge = false;
            this.caldeviaPnlBottomLeft.Location = new System.Drawing.Point(9, 256);
            this.caldeviaPnlBottomLeft.Name = "caldeviaPnlBottomLeft";
            this.caldeviaPnlBottomLeft.Size = new System.Drawing.Size(80, 30);
            this.caldeviaPnlBottomLeft.TabIndex = 7;
            // 
            // CaldeviaDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.caldeviaPnlCalendar);
            this.Controls.Add(this.caldeviaPnlBottomLeft);
            this.Controls.Add(this.caldeviaPnlTimeHeader);
            this.Controls.Add(this.caldeviaPnlOkBtn);
            this.Controls.Add(this.caldeviaPnlTimeSelector);
            this.Controls.Add(this.caldeviaPnlSelectedDateTime);
            this.Controls.Add(this.caldeviaPnlForwardButton);
            this.Controls.Add(this.caldeviaPnlMonth);
            this.Controls.Add(this.caldeviaPnlBackButton);
            this.Name = "CaldeviaDateTimePicker";
            this.Size = new System.Drawing.Size(500, 354);
            this.caldeviaPnlBackButton.ResumeLayout(false);
            this.caldeviaPnlMonth.ResumeLayout(false);
            this.caldeviaPnlForwardButton.ResumeLayout(false);
            this.caldeviaPnlCalendar.ResumeLayout(false);
            this.caldeviaPnlSelectedDateTime.ResumeLayout(false);
            this.caldeviaPnlTimeSelector.ResumeLayout(false);
            this.caldeviaPnlTimeSelectorInner.ResumeLayout(false);
            this.caldeviaPnlOkBtn.ResumeLayout(false);
            this.caldeviaPnlTimeHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Hiding both the OK button and the selected-value label makes FooterVisible false, and
        /// CalculateLayout then gives the footer zero height. Control.Visible reads false while any
        /// parent is hidden, so this getter also reflects the parent chain.
        /// </summary>
        public bool ShowOkButton
        {
            get { return caldeviaBtnOk.Visible; }
            set
            {
                caldeviaBtnOk.Visible = value;
                CalculateLayout();
            }
        }

        /// <summary>
        /// Follows the same relayout rule as ShowOkButton.
        /// </summary>
        public bool ShowSelectedDateTimeLabel
        {
            get { return caldeviaLblSelectedDateTime.Visible; }
            set
            {
                caldeviaLblSelectedDateTime.Visible = value;
                CalculateLayout();
            }
        }

        /// <summary>
        /// Only the text changes; no relayout follows, so the label keeps its current bounds.
        /// </summary>
        public string TimeHeader
        {
            get { return caldeviaLblTimeHeader.Text; }
            set { caldeviaLblTimeHeader.Text = value; }
        }

        /// <summary>
        /// Truncates the value to the minute, stores it and clamps it, then moves the grid to the
        /// selection's month. A value outside the bounds can raise SelectedDateTimeChanged twice:
        /// once for the raw value and once for the clamped one.
        /// </summary>
        public DateTime SelectedDateTime
        {
            get { return _selectedDateTime; }
            set
            {
                SetSelectedDateTime(TruncateDateTime(value, DateTimeUnit.Minute));
                CheckSelectedDateTime();
                _displayedMonth = _selectedDateTime;
                DisplayMonth(_selectedDateTime);
                UpdateTimeLabelsEnableState(_selectedDateTime);
                SetSelectedDateTimeIndicators(_selectedDateTime);
                UpdateSelectedDateTime(_selectedDateTime);
            }
        }

        /// <summary>
        /// The new bound is truncated to the minute, the selection is clamped to it (which may
        /// raise SelectedDateTimeChanged), and the grid moves to the selection's month. Example: a
        /// minimum of 14:20 on some day disables earlier days, hours 0-13 on that day, and minute
        /// labels 0 and 15 in hour 14.
        /// </summary>
        public DateTime MinDateTime
        {
            get { return _minDateTime; }
            set
            {
                _minDateTime = TruncateDateTime(value, DateTimeUnit.Minute);
                CheckSelectedDateTime();
                _displayedMonth = _selectedDateTime;
                DisplayMonth(_selectedDateTime);
                UpdateTimeLabelsEnableState(_selectedDateTime);
                SetSelectedDateTimeIndicators(_selectedDateTime);
                UpdateSelectedDateTime(_selectedDateTime);
            }
        }

        /// <summary>
        /// Works like MinDateTime, for the upper bound.
        /// </summary>
        public DateTime MaxDateTime
        {
            get { return _maxDateTime; }
            set
            {
                _maxDateTime = TruncateDateTime(value, DateTimeUnit.Minute);
                CheckSelectedDateTime();
                _displayedMonth = _selectedDateTime;
                DisplayMonth(_selectedDateTime);
                UpdateTimeLabelsEnableState(_selectedDateTime);
                SetSelectedDateTimeIndicators(_selectedDateTime);
                UpdateSelectedDateTime(_selectedDateTime);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised only by the OK button click; the control does nothing else on OK.
        /// </summary>
        public event System.EventHandler OkButtonPressed;

        /// <summary>
        /// Raised from SetSelectedDateTime only when the stored value actually changes. It fires
        /// before the labels are refreshed, so handlers see the new SelectedDateTime while the
        /// display still shows the old one.
        /// </summary>
        public event System.EventHandler SelectedDateTimeChanged;
        #endregion

        #region Private methods

        /// <summary>
        /// Row 0 gets weekday heading labels with no click handler. Rows 1-6 get clickable day
        /// labels whose text DisplayMonth fills in later. CalculateLayout sets all positions.
        /// </summary>
        private void InitializeCalendar()
        {
            for (int row = 0; row < ROWCOUNT; row++)
            {
                for (int col = 0; col < COLCOUNT; col++)
                {
                    CaldeviaFillLabel label;
                    if (row == 0)
                    {
                        label = new CaldeviaDateTimePickerHeadingLabel();
                        label.Text = DAYS[col];
                        label.Bold = true;
                    }
                    else
                    {
                        label = new CaldeviaDateTimePickerLabel();
                        label.MouseClick += new MouseEventHandler(calendar_MouseClick);
                    }
                    label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    _calendar[row, col] = label;
                    caldeviaPnlCalendarInner.Controls.Add(label);
                }
            }
        }

        /// <summary>
        /// Each label's text doubles as its value. The click handlers and
        /// SetSelectedDateTimeIndicators parse it back with GetValueFromLabel, so the text must
        /// stay a plain integer.
        /// </summary>
        private void InitializeTimeSelector()
        {
            for (int i = 0; i < 24; i++)
            {
                CaldeviaLabel label = new CaldeviaDateTimePickerLabel();
                label.MouseClick += new MouseEventHandler(timeSelectorHour_MouseClick);
                label.Text = i.ToString();
                _hours[i] = label;
                caldeviaPnlTimeSelectorInner.Controls.Add(label);
            }
            for (int i = 0; i < 4; i++)
            {
                CaldeviaLabel label = new CaldeviaDateTimePickerLabel();
                label.MouseClick += new MouseEventHandler(timeSelectorMinute_MouseClick);
                label.Text = (i*15).ToString();
                _minutes[i] = label;
                caldeviaPnlTimeSelectorInner.Controls.Add(label);
            }
        }

        /// <summary>
        /// This is the only place the selection is stored. Comparing first means repeated clicks on
        /// the same value do not raise SelectedDateTimeChanged.
        /// </summary>
        private void SetSelectedDateTime(DateTime dt)
        {
            if (!dt.Equals(_selectedDateTime))
            {
                _selectedDateTime = dt;
                if (SelectedDateTimeChanged != null)
                {
                    SelectedDateTimeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Makes sure that _selectedDateTime is between _minDateTime end _maxDateTime
        /// </summary>
        private void CheckSelectedDateTime()
        {
            // The bounds are inclusive: a value equal to either limit is kept.
            if (_selectedDateTime < _minDateTime)
            {
                SetSelectedDateTime(_minDateTime);
            }
            else if (_selectedDateTime > _maxDateTime)
            {
                SetSelectedDateTime(_maxDateTime);
            }
        }

        /// <summary>
        /// Every size change reruns the proportional layout. During InitializeComponent it returns
        /// early through _viewInitialized.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CalculateLayout();
        }

        /// <summary>
        /// Gives the top row 10% of the height, the footer 10% when FooterVisible and 0 otherwise,
        /// and the middle row the rest; the width is split in half. Example: a 500x354 control with
        /// the footer gives rowHeight 35, middleRowHeight (int)283.2 = 283, bottomRowHeight 35, and
        /// both columns 250.
        /// </summary>
        private void CalculateLayout()
        {
            double controlBackBtnPanelHeightRatio = 0.1;
            double controlFooterPanelHeightRatio = FooterVisible ? 0.1 : 0;
            double controlCalenderTimeSelectorPanelHeightRatio = 1 - controlBackBtnPanelHeightRatio - controlFooterPanelHeightRatio;
            double widthLeftRightColumns = 0.5;     //left and right column share the width of the control equaly                 

            if (!_viewInitialized)
            {
                return;
            }

            int rowHeight = (int)(Height * controlBackBtnPanelHeightRatio);
            int leftColumnWidth = (int)(Width * widthLeftRightColumns);
            int middleRowHeight = (int)(Height * controlCalenderTimeSelectorPanelHeightRatio);
            int bottomRowHeight = (int)(Height * controlFooterPanelHeightRatio);
            int rightColumnWidth = (int)(Width * (1 - widthLeftRightColumns));

            caldeviaPnlBackButton.Location = new Point(0, 0);
            // The button panels are twice as wide as they are tall (70x35 in the example). The
            // forward panel ends at the left column's right edge, and the month panel fills the
            // gap between the two.
            caldeviaPnlBackButton.Size = new Size(2 * rowHeight, rowHeight);

            caldeviaPnlForwardButton.Size = caldeviaPnlBackButton.Size;
            caldeviaPnlForwardButton.Location = new Point(leftColumnWidth - caldeviaPnlForwardButton.Width, caldeviaPnlBackButton.Top);

            caldeviaPnlMonth.Location = new Point(caldeviaPnlBackButton.Right, caldeviaPnlBackButton.Top);
            caldeviaPnlMonth.Size = new Size(caldeviaPnlForwardButton.Left - caldeviaPnlBackButton.Right, rowHeight);

            caldeviaPnlCalendar.Location = new Point(caldeviaPnlBackButton.Left, caldeviaPnlBackButton.Bottom);
            caldeviaPnlCalendar.Size = new Size(leftColumnWidth, middleRowHeight);
            caldeviaPnlCalendarInner.Location = new Point(10, 10);
            caldeviaPnlCalendarInner.Size = new Size(caldeviaPnlCalendar.Width - caldeviaPnlCalendarInner.Location.X * 2, caldeviaPnlCalendar.Height - caldeviaPnlCalendarInner.Location.Y * 2);

            // The time header and time selector start where the left column ends and are
            // rightColumnWidth wide, so they reach the control's right edge.
            caldeviaPnlTimeHeader.Location = new Point(caldeviaPnlForwardButton.Right, caldeviaPnlForwardButton.Top);
            caldeviaPnlTimeHeader.Size = new Size(rightColumnWidth, caldeviaPnlForwardButton.Height);

            caldeviaPnlTimeSelector.Location = new Point(caldeviaPnlCalendar.Right, caldeviaPnlCalendar.Top);
            caldeviaPnlTimeSelector.Size = new Size(rightColumnWidth, middleRowHeight);
            caldeviaPnlTimeSelectorInner.Location = new Point(0, 0);
            caldeviaPnlTimeSelectorInner.Size = caldeviaPnlTimeSelector.Size;

            caldeviaPnlBottomLeft.Location = new Point(caldeviaPnlCalendar.Left, caldeviaPnlCalendar.Bottom);
            // The footer is an 80 px spacer, the value panel of Width - 160, and an 80 px OK
            // panel. Together the three fill the full width exactly.
            caldeviaPnlBottomLeft.Size = new Size(80, bottomRowHeight);

            caldeviaPnlSelectedDateTime.Location = new Point(caldeviaPnlBottomLeft.Right, caldeviaPnlCalendar.Bottom);
            caldeviaPnlSelectedDateTime.Size = new Size(Width - 160, bottomRowHeight);

            caldeviaPnlOkBtn.Location = new Point(caldeviaPnlSelectedDateTime.Right, caldeviaPnlSelectedDateTime.Top);
            caldeviaPnlOkBtn.Size = new Size(80, caldeviaPnlSelectedDateTime.Height);


            // These panels are never added to any control. They only hold the rectangle inside the
            // inner panels' Margin, which is used as the cell area.
            CaldeviaPanel caldeviaPnlCalendarInner_inner = new CaldeviaPanel();
            CaldeviaPanel caldeviaPnlTimeSelectorInner_inner = new CaldeviaPanel();

            // Each child fills its panel minus the panel's Margin. Example: the back panel's
            // Margin (10,6,3,3) puts the button at (10,6) with size 57x26 inside a 70x35 panel.
            SetControlSizeAndLocation(caldeviaPnlBackButton, caldeviaBtnBack);
            SetControlSizeAndLocation(caldeviaPnlForwardButton, caldeviaBtnForward);
            SetControlSizeAndLocation(caldeviaPnlMonth, caldeviaLblMonth);
            SetControlSizeAndLocation(caldeviaPnlTimeHeader, caldeviaLblTimeHeader);
            SetControlSizeAndLocation(caldeviaPnlSelectedDateTime, caldeviaLblSelectedDateTime);

            // This replaces the inner panel bounds set above. With the calendar panel's Margin of
            // (10,0,10,10), the inner panel lands at (10,0) and is 20 px narrower and 10 px
            // shorter than its parent. The next call then insets the cell area by the inner
            // panel's own Margin of 10.
            SetControlSizeAndLocation(caldeviaPnlCalendar, caldeviaPnlCalendarInner);
            SetControlSizeAndLocation(caldeviaPnlCalendarInner, caldeviaPnlCalendarInner_inner);

            // The time side gets the same two-step inset. Both sides share the middle-row height
            // and the same margins, so their cell areas have equal height.
            SetControlSizeAndLocation(caldeviaPnlTimeSelector, caldeviaPnlTimeSelectorInner);
            SetControlSizeAndLocation(caldeviaPnlTimeSelectorInner, caldeviaPnlTimeSelectorInner_inner);

            // The button is a fixed 70 px wide, at most 24 px tall and 2 px shorter than its
            // panel, and centred in the OK panel.
            caldeviaBtnOk.Size = new Size(70, Math.Min(24, caldeviaPnlOkBtn.Height - 2));
            caldeviaBtnOk.Location = new Point((caldeviaPnlOkBtn.Width - caldeviaBtnOk.Width) / 2, (caldeviaPnlOkBtn.Height - caldeviaBtnOk.Height) / 2);

            // Padding is taken off the width and height but not added to the location, so each
            // cell leaves a 4 px gap on its right and bottom.
            int cellPaddingX = 2;
            int cellPaddingY = 2;

            // Integer division can leave up to 6 px unused at the bottom and right. Example: a
            // 210x180 cell area gives rows of 25, columns of 30 and cells of 26x21.
            int idealRowHeight = caldeviaPnlCalendarInner_inner.Height / ROWCOUNT;
            int idealRowDrawHeight = idealRowHeight - cellPaddingY * 2;
            int idealColWidth = caldeviaPnlCalendarInner_inner.Width / COLCOUNT;

            for (int row = 0; row < ROWCOUNT; row++)
            {
                for (int col = 0; col < COLCOUNT; col++)
                {
                    
                    _calendar[row, col].Location = new System.Drawing.Point(caldeviaPnlCalendarInner_inner.Left + (col * idealColWidth), caldeviaPnlCalendarInner_inner.Top + (row * idealRowHeight));
                    _calendar[row, col].Size = new System.Drawing.Size(idealColWidth - cellPaddingX * 2, idealRowDrawHeight);
                }
            }
            //calculate position for time picker labels
            int idealColWidth2 = caldeviaPnlTimeSelectorInner_inner.Width / 6;

            caldeviaLblHourText.Size = new Size(caldeviaPnlTimeSelectorInner_inner.Width, idealRowDrawHeight);
            caldeviaLblHourText.Location = new Point(caldeviaPnlTimeSelectorInner_inner.Left, caldeviaPnlTimeSelectorInner_inner.Top);

            // Hours fill rows 1-4 under the heading, six per row. Example: hour 13 gives col 1,
            // row 2, which is drawn in grid row 3.
            for (int i = 0; i < 24; i++)
            {
                int col = i % 6;
                int row = i / 6;

                _hours[i].Location = new System.Drawing.Point(caldeviaPnlTimeSelectorInner_inner.Left + (col * idealColWidth2), caldeviaPnlTimeSelectorInner_inner.Top + ((row + 1) * idealRowHeight));
                _hours[i].Size = new System.Drawing.Size(idealColWidth2 - cellPaddingX * 2, idealRowDrawHeight);
            }

            caldeviaLblMinuteText.Size = new Size(caldeviaPnlTimeSelectorInner_inner.Width, idealRowDrawHeight);
            // The minute heading sits in row 5 and the four minute labels in row 6, using the
            // first four of the six columns.
            caldeviaLblMinuteText.Location = new Point(caldeviaPnlTimeSelectorInner_inner.Left, caldeviaPnlTimeSelectorInner_inner.Top + (5 * idealRowHeight));

            for (int i = 0; i < 4; i++)
            {
                _minutes[i].Location = new System.Drawing.Point(caldeviaPnlTimeSelectorInner_inner.Left + (i * idealColWidth2), caldeviaPnlTimeSelectorInner_inner.Top + (6 * idealRowHeight));
                _minutes[i].Size = new System.Drawing.Size(idealColWidth2 - cellPaddingX * 2, idealRowDrawHeight);
            }
        }

        /// <summary>
        /// Insets use the panel's Margin, not its Padding.
        /// </summary>
        private void SetControlSizeAndLocation(Panel panel, Control ctrl)
        {
            ctrl.Location = new Point(panel.Margin.Left, panel.Margin.Top);
            ctrl.Size = new Size(panel.Size.Width - panel.Margin.Left - panel.Margin.Right, panel.Height - panel.Margin.Top - panel.Margin.Bottom);

        }


        /// <summary>
        /// Clears rows 1-6, then walks from the first of dt's month one day at a time until the
        /// month changes. Each Monday (col 0) moves to the next row before writing, so row 1 holds
        /// the days before the first Monday. A month starting on a Monday leaves row 1 blank.
        /// Example: a 31-day month starting on a Sunday puts day 1 at row 1, col 6 and days 30-31
        /// in row 6.
        /// </summary>
        private void DisplayMonth(DateTime dt)
        {
            DateTime now = TruncateDateTime(System.DateTime.Now, DateTimeUnit.Minute);
            DateTime monthDt = TruncateDateTime(dt, DateTimeUnit.Month);
            // The bounds are cut to the day, so a day stays enabled if any part of it lies within
            // the limits; a minimum of 14:20 still leaves that day clickable.
            DateTime minDt = TruncateDateTime(_minDateTime, DateTimeUnit.Day);
            DateTime maxDt = TruncateDateTime(_maxDateTime, DateTimeUnit.Day);

            int month = dt.Month;
            int row = 1;
            ClearDateLabels();
            do
            {
                int col = DayOfWeek(monthDt);
                if (col == 0)
                {
                    row++;
                }
                var label = _calendar[row, col];
                label.Text = monthDt.Day.ToString();
                if (monthDt < minDt || monthDt > maxDt)
                {
                    label.Enabled = false;
                }
                // Today's cell gets a single-line border; ClearDateLabels removes it before the
                // next month is drawn.
                if (monthDt.Year == now.Year && monthDt.Month == now.Month && monthDt.Day == now.Day)
                {
                    label.BorderStyle = BorderStyle.FixedSingle;
                }
                				
				monthDt = monthDt.AddDays(1);
			} while (monthDt.Month == month);
			caldeviaLblMonth.Text = String.Format("{0} {1}", MONTHS[dt.Month - 1], dt.Year.ToString());
        }

        /// <summary>
        /// Hour label i stands for dtDay's date at hour i. It is disabled when that hour starts
        /// before the minimum's hour or after the maximum's hour, with both bounds cut to the hour.
        /// </summary>
        private void UpdateTimeLabelsEnableState(DateTime dtDay)
        {
            DateTime day = TruncateDateTime(dtDay, DateTimeUnit.Day);
            DateTime minDt = TruncateDateTime(_minDateTime, DateTimeUnit.Hour);
            DateTime maxDt = TruncateDateTime(_maxDateTime, DateTimeUnit.Hour);

            ClearTimeLabelEnablesState();

            foreach (var label in _hours)
            {
				if (day < minDt || day > maxDt)
				{
					label.Enabled = false;
				}
				day = day.AddHours(1);
            }

            day = TruncateDateTime(dtDay, DateTimeUnit.Hour);

            // All four labels are re-enabled here, so only the bound checks below can disable
            // them. Those checks apply only when the selected hour equals a bound's hour. Example:
            // with a minimum of 14:20 and a selection in hour 14, labels 0 and 15 are disabled; in
            // hour 15 all four are enabled.
            _minutes[0].Enabled = _minutes[1].Enabled = _minutes[2].Enabled = _minutes[3].Enabled = true;
            if (day.Equals(minDt))
            {
                _minutes[0].Enabled = _minDateTime.Minute <= 0 ? true : false;
                _minutes[1].Enabled = _minDateTime.Minute <= 15 ? true : false;
                _minutes[2].Enabled = _minDateTime.Minute <= 30 ? true : false;
                _minutes[3].Enabled = _minDateTime.Minute <= 45 ? true : false;
            }
            // Example: a maximum of 14:20 in hour 14 keeps labels 0 and 15 enabled and disables 30
            // and 45.
            if (day.Equals(maxDt))
            {
                _minutes[0].Enabled = _maxDateTime.Minute >= 0 ? true : false;
                _minutes[1].Enabled = _maxDateTime.Minute >= 15 ? true : false;
                _minutes[2].Enabled = _maxDateTime.Minute >= 30 ? true : false;
                _minutes[3].Enabled = _maxDateTime.Minute >= 45 ? true : false;
            }
        }

        private void UpdateSelectedDateTime(DateTime dt)
        {
            // Shows the date and the time without seconds, using the DateAndTime helpers.
            caldeviaLblSelectedDateTime.Text = String.Format("{0} {1}", DateAndTime.ISODateFormat(dt), DateAndTime.ISOTimeFormatNoSeconds(dt));
        }

        /// <summary>
        /// Row 0, the weekday headings, is left untouched. Day cells get empty text, which
        /// GetValueFromLabel reads as -1, so blank cells ignore clicks and never match a selected
        /// day.
        /// </summary>
        private void ClearDateLabels()
        {
            for (int row = 1; row < ROWCOUNT; row++)
            {
                for (int col = 0; col < COLCOUNT; col++)
                {
                    _calendar[row, col].Enabled = true;
                    _calendar[row, col].Text = "";
                    _calendar[row, col].BorderStyle = BorderStyle.None;
                    _calendar[row, col].BackgroundColour = CaldeviaColourTypes.WindowBackground;
                }
            }
        }

        /// <summary>
        /// Restores every hour and minute label so that UpdateTimeLabelsEnableState only has to
        /// disable the out-of-range ones.
        /// </summary>
        private void ClearTimeLabelEnablesState()
        {
            foreach (var label in _hours)
            {
                label.Enabled = true;
            }
            foreach (var label in _minutes)
            {
                label.Enabled = true;
            }
        }

        /// <summary>
        /// Day cells are recoloured only when the selection lies in the displayed month; otherwise
        /// they keep their current colours. Hours and minutes always follow selDt, matched by
        /// parsing each label's text.
        /// </summary>
        private void SetSelectedDateTimeIndicators(DateTime selDt)
        {
            if (selDt.Year == _displayedMonth.Year && selDt.Month == _displayedMonth.Month)
            {
                for (int row = 1; row < ROWCOUNT; row++)
                {
                    for (int col = 0; col < COLCOUNT; col++)
                    {
                        int selectedDay = GetValueFromLabel(_calendar[row, col]);
                        if (selDt.Day == selectedDay)
                        {
                            _calendar[row, col].BackgroundColour = CaldeviaColourTypes.DarkBackground;
                        }
                        else
                        {
                            _calendar[row, col].BackgroundColour = CaldeviaColourTypes.WindowBackground;
                        }

                    }
                }
            }
            foreach (var label in _hours)
            {
				if (selDt.Hour == GetValueFromLabel(label))
				{
					label.BackgroundColour = CaldeviaColourTypes.DarkBackground;
				}
				else
				{
					label.BackgroundColour = CaldeviaColourTypes.WindowBackground;
				}
            }
            foreach (var label in _minutes)
            {
				if (selDt.Minute == GetValueFromLabel(label))
				{
					label.BackgroundColour = CaldeviaColourTypes.DarkBackground;
				}
				else
				{
					label.BackgroundColour = CaldeviaColourTypes.WindowBackground;
				}
			}
        }

        /// <summary>
        /// Maps .NET's Sunday-first DayOfWeek to a Monday-first column index that matches DAYS.
        /// </summary>
        private int DayOfWeek(DateTime dt)
        {
            switch (dt.DayOfWeek)
            {
                case System.DayOfWeek.Monday: return 0;
                case System.DayOfWeek.Tuesday: return 1;
                case System.DayOfWeek.Wednesday: return 2;
                case System.DayOfWeek.Thursday: return 3;
                case System.DayOfWeek.Friday: return 4;
                case System.DayOfWeek.Saturday: return 5;
                case System.DayOfWeek.Sunday: return 6;
                default: return 0;
            }
        }

        /// <summary>
        /// Returns -1 for any text that is not an integer, such as an empty day cell or a weekday
        /// heading.
        /// </summary>
        private int GetValueFromLabel(CaldeviaLabel label)
        {
            int val;
            if (!int.TryParse(label.Text, out val))
            {
                return -1;
            }
            return val;
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Takes the year and month from the displayed month and keeps the current hour and minute,
        /// so a click after Back or Forward moves the selection into that month. Blank cells return
        /// before anything changes.
        /// </summary>
        private void calendar_MouseClick(object sender, MouseEventArgs e)
        {
            int day = GetValueFromLabel(sender as CaldeviaLabel);
            if (day < 1)
            {
                return;
            }
            SetSelectedDateTime(new DateTime(_displayedMonth.Year, _displayedMonth.Month, day, _selectedDateTime.Hour, _selectedDateTime.Minute, 0));
            CheckSelectedDateTime();
            UpdateTimeLabelsEnableState(_selectedDateTime);
            SetSelectedDateTimeIndicators(_selectedDateTime);
            UpdateSelectedDateTime(_selectedDateTime);
        }

        /// <summary>
        /// Replaces the hour and keeps the day and minute, with seconds set to 0. The clamp can
        /// adjust the result: with a minimum of 14:20 and a selection of 15:00, clicking 14 gives
        /// 14:00, which is clamped to 14:20.
        /// </summary>
        private void timeSelectorHour_MouseClick(object sender, MouseEventArgs e)
        {
            int hour = GetValueFromLabel(sender as CaldeviaLabel);
            SetSelectedDateTime(new DateTime(_selectedDateTime.Year, _selectedDateTime.Month, _selectedDateTime.Day, hour, _selectedDateTime.Minute, 0));
            CheckSelectedDateTime();
            UpdateTimeLabelsEnableState(_selectedDateTime);
            SetSelectedDateTimeIndicators(_selectedDateTime);
            UpdateSelectedDateTime(_selectedDateTime);
        }

        /// <summary>
        /// Which labels are enabled depends only on the day and hour, so a minute choice refreshes
        /// just the indicators and the text.
        /// </summary>
        private void timeSelectorMinute_MouseClick(object sender, MouseEventArgs e)
        {
            int minute = GetValueFromLabel(sender as CaldeviaLabel);
            SetSelectedDateTime(new DateTime(_selectedDateTime.Year, _selectedDateTime.Month, _selectedDateTime.Day, _selectedDateTime.Hour, minute, 0));
            SetSelectedDateTimeIndicators(_selectedDateTime);
            UpdateSelectedDateTime(_selectedDateTime);
        }

        /// <summary>
        /// Only the view moves. The selection stays put and is highlighted again once its month is
        /// back in view.
        /// </summary>
        private void caldeviaBtnBack_Click(object sender, EventArgs e)
        {
            _displayedMonth = _displayedMonth.AddMonths(-1);
            DisplayMonth(_displayedMonth);
            SetSelectedDateTimeIndicators(_selectedDateTime);
        }

        private void caldeviaBtnForward_Click(object sender, EventArgs e)
        {
            _displayedMonth = _displayedMonth.AddMonths(1);
            DisplayMonth(_displayedMonth);
            SetSelectedDateTimeIndicators(_selectedDateTime);
        }

        private void caldeviaBtnOk_Click(object sender, EventArgs e)
        {
            if (OkButtonPressed != null)
            {
                OkButtonPressed(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Helper functions
        /// <summary>
        /// Truncate all units below unit
        /// </summary>
        private static DateTime TruncateDateTime(DateTime dt, DateTimeUnit unit)
        {
            // MinValue and MaxValue pass through untouched, which keeps the no-limit defaults
            // exact. Every other value loses its milliseconds, even with unit Second, and comes
            // back with DateTimeKind.Unspecified.
            if (dt == DateTime.MinValue || dt == DateTime.MaxValue)
            {
                return dt;
            }
            // Example: 14:37:52 with unit Hour keeps the date and hour and returns 14:00:00; with
            // unit Month it returns the first of that month at midnight.
            return new DateTime(dt.Year, (unit >= DateTimeUnit.Month) ? dt.Month : 1, (unit >= DateTimeUnit.Day) ? dt.Day : 1, (unit >= DateTimeUnit.Hour) ? dt.Hour : 0, (unit >= DateTimeUnit.Minute) ? dt.Minute : 0, (unit >= DateTimeUnit.Second) ? dt.Second : 0);
        }

        /// <summary>
        /// True when either footer element is visible; CalculateLayout uses it to give the footer
        /// 10% of the height or none.
        /// </summary>
        private bool FooterVisible
        {
            get { return caldeviaBtnOk.Visible || caldeviaLblSelectedDateTime.Visible; }
        }
        #endregion
    }
}
