/*
 * A drop-down-list editor that, when validated, passes its selected item's text and the assigned
 * view object to a callback; pressing Enter moves focus to the parent, so the combo loses focus
 * and validation, with it the callback, runs.
 */
using System;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.Control
{
    public class GridValueComboBoxEditor : ComboBox, IGridValueEditor
    {
        private EditorSuccess _callback;
        private IConfigurationViewObject _viewObject;

        public GridValueComboBoxEditor()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public EditorSuccess Callback
        {
            set { _callback = value; }
        }

        public IConfigurationViewObject ViewObject
        {
            protected get { return _viewObject; }
            set { _viewObject = value; }
        }

        protected override void OnValidated(EventArgs e)
        {
            if (_callback != null)
            {
                // With nothing selected no callback is made.
                if (SelectedItem != null)
                {
                    _callback(SelectedItem.ToString(), ViewObject);
                }
            }
            base.OnValidated(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Return)
            {
                Parent.Focus();
            }
        }
    }
}
