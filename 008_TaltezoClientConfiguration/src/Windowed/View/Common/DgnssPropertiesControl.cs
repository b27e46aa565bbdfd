/*
 * Edits the properties of a DGNSS link by pairing each property with a DirtyValue and a WinForms
 * control. Setting an initial value on a DirtyValue raises InitialValueChanged, and the matching
 * handler copies that value into its control. A user edit travels the other way: the control's
 * handler writes to Value, and each ValueChanged is turned into a configuration-changed
 * notification. Choosing a format or a supplier runs ShowHideControls, which shows or hides the
 * rows, moves the antenna panel and resizes both the group box and the control. The owner should
 * fill the data sources before setting initial values, so that the combo box selections can find a
 * matching item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.UI.Drawing;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using static Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.DgnssProperties;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// Control for editing the DGNSS link properties.
    /// </summary>
    internal partial class DgnssPropertiesControl : CommunicationBaseControl
    {
        #region Attributes
        /// <summary>
        /// Holds one tracked value per edited property, and each is wired in the constructor to a
        /// handler that updates the UI.
        /// </summary>
        private DirtyValue<EDGNSSType> _type;
        private DirtyValue<string> _interfaceName;
        private DirtyValue<string> _supplier;
        private DirtyValue<int> _antennaID;
        private DirtyValue<int> _timeout;
        private DirtyValue<bool> _shortRange;
        private DirtyValue<int> _ggaInterval;
        /// <summary>
        /// These are switches set by the owner. ShowHideControls combines them with the rules for
        /// each format, so they can only hide rows that the format would otherwise show.
        /// </summary>
        private bool _showGgaInterval = true;
        private bool _showAntenna = true;
        #endregion

        #region Public events
        /// <summary>
        /// Raised after the user commits a supplier, once the layout has been updated. The argument
        /// carries the new supplier name.
        /// </summary>
        public event EventHandler<ConfigurationPropertiesChangedEventArgs> SupplierChanged;
        public event EventHandler FormatChanged;
        #endregion

        #region Construction
        public DgnssPropertiesControl()
        {
            // Each InitialValueChanged handler copies the value into a control, and each
            // ValueChanged funnels into OnDataValueChanged.
            _type = new DirtyValue<EDGNSSType>();
            _type.InitialValueChanged += OnTypeInitialValueChanged;
            _type.ValueChanged += OnDataValueChanged;

            _interfaceName = new DirtyValue<string>();
            _interfaceName.InitialValueChanged += OnInterfaceNameInitialValueChanged;
            _interfaceName.ValueChanged += OnDataValueChanged;

            _supplier = new DirtyValue<string>();
            _supplier.InitialValueChanged += OnSupplierInitialValueChanged;
            _supplier.ValueChanged += OnDataValueChanged;

            _antennaID = new DirtyValue<int>();
            _antennaID.InitialValueChanged += OnAntennaIDInitialValueChanged;
            _antennaID.ValueChanged += OnDataValueChanged;

            _timeout = new DirtyValue<int>();            
            _timeout.InitialValueChanged += OnTimeoutInitialValueChanged;
            _timeout.ValueChanged += OnDataValueChanged;

            _shortRange = new DirtyValue<bool>();
            _shortRange.InitialValueChanged += OnShortRangeInitialValueChanged;
            _shortRange.ValueChanged += OnDataValueChanged;

            _ggaInterval = new DirtyValue<int>();
            _ggaInterval.InitialValueChanged += OnGgaIntervalInitialValueChanged;
            _ggaInterval.ValueChanged += OnDataValueChanged;

            // The DirtyValue fields are created before InitializeComponent, so the handlers the
            // designer wires up never find a null field.
            InitializeComponent();
        }
        #endregion

        #region Public proeprties
        /// <summary>
        /// Binds the dictionary keys as format values and the dictionary values as display text.
        /// Display and value members are set before DataSource, so the binding uses them from the
        /// start.
        /// </summary>
        public IDictionary<object, string> TypeDataSource
        {            
            set
            {
                this.combFormat.DisplayMember = "Value";
                this.combFormat.ValueMember = "Key";
                this.combFormat.DataSource = DataSourceFromObject(value);                                
            }
        }

        public DirtyValue<EDGNSSType> Type
        {
            get { return _type; }
        }

        public DirtyValue<string> InterfaceName
        {
            get { return _interfaceName; }
        }

        /// <summary>
        /// The strings are bound directly, so SelectedItem is the supplier name itself;
        /// OnSupplierChanged and OnSupplierInitialValueChanged rely on this.
        /// </summary>
        public ICollection<string> SupplierDataSource
        {
            set
            {
                combSupplier.DataSource = value;
            }
        }

        public DirtyValue<int> Timeout
        {
            get { return _timeout; }
        }

        public DirtyValue<string> Supplier
        {
            get { return _supplier; }
        }

        public IDictionary<int, string> AntennaDataSource
        {
            set
            {
                // An empty dictionary unbinds the combo box and shows an explanatory tooltip, and
                // a non-empty one removes that tooltip again.
                if (value.Count > 0)
                {
                    cmbAntenna.DataSource = DataSourceFromObject(value);
                    cmbAntenna.DisplayMember = "Value";
                    cmbAntenna.ValueMember = "Key";
                    antennaToolTip.RemoveAll();
                }
                else
                {                    
                    // DataSource is cleared first because Items cannot be changed while the combo
                    // box is data-bound.
                    this.cmbAntenna.DataSource = null;                  
                   	this.cmbAntenna.Items.Clear();
                    antennaToolTip.ForeColor = CaldeviaColours.InfoText;
                    antennaToolTip.BackColor = CaldeviaColours.InfoColour;
                    antennaToolTip.SetToolTip(cmbAntenna, "No antenna defined in equipment");
                }
            }
        }

        public DirtyValue<int> AntennaID
        {
            get { return _antennaID; }
        }

        public DirtyValue<bool> ShortRange
        {
            get { return _shortRange; }
        }

        public DirtyValue<int> GgaInterval
        {
            get { return _ggaInterval; }
        }

        public bool ShowGgaInterval
        {
            get { return _showGgaInterval; }
            set
            {
                // The layout is only recomputed when the value really changes, using the current
                // type and supplier.
                if (_showGgaInterval != value)
                {
                    _showGgaInterval = value;
                    // Force update UI
                    ShowHideControls(Type.Value, Supplier.Value);
                }
            }
        }

        public bool ShowAntenna
        {
            get { return _showAntenna; }
            set
            {
                if (_showAntenna != value)
                {
                    _showAntenna = value;
                    // Force update UI
                    ShowHideControls(Type.Value, Supplier.Value);
                }
            }
        }
        #endregion

        #region Private properties

        private bool ShowHideRtcmProperties
        {
            get { return combSupplier.Visible; }
            // The supplier row appears whenever the format is RTCM. The GGA interval row also
            // needs ShowGgaInterval to be true.
            set
            {
                lblSupplier.Visible = value;
                combSupplier.Visible = value;
                chkGgaInterval.Visible = ShowGgaInterval && value;
                txtGgaInterval.Visible = ShowGgaInterval && value;
            }
        } 
        #endregion

        #region Private methods
        private void OnDataValueChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(e);
        }

        /// <summary>
        /// The NONE format leaves only the format row; its height is combFormat.Bottom (16 + 23 =
        /// 39) plus twice a margin of 3, which gives 45. Any other format ends the layout at the
        /// antenna panel. When the supplier row is shown, the panel goes below combSupplier: 68 + 3
        /// + 3 = 74, so the panel ends at 99 and the height is 105. When the supplier row is
        /// hidden, the panel takes the supplier label's place.
        /// </summary>
        private void ShowHideControls(EDGNSSType type, string supplier)
        {
            int newHeight = Height;
            if (type == EDGNSSType.NONE)
            {
                lblName.Visible = false;
                txtName.Visible = false;
                lblTimeout.Visible = false;
                txtTimeout.Visible = false;
                this.chbShortRange.Visible = false;
                ShowHideRtcmProperties = false;
                this.pnlAntenna.Visible = false;

                newHeight = this.combFormat.Bottom + this.combFormat.Margin.Bottom * 2;
            }
            else
            {
                lblName.Visible = true;
                txtName.Visible = true;
                lblTimeout.Visible = true;
                txtTimeout.Visible = true;
                this.pnlAntenna.Visible = ShowAntenna;

                // Only AIS and RTCM2 can have ShortRange, and not with the IALA supplier.
                ShowHideShortRange(type, supplier);

                ShowHideRtcmProperties = DgnssProperties.IsRtcm(type);

                // Align panel relative to supplier
                if (!combSupplier.Visible)
                {
                    this.pnlAntenna.Location = this.lblSupplier.Location;
                }
                else
                {
                    this.pnlAntenna.Location = new System.Drawing.Point(this.lblSupplier.Left, this.combSupplier.Bottom + this.combSupplier.Margin.Bottom + this.pnlAntenna.Margin.Top);
                }
                newHeight = this.pnlAntenna.Bottom + this.pnlAntenna.Margin.Bottom * 2;
            }
            this.AutoScroll = false;
            grpDGNSS.Height = newHeight;
            Height = newHeight;
            // The height is reassigned and reported on every call, even when no visibility has
            // changed.
            this.OnHeightChanged(EventArgs.Empty);
        }

        private void ShowHideShortRange(EDGNSSType type, string supplier)
        {
            // The comparison is case-sensitive, so only the exact text "IALA" hides the box. A
            // null supplier never matches here.
            if (string.Equals(supplier, "IALA", StringComparison.CurrentCulture) 
                || (type != EDGNSSType.AIS && type != EDGNSSType.RTCM2))
            {
                chbShortRange.Visible = false;
            }
            else
            {
                chbShortRange.Visible = true;
            }
        }

        private void OnGgaIntervalCheckedChanged(object sender, EventArgs e)
        {
            // The text box is only editable while the box is ticked; OnGgaIntervalChanged then
            // recomputes the stored interval from the new state.
            txtGgaInterval.Enabled = chkGgaInterval.Checked;
            OnGgaIntervalChanged(sender, e);

            // This reports a change even when no tracked value changes.
            OnConfigurationChanged(e);
        }
        /// <summary>
        /// An interval of 0 means the box is unticked. Setting Checked and Text fires the user-edit
        /// handlers, which write the value back. Loading 5 when the box was unticked first ticks it
        /// while the text still reads "0", which stores 0 for a moment; setting the text to "5"
        /// then stores 5.
        /// </summary>
        private void OnGgaIntervalInitialValueChanged(object sender, EventArgs e)
        {
            if (GgaInterval.Value == 0)
            {
                chkGgaInterval.Checked = false;
                txtGgaInterval.Text = "0";
            }
            else
            {
                chkGgaInterval.Checked = true;
                txtGgaInterval.Text = GgaInterval.Value.ToString(ENFormat.FrameworkCulture);
            }
        }
        private void OnShortRangeInitialValueChanged(object sender, EventArgs e)
        {
            chbShortRange.Checked = ShortRange.Value;
        }

        private void OnTimeoutInitialValueChanged(object sender, EventArgs e)
        {
            txtTimeout.Text = Timeout.Value.ToString(ENFormat.FrameworkCulture);
        }

        private void OnAntennaIDInitialValueChanged(object sender, EventArgs e)
        {
            cmbAntenna.SelectedValue = AntennaID.Value;
        }

        /// <summary>
        /// The layout is refreshed because the supplier decides whether the short-range box is
        /// visible.
        /// </summary>
        private void OnSupplierInitialValueChanged(object sender, EventArgs e)
        {
            combSupplier.SelectedItem = Supplier.Value;
            ShowHideControls(Type.Value, Supplier.Value);
        }

        private void OnInterfaceNameInitialValueChanged(object sender, EventArgs e)
        {
            txtName.Text = InterfaceName.Value;
        }

        /// <summary>
        /// ShowHideControls is called explicitly because SelectedValueChanged does not fire when
        /// the selection stays the same.
        /// </summary>
        private void OnTypeInitialValueChanged(object sender, EventArgs e)
        {
            combFormat.SelectedValue = Type.Value;
            ShowHideControls(Type.Value, Supplier.Value);
        }

        /// <summary>
        /// Unlike SelectionChangeCommitted, this event also fires for changes made in code, so the
        /// layout follows rebinding and initial loads. A null value, as can happen during
        /// rebinding, is skipped. The cast needs the format keys to be EDGNSSType values.
        /// </summary>
        private void OnFormatSelectedValueChanged(object sender, EventArgs e)
        {
            object selectedValue = combFormat.SelectedValue;
            if (selectedValue != null)
            {
                ShowHideControls((EDGNSSType)selectedValue, Supplier.Value);
            }
        }

        /// <summary>
        /// This runs only for a selection the user commits. Nothing selected is stored as NONE, and
        /// the layout is left to OnFormatSelectedValueChanged.
        /// </summary>
        private void OnFormatChanged(object sender, EventArgs e)
        {                                
            if (combFormat.SelectedValue == null)
            {
                _type.Value = EDGNSSType.NONE;
            }
            else
            {
                _type.Value = ((EDGNSSType)combFormat.SelectedValue);
            }

            OnFormatChanged(EventArgs.Empty);
        }

        private void OnInterfaceNameChanged(object sender, EventArgs e)
        {
            _interfaceName.Value = txtName.Text;
        }

        /// <summary>
        /// Text that does not parse, such as "" or "12a", leaves the last valid timeout in place;
        /// "30" stores 30.
        /// </summary>
        private void OnTimeOutChanged(object sender, EventArgs e)
        {
            int timeout = 0;
            if (int.TryParse(txtTimeout.Text, NumberStyles.Integer, ENFormat.FrameworkCulture, out timeout))
            {
                _timeout.Value = timeout;
            }
        }

        private void OnSupplierChanged(object sender, EventArgs e)
        {
            // The layout is updated before SupplierChanged is raised, so subscribers see the new
            // visibility.
            _supplier.Value = combSupplier.SelectedItem.ToString();
            ShowHideControls(this.Type.Value, _supplier.Value);
            ConfigurationPropertiesChangedEventArgs propertyEventArgs = new ConfigurationPropertiesChangedEventArgs(_supplier.Value);
            OnSupplierChanged(propertyEventArgs);
        }

        private void OnShortRangeChanged(object sender, EventArgs e)
        {
            _shortRange.Value = chbShortRange.Checked;
        }

        private void OnGgaIntervalChanged(object sender, EventArgs e)
        {
            int option = 0;
            // Text is ignored while the box is unchecked, and a disabled interval is stored as zero.
            if (chkGgaInterval.Checked && int.TryParse(txtGgaInterval.Text, NumberStyles.Integer, ENFormat.FrameworkCulture, out option))
            {
                _ggaInterval.Value = option;
            }
            else if (!chkGgaInterval.Checked)
            {
                _ggaInterval.Value = 0;
            }
        }

        private void OnAntennaChanged(object sender, EventArgs e)
        {
            // With nothing selected, for example after an empty antenna list, the ID becomes -1.
            if (cmbAntenna.SelectedValue != null)
            {
                _antennaID.Value = (int)cmbAntenna.SelectedValue;
            }
            else
            {
                _antennaID.Value = -1;
            }
        }

        private void OnSupplierChanged(ConfigurationPropertiesChangedEventArgs e)
        {
            // Without any subscriber, nothing is raised.
            if (SupplierChanged != null)
                SupplierChanged(this, e);
        }

        private void OnFormatChanged(EventArgs e)
        {
            if (FormatChanged != null)
                FormatChanged(this, e);
        }

        private void GroupExpandedStatusChanged()
        {
            // After the group box expands or collapses, the control takes its height so that
            // containers size around it.
            Height = grpDGNSS.Height;
        }

        private void OnGroupCollapsed(object sender, EventArgs e)
        {
            GroupExpandedStatusChanged();
        }

        private void OnGroupExpanded(object sender, EventArgs e)
        {
            GroupExpandedStatusChanged();
        }
        #endregion
    }
}
