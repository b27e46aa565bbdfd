/*
 * Shows the GLONASS use for RTK as a fixed three-entry drop-down list and reports user choices
 * through SelectedOptionChanged. The item index is cast to and from RtkGlonassOption, so the items
 * must stay in the enum's order.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common.Controls
{
    /// <summary>
    /// Selects how GLONASS is used in the RTK solution (<see cref="RtkGlonassOption"/>): a label and a list.
    /// </summary>
    public class GlonassOption : UserControl
    {
        private readonly CaldeviaLabel _label;
        private readonly ComboBox _options;

        public event EventHandler SelectedOptionChanged;

        public GlonassOption()
        {
            _label = new CaldeviaLabel();
            _label.Text = "GLONASS";
            _label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _label.Dock = DockStyle.Left;
            _label.Width = 100;
            _options = new ComboBox();
            _options.DropDownStyle = ComboBoxStyle.DropDownList;
            _options.Dock = DockStyle.Fill;
            _options.Items.Add("Off");
            _options.Items.Add("Use for RTK and float");
            _options.Items.Add("Use for float");
            // Off is the start value; the handler is attached afterwards, so this selection raises
            // nothing.
            _options.SelectedIndex = (int)RtkGlonassOption.Off;
            _options.SelectedIndexChanged += OnSelectedIndexChanged;
            // The fill-docked list is added before the left-docked label, so docking gives the
            // label its 100 pixels first and the list takes the rest.
            Controls.Add(_options);
            Controls.Add(_label);
        }

        /// <summary>
        /// The option shown; setting it does not raise <see cref="SelectedOptionChanged"/>.
        /// </summary>
        public RtkGlonassOption SelectedOption
        {
            get { return (RtkGlonassOption)_options.SelectedIndex; }
            set
            {
                // Detaching the handler keeps selections set in code silent; a value outside the
                // three indices makes the ComboBox throw.
                _options.SelectedIndexChanged -= OnSelectedIndexChanged;
                _options.SelectedIndex = (int)value;
                _options.SelectedIndexChanged += OnSelectedIndexChanged;
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedOptionChanged != null)
            {
                SelectedOptionChanged(this, e);
            }
        }
    }
}
