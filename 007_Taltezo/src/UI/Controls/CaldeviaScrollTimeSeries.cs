#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Taltezo.UI.Drawing;
using Taltezo.Document;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;

#endregion


namespace Taltezo.UI.Controls
{
    /// <summary>
    /// CALDEVIA implementation of a timeseries scroll control. Remeber to set <seealso cref="CaldeviaScrollTimeSeries.NumberOfGraphs"/>
    /// and the corresponding graph colors by calling <seealso cref="CaldeviaScrollTimeSeries.AddGraphColor(int, CaldeviaColourTypes)"/>
    /// This control will Not auto scale its height, but allow the height to be smaller than the Editor right/left labels will fit into. 
    /// </summary>
    [ToolboxBitmap(typeof(CaldeviaScrollTimeSeries))]
    public class CaldeviaScrollTimeSeries : CaldeviaUserControl
    {
        #region Fields

        private IContainer components;
        private TimeGraphWrapper _timeGraph;
        private CaldeviaValueScrollBar _valueScrollBar;
        private Label _displayNewestTimeLabel;
        private Label _displayOldestTimeLabel;
        private Label _bufferOldestTimeLabel;
        private Label _bufferNewestTimeLabel;
        private CaldeviaSliderValueLabel _sliderValueMax;
        private CaldeviaSliderValueLabel _sliderValueMin;

        private bool _suppressTimeWindowChangedEvent;
        private bool _suppressGraphUpdate;
        private float _yNullPosition;
        private int _leftTimeGraphMargin;
        private bool _hasLargestMargin;

        #endregion

