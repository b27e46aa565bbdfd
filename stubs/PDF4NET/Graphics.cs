// Stand-in for O2S PDF4NET (commercial PDF library, not served): canvas, pens, brushes, colours and
// text options that 009's PdfReport calls; drawing is recorded and replayed on a PDFsharp XGraphics.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using O2S.Components.PDF4NET.Graphics.Fonts;
using O2S.Components.PDF4NET.Graphics.Shapes;
using PdfSharp.Drawing;

namespace O2S.Components.PDF4NET.Graphics
{
    public enum PDFTextAlign { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BaseLeft, BaseCenter, BaseRight, BottomLeft, BottomCenter, BottomRight }

    public enum PDFClipText { NoClip, Clip }

    public enum PDFKeepAspectRatio { None, KeepWidthAndHeight }

    public class PDFColor
    {
        internal XColor Colour { get; set; }
    }

    public class PDFRgbColor : PDFColor
    {
        /// <summary>Black.</summary>
        public PDFRgbColor() : this(0, 0, 0)
        {
        }

        public PDFRgbColor(Color colour) : this(colour.R, colour.G, colour.B)
        {
        }

        public PDFRgbColor(byte r, byte g, byte b)
        {
            Colour = XColor.FromArgb(r, g, b);
        }
    }

    public class PDFPen
    {
        public PDFPen(PDFColor colour, double width)
        {
            Colour = colour;
            Width = width;
        }

        public PDFColor Colour { get; private set; }
        public double Width { get; private set; }

        internal XPen ToXPen()
        {
            return new XPen(Colour.Colour, Width);
        }
    }

    public class PDFBrush
    {
        public PDFBrush(PDFColor colour)
        {
            Colour = colour;
        }

        public PDFColor Colour { get; private set; }

        internal XBrush ToXBrush()
        {
            return new XSolidBrush(Colour.Colour);
        }
    }

    public class PDFTextFormatOptions
    {
        public PDFTextAlign Align { get; set; }
        public PDFClipText ClipText { get; set; }
        public double LineSpacing { get; set; } = 1.0;
    }

    public class PDFLayer
    {
        private readonly PDFCanvas _canvas = new PDFCanvas();

        public string Name { get; internal set; }

        public PDFCanvas Canvas
        {
            get { return _canvas; }
        }
    }

    public class PDFLayerCollection
    {
        private readonly List<PDFLayer> _layers = new List<PDFLayer>();

        internal IEnumerable<PDFLayer> Items
        {
            get { return _layers; }
        }

        public PDFLayer Add(string name)
        {
            PDFLayer layer = new PDFLayer { Name = name };
            _layers.Add(layer);
            return layer;
        }
    }

    /// <summary>
    /// Drawing surface of a page or layer; coordinates in points from the top left corner.
    /// Layers are drawn over the page's own drawing.
    /// </summary>
    public class PDFCanvas
    {
        private readonly List<Action<XGraphics>> _operations = new List<Action<XGraphics>>();
        private readonly PDFLayerCollection _layers = new PDFLayerCollection();

        public PDFLayerCollection Layers
        {
            get { return _layers; }
        }

        public void DrawRectangle(PDFPen pen, PDFBrush brush, RectangleF rectangle)
        {
            _operations.Add(g => g.DrawRectangle(pen == null ? null : pen.ToXPen(), brush == null ? null : brush.ToXBrush(),
                rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height));
        }

        public void DrawRectangle(PDFBrush brush, RectangleF rectangle)
        {
            DrawRectangle(null, brush, rectangle);
        }

        public void DrawImage(PDFImage image, float x, float y, float width, float height, float angle, PDFKeepAspectRatio keepAspectRatio)
        {
            _operations.Add(g =>
            {
                double w = width, h = height;
                if (keepAspectRatio == PDFKeepAspectRatio.KeepWidthAndHeight && image.Width > 0 && image.Height > 0)
                {
                    double scale = Math.Min(width / image.Width, height / image.Height);
                    w = image.Width * scale;
                    h = image.Height * scale;
                }
                using (MemoryStream stream = new MemoryStream(image.PngBytes))
                using (XImage xImage = XImage.FromStream(stream))
                {
                    XGraphicsState state = g.Save();
                    g.RotateAtTransform(angle, new XPoint(x, y));
                    g.DrawImage(xImage, x, y, w, h);
                    g.Restore(state);
                }
            });
        }

