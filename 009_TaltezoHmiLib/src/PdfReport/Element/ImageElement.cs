/*
 * Lays out and draws one image inside a report paragraph. Height reports the vertical space the
 * image needs, and ImageSize gives either an explicit scaled size or the image's own size. Render
 * clips that size to the bounds from ElementBounds and places it horizontally according to the
 * element's alignment. The first time Caption is set, it inserts a text element directly after
 * this one in the owning paragraph and moves this element's bottom margin onto it.
 */
using System;
using System.Windows.Forms.VisualStyles;

using Taltezo.HmiLib.PdfReport;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.Graphics.Shapes;

namespace Taltezo.HmiLib.PdfReport.Element
{
    public class ImageElement : ParagraphElement
    {
        private PDFImage _image;
        private System.Drawing.SizeF _scaling;
        private TextElement _caption;

        public ImageElement(Paragraph owner, int index) : base(owner, index)
        {
            // An empty scaling means ImageSize falls back to the image's own Width and Height.
            _scaling = System.Drawing.SizeF.Empty;
        }

        public override float Height
        {
            get
            {
                if (_image != null)
                {
                    System.Drawing.SizeF imageSize = ImageSize;
                    // Capped at the paragraph's MaxSpace height. For example, an image 300 tall
                    // with margins of 10 and 10 in a paragraph with MaxSpace 250 reports 250, not
                    // 320.
                    return Math.Min(imageSize.Height + Margin.Top + Margin.Bottom, OwnerParagraph.MaxSpace.Height);
                }
                return 0;
            }
        }

        public System.Drawing.SizeF ImageSize
        {
            get
            {
                // A non-empty scaling set through the setter overrides the image's natural size.
                if (!_scaling.IsEmpty)
                {
                    return _scaling;
                }
                else if (Image != null)
                {
                    return new System.Drawing.SizeF(Image.Width, Image.Height);
                }
                else
                {
                    return System.Drawing.SizeF.Empty;
                }
            }
            set
            {
                if (_scaling != value)
                {
                    _scaling = value;
                }
            }
        }

        public PDFImage Image
        {
            get { return _image; }

            set 
            {
                // Null is ignored, so once an image is assigned it cannot be cleared through this
                // property.
                if (value != null) 
                {
                    _image = value;
                }
            }
        }

        public string Caption 
        {
            get 
            {
                if (_caption != null)
                {
                    return _caption.ToString();
                }
                return string.Empty;
            }
            set 
            {
                if (_caption == null) 
                {
                    // The caption element is created only once, at Index + 1, directly after this
                    // element. Later sets only replace its text.
                    _caption = OwnerParagraph.InsertNewTextElement(Index + 1);
                    _caption.Font.Size = 10;
                    _caption.Align = Align;
                    _caption.Margin.Top = 5;
                    _caption.Margin.Bottom = Margin.Bottom;
                    _caption.Margin.Left = Margin.Left;
                    _caption.Margin.Right = Margin.Right;
                    // The caption takes over the bottom margin, so the only gap between the image
                    // and its caption is the caption's 5-unit top margin.
                    Margin.Bottom = 0;
                }
                _caption.Clear();
                _caption.AddLine(value);
            }
        }

        public override void Render(PDFCanvas canvas, System.Drawing.RectangleF bounds )
        {
            if (Image != null)
            {
                System.Drawing.RectangleF imageBounds = ElementBounds(bounds);
                // The width is clipped to the available bounds before positioning. An image wider
                // than the bounds therefore fills them and starts at the left edge.
                float imageX = CalculateX(imageBounds.X, Math.Min(ImageSize.Width, imageBounds.Width), imageBounds.Width);
                canvas.DrawImage(
                        Image, 
                        imageX, 
                        imageBounds.Y, 
                        Math.Min(ImageSize.Width, imageBounds.Width), 
                        Math.Min(ImageSize.Height, imageBounds.Height), 
                        0, PDFKeepAspectRatio.KeepWidthAndHeight );
            }
        }

        private float CalculateX(float left, float imageWidth, float maxWidth)
        {
            // When the image fills the full width, there is nothing left to align.
            if (imageWidth == maxWidth) 
            {
                return left;
            }

            switch (this.Align) 
            {
                case HorizontalAlign.Center:
                    // For example, left 0, maxWidth 200 and an image 100 wide give x = 50.
                    return left + maxWidth / 2 - imageWidth / 2;
                case HorizontalAlign.Right:
                    // For example, left 0, maxWidth 200 and an image 100 wide give x = 100.
                    return left + maxWidth - imageWidth;
            }

            // Default 
            return left;
        }
    }
}
