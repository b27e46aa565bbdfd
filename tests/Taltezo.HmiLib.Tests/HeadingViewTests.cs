/*
 * Drives a HeadingView, hosted in a shown form, through HeadingController and checks the
 * HeadingControl compass inside it. The checks cover the heading value, its colour for each sensor
 * status, the drawn pixels and what Clear leaves behind. Render turns a control into PNG bytes, so
 * two drawings can be compared byte for byte.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.HmiLib.Controllers;
using Taltezo.HmiLib.Views;
using Taltezo.HmiLib.Views.Controls;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>A heading fed through the controller into the view and its compass.</summary>
    public class HeadingViewTests
    {
        /// <summary>
        /// Draws the control at its current size into a bitmap and returns the PNG encoding. Equal
        /// arrays mean equal pixels, so any change in the drawing shows up as unequal bytes.
        /// </summary>
        private static byte[] Render(Control control)
        {
            using (var bmp = new Bitmap(control.Width, control.Height))
            using (var png = new System.IO.MemoryStream())
            {
                control.DrawToBitmap(bmp, new Rectangle(Point.Empty, control.Size));
                bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                return png.ToArray();
            }
        }

        [Fact]
        public void HeadingAndStatusReachTheCompassAndClearingTakesThemAway()
        {
            using (var form = new Form { ClientSize = new Size(330, 330) })
            {
                var view = new HeadingView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                // Showing the form gives the view and its compass handles and a real size. A
                // Bitmap of zero width or height would throw in Render.
                form.Show();
                // Single throws unless the view has exactly one HeadingControl among its direct
                // children.
                HeadingControl compass = view.Controls.OfType<HeadingControl>().Single();
                var controller = new HeadingController(view);

                controller.UpdateHeading(Units.DegToRad(90.0), SensorStatus.Normal);
                Assert.Equal(Units.DegToRad(90.0), compass.Heading, 9);
                byte[] east = Render(compass);
                controller.UpdateHeading(Units.DegToRad(90.01), SensorStatus.Invalid);   // below the label's precision
                // The heading stays at 90° to nine decimal places although 90.01° was passed. The
                // Invalid status still switches the colour to Warning.
                Assert.Equal(Units.DegToRad(90.0), compass.Heading, 9);
                Assert.Equal(CaldeviaColourTypes.Warning, compass.HeadingColour);
                controller.UpdateHeading(Units.DegToRad(270.0), SensorStatus.Invalid);
                // A 180° change must alter the drawn image, so the compass keeps redrawing while
                // the status is Invalid.
                Assert.NotEqual(east, Render(compass));
                controller.UpdateHeading(Units.DegToRad(270.0), SensorStatus.Normal);    // valid again: the label's own colour
                Assert.Equal(CaldeviaColourTypes.DarkLine, compass.HeadingColour);

                controller.Clear();
                // After Clear, both the view and the compass hold NaN rather than zero, and the
                // colour becomes StatusNotAvailable.
                Assert.True(double.IsNaN(view.Heading) && double.IsNaN(compass.Heading));
                Assert.Equal(CaldeviaColourTypes.StatusNotAvailable, compass.HeadingColour);
                form.Close();
            }
        }
    }
}
