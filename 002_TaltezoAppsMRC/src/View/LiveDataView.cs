/*
 * Shows a live chart drawn from a DataPresentationChartViewModel, under a strip with a source
 * choice and Start and Stop buttons. The buttons only raise StartRequested and StopRequested, and
 * the receiver does the work. Once Model is set, each PropertyChanged of the model is posted to
 * the UI thread. There Redraw updates the label and invalidates the chart panel, and the panel's
 * Paint handler draws the grid and a polyline from the model's series and visible ranges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Apps.MRC.Controller;

namespace Taltezo.Apps.MRC.View
{
    /// <summary>
    /// Live roll from the MRU's UDP output or from a serial port, drawn from a
    /// DataPresentationChartViewModel.
    /// </summary>
    public class LiveDataView : UserControl
    {
        private readonly ComboBox _source = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        private readonly Label _latest = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private readonly Panel _chart = new DoubleBufferedPanel { Dock = DockStyle.Fill, BackColor = Color.White };
        private DataPresentationChartViewModel _model;

        public LiveDataView()
        {
            // Index 0 is UDP and index 1 is Serial. The Start handler passes SelectedIndex == 1 as
            // the Serial flag, so the order of these items must match it.
            _source.Items.AddRange(new object[] { "UDP", "Serial" });
            _source.SelectedIndex = 0;
            var start = new Button { Text = "Start", AutoSize = true };
            start.Click += (s, e) => { if (StartRequested != null) StartRequested(this, new StartEventArgs(_source.SelectedIndex == 1)); };
            var stop = new Button { Text = "Stop", AutoSize = true };
            stop.Click += (s, e) => { if (StopRequested != null) StopRequested(this, e); };
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.AddRange(new Control[] { _source, start, stop, _latest });
            _chart.Paint += PaintChart;
            Controls.Add(_chart);
            // WinForms docks controls from the last one added to the first. The Top strip
            // therefore claims its band first, and the Fill chart takes what is left.
            Controls.Add(top);
        }

        public class StartEventArgs : EventArgs
        {
            public StartEventArgs(bool serial) { Serial = serial; }
            public bool Serial { get; private set; }
        }

        public event EventHandler<StartEventArgs> StartRequested;
        public event EventHandler StopRequested;

        public DataPresentationChartViewModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                // The handler runs on the model's thread and posts Redraw with BeginInvoke. Before
                // the control has a handle, changes are dropped rather than posted.
                _model.PropertyChanged += (s, e) => { if (IsHandleCreated) BeginInvoke((Action)Redraw); };
            }
        }

        public void ShowLatest(string text)
        {
            _latest.Text = text;
        }

        private void Redraw()
        {
            // Redraw is only posted by the model's handler, so _model is set whenever it runs.
            _latest.Text = string.Format("{0}  {1}", _model.ChartTitle, _model.IsQualityReduced ? "(reduced quality)" : string.Empty);
            _chart.Invalidate();
        }

        private void PaintChart(object sender, PaintEventArgs e)
        {
            if (_model == null) return;
            var x = _model.ChartData.XValues;
            var y = _model.ChartData.YValues;
            // Only pairs present in both series are drawn. For example, 5 X values and 4 Y values
            // give 4 points.
            int n = Math.Min(x.Count, y.Count);
            Rectangle r = _chart.ClientRectangle;
            // This leaves a margin of 40 pixels left and right and 20 pixels top and bottom, with
            // room for the grid labels at the left.
            r.Inflate(-40, -20);
            var xr = _model.ChartXVisibleRange;
            var yr = _model.ChartYVisibleRange;
            e.Graphics.DrawRectangle(Pens.Gray, r);
            // Grid lines start at the first multiple of ChartYMajorDelta at or above yr.Min. With
            // Min -3.5 and a delta of 2, Ceiling(-1.75) is -1, which gives lines at -2, 0, 2 and
            // on up to yr.Max. The yr.Diff > 0 test skips the loop for an empty range.
            for (double v = Math.Ceiling(yr.Min / _model.ChartYMajorDelta) * _model.ChartYMajorDelta; yr.Diff > 0 && v <= yr.Max; v += _model.ChartYMajorDelta)
            {
                // Y is flipped: yr.Min maps to r.Bottom and yr.Max to r.Top.
                float py = r.Bottom - (float)((v - yr.Min) / yr.Diff * r.Height);
                e.Graphics.DrawLine(Pens.LightGray, r.Left, py, r.Right, py);
                e.Graphics.DrawString(v.ToString("0.##"), Font, Brushes.Black, 2, py - 6);
            }
            // DrawLines needs at least two points, and a zero range would divide by zero in the
            // scaling below.
            if (n < 2 || xr.Diff <= 0 || yr.Diff <= 0) return;
            var points = new PointF[n];
            for (int i = 0; i < n; i++)
            {
                // X values are times. Each one's offset from xr.Min is taken in seconds, so
                // xr.Diff is used as a span in seconds.
                points[i] = new PointF(r.Left + (float)((x[i] - xr.Min).TotalSeconds / xr.Diff * r.Width),
                                       r.Bottom - (float)((y[i] - yr.Min) / yr.Diff * r.Height));
            }
            e.Graphics.DrawLines(Pens.Blue, points);
        }

        /// <summary>
        /// Double buffering keeps the full repaint on each Invalidate from flickering.
        /// </summary>
        private class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel() { DoubleBuffered = true; }
        }
    }
}
