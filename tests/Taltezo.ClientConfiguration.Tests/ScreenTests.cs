/*
 * Runs single configuration pages without a store or mapping. Each test fills
 * ConfigurationStorageContainer objects in memory and calls PrepareForView. It then edits the view
 * through its properties or the text of its controls, calls PrepareForSave, and reads the
 * containers back. Some tests set Product before PrepareForView, because for a product the page
 * does not support, PrepareForView returns a NotAvailableView instead of the page's own view.
 * Externals and panels are passed as empty dictionaries or null, and the pages tested that way
 * accept this.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// Configuration screens through their controller, model and view on a storage container, as the host runs
    /// them: PrepareForView loads, the view is edited, PrepareForSave writes back.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// nameValuePairs alternates names and values: ("Iala", "Mode", "3", "Frequency", "300.0")
        /// gives a container named Iala with two parameters. An odd count makes nameValuePairs[i +
        /// 1] run past the end and throw.
        /// </summary>
        private static ConfigurationStorageContainer Container(string name, params string[] nameValuePairs)
        {
            ConfigurationStorageContainer container = new ConfigurationStorageContainer(name);
            for (int i = 0; i < nameValuePairs.Length; i += 2)
            {
                container.AddParameter(new ConfigurationParameter(nameValuePairs[i], nameValuePairs[i + 1]));
            }
            return container;
        }

        /// <summary>The user's edit: the text of the named control changes.</summary>
        private static void TypeInto(Control view, string controlName, string text)
        {
            // Unlike ScreenStore.Named, there is no fallback to a private field. A control name
            // that is not found makes the [0] index throw.
            view.Controls.Find(controlName, true)[0].Text = text;
        }

        [Fact]
        public void IalaFrequencyEditedInTheViewIsSavedAndAnOutOfRangeOneIsAnError()
        {
            ConfigurationStorageContainer container = Container("Iala", "Mode", "3", "Frequency", "300.0", "Bitrate", "100");
            IalaView view = new IalaView();
            IalaController controller = new IalaController(new IalaModel(), view);
            // Product is set before PrepareForView, because the unsupported-product test below
            // shows that the product decides which view comes back.
            controller.Product = TaltezoProduct.DPS232;

            // Assert.Same checks that PrepareForView returns the page's own view and not a
            // substitute.
            Assert.Same(view, controller.PrepareForView(container, new Dictionary<string, IStorageContainer>(), new Dictionary<string, ConfigurationPanelSpecification>()));
            controller.ShowView();
            Assert.Equal(300.0, view.Frequency);

            TypeInto(view, "txtFrequency", "310.5");
            string message;
            // A false result means no error is found for 310.5.
            Assert.False(controller.CheckForErrors(out message));
            Assert.True(controller.PrepareForSave(container, null, SaveReason.ForApply));
            Assert.Equal(310.5, container.GetDouble("Frequency"));
            // Mode was never edited and keeps its 3, so the save rewrites only what the page
            // holds.
            Assert.Equal(3, container.GetInteger("Mode"));

            TypeInto(view, "txtFrequency", "400");
            // The 400 is checked without a save. CheckForErrors reads the view's current text.
            Assert.True(controller.CheckForErrors(out message));
            Assert.Equal("Frequency is out of range", message);
        }

        [Fact]
        public void HeavePeriodInRangeIsSavedToTheFilterContainerAndOneOutOfRangeIsNot()
        {
            ConfigurationStorageContainer heave = Container("Heave");
            // The period lives in a Filter child of the Heave container, and the controller is
            // given only the parent.
            ConfigurationStorageContainer filter = Container("Filter", "Option", "0", "Damping", "0.7", "Period", "10.0", "FilterMode", "0");
            heave.AddChildContainer(filter);
            HeaveConfigView view = new HeaveConfigView();
            // This controller takes the view first and the model second, the reverse of most other
            // pages here.
            HeaveConfigController controller = new HeaveConfigController(view, new HeaveConfigModel());
            controller.Product = TaltezoProduct.Seapath330;

            Assert.Same(view, controller.PrepareForView(heave, new Dictionary<string, IStorageContainer>(), new Dictionary<string, ConfigurationPanelSpecification>()));
            Assert.Equal(10.0, view.HeavePeriod.Value);

            TypeInto(view, "tbPeriod", "12.5");
            Assert.True(controller.PrepareForSave(heave, null, SaveReason.ForApply));
            Assert.Equal(12.5, filter.GetDouble("Period"));

            TypeInto(view, "tbPeriod", "40");
            // PrepareForSave still reports success for 40, but Period keeps the 12.5 saved before.
            // The out-of-range value is dropped rather than refused.
            Assert.True(controller.PrepareForSave(heave, null, SaveReason.ForApply));
            Assert.Equal(12.5, filter.GetDouble("Period"));
        }

        [Fact]
        public void GyroVariationIsReadFromAndWrittenBackAsValueAndDirection()
        {
            // The stored text carries both parts, number and letter. "2.5 E" is expected to load
            // as 2.5 and East.
            ConfigurationStorageContainer gyro = Container("Gyro", "MagneticVariation", "2.5 E");
            GyroView view = new GyroView();
            GyroController controller = new GyroController(new GyroModel(), view);

            Assert.Same(view, controller.PrepareForView(gyro, null, null));
            Assert.Equal(2.5, view.MagneticVariation);
            Assert.Equal(MagneticVariationDirection.East, view.MagneticDirection);

            view.MagneticVariation = 3.25;
            view.MagneticDirection = MagneticVariationDirection.West;
            Assert.True(controller.PrepareForSave(gyro, null, SaveReason.ForApply));
            // The two view fields are joined back into one text, number then direction letter:
            // 3.25 and West give "3.25 W".
            Assert.Equal("3.25 W", gyro.GetString("MagneticVariation"));
        }

        [Fact]
        public void AScreenTheProductDoesNotSupportShowsTheNotAvailableViewAndSavesNothing()
        {
            ConfigurationStorageContainer container = Container("Iala", "Mode", "3", "Frequency", "300.0", "Bitrate", "100");
            IalaController controller = new IalaController(new IalaModel(), new IalaView());
            // This product does not support IALA corrections, so PrepareForView returns a
            // NotAvailableView instead of the IalaView.
            controller.Product = TaltezoProduct.Seapath330;

            NotAvailableView shown = Assert.IsType<NotAvailableView>(controller.PrepareForView(container, null, null));
            Assert.Contains("IALA corrections are not supported", shown.Message);
            // The save succeeds, and Frequency keeps its exact text "300.0", so nothing was
            // written for the unsupported page.
            Assert.True(controller.PrepareForSave(container, null, SaveReason.ForApply));
            Assert.Equal("300.0", container.GetString("Frequency"));
        }

        [Fact]
        public void RtkSearchModePickedInTheViewIsStoredAsItsNumberForSeapath()
        {
            ConfigurationStorageContainer rtk = Container("Rtk", "SearchMode", "1", "UseGloOption", "0");
            RtkView view = new RtkView();
            RtkController controller = new RtkController(new RtkModel(), view);
            controller.Product = TaltezoProduct.Seapath330;

            Assert.Same(view, controller.PrepareForView(rtk, null, null));
            // The stored number 1 is expected to show as NORMAL.
            Assert.Equal(RtkSearchMode.NORMAL, view.SearchMode.Value);

            ((ComboBox)view.Controls.Find("cmbSearchMode", true)[0]).SelectedItem = RtkSearchMode.FAST;
            // After FAST is picked in the combo box, it is stored as its number, 2.
            Assert.True(controller.PrepareForSave(rtk, null, SaveReason.ForApply));
            Assert.Equal(2, rtk.GetInteger("SearchMode"));
        }

        [Fact]
        public void DataPoolUdpAddressEditedInTheViewIsSavedAndAnAddressThatDoesNotParseIsRefused()
        {
            ConfigurationStorageContainer dataPool = Container("DataPool", "Name", "Pool", "EtherDevice", "eth0", "UdpAddress", "239.0.0.1", "UdpPort", "5000");
            DataPoolView view = new DataPoolView();
            DataPoolController controller = new DataPoolController(view, new DataPoolModel());

            Assert.Same(view, controller.PrepareForView(dataPool, null, null));
            Assert.Equal("239.0.0.1", view.UdpAddress);

            view.UdpAddress = "239.0.0.2";
            // A well-formed address is written through as text.
            Assert.True(controller.PrepareForSave(dataPool, null, SaveReason.ForApply));
            Assert.Equal("239.0.0.2", dataPool.GetString("UdpAddress"));

            view.UdpAddress = "239.0.0.x";
            // An address that does not parse makes PrepareForSave return false. The earlier saved
            // address stays in the container.
            Assert.False(controller.PrepareForSave(dataPool, null, SaveReason.ForApply));
            Assert.Equal("239.0.0.2", dataPool.GetString("UdpAddress"));
        }

        [Fact]
        public void HelideckLightStatePickedInTheViewIsStoredByName()
        {
            ConfigurationStorageContainer lights = Container("HelideckLights", "OpState", "Red");
            HelideckLightView view = new HelideckLightView();
            HelideckLightController controller = new HelideckLightController(new HelideckLightModel(), view);

            Assert.Same(view, controller.PrepareForView(lights, null, new Dictionary<string, ConfigurationPanelSpecification>()));
            Assert.Equal(HelideckLightOperationState.Red, view.OperationState);

            view.OperationState = HelideckLightOperationState.Auto;
            Assert.True(controller.PrepareForSave(lights, null, SaveReason.ForApply));
            // The operation state is stored by its name, "Auto", not by a number.
            Assert.Equal("Auto", lights.GetString("OpState"));
        }

        [Fact]
        public void TargetProcessingKeepsAFixedHeightAidingSetInAdvancedConfigurationAndSavesTheOtherFields()
        {
            ConfigurationStorageContainer targets = Container("Targets", "RelPosTimeout", "8", "RelListTimeout", "1800");
            // HeightAidingMode 1 is expected to load as Fixed.
            ConfigurationStorageContainer processing = Container("Processing", "HeightAidingMode", "1", "AidedHeight", "12.0", "ElevationMask", "10.0");
            targets.AddChildContainer(processing);
            TargetProcessingView view = new TargetProcessingView();
            TargetProcessingController controller = new TargetProcessingController(new TargetProcessingModel(), view);

            // Only the Processing child is passed, yet the save below also writes RelPosTimeout in
            // its Targets parent.
            Assert.Same(view, controller.PrepareForView(processing, null, null));
            Assert.Equal(HeightAidingType.Fixed, view.HeightAidingMode);

            view.ElevationMask = 15.0;
            view.ValidTimeOut = 20.0;
            Assert.True(controller.PrepareForSave(processing, null, SaveReason.ForApply));
            // The height aiding mode stays 1 after the save, while the elevation mask and timeout
            // are updated.
            Assert.Equal(1, processing.GetInteger("HeightAidingMode"));
            Assert.Equal(15.0, processing.GetDouble("ElevationMask"));
            // The view's ValidTimeOut of 20 ends up in the parent's RelPosTimeout.
            Assert.Equal(20.0, targets.GetDouble("RelPosTimeout"));
        }

        [Fact]
        public void SbasTrackingSwitchedToAutomaticInTheViewIsSavedAsMinusOnePrns()
        {
            // The working directory is saved here and restored in finally, so that other tests do
            // not run in the library's folder.
            string workingDirectory = System.Environment.CurrentDirectory;
            // The SBAS model reads SbasConfiguration.xml (shipped beside the library) from the working directory.
            System.Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(typeof(SbasModel).Assembly.Location);
            try
            {
                // Track "120 126" lists two satellites, so the page is expected to open in manual
                // mode with 120 among the tracked ones.
                ConfigurationStorageContainer sbas = Container("SBAS", "Track", "120 126", "EnableTestmode", "0");
                SbasView view = new SbasView();
                SbasController controller = new SbasController(new SbasModel(), view);
                controller.Product = TaltezoProduct.DPS112;

                Assert.Same(view, controller.PrepareForView(sbas, null, new Dictionary<string, ConfigurationPanelSpecification>()));
                Assert.Equal(SbasMode.Manual, view.TrackingMode);
                Assert.Contains(120, view.TrackedSatellites);

                view.TrackingMode = SbasMode.Automatic;
                Assert.True(controller.PrepareForSave(sbas, null, SaveReason.ForApply));
                // Automatic tracking is saved as "-1 -1" in place of satellite numbers.
                Assert.Equal("-1 -1", sbas.GetString("Track"));
            }
            finally
            {
                System.Environment.CurrentDirectory = workingDirectory;
            }
        }

        [Fact]
        public void StatisticsSwitchedOffAreSavedAsAZeroFileLength()
        {
            ConfigurationStorageContainer statistics = Container("Statistics", "MaxTime", "60", "History", "10", "Period", "5");
            Dictionary<string, IStorageContainer> externals = new Dictionary<string, IStorageContainer>();
            // The statistics page is given an empty InputInterfaces container among its externals.
            externals.Add("InputInterfaces", Container("InputInterfaces"));
            StatisticsView view = new StatisticsView();
            StatisticsController controller = new StatisticsController(view, new StatisticsModel());

            Assert.Same(view, controller.PrepareForView(statistics, externals, null));
            // MaxTime 60 is expected to show as statistics being enabled, with a maximum file
            // length of 60.
            Assert.True(view.StatisticsEnabled.Value);
            Assert.Equal(60, view.MaxFileLength.Value);

            view.StatisticsEnabled.Value = false;
            view.MaxHistoryLength.Value = 20;
            Assert.True(controller.PrepareForSave(statistics, externals, SaveReason.ForApply));
            // Switching statistics off is stored as a MaxTime of 0. History still takes the edited
            // 20.
            Assert.Equal(0, statistics.GetInteger("MaxTime"));
            Assert.Equal(20, statistics.GetInteger("History"));
        }

        [Fact]
        public void DarpsIdentifierAndAnchorPointsEditedInTheViewAreSavedToTheirContainers()
        {
            ConfigurationStorageContainer darps = Container("Darps", "OwnDarpsID", "5", "MonitoringPoint", "1", "Number", "1", "Location", "0");
            ConfigurationStorageContainer anchors = Container("Anchors", "MonitoringPoint1", "2", "MonitoringPoint2", "3");
            Dictionary<string, IStorageContainer> externals = new Dictionary<string, IStorageContainer>();
            // The anchor points come from a separate container, passed under the key
            // "AnchorPoints".
            externals.Add("AnchorPoints", anchors);
            DarpsView view = new DarpsView();
            DarpsController controller = new DarpsController(new DarpsModel(), view);

            Assert.Same(view, controller.PrepareForView(darps, externals, null));
            Assert.Equal((ushort)5, view.Identifier.Value);
            // AnchorPoint1 shows MonitoringPoint1 (2) from the external container, not a value
            // from the Darps container.
            Assert.Equal(2, view.AnchorPoint1.Value);

            view.Identifier.Value = 7;
            view.AnchorPoint2.Value = 4;
            Assert.True(controller.PrepareForSave(darps, externals, SaveReason.ForApply));
            Assert.Equal(7, darps.GetInteger("OwnDarpsID"));
            // The identifier goes to the page's own container, and the anchor point edit goes to
            // the external one.
            Assert.Equal(4, anchors.GetInteger("MonitoringPoint2"));
        }
    }
}
