/*
 * Edits the monitoring points of a vessel in a Windows Forms control that pairs a vessel shape
 * editor (vesselShapeView) with a data grid listing each point's ID, name and X/Y/Z position, plus
 * symbol size, sensor and monitoring data for VMS or HMS products. The shared state is
 * _monitoringPoints, keyed by point Id; each grid row carries that Id in its Tag, and the vessel
 * view gets screen objects built from the same view objects. An edit made on either side (a drag
 * in the vessel view or a cell edit in the grid) is first offered to MonitoringPointValidating,
 * then written to the dictionary object and its row, then announced through
 * MonitoringPointChanged, which also recalculates the vessel layout. Product must be set before
 * points or sensors are added, because its setter builds the grid columns. Handlers for the two
 * layout recalculation events must be attached before any layout is recalculated, or
 * EventNotHandledException is thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Common.Control;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.VMS;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using static Taltezo.HmiLib.VesselShape.View.ConfigurationDelegates;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;
using Taltezo.Services.AppFramework;
using Taltezo.Services.i18n;
using Taltezo.Services.Sensors;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View
{    
    /// <summary>
    /// Class for monitoring point view
    /// </summary>
    public class MonitoringPointView : BaseView, IMonitoringPointView, IMonitoringPointEditor
    {
        #region Private fields

        /// <summary>
        /// Every point known to the view, keyed by Id. AddMainViewMonitoringPoint is the only place
        /// that adds entries, so a repeated Id throws ArgumentException there before any grid row
        /// is created.
        /// </summary>
        private readonly Dictionary<int, IMonitoringPointViewObject> _monitoringPoints;
        /// <summary>
        /// Sensors keyed by their name. This dictionary is also the source of the sensor combo box,
        /// so two sensors with the same name cannot coexist: Dictionary.Add throws on the second
        /// one.
        /// </summary>
        private readonly Dictionary<string, SensorViewObject> _sensorItems;
        /// <summary>
        /// Backing field for SelectedMonitoringPoint, null when nothing is selected; it is written
        /// only through that property's setter so that the grid selection stays in step.
        /// </summary>
        private IMonitoringPointViewObject _selectedMonitoringPoint;
        /// <summary>
        /// Display format for position cells, three fixed decimals: a stored 12.5 shows as "12.500"
        /// and -3 as "-3.000".
        /// </summary>
        private const string DISTANCE_FORMAT = "0.000";

        /// <summary>
        /// The column fields stay null until the Product setter builds a grid, which is why
        /// ResizeDataGridColumns tests mpNumberColumn first. mpSymbolSizeColumn, mpSensorColumn and
        /// mpDataColumn are created only by InitializeVmmDataGrid, so every use of them is guarded
        /// by the VMS/HMS product check.
        /// </summary>
        private DataGridViewTextBoxColumn mpNumberColumn;
        private DataGridViewTextBoxColumn mpNameColumn;
        private DataGridViewLimitedTextBoxColumn mpPositionXColumn;
        private DataGridViewLimitedTextBoxColumn mpPositionYColumn;
        private DataGridViewLimitedTextBoxColumn mpPositionZColumn;
        private DataGridViewTextBoxColumn mpSymbolSizeColumn;
        private DataGridViewComboBoxColumn mpSensorColumn;
        private DataGridViewTextBoxColumn mpDataColumn;

        #endregion

        #region Events

        /// <summary>
        /// Monitoring point changed eventhandler
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>> MonitoringPointChanged;

        /// <summary>
        /// Monitoring point has been added eventhandler
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>> MonitoringPointAdded;
        
        /// <summary>
        /// Monitoring point has been deleted eventhandler.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1713:EventsShouldNotHaveBeforeOrAfter", Justification="There is no change event for monitoring points.")]
        public event EventHandler<ItemIdEventArgs> MonitoringPointDeleted;

        /// <summary>
        /// Monitoring point is about to be validated eventhandler
        /// </summary>
        public event EventHandler<ItemValidationEventArgs<IMonitoringPointViewObject>> MonitoringPointValidating;

        /// <summary>
        /// Monitoring point attachment has been changed eventhandler
        /// </summary>
        public event EventHandler<MonitoringPointAttachmentChangedEventArgs> MonitoringPointAttachmentChanged;

        /// <summary>
        /// Monitoring point magnification has been changed eventhandler
        /// </summary>
        public event EventHandler<MonitoringPointMagnificationChangedEventArgs> MonitoringPointMagnificationChanged;

        /// <summary>
        /// Sensors has been selected/deselected eventhandler
        /// </summary>
        public event EventHandler<ShowHideItemsEventArgs> ShowHideSensors;

        /// <summary>
        /// Equipment has been selected/deselected eventhandler
        /// </summary>
        public event EventHandler<ShowHideItemsEventArgs> ShowHideEquipment;
        #endregion

        #region Public methods
        /// <summary>
        /// Monitoring point view constructor
        /// </summary>
        public MonitoringPointView()
            : base()
        {                        
            // Must run first: it creates vesselShapeView and the grid that the wiring below
            // depends on.
            InitializeComponent();

            // Monitoring point objects
            _monitoringPoints = new Dictionary<int, IMonitoringPointViewObject>();
            
            _sensorItems = new Dictionary<string, SensorViewObject>();

            // Event wiring
            vesselShapeView.MonitoringPointAdded += OnMonitoringPointAdded;
            // Adding, deleting, selecting and moving points in the vessel view are mirrored into
            // the dictionary and the grid by the handlers below, so both views keep showing the
            // same set of points.
            vesselShapeView.MonitoringPointDeleted += OnMonitoringPointDeleted;
            vesselShapeView.MonitoringPointSelected += OnMonitoringPointSelected;
            vesselShapeView.MonitoringPointDeselected += OnMonitoringPointDeselected;
            vesselShapeView.MonitoringPointLocationChanged += OnMonitoringPointLocationChanged;
            vesselShapeView.CursorPositionChanged += OnCursorPositionChanged;
            // Layout requests from the vessel view are re-raised as this control's own events;
            // with no subscriber those re-raises throw EventNotHandledException.
            vesselShapeView.VesselScreenLayoutRecalculate += OnVesselLayoutRecalculate;
            vesselShapeView.ReferencePointScreenLayoutRecalculate += OnReferencePointRecalculate;

            // Set default methods for pixel calculations
            vesselShapeView.ConvertItemMetersToPixels = new ItemPixelConversion(ConvertItemMetersToPixelsForwarder);
            // The vessel view is given the forwarders rather than the delegates themselves, so
            // conversion delegates assigned to this control later take effect without rewiring;
            // until then the forwarders return an empty box.
            vesselShapeView.ConvertItemPixelsToMeters = new ItemPixelConversion(ConvertItemPixelsToMetersForwarder);

            // Replaces the int.MaxValue set in InitializeComponent; the property writes straight
            // through to vesselShapeView.
            MaxMonitoringPoints = 2;
        }

        /// <summary>
        /// OnLoad override
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad so that these colours are applied on top of whatever the base
            // load does.
            SetBackgroundColours();
            // In Fixed mode the toolbar is hidden, and OnCellDoubleClick likewise refuses to open
            // the thresholds dialog.
            vesselShapeView.ShowToolBar = !Fixed;
        } // OnLoad

        /// <summary>
        /// Sets the UI colors for controls not supporting Caldevia*.
        /// </summary>
        protected virtual void SetBackgroundColours()
        {
            // The split container and both of its panels get the window background colour
            // explicitly; the method is virtual so that a subclass can choose other colours.
            splitContainer.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel1.BackColor = CaldeviaColours.WindowBackground;
            splitContainer.Panel2.BackColor = CaldeviaColours.WindowBackground;
        }

        /// <summary>
        /// OnResize override. Row header column must be resized.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The grid width and the column widths depend on the control's size, so both are
            // recomputed on every resize.
            PerformResizing();
        } // OnResize

        /// <summary>
        /// Fits the grid to the lower panel and pins the help label to its bottom. Example: a
        /// 582-wide panel with grid margins of 3 and 3 gives a grid width of 576, and the columns
        /// are then sized from that width.
        /// </summary>
        private void PerformResizing()
        {
            Rectangle clientRectangle = splitContainer.Panel2.ClientRectangle;
            
            // Adjust height with the bottom stuff
            clientRectangle.Height -= lblHelp.Height;
            // After the height is reduced by the label height, Bottom lies exactly one label
            // height above the panel's bottom edge. With a 189-pixel panel and a 15-pixel label
            // the height becomes 174, and the label sits at y=174 and ends at 189.
            lblHelp.Location = new Point(clientRectangle.Left, clientRectangle.Bottom);

            CaldeviaDataGridView dataGrid = monitoringPointDataGrid;
            // The grid's own margins are subtracted so that it does not touch the panel edges.
            dataGrid.Width = clientRectangle.Width - (dataGrid.Margin.Left + dataGrid.Margin.Right);

            ResizeDataGridColumns(dataGrid);
        }

        /// <summary>
        /// Gives each column a fixed share of the grid's usable width. It does nothing until a
        /// Product has been set and the columns exist.
        /// </summary>
        private void ResizeDataGridColumns(CaldeviaDataGridView dataGrid)
        {
            if (mpNumberColumn != null)
            {                
                // Layout is suspended so that setting up to eight widths causes a single layout
                // pass at ResumeLayout instead of one per column.
                dataGrid.SuspendLayout();

                int vScrollBarWidth = 0;
                // account for possible vertical scrollbar
                if (dataGrid.VerticalScrollBarVisible)
                {
                    vScrollBarWidth = SystemInformation.VerticalScrollBarWidth; 
                }

                // Five pixels of slack, plus the scroll bar width when it is shown. Example: a
                // client width of 576 with a 17-pixel scroll bar gives 554;
                // OnVerticalScrollBarVisibleChanged calls this again when the bar appears or
                // disappears.
                int totalWidth = dataGrid.ClientSize.Width - 5 - vScrollBarWidth;                

                if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
                {
                    // The shares follow the VMS/HMS column order and add up to 0.99. With
                    // totalWidth 554 the widths are 28, 55, 72, 50, 50, 50, 78 and 166, which is
                    // 549 pixels in all.
                    double[] colWidths = new double[] { 0.05, 0.10, 0.13, 0.09, 0.09, 0.09, 0.14, 0.30 };
                    mpNumberColumn.Width = (int)Math.Round(totalWidth * colWidths[0]);
                    mpNameColumn.Width = (int)Math.Round(totalWidth * colWidths[1]);
                    mpSymbolSizeColumn.Width = (int) Math.Round(totalWidth * colWidths[2]);
                    mpPositionXColumn.Width = (int)Math.Round(totalWidth * colWidths[3]);
                    mpPositionYColumn.Width = (int)Math.Round(totalWidth * colWidths[4]);
                    mpPositionZColumn.Width = (int)Math.Round(totalWidth * colWidths[5]);
                    mpSensorColumn.Width = (int) Math.Round(totalWidth * colWidths[6]);
                    mpDataColumn.Width = (int)Math.Round(totalWidth * colWidths[7]);
                }
                else
                {
                    // The five shares add up to 1.0. Each width is rounded on its own, so the sum
                    // can differ by a pixel from totalWidth: 554 gives 28 + 194 + 111×3 = 555.
                    double[] colWidths = new double[] { 0.05, 0.35, 0.2, 0.2, 0.2 };
                    mpNumberColumn.Width = (int)Math.Round(totalWidth * colWidths[0]);
                    mpNameColumn.Width = (int)Math.Round(totalWidth * colWidths[1]);
                    mpPositionXColumn.Width = (int)Math.Round(totalWidth * colWidths[2]);
                    mpPositionYColumn.Width = (int)Math.Round(totalWidth * colWidths[3]);
                    mpPositionZColumn.Width = (int)Math.Round(totalWidth * colWidths[4]);

                }

                // Pairs with the SuspendLayout above; it runs only when the columns exist,
                // matching the suspend inside the same branch.
                dataGrid.ResumeLayout();
            }
        }

        /// <summary>
        /// Initializes the grid
        /// </summary>
        protected virtual void InitializeSimpleDataGrid()
        {
            // Builds the five-column grid (ID, Name, X, Y, Z) used when the product is neither VMS
            // nor HMS. The Product setter calls it.
            monitoringPointDataGrid.SuspendLayout();
            CaldeviaDataGridView dataGrid = monitoringPointDataGrid;

            // Datagridview properties
            dataGrid.AllowUserToAddRows = false;
            // Rows never come from the user: they are added only by AddMainViewMonitoringPoint and
            // removed only by DeleteMonitoringPointFromGrid or Clear, so every row carries a point
            // Id in its Tag.
            dataGrid.AllowUserToDeleteRows = false;
            // Columns cannot be resized by hand because ResizeDataGridColumns overwrites the
            // widths on every resize.
            dataGrid.AllowUserToResizeColumns = false;
            dataGrid.AllowUserToResizeRows = false;
            dataGrid.AutoSize = false;
            dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGrid.MultiSelect = false;
            dataGrid.RowHeadersVisible = false;
            // Full-row selection with MultiSelect off means SelectedRows holds at most one row,
            // which OnMonitoringPointSelected reads as the one selected point.
            dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Datagridview events            
            dataGrid.CellValidating += OnCellValidating;
            dataGrid.CellEndEdit += OnCellEndEdit;
            dataGrid.DataError += OnDataError;
            // SelectionChanged is a plain EventHandler, so the protected
            // OnMonitoringPointSelected(object, EventArgs) overload is the one bound here.
            dataGrid.SelectionChanged += OnMonitoringPointSelected;
            // A scroll bar that appears or disappears changes the usable width, so the columns are
            // resized again.
            dataGrid.VerticalScrollBarVisibleChanged += OnVerticalScrollBarVisibleChanged;

            // Data grid columns
            mpNumberColumn = new DataGridViewTextBoxColumn();
            mpNumberColumn.HeaderText = "ID";
            mpNumberColumn.Name = "mpNumberColumn";
            // The ID is read-only because it is the dictionary key and the row Tag; changing it
            // would break the link between the row and its point.
            mpNumberColumn.ReadOnly = true;
            // Every column formats with ENFormat.FrameworkCulture, the same culture
            // OnCellValidating uses to parse position text, so displayed and typed values are read
            // consistently.
            mpNumberColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;

            mpNameColumn = new DataGridViewTextBoxColumn();
            mpNameColumn.HeaderText = "Name";
            mpNameColumn.Name = "mpNameColumn";            
            mpNameColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;

            mpPositionXColumn = new DataGridViewLimitedTextBoxColumn();
            mpPositionXColumn.HeaderText = "X";
            // Input in X is configured to allow minus signs, digits and dots, bounded by Mininum
            // and Maximum at -1000 and 1000.
            mpPositionXColumn.RegexPattern = @"[-\d\.]";
            mpPositionXColumn.Mininum = -1000f;
            mpPositionXColumn.Maximum = 1000f;
            mpPositionXColumn.Name = "mpPositionXColumn";
            mpPositionXColumn.ReadOnly = false;
            mpPositionXColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // A float value type lets OnCellEndEdit cast the cell Value straight to float; text
            // the grid cannot convert raises DataError, which OnDataError handles.
            mpPositionXColumn.ValueType = typeof(float);
            mpPositionXColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            mpPositionXColumn.DefaultCellStyle.Format = DISTANCE_FORMAT;
            // Numbers are right-aligned so that the decimals line up under the fixed three-decimal
            // format.
            mpPositionXColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            mpPositionYColumn = new DataGridViewLimitedTextBoxColumn();
            mpPositionYColumn.HeaderText = "Y";
            mpPositionYColumn.RegexPattern = @"[-\d\.]";
            // Y is configured for -200 to 200.
            mpPositionYColumn.Mininum = -200f;
            mpPositionYColumn.Maximum = 200f;            
            mpPositionYColumn.Name = "mpPositionYColumn";
            mpPositionYColumn.ReadOnly = false;
            mpPositionYColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mpPositionYColumn.ValueType = typeof(float);
            mpPositionYColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            mpPositionYColumn.DefaultCellStyle.Format = DISTANCE_FORMAT;
            mpPositionYColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            mpPositionZColumn = new DataGridViewLimitedTextBoxColumn();
            mpPositionZColumn.HeaderText = "Z";
            mpPositionZColumn.RegexPattern = @"[-\d\.]";
            // Z is configured for -100 to 100.
            mpPositionZColumn.Mininum = -100f;
            mpPositionZColumn.Maximum = 100f;
            mpPositionZColumn.Name = "mpPositionZColumn";
            mpPositionZColumn.ReadOnly = false;
            mpPositionZColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mpPositionZColumn.ValueType = typeof(float);            
            mpPositionZColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            mpPositionZColumn.DefaultCellStyle.Format = DISTANCE_FORMAT;
            mpPositionZColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // The column order here gives the indices ID=0, Name=1, X=2, Y=3, Z=4 in this grid.
            monitoringPointDataGrid.Columns.AddRange(new DataGridViewColumn[] { mpNumberColumn, mpNameColumn, mpPositionXColumn, mpPositionYColumn, mpPositionZColumn });
            // The columns are sized right away, because no resize has happened since they were
            // created.
            ResizeDataGridColumns(monitoringPointDataGrid);

            // Group the position columns
            Group positionGroup = new Group(monitoringPointDataGrid);
            // The heading shows the current distance unit; ChangeUnits rewrites it when the unit
            // preference changes.
            positionGroup.Heading = string.Format(CultureInfo.InvariantCulture, "Position [{0}]", UnitConversion.UnitDistance);
            positionGroup.Add(mpPositionXColumn);
            positionGroup.Add(mpPositionYColumn);
            positionGroup.Add(mpPositionZColumn);
            // This is the only group added, so ChangeUnits can find it as Groups[0].
            monitoringPointDataGrid.Groups.Add(positionGroup);

            // Virtual, so a subclass can add its own unit-dependent work at this point.
            ChangeUnits();

            // Make sure nothing is selected
            monitoringPointDataGrid.ClearSelection();
            // Passing false resumes without forcing an immediate layout pass.
            monitoringPointDataGrid.ResumeLayout(false);
        } // InitializeSimpleDataGrid

        /// <summary>
        /// Initializes the grid used for VMS and HMS products.
        /// </summary>        
        protected virtual void InitializeVmmDataGrid()
        {
            // Builds the eight-column grid for VMS and HMS products. Beyond the simple grid it
            // adds symbol size, sensor and monitoring data columns, and it wires double-click so
            // that the data column opens the thresholds dialog.
            monitoringPointDataGrid.SuspendLayout();
            CaldeviaDataGridView dataGrid = monitoringPointDataGrid;

            // Datagridview properties
            dataGrid.AllowUserToAddRows = false;
            dataGrid.AllowUserToDeleteRows = false;
            dataGrid.AllowUserToResizeColumns = false;
            dataGrid.AllowUserToResizeRows = false;
            dataGrid.AutoSize = false;
            dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGrid.MultiSelect = false;
            dataGrid.RowHeadersVisible = false;
            dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Datagridview events
            dataGrid.CellDoubleClick += OnCellDoubleClick;
            dataGrid.CellValidating += OnCellValidating;
            dataGrid.CellEndEdit += OnCellEndEdit;
            dataGrid.DataError += OnDataError;
            dataGrid.SelectionChanged += OnMonitoringPointSelected;
            dataGrid.VerticalScrollBarVisibleChanged += OnVerticalScrollBarVisibleChanged;

            
            // Data grid columns
            mpNumberColumn = new DataGridViewTextBoxColumn();
            mpNumberColumn.HeaderText = "ID";
            mpNumberColumn.Name = "mpNumberColumn";
            mpNumberColumn.ReadOnly = true;
            mpNumberColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;            

            mpNameColumn = new DataGridViewTextBoxColumn();
            mpNameColumn.HeaderText = "Name";
            mpNameColumn.Name = "mpNameColumn";            
            mpNameColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;

            mpSymbolSizeColumn = new DataGridViewTextBoxColumn();
            mpSymbolSizeColumn.HeaderText = "Symbol size";
            mpSymbolSizeColumn.Name = "mpSymbolSizeColumn";
            mpSymbolSizeColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            // The symbol size is read-only text made by MagnificationLevel from the point's
            // magnification.
            mpSymbolSizeColumn.ReadOnly = true;
            
            mpPositionXColumn = new DataGridViewLimitedTextBoxColumn();
            mpPositionXColumn.HeaderText = "X";
            mpPositionXColumn.RegexPattern = @"[-\d\.]";
            mpPositionXColumn.Mininum = -1000f;
            mpPositionXColumn.Maximum = 1000f;
            mpPositionXColumn.Name = "mpPositionXColumn";
            mpPositionXColumn.ReadOnly = false;
            mpPositionXColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mpPositionXColumn.ValueType = typeof(float);
            mpPositionXColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            mpPositionXColumn.DefaultCellStyle.Format = DISTANCE_FORMAT;
            mpPositionXColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            mpPositionYColumn = new DataGridViewLimitedTextBoxColumn();
            mpPositionYColumn.HeaderText = "Y";
            mpPositionYColumn.RegexPattern = @"[-\d\.]";
            mpPositionYColumn.Mininum = -200f;
            mpPositionYColumn.Maximum = 200f;
            mpPositionYColumn.Name = "mpPositionYColumn";
            mpPositionYColumn.ReadOnly = false;
            mpPositionYColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mpPositionYColumn.ValueType = typeof(float);
            mpPositionYColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            mpPositionYColumn.DefaultCellStyle.Format = DISTANCE_FORMAT;
            mpPositionYColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            mpPositionZColumn = new DataGridViewLimitedTextBoxColumn();
            mpPositionZColumn.HeaderText = "Z";
            mpPositionZColumn.RegexPattern = @"[-\d\.]";
            mpPositionZColumn.Mininum = -100f;
            mpPositionZColumn.Maximum = 100f;
            mpPositionZColumn.Name = "mpPositionZColumn";
            mpPositionZColumn.ReadOnly = false;
            mpPositionZColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mpPositionZColumn.ValueType = typeof(float);
            mpPositionZColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            mpPositionZColumn.DefaultCellStyle.Format = DISTANCE_FORMAT;
            mpPositionZColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // This combo column gets its items in CreateNewSensor, which rebinds it to
            // _sensorItems whenever a sensor is added.
            mpSensorColumn = new DataGridViewComboBoxColumn();
            mpSensorColumn.HeaderText = "Sensor";
            mpSensorColumn.Name = "mpSensorColumn";
            mpSensorColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;

            mpDataColumn = new DataGridViewTextBoxColumn();
            mpDataColumn.HeaderText = "Monitoring data";
            mpDataColumn.Name = "mpDataColumn";
            // The monitoring data column is a read-only summary written by UpdateListViewItem; it
            // is edited only through the dialog opened by double-click.
            mpDataColumn.ReadOnly = true;
            mpDataColumn.DefaultCellStyle.FormatProvider = ENFormat.FrameworkCulture;
            mpDataColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // The column order here gives the indices ID=0, Name=1, Symbol size=2, X=3, Y=4, Z=5,
            // Sensor=6, Monitoring data=7, the same order as the width shares in
            // ResizeDataGridColumns.
            monitoringPointDataGrid.Columns.AddRange(new DataGridViewColumn[] { mpNumberColumn, mpNameColumn, mpSymbolSizeColumn, mpPositionXColumn, mpPositionYColumn, mpPositionZColumn, mpSensorColumn, mpDataColumn });
            ResizeDataGridColumns(monitoringPointDataGrid);

            // Group the position columns
            Group positionGroup = new Group(monitoringPointDataGrid);
            positionGroup.Heading = string.Format(CultureInfo.InvariantCulture, "Position [{0}]", UnitConversion.UnitDistance);
            positionGroup.Add(mpPositionXColumn);
            positionGroup.Add(mpPositionYColumn);
            positionGroup.Add(mpPositionZColumn);
            monitoringPointDataGrid.Groups.Add(positionGroup);

            ChangeUnits();

            // Make sure nothing is selected
            monitoringPointDataGrid.ClearSelection();
            monitoringPointDataGrid.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the currently selected monitoring point
        /// </summary>
        public int SelectedMonitoringPointId
        {
            // Write-only. An Id that is not in the dictionary, such as the -1 used by Clear and
            // deselection, sets the selection to null and so clears the grid selection.
            set
            {
                if (_monitoringPoints.ContainsKey(value))
                {
                    SelectedMonitoringPoint = _monitoringPoints[value];
                }
                else
                {
                    SelectedMonitoringPoint = null;
                }
            }
        }

        /// <summary>
        /// VesselShapeOverride delegates the call to the corresponding method in the vesselshape view
        /// </summary>
        public IVesselSizeOverride VesselSizeOverride
        {
            get
            {
                // Read straight from the vessel view; this control keeps no copy of its own.
                return vesselShapeView.VesselSizeOverride;
            }
        }

        /// <summary>
        /// ShowView override
        /// </summary>
        public override void ShowView()
        {
            base.ShowView();
            // The grid is fitted again when the view is shown, because the panel size may have
            // changed while it was hidden.
            PerformResizing();
        } // ShowView

        /// <summary>
        /// Creates a new Default monitoring point
        /// </summary>
        /// <param name="type">The type of the monitoring point</param>
        /// <param name="id">The ID of the monitoring point</param>
        /// <param name="name">The name of the monitoring point</param>
        /// <param name="location">The location of the monitoring point</param>
        /// <param name="size">The size of the monitoring point</param>
        /// <param name="sensor">The sensor of the monitoring point</param>
        public IMonitoringPointViewObject CreateNewMonitoringPoint(MonitoringPointType type, int id, string name, PointF3D location, SizeF3D size, ISensorViewObject sensor)
        {
            // Passing a null attachment makes AddMonitoringPointAttachmentViewObject create a
            // default one for the new point.
            return CreateNewMonitoringPoint(type, id, name, location, size, sensor, null);
        } // CreateNewMonitoringPoint

        /// <summary>
        /// Creates a new VMS monitoring point
        /// </summary>
        /// <param name="type">The type of the monitoring point</param>
        /// <param name="id">The ID of the monitoring point</param>
        /// <param name="name">The name of the monitoring point</param>
        /// <param name="location">The location of the monitoring point</param>
        /// <param name="size">The size of the monitoring point</param>
        /// <param name="sensor">The sensor of the monitoring point</param>
        /// <param name="attachment">MonitoringPointAttachment for this monitoring point</param>
        public virtual IMonitoringPointViewObject CreateNewMonitoringPoint(
            MonitoringPointType type, int id, string name, PointF3D location, SizeF3D size, ISensorViewObject sensor,
            IMonitoringPointAttachmentViewObject attachment)
        {
            // Create a new monitoring point view object
            IMonitoringPointViewObject monitoringPoint = MonitoringPointViewObjectFactory.Instance.CreateMonitoringPoint(type, id, name, location, size, sensor);
            // The attachment must be in place before AddMainViewMonitoringPoint, because filling
            // the row reads monitoringPoint.Attachment for the data column.
            AddMonitoringPointAttachmentViewObject(monitoringPoint, attachment);
            
            // Update main view
            AddMainViewMonitoringPoint(monitoringPoint);

            // Update vesselshape view 
            IMonitoringPointScreenObject monitoringPointScreenObject = MonitoringPointScreenObjectFactory.CreateMonitoringPoint(monitoringPoint, true);
            // The screen object's magnification changes are re-raised as this control's
            // MonitoringPointMagnificationChanged.
            monitoringPointScreenObject.MagnificationChanged += OnMonitoringPointMagnificationChanged;
            vesselShapeView.AddMonitoringPoint(monitoringPointScreenObject);
            // Redraws after both the grid and the vessel view have the new point.
            Refresh();

            // No MonitoringPointAdded event is raised on this path; that event is raised only for
            // points added in the vessel view.
            return monitoringPoint;
        } // CreateNewMonitoringPoint

        /// <summary>
        /// Adds attachment to monitoring point view object
        /// </summary>
        /// <param name="monitoringPoint">Monitoring point the should have the attachment</param>
        /// <param name="attachment">Attachment to add to the monitoring point. If no attachment is specified a new one is created.</param>
        protected virtual void AddMonitoringPointAttachmentViewObject(IMonitoringPointViewObject monitoringPoint, 
            IMonitoringPointAttachmentViewObject attachment)
        {
            // Without an attachment a new MonitoringPointAttachmentViewObject is made for the
            // point; a supplied attachment is used as it is.
            if(attachment == null)
                attachment = new MonitoringPointAttachmentViewObject(monitoringPoint);
            // Any later change to the attachment refreshes its owner's grid row through
            // OnAttachmentChanged.
            attachment.AttachmentChanged += OnAttachmentChanged;
            monitoringPoint.AddAttachment(attachment);
        }

        /// <summary>
        /// Updates a monitoring point view object
        /// </summary>
        /// <param name="id">Id of the monitoring point</param>
        /// <param name="name">Name of the monitoring point</param>
        /// <param name="location">Location of the monitoring point</param>
        /// <param name="size">Size of the monitoring point</param>
        /// <param name="sensor">Sensor type of the monitoring point</param>
        public void UpdateMonitoringPoint(int id, string name, PointF3D location, SizeF3D size, ISensorViewObject sensor)
        {
            IMonitoringPointViewObject monitoringPoint = null;
            // An Id that is not in the dictionary is ignored without any event or error.
            if (_monitoringPoints.TryGetValue(id, out monitoringPoint))
            {
                // Writes the name, location and sensor to the stored object and validates it; a
                // rejected location is put back before the screen object below is built.
                UpdateMainViewMonitoringPoint(monitoringPoint, name, location, sensor);
                IMonitoringPointScreenObject monitoringPointScreenObject = MonitoringPointScreenObjectFactory.CreateMonitoringPoint(monitoringPoint, true);
                // A fresh screen object is built from the updated view object and handed to the
                // vessel view to replace what it shows for this point.
                vesselShapeView.UpdateMonitoringPoint(monitoringPointScreenObject);
                // Raising the change also recalculates the vessel layout, through
                // OnMonitoringPointChanged.
                OnMonitoringPointChanged(new ConfigurationItemEventArgs<IMonitoringPointViewObject>(monitoringPoint));
                Refresh();
            }
        } // UpdateMonitoringPoint

        /// <summary>
        /// Deletes a monitoring point showed in the view.
        /// </summary>
        /// <param name="id">The monitoring point identifier</param>
        public void DeleteMonitoringPoint(int id)
        {
            // An unknown Id is ignored.
            if (_monitoringPoints.ContainsKey(id))
            {
                // The selection is cleared first while the point's row still exists;
                // ReferenceEquals compares object identity, not Ids.
                if (object.ReferenceEquals(SelectedMonitoringPoint, _monitoringPoints[id]))
                {
                    SelectedMonitoringPoint = null;
                }

                // Only the dictionary and the grid are changed here; nothing is sent to the vessel
                // view and no event is raised.
                _monitoringPoints.Remove(id);
                DeleteMonitoringPointFromGrid(id);
                Refresh();
            }
        } // DeleteMonitoringPoint

        /// <summary>
        /// Removes the row whose Tag equals the Id and then clears the grid selection. A missing
        /// row is ignored.
        /// </summary>
        private void DeleteMonitoringPointFromGrid(int id)
        {
            DataGridViewRow itemToDelete = FindRowByIdentifier(id);
            if (itemToDelete != null)
            {
                monitoringPointDataGrid.Rows.Remove(itemToDelete);
                monitoringPointDataGrid.ClearSelection();
            }
        }

        /// <summary>
        /// Creates a new MonitoringPointSensor view object.
        /// </summary>
        /// <param name="type">SensorType for this sensor</param>
        /// <param name="mruType">IMUType if this sensor is of type IMU</param>
        /// <param name="id">Id of this sensor</param>
        /// <param name="name">Name of this sensor</param>
        /// <param name="location">Location of this sensor</param>
        /// <param name="size">Symbol size of this sensor</param>
        /// <param name="dataSet">DataSetName of this sensor</param>
        public virtual ISensorViewObject CreateNewSensor(SensorType type, IMUType mruType, int id, string name, PointF3D location, SizeF3D size, string dataSet)
        {
            // The sensor view object is built from the id, type, IMU type, name and data set;
            // location and size are not given to it.
            SensorViewObject sensor = new SensorViewObject(id, type, mruType, name, dataSet);
            // Keyed by name: adding a second sensor with the same name throws ArgumentException
            // before the combo box is rebound.
            _sensorItems.Add(name, sensor);
            if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                // The whole dictionary is rebound on every add, so the combo shows each sensor's
                // name (Key) and stores the SensorViewObject (Value) in the cell, which
                // OnCellEndEdit reads back. Without the product check mpSensorColumn would be null
                // here.
                mpSensorColumn.DataSource = BaseView.DataSourceFromObject(_sensorItems);
                mpSensorColumn.DisplayMember = "Key";
                mpSensorColumn.ValueMember = "Value";
            }
            return sensor;
        } // CreateNewSensor

        /// <summary>
        /// Removes all monitroing points from this view.
        /// </summary>
        public void Clear()
        {
            // Clearing the selection first, while the rows still exist, lets the selection setter
            // clear the grid selection before the rows go.
            SelectedMonitoringPointId = -1;
            // Only the stored objects and rows are dropped here; the grid columns and groups built
            // by the Product setter stay.
            _monitoringPoints.Clear();
            monitoringPointDataGrid.Rows.Clear();
            _sensorItems.Clear();
            // Frees the Ids held in the factory; the dictionary is already empty, so reused Ids
            // cannot collide with old entries.
            MonitoringPointViewObjectFactory.Instance.FreeAllMonitoringPointIds();
            // The vessel view is cleared last, after the list, the grid and the sensors.
            vesselShapeView.Clear();
        } // Clear

        /// <summary>
        /// Updates the vessel specification in real time, or calculates the current view to meters.
        /// </summary>
        /// <param name="loa">Length overall</param>
        /// <param name="beam">Beam</param>
        /// <param name="depth">Depth</param>
        /// <param name="vesselShape">IVesselShape object to update</param>
        public void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape)
        {
            try
            {
                // CreateImplementation may throw VesselSpecificationException, which sends control
                // to the fallback below.
                IVesselShapeImplementation shape = vesselShape.CreateImplementation();
                vesselShapeView.VesselShape = shape;
                // LOA, beam and depth are applied only when the shape does not define its own
                // world size, so a shape that carries its own dimensions keeps them.
                if (!shape.DefinesVesselWorldSize)
                    vesselShapeView.VesselShape.VesselWorldSize = new SizeF3D(loa, beam, depth);
            }
            catch (VesselSpecificationException e)
            {
                // The caller's specification is replaced through the ref parameter, so the caller
                // also sees the basic fallback shape. That shape always takes its size from the
                // parameters.
                vesselShape = new Taltezo.HmiLib.VesselShape.Drawing.BasicVesselShapeSpecification();
                vesselShapeView.VesselShape = vesselShape.CreateImplementation();
                vesselShapeView.VesselShape.VesselWorldSize = new SizeF3D(loa, beam, depth);
                // The exception message is included so that the user can see why the shape failed
                // to load.
                string errMsg = "There was a problem loading the vessel shape (" + e.Message + "). Switching to default.";
                CaldeviaMessageBox.Show(errMsg, "Problem loading vessel", MessageButtons.OK, MessageIcons.Warning);
            }

            // The layout is recalculated in both the success and the fallback case.
            RecalculateVesselOnScreen();
        } // UpdateVesselSpecification

        /// <summary>
        /// Updates the referencepoint
        /// </summary>
        /// <param name="location">The location of the reference point</param>
        /// <param name="name">The name of the reference point</param>
        /// <param name="orientation">The orientation of the reference point</param>
        public void UpdateReferencePoint(PointF3D location, string name, RefPointOrientation orientation)
        {
            // The reference point's screen location comes from whoever handles
            // ReferencePointScreenLayoutRecalculate, given the current vessel bounds and origin.
            // vesselShapeView.VesselShape is read here, so a shape must already be set by
            // UpdateVesselSpecification.
            ReferencePointLayoutEventArgs referencePointArgs = new ReferencePointLayoutEventArgs(vesselShapeView.VesselBounds, vesselShapeView.VesselShape.VesselOrigo);
            // Throws EventNotHandledException when nobody handles the event, before the name or
            // orientation is applied.
            OnReferencePointScreenLayoutRecalculate(referencePointArgs);
            vesselShapeView.ReferencePoint.Name = name;
            // The location written is the one the handler placed in the event args, not the
            // location parameter.
            vesselShapeView.ReferencePoint.Location = referencePointArgs.ReferencePoint;
            vesselShapeView.ReferencePoint.Orientation = orientation;
        } // UpdateReferencePoint

        /// <summary>
        /// Creates a new secondary layer. A new layer is used when drawing new vessel shape onto the screen.
        /// </summary>
        /// <param name="name">Layer name</param>
        public IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name)
        {
            // The layer converts with the two-argument forwarder, which supplies the vessel view's
            // current bounds and reference point at each call.
            IConfigurationLayer<IConfigurationScreenObject> layer = vesselShapeView.CreateSecondaryLayer(name, new PixelConversion(ConvertItemMetersToPixelsForwarder));
            // Any item added, changed or deleted in the layer triggers a full vessel and reference
            // point recalculation.
            layer.ItemAdded += OnLayerItemAdded;
            layer.ItemChanged += OnLayerItemChanged;
            layer.ItemDeleted += OnLayerItemDeleted;
            return layer;
        } // CreateSecondaryLayer

        /// <summary>
        /// Gets the secondary layer defined by its name. If no layer is found, null is returned.
        /// </summary>
        /// <param name="name">Name of the layer</param>
        public IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name)
        {
            return vesselShapeView.GetSecondaryLayer(name);
        } // GetSecondaryLayer

        /// <summary>
        /// CursorPositionChanged 
        /// </summary>
        public event EventHandler<CursorPositionEventArgs> CursorPositionChanged;

        /// <summary>
        /// VesselScreenLayoutRecalculate
        /// </summary>
        public event EventHandler<VesselLayoutEventArgs> VesselScreenLayoutRecalculate;

        /// <summary>
        /// ReferencePointScreenLayoutRecalculate
        /// </summary>
        public event EventHandler<ReferencePointLayoutEventArgs> ReferencePointScreenLayoutRecalculate;

        /// <summary>
        /// ConvertItemMetersToPixels
        /// </summary>
        public ItemPixelConversion ConvertItemMetersToPixels
        {
            // The getter is protected: outside code can only assign the delegate, while this class
            // and subclasses read it through the forwarders.
            protected get { return _itemMetersToPixels; }
            set { _itemMetersToPixels = value; }
        }
        /// <summary>
        /// Null until a caller assigns it; while null, the forwarders return an empty box.
        /// </summary>
        private ItemPixelConversion _itemMetersToPixels;

        /// <summary>
        /// ConvertItemPixelsToMeters
        /// </summary>
        public ItemPixelConversion ConvertItemPixelsToMeters
        {
            protected get { return _itemPixelsToMeters; }
            set { _itemPixelsToMeters = value; }
        }
        /// <summary>
        /// Null until a caller assigns it; while null, ConvertItemPixelsToMetersForwarder returns
        /// an empty box.
        /// </summary>
        private ItemPixelConversion _itemPixelsToMeters;

        /// <summary>
        /// Selected monitoring point in the view
        /// </summary>
        protected virtual IMonitoringPointViewObject SelectedMonitoringPoint
        {
            get
            {
                return _selectedMonitoringPoint;
            }
            set
            {
                // Suspending events makes the grid's SelectionChanged handler return early, so
                // selecting the row from code does not call back into this setter.
                SuspendEvents();

                _selectedMonitoringPoint = value;
                if (_selectedMonitoringPoint != null)
                {
                    // The row is refreshed from the view object before it is selected, so it shows
                    // current values. If no row has that Id, only the field changes.
                    DataGridViewRow itemToDelete = FindRowByIdentifier(value.Id);
                    if (itemToDelete != null)
                    {
                        UpdateListViewItem(itemToDelete, value);
                        itemToDelete.Selected = true;
                    }
                }
                else
                {
                    // Clearing the selection is the only effect of null here; the vessel view is
                    // not told.
                    DeselectAllItems();
                }

                // Resumes events, pairing with the SuspendEvents at the start of the setter.
                ResumeEvents();
            }
        }
        #endregion

        #region Private eventhandlers
        /// <summary>
        /// Converts the given meter coordinates into pixel coordinates. Calls the delegate set in ConvertItemMetersToPixels.
        /// ConvertItemMetersToPixels must be set in order to use this method.
        /// </summary>
        private BoxF ConvertItemMetersToPixelsForwarder(PointF3D location, SizeF3D size)
        {
            // This variant, used for secondary layers, fills in the vessel view's current bounds
            // size and reference point before calling the delegate.
            if(ConvertItemMetersToPixels != null)
                return ConvertItemMetersToPixels(location, size, vesselShapeView.VesselBounds.Size, vesselShapeView.ReferencePoint);
            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        }

        /// <summary>
        /// Converts the given meter coordinates into pixel coordinates. Calls the delegate set in ConvertItemMetersToPixels.
        /// ConvertItemMetersToPixels must be set in order to use this method.
        /// </summary>
        protected BoxF ConvertItemMetersToPixelsForwarder(PointF3D location, SizeF3D size, SizeF3D screenVesselSize, ReferencePoint screenReferencePoint)
        {
            // Without a delegate the result is a box with empty location and size.
            if (ConvertItemMetersToPixels != null)
                return ConvertItemMetersToPixels(location, size, screenVesselSize, screenReferencePoint);
            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        } // ConvertItemMetersToPixelsForwarder

        /// <summary>
        /// Forwards the request for a conversion from pixels to meters to the adequate delegate.
        /// </summary>
        protected BoxF ConvertItemPixelsToMetersForwarder(PointF3D location, SizeF3D size, SizeF3D screenVesselSize, ReferencePoint screenReferencePoint)
        {
            // Same fallback for the reverse direction: an empty box when ConvertItemPixelsToMeters
            // is not set.
            if (ConvertItemPixelsToMeters != null)
                return ConvertItemPixelsToMeters(location, size, screenVesselSize, screenReferencePoint);
            return new BoxF(PointF3D.Empty, SizeF3D.Empty);
        } // ConvertItemPixelsToMetersForwarder

        /// <summary>
        /// To trigger the recalculation of the vessel on the screen. Results in the vessel being smaller
        /// or larger on the screen.
        /// </summary>
        private void RecalculateVesselOnScreen()
        {
            // Before any shape is set (VesselShape is null after InitializeComponent),
            // PointF3D.Default stands in for the vessel origin.
            PointF3D vesselOrigo = (vesselShapeView.VesselShape == null) ? PointF3D.Default : vesselShapeView.VesselShape.VesselOrigo;
            VesselLayoutEventArgs vesselArgs = new VesselLayoutEventArgs(vesselShapeView.ClientBounds, vesselOrigo);
            // The handler computes VesselBounds from the client bounds and the origin; with no
            // handler this throws EventNotHandledException.
            OnVesselScreenLayoutRecalculate(vesselArgs);
            vesselShapeView.VesselBounds = vesselArgs.VesselBounds;

            // The reference point is computed from the bounds just produced, so the vessel step
            // must come first.
            ReferencePointLayoutEventArgs referencePointArgs = new ReferencePointLayoutEventArgs(vesselArgs.VesselBounds, vesselOrigo);
            OnReferencePointScreenLayoutRecalculate(referencePointArgs);
            vesselShapeView.ReferencePoint.Location = referencePointArgs.ReferencePoint;

            // One redraw after both the vessel bounds and the reference point have changed.
            Refresh();
        } // RecalculateVesselOnScreen 

        /// <summary>
        /// Updates the main view
        /// </summary>
        /// <param name="monitoringPoint">The monitoring point to update</param>
        private void AddMainViewMonitoringPoint(IMonitoringPointViewObject monitoringPoint)
        {
            // Added before the row is created, so a duplicate Id throws without leaving an orphan
            // row behind.
            _monitoringPoints.Add(monitoringPoint.Id, monitoringPoint);
                        
            // Update datagridview
            int row = monitoringPointDataGrid.Rows.Add();
            DataGridViewRow item = monitoringPointDataGrid.Rows[row];
            // The Tag holds the Id as a boxed int; FindRowByIdentifier compares it with Equals,
            // and the handlers cast it back with (int).
            item.Tag = monitoringPoint.Id;
            UpdateListViewItem(item, monitoringPoint);
        } // AddMainViewMonitoringPoint

        /// <summary>
        /// Updates a list view item, defined by monitoring point
        /// </summary>
        /// <param name="monitoringPoint">The new version of the monitoring point</param>
        protected void UpdateListViewItem(IMonitoringPointViewObject monitoringPoint)
        {
            // When no row carries the Id, nothing is updated.
            DataGridViewRow updateRow = FindRowByIdentifier(monitoringPoint.Id);
            if (updateRow != null)
            {
                UpdateListViewItem(updateRow, monitoringPoint);
            }
        } // UpdateListViewItem

        /// <summary>
        /// Updates the information show for a given monitoring point.
        /// </summary>
        /// <param name="item">DataGridViewRow to update</param>
        /// <param name="monitoringPoint">Monitoring point to show</param>
        protected virtual void UpdateListViewItem(DataGridViewRow item, IMonitoringPointViewObject monitoringPoint)
        {            
            // Cells are addressed by column name, so the same code works for both column layouts.
            item.Cells[mpNumberColumn.Name].Value = monitoringPoint.Id;
            item.Cells[mpNameColumn.Name].Value = monitoringPoint.Name;
            // Locations are stored in the base distance unit and shown converted to the user's
            // current unit; OnCellEndEdit converts them back. Convert.ToSingle matches the
            // column's float ValueType.
            item.Cells[mpPositionXColumn.Name].Value = Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(monitoringPoint.Location.X));
            item.Cells[mpPositionYColumn.Name].Value = Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(monitoringPoint.Location.Y));
            item.Cells[mpPositionZColumn.Name].Value = Convert.ToSingle(UnitConversion.DistanceToCurrentUnit(monitoringPoint.Location.Z));
            
            // These cells exist only in the VMS/HMS grid.
            if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                item.Cells[mpSymbolSizeColumn.Name].Value = MagnificationLevel(monitoringPoint.Magnification);
                // A point without a sensor leaves the sensor cell as it is.
                if (monitoringPoint.Sensor != null)
                {
                    item.Cells[mpSensorColumn.Name].Value = monitoringPoint.Sensor;
                }

                // The 'as' cast gives null for any other attachment type, and the summary then
                // stays "Empty".
                MonitoringPointAttachmentViewObject attachment = monitoringPoint.Attachment as MonitoringPointAttachmentViewObject;

                string monData = "Empty";
                // HMS always shows the same fixed text, whatever the attachment holds.
                if (TaltezoProductUtils.IsHMS(Product))
                {
                    monData = "Helideck operation rules";
                }
                else if (null != attachment && attachment.Measurements.Count > 0)
                {
                    // Each measurement counts once toward alerts when AlarmValue is not NaN and
                    // once toward warnings when WarningValue is not NaN. Example: alarms (2.0,
                    // NaN, 1.5) and warnings (NaN, NaN, 1.0) give "Warnings=1 Alerts=2".
                    int numWarnings = 0, numAlarms = 0;
                    foreach (IMonitoringObservationPointViewObject point in attachment.Measurements)
                    {
                        if (!double.IsNaN(point.AlarmValue))
                            numAlarms++;
                        if (!double.IsNaN(point.WarningValue))
                            numWarnings++;
                    }
                    monData = string.Format(ENFormat.FrameworkCulture, "Defined limits: Warnings={0} Alerts={1}", numWarnings, numAlarms);
                }
                item.Cells[mpDataColumn.Name].Value = monData;
            }
        } // UpdateListViewItem

        /// <summary>
        /// Updates the main view - a datagridview
        /// </summary>
        /// <param name="monitoringPoint">The monitoring point to update</param>
        /// <param name="name">The name of the monitoring point</param>
        /// <param name="location">The location of the monitoring points</param>
        /// <param name="sensor">The sensor defined to be vital for the monitoring points</param>
        private void UpdateMainViewMonitoringPoint(IMonitoringPointViewObject monitoringPoint, string name, PointF3D location, ISensorViewObject sensor)
        {
            // All three values are written before validation, and validation is always raised as a
            // Position change.
            monitoringPoint.Location = location;
            monitoringPoint.Name = name;
            monitoringPoint.Sensor = sensor;
            ItemValidationEventArgs<IMonitoringPointViewObject> validationEventArgs = new ItemValidationEventArgs<IMonitoringPointViewObject>(monitoringPoint, ItemChangeType.Position);
            // Subscribers may set Cancel, ErrorMessage and ValidItem on the args; with no
            // subscriber nothing is changed.
            OnMonitoringPointValidating(validationEventArgs);

            if (validationEventArgs.Cancel)
            {
                // Only the location is reverted, to ValidItem's location; the new name and sensor
                // are kept.
                monitoringPoint.Location = validationEventArgs.ValidItem.Location;
                UpdateListViewItem(monitoringPoint);
                // The vessel view is redrawn before the message box blocks, so it already shows
                // the reverted position.
                vesselShapeView.Refresh();
                CaldeviaMessageBox.Show(validationEventArgs.ErrorMessage, "Cannot move to location", MessageButtons.OK, MessageIcons.Information);
            }
            else
            {
                UpdateListViewItem(monitoringPoint);
            }
        } // UpdateMainViewMonitoringPoint

        /// <summary>
        /// Handles a point placed in the vessel view: it gets a default attachment and a grid row,
        /// and then MonitoringPointAdded is raised, which also recalculates the layout. The 'as'
        /// cast gives null for a ViewObject that is not an IMonitoringPointViewObject.
        /// </summary>
        private void OnMonitoringPointAdded(object sender, ConfigurationItemEventArgs<Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen.IMonitoringPointScreenObject> e)
        {
            IMonitoringPointViewObject viewObject = e.Item.ViewObject as IMonitoringPointViewObject;
            AddMonitoringPointAttachmentViewObject(viewObject, null);
            AddMainViewMonitoringPoint(viewObject);
            OnMonitoringPointAdded(new ConfigurationItemEventArgs<IMonitoringPointViewObject>(viewObject));
        }

        private void OnMonitoringPointDeleted(object sender, ItemIdEventArgs e)
        {
            // The dictionary entry and the grid row are removed first, so subscribers to
            // MonitoringPointDeleted see the point already gone.
            DeleteMonitoringPoint(e.Id);
            OnMonitoringPointDeleted(e);
        }

        /// <summary>
        /// Shows a message and suppresses the grid's exception. For a known row, Cancel=false ends
        /// the edit and the switch puts the stored Location X, Y or Z back into column 1, 2 or 3.
        /// For any other row, Cancel=true keeps the editor open.
        /// </summary>
        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)            
        {
            DataGridViewRow errorRow = monitoringPointDataGrid.Rows[e.RowIndex];
            // The Tag is cast to int, which relies on every row carrying an Id from
            // AddMainViewMonitoringPoint.
            if (errorRow != null && _monitoringPoints.ContainsKey((int)errorRow.Tag))
            {
                IMonitoringPointViewObject monitoringPoint = _monitoringPoints[(int)errorRow.Tag];
                CaldeviaMessageBox.Show("The value is not a valid coordinate", "Illegal input", MessageButtons.OK, MessageIcons.Information);
                e.ThrowException = false;
                e.Cancel = false;
                switch (e.ColumnIndex)
                {
                    case 1:
                        errorRow.Cells[e.ColumnIndex].Value = monitoringPoint.Location.X;
                        break;
                    case 2:
                        errorRow.Cells[e.ColumnIndex].Value = monitoringPoint.Location.Y;
                        break;
                    case 3:
                        errorRow.Cells[e.ColumnIndex].Value = monitoringPoint.Location.Z;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                CaldeviaMessageBox.Show("The value is not a valid coordinate", "Illegal input", MessageButtons.OK, MessageIcons.Information);
                e.ThrowException = false;
                e.Cancel = true;
            }
        }

        private void OnVerticalScrollBarVisibleChanged(object sender, EventArgs e)
        {
            // Showing or hiding the vertical bar changes the width left for the columns.
            ResizeDataGridColumns(monitoringPointDataGrid);
        }
        /// <summary>
        /// MonitoringPoint monitoring point was selected row changed eventhandler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">MonitoringPointIdEventArgs</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="The VesselScreenLayoutRecalculate event is checked before calling this method.")]
        protected void OnMonitoringPointSelected(object sender, EventArgs e)
        {
            // Used to prevent duplicate calls to OnMonitoringPointSelected when ClearSelection is executed.
            if (EventsSuspended)
            {
                return;
            }

            // Only grids are expected as senders; any other sender counts as "no selection" and
            // deselects in both views.
            DataGridView dataGrid = sender as DataGridView;
            if (dataGrid != null && dataGrid.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = dataGrid.SelectedRows[0];
                // A row without a Tag is not a point, so the selection is dropped.
                if (selectedRow.Tag != null)
                {
                    int selectedId = (int)selectedRow.Tag;
                    if (_monitoringPoints.ContainsKey(selectedId))
                    {
                        // Selecting through the Id setter suspends events, refreshes the row, and
                        // then the vessel view is told to highlight the same point.
                        SelectedMonitoringPointId = selectedId;

                        // Inform the vesselshapeview
                        vesselShapeView.ChangeCurrentMonitoringPoint(selectedId);
                    }
                }
                else
                {
                    dataGrid.ClearSelection();
                }
            }
            else
            {
                // No selection => deterministic
                SelectedMonitoringPointId = -1;
                
                // Inform the vesselshapeview
                vesselShapeView.ChangeCurrentMonitoringPoint(-1);
            }
        } // OnMonitoringPointSelected

        private void OnMonitoringPointSelected(object sender, ItemIdEventArgs e)
        {
            // Selection made in the vessel view updates only the grid; the vessel view is not told
            // again, so there is no loop.
            SelectedMonitoringPointId = e.Id;
        }

        private void OnMonitoringPointDeselected(object sender, ItemIdEventArgs e)
        {
            // -1 is never a key, so this clears the selection.
            SelectedMonitoringPointId = -1;
        }

        /// <summary>
        /// MonitoringPointScreenObject location changed eventhandler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">MonitoringPointIdEventArgs</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="The VesselScreenLayoutRecalculate event is checked before calling this method.")]
        private void OnMonitoringPointLocationChanged(
            object sender, ConfigurationItemEventArgs<IMonitoringPointScreenObject> e)
        {
            // The moved screen object's view object is validated before anything is stored; the
            // 'as' cast gives null for other view object types.
            ItemValidationEventArgs<IMonitoringPointViewObject> validationEventArgs = new ItemValidationEventArgs<IMonitoringPointViewObject>(e.Item.ViewObject as IMonitoringPointViewObject, ItemChangeType.Position);
            OnMonitoringPointValidating(validationEventArgs);
            if (validationEventArgs.Cancel)
            {
                // Return the screen object to the original location
                e.Item.ViewObject.Location = validationEventArgs.ValidItem.Location;
                vesselShapeView.Refresh();
                CaldeviaMessageBox.Show(validationEventArgs.ErrorMessage, "Cannot move to location", MessageButtons.OK, MessageIcons.Information);
            }
            else
            {
                IMonitoringPointViewObject viewObject = (IMonitoringPointViewObject)e.Item.ViewObject;
                // The stored object is looked up by Id; the indexer throws KeyNotFoundException
                // for an Id that was never added.
                IMonitoringPointViewObject mpViewObject = _monitoringPoints[viewObject.Id];

                // The values are copied into the stored object; UpdateMainViewMonitoringPoint runs
                // the validation event a second time on it.
                UpdateMainViewMonitoringPoint(mpViewObject, viewObject.Name, viewObject.Location, viewObject.Sensor);
                // Raising the change also recalculates the vessel layout.
                OnMonitoringPointChanged(new ConfigurationItemEventArgs<IMonitoringPointViewObject>(mpViewObject));
            }
        } // OnMonitoringPointLocationChanged

        /// <summary>
        /// CursorPositionChanged eventhandler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">CursorPositionEventArgs</param>
        private void OnCursorPositionChanged(object sender, CursorPositionEventArgs e)
        {
            // Re-raises the vessel view's cursor position with this control as the sender.
            OnCursorPositionChanged(e);
        } // OnCursorPositionChanged

        /// <summary>
        /// DataGridView.CellEndEdit eventhandler
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">DataGridViewCellEventArgs</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="The VesselScreenLayoutRecalculate event is checked before calling this method.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The row's Tag is cast to int, so the point must have been added through
            // AddMainViewMonitoringPoint.
            DataGridViewRow selectedRow = monitoringPointDataGrid.Rows[e.RowIndex];
            if (selectedRow != null && _monitoringPoints.ContainsKey((int)selectedRow.Tag))
            {
                IMonitoringPointViewObject monitoringPoint = _monitoringPoints[(int)selectedRow.Tag];
                // An empty or null name is refused: the old name is written back into the cell and
                // a message is shown.
                if (e.ColumnIndex == mpNameColumn.Index)
                {
                    string name = selectedRow.Cells[e.ColumnIndex].Value as string;
                    if (!string.IsNullOrEmpty(name))
                    {
                        monitoringPoint.Name = name;
                        // UpdateMonitoringPoint validates, refreshes the row and the vessel view,
                        // and raises MonitoringPointChanged.
                        UpdateMonitoringPoint(monitoringPoint.Id, monitoringPoint.Name, monitoringPoint.Location, monitoringPoint.Size, monitoringPoint.Sensor);
                    }
                    else
                    {
                        selectedRow.Cells[e.ColumnIndex].Value = monitoringPoint.Name;
                        CaldeviaMessageBox.Show("A name must be specified", "Invalid name", MessageButtons.OK, MessageIcons.Information);
                    }
                }
                else if (e.ColumnIndex == mpPositionXColumn.Index || e.ColumnIndex == mpPositionYColumn.Index || e.ColumnIndex == mpPositionZColumn.Index)
                {
                    // Editing one coordinate rebuilds the whole location, so all three cells are
                    // read. The casts work because the cells hold floats. Example: cells 12.5, -3
                    // and 0 each go through DistanceFromCurrentUnit before becoming the new
                    // location.
                    float x = (float)selectedRow.Cells[mpPositionXColumn.Index].Value;
                    float y = (float)selectedRow.Cells[mpPositionYColumn.Index].Value;
                    float z = (float)selectedRow.Cells[mpPositionZColumn.Index].Value;
                    PointF3D newLocation = new PointF3D(Convert.ToSingle(UnitConversion.DistanceFromCurrentUnit(x)), Convert.ToSingle(UnitConversion.DistanceFromCurrentUnit(y)), Convert.ToSingle(UnitConversion.DistanceFromCurrentUnit(z)));
                    monitoringPoint.Location = newLocation;                    
                    UpdateMonitoringPoint(monitoringPoint.Id, monitoringPoint.Name, monitoringPoint.Location, monitoringPoint.Size, monitoringPoint.Sensor);
                }
                // The sensor column exists only in the VMS/HMS grid; this check keeps
                // mpSensorColumn from being read when it is null.
                if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
                {                    
                    if (e.ColumnIndex == mpSensorColumn.Index)
                    {
                        // The combo's ValueMember is Value, so the cell holds a SensorViewObject;
                        // anything else clears the point's sensor.
                        SensorViewObject newSensor = selectedRow.Cells[e.ColumnIndex].Value as SensorViewObject;
                        if (newSensor != null)
                        {
                            monitoringPoint.Sensor = newSensor;
                        }
                        else
                        {
                            monitoringPoint.Sensor = null;
                        }
                        UpdateMonitoringPoint(monitoringPoint.Id, monitoringPoint.Name, monitoringPoint.Location, monitoringPoint.Size, monitoringPoint.Sensor);
                    }
                }
            }
        } // OnCellEndEdit

        /// <summary>
        /// Only the three position columns are checked; every other column is accepted as it is.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == mpPositionXColumn.Index || e.ColumnIndex == mpPositionYColumn.Index || e.ColumnIndex == mpPositionZColumn.Index)
            {
                float n;
                // Cancelling keeps the user in the cell until the text parses with the same
                // culture the column uses for display. NumberStyles.Float allows a sign, a decimal
                // point, an exponent and surrounding whitespace, but not a group separator. "12.5"
                // parses, while a value containing a thousands separator does not. Mono's grid hands
                // the value already parsed to the column's type, which is turned back into text.
                e.Cancel = !float.TryParse(Convert.ToString(e.FormattedValue, ENFormat.FrameworkCulture), NumberStyles.Float, ENFormat.FrameworkCulture, out n);
                return;
            }

            // Other columns are never held in edit by this handler.
            e.Cancel = false;
        }
        /// <summary>
        /// Opens the thresholds dialog when the data column of a point row is double-clicked. Fixed
        /// mode and header clicks (RowIndex -1) are ignored.
        /// </summary>
        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!Fixed && e.RowIndex >= 0)
            {
                DataGridViewRow currentRow = monitoringPointDataGrid.Rows[e.RowIndex];
                // The Tag is cast and looked up directly, which relies on every row belonging to a
                // stored point.
                int selectedId = (int)currentRow.Tag;
                IMonitoringPointViewObject candidate = _monitoringPoints[selectedId];

                if (mpDataColumn.Index == e.ColumnIndex)
                {
                    ProcessThresholdsChangeRequest(candidate);
                }
            }
        }
        /// <summary>
        /// VesselLayoutRecalculate eventhandler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">VesselLayoutEventArgs</param>
        private void OnVesselLayoutRecalculate(object sender, VesselLayoutEventArgs e)
        {
            // Re-raised through this control; with no subscriber this throws
            // EventNotHandledException.
            OnVesselScreenLayoutRecalculate(e);            
        } // OnVesselLayoutRecalculate

        /// <summary>
        /// ReferencePointRecalculate eventhandler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ReferencePointLayoutEventArgs</param>
        private void OnReferencePointRecalculate(object sender, ReferencePointLayoutEventArgs e)
        {
            // Re-raised through this control; with no subscriber this throws
            // EventNotHandledException.
            OnReferencePointScreenLayoutRecalculate(e);            
        } // OnReferencePointRecalculate
                
        /// <summary>
        /// OnMonitoringPointMagnificationChange
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">MonitoringPointMagnificationChangedEventArgs</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected virtual void OnMonitoringPointMagnificationChanged(object sender, MonitoringPointMagnificationChangedEventArgs e)
        {
            // Re-raised with this control as the sender instead of the screen object.
            if (MonitoringPointMagnificationChanged != null)
                MonitoringPointMagnificationChanged(this, e);
        } // OnMonitoringPointMagnificationChange

        /// <summary>
        /// Updates the list view
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        protected void OnAttachmentChanged(object sender, EventArgs e)
        {
            // Updates the main view (not the vesselview)
            IMonitoringPointAttachmentViewObject attachment = sender as IMonitoringPointAttachmentViewObject;
            // The owner's grid row is refreshed, not the vessel view. A sender that is not an
            // attachment makes the 'as' cast give null, and reading Owner then throws
            // NullReferenceException.
            UpdateListViewItem(attachment.Owner);
        }
        /// <summary>
        /// OnLayerItemAdded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ConfigurationLayerEventArgs</param>
        protected void OnLayerItemAdded(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            // Recalculate vessel
            RecalculateVesselOnScreen();
        } // OnLayerItemAdded

        /// <summary>
        /// OnLayerItemChanged 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ConfigurationLayerEventArgs</param>
        protected void OnLayerItemChanged(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            // Recalculate vessel
            RecalculateVesselOnScreen();
        } // OnLayerItemChanged

        /// <summary>
        /// OnLayerItemDeleted
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ConfigurationLayerEventArgs</param>
        protected void OnLayerItemDeleted(object sender, ConfigurationLayerEventArgs<IConfigurationScreenObject> e)
        {
            // Recalculate vessel
            RecalculateVesselOnScreen();
        } // OnLayerItemDeleted        
        #endregion

        #region Protected and controled descendant methods

        private void DeselectAllItems()
        {
            // Clears only the grid; the selected point field is left as it is.
            monitoringPointDataGrid.ClearSelection();
        }

        /// <summary>
        /// Finds the ListViewItem byt its identifiers
        /// </summary>        
        protected DataGridViewRow FindRowByIdentifier(int identifier)
        {
            // Walks the rows in order and returns the first row whose Tag equals the Id, or null
            // if none does. Equals compares the boxed int by value, so Tag 5 matches identifier 5.
            DataGridViewRow found = null;
            int i = 0;
            while (found == null && i < monitoringPointDataGrid.Rows.Count)
            {
                DataGridViewRow item = monitoringPointDataGrid.Rows[i++];
                if (item.Tag.Equals(identifier))
                    found = item;
            }

            return found;
        }

        /// <summary>
        /// Changes the units in the dialog from SI to imperial. Used when users change preferences i running mode.
        /// </summary>
        protected virtual void ChangeUnits()
        {
            // Before Product is set there is no group, and nothing changes.
            if (monitoringPointDataGrid.Groups.Count > 0)
            {
                // Both grid builders add exactly one group, the position group, so index 0 is that
                // group.
                Group positionGroup = monitoringPointDataGrid.Groups[0];
                positionGroup.Heading = string.Format(CultureInfo.InvariantCulture, "Position [{0}]", UnitConversion.UnitDistance);
            }            
        } // ChangeUnits

        /// <summary>
        /// Takes the current zoom level and return the friendly version.
        /// </summary>
        /// <param name="magnificationValue">Magnification factor</param>
        /// <returns>User-friendly outout</returns>
        private static string MagnificationLevel(float magnificationValue)
        {
            // 1 shows "Normal", 0.5 shows "Small" and 2 shows "Large". NaN fails both comparisons
            // and so also shows "Normal".
            string zoomValue = "Normal";

            if (magnificationValue < 1f)
                zoomValue = "Small";
            else if (magnificationValue > 1f)
                zoomValue = "Large";

            return zoomValue;
        }

        /// <summary>
        /// Method to handle requests to edit VMS monitoring point
        /// </summary>
        /// <param name="candidate">Monitoring point to edit</param>
        private void ProcessThresholdsChangeRequest(IMonitoringPointViewObject candidate)
        {
            // The thresholds can be edited only once the point has a sensor; without one the user
            // gets a message instead.
            if (candidate.Sensor != null)
            {
                MPThresholdDialog mpThresholdsDialog
                    = new MPThresholdDialog(candidate, 9, IsStatisticsDisabled);
                // Only OK refreshes the row and raises MonitoringPointAttachmentChanged with the
                // point's Id and attachment; cancelling leaves everything as it was.
                if (CaldeviaApplication.ShowDialog(mpThresholdsDialog) == DialogResult.OK)
                {
                    UpdateListViewItem(candidate);
                    MonitoringPointAttachmentChangedEventArgs eventArgs
                        = new MonitoringPointAttachmentChangedEventArgs(candidate.Id, candidate.Attachment);
                    OnMonitoringPointMeasurementsChanged(eventArgs);
                }
            }
            else
            {
                CaldeviaMessageBox.Show("You must choose a MRU before you can edit the thresholds.", "Select MRU", MessageButtons.OK, MessageIcons.None);
            }
        }

        /// <summary>
        /// Call MonitoringPointMeasurementsChanged event.
        /// </summary>
        /// <param name="e">MonitoringPointAttachmentChangedEventArgs</param>
        protected virtual void OnMonitoringPointMeasurementsChanged(MonitoringPointAttachmentChangedEventArgs e)
        {
            // Raises MonitoringPointAttachmentChanged with this control as the sender; with no
            // subscriber nothing happens.
            if (MonitoringPointAttachmentChanged != null)
                MonitoringPointAttachmentChanged(this, e);
        }

        /// <summary>
        /// Call MonitoringPointChanged event.
        /// </summary>
        /// <param name="e">ConfigurationItemEventArgs</param>
        protected virtual void OnMonitoringPointChanged(ConfigurationItemEventArgs<IMonitoringPointViewObject> e)
        {
            // The layout is recalculated even when nobody subscribes to MonitoringPointChanged.
            if (MonitoringPointChanged != null)
                MonitoringPointChanged(this, e);
            RecalculateVesselOnScreen();
        } // OnMonitoringPointChanged

        /// <summary>
        /// Call MonitoringPointValidating event.
        /// </summary>
        /// <param name="e">MonitoringPointDataEventArgs</param>
        protected virtual void OnMonitoringPointValidating(ItemValidationEventArgs<IMonitoringPointViewObject> e)
        {
            // Raises MonitoringPointValidating; with no subscriber the args stay as their caller
            // built them.
            if (MonitoringPointValidating != null)
                MonitoringPointValidating(this, e);
        } // OnMonitoringPointValidating

        /// <summary>
        /// Call ReferencePointRecalculate event.
        /// </summary>
        /// <param name="e">ReferencePointLayoutEventArgs</param>
        protected virtual void OnReferencePointScreenLayoutRecalculate(ReferencePointLayoutEventArgs e)
        {
            // This event is required: without a handler the reference point cannot be placed, so
            // an exception is thrown.
            if (ReferencePointScreenLayoutRecalculate == null)
                throw new EventNotHandledException("ReferencePointScreenLayoutRecalculate");

            ReferencePointScreenLayoutRecalculate(this, e);
        } // OnReferencePointScreenLayoutRecalculate

        /// <summary>
        /// Call VesselLayoutRecalculate event.
        /// </summary>
        /// <param name="e">VesselLayoutEventArgs</param>
        protected virtual void OnVesselScreenLayoutRecalculate(VesselLayoutEventArgs e)
        {
            // This event is required: without a handler the vessel bounds cannot be computed, so
            // an exception is thrown.
            if (VesselScreenLayoutRecalculate == null)
                throw new EventNotHandledException("VesselScreenLayoutRecalculate");

            VesselScreenLayoutRecalculate(this, e);
        } // OnVesselScreenLayoutRecalculate

        /// <summary>
        /// Call monitoring point added event.
        /// </summary>
        /// <param name="e">MonitoringPointIdEventArgs</param>
        protected virtual void OnMonitoringPointAdded(ConfigurationItemEventArgs<IMonitoringPointViewObject> e)
        {
            if (MonitoringPointAdded != null)
                MonitoringPointAdded(this, e);

            // The layout is recalculated after the subscribers have run, even when there are none.
            RecalculateVesselOnScreen();
        } // OnMonitoringPointAdded

        /// <summary>
        /// Call monitoring point deleted event.
        /// </summary>
        /// <param name="e">MonitoringPointIdEventArgs</param>
        protected virtual void OnMonitoringPointDeleted(ItemIdEventArgs e)
        {
            if (MonitoringPointDeleted != null)
                MonitoringPointDeleted(this, e);

            // The layout is recalculated after the subscribers have run, even when there are none.
            RecalculateVesselOnScreen();
        } // OnMonitoringPointDeleted

        /// <summary>
        /// Call CursorPositionChanged event.
        /// </summary>
        /// <param name="e">CursorPositionEventArgs</param>
        protected virtual void OnCursorPositionChanged(CursorPositionEventArgs e)
        {
            // Forwards the cursor position only when there is a subscriber; otherwise nothing
            // happens.
            if (CursorPositionChanged != null)
                CursorPositionChanged(this, e);
        } // OnCursorPositionChanged       
        #endregion

        /// <summary>
        /// Product
        /// </summary>
        public override TaltezoProduct Product
        {
            // The getter is protected, so outside code can only set the product.
            protected get
            {
                return base.Product;
            }
            set
            {
                // The base value is stored first, because the grid builders and later row updates
                // read Product.
                base.Product = value;
                // VMS and HMS get the eight-column grid; every other product gets the five-column
                // grid.
                if (TaltezoProductUtils.IsVMS(value) || TaltezoProductUtils.IsHMS(value))
                {
                    InitializeVmmDataGrid();
                }
                else
                {
                    InitializeSimpleDataGrid();
                }
            }
        }

        /// <summary>
        /// Delegated from VesselView.MaxMonitoringPoints
        /// </summary>
        public int MaxMonitoringPoints
        {
            get
            {
                // Reads the limit straight from vesselShapeView; this control stores no value of
                // its own.
                return vesselShapeView.MaxMonitoringPoints;
            }
            set
            {
                vesselShapeView.MaxMonitoringPoints = value;
            }
        }

        /// <summary>
        /// Show sensors
        /// </summary>
        public bool ShowSensors
        {
            // Reads and writes the checkbox directly; setting it raises CheckedChanged and so the
            // show/hide event.
            get { return chkShowConfiguredSensors.Checked; }
            set { chkShowConfiguredSensors.Checked = value; }
        } // ShowSensors

        /// <summary>
        /// Show equipment
        /// </summary>
        public bool ShowEquipment
        {
            get { return chkShowConfiguredEquipment.Checked; }
            set { chkShowConfiguredEquipment.Checked = value; }
        } // ShowEquipment
        /// <summary>
        /// The equipment checkbox visibility controller
        /// </summary>
        public bool ShowEquipmentVisible
        {
            // Controls only whether the equipment checkbox is visible, not its checked state.
            get { return chkShowConfiguredEquipment.Visible; }
            set { chkShowConfiguredEquipment.Visible = value; }
        } // ShowEquipmentVisible

        /// <summary>
        /// Determines whether statistics are disabled in the thresholds dialog
        /// </summary>
        public bool IsStatisticsDisabled { get; set; }

        /// <summary>
        /// Acts only when ShowHideSensors has a subscriber. The checkbox's new state is passed on,
        /// and the vessel layout is then recalculated.
        /// </summary>
        private void OnShowSensorsCheckedChanged(object sender, EventArgs e)
        {
            if (ShowHideSensors != null)
            {
                CheckBox checkBox = sender as CheckBox;
                ShowHideSensors(this, new ShowHideItemsEventArgs(checkBox.Checked));
                RecalculateVesselOnScreen();
            }
        } // OnShowSensorsCheckedChanged

        /// <summary>
        /// Works like the sensors checkbox handler, but raises ShowHideEquipment.
        /// </summary>
        private void OnShowEquipmentCheckedChanged(object sender, EventArgs e)
        {
            if (ShowHideEquipment != null)
            {
                CheckBox checkBox = sender as CheckBox;
                ShowHideEquipment(this, new ShowHideItemsEventArgs(checkBox.Checked));
                RecalculateVesselOnScreen();
            }
        } // OnShowEquipmentCheckedChanged

        #region Component Designer generated code

        /// <summary>
        /// Designer-created controls. vesselShapeView and monitoringPointDataGrid are the two views
        /// that the methods above keep in step.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MonitoringPointEditorView vesselShapeView;
        private CaldeviaCheckBox chkShowConfiguredSensors;
        private GroupedDataGridView monitoringPointDataGrid;
        /// <summary>
        /// Split container holding the vessel view and the grid
        /// </summary>
        protected SplitContainer splitContainer;
        private CaldeviaLabel lblHelp;
        private CaldeviaCheckBox chkShowConfiguredEquipment;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only when called from Dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the control: the vessel editor fills the top panel, and the bottom panel is
        /// fixed in size and holds the grid, the two checkboxes and the help label. The initial
        /// sizes are 582×521 with the splitter at 332. Both checkboxes start checked, and their
        /// CheckedChanged events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ReferencePoint referencePoint1 = new ReferencePoint();
            this.splitContainer = new SplitContainer();
            this.vesselShapeView = new MonitoringPointEditorView();
            this.lblHelp = new CaldeviaLabel();
            this.chkShowConfiguredEquipment = new CaldeviaCheckBox();
            this.chkShowConfiguredSensors = new CaldeviaCheckBox();
            this.monitoringPointDataGrid = new GroupedDataGridView();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.FixedPanel = FixedPanel.Panel2;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.vesselShapeView);
            this.splitContainer.Panel2.Controls.Add(this.monitoringPointDataGrid);
            this.splitContainer.Panel2.Controls.Add(this.chkShowConfiguredSensors);
            this.splitContainer.Panel2.Controls.Add(this.chkShowConfiguredEquipment);
            this.splitContainer.Panel2.Controls.Add(this.lblHelp);
            this.splitContainer.Size = new Size(582, 521);
            this.splitContainer.SplitterDistance = 332;
            this.splitContainer.TabIndex = 1;
            // 
            // vesselShapeView
            // 
            this.vesselShapeView.AppContext = null;
            this.vesselShapeView.CurrentItem = null;
            this.vesselShapeView.Dock = DockStyle.Fill;
            this.vesselShapeView.IsMaximised = false;
            this.vesselShapeView.Location = new Point(0, 0);
            this.vesselShapeView.MaximiseButton = false;
            this.vesselShapeView.MaxMonitoringPoints = int.MaxValue;
            this.vesselShapeView.MonitoringPointMagnification = 1F;
            this.vesselShapeView.Name = "vesselShapeView";
            referencePoint1.Name = "";
            this.vesselShapeView.ReferencePoint = referencePoint1;
            this.vesselShapeView.ShowToolBar = true;
            this.vesselShapeView.Size = new Size(582, 332);
            this.vesselShapeView.TabIndex = 0;
            this.vesselShapeView.VesselShape = null;
            // 
            // lblHelp
            // 
            this.lblHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblHelp.AutoSize = true;
            this.lblHelp.BackColor = Color.FromArgb(239, 239, 239);
            this.lblHelp.FontColour = CaldeviaColourTypes.Black;
            this.lblHelp.FontType = CaldeviaFontTypes.Small;
            this.lblHelp.ForeColor = Color.Black;
            this.lblHelp.Location = new Point(3, 167);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new Size(258, 15);
            this.lblHelp.TabIndex = 25;
            this.lblHelp.Text = "Monitoring points are entered relative to Origin";
            this.lblHelp.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chkShowConfiguredEquipment
            // 
            this.chkShowConfiguredEquipment.AutoSize = true;
            this.chkShowConfiguredEquipment.Checked = true;
            this.chkShowConfiguredEquipment.CheckState = CheckState.Checked;
            this.chkShowConfiguredEquipment.Cursor = Cursors.UpArrow;
            this.chkShowConfiguredEquipment.Location = new Point(111, 3);
            this.chkShowConfiguredEquipment.Name = "chkSeapathShowConfiguredEquipment";
            this.chkShowConfiguredEquipment.Size = new Size(115, 15);
            this.chkShowConfiguredEquipment.TabIndex = 5;
            this.chkShowConfiguredEquipment.Text = "Show equipment";
            this.chkShowConfiguredEquipment.UseVisualStyleBackColor = true;
            this.chkShowConfiguredEquipment.CheckedChanged += new EventHandler(this.OnShowEquipmentCheckedChanged);
            // 
            // chkShowConfiguredSensors
            // 
            this.chkShowConfiguredSensors.AutoSize = true;
            this.chkShowConfiguredSensors.Checked = true;
            this.chkShowConfiguredSensors.CheckState = CheckState.Checked;
            this.chkShowConfiguredSensors.Cursor = Cursors.UpArrow;
            this.chkShowConfiguredSensors.Location = new Point(3, 3);
            this.chkShowConfiguredSensors.Name = "chkSeapathShowConfiguredSensors";
            this.chkShowConfiguredSensors.Size = new Size(102, 15);
            this.chkShowConfiguredSensors.TabIndex = 0;
            this.chkShowConfiguredSensors.Text = "Show sensors";
            this.chkShowConfiguredSensors.UseVisualStyleBackColor = true;
            this.chkShowConfiguredSensors.CheckedChanged += new EventHandler(this.OnShowSensorsCheckedChanged);
            // 
            // monitoringPointDataGrid
            // 
            this.monitoringPointDataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.monitoringPointDataGrid.BackColor = Color.FromArgb(239, 239, 239);
            this.monitoringPointDataGrid.Location = new Point(3, 24);
            this.monitoringPointDataGrid.Name = "monitoringPointGrid";
            this.monitoringPointDataGrid.Size = new Size(576, 140);
            this.monitoringPointDataGrid.TabIndex = 1;
            // 
            // MonitoringPointView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "MonitoringPointView";
            this.Size = new Size(582, 521);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    } //class MonitoringPointView
} //namespace Taltezo.ClientConfiguration.Windowed.View
