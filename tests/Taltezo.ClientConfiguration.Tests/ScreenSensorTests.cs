/*
 * Shows the magnetic variation, gyro and GNSS processing pages on a ScreenStore built from small
 * XML fixtures. Each test changes the page through view properties or the text of named controls.
 * It then checks what Save writes to the store, or the error that the view or controller reports.
 * Each test opens and disposes its own store, so no state carries over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The sensor and processing screens on the configuration store, as the configuration utility shows
    /// and applies them (ScreenStore), and the validation rules they check.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenSensorTests
    {
        /// <summary>
        /// This fixture is shared by both GNSS processing tests: an elevation mask of 10.0 and an
        /// integrity accuracy limit of 10.0, each checked before it is changed.
        /// </summary>
        private const string GnssProcessing =
            "<context name=\"Sensors\"><context name=\"GNSS\"><context name=\"Processing\"><param name=\"GpsElevationMask\" value=\"10.0\"/>" +
            "<param name=\"HeightAiding\" value=\"0\"/><param name=\"AidedHeight\" value=\"0.0\"/><param name=\"IonoActivityMode\" value=\"0\"/>" +
            "<param name=\"IntegrityAccLimit\" value=\"10.0\"/></context></context></context>";

        [Fact]
        public void MagneticVariationLoadsAsValueAndDirectionAndIsStoredSignedAgain()
        {
            // The stored variation is signed (-3.5). The page is expected to show it as the
            // magnitude 3.5 with the heading whose key is -1.
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Processing\"><context name=\"NavData\"><param name=\"MagneticVar\" value=\"-3.5\"/>" +
                "<param name=\"MagneticVarInterface\" value=\"-1\"/><param name=\"MagneticVarSource\" value=\"0\"/></context></context>"))
            {
                MagneticVariationView view = new MagneticVariationView();
                MagneticVariationController controller = new MagneticVariationController(new MagneticVariationModel(), view);
                store.Show<MagneticVariationView>(controller);
                Assert.Equal(3.5, view.MagneticVar);
                Assert.Equal(-1, view.MagneticVarHeading.Key);

                // Heading key 1 is East, so the typed 4.25 is expected back as a positive number
                // once Save has run.
                view.MagneticVarHeading = new KeyValuePair<int, string>(1, "East");
                view.MagneticVarSource = new KeyValuePair<int, string>(2, "External");
                ScreenStore.TypeInto(view, "txtMagneticVar", "4.25");
                Assert.True(store.Save(controller));
                // The store's text is parsed with the invariant culture so the check does not
                // depend on the machine's decimal separator.
                Assert.Equal(4.25, double.Parse(store.Stored("Processing:NavData", "MagneticVar"), System.Globalization.CultureInfo.InvariantCulture));
                Assert.Equal("2", store.Stored("Processing:NavData", "MagneticVarSource"));
            }
        }

        [Fact]
        public void AMagneticVariationBeyond180IsRefusedAndNotStored()
        {
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Processing\"><context name=\"NavData\"><param name=\"MagneticVar\" value=\"2.0\"/>" +
                "<param name=\"MagneticVarInterface\" value=\"-1\"/><param name=\"MagneticVarSource\" value=\"0\"/></context></context>"))
            {
                MagneticVariationView view = new MagneticVariationView();
                MagneticVariationController controller = new MagneticVariationController(new MagneticVariationModel(), view);
                store.Show<MagneticVariationView>(controller);

                ScreenStore.TypeInto(view, "txtMagneticVar", "181");
                // ScreenStore.Save writes the mapping even when PrepareForSave fails. The
                // unchanged "2.0" therefore shows that the refused 181 never reached the
                // container.
                Assert.False(store.Save(controller));
                Assert.Equal("2.0", store.Stored("Processing:NavData", "MagneticVar"));
                Assert.Contains("180 east", ScreenStore.ErrorOf(view, "pnlError"));
            }
        }

        [Fact]
        public void AGyroVariationThatIsNoNumberIsReportedAsAnError()
        {
            using (ScreenStore store = new ScreenStore("<context name=\"Sensors\"><context name=\"Gyro\"><param name=\"MagneticVariation\" value=\"1.00 W\"/></context></context>"))
            {
                GyroController controller = new GyroController(new GyroModel(), new GyroView());
                // Show returns the page's view already cast to GyroView, so the typing goes
                // straight into it. The text holds a letter o where a digit would be.
                ScreenStore.TypeInto(store.Show<GyroView>(controller), "tbVariation", "2o5");
                // The result of the save is not asserted. What matters is the error that
                // CheckForErrors reports afterwards.
                store.Save(controller);
                string message;
                // CheckForErrors returns true when there is an error, and gives its text through
                // message.
                Assert.True(controller.CheckForErrors(out message));
                Assert.Equal("Magnetic variation is invalid", message);
            }
        }

        [Fact]
        public void GnssProcessingElevationMaskChangedInTheViewIsStored()
        {
            using (ScreenStore store = new ScreenStore(
                GnssProcessing))
            {
                GnssProcessingView view = new GnssProcessingView();
                GnssProcessingController controller = new GnssProcessingController(new GnssProcessingModel(), view);
                store.Show<GnssProcessingView>(controller);
                Assert.Equal(10.0, view.ElevationMaskAngle.Value);
                // The mask's text box, right-aligned, stands beside its spinner, not under it.
                System.Windows.Forms.Control mask = view.Controls.Find("elevationMaskValue", true)[0];
                // Single throws if the mask control holds more or fewer than one text box, or more
                // or fewer than one other part. So this also checks how many parts the control
                // has.
                System.Windows.Forms.Control text = mask.Controls.OfType<System.Windows.Forms.TextBox>().Single();
                Assert.Equal("10", text.Text);
                // The text box's right edge must not pass the other part's left edge, which means
                // the two parts sit side by side.
                Assert.True(text.Right <= mask.Controls.Cast<System.Windows.Forms.Control>().Single(part => part != text).Left);

                view.ElevationMaskAngle.Value = 15.0;
                Assert.True(store.Save(controller));
                Assert.Equal(15.0, double.Parse(store.Stored("Sensors:GNSS:Processing", "GpsElevationMask"), System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void AGnssIntegrityAccuracyLimitThatIsNoNumberIsShownAsAnError()
        {
            using (ScreenStore store = new ScreenStore(
                GnssProcessing))
            {
                GnssProcessingView view = new GnssProcessingView();
                GnssProcessingController controller = new GnssProcessingController(new GnssProcessingModel(), view);
                store.Show<GnssProcessingView>(controller);

                ScreenStore.TypeInto(view, "accLimValue", "ten");
                // ErrorOf reads the view's private errorProvider field by reflection and asks it
                // for the error shown beside this control.
                Assert.Equal("Please specify a valid accuracy level", ScreenStore.ErrorOf(view, "accLimValue"));
                // The model keeps the 10.0 from the fixture, so text that is not a number never
                // replaces the value.
                Assert.Equal(10.0, view.IntegrityAccLimit.Value);
            }
        }
    }
}
