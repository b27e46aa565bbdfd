/*
 * Shows the CAP437 helideck limits in a grid, one row per entry of the given list. Each finished
 * cell edit goes to the controller with the row's category, its day or night text and the new
 * number. The controller answers through ValidationErrorRecieved, keyed by the same row index,
 * which marks or clears that row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// CAP437 helideck operational limits, one row per helicopter category and day or night; the columns 2 to 5
    /// (pitch, roll, inclination, heave rate) can be edited.
    /// </summary>
    public class Cap437OperationalLimitsView : BaseView, ICap437OperationalLimitsView
    {
        private CaldeviaGroupBox grpLimits;
        private DataGridView gridLimits;

        public event EventHandler<OperationLimitDataChangedArgs> OperationLimitDataChanged;

        public Cap437OperationalLimitsView() : base()
        {
            gridLimits = new DataGridView();
            gridLimits.Dock = DockStyle.Fill;
            gridLimits.AllowUserToAddRows = false;
            gridLimits.AllowUserToDeleteRows = false;
            gridLimits.RowHeadersVisible = false;
            foreach (string header in new[] { "Helicopter", "Day/night", "Pitch [deg]", "Roll [deg]", "Inclination [deg]", "Heave rate [m/s]" })
            {
                // Column names are the headers without spaces, e.g. "Pitch [deg]" becomes
                // "Pitch[deg]".
                gridLimits.Columns.Add(header.Replace(" ", String.Empty), header);
            }
            gridLimits.Columns[0].ReadOnly = true;
            gridLimits.Columns[1].ReadOnly = true;
            gridLimits.CellEndEdit += OnCellEndEdit;
            grpLimits = new CaldeviaGroupBox();
            grpLimits.Text = "CAP437 operational limits";
            grpLimits.Location = new Point(0, 3);
            grpLimits.Size = new Size(560, 160);
            grpLimits.Controls.Add(gridLimits);
            Controls.Add(grpLimits);
            Size = new Size(570, 170);
        }

        public void AddRows(DirtyValue<List<OperationalLimitProperty>> lines)
        {
            // Rows are rebuilt in list order, so a row index is also the index into lines.Value.
            gridLimits.Rows.Clear();
            foreach (OperationalLimitProperty limit in lines.Value)
            {
                gridLimits.Rows.Add(limit.HelicopterCategory, limit.DayOrNight, limit.Pitch, limit.Roll, limit.Inclination, limit.HeaveRate);
            }
        }

        public void ValidationErrorRecieved(OperationLimitValidationArgs args)
        {
            // An index outside the current rows, e.g. after a reload with fewer lines, is ignored.
            if (args.RowIndex >= 0 && args.RowIndex < gridLimits.Rows.Count)
            {
                gridLimits.Rows[args.RowIndex].ErrorText = args.Passed ? String.Empty : args.Text;
            }
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // CellEndEdit is raised whenever a cell leaves edit mode, even with no change, so the
            // controller hears about every edit.
            DataGridViewRow row = gridLimits.Rows[e.RowIndex];
            OperationLimitDataChangedArgs args = new OperationLimitDataChangedArgs();
            args.RowIndex = e.RowIndex;
            args.CellIndex = e.ColumnIndex;
            args.HelicopterCategory = row.Cells[0].Value as string;
            args.DayOrNight = row.Cells[1].Value as string;
            // A cell may hold a number put in by AddRows or text left by an edit. Converting it to
            // a string with the framework culture first lets both parse the same way.
            args.NewValue = ENFormat.StringToDouble(Convert.ToString(row.Cells[e.ColumnIndex].Value, ENFormat.FrameworkCulture));
            if (OperationLimitDataChanged != null)
            {
                OperationLimitDataChanged(this, args);
            }
            // DataChanged follows the specific event whether or not anyone handled it.
            RaiseDataChangedEvent();
        }
    }
}
