/*
 * Shows a wind observation period combo box and two pressure text boxes. The properties convert
 * directly between the controls and the values, with no stored copy. WindObservationPeriodSet must
 * be set before WindObservationPeriod, because the period is selected by its TimeSpan within that
 * list. Every control change raises the base view's data-changed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Meteorology set-up: the wind observation period and the pressure corrections to the helideck.
    /// </summary>
    public class MeteorologyView : BaseView, IMeteorologyView
    {
        private CaldeviaGroupBox grpMeteorology;
        private CaldeviaComboBox cmbWindPeriod;
        private CaldeviaTextBox tbPressureOffset;
        private CaldeviaTextBox tbPressureMslToHelideck;

        public MeteorologyView() : base()
        {
            grpMeteorology = new CaldeviaGroupBox();
            grpMeteorology.Text = "Meteorology";
            grpMeteorology.Location = new Point(0, 3);
            grpMeteorology.Size = new Size(300, 110);
            ViewRows.AddLabel(grpMeteorology, "Wind observation period", 22, 150);
            cmbWindPeriod = new CaldeviaComboBox();
            cmbWindPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
            // The dictionary here maps a label to a TimeSpan, so the Key text is shown and the
            // TimeSpan is the selected value.
            cmbWindPeriod.DisplayMember = "Key";
            cmbWindPeriod.ValueMember = "Value";
            cmbWindPeriod.Location = new Point(170, 19);
            cmbWindPeriod.Size = new Size(110, 21);
            cmbWindPeriod.SelectedIndexChanged += OnDataFieldChanged;
            grpMeteorology.Controls.Add(cmbWindPeriod);
            tbPressureOffset = ViewRows.AddText(grpMeteorology, "Pressure helideck offset", 50, 170, 70, OnDataFieldChanged);
            tbPressureMslToHelideck = ViewRows.AddText(grpMeteorology, "Pressure MSL to helideck", 78, 170, 70, OnDataFieldChanged);
            Controls.Add(grpMeteorology);
            Size = new Size(353, 135);
        }

        public IDictionary<string, TimeSpan> WindObservationPeriodSet
        {
            // ToList turns the dictionary into the KeyValuePair items the combo box binds to.
            set { cmbWindPeriod.DataSource = value.ToList(); }
        }

        public TimeSpan WindObservationPeriod
        {
            // With no selection, SelectedValue is null, and unboxing it to TimeSpan throws
            // NullReferenceException.
            get { return (TimeSpan)cmbWindPeriod.SelectedValue; }
            set { cmbWindPeriod.SelectedValue = value; }
        }

        public double PressureHelideckOffset
        {
            get { return ENFormat.StringToDouble(tbPressureOffset.Text); }
            // The value is written with one decimal, so 1.26 shows as "1.3" and reads back as 1.3.
            set { tbPressureOffset.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        public double PressureMSLToHelideck
        {
            get { return ENFormat.StringToDouble(tbPressureMslToHelideck.Text); }
            set { tbPressureMslToHelideck.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
