/*
 * Drives four sensor screens through the shared store. Each test builds the store from an XML
 * fragment, creates the view and its controller, shows it, checks the loaded value, then changes
 * it and saves. Edits go in either directly through view properties or as typed text through
 * ScreenStore.TypeInto, and ScreenStore.ErrorOf reads back the error marked on a box. The range
 * tests expect an out-of-range entry to be marked on its box while the store keeps the last
 * accepted value.
 */
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The GNSS attitude processing, MRU description and MRU auxiliary screens on the
    /// configuration store, as the configuration utility shows and applies them, and their range checks.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenGnssAndMruTests
    {
        /// <summary>
        /// Both attitude tests use this fragment: maximum roll/pitch 15 and average 7, the values
        /// the view must show after loading.
        /// </summary>
        private const string Attitude =
            "<context name=\"Sensors\"><context name=\"GNSS\"><context name=\"AttitudeProcessing\"><param name=\"MaxRollPitch\" value=\"15\"/>" +
            "<param name=\"MaxAverageRollPitch\" value=\"7\"/><param name=\"UseGlonass\" value=\"0\"/></context></context></context>";

        [Fact]
        public void GnssAttitudeMaxRollPitchChangedInTheViewIsStored()
        {
            using (ScreenStore store = new ScreenStore(Attitude))
            {
                GnssAttitudeProcessingView view = new GnssAttitudeProcessingView();
                GnssAttitudeProcessingController controller = new GnssAttitudeProcessingController(new GnssAttitudeProcessingModel(), view);
                controller.Product = TaltezoProduct.Seapath330;
                store.Show<GnssAttitudeProcessingView>(controller);
                Assert.Equal(15.0, view.MaxPitchRollAngles.Value);

                // The value is set through the view property, so this test covers the save path
                // without any typing.
                view.MaxPitchRollAngles.Value = 20.0;
                Assert.True(store.Save(controller));
                Assert.Equal(20.0, double.Parse(store.Stored("Sensors:GNSS:AttitudeProcessing", "MaxRollPitch"), System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void AGnssAttitudeAverageRollPitchBeyond45DegreesIsMarked()
        {
            using (ScreenStore store = new ScreenStore(Attitude))
            {
                GnssAttitudeProcessingView view = new GnssAttitudeProcessingView();
                GnssAttitudeProcessingController controller = new GnssAttitudeProcessingController(new GnssAttitudeProcessingModel(), view);
                controller.Product = TaltezoProduct.Seapath330;
                store.Show<GnssAttitudeProcessingView>(controller);

                // 46 is one above the upper bound of the [0,45] interval named in the expected
                // message.
                ScreenStore.TypeInto(view, "averagePitchRollValue", "46");
                Assert.Equal("Average roll/pitch has to be in the interval [0,45] degrees", ScreenStore.ErrorOf(view, "averagePitchRollValue"));
                // The rejected text does not reach the view's value, which stays at the stored 7.
                Assert.Equal(7.0, view.AveragePitchRollAngles.Value);
            }
        }

        /// <summary>
        /// The description and auxiliary tests both use this fragment: the annotation, angle and
        /// age of the MRU context.
        /// </summary>
        private const string Mru =
            "<context name=\"Sensors\"><context name=\"MRU\"><param name=\"Annotation\" value=\"MRU 5\"/>" +
            "<param name=\"Angle\" value=\"0.0000\"/><param name=\"Age\" value=\"20\"/></context></context>";

        [Fact]
        public void MruDescriptionEditedInTheViewIsStored()
        {
            using (ScreenStore store = new ScreenStore(Mru))
            {
                MRUDescriptionView view = new MRUDescriptionView();
                MRUDescriptionController controller = new MRUDescriptionController(view, new MRUDescriptionModel());
                store.Show<MRUDescriptionView>(controller);
                Assert.Equal("MRU 5", view.Annotation);

                view.Annotation = "MRU 5 aft";
                Assert.True(store.Save(controller));
                Assert.Equal("MRU 5 aft", store.Stored("Sensors:MRU", "Annotation"));
            }
        }

        [Fact]
        public void AHeaveDampingOutside03To13IsMarkedAndNotStored()
        {
            // A filter context with damping 0.7, which is inside the interval the later check
            // names.
            using (ScreenStore store = new ScreenStore("<context name=\"Sensors\"><context name=\"MRU\"><context name=\"Filter\">" +
                "<param name=\"Option\" value=\"0\"/><param name=\"Damping\" value=\"0.7\"/><param name=\"Period\" value=\"10.0\"/>" +
                "<param name=\"FilterMode\" value=\"0\"/></context></context></context>"))
            {
                HeaveConfigView view = new HeaveConfigView();
                HeaveConfigController controller = new HeaveConfigController(view, new HeaveConfigModel());
                controller.Product = TaltezoProduct.Seapath330;
                store.Show<HeaveConfigView>(controller);
                Assert.Equal(0.7, view.HeaveDamping.Value);

                // 1.5 is above the [0.3,1.3] interval. Save still returns true, and the stored
                // text is expected to stay "0.7", so the rejected entry is never written.
                ScreenStore.TypeInto(view, "tbDamping", "1.5");
                Assert.Equal("Damping has to be in the interval [0.3,1.3]", ScreenStore.ErrorOf(view, "tbDamping"));
                Assert.True(store.Save(controller));
                Assert.Equal("0.7", store.Stored("Sensors:MRU:Filter", "Damping"));
            }
        }

        [Fact]
        public void MruAuxiliaryAngleAndAgeEditedInTheViewAreStoredAndAnAngleBeyond90IsMarkedAndNotStored()
        {
            using (ScreenStore store = new ScreenStore(Mru))
            {
                AuxiliaryView view = new AuxiliaryView();
                AuxiliaryController controller = new AuxiliaryController(view, new AuxiliaryModel());
                controller.Product = TaltezoProduct.Seapath330;
                store.Show<AuxiliaryView>(controller);
                Assert.Equal(20, view.Age);

                view.Angle = 12.5;
                view.Age = 40;
                Assert.True(store.Save(controller));
                // The angle is written with four decimals, so 12.5 becomes "12.5000" in the same
                // form as the stored "0.0000". The age is written as a plain integer.
                Assert.Equal("12.5000", store.Stored("Sensors:MRU", "Angle"));
                Assert.Equal("40", store.Stored("Sensors:MRU", "Age"));

                // Two entries are typed one after the other, and the last one, 95, is just outside
                // [-90, 90].
                ScreenStore.TypeInto(view, "tbAngle", "9");
                ScreenStore.TypeInto(view, "tbAngle", "95");
                Assert.Equal("Must be in range [-90, 90]", ScreenStore.ErrorOf(view, "tbAngle"));
                Assert.True(store.Save(controller));
                // The stored angle is still the one from the first Save, so nothing typed after
                // that point was written.
                Assert.Equal("12.5000", store.Stored("Sensors:MRU", "Angle"));
            }
        }
    }
}
