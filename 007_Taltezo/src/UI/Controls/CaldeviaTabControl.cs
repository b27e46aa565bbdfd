/*
 * Tab control that paints its own tabs as trapezoids over a flat window-coloured background. The
 * constructor enables user painting, so OnPaintBackground fills the whole client area first.
 * OnPaint then goes through each tab page in index order, forces the page background to the same
 * colour, and hands the page's tab rectangle to DrawTab for the shape and to DrawTabContents for
 * the icon and label. Both drawing steps are virtual, so a subclass can replace either one alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
    [ToolboxBitmap(typeof(CaldeviaTabControl))]
    public class CaldeviaTabControl : TabControl
    {
        /// <summary>
        /// Horizontal inset in pixels. It sets how far the slanted tab sides pull in the top edge,
        /// and it is taken off each side of the label area.
        /// </summary>
        private const int SPACING = 4;
        public CaldeviaTabControl()
        {
            // Tabs stay on one row, so every tab shares the baseline that DrawTab joins to the
            // page frame.
            this.Multiline = false;

            // UserPaint routes drawing to OnPaint and OnPaintBackground. AllPaintingInWmPaint
            // keeps background erasing inside the paint message, which avoids a separate erase
            // pass.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The whole client area is filled, including the strip behind the tabs, because the
            // trapezoids do not cover the corners of their rectangles.
            pevent.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, this.ClientRectangle);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            for (int i = 0; i < this.TabPages.Count; i++)
            {
                // The colour is assigned only when it differs, so that repainting does not
                // invalidate the page each time.
                if (this.TabPages[i].BackColor != CaldeviaColours.WindowBackground)
                {
                    this.TabPages[i].BackColor = CaldeviaColours.WindowBackground;
                }
                Rectangle tabrect = this.GetTabRect(i);
                DrawTab(e.Graphics, tabrect, i == this.SelectedIndex);
                DrawTabContents(e.Graphics, this.TabPages[i].Text, this.TabPages[i].ImageIndex, tabrect);
            }
        }

        /// <summary>
        /// Builds a trapezoid whose wide edge lies on the tab baseline. For a rect of (10,2,60,20)
        /// with Top alignment, the points are (10,22),(14,2),(66,2),(70,22) and level is 22. Left
        /// and Right alignments use the Top geometry. A selected tab is filled with the window
        /// colour and framed together with the page. Other tabs only get a dark fill and an
        /// outline.
        /// </summary>
        protected virtual void DrawTab(Graphics g, Rectangle tabrect, bool selected)
        {
            Point[] pts;
            Point[] fullpts;
            int level;
            if (this.Alignment == TabAlignment.Top || this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
            {
                level = tabrect.Y + tabrect.Height;
                pts = new Point[] { 
                    new Point(tabrect.X, tabrect.Y+tabrect.Height), 
                    new Point(tabrect.X + SPACING, tabrect.Y),
                    new Point(tabrect.X + tabrect.Width - SPACING, tabrect.Y),
                    new Point(tabrect.X + tabrect.Width, tabrect.Y + tabrect.Height)
                };
                fullpts = new Point[] {
                    new Point(0,tabrect.Y+tabrect.Height),
                    new Point(0,this.ClientRectangle.Height-1),
                    new Point(this.ClientRectangle.Width-1, this.ClientRectangle.Height-1),
                    new Point(this.ClientRectangle.Width-1, tabrect.Y+tabrect.Height)
                };
            }
            else 
            {
                // For Bottom alignment the baseline comes from the client height, not from the
                // tab. A client height of 200 with a 20-pixel tab gives 178.
                level = this.ClientRectangle.Height - tabrect.Height - 2;
                pts = new Point[] { 
                    new Point(tabrect.X, tabrect.Y), 
                    new Point(tabrect.X + SPACING, tabrect.Y + tabrect.Height),
                    new Point(tabrect.X + tabrect.Width - SPACING, tabrect.Y + tabrect.Height),
                    new Point(tabrect.X + tabrect.Width, tabrect.Y)
                };
                fullpts = new Point[] {
                    new Point(0, level),
                    new Point(0, 1),
                    new Point(this.ClientRectangle.Width-1, 1),
                    new Point(this.ClientRectangle.Width-1, level)
                };
            }
            if (selected)
            {
                g.FillPolygon(CaldeviaBrushes.WindowBackground, pts);
                g.DrawLines(CaldeviaPens.DarkDarkLine, pts);
                // The baseline is drawn in two pieces, leaving a gap under the selected tab so
                // that it appears open into the page.
                g.DrawLine(CaldeviaPens.DarkDarkLine, 0, level, tabrect.X, level);
                g.DrawLine(CaldeviaPens.DarkDarkLine, tabrect.X + tabrect.Width, level, this.ClientRectangle.Width - 1, level);
                // fullpts is an open polyline covering three sides of the page frame. The fourth
                // side is the split baseline drawn above.
                g.DrawLines(CaldeviaPens.DarkDarkLine, fullpts);
            }
            else
            {
                g.FillPolygon(CaldeviaBrushes.DarkBackground, pts);
                g.DrawLines(CaldeviaPens.DarkDarkLine, pts);
            }
        }
        /// <summary>
        /// The label area is the tab rect narrowed by SPACING on each side, for example from 60 to
        /// 52 wide. If a valid image fits, it is drawn at the left and vertically centred, and the
        /// text rect starts after it (52-16=36 wide). In that case the text is left-aligned and
        /// drawn with NoPrefix. Without an image the text is centred and prefix characters are
        /// processed.
        /// </summary>
        protected virtual void DrawTabContents(Graphics g, String text, int imageIndex, Rectangle tabrect)
        {
            Rectangle r = tabrect;
            r.Inflate(-CaldeviaTabControl.SPACING, 0);

            TextFormatFlags textFormatFlags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            // text and icon
            if (this.ImageList != null && imageIndex >= 0 && this.ImageList.Images.Count > imageIndex)
            {
                Size s = this.ImageList.ImageSize;
                // An image larger than the label area is skipped entirely, and the text stays
                // centred.
                if (r.Width >= s.Width && r.Height >= s.Height)
                {
                    Rectangle imageRect = new Rectangle(r.Left, r.Top + (r.Height - s.Height) / 2, s.Width, s.Height);

                    g.DrawImage(this.ImageList.Images[imageIndex], imageRect);
                    r.Location = new Point(imageRect.Right, r.Top);
                    r.Size = new Size(r.Width - imageRect.Width, r.Height);

                    textFormatFlags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
                }
            }

            TextRenderer.DrawText(g, text, CaldeviaFonts.SmallFont, r, CaldeviaColours.ControlText, textFormatFlags);
        }
    }
}