        #region Component Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Required method for Designer support.</summary>
        private void InitializeComponent()
        {
            components = new Container();
            _timeGraph = new TimeGraphWrapper();
            _sliderValueMax = new CaldeviaSliderValueLabel(components);
            _displayNewestTimeLabel = new Label();
            _displayOldestTimeLabel = new Label();
            _bufferOldestTimeLabel = new Label();
            _bufferNewestTimeLabel = new Label();
            _valueScrollBar = new CaldeviaValueScrollBar();
            _sliderValueMin = new CaldeviaSliderValueLabel(components);
            SuspendLayout();
            // 
            // _timeGraph
            // 
            _timeGraph.AutoRefreshGraph = false;
            _timeGraph.BackColor = Color.Transparent;
            _timeGraph.BottomMarginPst = 1;
            _timeGraph.DrawGapBlock = false;
            _timeGraph.DynamicYAxis = false;
            _timeGraph.FillGraph = false;
            _timeGraph.GapBlockColor = Color.Red;
            _timeGraph.GraphBackgroundColor = Color.DarkGray;
            _timeGraph.GraphFillTransparency = 255;
            _timeGraph.GraphType = TimeGraph.GraphTypes.straightLine;
            _timeGraph.GridColor = Color.LightGray;
            _timeGraph.HorizontalGridSpacing = double.NaN;
            _timeGraph.LabelColor = SystemColors.ControlDark;
            _timeGraph.LabelFont = new Font("Microsoft Sans Serif", 7f);
            _timeGraph.LabelFormatter = null;
            _timeGraph.Location = new Point(22, 17);
            _timeGraph.LowerWarningLevel = -5;
            _timeGraph.LowerWarningLineColor = Color.Red;
            _timeGraph.Margin = new Padding(0);
            _timeGraph.MultiplyFactor = 1;
            _timeGraph.Name = "_timeGraph";
            _timeGraph.NumberOfGraphs = 1;
            _timeGraph.PreRefreshGraphCallback = null;
            _timeGraph.ReferenceTime = new DateTime(0);
            _timeGraph.RefreshRate = 1;
            _timeGraph.SampleTimeout = double.NaN;
            _timeGraph.ShowHorizontalGrid = true;
            _timeGraph.ShowLowerWarningLine = false;
            _timeGraph.ShowShadow = false;
            _timeGraph.ShowTimeMarker = false;
            _timeGraph.ShowUpperWarningLine = false;
            _timeGraph.ShowVerticalGrid = false;
            _timeGraph.ShowXDescription = false;
            _timeGraph.ShowXLabels = false;
            _timeGraph.ShowYDescription = false;
            _timeGraph.ShowYLabels = false;
            _timeGraph.SideMarginPst = 0;
            _timeGraph.Size = new Size(616, 82);
            _timeGraph.TabIndex = 0;
            _timeGraph.TimeMarker = 0;
            _timeGraph.TimeMarkerColor = Color.Red;
            _timeGraph.TimeWindowBuffer = 360;
            _timeGraph.TimeWindowDisplay = 360;
            _timeGraph.TopMarginPst = 0;
            _timeGraph.UpperWarningLevel = 5;
            _timeGraph.UpperWarningLineColor = Color.Red;
            _timeGraph.VerticalGridSpacing = 60;
            _timeGraph.XDescription = "X axis";
            _timeGraph.XLabelHeightPst = 0;
            _timeGraph.YDescription = "Y axis";
            _timeGraph.YLabelWidthPst = -1;
            _timeGraph.YMax = 10;
            _timeGraph.YMin = -10;
            _timeGraph.YSkipDraw = double.NaN;
            // 
            // _sliderValueMax
            // 
            _sliderValueMax.AutoSize = true;
            _sliderValueMax.BackColor = Color.FromArgb(239, 239, 239);
            _sliderValueMax.EnableTooltip = true;
            _sliderValueMax.FontColour = CaldeviaColourTypes.ControlText;
            _sliderValueMax.FontType = CaldeviaFontTypes.Small;
            _sliderValueMax.ForeColor = Color.Black;
            _sliderValueMax.IncrementAccelerator = 10;
            _sliderValueMax.Location = new Point(3, 11);
            _sliderValueMax.Name = "_sliderValueMax";
            _sliderValueMax.NumberFormat = "";
            _sliderValueMax.Size = new Size(16, 15);
            _sliderValueMax.SliderIncrement = 0.01;
            _sliderValueMax.TabIndex = 8;
            _sliderValueMax.Text = "...";
            _sliderValueMax.TextAlign = ContentAlignment.BottomRight;
            _sliderValueMax.TextChangedEvent += new EventHandler(_sliderValueMax_TextChangedEvent);
            // 
            // _displayNewestTimeLabel
            // 
            _displayNewestTimeLabel.AutoSize = true;
            _displayNewestTimeLabel.BackColor = Color.Transparent;
            _displayNewestTimeLabel.Location = new Point(493, 4);
            _displayNewestTimeLabel.Name = "_displayNewestTimeLabel";
            _displayNewestTimeLabel.Size = new Size(142, 13);
            _displayNewestTimeLabel.TabIndex = 7;
            _displayNewestTimeLabel.Text = "<_displayNewestTimeLabel>";
            _displayNewestTimeLabel.TextAlign = ContentAlignment.BottomRight;
            // 
            // _displayOldestTimeLabel
            // 
            _displayOldestTimeLabel.AutoSize = true;
            _displayOldestTimeLabel.BackColor = Color.Transparent;
            _displayOldestTimeLabel.Location = new Point(19, 4);
            _displayOldestTimeLabel.Name = "_displayOldestTimeLabel";
            _displayOldestTimeLabel.Size = new Size(136, 13);
            _displayOldestTimeLabel.TabIndex = 7;
            _displayOldestTimeLabel.Text = "<_displayOldestTimeLabel>";
            _displayOldestTimeLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // _bufferOldestTimeLabel
            // 
            _bufferOldestTimeLabel.AutoSize = true;
            _bufferOldestTimeLabel.BackColor = Color.Transparent;
            _bufferOldestTimeLabel.Location = new Point(19, 113);
            _bufferOldestTimeLabel.Name = "_bufferOldestTimeLabel";
            _bufferOldestTimeLabel.Size = new Size(131, 13);
            _bufferOldestTimeLabel.TabIndex = 7;
            _bufferOldestTimeLabel.Text = "<_bufferOldestTimeLabel>";
            _bufferOldestTimeLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // _bufferNewestTimeLabel
            // 
            _bufferNewestTimeLabel.AutoSize = true;
            _bufferNewestTimeLabel.BackColor = Color.Transparent;
            _bufferNewestTimeLabel.Location = new Point(498, 113);
            _bufferNewestTimeLabel.Name = "_bufferNewestTimeLabel";
            _bufferNewestTimeLabel.Size = new Size(137, 13);
            _bufferNewestTimeLabel.TabIndex = 7;
            _bufferNewestTimeLabel.Text = "<_bufferNewestTimeLabel>";
            _bufferNewestTimeLabel.TextAlign = ContentAlignment.BottomRight;
            // 
            // _valueScrollBar
            // 
            _valueScrollBar.BackColor = SystemColors.Control;
            _valueScrollBar.Location = new Point(22, 99);
            _valueScrollBar.Maximum = 100;
            _valueScrollBar.Minimum = 0;
            _valueScrollBar.Name = "_valueScrollBar";
            _valueScrollBar.Size = new Size(616, 11);
            _valueScrollBar.TabIndex = 6;
            _valueScrollBar.Text = "valueScrollBar1";
            _valueScrollBar.ValueMax = 100;
            _valueScrollBar.ValueMin = 25;
            _valueScrollBar.ValueChangedEvent += new EventHandler(valueScrollBar1_ScrollMovedOrResized);
            // 
            // _sliderValueMin
            // 
            _sliderValueMin.AutoSize = true;
            _sliderValueMin.BackColor = Color.FromArgb(239, 239, 239);
            _sliderValueMin.EnableTooltip = true;
            _sliderValueMin.FontColour = CaldeviaColourTypes.ControlText;
            _sliderValueMin.FontType = CaldeviaFontTypes.Small;
            _sliderValueMin.ForeColor = Color.Black;
            _sliderValueMin.IncrementAccelerator = 10;
            _sliderValueMin.Location = new Point(3, 82);
            _sliderValueMin.Name = "_sliderValueMin";
            _sliderValueMin.NumberFormat = "";
            _sliderValueMin.Size = new Size(16, 15);
            _sliderValueMin.SliderIncrement = 0.01;
            _sliderValueMin.TabIndex = 8;
            _sliderValueMin.Text = "...";
            _sliderValueMin.TextAlign = ContentAlignment.BottomRight;
            _sliderValueMin.TextChangedEvent += new EventHandler(_sliderValueMin_TextChangedEvent);
            // 
            // CaldeviaScrollTimeSeries
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(_sliderValueMin);
            Controls.Add(_sliderValueMax);
            Controls.Add(_valueScrollBar);
            Controls.Add(_bufferNewestTimeLabel);
            Controls.Add(_bufferOldestTimeLabel);
            Controls.Add(_displayOldestTimeLabel);
            Controls.Add(_timeGraph);
            Controls.Add(_displayNewestTimeLabel);
            Name = "CaldeviaScrollTimeSeries";
            Size = new Size(650, 174);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the CALDEVIA scroll timeseries class.</summary>
        public CaldeviaScrollTimeSeries()
        {
            InitializeComponent();

            // init internals
            _timeGraph.TimeWindowDisplay = _timeGraph.TimeWindowBuffer;

            // Init scrollbar
            _valueScrollBar.Minimum = 0;
            _valueScrollBar.Maximum = 100;
            // A thumb covering the full range is the "live end" state that RefreshGraph tests
            // against Maximum.
            _valueScrollBar.ValueMin = _valueScrollBar.Minimum;
            _valueScrollBar.ValueMax = _valueScrollBar.Maximum;
            // Stays disabled until RefreshGraph sees at least one sample.
            _valueScrollBar.Enabled = false;

            // One Font instance is shared by all four time labels.
            Font newFont = new Font(Control.DefaultFont.Name,7.0f);
            _displayOldestTimeLabel.Font = newFont;
            _displayNewestTimeLabel.Font = newFont;
            _bufferNewestTimeLabel.Font = newFont;
            _bufferOldestTimeLabel.Font = newFont;
            _displayNewestTimeLabel.Text = "";
            _displayOldestTimeLabel.Text = "";
            _bufferOldestTimeLabel.Text = "";
            _bufferNewestTimeLabel.Text = "";
        }

        #endregion
        #region Caldevia Events

        // --- Events ---

        /// <summary>Occurs when the time window property changes.</summary>
        public event EventHandler<TimeWindowChangedEventArgs> TimeWindowChanged;
        /// <summary>Occurs when the left margin of the time graph changes.</summary>
        public event EventHandler<MarginChangedEventArgs> LeftTimeGraphMarginChanged;

        #endregion

        #region Caldevia Public Properties

        /// <summary>Get or set the visible tooltip flag for the slider value label.</summary>
        [Description("Get or set the visible tooltip flag for the slider value label.")]
        public bool EnableTooltip
        {
            get { return _sliderValueMin.EnableTooltip; }
            set {
                _sliderValueMin.EnableTooltip = value;
                _sliderValueMax.EnableTooltip = value;
            }
        }

        /// <summary>Accelerates the incrementation by X.X times when holding down the SHIFT key and left mouse button.</summary>
        [Description("Accelerates the incrementation by X.X times when holding down the SHIFT key and left mouse button.")]
        public double IncrementAcceleration
        {
            get { return _sliderValueMax.IncrementAccelerator; }
            set { _sliderValueMax.IncrementAccelerator = value; _sliderValueMin.IncrementAccelerator = value; }
        }

        /// <summary>If true show upper warning line.</summary>
        [Description("If true show upper warning line.")]
        public bool ShowUpperWarningLine { get { return _timeGraph.ShowUpperWarningLine; } set { _timeGraph.ShowUpperWarningLine = value; Refresh(); } }

        /// <summary>If true show lower warning line.</summary>
        [Description("If true show lower warning line.")]
        public bool ShowLowerWarningLine { get { return _timeGraph.ShowLowerWarningLine; } set { _timeGraph.ShowLowerWarningLine = value; Refresh(); } }

        /// <summary>If ShowUpperWarningLine is true, a line will be displayed at this level.</summary>
        [Description("If ShowUpperWarningLine is true, a line will be displayed at this level.")]
        public double UpperWarningLevel { get { return _timeGraph.UpperWarningLevel; } set { _timeGraph.UpperWarningLevel = value; Refresh(); } }

        /// <summary>If ShowLowerWarningLine is true, a line will be displayed at this level.</summary>
        [Description("If ShowLowerWarningLine is true, a line will be displayed at this level.")]
        public double LowerWarningLevel { get { return _timeGraph.LowerWarningLevel; } set { _timeGraph.LowerWarningLevel = value; Refresh(); } }

        /// <summary>Get or set time window buffer size (in seconds).</summary>
        [Description("Get or set time window buffer size (in seconds).")]
        public int TimeWindowBuffer { get { return _timeGraph.TimeWindowBuffer; } set { _timeGraph.TimeWindowBuffer = value; } }

        /// <summary>Get or set time window to show (in seconds).</summary>
        [Description("Get or set time window to show (in seconds).")]
        public int TimeWindowDisplay { get { return _timeGraph.TimeWindowDisplay; } set { _timeGraph.TimeWindowDisplay = value; } }

        /// <summary>Get or set Y-axis minimum value.</summary>
        [Description("Get or set Y-axis minimum value.")]
        public double YMin
        {
            get { return _timeGraph.YMin; }
            set {
                _timeGraph.YMin = value;
                _sliderValueMin.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // The new limit can change the slider label's width, so the layout and possibly
                // the left margin are recomputed.
                UpdateSize();
                Refresh();
            }
        }
        /// <summary>Get or set Y-axis maximum value.</summary>
        [Description("Get or set Y-axis maximum value.")]
        public double YMax
        {
            get { return _timeGraph.YMax; }
            set {
                _timeGraph.YMax = value;
                _sliderValueMax.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // The new limit can change the slider label's width, so the layout and possibly
                // the left margin are recomputed.
                UpdateSize();
                Refresh();
            }
        }

        /// <summary>Get or set flag for displaying vertical grid lines.</summary>
        [Description("Get or set flag for displaying vertical grid lines.")]
        public bool ShowVerticalGrid { get { return _timeGraph.ShowVerticalGrid; } set { _timeGraph.ShowVerticalGrid = value; Refresh(); } }

        /// <summary>Get or set vertical grid spacing. A negative value, means automatic grid spacing. The value is given in number of seconds.</summary>
        [Description("Get or set vertical grid spacing. A negative value, means automatic grid spacing. The value is given in number of seconds.")]
        public int VerticalGridSpacing { get { return _timeGraph.VerticalGridSpacing; } set { _timeGraph.VerticalGridSpacing = value; Refresh(); } }

        /// <summary>Returns true if the scrollbar is operated by the user by holding down the left mouse key</summary>
        [Description("Returns true if the scrollbar is operated by the user by holding down the left mouse key")]
        public bool IsBusy { get { return _valueScrollBar.IsBusy; } }

        /// <summary>Get or set the format if the text is a decimal value. If empty then a default format string is appended.</summary>
        [Description("Get or set the format if the text is a decimal value. If empty then a default format string is appended.")]
        public string NumberFormat { get { return _sliderValueMax.NumberFormat; } set { _sliderValueMax.NumberFormat = value; _sliderValueMin.NumberFormat = value; Refresh(); } }

        /// <summary>Gets or sets the number of graphs in the graph view. These graphs are shown simultaneously.</summary>
        [Description("Gets or sets the number of graphs in the graph view. These graphs are shown simultaneously.")]
        public Int32 NumberOfGraphs { get { return _timeGraph.NumberOfGraphs; } set { _timeGraph.NumberOfGraphs = value; } }

        /// <summary>If the value difference between two successive samples are greater than this property value, the line between the two samples will not be drawn. The default value is double.NaN which means that this feature is disabled.</summary>
        [Description("If the value difference between two successive samples are greater than this property value, the line between the two samples will not be drawn. The default value is double.NaN which means that this feature is disabled.")]
        public double YSkipDraw { get { return _timeGraph.YSkipDraw; } set { _timeGraph.YSkipDraw = value; } }

        /// <summary>Timeout in number of seconds. If the time distance between two successive samples are more than the specified timeout, a null sample is automatically added.</summary>
        [Description("Timeout in number of seconds. If the time distance between two successive samples are more than the specified timeout, a null sample is automatically added.")]
        public double SampleTimeout { get { return _timeGraph.SampleTimeout; } set { _timeGraph.SampleTimeout = value; } }

        /// <summary>Get or set background color for the graph area.</summary>
        [Description("Get or set background color for the graph area.")]
        public Color GraphBackgroundColor { get { return _timeGraph.GraphBackgroundColor; } set { _timeGraph.GraphBackgroundColor = value; } }

        /// <summary>Get or set grid lines color.</summary>
        [Description("Get or set grid lines color.")]
        public Color GridColor { get { return _timeGraph.GridColor; } set { _timeGraph.GridColor = value; } }

        /// <summary>Get or set label color.</summary>
        [Description("Get or set label color.")]
        public Color LabelColor { get { return _timeGraph.LabelColor; } set { _timeGraph.LabelColor = value; } }

        /// <summary>Get or set gap block color.</summary>
        [Description("Get or set gap block color.")]
        public Color GapBlockColor { get { return _timeGraph.GapBlockColor; } set { _timeGraph.GapBlockColor = value; } }

        /// <summary>Get or set a multiply factor used to convert graph values and label values to other units.</summary>
        [Description("Get or set a multiply factor used to convert graph values and label values to other units.")]
        public double MultiplyFactor { get { return _timeGraph.MultiplyFactor; } set { _timeGraph.MultiplyFactor = value; } }

        /// <summary>Get or set if the buffer time labels should be shown.</summary>
        [Description("Get or set if the buffer time labels should be shown.")]
        public bool ShowBufferTimeLabels { get { return _bufferOldestTimeLabel.Visible; } set { _bufferOldestTimeLabel.Visible = value; _bufferNewestTimeLabel.Visible = value; } }

        /// <summary>Gets or sets flag to indicate if time graph should use internal buffer for drawing.</summary>
        [Description("Gets or sets flag to indicate if time graph should use internal buffer for drawing.")]
        public Boolean UseBufferedGraph { get { return _timeGraph.UseBufferedTimeGraph; } set { _timeGraph.UseBufferedTimeGraph = value; } }

        /// <summary>Gets or sets the maring to the left of the timegraph.</summary>
        [Description("Gets or sets the maring to the left of the timegraph.")]
        public int LeftTimeGraphMargin
        {
            get { return _leftTimeGraphMargin; }
            set{
                if (_leftTimeGraphMargin != value)
                {
                    _leftTimeGraphMargin = value;
                    // Clearing the flag lets UpdateSize honour the new value. CheckMarginChanged
                    // sets the flag again if the sliders still need more room than the value
                    // gives.
                    _hasLargestMargin = false;
                    UpdateSize();
                    Refresh();
                }
            }
        }


        #endregion

        #region Caldevia Public Health Members

        /// <summary>Removes all samples from the list of samples.</summary>
        [Description("Removes all samples from the list of samples.")]
        public void ResetTimeGraph()
        {
            _timeGraph.Reset();
        }

        /// <summary>
        /// Adds a new sample to the graph.
        /// The graph is not automatically refreshed when a new sample is added, but by the internal timer or a call to the Refresh() method.
        /// All samples are added to an internal cronological list of samples. The length of the list is controlled by the value of the TimeWindow property.
        /// Samples that are older than the reference time minus
        /// the time window property are timed out. All the timed out samples except the newest are deleted from the sample list.
        /// </summary>
        /// <param name="graphIndex">Index of the graph where you want to add the sample.</param>
        /// <param name="value">The new sample value.</param>
        /// <param name="timestamp">The time stamp of this sample</param>
        /// <param name="graphColorIndex">The color used for representing this sample.</param>
        [Description("Adds a new sample to the graph.	The graph is not automatically refreshed when a new sample is added, but by the internal timer or a call to the Refresh() method. All samples are added to an internal cronological list of samples. The length of the list is controlled by the value of the TimeWindow property. Samples that are older than the reference time minus	the time window property are timed out. All the timed out samples except the newest are deleted from the sample list.")]
        public void AddSample(Int32 graphIndex, Double value, DateTime timestamp, Int32 graphColorIndex)
        {
            _timeGraph.AddSample(graphIndex, value, timestamp, graphColorIndex);
        }

        /// <summary>
        /// Adds a new sample to the graph.
        /// </summary>
        /// <param name="value">The new sample value.</param>
        /// <param name="timestamp">The time stamp of this sample</param>
        public void AddSample(double value, DateTime timestamp)
        {
            // Targets graph 0 with colour index 0, so it relies on that colour having been added.
            AddSample(0, value, timestamp, 0); 
        }

        /// <summary>Add a color to the Color table. The Color table contains associations between an index and a Color object. If the specified index already has an associated Color object, 
        /// that object will be replaced by the new one.</summary>
        /// <param name="index">The color table index.</param>
        /// <param name="color">The color to add.</param>
        [Description("Add a color to the Color table. The Color table contains associations between an index and a Color object. If the specified index already has an associated Color object, that object will be replaced by the new one.")]
        public void AddGraphColor(Int32 index, CaldeviaColourTypes color)
        {
            _timeGraph.AddGraphColor(index, color);
        }

        #endregion

        #region Caldevia Protected Methods

        /// <summary>Raises the <see cref="Control.Resize"/> event.</summary>
        /// <param name="e">An <see cref="EventArgs"/> which contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateSize();
            PositionNullLabel();
        }

