/*
 * Loads a monitoring point's measurements into a grid of variable, statistic, warning and alarm,
 * and lets the user add, edit and delete rows up to a maximum. On OK, every row is checked before
 * anything is written. Each loaded row carries its measurement ID in Tag; OK uses it to tell
 * updated rows from new ones and to find measurements to delete. Variables are kept by name in the
 * grid and mapped back to ISensorVariable objects through _variables. Cancel closes without
 * touching the attachment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.Services.i18n;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.VMS
{
    /// <summary>
    /// Edits the measurements of a monitoring point: one row per measured variable of its sensor, with
    /// the statistic, the warning and the alarm threshold. OK writes the rows back into the point's
    /// attachment (added, changed and removed measurements).
    /// </summary>
    public class MPThresholdDialog : DialogBox
    {
        private readonly IMonitoringPointViewObject _monitoringPoint;
        /// <summary>
        /// Null when the point's attachment is not a MonitoringPointAttachmentViewObject; the grid
        /// then starts empty and OK changes nothing.
        /// </summary>
        private readonly MonitoringPointAttachmentViewObject _attachment;
        private readonly int _maxMeasurements;
        private readonly bool _statisticsDisabled;
        private readonly DataGridView _grid = new DataGridView();
        private readonly DataGridViewComboBoxColumn _variableColumn = new DataGridViewComboBoxColumn();
        private readonly DataGridViewComboBoxColumn _statisticColumn = new DataGridViewComboBoxColumn();
        private readonly DataGridViewTextBoxColumn _warningColumn = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn _alarmColumn = new DataGridViewTextBoxColumn();
        private readonly CaldeviaLabel _message = new CaldeviaLabel();
        /// <summary>
        /// The sensor type's variables in mapper order; both the variable column's names and OK's
        /// name lookup come from this list.
        /// </summary>
        private readonly List<ISensorVariable> _variables;

        public MPThresholdDialog(IMonitoringPointViewObject monitoringPoint, int maxMeasurements, bool statisticsDisabled)
        {
            _monitoringPoint = monitoringPoint;
            _attachment = monitoringPoint.Attachment as MonitoringPointAttachmentViewObject;
            _maxMeasurements = maxMeasurements;
            _statisticsDisabled = statisticsDisabled;
            _variables = new List<ISensorVariable>(SensorVariableMapper.GetVariables(monitoringPoint.Sensor.SensorType));

            Title = "Thresholds of " + monitoringPoint.Name;
            Size = new Size(620, 380);

            _variableColumn.HeaderText = "Variable";
            // The cell holds the variable's name: Mono's grid cell keeps the item's text, not a value member.
            _variableColumn.DataSource = _variables.Select(v => v.Name).ToList();
            _statisticColumn.HeaderText = "Value";
            _statisticColumn.ValueType = typeof(StatisticType);
            // Undefined is left out so it cannot be chosen.
            _statisticColumn.DataSource = Enum.GetValues(typeof(StatisticType)).Cast<StatisticType>().Where(s => s != StatisticType.Undefined).ToList();
            // With statistics disabled, the user cannot change the statistic, and new rows default
            // to RealTime.
            _statisticColumn.ReadOnly = statisticsDisabled;
            _warningColumn.HeaderText = "Warning";
            _alarmColumn.HeaderText = "Alarm";
            _grid.Columns.AddRange(new DataGridViewColumn[] { _variableColumn, _statisticColumn, _warningColumn, _alarmColumn });
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.Location = new Point(10, TitleBarHeight + 5);
            _grid.Size = new Size(ClientSize.Width - 20, ClientSize.Height - TitleBarHeight - 90);
            _grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Rows.Count includes the empty new-row line. With a maximum of 3, two data rows plus
            // that line make 3 and adding stays on; a third data row makes 4 and turns adding off,
            // so at most 3 rows can be entered.
            _grid.UserAddedRow += (s, e) => _grid.AllowUserToAddRows = _grid.Rows.Count <= _maxMeasurements;
            // A deletion always leaves room below the maximum, so adding is switched back on.
            _grid.UserDeletedRow += (s, e) => _grid.AllowUserToAddRows = true;
            _grid.DefaultValuesNeeded += (s, e) =>
            {
                e.Row.Cells[1].Value = _statisticsDisabled ? StatisticType.RealTime : StatisticType.Max;
                // Warning and alarm start at zero, in the same "0.00" text form that the loaded
                // rows use.
                e.Row.Cells[2].Value = e.Row.Cells[3].Value = ENFormat.DoubleToString(0.0, "0.00");
            };
            // Grid data errors, such as a cell value missing from its combo list, are swallowed
            // instead of thrown.
            _grid.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(_grid);

            _message.Location = new Point(10, ClientSize.Height - 80);
            _message.AutoSize = true;
            _message.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(_message);

            var ok = new CaldeviaButton { Text = "OK", Size = new Size(80, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancel = new CaldeviaButton { Text = "Cancel", Size = new Size(80, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            cancel.Location = new Point(ClientSize.Width - 90, ClientSize.Height - 55);
            ok.Location = new Point(cancel.Left - 90, cancel.Top);
            ok.Click += OnOk;
            cancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            Controls.Add(ok);
            Controls.Add(cancel);

            if (_attachment != null)
            {
                // Ordered by ID so the rows appear in a stable order; a measurement without a
                // variable gets an empty variable cell, which OK rejects until a variable is
                // chosen.
                foreach (IMonitoringObservationPointViewObject m in _attachment.Measurements.OrderBy(m => m.ID))
                {
                    int row = _grid.Rows.Add(m.Variable != null ? m.Variable.Name : null, m.ValueType,
                                             ENFormat.DoubleToString(m.WarningValue, "0.00"), ENFormat.DoubleToString(m.AlarmValue, "0.00"));
                    // The ID in Tag marks the row as an existing measurement; rows the user adds
                    // have no Tag.
                    _grid.Rows[row].Tag = m.ID;
                }
            }
            // Applies the same count test as the UserAddedRow handler, now to the loaded rows.
            _grid.AllowUserToAddRows = _grid.Rows.Count <= _maxMeasurements;
        }

        /// <summary>
        /// Every row needs a variable and two numbers; each variable and statistic pair may stand once.
        /// </summary>
        private void OnOk(object sender, EventArgs e)
        {
            var rows = new List<DataGridViewRow>();
            var pairs = new HashSet<string>();
            foreach (DataGridViewRow row in _grid.Rows)
            {
                // Skips the empty line at the bottom, which is not a measurement.
                if (row.IsNewRow)
                    continue;
                double warning = ENFormat.StringToDouble(Convert.ToString(row.Cells[2].Value));
                double alarm = ENFormat.StringToDouble(Convert.ToString(row.Cells[3].Value));
                // Rows are checked in grid order; the first bad row stops OK, shows its 1-based
                // number in the message, and nothing is written.
                if (row.Cells[0].Value == null || double.IsNaN(warning) || double.IsNaN(alarm))
                {
                    _message.Text = string.Format("Row {0}: choose a variable and give the warning and alarm values", row.Index + 1);
                    return;
                }
                // The key joins the variable name and the statistic's text with "/", so two rows
                // with the same variable and statistic give the same key and the second one is
                // reported.
                if (!pairs.Add(row.Cells[0].Value + "/" + row.Cells[1].Value))
                {
                    _message.Text = string.Format("Row {0}: this variable and value stand twice", row.Index + 1);
                    return;
                }
                rows.Add(row);
            }
            // Loaded measurements are not limited by the grid's adding rule, so the count is
            // checked here as well.
            if (rows.Count > _maxMeasurements)
            {
                _message.Text = string.Format("No more than {0} measurements", _maxMeasurements);
                return;
            }

            if (_attachment != null)
            {
                // IDs of the loaded rows still in the grid; any measurement not among them was
                // deleted by the user.
                var kept = new HashSet<int>(rows.Where(r => r.Tag is int).Select(r => (int)r.Tag));
                // ToList snapshots the IDs first, so deleting does not change the sequence being
                // walked.
                foreach (int id in _attachment.Measurements.Select(m => m.ID).ToList())
                    if (!kept.Contains(id))
                        _attachment.DeleteMeasurement(id);
                // Deletions run before updates and additions, and each value is read again from
                // cells that passed the checks above.
                foreach (DataGridViewRow row in rows)
                {
                    // Maps the name in the cell back to its variable object through _variables.
                    ISensorVariable variable = _variables.First(v => v.Name == Convert.ToString(row.Cells[0].Value));
                    // Convert.ToString of a boxed enum also gives its name, so Enum.Parse works
                    // whether the cell holds the enum or its name.
                    var statistic = (StatisticType)Enum.Parse(typeof(StatisticType), Convert.ToString(row.Cells[1].Value));   // Mono's cell holds the name
                    double warning = ENFormat.StringToDouble(Convert.ToString(row.Cells[2].Value));
                    double alarm = ENFormat.StringToDouble(Convert.ToString(row.Cells[3].Value));
                    // Tagged rows keep their ID; new rows take the attachment's next available ID.
                    int id = row.Tag is int ? (int)row.Tag : _attachment.NextAvailableObservationPointId;
                    var measurement = new MonitoringObservationPointViewObject(_monitoringPoint.Id, id, variable, statistic, warning, alarm);
                    // The Tag decides the call: update for a loaded measurement, add for a new
                    // row.
                    if (row.Tag is int)
                        _attachment.UpdateMeasurement(measurement);
                    else
                        _attachment.AddMeasurement(measurement);
                }
            }
            // Reached only after all checks pass; with no attachment, the dialog still closes with
            // OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
