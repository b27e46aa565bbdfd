/*
 * A user control for choosing how magnetic variation is compensated. Callers fill the three combo
 * boxes through the list setters, read and write the selections and the manual value through typed
 * properties, and show or clear one validation message. The source combo box decides which input
 * panel is shown in the spot held by the host panel. Every selection change, and leaving the value
 * text box, ends in OnDataFieldChanged, which raises the base view's data-changed event.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;
using System;
using System.Globalization;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{

    public partial class MagneticVariationView : BaseView, IMagneticVariationView
    {
        public MagneticVariationView()
        {
            InitializeComponent();
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }

        #region Interface members

        /// <summary>
        /// The setter writes the value with two decimals through ENFormat. The getter parses with
        /// the invariant culture and returns NaN when parsing fails, so callers must check
        /// double.IsNaN rather than expect an exception. For example, "3.50" reads as 3.5, while
        /// "abc" reads as NaN.
        /// </summary>
        public double MagneticVar
        {
            set
            {
                txtMagneticVar.Text = ENFormat.DoubleToString(value, "0.00");
            }
            get
            {
                if (double.TryParse(txtMagneticVar.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                {
                    return value;
                }
                return double.NaN;
            }
        }

        /// <summary>
        /// The getter unboxes SelectedItem, so a list with at least one item must have been set
        /// first. The setter matches an item by KeyValuePair equality, which compares both key and
        /// value.
        /// </summary>
        public KeyValuePair<int, string> MagneticVarInterface
        {
            get
            {
                return (KeyValuePair<int, string>)cmbMagneticVarInterface.SelectedItem;
            }
            set
            {
                cmbMagneticVarInterface.SelectedItem = value;
            }
        }

        public KeyValuePair<int, string> MagneticVarSource
        {
            get
            {
                return (KeyValuePair<int, string>)cmbMagneticVarSource.SelectedItem;
            }
            set
            {
                cmbMagneticVarSource.SelectedItem = value;
            }
        }

        public KeyValuePair<int, string> MagneticVarHeading
        {
            get
            {
                return (KeyValuePair<int, string>)cmbMagneticVarHeading.SelectedItem;
            }
            set
            {
                cmbMagneticVarHeading.SelectedItem = value;
            }
        }

        /// <summary>
        /// Binds the pairs with Value as display text and Key as value, and selects the first item
        /// when the list is non-empty. These assignments can raise SelectedIndexChanged, so the
        /// handlers below may run while the list is being filled.
        /// </summary>
        public List<KeyValuePair<int, string>> MagneticVarInterfaceList
        {
            set
            {
                cmbMagneticVarInterface.DataSource = new BindingSource(value, null);
                cmbMagneticVarInterface.DisplayMember = "Value";
                cmbMagneticVarInterface.ValueMember = "Key";
                if (value.Count > 0)
                {
                    cmbMagneticVarInterface.SelectedIndex = 0;
                }
            }
        }

        public List<KeyValuePair<int, string>> MagneticVarSourceList
        {
            set
            {
                cmbMagneticVarSource.DataSource = new BindingSource(value, null);
                cmbMagneticVarSource.DisplayMember = "Value";
                cmbMagneticVarSource.ValueMember = "Key";
                if (value.Count > 0)
                {
                    cmbMagneticVarSource.SelectedIndex = 0;
                }
            }
        }

        public List<KeyValuePair<int, string>> MagneticHeadingList
        {
            set
            {
                cmbMagneticVarHeading.DataSource = new BindingSource(value, null);
                cmbMagneticVarHeading.DisplayMember = "Value";
                cmbMagneticVarHeading.ValueMember = "Key";
                if (value.Count > 0)
                {
                    cmbMagneticVarHeading.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The message is attached to pnlError, the small empty panel beside the host panel, so the
        /// error icon appears next to the source selection.
        /// </summary>
        public void SetErrors(string errorMessage)
        {
            errorProvider.SetError(pnlError, errorMessage);
        }

        public void ClearErrors()
        {
            errorProvider.Clear();
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Index 0 shows the manual panel and index 1 keeps the empty host panel. Index 2 shows the
        /// external-interface panel. Any other index, including -1, leaves visibility unchanged.
        /// </summary>
        private void cmbMagVarSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            MagneticVarSource = (KeyValuePair<int, string>)cmbMagneticVarSource.SelectedItem;
            switch (cmbMagneticVarSource.SelectedIndex)
            {
                case 0:
                    // The host panel's Location is relative to its group box, but this panel
                    // belongs to the view, so the copied point is read in view coordinates. Here
                    // (38,282) becomes (23,64).
                    pnlMagVarInputManual.Location = pnlMagVarInputHost.Location;
                    pnlMagVarInputHost.Visible = false;
                    pnlMagVarInputManual.Visible = true;
                    pnlMagVarInputNmea.Visible = false;
                    break;
                case 1:
                    pnlMagVarInputHost.Visible = true;
                    pnlMagVarInputManual.Visible = false;
                    pnlMagVarInputNmea.Visible = false;
                    break;
                case 2:
                    pnlMagVarInputNmea.Location = pnlMagVarInputHost.Location;
                    pnlMagVarInputHost.Visible = false;
                    pnlMagVarInputManual.Visible = false;
                    pnlMagVarInputNmea.Visible = true;
                    break;
                default:
                    break;
            }
            OnDataFieldChanged(sender, e);
        }

        private void cmbMagneticVarInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            MagneticVarInterface = (KeyValuePair<int, string>)cmbMagneticVarInterface.SelectedItem;
            OnDataFieldChanged(sender, e);        
        }

        private void cmbMagneticVarHeading_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem can be null while the heading list is rebound. Returning here avoids
            // unboxing null and raises no data-changed event.
            if (cmbMagneticVarHeading.SelectedItem == null)
            {
                return;
            }
            MagneticVarHeading = (KeyValuePair<int, string>)cmbMagneticVarHeading.SelectedItem;
            OnDataFieldChanged(sender, e);
        }

        private void txtMagneticVar_Leave(object sender, EventArgs e)
        {
            // The text is converted by ENFormat and written back through the MagneticVar setter,
            // so the box is reformatted to two decimals when focus leaves it.
            MagneticVar = ENFormat.StringToDouble(txtMagneticVar.Text);
            OnDataFieldChanged(sender, e);
        }

        #endregion
    }
    
}