        /// <summary>Updates the size and positions of the controls.</summary>
        private void UpdateSize()
        {
            // Note: graph height is -29.. a real fit.. Hiding some graph edges.. Is it a big problem?
            _timeGraph.Height = (int)((Height - 29f) * 0.9585f);

            int sliderWidth = (_sliderValueMin.Width < _sliderValueMax.Width ? _sliderValueMax.Width : _sliderValueMin.Width);
            // While this control owns the margin, only its own slider width counts. Otherwise the
            // host margin is used when it is larger. Example: a slider width of 16 gives 21 px,
            // and a host value of 40 gives 40 px.
            int graphMargin = (_hasLargestMargin ? 5 + sliderWidth : Math.Max(5 + sliderWidth, _leftTimeGraphMargin));

            // The wider slider label is placed first, with its right edge 5 px left of the graph
            // margin. The narrower one is placed after the graph has moved and is aligned against
            // the graph's left edge.
            if (_sliderValueMin.Width < _sliderValueMax.Width)
            {
                int xMax = graphMargin - (_sliderValueMax.Width + 5);
                _sliderValueMax.Location = new Point(xMax, 12 - _sliderValueMax.Height / 2);
            }
            else
            {
                int xMin = graphMargin - (_sliderValueMin.Width + 5);
                _sliderValueMin.Location = new Point(xMin, _timeGraph.Bottom - _sliderValueMin.Height / 2);
            }

            _timeGraph.Location = new Point(graphMargin, 12);
            // The graph takes 98.5% of the width left of the margin. Example: (650 - 21) * 0.985 =
            // 619 px.
            _timeGraph.Width = (int)((ClientRectangle.Width - graphMargin) * 0.985f);

            if (_sliderValueMin.Width < _sliderValueMax.Width)
            {
                _sliderValueMin.Location = new Point(_timeGraph.Left - _sliderValueMin.Width - 5, _timeGraph.Bottom - _sliderValueMin.Height / 2);
            }
            else
            {
                _sliderValueMax.Location = new Point(_timeGraph.Left - _sliderValueMax.Width - 5, _timeGraph.Top - _sliderValueMax.Height / 2);
            }

            if (Height < 90)
                _valueScrollBar.Height = 7;
            else
                _valueScrollBar.Height = 10;

            // The scrollbar width follows the plotting rectangle, not the whole graph control, so
            // thumb positions line up with plotted time.
            _valueScrollBar.Width = (int)_timeGraph.GraphRectangle.Width;
            _valueScrollBar.Location = new Point(_timeGraph.Location.X, _timeGraph.Bottom);

            _displayOldestTimeLabel.Location = new Point(_timeGraph.Left, _timeGraph.Top - _displayOldestTimeLabel.Height - 1);
            // At least 49 px is reserved so a short or empty label still sits near the right edge.
            _displayNewestTimeLabel.Location = new Point(_timeGraph.Right - Math.Max(_displayNewestTimeLabel.Width, 49), _timeGraph.Top - _displayOldestTimeLabel.Height - 1);

            _bufferOldestTimeLabel.Location = new Point(_timeGraph.Left, _valueScrollBar.Bottom);
            _bufferNewestTimeLabel.Location = new Point(_timeGraph.Right - Math.Max(_bufferNewestTimeLabel.Width, 49), _valueScrollBar.Bottom);

            // This must run last, after the graph's Left has its final value for this layout.
            CheckMarginChanged();
        }

