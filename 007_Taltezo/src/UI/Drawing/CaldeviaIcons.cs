/*
 * Produces a colour-adjusted copy of an icon for the current CaldeviaColours mode. A 5x5 GDI+
 * colour matrix is chosen per mode, the icon's bitmap is redrawn through it, and the result is
 * returned as a new Icon. The matrices change only red, green and blue; each one passes alpha
 * through at a factor of 1.
 */
namespace Taltezo.UI.Drawing {
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// Contains artificial icon constructs (manipulated icons)
    /// </summary>
    public class CaldeviaIcons {

        /// <summary>
        /// Gets a copy of the icon adjusted to the current colour mode
        /// </summary>
        /// <param name="icon">The icon to adjust</param>
        public static Icon GetIcon(Icon icon) {
            float[][] colormatrix = null;
            switch (CaldeviaColours.ColourMode) {
                case ColourMode.DayBright:

                    // Scales red, green and blue by 1.2, so a channel at 0.5 becomes 0.6.
                    colormatrix = new float[][]
                        {
                           new float[] {1.2f, 0f, 0f, 0f, 0.2f},
                           new float[] {0f, 1.2f, 0f, 0f, 0.2f},
                           new float[] {0f, 0f, 1.2f, 0f, 0.2f},
                           new float[] {0f, 0f, 0f, 1f, 0f},
                           new float[] {0f, 0f, 0f, 0f, 1f}
                        };
                    break;
                case ColourMode.Dusk:
                    // Scales each colour channel to 60%, so 0.5 becomes 0.3.
                    colormatrix = new float[][]
                        {
                           new float[] {0.6f, 0f, 0f, 0f, 0f},
                           new float[] {0f, 0.6f, 0f, 0f, 0f},
                           new float[] {0f, 0f, 0.6f, 0f, 0f},
                           new float[] {0f, 0f, 0f, 1f, 0f},
                           new float[] {0f, 0f, 0f, 0f, 1f}
                        };
                    break;
                case ColourMode.Night:
                    // Keeps half the red and 30% of the green and drops blue, so white (1, 1, 1)
                    // becomes (0.5, 0.3, 0).
                    colormatrix = new float[][]
                        {
                           new float[] {0.5f, 0f, 0f, 0f, 0f},
                           new float[] {0f, 0.3f, 0f, 0f, 0f},
                           new float[] {0f, 0f, 0f, 0f, 0f},
                           new float[] {0f, 0f, 0f, 1f, 0f},
                           new float[] {0f, 0f, 0f, 0f, 1f}
                        };
                    break;
                default:
                    // Identity matrix: the copy keeps the original colours.
                    colormatrix = new float[][]
                        {
                           new float[] {1f, 0f, 0f, 0f, 0f},
                           new float[] {0f, 1f, 0f, 0f, 0f},
                           new float[] {0f, 0f, 1f, 0f, 0f},
                           new float[] {0f, 0f, 0f, 1f, 0f},
                           new float[] {0f, 0f, 0f, 0f, 1f}
                        };
                    break;
            }


            Bitmap img = Bitmap.FromHicon(icon.Handle);
            // The bitmap is cloned so the original can be drawn through the matrix onto the clone
            // at the same size.
            Bitmap newimg = (Bitmap)img.Clone();

            Graphics g = Graphics.FromImage(newimg);
            ColorMatrix matrix = new ColorMatrix(colormatrix);
            ImageAttributes attributes = new ImageAttributes();

            attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Default);
            g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), 0, 0, img.Width, img.Height,
                                GraphicsUnit.Pixel, attributes);


            // The HICON is taken from the adjusted copy before the bitmaps are disposed below; the
            // returned Icon wraps that handle.
            Icon newIcon = Icon.FromHandle(newimg.GetHicon());

            attributes.Dispose();
            g.Dispose();
            img.Dispose();
            newimg.Dispose();

            return newIcon;
        }

    }

}
