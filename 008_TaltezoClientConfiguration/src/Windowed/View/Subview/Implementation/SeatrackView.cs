/*
 * Binds an editable list of Seatrack mappings to a grid whose columns are generated automatically.
 * The setter copies the caller's collection into a new BindingList and rebinds the grid; the
 * getter returns a fresh list copy. The caller therefore never holds the list that the grid edits.
 * Cell edits and rows deleted by the user raise the base view's data changed event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Maps each Seatrack unit's serial number to its logical id, one row a unit.
    /// </summary>
    public class SeatrackView : BaseView, ISeatrackView
    {
        private CaldeviaGroupBox grpSeatrack;
        private DataGridView gridMappings;
        /// <summary>
        /// Empty and unbound until SeatrackMappings is first set, so the grid shows nothing before
        /// that.
        /// </summary>
        private BindingList<SeatrackMapping> _mappings = new BindingList<SeatrackMapping>();

        public SeatrackView() : base()
        {
            gridMappings = new DataGridView();
            gridMappings.Dock = DockStyle.Fill;
            gridMappings.AutoGenerateColumns = true;
            gridMappings.CellValueChanged += OnMappingsChanged;
            gridMappings.UserDeletedRow += OnMappingsChanged;
            grpSeatrack = new CaldeviaGroupBox();
            grpSeatrack.Text = "Seatrack units";
            grpSeatrack.Location = new Point(0, 3);
            grpSeatrack.Size = new Size(320, 200);
            grpSeatrack.Controls.Add(gridMappings);
            Controls.Add(grpSeatrack);
            Size = new Size(353, 210);
        }

        public ICollection<SeatrackMapping> SeatrackMappings
        {
            // ToList makes a snapshot: changes to the returned collection do not reach the grid,
            // and later grid edits do not reach the returned collection.
            get { return _mappings.ToList(); }
            set
            {
                _mappings = new BindingList<SeatrackMapping>(value.ToList());
                // Hooked on each new list before it is bound, so a row the user adds starts as a
                // mapping of 0 and an empty string; without it, BindingList would need a
                // parameterless constructor to create the row.
                _mappings.AddingNew += (s, e) => e.NewObject = new SeatrackMapping(0, String.Empty);
                gridMappings.DataSource = _mappings;
            }
        }

        private void OnMappingsChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