        /// <summary>Updates the position of the zero mark at the Y-axel.</summary>
        private void PositionNullLabel()
        {
            float yValueSpan = (float)(_timeGraph.YMax - _timeGraph.YMin);
            float pixelPerDivision = _timeGraph.GraphRectangle.Height / yValueSpan;
            // This gives the y pixel of value zero, counted down from the graph top. Example: YMax
            // 10, YMin -10 and a 100 px rectangle give 5 px per unit, so zero sits at Top + 50.
            _yNullPosition = _timeGraph.Top + pixelPerDivision * (float)_timeGraph.YMax;
        }

        /// <summary>Raises the <see cref="Control.Paint"/> event.</summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Center;

            // Display the zero mark label on the y axis
            double zeroDisplayed = 0;
            double stringHeight = e.Graphics.MeasureString("0", Font).Height;

            // Before drawing the NULL value on the y axel, see if there is room for it, i.e. not clashing with the sliders
            if (_yNullPosition - (stringHeight / 2) > _sliderValueMax.Location.Y + _sliderValueMax.Height)
            {
                if (_yNullPosition + (stringHeight / 2) < _sliderValueMin.Location.Y && YMax > 0 && YMin < 0)
                {
                    // Text is right-aligned against 92% of the graph's left offset. For example,
                    // Left 21 gives x = 19, which leaves a short tick between the label and the
                    // graph.
                    e.Graphics.DrawString(zeroDisplayed.ToString(_sliderValueMax.NumberFormat), _sliderValueMin.Font, CaldeviaBrushes.ControlText, (int)(_timeGraph.Left * 0.92), _yNullPosition, sf);
                    e.Graphics.DrawLine(CaldeviaPens.DarkDarkLine, _timeGraph.Left, _yNullPosition, (int)(_timeGraph.Left * 0.92), _yNullPosition);
                }
            }

