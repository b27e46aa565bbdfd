using System.Drawing;
using System.Windows.Forms;
using Taltezo.HmiLib.Views.Controls;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Drawing;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The top-bar status panels drawn under Xvfb after the host sets their state.</summary>
    public class StatusPanelTests
    {
        internal static Bitmap Draw(Control panel)
        {
            var bmp = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(bmp, new Rectangle(Point.Empty, panel.Size));
            return bmp;
        }

        private static int Count(Bitmap bmp, Rectangle area, Color colour)
        {
            int n = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == colour.ToArgb())
                        n++;
            return n;
        }

        [Fact]
        public void IndicatorsAndTheSystemBarAreFilledWithTheirCurrentState()
        {
            CaldeviaColours.SetColourMode(ColourMode.DayWhite);
            using (var panel = new ApplicationStatusPanel(1, 2) { Size = new Size(200, 60) })
            {
                var gnss = new ApplicationStatusPanelIndicator("GNSS", new IApplicationStatusPanelState[] {
                    new DefaultApplicationStatusPanelState(CaldeviaColourTypes.SafeBackground, CaldeviaColourTypes.SafeForeground),
                    new DefaultApplicationStatusPanelState(CaldeviaColourTypes.AlarmColour, CaldeviaColourTypes.AlarmText) });
                panel.AddIndicator(gnss, 0, 1);
                panel.SystemStatusIndicator = new ApplicationStatusPanelSystemIndicator(new IApplicationStatusPanelSystemState[] {
                    new DefaultApplicationStatusPanelSystemState("System OK", CaldeviaColourTypes.SafeBackground),
                    new DefaultApplicationStatusPanelSystemState("System failure", CaldeviaColourTypes.AlarmColour) });

                // Cell (row 0, column 1) starts at x = 4 + 98; the system bar takes the lower row from y = 29.
                Point cell = new Point(105, 5), bar = new Point(10, 33);
                using (Bitmap ok = Draw(panel))
                {
                    Assert.Equal(CaldeviaColours.GetColour(CaldeviaColourTypes.SafeBackground).ToArgb(), ok.GetPixel(cell.X, cell.Y).ToArgb());
                    Assert.Equal(CaldeviaColours.GetColour(CaldeviaColourTypes.SafeBackground).ToArgb(), ok.GetPixel(bar.X, bar.Y).ToArgb());
                }
                gnss.CurrentState = 1;
                panel.SystemStatusIndicator.CurrentState = 1;
                using (Bitmap alarm = Draw(panel))
                {
                    Assert.Equal(CaldeviaColours.GetColour(CaldeviaColourTypes.AlarmColour).ToArgb(), alarm.GetPixel(cell.X, cell.Y).ToArgb());
                    Assert.Equal(CaldeviaColours.GetColour(CaldeviaColourTypes.AlarmColour).ToArgb(), alarm.GetPixel(bar.X, bar.Y).ToArgb());
                }
            }
        }

        [Fact]
        public void SystemPanelTellsAMissingLicenseFromMissingDataAndMarksEngineeringMode()
        {
            CaldeviaColours.SetColourMode(ColourMode.DayWhite);
            using (var panel = new SystemStatusPanel { Size = new Size(150, 51) })
            {
                // Bands for a height of 51: status 0-20, mode 30-48.
                Rectangle status = new Rectangle(1, 0, 148, 20), mode = new Rectangle(1, 30, 148, 18);
                Color dark = CaldeviaColours.DarkDarkLine;
                using (Bitmap noLicense = Draw(panel))
                {
                    panel.LicenseOK = true;
                    using (Bitmap noData = Draw(panel))
                    {
                        int changed = 0;
                        for (int x = status.Left; x < status.Right; x++)
                            for (int y = status.Top; y < status.Bottom; y++)
                                if (noLicense.GetPixel(x, y) != noData.GetPixel(x, y))
                                    changed++;
                        Assert.True(changed > 20, "the status text did not change with the license");
                        Assert.Equal(0, Count(noData, status, CaldeviaColours.Value));
                        Assert.True(Count(noData, mode, dark) < mode.Width * 3);
                    }
                }

                panel.Connected = true;
                panel.DataSourceCategory = SystemDataSourceCategory.Replay;
                panel.SystemMode = SystemMode.Engineering;
                using (Bitmap replay = Draw(panel))
                {
                    Assert.True(Count(replay, status, CaldeviaColours.Value) > 0);      // live text colour once connected
                    Assert.True(Count(replay, mode, dark) > mode.Width * mode.Height / 2); // the mode band is filled
                }
            }
        }
    }
}
