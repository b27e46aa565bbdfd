/*
 * Shows the sensor priority entries as grid rows of priority, interface and description. The user
 * can neither add nor delete rows, so row positions stay those of the list last passed to AddRows.
 * When a cell edit ends, the row's priority and interface are read back and sent, with the row and
 * column index, through SensorPriorityDataChanged, followed by the base view's data changed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Sensor priority, one row per entry; the priority and the interface can be edited.
    /// </summary>
    public class SensorPriorityView : BaseView, ISensorPriorityView
    {
        private CaldeviaGroupBox grpPriority;
        private DataGridView gridPriority;

        public event EventHandler<SensorPriorityDataChangedArgs> SensorPriorityDataChanged;

        public SensorPriorityView() : base()
        {
            gridPriority = new DataGridView();
            gridPriority.Dock = DockStyle.Fill;
            gridPriority.AllowUserToAddRows = false;
            gridPriority.AllowUserToDeleteRows = false;
            gridPriority.RowHeadersVisible = false;
            // Columns added by name and header carry no value type. A cell may hold the entry's
            // original value or, after an edit, the typed text; the Convert calls in OnCellEndEdit
            // read either.
            foreach (string header in new[] { "Priority", "Interface", "Description" })
            {
                gridPriority.Columns.Add(header, header);
            }
            gridPriority.Columns[2].ReadOnly = true;
            gridPriority.CellEndEdit += OnCellEndEdit;
            grpPriority = new CaldeviaGroupBox();
            grpPriority.Text = "Sensor priority";
            grpPriority.Location = new Point(0, 3);
            grpPriority.Size = new Size(560, 160);
            grpPriority.Controls.Add(gridPriority);
            Controls.Add(grpPriority);
            Size = new Size(570, 170);
        }

        public void AddRows(DirtyValue<List<SensorPriorityProperty>> lines)
        {
            // Clears first, so each call replaces the rows rather than appending to them; the rows
            // show the DirtyValue's current Value in list order.
            gridPriority.Rows.Clear();
            foreach (SensorPriorityProperty line in lines.Value)
            {
                gridPriority.Rows.Add(line.SensorPriorityIndex, line.InterfaceName, line.Description);
            }
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // With adding and deleting turned off there is no new-row line, so RowIndex always
            // names a row filled by AddRows.
            DataGridViewRow row = gridPriority.Rows[e.RowIndex];
            SensorPriorityDataChangedArgs args = new SensorPriorityDataChangedArgs();
            args.RowIndex = e.RowIndex;
            args.CellIndex = e.ColumnIndex;
            // Convert with the framework culture yields an int from either form, e.g. an edited
            // "3" or an original 3 both give 3.
            args.PriorityIndex = Convert.ToInt32(row.Cells[0].Value, ENFormat.FrameworkCulture);
            args.InterfaceName = Convert.ToString(row.Cells[1].Value, ENFormat.FrameworkCulture);
            // Subscribers hear the specific change first; the general data changed event follows
            // even when no one subscribes.
            if (SensorPriorityDataChanged != null)
            {
                SensorPriorityDataChanged(this, args);
            }
            RaiseDataChangedEvent();
        }
    }
}
