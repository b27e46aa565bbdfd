/*
 * Lists a vessel's interrogators and edits the one selected. AddInterrogator registers each
 * interrogator in EquipmentDictionary, in the vessel drawing and in the list box. Selection is
 * kept in step both ways: picking in the list sets SelectedEquipmentId, and picking on the vessel
 * (OnEquipmentSelected) selects the list item, which runs the list handler. ShowDetails fills the
 * fields while _updating is set. Edits to the text fields (on Validated) and to the transponder
 * grid are written into the selected InterrogatorViewObject and reported through
 * ProcessEquipmentChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The interrogator screen: the vessel with its interrogators, a list of them, and for the selected
    /// one its name, DP id, serial number, IP address and transponders (id and expected range). An edit
    /// is handed to the controller as a change of the interrogator (EquipmentChanged).
    /// </summary>
    public class InterrogatorView : BaseVesselView, IInterrogatorView
    {
        private readonly CaldeviaListBox _interrogatorList = new CaldeviaListBox();
        private readonly CaldeviaGroupBox _detailsGroup = new CaldeviaGroupBox { Text = "Interrogator" };
        private readonly CaldeviaTextBox _name = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _dpId = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _serial = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _ipAddress = new CaldeviaTextBox();
        private readonly CaldeviaDataGridView _transponders = new CaldeviaDataGridView();
        /// <summary>
        /// Set only while ShowDetails fills the controls. Both edit handlers return at once while
        /// it is true.
        /// </summary>
        private bool _updating;

        public InterrogatorView()
        {
            ShowToolBar = false;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            _interrogatorList.Width = 240;
            _interrogatorList.Height = 80;
            // The list shows each interrogator's Name property.
            _interrogatorList.DisplayMember = "Name";
            _interrogatorList.SelectedIndexChanged += OnInterrogatorListSelectionChanged;

            var fields = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            AddRow(fields, "Name", _name);
            AddRow(fields, "DP id", _dpId);
            AddRow(fields, "Serial number", _serial);
            AddRow(fields, "IP address", _ipAddress);
            foreach (var box in new[] { _name, _dpId, _serial, _ipAddress })
                box.Validated += OnFieldEdited;

            _transponders.Size = new Size(300, 120);
            _transponders.RowHeadersVisible = false;
            _transponders.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _transponders.Columns.Add("Id", "Transponder");
            _transponders.Columns.Add("RangeMin", "Min range [m]");
            _transponders.Columns.Add("RangeMax", "Max range [m]");
            // Ending a cell edit and deleting a row both rebuild the interrogator's whole
            // transponder array from the grid.
            _transponders.CellEndEdit += (s, e) => OnTranspondersEdited();
            _transponders.UserDeletedRow += (s, e) => OnTranspondersEdited();
            fields.Controls.Add(_transponders);
            fields.SetColumnSpan(_transponders, 2);
            _detailsGroup.Controls.Add(fields);
            _detailsGroup.Size = new Size(320, 280);
            // Stays disabled until an interrogator is selected in the list.
            _detailsGroup.Enabled = false;

            panel.Controls.AddRange(new Control[] { _interrogatorList, _detailsGroup });
            splitContainer.Panel2.Controls.Add(panel);
            // Brings the panel to the front of Panel2, so it is docked last and fills the space
            // left by any other docked controls there.
            panel.BringToFront();
        }

        /// <summary>
        /// Adds the label, then the box. With two columns they fill one table row left to right.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string label, Control box)
        {
            table.Controls.Add(new CaldeviaLabel { Text = label, AutoSize = true });
            table.Controls.Add(box);
        }

        public override void Clear()
        {
            base.Clear();
            // Beyond the base clearing, this empties the list and disables the details until the
            // next selection.
            _interrogatorList.Items.Clear();
            _detailsGroup.Enabled = false;
        }

        public void AddInterrogator(int id, int DPId, string serial, string name, IPAddress ipAddress, PointF3D location, float orientation,
                                    TransponderViewObject[] transponders)
        {
            // A repeated id is ignored: the first interrogator added with that id stays and
            // nothing is updated.
            if (EquipmentDictionary.ContainsKey(id))
                return;
            var interrogator = new InterrogatorViewObject(location, id, name) { Direction = orientation, DPId = DPId, Serial = serial, IPAddress = ipAddress, Transponders = transponders };
            EquipmentDictionary.Add(id, interrogator);
            VesselShapeView.AddEquipmentObject(EquipmentScreenObjectFactory.CreateEquipment(interrogator, true));
            _interrogatorList.Items.Add(interrogator);
            // The first interrogator added is selected at once, which fires SelectedIndexChanged
            // and shows its details.
            if (_interrogatorList.Items.Count == 1)
                _interrogatorList.SelectedItem = interrogator;
        }

        private void OnInterrogatorListSelectionChanged(object sender, EventArgs e)
        {
            var selected = _interrogatorList.SelectedItem as InterrogatorViewObject;
            // SelectedItem is null when the selection is cleared, for example by Items.Clear.
            if (selected == null)
                return;
            SelectedEquipmentId = selected.Id;
            _detailsGroup.Enabled = true;
            ShowDetails(selected);
        }

        protected override void OnEquipmentSelected(object sender, ItemIdEventArgs e)
        {
            base.OnEquipmentSelected(sender, e);
            IEquipmentViewObject selected;
            // Sets the list selection only when it differs, so choosing the item already selected
            // does not run the list handler again. An id not in the dictionary changes nothing
            // here.
            if (EquipmentDictionary.TryGetValue(e.Id, out selected) && _interrogatorList.SelectedItem != selected)
                _interrogatorList.SelectedItem = selected;
        }

        private void ShowDetails(InterrogatorViewObject interrogator)
        {
            _updating = true;
            _name.Text = interrogator.Name;
            _dpId.Text = interrogator.DPId.ToString(ENFormat.FrameworkCulture);
            _serial.Text = interrogator.Serial;
            // A missing IP address shows as an empty box.
            _ipAddress.Text = interrogator.IPAddress != null ? interrogator.IPAddress.ToString() : string.Empty;
            // The grid is rebuilt from scratch for every interrogator shown.
            _transponders.Rows.Clear();
            foreach (TransponderViewObject transponder in interrogator.Transponders)
                _transponders.Rows.Add(transponder.Id, ENFormat.DoubleToString(transponder.RangeMin, "0.0"), ENFormat.DoubleToString(transponder.RangeMax, "0.0"));
            _updating = false;
        }

        /// <summary>A field that does not read as a DP id or an IP address shows the interrogator's value again.</summary>
        private void OnFieldEdited(object sender, EventArgs e)
        {
            var selected = SelectedEquipment as InterrogatorViewObject;
            if (_updating || selected == null)
                return;
            int dpId;
            IPAddress ipAddress;
            // A failed parse keeps the old value, and ShowDetails below writes it back into the
            // box. For example, typing "abc" for DP id 3 leaves DPId at 3 and the box shows "3"
            // again. Name and serial are taken as typed, even when empty.
            if (int.TryParse(_dpId.Text, out dpId))
                selected.DPId = dpId;
            if (IPAddress.TryParse(_ipAddress.Text, out ipAddress))
                selected.IPAddress = ipAddress;
            selected.Name = _name.Text;
            selected.Serial = _serial.Text;
            ShowDetails(selected);
            // Putting the same item back into its list slot makes the list redraw its text with
            // the new Name.
            _interrogatorList.Items[_interrogatorList.Items.IndexOf(selected)] = selected;
            ProcessEquipmentChangedEvent(selected);
        }

        /// <summary>Rows whose transponder id is no number are left out.</summary>
        private void OnTranspondersEdited()
        {
            var selected = SelectedEquipment as InterrogatorViewObject;
            if (_updating || selected == null)
                return;
            var transponders = new List<TransponderViewObject>();
            foreach (DataGridViewRow row in _transponders.Rows)
            {
                int id;
                // Skips the grid's new-row placeholder and any row whose id cell is not an
                // integer, such as an empty cell.
                if (row.IsNewRow || !int.TryParse(Convert.ToString(row.Cells[0].Value), out id))
                    continue;
                transponders.Add(new TransponderViewObject { Id = id, RangeMin = (float)ENFormat.ObjectToDouble(row.Cells[1].Value), RangeMax = (float)ENFormat.ObjectToDouble(row.Cells[2].Value) });
            }
            // The whole array is replaced. Rows skipped above are dropped from the interrogator
            // but stay in the grid until it is next refilled.
            selected.Transponders = transponders.ToArray();
            ProcessEquipmentChangedEvent(selected);
        }
    }
}
