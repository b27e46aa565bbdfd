/*
 * Picks the helideck light operation state from a drop-down list bound to the dictionary given by
 * the controller. Any change of selection raises the base class's data changed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Selects the operation state of the helideck lights.
    /// </summary>
    public class HelideckLightView : BaseView, IHelideckLightView
    {
        private CaldeviaGroupBox grpHelideckLight;
        private CaldeviaLabel lblOperationState;
        private CaldeviaComboBox cmbOperationState;

        public HelideckLightView() : base()
        {
            lblOperationState = new CaldeviaLabel();
            lblOperationState.Text = "Operation state";
            lblOperationState.TextAlign = ContentAlignment.MiddleLeft;
            lblOperationState.Location = new Point(16, 22);
            lblOperationState.Size = new Size(100, 15);
            cmbOperationState = new CaldeviaComboBox();
            cmbOperationState.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbOperationState.DisplayMember = "Value";
            // Each item is a key/value pair: the text is shown and the enum key is the value that
            // OperationState reads and writes.
            cmbOperationState.ValueMember = "Key";
            cmbOperationState.Location = new Point(122, 19);
            cmbOperationState.Size = new Size(120, 21);
            cmbOperationState.SelectedIndexChanged += OnOperationStateChanged;
            grpHelideckLight = new CaldeviaGroupBox();
            grpHelideckLight.Text = "Helideck lights";
            grpHelideckLight.Location = new Point(0, 3);
            grpHelideckLight.Size = new Size(260, 55);
            grpHelideckLight.Controls.Add(lblOperationState);
            grpHelideckLight.Controls.Add(cmbOperationState);
            Controls.Add(grpHelideckLight);
            Size = new Size(353, 135);
        }

        public IDictionary<HelideckLightOperationState, string> OperationStateDataSource
        {
            // The dictionary is copied into a list of key/value pairs because the combo box binds
            // to a list. The list's order decides the order in the drop-down.
            set { cmbOperationState.DataSource = value.ToList(); }
        }

        public HelideckLightOperationState OperationState
        {
            // With no item selected, SelectedValue is null and the cast throws.
            get { return (HelideckLightOperationState)cmbOperationState.SelectedValue; }
            // Selects the item whose key equals the value. A change made from code also fires
            // SelectedIndexChanged and so raises data changed.
            set { cmbOperationState.SelectedValue = value; }
        }

        private void OnOperationStateChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
