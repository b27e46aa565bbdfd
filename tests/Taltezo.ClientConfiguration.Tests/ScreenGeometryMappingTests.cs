/*
 * Shows the vessel geometry page for a store holding one vessel geometry and one equipment item,
 * checks the length box, then edits the length and saves. The store is built from an XML fragment.
 * store.Show gives the controller to the view so the view is filled. store.Save writes the view
 * back, and store.Stored then reads each parameter by its context path and name.
 */
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The vessel geometry page of 004's page tree over the store: the vessel with its stored size,
    /// reference point and equipment item, as the configuration utility shows and applies it.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenGeometryMappingTests
    {
        [Fact]
        public void TheVesselGeometryPageShowsTheStoredLengthAndStoresAChangedOne()
        {
            // Beam 17.2 is stored next to LOA 78.5, so the test can show that saving a changed
            // length leaves the other stored values as they were.
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
                "<param name=\"Height\" value=\"14.0\"/><param name=\"Shape\" value=\"Ship\"/><param name=\"ShapeFormat\" value=\"Basic\"/>" +
                "<param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context>" +
                "<context name=\"Equipment\"><context name=\"Equipment1\"><param name=\"Type\" value=\"Crane\"/><param name=\"Name\" value=\"Main crane\"/>" +
                "<param name=\"Location\" value=\"-15.0 5.0 -8.0\"/><param name=\"Size\" value=\"6.0 3.0 12.0\"/><param name=\"Orientation\" value=\"0\"/></context></context></context>" +
                "<context name=\"Sensors\"/>"))
            {
                VesselGeometryView view = new VesselGeometryView();
                VesselGeometryController controller = new VesselGeometryController(view, new VesselGeometryModel(TaltezoProduct.DPS232));
                controller.Product = TaltezoProduct.DPS232;
                store.Show<VesselGeometryView>(controller);
                // Find searches all nested controls, and indexing [0] throws if the page has no
                // box of that name.
                Control length = view.Controls.Find("_vesselLength", true)[0];
                Assert.Equal(78.5, double.Parse(length.Text, CultureInfo.InvariantCulture), 3);

                length.Text = "82.0";
                // Setting Text alone does not commit the value; invoking the protected
                // OnValidating raises Validating the way leaving the box would.
                typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(length, new object[] { new System.ComponentModel.CancelEventArgs() });
                Assert.True(store.Save(controller));
                Assert.Equal(82.0, double.Parse(store.Stored("Vessel:Geometry", "LOA"), CultureInfo.InvariantCulture), 3);
                Assert.Equal(17.2, double.Parse(store.Stored("Vessel:Geometry", "Beam"), CultureInfo.InvariantCulture), 3);
            }
        }
    }
}
