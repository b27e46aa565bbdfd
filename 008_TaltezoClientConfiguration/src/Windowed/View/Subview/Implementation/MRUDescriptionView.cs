/*
 * Holds the MRU annotation in one multiline text box. Annotation reads and writes the box text
 * directly, and every text change, including one from the setter, raises the base view's
 * data-changed event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Edits the MRU's annotation text.
    /// </summary>
    public class MRUDescriptionView : BaseView, IMRUDescriptionView
    {
        private CaldeviaGroupBox grpDescription;
        private CaldeviaTextBox tbAnnotation;

        public MRUDescriptionView() : base()
        {
            tbAnnotation = new CaldeviaTextBox();
            tbAnnotation.Multiline = true;
            tbAnnotation.Location = new Point(12, 20);
            tbAnnotation.Size = new Size(320, 80);
            // TextChanged fires on each keystroke, so the data-changed event is raised once per
            // character typed.
            tbAnnotation.TextChanged += OnAnnotationChanged;
            grpDescription = new CaldeviaGroupBox();
            grpDescription.Text = "MRU description";
            grpDescription.Location = new Point(0, 3);
            grpDescription.Size = new Size(344, 112);
            grpDescription.Controls.Add(tbAnnotation);
            Controls.Add(grpDescription);
            Size = new Size(353, 135);
        }

        public string Annotation
        {
            get { return tbAnnotation.Text; }
            set { tbAnnotation.Text = value; }
        }

        private void OnAnnotationChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
