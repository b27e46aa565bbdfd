/*
 * Extension methods that make a new bitmap of a requested size by drawing a source image onto it,
 * with high-quality smoothing and pixel offset and an interpolation mode the caller picks. Crop
 * draws only a pixel rectangle of the source, scaled to fill the whole target, while Resize draws
 * the whole source. The Size overloads and the overload without a mode forward to the versions
 * that take a width and height. The source image is not drawn on, and the caller owns the returned
 * bitmap and must dispose it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

namespace CustomControls
{
    public static class ImageExtensionMethods
    {
        public static Image Crop(this Image Img, int Width, int Height, Rectangle CropRectangle, InterpolationMode InterpolationMode)
        {

            var Dimension = new Bitmap(Width, Height);

            using (var Graphic = Graphics.FromImage(Dimension))
            {
                Graphic.SmoothingMode = SmoothingMode.HighQuality;
                Graphic.InterpolationMode = InterpolationMode;
                Graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // CropRectangle is in source pixels and is stretched to fill the full Width by
                // Height target, so a 100x50 crop drawn into 200x100 comes out at twice the size.
                Graphic.DrawImage(Img, new Rectangle(0, 0, Width, Height), CropRectangle, GraphicsUnit.Pixel);
            }


            return Dimension;
        }

        public static Image Crop(this Image Img, Size imgSize, Rectangle CropRectangle, InterpolationMode InterpolationMode)
        {
            return Crop(Img, imgSize.Width, imgSize.Height, CropRectangle, InterpolationMode);
        }

        public static Image Resize(this Image Img, int Width, int Height, InterpolationMode InterpolationMode)
        {
            var Dimension = new Bitmap(Width, Height);

            using (var Graphic = Graphics.FromImage(Dimension))
            {
                Graphic.SmoothingMode = SmoothingMode.HighQuality;
                Graphic.InterpolationMode = InterpolationMode;
                Graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
                Graphic.DrawImage(Img, 0, 0, Width, Height);
            }

            // Reassigning the parameter does not change the caller's variable, so the resized
            // image can be reached only through the return value.
            Img = Dimension;
            return Img;
        }

        public static Image Resize(this Image Img, int Width, int Height)
        {
            return Resize(Img, Width, Height, InterpolationMode.HighQualityBicubic);
        }


        public static Image Resize(this Image Img, Size newSize, InterpolationMode InterpolationMode)
        {
            return Resize(Img, newSize.Width, newSize.Height, InterpolationMode);
        }
    }
}
