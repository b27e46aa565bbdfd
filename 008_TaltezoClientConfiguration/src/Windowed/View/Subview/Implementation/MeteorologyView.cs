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
            AddLabel("Wind observation period", 22);
            cmbWindPeriod = new CaldeviaComboBox();
            cmbWindPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbWindPeriod.DisplayMember = "Key";
            cmbWindPeriod.ValueMember = "Value";
            cmbWindPeriod.Location = new Point(170, 19);
            cmbWindPeriod.Size = new Size(110, 21);
            cmbWindPeriod.SelectedIndexChanged += OnDataFieldChanged;
            grpMeteorology.Controls.Add(cmbWindPeriod);
            AddLabel("Pressure helideck offset", 50);
            tbPressureOffset = AddText(47);
            AddLabel("Pressure MSL to helideck", 78);
            tbPressureMslToHelideck = AddText(75);
            Controls.Add(grpMeteorology);
            Size = new Size(353, 135);
        }

        public IDictionary<string, TimeSpan> WindObservationPeriodSet
        {
            set { cmbWindPeriod.DataSource = value.ToList(); }
        }

        public TimeSpan WindObservationPeriod
        {
            get { return (TimeSpan)cmbWindPeriod.SelectedValue; }
            set { cmbWindPeriod.SelectedValue = value; }
        }

        public double PressureHelideckOffset
        {
            get { return ENFormat.StringToDouble(tbPressureOffset.Text); }
            set { tbPressureOffset.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        public double PressureMSLToHelideck
        {
            get { return ENFormat.StringToDouble(tbPressureMslToHelideck.Text); }
            set { tbPressureMslToHelideck.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        private CaldeviaTextBox AddText(int top)
        {
            CaldeviaTextBox text = new CaldeviaTextBox();
            text.Location = new Point(170, top);
            text.Size = new Size(70, 21);
            text.TextChanged += OnDataFieldChanged;
            grpMeteorology.Controls.Add(text);
            return text;
        }

        private void AddLabel(string text, int top)
        {
            CaldeviaLabel label = new CaldeviaLabel();
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Location = new Point(16, top);
            label.Size = new Size(150, 15);
            grpMeteorology.Controls.Add(label);
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