            // draw graph border
            e.Graphics.DrawLine(CaldeviaPens.DarkDarkLine, _timeGraph.Left - 1, _timeGraph.Top, _timeGraph.Left - 1, _timeGraph.Bottom - 1);

            // draw short y axis at top of the graph to prolong the y axis
            e.Graphics.DrawLine(CaldeviaPens.DarkDarkLine, _timeGraph.Left, _timeGraph.Top, (int)(_timeGraph.Left * 0.92), _timeGraph.Top);

            // draw short y axis at bottom of the graph to prolong the y axis
            e.Graphics.DrawLine(CaldeviaPens.DarkDarkLine, _timeGraph.Left, _timeGraph.Bottom - 1, (int)(_timeGraph.Left * 0.92), _timeGraph.Bottom - 1);


        }

        /// <summary>Set the minimum and maximum time value to the ValueScroll bar.</summary>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        [Description("Set the minimum and maximum time value to the ValueScroll bar.")]
        public void SetTimeWindow(int minValue, int maxValue)
        {
            // While the user holds the thumb, host requests are dropped so they do not fight the
            // drag.
            if (_valueScrollBar.IsBusy)
            {
                return;
            }
            // Only the TimeWindowChanged notification is suppressed. The graph still follows the
            // new thumb position through the scroll handler.
            _suppressTimeWindowChangedEvent = true;
            _valueScrollBar.SetValueMinAndMax(minValue, maxValue);
            _suppressTimeWindowChangedEvent = false;
        }

