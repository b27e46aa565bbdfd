/*
 * Edits the METAR location code in one text box capped at four characters. MetarLocation reads and
 * writes the text directly, and every change raises the base view's data-changed event.
 */
using System;
using System.Drawing;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The METAR location code (ICAO station) whose weather reports are used.
    /// </summary>
    public class MetarLocationView : BaseView, IMetarLocationView
    {
        private CaldeviaGroupBox grpMetar;
        private CaldeviaTextBox tbLocation;

        public MetarLocationView() : base()
        {
            grpMetar = new CaldeviaGroupBox();
            grpMetar.Text = "METAR";
            grpMetar.Location = new Point(0, 3);
            grpMetar.Size = new Size(260, 55);
            tbLocation = ViewRows.AddText(grpMetar, "Location code", 22, 130, 60, OnDataFieldChanged);
            // MaxLength limits only what is typed. Text assigned through MetarLocation is not cut
            // to four characters.
            tbLocation.MaxLength = 4;
            Controls.Add(grpMetar);
            Size = new Size(353, 135);
        }

        public string MetarLocation
        {
            get { return tbLocation.Text; }
            set { tbLocation.Text = value; }
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
