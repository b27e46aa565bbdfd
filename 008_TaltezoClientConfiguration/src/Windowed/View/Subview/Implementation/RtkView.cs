/*
 * Lets the user pick the RTK search mode and the GLONASS option, holding each in a DirtyValue that
 * is both the view's public state and the link to its controls. Loading runs one way: when a
 * DirtyValue's InitialValueChanged fires, the matching control is set from its Value. Editing runs
 * the other way: the control's change handler writes Value, and each ValueChanged on either
 * DirtyValue becomes the base view's data changed event. Three flags show or hide parts of the
 * group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Common.Controls;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// RTK options: the ambiguity search mode and the use of GLONASS.
    /// </summary>
    public class RtkView : BaseView, IRtkView
    {
        /// <summary>
        /// Handed out through SearchMode, so the caller reads and writes the mode on the same
        /// instance that the combo box is wired to.
        /// </summary>
        private readonly DirtyValue<RtkSearchMode> _searchMode = new DirtyValue<RtkSearchMode>();
        private readonly DirtyValue<RtkGlonassOption> _glonassOption = new DirtyValue<RtkGlonassOption>();

        private CaldeviaGroupBox grpRtk;
        private CaldeviaLabel lblSearchMode;
        private CaldeviaComboBox cmbSearchMode;
        private GlonassOption glonassOption;
        private CaldeviaLabel lblNoOptions;

        public RtkView() : base()
        {
            grpRtk = new CaldeviaGroupBox();
            grpRtk.Text = "RTK";
            grpRtk.Location = new Point(0, 3);
            grpRtk.Size = new Size(300, 85);
            lblSearchMode = new CaldeviaLabel();
            lblSearchMode.Text = "Search mode";
            lblSearchMode.TextAlign = ContentAlignment.MiddleLeft;
            lblSearchMode.Location = new Point(4, 22);
            lblSearchMode.Size = new Size(96, 15);
            cmbSearchMode = new CaldeviaComboBox();
            cmbSearchMode.Name = "cmbSearchMode";
            cmbSearchMode.DropDownStyle = ComboBoxStyle.DropDownList;
            // The items are boxed enum values, so SelectedItem is an RtkSearchMode in both
            // directions, and selecting by a value finds the item through enum equality.
            cmbSearchMode.Items.AddRange(new object[] { RtkSearchMode.SAFE, RtkSearchMode.NORMAL, RtkSearchMode.FAST });
            cmbSearchMode.Location = new Point(104, 19);
            cmbSearchMode.Size = new Size(120, 21);
            // User and code selections alike land in _searchMode.Value; the subscriptions at the
            // end of the constructor turn its ValueChanged into the data changed event.
            cmbSearchMode.SelectedIndexChanged += (s, e) => _searchMode.Value = (RtkSearchMode)cmbSearchMode.SelectedItem;
            glonassOption = new GlonassOption();
            glonassOption.Location = new Point(4, 47);
            glonassOption.Size = new Size(282, 23);
            glonassOption.SelectedOptionChanged += (s, e) => _glonassOption.Value = glonassOption.SelectedOption;
            // Placed at the same spot as glonassOption (4, 47) and hidden at first, so showing it
            // while SupportsGlonassRTK is true draws the two over each other.
            lblNoOptions = new CaldeviaLabel();
            lblNoOptions.Text = "No RTK options for this receiver";
            lblNoOptions.Location = new Point(4, 47);
            lblNoOptions.Size = new Size(282, 20);
            lblNoOptions.Visible = false;
            grpRtk.Controls.AddRange(new Control[] { lblSearchMode, cmbSearchMode, glonassOption, lblNoOptions });
            Controls.Add(grpRtk);
            Size = new Size(353, 135);

            // Subscribed after the controls exist, so an initial value can be pushed into them; if
            // the selection actually changes, the control's own handler above then writes the same
            // value back into Value.
            _searchMode.InitialValueChanged += (s, e) => cmbSearchMode.SelectedItem = _searchMode.Value;
            _glonassOption.InitialValueChanged += (s, e) => glonassOption.SelectedOption = _glonassOption.Value;
            _searchMode.ValueChanged += OnValueChanged;
            _glonassOption.ValueChanged += OnValueChanged;
        }

        public DirtyValue<RtkSearchMode> SearchMode { get { return _searchMode; } }

        public DirtyValue<RtkGlonassOption> GlonassOption { get { return _glonassOption; } }

        // Kept apart from the controls' Visible, which reads false while the view itself is hidden.
        private bool _showNoOptions, _supportsGlonassRtk = true, _showSearchMode = true;

        public bool ShowNoOptions
        {
            get { return _showNoOptions; }
            set { lblNoOptions.Visible = _showNoOptions = value; }
        }

        public bool SupportsGlonassRTK
        {
            get { return _supportsGlonassRtk; }
            // Shows or hides only the GLONASS selector; the search mode row above it is governed
            // separately by ShowSearchMode.
            set { glonassOption.Visible = _supportsGlonassRtk = value; }
        }

        public bool ShowSearchMode
        {
            get { return _showSearchMode; }
            // The chained assignment runs right to left, so the flag, the combo and its label all
            // take the same value and the mode row is shown or hidden as one.
            set { lblSearchMode.Visible = cmbSearchMode.Visible = _showSearchMode = value; }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