        /// <summary>Forces the graph to refresh itself. This is the only way to refresh the graph if the internal timer has not been started.</summary>
        /// <param name="graphIndex">The graph to refresh.</param>
        /// <param name="referenceTime"></param>
        [Description("Forces the graph to refresh itself. This is the only way to refresh the graph if the internal timer has not been started.")]
        public void RefreshGraph(Int32 graphIndex, DateTime referenceTime)
        {
            // A newest timestamp of DateTime.MinValue is treated as "no samples yet". The
            // scrollbar stays disabled until the first sample arrives.
            if (_timeGraph.GetNewestSampleTimestamp() != DateTime.MinValue)
            {
                _valueScrollBar.Enabled = true;
            }
            else
            {
                _valueScrollBar.Enabled = false;
            }

            // The buffer labels use the timestamps of the requested graph. The scrollbar enable
            // check and the time mapping use the parameterless overload.
            _bufferNewestTimeLabel.Text = DateAndTime.CurrentTimeFormat(_timeGraph.GetNewestSampleTimestamp(graphIndex));
            _bufferOldestTimeLabel.Text = DateAndTime.CurrentTimeFormat(_timeGraph.GetOldestSampleTimestamp(graphIndex));

            AdjustNewestTimeLabelsLocation(_bufferNewestTimeLabel, _timeGraph);

            // The display labels only follow new data while the thumb touches the live end. When
            // the user has scrolled back, they keep showing the chosen window.
            if (_valueScrollBar.Maximum == _valueScrollBar.ValueMax)
            {
                _displayNewestTimeLabel.Text = DateAndTime.CurrentTimeFormat(GetTimeFromScrollbarValue(_valueScrollBar.ValueMax));
                _displayOldestTimeLabel.Text = DateAndTime.CurrentTimeFormat(GetTimeFromScrollbarValue(_valueScrollBar.ValueMin));
                AdjustNewestTimeLabelsLocation(_displayNewestTimeLabel, _timeGraph);
            }

            // The graph is redrawn with the new reference time only at the live end. A
            // scrolled-back view stays frozen on its chosen time.
            if (_valueScrollBar.ValueMax == _valueScrollBar.Maximum)
            {
                _timeGraph.RefreshGraph(graphIndex, referenceTime);
            }


            if (_valueScrollBar.Enabled)
            {
                if (!_valueScrollBar.IsBusy)
                {
                    try
                    {
                        // A thumb that touches Maximum stays pinned to the live end. Otherwise
                        // both edges are recomputed from the graph's reference time. As newer
                        // samples push the buffer forward, the thumb then slides left and keeps
                        // showing the same moment in time.
                        int newValueMax = (_valueScrollBar.ValueMax == _valueScrollBar.Maximum ? _valueScrollBar.Maximum : GetScrollbarValueFromTime(_timeGraph.ReferenceTime));
                        // The left edge stays at Minimum when it already touches Minimum.
                        // Otherwise it sits TimeWindowDisplay seconds before the reference time.
                        int newValueMin = (_valueScrollBar.ValueMin == _valueScrollBar.Minimum ? _valueScrollBar.Minimum : GetScrollbarValueFromTime(_timeGraph.ReferenceTime.AddSeconds(-_timeGraph.TimeWindowDisplay)));
                        // GetScrollbarValueFromTime returns -1 if the value cannot be computed.
                        // Make a check and try to continue
                        if (newValueMin < 0 || newValueMax < 0)
                        {
                            newValueMin = _valueScrollBar.Minimum;
                            newValueMax = _valueScrollBar.Maximum;
                        }
                        // This blocks valueScrollBar1_ScrollMovedOrResized from overwriting
                        // ReferenceTime and TimeWindowDisplay while the thumb is only being moved
                        // to follow the buffer. TimeWindowChanged is still raised, and it reports
                        // ProgramGenerated because the user is not dragging here.
                        _suppressGraphUpdate = true;
                        try
                        {
                            _valueScrollBar.SetValueMinAndMax(newValueMin, newValueMax);
                        }
                        finally
                        {
                            _suppressGraphUpdate = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>Forces the graph to refresh itself. This is the only way to refresh the graph if the internal timer has not been started.</summary>
        /// <param name="referenceTime">The reference time point .</param>
        [Description("Forces the graph to refresh itself. This is the only way to refresh the graph if the internal timer has not been started.")]
        public void RefreshGraph(DateTime referenceTime)
        {
            RefreshGraph(0, referenceTime);
        }

        #endregion

        #region Caldevia Private Methods

        /// <summary>
        /// Moves the label horizontally so that its right edge lines up with the right edge of the time graph.
        /// </summary>
        /// <param name="label">The label to move.</param>
        /// <param name="tgw">The time graph to align with.</param>
        private void AdjustNewestTimeLabelsLocation(Label label, TimeGraphWrapper tgw)
        {
            // Positive means the label sticks out past the graph's right edge, negative means it
            // falls short. Example: a label Right of 640 against a graph Right of 630 gives 10,
            // and the label moves 10 px left. A value of -3 is within tolerance and the label
            // stays put.
            int right = label.Right - tgw.Right;
            if (right > 0 || right < -5)  // if label oversizes the right border or if it is more than 5 pixels away from the right border
            {
                Point pnt = label.Location;
                pnt.X -= right;
                label.Location = pnt;
            }
        }

        /// <summary>Called when the scroll bar is moved or the thumb size is changed.</summary>
        private void valueScrollBar1_ScrollMovedOrResized(object sender, EventArgs e)
        {
            // SuppressGraphUpdate is true if the external program is manipulating the timewindow property.
            // Normally the graph display is updated as the user moves the scroll bar or changes the thumb size.
            // However, if the external program is manipulating this property, spurious events will be generated
            // unless some kind of a lock mechanism is in place. The _suppressGraphUpdate flag is used as a lock.
            if (!_suppressGraphUpdate)
            {
                // Share of the scrollbar range covered by the thumb, scaled to the buffer length
                // in seconds. With Minimum 0, Maximum 100, ValueMin 25, ValueMax 100 and a 360 s
                // buffer, this gives 75 / 100 * 360 = 270 s. The later int cast truncates the
                // result, so 269.9 s becomes 269 s.
                double timeWindowToShow = ((double)_valueScrollBar.ValueMax - (double)_valueScrollBar.ValueMin) /
                                          ((double)_valueScrollBar.Maximum - (double)_valueScrollBar.Minimum) * (double)_timeGraph.TimeWindowBuffer;

                _displayNewestTimeLabel.Text = DateAndTime.CurrentTimeFormat(GetTimeFromScrollbarValue(_valueScrollBar.ValueMax));
                _displayOldestTimeLabel.Text = DateAndTime.CurrentTimeFormat(GetTimeFromScrollbarValue(_valueScrollBar.ValueMin));
                // The graph's reference time is set to the time at the thumb's right edge. This is
                // the same instant shown in the newest display label, so the plot ends where that
                // label says.
                _timeGraph.ReferenceTime = GetTimeFromScrollbarValue(_valueScrollBar.ValueMax);
                _timeGraph.TimeWindowDisplay = (int)timeWindowToShow;
                _timeGraph.Refresh();
            }

            // Suppress a time window changed event if the time window is set through SetTimeWindow
            if (!_suppressTimeWindowChangedEvent && TimeWindowChanged != null)
            {
                // InvokeEvent.. Notify subscriber
                TimeWindowChanged(this, new TimeWindowChangedEventArgs(_valueScrollBar.ValueMin, _valueScrollBar.ValueMax,
                    _valueScrollBar.IsBusy ? TimeWindowChangedEventArgs.ChangeTypes.UserGenerated : TimeWindowChangedEventArgs.ChangeTypes.ProgramGenerated));
            }
        }

        /// <summary>Called when the minimum slider value has changed.</summary>
        private void _sliderValueMin_TextChangedEvent(object sender, EventArgs e)
        {
            double val = 0;
            // If parsing throws, the limits and the layout stay as they were.
            try
            {
                val = ENFormat.StringToDouble(_sliderValueMin.Text);

                // Keeps YMin strictly below YMax. A rejected entry puts the current limit back
                // into the label. The restored value passes this check, so no further rejection
                // follows.
                if (val < _timeGraph.YMax)
                {
                    _timeGraph.YMin = val;
                }
                else
                {
                    _sliderValueMin.Text = _timeGraph.YMin.ToString();
                }
                UpdateSize();
                PositionNullLabel();
                Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Called when the maximum slider value has changed.</summary>
        private void _sliderValueMax_TextChangedEvent(object sender, EventArgs e)
        {
            double val = 0;
            try
            {
                val = ENFormat.StringToDouble(_sliderValueMax.Text);
                // Keeps YMax strictly above YMin. A rejected entry puts the current limit back
                // into the label.
                if (val > _timeGraph.YMin)
                {
                    _timeGraph.YMax = val;
                }
                else
                {
                    _sliderValueMax.Text = _timeGraph.YMax.ToString();
                }
                UpdateSize();
                PositionNullLabel();
                Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Checks <see cref="_hasLargestMargin"/> flag and <see cref="_timeGraph"/> left position.</summary>
        private void CheckMarginChanged()
        {
            // If the sliders need more room than the margin the host requested, this control takes
            // over the margin. It stores its own Left and tells the host, so neighbouring controls
            // can line up with it. Example: the sliders need 21 px and the host set 10, so the
            // graph Left is 21, the flag turns on and the event reports 21. If the host set 40
            // instead, Left is 40, which is not above 40, so nothing is raised.
            if (_hasLargestMargin || _timeGraph.Left > _leftTimeGraphMargin)
            {
                // Note the following behaviour!!
                // _hasLargestMargin = false for a short period after a new margin is set.
                _hasLargestMargin = true;
                // The event fires only when the stored margin actually changes. Repeated layouts
                // with the same widths stay silent.
                if (_leftTimeGraphMargin != _timeGraph.Left)
                {
                    _leftTimeGraphMargin = _timeGraph.Left;
                    OnLeftTimeGraphMarginChanged(new MarginChangedEventArgs(_leftTimeGraphMargin));
                }
            }
        }

        /// <summary>Invokes the <see cref="LeftTimeGraphMarginChanged"/> event.</summary>
        /// <param name="e"></param>
        private void OnLeftTimeGraphMarginChanged(MarginChangedEventArgs e)
        {
            if (LeftTimeGraphMarginChanged != null)
            {
                // Invoke the event.. Notify subscriber
                LeftTimeGraphMarginChanged(this, e);
            }
        }

        /// <summary>Maps a scrollbar value to time.</summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private DateTime GetTimeFromScrollbarValue(int value)
        {
            DateTime newest = _timeGraph.GetNewestSampleTimestamp();
            if (newest == DateTime.MinValue)
            {
                // With no samples there is no time axis, so DateTime.MinValue is passed through to
                // the labels and the reference time.
                return DateTime.MinValue;
            }
            double scaleFactor = (double)_timeGraph.TimeWindowBuffer / (double)(_valueScrollBar.Maximum - _valueScrollBar.Minimum);

            // Each scrollbar unit equals TimeWindowBuffer / (Maximum - Minimum) seconds before the
            // newest sample. With a 360 s buffer and a 0..100 range, that is 3.6 s per unit. Value
            // 25 then maps to newest - 75 * 3.6 = newest - 270 s.
            return newest.Subtract(TimeSpan.FromSeconds((_valueScrollBar.Maximum - value) * scaleFactor));
        }

        /// <summary>Maps time to a scrollbar value.</summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private int GetScrollbarValueFromTime(DateTime time)
        {
            // the time goes from left to right on the x-axis...
            DateTime newest = _timeGraph.GetNewestSampleTimestamp();
            if (newest == DateTime.MinValue)
            {
                // With no samples this returns Minimum, not -1, so callers fall back to the left
                // end.
                return _valueScrollBar.Minimum;
            }

            DateTime oldest = newest.Subtract(TimeSpan.FromSeconds(_timeGraph.TimeWindowBuffer));

            double scaleFactor = (newest.Subtract(oldest)).TotalSeconds / (_valueScrollBar.Maximum - _valueScrollBar.Minimum);
            double diff = time.Subtract(oldest).TotalSeconds;
            // This is the inverse of GetTimeFromScrollbarValue. With a 360 s buffer and a 0..100
            // range, a time 90 s before the newest sample gives diff 270 and 270 / 3.6 = 75.
            double val = diff / scaleFactor;

            // return if error! Do this check before casting
            if (double.IsInfinity(val))
            {
                return -1;
            }
            int ival = (int)val;

            // Times outside the buffer are clamped to the scrollbar range. The cast truncates
            // toward zero, so 74.9 becomes 74.
            if (ival < _valueScrollBar.Minimum)
            {
                ival = _valueScrollBar.Minimum;
            }
            else if (ival > _valueScrollBar.Maximum)
            {
                ival = _valueScrollBar.Maximum;
            }

            return ival;
        }

        #endregion
    }
}
