/*
 * Shows a header label above a panel on which one to three vertical bars are drawn side by side.
 * Each bar fills from the bottom in proportion to its value between a shared minimum and its own
 * maximum. Property setters clamp the incoming numbers, update the small value labels for the
 * first two bars, and call Invalidate. OnInvalidated passes that on to panelBars, whose Paint
 * handler redraws every bar from the fields into an off-screen bitmap and copies it to the screen.
 */
namespace CustomControls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// made this control for the single antenna frequency plan display.
    /// 
    /// The control contains:
    ///     a label called HeaderText
    ///     a panel called panelBars 
    ///     the panel contains up to three (configurable) progress bar regions.
    ///     each regions height is controlled individually with Value1, Value2, Value3.
    ///     each region has a minimum and maximum value
    ///     
    /// there are some problems with setting the Top property of the label and position of the 
    /// panel in a logical way.  at the moment, this can only work with HeaderText at the top 
    /// of the control and the panelBars - corresponding to the progress bars - at the bottom.
    /// </summary>
    public class VerticalProgressBarHeaderText : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        #region "Variables"

        /// <summary>
        /// Surface that panelBars_Paint draws the bars on; it also hosts label1 and label2, which
        /// show Value1 and Value2.
        /// </summary>
        private CustomPanel panelBars;
        private System.Windows.Forms.Panel panelHeaderText;
        private System.Windows.Forms.Label labelHeader;

        /// <summary>
        /// _myMinimum is the lower bound for all three bars, while each bar has its own maximum;
        /// the setters keep each value between the minimum and that bar's maximum.
        /// </summary>
        private int _myMinimum;
        private int _myMaximum1;
        private int _myMaximum2;
        private int _myMaximum3;

        /// <summary>
        /// Number of bars drawn, kept between 1 and 3 by the Bars setter.
        /// </summary>
        private int _myBars;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private int _myValue1;
        private int _myValue2;
        private int _myValue3;
        /// <summary>
        /// If Value1 or Value2 is below this threshold, its label is hidden; the constructor sets
        /// it to 7.
        /// </summary>
        private int _myMinimumLabelVisible;

        private bool _myShowLabels;

        private Color _myProgressBarColor1;
        private Color _myProgressBarColor2;
        private Color _myProgressBarColor3;

        /// <summary>
        /// Filled over the whole bitmap before the bars are drawn; it is built once from BackColor
        /// in the constructor.
        /// </summary>
        private SolidBrush backgroundBrush;


        #endregion "Variables"


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the child controls: a 32x17 header panel at the top holding labelHeader, and
        /// panelBars at y = 18 holding the two hidden value labels. Layout is suspended while they
        /// are configured, so positions and sizes are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            panelHeaderText = new System.Windows.Forms.Panel();
            labelHeader = new System.Windows.Forms.Label();
            panelBars = new CustomPanel();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            panelHeaderText.SuspendLayout();
            panelBars.SuspendLayout();
            SuspendLayout();
            // 
            // panelHeaderText
            // 
            panelHeaderText.BackColor = System.Drawing.Color.White;
            panelHeaderText.Controls.Add(labelHeader);
            panelHeaderText.Location = new System.Drawing.Point(0, 0);
            panelHeaderText.Name = "panelHeaderText";
            panelHeaderText.Size = new System.Drawing.Size(32, 17);
            panelHeaderText.TabIndex = 0;
            // 
            // labelHeader
            // 
            labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            labelHeader.Location = new System.Drawing.Point(0, 0);
            labelHeader.Name = "labelHeader";
            labelHeader.Size = new System.Drawing.Size(28, 17);
            labelHeader.TabIndex = 0;
            labelHeader.Text = "txt";
            labelHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panelBars
            // 
            panelBars.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            panelBars.Controls.Add(label2);
            panelBars.Controls.Add(label1);
            panelBars.Location = new System.Drawing.Point(0, 18);
            panelBars.Name = "panelBars";
            panelBars.Size = new System.Drawing.Size(28, 62);
            panelBars.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label2.ForeColor = System.Drawing.Color.Black;
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Location = new System.Drawing.Point(14, 48);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(13, 9);
            label2.TabIndex = 1;
            label2.Text = "10";
            label2.Visible = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.Black;
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Location = new System.Drawing.Point(1, 47);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(13, 9);
            label1.TabIndex = 0;
            label1.Text = "10";
            label1.Visible = false;
            // 
            // VerticalProgressBarHeaderText
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(panelHeaderText);
            Controls.Add(panelBars);
            Name = "VerticalProgressBarHeaderText";
            Size = new System.Drawing.Size(28, 80);
            panelHeaderText.ResumeLayout(false);
            panelBars.ResumeLayout(false);
            panelBars.PerformLayout();
            ResumeLayout(false);

        }

        public VerticalProgressBarHeaderText()
            : base()
        {
            // InitializeComponent must run first, because the header text, label colours and
            // ShowLabels below all touch the child controls it creates.
            InitializeComponent();

            HeaderText = "";
            label1.ForeColor = System.Drawing.Color.White;
            label2.ForeColor = System.Drawing.Color.White;

            ShowLabels = false;

            _myMinimumLabelVisible = 7;

            // defaults
            _myMinimum = 0;
            // Defaults are written to the fields directly, skipping the setters' clamping. So the
            // value labels keep the text and hidden state from InitializeComponent until Value1 or
            // Value2 is first set.
            _myMaximum1 = _myMaximum2 = _myMaximum3 = 100;
            _myBars = 2;
            _myValue1 = 50;
            _myValue2 = 25;
            _myValue3 = 12;

            // default colors
            _myProgressBarColor1 = Color.Blue;
            label1.BackColor = _myProgressBarColor1;
            _myProgressBarColor2 = Color.Green;
            label2.BackColor = _myProgressBarColor2;
            _myProgressBarColor3 = Color.Maroon;

            backgroundBrush = new SolidBrush(this.BackColor);

            // paint events
            panelBars.Paint += new PaintEventHandler(panelBars_Paint);
        }


        /// <summary>
        /// Turning labels on moves both value labels to the bottom edge of panelBars, but does not
        /// make them visible; visibility is set by the Value1 and Value2 setters. Turning them off
        /// only stores the flag.
        /// </summary>
        public bool ShowLabels
        {
            get { return _myShowLabels; }
            set
            {
                _myShowLabels = value;
                if (_myShowLabels)
                {
                    label1.Top = panelBars.Height - label1.Height;
                    label2.Top = panelBars.Height - label2.Height;
                }
            }
        }


        /// <summary>
        /// set the number of bars visible on the progress display.
        /// </summary>
        public int Bars
        {
            get { return _myBars; }
            set
            {
                // Values above 3 become 3 and values below 1 become 1, e.g. 5 gives three bars and
                // 0 gives one. An in-range value invalidates only when it differs from the stored
                // count.
                if (value > 3)
                {
                    _myBars = 3; this.Invalidate();
                }
                else if (value < 1)
                {
                    _myBars = 1; this.Invalidate();
                }
                else if (_myBars != value)
                {
                    _myBars = value; this.Invalidate();
                }

                // Three bars switch the labels off, so setting Bars to 3 clears ShowLabels.
                if (_myBars > 2)
                {
                    ShowLabels = false;
                }

            }
        }

        public int Minimum
        {
            get { return _myMinimum; }
            set
            {
                // Clamped to 0 .. Maximum1; e.g. with Maximum1 = 100, a value of 150 stores 100
                // and -5 stores 0.
                if (value < 0) { _myMinimum = 0; this.Invalidate(); }
                else if (value > _myMaximum1) { _myMinimum = _myMaximum1; this.Invalidate(); }
                else if (_myMinimum != value) { _myMinimum = value; this.Invalidate(); }
            }
        }

        public int Maximum1
        {
            get { return _myMaximum1; }
            set
            {
                // A maximum below the current minimum is raised to that minimum, e.g. Minimum = 20
                // and Maximum1 = 10 stores 20.
                if (value < _myMinimum) { _myMaximum1 = _myMinimum; this.Invalidate(); }
                else if (_myMaximum1 != value) { _myMaximum1 = value; this.Invalidate(); }
            }
        }

        public int Maximum2
        {
            get { return _myMaximum2; }
            set
            {
                if (value < _myMinimum) { _myMaximum2 = _myMinimum; this.Invalidate(); }
                else if (_myMaximum2 != value) { _myMaximum2 = value; this.Invalidate(); }
            }
        }

        public int Maximum3
        {
            get { return _myMaximum3; }
            set
            {
                if (value < _myMinimum) { _myMaximum3 = _myMinimum; this.Invalidate(); }
                else if (_myMaximum3 != value) { _myMaximum3 = value; this.Invalidate(); }
            }
        }

        public int Value1
        {
            get { return _myValue1; }
            set
            {
                // Below Minimum the value is pinned there and the label hidden. Above Maximum1 it
                // is pinned to that maximum and the label's visibility is left unchanged.
                // Otherwise the label follows ShowLabels. A value under the threshold then hides
                // the label, and the label text always shows the stored value, e.g. 150 with
                // Maximum1 = 100 shows 100.
                if (value < _myMinimum) { _myValue1 = _myMinimum; label1.Visible = false; this.Invalidate(); }
                else if (value > _myMaximum1) { _myValue1 = _myMaximum1; this.Invalidate(); }
                else if (_myValue1 != value) { _myValue1 = value; label1.Visible = _myShowLabels; this.Invalidate(); }
                if (_myValue1 < _myMinimumLabelVisible)
                {
                    label1.Visible = false;
                }
                label1.Text = _myValue1.ToString();
            }
        }

        public int Value2
        {
            get { return _myValue2; }
            set
            {
                // Same steps as Value1, using label2 and Maximum2.
                if (value < _myMinimum) { _myValue2 = _myMinimum; label2.Visible = false; this.Invalidate(); }
                else if (value > _myMaximum2) { _myValue2 = _myMaximum2; this.Invalidate(); }
                else if (_myValue2 != value) { _myValue2 = value; label2.Visible = _myShowLabels; this.Invalidate(); }
                if (_myValue2 < _myMinimumLabelVisible)
                {
                    label2.Visible = false;
                }
                label2.Text = _myValue2.ToString();
            }
        }

        public int Value3
        {
            get { return _myValue3; }
            set
            {
                // Clamped the same way to Minimum .. Maximum3, but this bar has no label.
                if (value < _myMinimum) { _myValue3 = _myMinimum; this.Invalidate(); }
                else if (value > _myMaximum3) { _myValue3 = _myMaximum3; this.Invalidate(); }
                else if (_myValue3 != value) { _myValue3 = value; this.Invalidate(); }
            }

        }


        public Color BarColor1
        {
            get { return _myProgressBarColor1; }
            set
            {
                // Repaints only when the colour actually changes; label1's background keeps the
                // colour set in the constructor.
                if (_myProgressBarColor1 != value) 
                { 
                    _myProgressBarColor1 = value;
                    this.Invalidate();
                }
            }
        }

        public Color BarColor2
        {
            get { return _myProgressBarColor2; }
            set
            {
                if (_myProgressBarColor2 != value) 
                { 
                    _myProgressBarColor2 = value;
                    this.Invalidate(); 
                }
            }
        }

        public Color BarColor3
        {
            get { return _myProgressBarColor3; }
            set
            {
                if (_myProgressBarColor3 != value) 
                { 
                    _myProgressBarColor3 = value;
                    this.Invalidate(); 
                }
            }

        }

        /// <summary>
        /// Reads and writes the header label directly, so no repaint of the bars is involved.
        /// </summary>
        public string HeaderText
        {
            get { return labelHeader.Text; }
            set { labelHeader.Text = value; }
        }

        public Font HeaderFont
        {
            get { return labelHeader.Font; }
            set { labelHeader.Font = value; }
        }

        // The bars are drawn on panelBars, a child control: it is repainted with this control.
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            panelBars.Invalidate();
        }

        // eventhandlers

        #region "Paint Events"

        private void panelBars_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // Drawing goes into a bitmap the size of the panel, which is copied to the screen in
            // one DrawImage call, so background, bars and border appear together.
            Bitmap bitmap = new Bitmap(panelBars.ClientRectangle.Width, panelBars.ClientRectangle.Height);
            Graphics offScreenGraphics = Graphics.FromImage(bitmap);
            offScreenGraphics.FillRectangle(backgroundBrush, 0, 0, panelBars.ClientRectangle.Width, panelBars.ClientRectangle.Height);

            // fill areas
            double bar_scale = 1;
            // Each bar gets a fraction of the panel width: all of it for one bar, half for two,
            // 0.33 for three. E.g. a 28-pixel panel gives 14-pixel bars for two, and 9-pixel bars
            // for three (28 * 0.33 = 9.24, truncated).
            if (_myBars == 2)
            {
                bar_scale = 0.5;
            }
            else if (_myBars == 3)
            {
                bar_scale = 0.33;
            }
            else if (_myBars == 0)
            {
                bar_scale = 0.0;
            }

            SolidBrush bs = new SolidBrush(_myProgressBarColor1);
            // The height fraction is (value - minimum) / (maximum - minimum). With 0..100 and
            // Value1 = 50 on a 62-pixel panel this gives 31 pixels, and Y = 62 - 31 = 31, so the
            // bar rises from the bottom edge.
            float height_scale = (float)(_myValue1 - _myMinimum) / (float)(_myMaximum1 - _myMinimum);
            Rectangle source = panelBars.ClientRectangle;
            source.Height = (int)(source.Height * height_scale);
            source.Y = panelBars.ClientRectangle.Height - source.Height;
            source.Width = (int)(source.Width * bar_scale);
            offScreenGraphics.FillRectangle(bs, source);

            bs.Dispose();


            // bar 2
            if (_myBars >= 2)
            {
                bs = new SolidBrush(_myProgressBarColor2);
                height_scale = (float)(_myValue2 - _myMinimum) / (float)(_myMaximum2 - _myMinimum);
                source = panelBars.ClientRectangle;
                source.Height = (int)(source.Height * height_scale);
                source.Y = panelBars.ClientRectangle.Height - source.Height;
                source.Width = (int)(source.Width * bar_scale);
                // Bar 2 starts one bar width to the right of bar 1; this offset is taken from
                // panelBars.Width rather than the client rectangle.
                source.X = source.X + ((int)(panelBars.Width * bar_scale));

                offScreenGraphics.FillRectangle(bs, source);

                bs.Dispose();
            }
            // bar 3
            if (_myBars >= 3)
            {
                bs = new SolidBrush(_myProgressBarColor3);
                height_scale = (float)(_myValue3 - _myMinimum) / (float)(_myMaximum3 - _myMinimum);
                source = panelBars.ClientRectangle;
                source.Height = (int)(source.Height * height_scale);
                source.Y = panelBars.ClientRectangle.Height - source.Height;
                source.Width = (int)(source.Width * bar_scale);
                // Bar 3 starts two bar widths to the right, e.g. x = 18 for a 28-pixel panel with
                // three bars.
                source.X = source.X + (2 * (int)(panelBars.Width * bar_scale));

                offScreenGraphics.FillRectangle(bs, source);

                bs.Dispose();
            }


            // border
            Pen border = new Pen(Color.DarkGray, 1);
            Pen innerborder = new Pen(Color.White, 1);

            // Dark grey lines along the top and left and white lines along the bottom and right
            // give a sunken edge. The bottom and right lines sit one pen width inside so they stay
            // within the bitmap.
            offScreenGraphics.DrawLine(border, panelBars.ClientRectangle.Left, panelBars.ClientRectangle.Top, panelBars.ClientRectangle.Width - (int)border.Width, panelBars.ClientRectangle.Top);
            offScreenGraphics.DrawLine(border, panelBars.ClientRectangle.Left, panelBars.ClientRectangle.Top, panelBars.ClientRectangle.Left, panelBars.ClientRectangle.Height - (int)border.Width);

            offScreenGraphics.DrawLine(innerborder, panelBars.ClientRectangle.Left, panelBars.ClientRectangle.Height - (int)innerborder.Width, panelBars.ClientRectangle.Width - (int)innerborder.Width, panelBars.ClientRectangle.Height - (int)innerborder.Width);
            offScreenGraphics.DrawLine(innerborder, panelBars.ClientRectangle.Width - (int)innerborder.Width, panelBars.ClientRectangle.Top, panelBars.ClientRectangle.Width - (int)innerborder.Width, panelBars.ClientRectangle.Height - (int)innerborder.Width);

            border.Dispose();
            innerborder.Dispose();

            // The bitmap and its Graphics are disposed only after the copy to the screen, since
            // DrawImage still reads them.
            graphics.DrawImage(bitmap, 0, 0);
            offScreenGraphics.Dispose();
            bitmap.Dispose();
        }

        #endregion

    }

}
