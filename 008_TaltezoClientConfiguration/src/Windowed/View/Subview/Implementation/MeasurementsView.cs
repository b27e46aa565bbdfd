/*
 * Edits the VMS measurements in a grid with one row per observation, where each row's Tag holds
 * the model object that row edits. InitializeItems needs SensorRules and MaxMeasurements set
 * first. It fills the combo columns' name lists, keeps key-to-name dictionaries, then adds a row
 * for a clone of each observation. A cell edit maps the chosen names back to keys and writes every
 * field into the Tag object. Add and Delete go through the NewObservationVariable and
 * DeletedObservationVariable events, and Measurements returns the Tag objects in grid order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// VMS measurements: the statistics window and one row per measurement (sensor, location, variable,
    /// statistic, warning and alarm limits); Add takes a free measurement slot, Delete frees the selected one.
    /// </summary>
    public class MeasurementsView : BaseView, IMeasurementsView
    {
        private readonly DirtyValue<int> _statisticsWindow = new DirtyValue<int>();
        private ISensorRules _sensorRules;
        /// <summary>
        /// These map keys to the names shown in the combo cells. Names are looked up in reverse
        /// with First, so two entries with the same name in one column resolve to the first key.
        /// </summary>
        private readonly Dictionary<uint, string> _sensorNames = new Dictionary<uint, string>();
        private readonly Dictionary<uint, string> _locationNames = new Dictionary<uint, string>();
        private readonly Dictionary<ushort, string> _variableNames = new Dictionary<ushort, string>();

        private CaldeviaGroupBox grpMeasurements;
        private CaldeviaTextBox txtStatisticsWindow;
        private DataGridView gridMeasurements;
        private CaldeviaButton btnAdd;
        private CaldeviaButton btnDelete;

        public event EventHandler<ObservationVariableEventArgs> NewObservationVariable;
        public event EventHandler<ObservationVariableEventArgs> DeletedObservationVariable;

        public MeasurementsView() : base()
        {
            grpMeasurements = new CaldeviaGroupBox();
            grpMeasurements.Text = "Measurements";
            grpMeasurements.Location = new Point(0, 3);
            grpMeasurements.Size = new Size(760, 300);
            txtStatisticsWindow = ViewRows.AddText(grpMeasurements, "Statistics window [s]", 24, 150, 80, OnStatisticsWindowTextChanged);
            gridMeasurements = new DataGridView();
            gridMeasurements.Location = new Point(16, 50);
            gridMeasurements.Size = new Size(730, 205);
            // Rows are added and removed only through the Add and Delete buttons.
            gridMeasurements.AllowUserToAddRows = false;
            gridMeasurements.AllowUserToDeleteRows = false;
            gridMeasurements.RowHeadersVisible = false;
            gridMeasurements.Columns.Add("OvIndex", "Measurement");
            gridMeasurements.Columns[0].ReadOnly = true;
            foreach (string header in new[] { "Sensor", "Location", "Variable", "Statistic" })
            {
                DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
                column.Name = header;
                column.HeaderText = header;
                gridMeasurements.Columns.Add(column);
            }
            foreach (string header in new[] { "Warning min", "Warning max", "Alarm min", "Alarm max" })
            {
                gridMeasurements.Columns.Add(header.Replace(" ", String.Empty), header);
            }
            gridMeasurements.CellEndEdit += OnCellEndEdit;
            grpMeasurements.Controls.Add(gridMeasurements);
            btnAdd = new CaldeviaButton();
            btnAdd.Name = "btnAdd";
            btnAdd.Text = "Add";
            btnAdd.Location = new Point(16, 265);
            btnAdd.Click += OnAddClick;
            grpMeasurements.Controls.Add(btnAdd);
            btnDelete = new CaldeviaButton();
            btnDelete.Text = "Delete";
            btnDelete.Location = new Point(100, 265);
            btnDelete.Click += OnDeleteClick;
            grpMeasurements.Controls.Add(btnDelete);
            Controls.Add(grpMeasurements);
            Size = new Size(770, 310);

            // Setting the text fires OnStatisticsWindowTextChanged, which writes the same number
            // back to Value.
            _statisticsWindow.InitialValueChanged += (s, e) => txtStatisticsWindow.Text = _statisticsWindow.Value.ToString(ENFormat.FrameworkCulture);
            _statisticsWindow.ValueChanged += (s, e) => RaiseDataChangedEvent();
        }

        public IEnumerable<IObservationVariableModelObject> Measurements
        {
            get { return gridMeasurements.Rows.Cast<DataGridViewRow>().Select(row => (IObservationVariableModelObject)row.Tag).ToList(); }
        }

        public DirtyValue<int> StatisticsWindow { get { return _statisticsWindow; } }

        public ISensorRules SensorRules { set { _sensorRules = value; } }

        public int MaxMeasurements { get; set; }

        public void InitializeItems(IEnumerable<SensorModelObject> sensors, IEnumerable<LocationModelObject> locations, IEnumerable<IObservationVariableModelObject> observations)
        {
            // Starts from the variables supported for motion sensors, then adds any variable
            // already used by an observation and not yet listed, so every existing row's variable
            // has a name. ToDictionary below throws if two variables, sensors or locations share a
            // key.
            List<ISensorVariable> variables = _sensorRules.SupportedVariables(SensorClass.Motion).ToList();
            variables.AddRange(observations.Select(o => o.Variable).Where(v => v != null && !variables.Contains(v)));
            Fill("Sensor", _sensorNames, sensors.ToDictionary(s => s.Index, s => s.Name));
            Fill("Location", _locationNames, locations.ToDictionary(l => l.Index, l => l.Name));
            Fill("Variable", _variableNames, variables.ToDictionary(v => v.Id, v => v.Name));
            // Statistics are listed by their enum names, which OnCellEndEdit turns back into
            // values with Enum.Parse.
            Items("Statistic").Items.AddRange(Enum.GetNames(typeof(StatisticType)));
            gridMeasurements.Rows.Clear();
            foreach (IObservationVariableModelObject observation in observations)
            {
                // Rows edit clones, so the observation objects passed in stay as they were.
                AddRow((IObservationVariableModelObject)observation.Clone());
            }
            // For example, with MaxMeasurements 8 and 8 rows, Add is disabled.
            btnAdd.Enabled = gridMeasurements.Rows.Count < MaxMeasurements;
        }

        private DataGridViewComboBoxColumn Items(string column)
        {
            return (DataGridViewComboBoxColumn)gridMeasurements.Columns[column];
        }

        /// <summary>The column offers the names; the cells hold names, mapped back to their keys on edit.</summary>
        private void Fill<T>(string column, Dictionary<T, string> names, IDictionary<T, string> items)
        {
            names.Clear();
            Items(column).Items.Clear();
            foreach (KeyValuePair<T, string> item in items)
            {
                names.Add(item.Key, item.Value);
                Items(column).Items.Add(item.Value);
            }
        }

        private void AddRow(IObservationVariableModelObject observation)
        {
            // The name lookups throw KeyNotFoundException if an observation's sensor, location or
            // variable is not in the lists filled above. A null variable leaves the cell empty.
            int index = gridMeasurements.Rows.Add(observation.OvIndex, _sensorNames[observation.SensorIndex], _locationNames[observation.LocationIndex],
                observation.Variable == null ? null : _variableNames[observation.Variable.Id], observation.StatisticType.ToString(),
                observation.WarningLimit.Minimum, observation.WarningLimit.Maximum, observation.AlarmLimit.Minimum, observation.AlarmLimit.Maximum);
            gridMeasurements.Rows[index].Tag = observation;
        }

        private double Number(DataGridViewRow row, int column)
        {
            // Turns the cell value into a string in the framework culture, then reads it with
            // ENFormat.StringToDouble.
            return ENFormat.StringToDouble(Convert.ToString(row.Cells[column].Value, ENFormat.FrameworkCulture));
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = gridMeasurements.Rows[e.RowIndex];
            IObservationVariableModelObject observation = (IObservationVariableModelObject)row.Tag;
            // Every edit rewrites all fields of the row's object, not just the edited cell. First
            // throws InvalidOperationException if a cell's name is not in its dictionary.
            observation.SensorIndex = _sensorNames.First(n => n.Value == (string)row.Cells[1].Value).Key;
            observation.LocationIndex = _locationNames.First(n => n.Value == (string)row.Cells[2].Value).Key;
            // A row with an empty variable cell keeps the object's current Variable.
            if (row.Cells[3].Value != null)
                observation.Variable = SensorVariableMapper.GetVariable(_variableNames.First(n => n.Value == (string)row.Cells[3].Value).Key);
            observation.StatisticType = (StatisticType)Enum.Parse(typeof(StatisticType), (string)row.Cells[4].Value);
            observation.WarningLimit = new MinMaxValue<double>(Number(row, 5), Number(row, 6));
            observation.AlarmLimit = new MinMaxValue<double>(Number(row, 7), Number(row, 8));
            RaiseDataChangedEvent();
        }

        private void OnStatisticsWindowTextChanged(object sender, EventArgs e)
        {
            int seconds;
            // Text that is not an integer leaves the value unchanged. For example, "60" sets 60
            // and "60a" keeps the last number.
            if (int.TryParse(txtStatisticsWindow.Text, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out seconds))
                _statisticsWindow.Value = seconds;
        }

        private void OnAddClick(object sender, EventArgs e)
        {
            // The handler is expected to fill args.Observation. With no subscriber, or a null
            // Observation, nothing is added.
            ObservationVariableEventArgs args = new ObservationVariableEventArgs();
            if (NewObservationVariable != null)
                NewObservationVariable(this, args);
            if (args.Observation == null)
                return;
            // A clone of the supplied observation is added and marked enabled.
            IObservationVariableModelObject observation = (IObservationVariableModelObject)args.Observation.Clone();
            observation.Enabled = true;
            AddRow(observation);
            btnAdd.Enabled = gridMeasurements.Rows.Count < MaxMeasurements;
            RaiseDataChangedEvent();
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            if (gridMeasurements.CurrentRow == null)
                return;
            DataGridViewRow row = gridMeasurements.CurrentRow;
            // The row's object is reported before the row is removed. Add is then re-enabled,
            // since the count has dropped.
            if (DeletedObservationVariable != null)
                DeletedObservationVariable(this, new ObservationVariableEventArgs { Observation = (IObservationVariableModelObject)row.Tag });
            gridMeasurements.Rows.Remove(row);
            btnAdd.Enabled = true;
            RaiseDataChangedEvent();
        }
    }
}
