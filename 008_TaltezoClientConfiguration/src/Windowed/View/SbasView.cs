/*
 * Windows Forms view for SBAS settings: an enable checkbox, automatic and manual radio buttons,
 * and four checked lists of satellite PRNs grouped by system. A controller fills the lists through
 * Clear and AddSatellite and sets OperationalSystem, which stores the systems_enabled mask that
 * decides which labels and lists are enabled. TrackingMode, TrackedSystem and TrackedSatellites
 * read the choices back. The check handlers re-apply the enabling rules and raise OnDataChanged
 * through controls_DataChanged, and OnItemChecked caps the selection at two satellites across all
 * lists.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.Services.Utils;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public partial class SbasView : BaseView, ISbasView
    {
        /// <summary>
        /// Bit mask of usable systems, written only by the OperationalSystem setter; until it is
        /// set, every mask test fails, so TrackedSystem reports no systems and the handlers disable
        /// every label and list.
        /// </summary>
        private SbasSystem systems_enabled;
        public SbasView()
        {
            InitializeComponent();

            // Automatic mode starts disabled and unchecked; chkSBASEnable_CheckedChanged keeps it
            // disabled, but the TrackingMode setter re-enables it whenever SBAS ends up enabled.
            rbAutomatic.Enabled = false;
            rbAutomatic.Checked = false;

        }

        #region ISbasView Members

        public SbasMode TrackingMode
        {
            get
            {
                // A cleared enable box wins, so the radio buttons are not read at all in that
                // case.
                if (chkSBASEnable.Checked)
                {
                                        if (!rbAutomatic.Checked)
                        return SbasMode.Manual;
                    return SbasMode.Automatic;

                }
                else
                {
                    return SbasMode.Disabled;
                }
            }
            set
            {
                // Disabled changes only the checkbox, which leaves the radio selection for a later
                // re-enable; changing chkSBASEnable.Checked also fires
                // chkSBASEnable_CheckedChanged, which raises data-changed.
                switch(value)
                {
                    case SbasMode.Disabled:
                        chkSBASEnable.Checked = false;
                        break;
                    case SbasMode.Automatic:
                        chkSBASEnable.Checked = true;
                        rbAutomatic.Checked = true;
                        rbManual.Enabled = false;
                        break;
                    case SbasMode.Manual:
                        chkSBASEnable.Checked = true;
                        rbManual.Checked = true;
                        grpSBASManual.Enabled = true;
                        break;

                }

                // Runs after the switch, so both radio buttons follow the enable box for every
                // mode and override the rbManual.Enabled = false set in the Automatic case.
                rbManual.Enabled = chkSBASEnable.Checked;
                rbAutomatic.Enabled = chkSBASEnable.Checked;
            }
        }

        public SbasSystem TrackedSystem
        {
            get
            {
                SbasSystem system = SbasSystem.None;

                // A system counts only when one of its PRNs is checked and its bit is in the mask;
                // a checked WAAS item with a mask holding only EGNOS adds no WAAS bit.
                if (egnosCheckedListBox.CheckedItems.Count > 0 && (systems_enabled & SbasSystem.EGNOS) != 0)
                {
                    system |= SbasSystem.EGNOS;
                }
                if (waasCheckedListBox.CheckedItems.Count > 0 && (systems_enabled & SbasSystem.WAAS) != 0)
                {
                    system |= SbasSystem.WAAS;
                }
                if (msasCheckedListBox.CheckedItems.Count > 0 && (systems_enabled & SbasSystem.MSAS) != 0)
                {
                    system |= SbasSystem.MSAS;
                }
                if (gaganCheckedListBox.CheckedItems.Count > 0 && (systems_enabled & SbasSystem.GAGAN) != 0)
                {
                    system |= SbasSystem.GAGAN;
                }
                return system;
            }
        }

        public IList<int> TrackedSatellites
        {
            get { return GetCheckedItems(); }
        }

        public SbasSystem OperationalSystem
        {
            get { return systems_enabled; }
            set
            {
                // Stored first because the check handlers read the mask later to re-apply the same
                // enabling; each label and its list share the enabled state of one bit.
                systems_enabled = value;

                lblEgnos.Enabled = (systems_enabled & SbasSystem.EGNOS) != 0;
                egnosCheckedListBox.Enabled = lblEgnos.Enabled;
                lblWaas.Enabled = (systems_enabled & SbasSystem.WAAS) != 0;
                waasCheckedListBox.Enabled = lblWaas.Enabled;
                lblMsas.Enabled = (systems_enabled & SbasSystem.MSAS) != 0;
                msasCheckedListBox.Enabled = lblMsas.Enabled;
                lblGagan.Enabled = (systems_enabled & SbasSystem.GAGAN) != 0;
                gaganCheckedListBox.Enabled = lblGagan.Enabled;
            }
        }

        public bool TestModeEnabled
        {
            get { return enableTestMode.Checked; }
            set { enableTestMode.Checked = value; }
        }

        public void SetTestModeSupport(bool visible, bool enabled)
        {
            enableTestMode.Visible = visible;
            enableTestMode.Enabled = enabled;
        }

        #endregion

        /// <summary>
        /// A new array on each access; its fixed EGNOS, WAAS, MSAS, GAGAN order sets the order of
        /// PRNs from GetCheckedItems and the order in which OnItemChecked counts.
        /// </summary>
        private CaldeviaCheckedListBox[] AllSystems
        {
            get
            {
                return new[] {egnosCheckedListBox, waasCheckedListBox, msasCheckedListBox, gaganCheckedListBox};
            }
        }

        public void AddSatellite(int prn, bool tracked, SbasSystem system)
        {
            // Any other system value, such as None or a combination of flags, adds nothing.
            switch (system)
            {
                case SbasSystem.EGNOS:
                    egnosCheckedListBox.Items.Add(prn, tracked);
                    break;
                case SbasSystem.WAAS:
                    waasCheckedListBox.Items.Add(prn, tracked);
                    break;
                case SbasSystem.MSAS:
                    msasCheckedListBox.Items.Add(prn, tracked);
                    break;
                case SbasSystem.GAGAN:
                    gaganCheckedListBox.Items.Add(prn, tracked);
                    break;
            }
        }

        /// <summary>
        /// Removes only the list items; the mask, mode and test-mode state are kept.
        /// </summary>
        public void Clear()
        {
            egnosCheckedListBox.Items.Clear();
            waasCheckedListBox.Items.Clear();
            msasCheckedListBox.Items.Clear();
            gaganCheckedListBox.Items.Clear();
        }

        public override void ShowView()
        {
            base.ShowView();
        }

        #region Internals

        private IList<int> GetCheckedItems()
        {
            IList<int> retVal = new List<int>();
            // The foreach casts each checked item to int, which holds for items added by
            // AddSatellite.
            foreach (CaldeviaCheckedListBox listBox in AllSystems)
            {
                foreach (int checkedItem in listBox.CheckedItems)
                {
                    retVal.Add(checkedItem);
                }
            }
            // Pads the result to at least two entries with 0: no checks gives [0, 0], one checked
            // PRN 124 gives [124, 0]; an empty list passes both ifs in turn.
            if(retVal.Count == 0)
                retVal.Add(0);
            if (retVal.Count == 1)
                retVal.Add(0);
            return retVal;
        }

        #endregion

        /// <summary>
        /// Wired to both radio buttons, so one change of selection fires it once for the button
        /// losing its check and once for the one gaining it.
        /// </summary>
        private void OnManualCheckedChanged(object sender, EventArgs e)
        {
            grpSBASManual.Enabled = rbManual.Checked;
            lblEgnos.Enabled = (systems_enabled & SbasSystem.EGNOS) != 0;
            egnosCheckedListBox.Enabled = (systems_enabled & SbasSystem.EGNOS) != 0;
            lblWaas.Enabled = (systems_enabled & SbasSystem.WAAS) != 0;
            waasCheckedListBox.Enabled = (systems_enabled & SbasSystem.WAAS) != 0;
            lblMsas.Enabled = (systems_enabled & SbasSystem.MSAS) != 0;
            msasCheckedListBox.Enabled = (systems_enabled & SbasSystem.MSAS) != 0;
            lblGagan.Enabled = (systems_enabled & SbasSystem.GAGAN) != 0;
            gaganCheckedListBox.Enabled = (systems_enabled & SbasSystem.GAGAN) != 0;



            controls_DataChanged(this, EventArgs.Empty);
        }

        private void OnItemChecked(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            bool validate = true;
            // ItemCheck fires before the item's state changes, so CheckedItems excludes the item
            // being checked; a running total reaching 2 means this would be a third. With one PRN
            // checked in EGNOS and one in WAAS, the total is 1 after EGNOS and 2 after WAAS, so
            // the check is refused. Unchecking is never refused.
            if (e.NewValue == System.Windows.Forms.CheckState.Checked)
            {
                int totalChecked = 0;
                foreach (CaldeviaCheckedListBox listBox in AllSystems)
                {
                    totalChecked += listBox.CheckedItems.Count;
                    if (totalChecked == 2)
                    {
                        CaldeviaMessageBox.Show("Number of used satellites is limited to two.", "Too many satellites", MessageButtons.OK, MessageIcons.Warning);
                        // Cancel the check
                        e.NewValue = System.Windows.Forms.CheckState.Unchecked;
                        validate = false;
                        break;
                    }
                }
            }
            // A refused check raises no data-changed event.
            if (validate)
                controls_DataChanged(sender, EventArgs.Empty);
        }

        void controls_DataChanged(object sender, EventArgs e)
        {
            OnDataChanged(e);
        }

        private void chkSBASEnable_CheckedChanged(object sender, EventArgs e)
        {
            // The manual group is usable only while SBAS is enabled and automatic mode is not
            // selected.
            grpSBASManual.Enabled = chkSBASEnable.Checked && !rbAutomatic.Checked;
            rbManual.Enabled = chkSBASEnable.Checked;
            rbAutomatic.Enabled = false;
            lblEgnos.Enabled = (systems_enabled & SbasSystem.EGNOS) != 0;
            egnosCheckedListBox.Enabled = lblEgnos.Enabled;
            lblWaas.Enabled = (systems_enabled & SbasSystem.WAAS) != 0;
            waasCheckedListBox.Enabled = lblWaas.Enabled;
            lblMsas.Enabled = (systems_enabled & SbasSystem.MSAS) != 0;
            msasCheckedListBox.Enabled = lblMsas.Enabled;
            lblGagan.Enabled = (systems_enabled & SbasSystem.GAGAN) != 0;
            gaganCheckedListBox.Enabled = lblGagan.Enabled;
            // The test-mode box is enabled only while SBAS is on and TaltezoProductUtils.IsDPS
            // returns false for Product.
            enableTestMode.Enabled = chkSBASEnable.Checked && !TaltezoProductUtils.IsDPS(Product);

            controls_DataChanged(this, EventArgs.Empty);
        }
    }
}
