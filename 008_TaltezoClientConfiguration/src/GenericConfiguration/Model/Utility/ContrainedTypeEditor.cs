/*
 * Property-grid drop-down editor that limits a ConstrainedType value to one of its Constraints.
 * EditValue gets the Windows Forms editor service, fills a list with the constraints, preselects
 * the current value and shows the list as a drop-down. A selection change runs
 * OnSelectedIndexChanged, which closes the drop-down through the shared edSvc field. The selection
 * is then written back to the value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.Utility
{
    internal class ContrainedTypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Exact type match, so values of any other type are returned unchanged.
            if(value.GetType() != typeof(ConstrainedType))
            {
                return value;
            }

            // Cleared so a service from an earlier edit is not reused.
            edSvc = null;
            if (provider != null)
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            }

            if (edSvc != null)
            {
                ConstrainedType typedValue = (ConstrainedType)value;
                using (CaldeviaListBox list = new CaldeviaListBox())
                {
                    list.BorderStyle = BorderStyle.None;
                    list.ScrollAlwaysVisible = false;
                    list.SelectedIndexChanged += OnSelectedIndexChanged;
                    list.Items.AddRange(typedValue.Constraints);
                    // FirstOrDefault yields null when no constraint equals the current value,
                    // leaving nothing selected.
                    list.SelectedItem = typedValue.Constraints.FirstOrDefault(candidate => candidate.Equals(typedValue.Value));
                    // Adds one spare row, e.g. 3 items of height 13 give 52.
                    int listHeight = list.Items.Count * list.ItemHeight + list.ItemHeight;
                    // Only shrinks the list, never grows it.
                    if (list.Height > listHeight) list.Height = listHeight;
                    
                    // Blocks until the drop-down closes.
                    edSvc.DropDownControl(list);
                    // Writes the selection into the same instance that is returned.
                    typedValue.Value = list.SelectedItem;
                }

                return typedValue;
            }
            return value;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (edSvc != null) edSvc.CloseDropDown();
        }
    }
}
