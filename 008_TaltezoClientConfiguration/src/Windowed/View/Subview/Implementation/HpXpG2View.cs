/*
 * Shows and edits the HP/XP/G2 settings held in four DirtyValue fields, which the controller
 * reaches through the Mode, UseG2Extended, UseGlonass and PrimaryLink properties. Data moves both
 * ways. A new initial value (InitialValueChanged) is pushed into the matching control, and a user
 * edit in a control writes the value's Value, whose ValueChanged raises the base view's
 * data-changed event. The mode also drives OnModeShown on both of its events, so the enable check
 * box and the advanced-mode label follow the mode whichever side changed it. The primary link
 * combo box can only select a key that is already in the list given through DgnssLinksDataSource.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// HP/XP/G2 correction service: the mode, G2 extended, GLONASS and the primary correction link. A mode set in
    /// advanced configuration (neither Off nor Normal) is shown as text; clicking it raises AdvancedModeClick.
    /// </summary>
    public class HpXpG2View : BaseView, IHpXpG2View
    {
        /// <summary>
        /// Starts as Off, which matches the enable check box's unchecked default.
        /// </summary>
        private readonly DirtyValue<HpXpG2Mode> _mode = new DirtyValue<HpXpG2Mode>(HpXpG2Mode.Off);
        private readonly DirtyValue<bool> _useG2Extended = new DirtyValue<bool>();
        private readonly DirtyValue<bool> _useGlonass = new DirtyValue<bool>();
        private readonly DirtyValue<int> _primaryLink = new DirtyValue<int>(-1);

        private CaldeviaGroupBox grpHpXpG2;
        private CaldeviaCheckBox chkEnabled;
        private CaldeviaLabel lblAdvancedMode;
        private CaldeviaCheckBox chkG2Extended;
        private CaldeviaCheckBox chkGlonass;
        private CaldeviaLabel lblPrimaryLink;
        private CaldeviaComboBox cmbPrimaryLink;
        /// <summary>
        /// The getters return these flags, not the controls' Visible, because Control.Visible reads
        /// false while the view itself is not shown.
        /// </summary>
        private bool _g2ModeVisible = true, _useGlonassVisible = true, _primaryLinkVisible = true;

        public event EventHandler AdvancedModeClick;

        public HpXpG2View() : base()
        {
            grpHpXpG2 = new CaldeviaGroupBox();
            grpHpXpG2.Text = "HP/XP/G2 corrections";
            grpHpXpG2.Location = new Point(0, 3);
            grpHpXpG2.Size = new Size(320, 140);
            chkEnabled = AddCheck("Use HP/XP/G2 corrections", 20);
            // Checking writes Normal and unchecking writes Off. The resulting ValueChanged runs
            // OnModeShown, which sets Checked to the same state, so no further CheckedChanged
            // follows.
            chkEnabled.CheckedChanged += (s, e) => _mode.Value = chkEnabled.Checked ? HpXpG2Mode.Normal : HpXpG2Mode.Off;
            lblAdvancedMode = new CaldeviaLabel();
            lblAdvancedMode.Text = "Mode set in advanced configuration (click to change)";
            // Sits at the same spot as chkEnabled (16, 20). OnModeShown makes exactly one of the
            // two visible.
            lblAdvancedMode.Location = new Point(16, 20);
            lblAdvancedMode.Size = new Size(290, 20);
            lblAdvancedMode.Visible = false;
            lblAdvancedMode.Click += (s, e) => { if (AdvancedModeClick != null) AdvancedModeClick(this, e); };
            grpHpXpG2.Controls.Add(lblAdvancedMode);
            chkG2Extended = AddCheck("G2 extended", 46);
            chkG2Extended.CheckedChanged += (s, e) => _useG2Extended.Value = chkG2Extended.Checked;
            chkGlonass = AddCheck("Use GLONASS", 72);
            chkGlonass.CheckedChanged += (s, e) => _useGlonass.Value = chkGlonass.Checked;
            lblPrimaryLink = new CaldeviaLabel();
            lblPrimaryLink.Text = "Primary link";
            lblPrimaryLink.TextAlign = ContentAlignment.MiddleLeft;
            lblPrimaryLink.Location = new Point(16, 101);
            lblPrimaryLink.Size = new Size(100, 15);
            cmbPrimaryLink = new CaldeviaComboBox();
            cmbPrimaryLink.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPrimaryLink.DisplayMember = "Value";
            cmbPrimaryLink.ValueMember = "Key";
            cmbPrimaryLink.Location = new Point(130, 98);
            cmbPrimaryLink.Size = new Size(170, 21);
            // SelectedValue is null while nothing is selected. The type test skips that case, so
            // only a real int key reaches PrimaryLink.
            cmbPrimaryLink.SelectedIndexChanged += (s, e) => { if (cmbPrimaryLink.SelectedValue is int) _primaryLink.Value = (int)cmbPrimaryLink.SelectedValue; };
            grpHpXpG2.Controls.AddRange(new Control[] { lblPrimaryLink, cmbPrimaryLink });
            Controls.Add(grpHpXpG2);
            Size = new Size(353, 150);

            // The mode listens to both its initial and its user changes, so the label and check
            // box follow either source.
            _mode.InitialValueChanged += OnModeShown;
            _mode.ValueChanged += OnModeShown;
            // Setting a control here fires its own change handler, which writes the same value
            // back to Value.
            _useG2Extended.InitialValueChanged += (s, e) => chkG2Extended.Checked = _useG2Extended.Value;
            _useGlonass.InitialValueChanged += (s, e) => chkGlonass.Checked = _useGlonass.Value;
            _primaryLink.InitialValueChanged += (s, e) => cmbPrimaryLink.SelectedValue = _primaryLink.Value;
            // Any of the four values changing ends in RaiseDataChangedEvent.
            _mode.ValueChanged += OnValueChanged;
            _useG2Extended.ValueChanged += OnValueChanged;
            _useGlonass.ValueChanged += OnValueChanged;
            _primaryLink.ValueChanged += OnValueChanged;
        }

        public DirtyValue<HpXpG2Mode> Mode { get { return _mode; } }
        public DirtyValue<bool> UseG2Extended { get { return _useG2Extended; } }
        public DirtyValue<bool> UseGlonass { get { return _useGlonass; } }
        public DirtyValue<int> PrimaryLink { get { return _primaryLink; } }

        public bool FeatureEnabled
        {
            // Disabling the group disables every control in it, including the advanced-mode label,
            // which then takes no clicks.
            get { return grpHpXpG2.Enabled; }
            set { grpHpXpG2.Enabled = value; }
        }

        public IDictionary<int, string> DgnssLinksDataSource
        {
            // ToList turns the dictionary into KeyValuePair items, so DisplayMember "Value" shows
            // the text and ValueMember "Key" yields the int key. A null dictionary makes ToList
            // throw ArgumentNullException.
            set { cmbPrimaryLink.DataSource = value.ToList(); }
        }

        public bool G2ModeVisible
        {
            get { return _g2ModeVisible; }
            set { chkG2Extended.Visible = _g2ModeVisible = value; }
        }

        public bool UseGlonassVisible
        {
            get { return _useGlonassVisible; }
            set { chkGlonass.Visible = _useGlonassVisible = value; }
        }

        public bool PrimaryLinkVisible
        {
            get { return _primaryLinkVisible; }
            set { lblPrimaryLink.Visible = cmbPrimaryLink.Visible = _primaryLinkVisible = value; }
        }

        /// <summary>
        /// Puts a check box at x = 16 at the given top inside the group. The tops 20, 46 and 72
        /// stack the three check boxes.
        /// </summary>
        private CaldeviaCheckBox AddCheck(string text, int top)
        {
            CaldeviaCheckBox check = new CaldeviaCheckBox();
            check.Text = text;
            check.Location = new Point(16, top);
            check.Size = new Size(250, 20);
            grpHpXpG2.Controls.Add(check);
            return check;
        }

        private void OnModeShown(object sender, EventArgs e)
        {
            // For example, Normal gives advanced false: the label is hidden and the check box is
            // shown and checked. Any mode other than Off or Normal shows the label and hides the
            // check box, leaving its Checked as it was.
            bool advanced = _mode.Value != HpXpG2Mode.Off && _mode.Value != HpXpG2Mode.Normal;
            lblAdvancedMode.Visible = advanced;
            chkEnabled.Visible = !advanced;
            if (!advanced)
            {
                chkEnabled.Checked = _mode.Value == HpXpG2Mode.Normal;
            }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
