/*
 * Checks how metre positions and sizes on the vessel map to pixels on the drawn vessel and back.
 * It then drives the monitoring point, vessel geometry and MRU mounting screens through their
 * controllers with real WinForms controls. Containers are built in memory from name and value
 * pairs and passed to PrepareForView, and ShowView fills the controls. User input is imitated by
 * setting a value and invoking the protected end-edit or validating handler by reflection, and
 * PrepareForSave writes the controls back into the containers. The mounting wizard test instead
 * runs its controller over a host panel and reads the result given to its callback on finish.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.UI.Controls.Wizard;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The conversions the vessel and monitoring point controllers hand their views: a location and size in metres
    /// on the vessel to pixels on the drawn vessel, and back.
    /// </summary>
    public class GeometryTests
    {
        [Fact]
        public void MetresGoToPixelsOnTheDrawnVesselScaleAndComeBackWithNegativeAxesFlipped()
        {
            SizeF3D vessel = new SizeF3D(100f, 20f, 10f);          // metres
            SizeF3D drawn = new SizeF3D(400f, 80f, 40f);           // pixels: 4 px a metre
            PointF3D screenReference = new PointF3D(50f, 40f, 20f);
            RefPointOrientation orientation = new RefPointOrientation(AxisOrientation.Postive, AxisOrientation.Negative, AxisOrientation.Postive);
            PointF3D location = new PointF3D(10f, 5f, -2f);

            // Each screen coordinate is the reference coordinate plus the metre coordinate times
            // 4, with the sign chosen by that axis's orientation.
            PointF3D pixels = ConfigurationCalculation.VesselToScreen(screenReference, orientation, location, vessel, drawn);
            Assert.Equal(90f, pixels.X, 3);   // 50 + 10 m * 4
            Assert.Equal(60f, pixels.Y, 3);   // 40 + 5 m * 4: Y Negative is drawn down the screen
            Assert.Equal(28f, pixels.Z, 3);   // 20 + 2 m * 4: Z Positive points the other way

            // The inverse maps the pixel point back to within three decimals of the original
            // location.
            PointF3D back = ConfigurationCalculation.ScreenToVessel(screenReference, orientation, pixels, vessel, drawn);
            Assert.Equal(location.X, back.X, 3);
            Assert.Equal(location.Y, back.Y, 3);
            Assert.Equal(location.Z, back.Z, 3);

            // Sizes are only scaled, with no reference point or orientation: 2 m by 1 m by 0.5 m
            // at 4 px a metre gives 8, 4 and 2 px.
            SizeF3D size = ConfigurationCalculation.VesselToScreen(new SizeF3D(2f, 1f, 0.5f), vessel, drawn);
            Assert.Equal(8f, size.Length, 3);
            Assert.Equal(4f, size.Width, 3);
            Assert.Equal(2f, size.Height, 3);
            SizeF3D sizeBack = ConfigurationCalculation.ScreenToVessel(size, vessel, drawn);
            Assert.Equal(2f, sizeBack.Length, 3);
            Assert.Equal(1f, sizeBack.Width, 3);
            Assert.Equal(0.5f, sizeBack.Height, 3);
        }
    
        /// <summary>
        /// Names and values alternate in nameValuePairs. An odd count makes nameValuePairs[i + 1]
        /// throw IndexOutOfRangeException on the last name.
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

        [Fact]
        public void AMonitoringPointPositionEditedInTheGridIsSavedToItsContainer()
        {
            // Vessel dimensions and a NavRef at the origin are handed to the monitoring point
            // controller as the VesselGeometry external container.
            ConfigurationStorageContainer vessel = Container("Vessel", "LOA", "100", "Beam", "20", "Height", "10",
                "ShapeFormat", "Basic", "Shape", "Ship", "NavRef", "0.0 0.0 0.0");
            ConfigurationStorageContainer points = Container("MonitoringPoints");
            ConfigurationStorageContainer point = Container("Mp1", "Location", "10.0 2.0 -3.0", "Name", "Bridge");
            points.AddChildContainer(point);
            Dictionary<string, IStorageContainer> externals = new Dictionary<string, IStorageContainer>
            {
                { "VesselGeometry", vessel }, { "SensorGeometry", Container("Sensors") }
            };
            MonitoringPointView view = new MonitoringPointView();
            MonitoringPointController controller = new MonitoringPointController(view, new MonitoringPointModel());
            controller.Product = TaltezoProduct.Seapath330;

            // Here PrepareForView returns the view to show. The MRC test below shows that it can
            // return null instead.
            Assert.Same(view, controller.PrepareForView(points, externals, new Dictionary<string, ConfigurationPanelSpecification>()));
            controller.ShowView();
            // Controls.Find searches nested controls by name when its second argument is true;
            // taking [0] assumes the grid exists.
            DataGridView grid = (DataGridView)view.Controls.Find("monitoringPointGrid", true)[0];
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("Bridge", grid.Rows[0].Cells["mpNameColumn"].Value);
            Assert.Equal(10f, (float)grid.Rows[0].Cells["mpPositionXColumn"].Value, 3);

            // The user types a new X into the grid and leaves the cell.
            DataGridViewCell x = grid.Rows[0].Cells["mpPositionXColumn"];
            x.Value = 12.5f;
            // Setting Value alone does not raise CellEndEdit. Invoking the protected OnCellEndEdit
            // raises it as leaving the cell would, so whatever handles that event sees the new X.
            typeof(DataGridView).GetMethod("OnCellEndEdit", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(x.ColumnIndex, 0) });

            // ForApply saves into the same point container, whose X goes from 10.0 to 12.5 while
            // Y, Z and Name keep their values.
            Assert.True(controller.PrepareForSave(points, externals, SaveReason.ForApply));
            // Normalised removes differences in number formatting, so 2.0 and 2 compare equal.
            Assert.Equal("12.5 2 -3", Normalised(point.GetString("Location")));
            Assert.Equal("Bridge", point.GetString("Name"));
        }

        [Fact]
        public void AVesselLengthTypedInTheViewIsSavedAndAZeroLengthIsPutBack()
        {
            ConfigurationStorageContainer vessel = Container("Vessel", "LOA", "100", "Beam", "20", "Height", "10",
                "ShapeFormat", "Basic", "Shape", "Ship", "NavRef", "0.0 0.0 0.0");
            Windowed.View.Subview.Implementation.VesselGeometryView view = new Windowed.View.Subview.Implementation.VesselGeometryView();
            VesselGeometryController controller = new VesselGeometryController(view, new Windowed.View.Subview.Implementation.VesselGeometryModel(TaltezoProduct.Seapath330));
            controller.Product = TaltezoProduct.Seapath330;

            Assert.Same(view, controller.PrepareForView(vessel, new Dictionary<string, IStorageContainer>(), new Dictionary<string, ConfigurationPanelSpecification>()));
            controller.ShowView();
            Control length = view.Controls.Find("_vesselLength", true)[0];
            // The box shows LOA from the container, 100, read here with the invariant culture.
            Assert.Equal(100.0, double.Parse(length.Text, System.Globalization.CultureInfo.InvariantCulture), 3);

            Leave(length, "120");
            // Saving writes the typed length to LOA and leaves Beam at 20.
            Assert.True(controller.PrepareForSave(vessel, new Dictionary<string, IStorageContainer>(), SaveReason.ForApply));
            Assert.Equal(120f, vessel.GetFloat("LOA"), 3);
            Assert.Equal(20f, vessel.GetFloat("Beam"), 3);

            // A zero length is not taken: validation puts the box back to 120, the last length it
            // accepted.
            Leave(length, "0");
            Assert.Equal(120.0, double.Parse(length.Text, System.Globalization.CultureInfo.InvariantCulture), 3);
        }

        [Fact]
        public void AnMrcVesselPageFirstPreparedWithoutItsMruStillReportsEditsOnceShown()
        {
            ConfigurationStorageContainer vessel = Container("Vessel", "LOA", "100", "Beam", "20", "Height", "10",
                "ShapeFormat", "Basic", "Shape", "Ship", "NavRef", "0.0 0.0 0.0");
            Windowed.View.Subview.Implementation.VesselGeometryView view = new Windowed.View.Subview.Implementation.VesselGeometryView();
            VesselGeometryController controller = new VesselGeometryController(view, new Windowed.View.Subview.Implementation.VesselGeometryModel(TaltezoProduct.MRC));
            controller.Product = TaltezoProduct.MRC;
            bool changed = false;
            // The handler is subscribed before preparing, so any DataChanged raised from then on
            // is caught.
            controller.DataChanged += (s, e) => changed = true;

            // For an MRC product, preparing without an MruGeometry external container gives no
            // view.
            Assert.Null(controller.PrepareForView(vessel, new Dictionary<string, IStorageContainer>(), new Dictionary<string, ConfigurationPanelSpecification>()));
            Dictionary<string, IStorageContainer> externals = new Dictionary<string, IStorageContainer> { { "MruGeometry", Container("Geometry", "Location", "0.0 0.0 0.0", "MountingAngles", "0.0 0.0 0.0") } };
            // The second preparation, with MruGeometry present, gives the view. The rest of the
            // test checks that the earlier failed attempt did not stop edits from raising
            // DataChanged.
            Assert.Same(view, controller.PrepareForView(vessel, externals, new Dictionary<string, ConfigurationPanelSpecification>()));
            controller.ShowView();

            Leave(view.Controls.Find("_vesselLength", true)[0], "120");
            Assert.True(changed);
        }

        /// <summary>The user types into the box and leaves it (its validation runs).</summary>
        private static void Leave(Control box, string text)
        {
            // OnValidating raises the control's Validating event as focus leaving the box would.
            // The CancelEventArgs starts with Cancel false, and its value after the call is
            // ignored.
            box.Text = text;
            typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { new System.ComponentModel.CancelEventArgs() });
        }

        [Fact]
        public void TheMruMountingWizardGivesTheMainOrientationTurnedByTheOffsetsAndKeepsTheMainRotationInItsModel()
        {
            // The arguments are the product, MRU id 3, a main orientation with 90 degrees of yaw
            // converted to radians, and the MRU type.
            AutomountView view = new AutomountView(TaltezoProduct.Seapath330, 3, new EulerAngles(0.0, 0.0, Units.DegToRad(90.0)), IMUType.MRU_3);
            // The model is internal to 008; the MRU geometry controller creates it for the MRU being mounted.
            IAutomountModel model = (IAutomountModel)System.Activator.CreateInstance(
                typeof(AutomountController).Assembly.GetType("Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation.AutomountModel"), 3);
            AutomountController controller = new AutomountController(view, model);
            AutomountController.AutomountResult? result = null;
            Panel host = new Panel { Size = new System.Drawing.Size(600, 400) };
            Panel page = new Panel { Dock = DockStyle.Fill };
            host.Controls.Add(page);                         // the MRU geometry page the wizard runs over
            // Run places the view in the host and hands the result to the first callback on
            // finish. The empty second callback is not examined here.
            controller.Run(host, r => result = r, () => { });
            Assert.Same(view, host.Controls[0]);             // in front of the page
            // The wizard is taken to be the view's first child control.
            Wizard wizard = (Wizard)view.Controls[0];
            Assert.Equal(0u, view.CurrentPage);

            wizard.Move(StepDirection.Next);                 // the main orientation page is left
            Assert.Equal(1u, view.CurrentPage);
            // Moving off the first page puts the main yaw of 90 degrees into both the model and
            // the view's mounting yaw.
            Assert.Equal(90.0, Units.RadToDeg(model.MainRotYaw), 3);
            Assert.Equal(90.0, Units.RadToDeg(view.MountAngYaw), 3);

            // Leaving an offset box keeps every box in its cell (under Mono the error provider adds its icon to the table).
            List<TextBox> offsets = FindOffsetBoxes(view);
            Leave(offsets[0], "0");
            // Each offset box must stay in column 1 of its table, on the row matching its place in
            // the list: roll on row 0, pitch on 1 and yaw on 2.
            Assert.All(offsets, box => Assert.Equal(new TableLayoutPanelCellPosition(1, offsets.IndexOf(box)), ((TableLayoutPanel)box.Parent).GetPositionFromControl(box)));

            // The user enters a yaw offset of 2 degrees (validation recomputes the mounting angles).
            TextBox yawOffset = FindOffsetBoxes(view)[2];
            yawOffset.Text = "2.0";
            // This is called directly, so the angles are recomputed from the new text without
            // going through Leave.
            view.ComputeMountingAngles();
            wizard.Move(StepDirection.Next);                 // finish

            Assert.True(result.HasValue);
            Assert.Equal(3, result.Value.id);
            // 92 degrees is the 90 degree main yaw turned by the 2 degree offset. Roll and pitch
            // stay at 0 because the main orientation has none and no roll or pitch offset other
            // than 0 is entered.
            Assert.Equal(92.0, Units.RadToDeg(result.Value.yaw), 3);
            Assert.Equal(0.0, Units.RadToDeg(result.Value.roll), 3);
            Assert.Equal(0.0, Units.RadToDeg(result.Value.pitch), 3);
            Assert.Equal(92.0, Units.RadToDeg(model.MountAngYaw), 3);
            // Finishing removes the view, leaving only the original page in the host.
            Assert.Equal(new Control[] { page }, host.Controls.Cast<Control>());
        }

        /// <summary>The roll, pitch and yaw offset boxes of the misalignment page, in that order.</summary>
        private static List<TextBox> FindOffsetBoxes(Control parent)
        {
            List<TextBox> boxes = new List<TextBox>();
            // The search is depth first in Controls order. A TableLayoutPanel contributes its
            // direct TextBox children and is not searched further, while any other control is
            // searched recursively.
            foreach (Control c in parent.Controls)
            {
                if (c is TableLayoutPanel)
                {
                    foreach (Control cell in c.Controls)
                        if (cell is TextBox)
                            boxes.Add((TextBox)cell);
                }
                else
                {
                    boxes.AddRange(FindOffsetBoxes(c));
                }
            }
            return boxes;
        }

        private static string Normalised(string location)
        {
            // The string is split on single spaces, so a doubled space gives an empty part and
            // double.Parse throws FormatException. Each part is rewritten with the invariant
            // culture, so "12.5 2.0 -3.0" becomes "12.5 2 -3".
            string[] parts = location.Split(' ');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = double.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(" ", parts);
        }
    }
}
