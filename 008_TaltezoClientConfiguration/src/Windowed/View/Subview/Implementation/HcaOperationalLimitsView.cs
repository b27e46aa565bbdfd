/*
 * Shows a read-only grid of helideck operational limits, with one row per entry passed to AddRows.
 * The columns follow the header list built in the constructor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The HCA helideck operational limits per vessel and helicopter category, day and night (read only).
    /// </summary>
    public class HcaOperationalLimitsView : BaseView, IHcaOperationalLimitsView
    {
        private CaldeviaGroupBox grpLimits;
        private DataGridView gridLimits;

        public HcaOperationalLimitsView() : base()
        {
            gridLimits = new DataGridView();
            gridLimits.Dock = DockStyle.Fill;
            // The grid is display only: it is read-only and has no blank new-row line.
            gridLimits.ReadOnly = true;
            gridLimits.AllowUserToAddRows = false;
            gridLimits.RowHeadersVisible = false;
            foreach (string header in new[] { "Vessel", "Helicopter", "Day/night", "Roll [deg]", "Pitch [deg]", "Inclination [deg]", "Heave rate [m/s]" })
            {
                // The column name is the header without spaces, for example "Heave rate [m/s]"
                // becomes "Heaverate[m/s]". The header text is shown unchanged.
                gridLimits.Columns.Add(header.Replace(" ", string.Empty), header);
            }
            grpLimits = new CaldeviaGroupBox();
            grpLimits.Text = "HCA operational limits";
            grpLimits.Location = new Point(0, 3);
            grpLimits.Size = new Size(620, 260);
            grpLimits.Controls.Add(gridLimits);
            Controls.Add(grpLimits);
            Size = new Size(630, 270);
        }

        public void AddRows(List<OperationalLimitProperty> lines)
        {
            // Each call replaces the whole grid. An empty list leaves it with no rows.
            gridLimits.Rows.Clear();
            foreach (OperationalLimitProperty limit in lines)
            {
                // The cell values are given in the same order as the column headers.
                gridLimits.Rows.Add(limit.VesselCategory, limit.HelicopterCategory, limit.DayOrNight, limit.Roll, limit.Pitch, limit.Inclination, limit.HeaveRate);
            }
        }
    }
}