        public void DrawTextBox(string text, PDFFont font, PDFBrush brush, double x, double y, double width, double height, PDFTextFormatOptions options)
        {
            _operations.Add(g =>
            {
                XFont xFont = font.ToXFont();
                // Carriage returns are removed and trailing newlines dropped. Lines break only at
                // newline characters and are not wrapped to the box width, whereas PDF4NET's text
                // box wraps long text.
                string[] lines = text.Replace("\r", string.Empty).TrimEnd('\n').Split('\n');
                double lineHeight = xFont.GetHeight() * options.LineSpacing;
                double total = lines.Length * lineHeight;
                string align = options.Align.ToString();
                double top = y;
                if (align.StartsWith("Middle"))
                    top = y + (height - total) / 2;
                else if (align.StartsWith("Bottom") || align.StartsWith("Base"))
                    top = y + height - total;

                XGraphicsState state = g.Save();
                if (options.ClipText == PDFClipText.Clip)
                    g.IntersectClip(new XRect(x, y, width, height));
                XStringFormat format = align.EndsWith("Center") ? XStringFormats.TopCenter
                    : align.EndsWith("Right") ? XStringFormats.TopRight : XStringFormats.TopLeft;
                for (int i = 0; i < lines.Length; i++)
                    g.DrawString(lines[i], xFont, brush.ToXBrush(), new XRect(x, top + i * lineHeight, width, lineHeight), format);
                g.Restore(state);
            });
        }

        internal void Render(XGraphics gfx)
        {
            foreach (Action<XGraphics> operation in _operations)
                operation(gfx);
            foreach (PDFLayer layer in _layers.Items)
                layer.Canvas.Render(gfx);
        }
    }
}

namespace O2S.Components.PDF4NET.Graphics.Shapes
{
    /// <summary>A raster image to draw; Width and Height in points.</summary>
    public class PDFImage
    {
        public PDFImage(Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                PngBytes = stream.ToArray();
            }
            Width = image.Width;
            Height = image.Height;
        }

        internal byte[] PngBytes { get; private set; }

        public float Width { get; set; }
        public float Height { get; set; }
    }
}

namespace O2S.Components.PDF4NET.Graphics.Fonts
{
    public enum PDFFontFace { Helvetica, TimesRoman, Courier }

    public class PDFFontMetrics
    {
        private readonly PDFFont _font;

        internal PDFFontMetrics(PDFFont font)
        {
            _font = font;
        }

        /// <summary>Space between lines beyond the font size, in points.</summary>
        public double Leading
        {
            get
            {
                XFont font = _font.ToXFont();
                return Math.Max(0, font.GetHeight() - font.Size);
            }
        }
    }

    public class PDFFont
    {
        public PDFFont(PDFFontFace face, double size)
        {
            Face = face;
            Size = size;
        }

        public PDFFontFace Face { get; private set; }

        public double Size { get; set; }

        public bool Bold { get; set; }

        public PDFFontMetrics Metrics
        {
            get { return new PDFFontMetrics(this); }
        }

        /// <summary>Width of the text in points.</summary>
        public double MeasureString(string text)
        {
            XGraphics measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
            return measure.MeasureString(text, ToXFont()).Width;
        }

        internal XFont ToXFont()
        {
            FontSetup.Ensure();
            // Helvetica, Times and Courier are drawn with the TrueType families Arial, Times New
            // Roman and Courier New through PDFsharp, whereas PDF4NET uses the PDF standard fonts
            // of those names.
            string family = Face == PDFFontFace.TimesRoman ? "Times New Roman" : Face == PDFFontFace.Courier ? "Courier New" : "Arial";
            return new XFont(family, Size, Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        }
    }
}
