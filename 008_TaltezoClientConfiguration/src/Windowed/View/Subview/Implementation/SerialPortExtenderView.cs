/*
 * Provides a WinForms panel for editing a serial port extender's address and type, and for opening
 * its configuration dialog or the add/remove ports tool. Each editable value is held in a
 * DirtyValue. When the model sets an initial value, the matching control is refreshed; when the
 * user edits a control, the DirtyValue is updated, which raises DataChanged unless events are
 * suspended. Address edits pass through subscribers of ValidatingAddress before they are stored.
 * The two buttons only raise request events and leave the work to whoever subscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public class SerialPortExtenderView : BaseView, ISerialPortExtenderView
    {
        /// <summary>
        /// Only validated text reaches this value, so it can lag behind what the text box shows.
        /// </summary>
        private readonly DirtyValue<string> _address;
        private readonly DirtyValue<SerialPortExtenderType> _extenderType;

        private IContainer components;
        private CaldeviaLabel stxLabel1;
        private CaldeviaTextBox txtAddress;
        private CaldeviaButton btnOpenConfig;
        private ErrorProvider errorProvider;
        private CaldeviaButton btnOpenAddRemovePorts;
        private CaldeviaLabel lblType;
        private CaldeviaComboBox cmbType;

        public SerialPortExtenderView()
        {
            InitializeComponent();

            _address = new DirtyValue<string>();
            _address.InitialValueChanged += OnAddressInitialValueChanged;
            _address.ValueChanged += OnDataValueChanged;

            _extenderType = new DirtyValue<SerialPortExtenderType>();
            _extenderType.InitialValueChanged += OnExtenderTypeInitialValueChanged;
            _extenderType.ValueChanged += OnDataValueChanged;
        }

        public event EventHandler<ValidationEventArgs<string>> ValidatingAddress;
        public event EventHandler ShowConfigurationDialogRequest;
        public event EventHandler StartAddRemovePortsApplicationRequest;

        #region ISerialPortExtenderView Members

        public DirtyValue<string> Address
        {
            get { return _address; }
        }

        public IDictionary<SerialPortExtenderType, string> ExtenderTypeDataSource
        {
            set
            {
                // Events are suspended during binding so that selection changes caused by setting
                // DataSource do not overwrite ExtenderType.
                SuspendEvents();
                // With these member names, the combo's value is each entry's key and its shown
                // text is the entry's value.
                cmbType.ValueMember = "Key";
                cmbType.DisplayMember = "Value";
                cmbType.DataSource = DataSourceFromObject(value);
                ResumeEvents();
            }
        }

        public DirtyValue<SerialPortExtenderType> ExtenderType
        {
            get { return _extenderType; }
        }

        public bool AddRemovePortButtonVisible
        {
            get { return btnOpenAddRemovePorts.Visible; }
            set { btnOpenAddRemovePorts.Visible = value; }
        }

        public bool ExtenderTypeVisible
        {
            get { return cmbType.Visible; }
            set
            {
                // The label is hidden along with the combo so no caption is left without its
                // field.
                cmbType.Visible = value;
                lblType.Visible = value;
            }
        }

        public Form MainForm
        {
            // This is null while the view is not hosted in a form.
            get { return ParentForm; }
        }

        public void ShowConfigurationDialog(Uri url)
        {
            // The dialog is modal and is disposed once ShowDialog returns.
            using (var dialog = new WebBasedConfigurationDialog())
            {
                dialog.Title = "Serial port extender configuration";
                dialog.Url = url;
                CaldeviaApplication.ShowDialog(dialog);
            }
        }

        #endregion

        #region Events

        private void OnExtenderTypeInitialValueChanged(object sender, EventArgs e)
        {
            // Events are suspended so that OnTypeChanged does not write the value back into
            // ExtenderType.
            SuspendEvents();
            cmbType.SelectedValue = ExtenderType.Value;
            ResumeEvents();
        }

        private void OnDataValueChanged(object sender, EventArgs e)
        {
            if (EventsSuspended == false)
                OnDataChanged(EventArgs.Empty);
        }

        private void OnAddressInitialValueChanged(object sender, EventArgs e)
        {
            // Setting Text raises TextChanged, so OnAddressChanged also validates the initial
            // address and updates the error marker and the button state.
            txtAddress.Text = Address.Value;
        }

        private void OnAddressChanged(object sender, EventArgs e)
        {
            // With no ValidatingAddress subscriber, edits are never copied into Address.
            if (EventsSuspended == false && ValidatingAddress != null)
            {
                ValidationEventArgs<string> validationEvent = new ValidationEventArgs<string>(txtAddress.Text);
                ValidatingAddress(this, validationEvent);

                if (validationEvent.ValidationResult)
                {
                    errorProvider.SetError(txtAddress, string.Empty);
                    btnOpenConfig.Enabled = true;
                    Address.Value = txtAddress.Text;
                }
                else
                {
                    // An invalid entry keeps the last valid Address and disables the configuration
                    // button until the text passes again.
                    errorProvider.SetError(txtAddress, validationEvent.Message);
                    btnOpenConfig.Enabled = false;
                }
            }
        }

        private void OnOpenConfigClick(object sender, EventArgs e)
        {
            if (ShowConfigurationDialogRequest != null)
                ShowConfigurationDialogRequest(this, e);
        }

        private void OnAddRemovePortsClick(object sender, EventArgs e)
        {
            if (StartAddRemovePortsApplicationRequest != null)
                StartAddRemovePortsApplicationRequest(this, e);
        }

        private void OnTypeChanged(object sender, EventArgs e)
        {
            // SelectedValue can be null while the combo has no selection, and casting null to the
            // enum would throw.
            if (EventsSuspended == false && cmbType.SelectedValue != null)
                ExtenderType.Value = (SerialPortExtenderType)cmbType.SelectedValue;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components owns the error provider, so disposing it here releases that provider too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.stxLabel1 = new CaldeviaLabel();
            this.txtAddress = new CaldeviaTextBox();
            this.btnOpenConfig = new CaldeviaButton();
            this.errorProvider = new ErrorProvider(this.components);
            this.btnOpenAddRemovePorts = new CaldeviaButton();
            this.lblType = new CaldeviaLabel();
            this.cmbType = new CaldeviaComboBox();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel1.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel1.ForeColor = Color.Black;
            this.stxLabel1.Location = new Point(3, 7);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new Size(53, 15);
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "Address";
            this.stxLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtAddress
            // 
            this.txtAddress.BackColor = Color.White;
            this.txtAddress.Font = new Font("Arial", 9F);
            this.txtAddress.ForeColor = Color.Black;
            this.txtAddress.Location = new Point(62, 4);
            this.txtAddress.MaxLength = 15;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new Size(100, 21);
            this.txtAddress.TabIndex = 1;
            this.txtAddress.TextChanged += new EventHandler(this.OnAddressChanged);
            // 
            // btnOpenConfig
            // 
            this.btnOpenConfig.BackColor = Color.FromArgb(239, 239, 239);
            this.btnOpenConfig.FontColour = CaldeviaColourTypes.Black;
            this.btnOpenConfig.ForeColor = Color.Black;
            this.btnOpenConfig.Location = new Point(168, 3);
            this.btnOpenConfig.Name = "btnOpenConfig";
            this.btnOpenConfig.Pushed = false;
            this.btnOpenConfig.Size = new Size(124, 23);
            this.btnOpenConfig.TabIndex = 2;
            this.btnOpenConfig.Text = "Open configuration";
            this.btnOpenConfig.ToggleButton = false;
            this.btnOpenConfig.UseVisualStyleBackColor = true;
            this.btnOpenConfig.Click += new EventHandler(this.OnOpenConfigClick);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // btnOpenAddRemovePorts
            // 
            this.btnOpenAddRemovePorts.BackColor = Color.FromArgb(239, 239, 239);
            this.btnOpenAddRemovePorts.FontColour = CaldeviaColourTypes.Black;
            this.btnOpenAddRemovePorts.ForeColor = Color.Black;
            this.btnOpenAddRemovePorts.Location = new Point(168, 33);
            this.btnOpenAddRemovePorts.Name = "btnOpenAddRemovePorts";
            this.btnOpenAddRemovePorts.Pushed = false;
            this.btnOpenAddRemovePorts.Size = new Size(124, 23);
            this.btnOpenAddRemovePorts.TabIndex = 3;
            this.btnOpenAddRemovePorts.Text = "Add/remove ports";
            this.btnOpenAddRemovePorts.ToggleButton = false;
            this.btnOpenAddRemovePorts.UseVisualStyleBackColor = true;
            this.btnOpenAddRemovePorts.Click += new EventHandler(this.OnAddRemovePortsClick);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.BackColor = Color.FromArgb(239, 239, 239);
            this.lblType.FontColour = CaldeviaColourTypes.Black;
            this.lblType.FontType = CaldeviaFontTypes.Normal;
            this.lblType.ForeColor = Color.Black;
            this.lblType.Location = new Point(3, 37);
            this.lblType.Name = "lblType";
            this.lblType.Size = new Size(33, 15);
            this.lblType.TabIndex = 5;
            this.lblType.Text = "Type";
            this.lblType.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cmbType
            // 
            this.cmbType.BackColor = Color.White;
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.Font = new Font("Arial", 9F);
            this.cmbType.ForeColor = Color.Black;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new Point(62, 32);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(100, 23);
            this.cmbType.TabIndex = 6;
            this.cmbType.SelectedValueChanged += new EventHandler(this.OnTypeChanged);
            // 
            // SerialPortExtenderView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.btnOpenAddRemovePorts);
            this.Controls.Add(this.btnOpenConfig);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.stxLabel1);
            this.Name = "SerialPortExtenderView";
            this.Size = new Size(303, 58);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
