using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Adds a labelled row (label, then an edit field at <c>fieldLeft</c>) to a group of the views that build their
    /// controls in code.
    /// </summary>
    internal static class ViewRows
    {
        public static void AddLabel(Control group, string text, int top, int width)
        {
            CaldeviaLabel label = new CaldeviaLabel();
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Location = new Point(16, top);
            label.Size = new Size(width, 15);
            group.Controls.Add(label);
        }

        public static CaldeviaTextBox AddText(Control group, string text, int top, int fieldLeft, int width, EventHandler changed)
        {
            AddLabel(group, text, top, fieldLeft - 20);
            CaldeviaTextBox field = new CaldeviaTextBox();
            field.Location = new Point(fieldLeft, top - 3);
            field.Size = new Size(width, 21);
            field.TextChanged += changed;
            group.Controls.Add(field);
            return field;
        }
    }
}
