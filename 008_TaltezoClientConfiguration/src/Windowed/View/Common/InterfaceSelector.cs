/*
 * Lists the given interfaces by DisplayName in a dialog and preselects the first. OK or a double
 * click raises InterfaceSelected with the name of the selected interface and closes the dialog
 * with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// Lets the user pick one of the given interfaces; OK raises InterfaceSelected with the interface
    /// name and closes the dialog.
    /// </summary>
    public class InterfaceSelector : DialogBox
    {
        private readonly CaldeviaListBox _list = new CaldeviaListBox();

        public event EventHandler<ConfigurationPropertiesChangedEventArgs> InterfaceSelected;

        public InterfaceSelector(List<SharedProperties> interfaces)
        {
            Title = "Select interface";
            Size = new Size(320, 300);
            _list.DisplayMember = "DisplayName";
            _list.Location = new Point(10, TitleBarHeight + 5);
            // The list leaves 60 pixels at the bottom for the OK button, which sits 50 pixels
            // above the bottom of the client area.
            _list.Size = new Size(ClientSize.Width - 20, ClientSize.Height - TitleBarHeight - 60);
            foreach (SharedProperties item in interfaces)
                _list.Items.Add(item);
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
            var ok = new CaldeviaButton { Text = "OK", Size = new Size(80, 28), Location = new Point(ClientSize.Width - 90, ClientSize.Height - 50) };
            ok.Click += OnOk;
            _list.DoubleClick += OnOk;
            Controls.Add(_list);
            Controls.Add(ok);
        }

        private void OnOk(object sender, EventArgs e)
        {
            var selected = _list.SelectedItem as SharedProperties;
            var handler = InterfaceSelected;
            // With no selection nothing is raised, but the dialog still closes as OK.
            if (selected != null && handler != null)
                handler(this, new ConfigurationPropertiesChangedEventArgs(selected.InterfaceName));
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
