/*
 * Draws a fixed grid of status indicators inside a top bar panel, with an optional full-width
 * system status bar below the grid. Indicators are placed by row and column and attached to the
 * panel, so a state change or a change of the visibility flag repaints it. Each paint pass hands
 * every filled cell's rectangle, scaled font and label to that indicator's current state object,
 * then draws the system bar itself as a chamfered outline filled with the state's background
 * colour.
 */
namespace Taltezo.HmiLib.Views.Controls
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using Taltezo.UI.Controls;
    using Taltezo.UI.Drawing;

    public class ApplicationStatusPanel : CaldeviaTopBarPanel
    {
        /// <summary>
        /// Jagged grid indexed [row][column], with every row given the same column count by the
        /// constructor; empty cells stay null and are skipped when painting.
        /// </summary>
        private ApplicationStatusPanelIndicator[][] _panelLayout;
        private ApplicationStatusPanelSystemIndicator _systemStatus;
        private bool _showSystemStatusIndicator = true;

        /// <summary>
        /// Initializes a new instance of the ApplicationStatusPanel class.
        /// </summary>
        /// <param name="rowCount">Number of x-direction rows.</param>
        /// <param name="columnCount">Number of y-direction columns.</param>
        public ApplicationStatusPanel(int rowCount, int columnCount)
            : base()
        {
            // With ResizeRedraw and double buffering, every size change repaints the whole client
            // area from an off-screen buffer.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // A row or column count of zero gives an empty grid, while a negative count makes the
            // allocation throw.
            _panelLayout = new ApplicationStatusPanelIndicator[rowCount][];
            for (int row = 0; row < rowCount; row++)
            {
                _panelLayout[row] = new ApplicationStatusPanelIndicator[columnCount];
            }
        }

        /// <summary>
        /// Gets or sets a value determining if the system indicator should be drawn.
        /// </summary>
        public bool ShowSystemStatusIndicator
        {
            get
            {
                return _showSystemStatusIndicator;
            }

            set
            {
                // Repaints only on a real change, because the flag alters the height given to
                // every grid row.
                if (_showSystemStatusIndicator != value)
                {
                    _showSystemStatusIndicator = value;
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets or sets the status indicator that represente the general system status.
        /// </summary>
        public ApplicationStatusPanelSystemIndicator SystemStatusIndicator
        {
            set
            {
                // A null value is ignored, so this setter cannot clear the system indicator;
                // attaching lets its state changes refresh this panel.
                if (value != null)
                {
                    _systemStatus = value;
                    _systemStatus.Attach(this);
                }
            }

            get
            {
                return _systemStatus;
            }
        }

        /// <summary>
        /// Adds a new indicator at the specified row and column index.
        /// </summary>
        /// <param name="indicator">New indicator to be added.</param>
        /// <param name="rowIndex">Row index where the indicator will be placed.</param>
        /// <param name="columnIndex">Column index indicator be placed.</param>
        public void AddIndicator(ApplicationStatusPanelIndicator indicator, int rowIndex, int columnIndex)
        {
            // Null indicators and out-of-range positions are ignored. A valid call replaces any
            // indicator already in that cell, and the old one stays attached.
            if ((indicator != null) && (rowIndex >= 0) && (rowIndex < _panelLayout.Length) && (columnIndex >= 0) && (columnIndex < _panelLayout[rowIndex].Length))
            {
                _panelLayout[rowIndex][columnIndex] = indicator;
                indicator.Attach(this);
            }
        }

        /// <summary>
        /// Gets the indicator at the specified row and column index.
        /// </summary>
        /// <param name="rowIndex">Row at which the indicator is located.</param>
        /// <param name="columnIndex">Column at which the indicator is located.</param>
        /// <returns>The indicator object for the specified position or null if index is invalid.</returns>
        public ApplicationStatusPanelIndicator GetIndicator(int rowIndex, int columnIndex)
        {
            // Returns null for an out-of-range position as well as for an empty cell.
            if ((rowIndex >= 0) && (rowIndex < _panelLayout.Length) && (columnIndex >= 0) && (columnIndex < _panelLayout[rowIndex].Length))
            {
                return _panelLayout[rowIndex][columnIndex];
            }

            return null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Refresh();
        }

        private void DrawIndicator(Graphics g, int x, int y, ApplicationStatusPanelIndicator indicator)
        {
            // The container stops the anti-alias text hint set here from carrying over into later
            // drawing on the same Graphics.
            GraphicsContainer gc = g.BeginContainer();
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            // When the system bar is shown, it takes one extra row of height, so the grid rows
            // become shorter.
            int systemIndicatorRow = _showSystemStatusIndicator ? 1 : 0;

            int indicatorWidth = this.ClientRectangle.Width / _panelLayout[y].Length - 4;
            int indicatorHeight = this.ClientRectangle.Height / (_panelLayout.Length + systemIndicatorRow) - 4;

            Font scaledFont = Taltezo.UI.Drawing.CaldeviaFonts.GetScaledFont(Taltezo.UI.Drawing.CaldeviaFonts.TinyFont, indicatorHeight);

            // Cells have a 2 pixel gap, and the grid starts 4 pixels from the left and 2 from the
            // top. Example: client 200 by 60, 2 rows of 4, bar shown gives a width of 200/4-4 = 46
            // and a height of 60/3-4 = 16, so column 1, row 1 sits at (52, 20).
            Rectangle indicatorRect = new Rectangle(new Point(4 + (2 + indicatorWidth) * x, 2 + (2 + indicatorHeight) * y), new Size(indicatorWidth, indicatorHeight));

            indicator.CurrentStateDescription.PaintIndicator(g, indicatorRect, scaledFont, indicator.Label);

            scaledFont.Dispose();
            g.EndContainer(gc);
        }

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            for (int y = 0; y < _panelLayout.Length; y++)
            {
                for (int x = 0; x < _panelLayout[y].Length; x++)
                {
                    //// Avoid drawing empty indicators
                    if (_panelLayout[y][x] != null)
                    {
                        this.DrawIndicator(e.Graphics, x, y, _panelLayout[y][x]);
                    }
                }
            }

            // The bar is drawn only when it is enabled, an indicator is assigned and its current
            // state is not null.
            if (_showSystemStatusIndicator && _systemStatus != null && _systemStatus.CurrentStateDescription != null)
            {
                Rectangle clientRect = this.ClientRectangle;

                // The bar sits directly below the grid rows. With the same 200 by 60 example: row
                // height (60-1)/3 = 19, top 19*2 = 38, width 200-1-8 = 191, so the bar spans x 4
                // to 195 and y 38 to 57.
                int rowHeight = (clientRect.Height - 1) / (_panelLayout.Length + 1);
                int indicatorLeft = 4;
                int indicatorTop = rowHeight * _panelLayout.GetLength(0);
                int indicatorWidth = this.ClientRectangle.Width - 1 - 8;
                int indicatorHeight = rowHeight;

                Color bgColor = CaldeviaColours.GetColour(_systemStatus.CurrentStateDescription.BackgroundColour);
                Brush bg = new SolidBrush(bgColor);

                Pen outline = CaldeviaPens.ControlText;

                Color fgColor = CaldeviaColours.ControlText;

                string label = _systemStatus.CurrentStateDescription.LabelText;

                // The eight lines run clockwise from the top edge back to the start, cutting each
                // corner diagonally by 3 pixels.
                GraphicsPath gp = new GraphicsPath();
                gp.AddLine(indicatorLeft + 3, indicatorTop, indicatorLeft + indicatorWidth - 3, indicatorTop);
                gp.AddLine(indicatorLeft + indicatorWidth - 3, indicatorTop, indicatorLeft + indicatorWidth, indicatorTop + 3);
                gp.AddLine(indicatorLeft + indicatorWidth, indicatorTop + 3, indicatorLeft + indicatorWidth, indicatorTop + indicatorHeight - 3);
                gp.AddLine(indicatorLeft + indicatorWidth, indicatorTop + indicatorHeight - 3, indicatorLeft + indicatorWidth - 3, indicatorTop + indicatorHeight);
                gp.AddLine(indicatorLeft + indicatorWidth - 3, indicatorTop + indicatorHeight, indicatorLeft + 3, indicatorTop + indicatorHeight);
                gp.AddLine(indicatorLeft + 3, indicatorTop + indicatorHeight, indicatorLeft, indicatorTop + indicatorHeight - 3);
                gp.AddLine(indicatorLeft, indicatorTop + indicatorHeight - 3, indicatorLeft, indicatorTop + 3);
                gp.AddLine(indicatorLeft, indicatorTop + 3, indicatorLeft + 3, indicatorTop);

                e.Graphics.FillPath(bg, gp);
                e.Graphics.DrawPath(outline, gp);

                Font scaledFont = Taltezo.UI.Drawing.CaldeviaFonts.GetScaledFont(Taltezo.UI.Drawing.CaldeviaFonts.TinyFont, indicatorHeight);

                TextRenderer.DrawText(e.Graphics, label, scaledFont, new Rectangle(indicatorLeft, indicatorTop, indicatorWidth, indicatorHeight), fgColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                bg.Dispose();
                gp.Dispose();
                scaledFont.Dispose();
            }
        }
    }
}
