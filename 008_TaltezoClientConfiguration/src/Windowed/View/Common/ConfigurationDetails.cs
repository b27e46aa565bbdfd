/*
 * A WinForms user control that shows one interface configuration inside an expandable group box:
 * interface name, type, direction, description, cable ID and an info note. Type, description and
 * cable ID live in DirtyValue wrappers. When a wrapper raises InitialValueChanged, its Value is
 * copied into the matching control. When the user edits a control, its text goes into Value, and
 * ValueChanged leads to OnConfigurationChanged. Interface text and direction edits call
 * OnConfigurationChanged directly. Each programmatic write to a control sits between SuspendEvents
 * and ResumeEvents, so change handlers that check EventsSuspended ignore it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal class ConfigurationDetails : CommunicationBaseControl
    {
        public event EventHandler<InterfaceTypeChangedEventArgs> InterfaceTypeChanged;
        public event EventHandler ConfigurationDetailsCollapsed;
        public event EventHandler ConfigurationDetailsExpanded; 

        public ConfigurationDetails()
        {
            // Each wrapper sends an initial-value change to its own control handler, and a value
            // change to the shared OnDataFieldChanged.
            _type = new DirtyValue<InterfaceType>();
            _type.InitialValueChanged += OnTypeInitialValueChanged;
            _type.ValueChanged += OnDataFieldChanged;

            _description = new DirtyValue<string>();
            _description.InitialValueChanged += OnDescriptionInitialValueChanged;
            _description.ValueChanged += OnDataFieldChanged;

            _cableID = new DirtyValue<string>();
            _cableID.InitialValueChanged += OnCableIDInitialValueChanged;
            _cableID.ValueChanged += OnDataFieldChanged;
            
            InitializeComponent();

            // Binding a ComboBox data source can raise SelectedIndexChanged; suspending keeps
            // OnTypeSelectedIndexChanged from raising InterfaceTypeChanged or writing _type during
            // construction.
            SuspendEvents();

            IDictionary<InterfaceType, string> typeDataSource = new Dictionary<InterfaceType, string>();
            typeDataSource.Add(InterfaceType.Serial, "Serial");
            typeDataSource.Add(InterfaceType.Ethernet, "Ethernet");
            typeDataSource.Add(InterfaceType.Undefined, "None");
            // Display and value members name each entry's Value and Key, so the list shows the
            // text while SelectedValue yields the InterfaceType enum.
            cmbType.DisplayMember = "Value";
            cmbType.ValueMember = "Key";
            cmbType.DataSource = DataSourceFromObject(typeDataSource);

            ResumeEvents();

            // Replaces the MiddleCenter alignment that InitializeComponent gives this label.
            lblInfoValue.TextAlign = ContentAlignment.TopLeft;
        }

        public string Interface
        {
            get { return txtInterface.Text; }
            set
            {
                // Suspended so OnInterfaceChanged does not report a programmatic write as a
                // configuration change.
                SuspendEvents();
                txtInterface.Text = value;
                ResumeEvents();
            }
        }

        public bool EnableInterface
        {
            get { return txtInterface.Enabled; }
            set { txtInterface.Enabled = value; }
        }

        public DirtyValue<string> Description
        {
            get { return _description; }
        }

        public string Info
        {
            get { return lblInfoValue.Text; }
            set
            {
                // Null or empty hides the label but keeps its previous text, so the getter still
                // returns the old value.
                if (string.IsNullOrEmpty(value))
                {
                    lblInfoValue.Visible = false;
                }
                else
                {
                    lblInfoValue.Visible = true;
                    lblInfoValue.Text = value;
                }
            }
        }

        public DirtyValue<string> CableID 
        {
            get { return _cableID; }
        }

        public bool ShowCableID
        {
            get { return txtCableID.Visible; }
            set
            {
                // Height follows the lowest visible row; with the designer layout
                // txtCableID.Bottom is 131 and cmbDirection.Bottom is 104, each plus its bottom
                // margin, measured inside the group box placed at 0,0.
                if (value)
                {
                    lblCableID.Visible = true;
                    txtCableID.Visible = true;
                    Height = txtCableID.Bottom + txtCableID.Margin.Bottom;
                }
                else
                {
                    lblCableID.Visible = false;
                    txtCableID.Visible = false;
                    Height = cmbDirection.Bottom + cmbDirection.Margin.Bottom;
                }
            }
        }

        public IDictionary<NetworkDirection, string> DirectionSource
        {
            set
            {
                SuspendEvents();
                // Unlike the constructor, the data source is bound here before the member names
                // are set; events stay suspended throughout.
                cmbDirection.DataSource = DataSourceFromObject(value);
                cmbDirection.DisplayMember = "Value";
                cmbDirection.ValueMember = "Key";
                ResumeEvents();
            }
        }

        public NetworkDirection Direction
        {
            // Needs a selected item, since the cast unboxes SelectedValue to the enum.
            get { return (NetworkDirection)cmbDirection.SelectedValue; }
            set
            {
                SuspendEvents();
                // Setting SelectedValue raises SelectedIndexChanged; suspension stops that from
                // reporting a configuration change.
                cmbDirection.SelectedValue = value;
                ResumeEvents();
            }
        }

        public bool EnableDirection
        {
            get { return cmbDirection.Enabled; }
            set { cmbDirection.Enabled = value; }
        }

        public IDictionary<InterfaceType, string> TypeSource
        {
            set 
            {
                SuspendEvents();
                cmbType.DataSource = DataSourceFromObject(value);
                cmbType.DisplayMember = "Value";
                cmbType.ValueMember = "Key";
                ResumeEvents();
            }
        }

        public DirtyValue<InterfaceType> Type
        {
            get { return _type; }
        }

        public bool EnableType
        {
            get { return cmbType.Enabled; }
            set { cmbType.Enabled = value; }
        }

        /// <summary>
        /// On a user selection, InterfaceTypeChanged listeners run first with the new type, and
        /// only then is the type stored in _type, whose ValueChanged goes through
        /// OnDataFieldChanged.
        /// </summary>
        private void OnTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                InterfaceType selectedInterfaceType = (InterfaceType)cmbType.SelectedValue;

                // Raise event so view use the data
                if (InterfaceTypeChanged != null)
                {
                    InterfaceTypeChangedEventArgs args = new InterfaceTypeChangedEventArgs(selectedInterfaceType);
                    InterfaceTypeChanged(this, args);
                }

                _type.Value = selectedInterfaceType;
            }
        }

        /// <summary>
        /// Collapse is forwarded only while events are not suspended, and the sender passed on is
        /// the group box, not this control.
        /// </summary>
        private void grpConfigurationDetails_ControlCollapsed(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                if (ConfigurationDetailsCollapsed != null)
                {
                    ConfigurationDetailsCollapsed(sender, e);
                }
            }
        }

        /// <summary>
        /// Expand is forwarded whether or not events are suspended.
        /// </summary>
        private void grpConfigurationDetails_ControlExpanded(object sender, EventArgs e)
        {
            if (ConfigurationDetailsExpanded != null)
            {
                ConfigurationDetailsExpanded(sender, e);
            }
        }

        /// <summary>
        /// The change is reported through the wrapper's ValueChanged rather than by calling
        /// OnConfigurationChanged here.
        /// </summary>
        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                _description.Value = txtDescription.Text;
            }
        }

        private void OnDirectionSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnConfigurationChanged(e);
            }
        }

        private void OnCableIdChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                _cableID.Value = txtCableID.Text;
            }
        }

        /// <summary>
        /// Shared by all three wrappers, so a value change in type, description or cable ID is
        /// reported the same way.
        /// </summary>
        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(e);           
        }

        private void OnDirectionInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();            
            cmbDirection.SelectedValue = Direction;
            ResumeEvents();
        }

        /// <summary>
        /// Suspended so OnCableIdChanged does not write the same value back into the wrapper as a
        /// user edit.
        /// </summary>
        private void OnCableIDInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            txtCableID.Text = CableID.Value;
            ResumeEvents();
        }
        
        private void OnDescriptionInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            txtDescription.Text = Description.Value;
            ResumeEvents();
        }

        /// <summary>
        /// Suspended so OnTypeSelectedIndexChanged neither raises InterfaceTypeChanged nor writes
        /// back into _type.
        /// </summary>
        private void OnTypeInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            cmbType.SelectedValue = Type.Value;
            ResumeEvents();
        }

        private void OnInterfaceChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                OnConfigurationChanged(e);
            }
        }

        #region Locals
        /// <summary>
        /// Hold each field's initial and current value; the public properties hand out these same
        /// instances.
        /// </summary>
        private DirtyValue<InterfaceType> _type;
        private DirtyValue<string> _description;
        private DirtyValue<string> _cableID;

        private IContainer components;
        private CaldeviaLabel lblDescription;
        private CaldeviaLabel lblType;
        private CaldeviaLabel lblDirection;
        private CaldeviaLabel lblInterface;
        public CaldeviaExpandableGroupBox grpConfigurationDetails;
        private CaldeviaTextBox txtDescription;
        private CaldeviaComboBox cmbDirection;
        private CaldeviaComboBox cmbType;
        private CaldeviaTextBox txtInterface;
        private CaldeviaLabel lblInfoValue;
        private CaldeviaTextBox txtCableID;
        private CaldeviaLabel lblCableID;

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls are released through
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
     
        #endregion

        /// <summary>
        /// Designer layout: the group box starts expanded at 600 by 143, the same size as this
        /// control. The cable ID row sits lowest at y 110, which is why ShowCableID resizes around
        /// it. Every change handler used above is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            grpConfigurationDetails = new CaldeviaExpandableGroupBox();
            txtCableID = new CaldeviaTextBox();
            lblCableID = new CaldeviaLabel();
            lblInfoValue = new CaldeviaLabel();
            txtDescription = new CaldeviaTextBox();
            cmbDirection = new CaldeviaComboBox();
            cmbType = new CaldeviaComboBox();
            txtInterface = new CaldeviaTextBox();
            lblDescription = new CaldeviaLabel();
            lblType = new CaldeviaLabel();
            lblDirection = new CaldeviaLabel();
            lblInterface = new CaldeviaLabel();
            grpConfigurationDetails.SuspendLayout();
            SuspendLayout();
            // 
            // grpConfigurationDetails
            // 
            grpConfigurationDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpConfigurationDetails.AnimateControl = false;
            grpConfigurationDetails.Controls.Add(txtCableID);
            grpConfigurationDetails.Controls.Add(lblCableID);
            grpConfigurationDetails.Controls.Add(lblInfoValue);
            grpConfigurationDetails.Controls.Add(txtDescription);
            grpConfigurationDetails.Controls.Add(cmbDirection);
            grpConfigurationDetails.Controls.Add(cmbType);
            grpConfigurationDetails.Controls.Add(txtInterface);
            grpConfigurationDetails.Controls.Add(lblDescription);
            grpConfigurationDetails.Controls.Add(lblType);
            grpConfigurationDetails.Controls.Add(lblDirection);
            grpConfigurationDetails.Controls.Add(lblInterface);
            grpConfigurationDetails.Expanded = true;
            grpConfigurationDetails.ExpandedHeight = 100;
            grpConfigurationDetails.FontType = CaldeviaFontTypes.Normal;
            grpConfigurationDetails.Location = new Point(0, 0);
            grpConfigurationDetails.Name = "grpConfigurationDetails";
            grpConfigurationDetails.Size = new Size(600, 143);
            grpConfigurationDetails.TabIndex = 0;
            grpConfigurationDetails.TabStop = false;
            grpConfigurationDetails.Text = "Configuration details";
            grpConfigurationDetails.ControlExpanded += grpConfigurationDetails_ControlExpanded;
            grpConfigurationDetails.ControlCollapsed += grpConfigurationDetails_ControlCollapsed;
            // 
            // txtCableID
            // 
            txtCableID.BackColor = Color.White;
            txtCableID.Font = new Font("Arial", 9F);
            txtCableID.FontType = CaldeviaFontTypes.Normal;
            txtCableID.ForeColor = Color.Black;
            txtCableID.Location = new Point(87, 110);
            txtCableID.MaxLength = 100;
            txtCableID.Name = "txtCableID";
            txtCableID.Size = new Size(149, 21);
            txtCableID.TabIndex = 7;
            txtCableID.TextChanged += OnCableIdChanged;
            // 
            // lblCableID
            // 
            lblCableID.AutoSize = true;
            lblCableID.BackColor = Color.FromArgb(239, 239, 239);
            lblCableID.FontColour = CaldeviaColourTypes.Text;
            lblCableID.FontType = CaldeviaFontTypes.Normal;
            lblCableID.ForeColor = Color.Black;
            lblCableID.Location = new Point(25, 113);
            lblCableID.Name = "lblCableID";
            lblCableID.Size = new Size(55, 15);
            lblCableID.TabIndex = 6;
            lblCableID.Text = "Cable ID";
            lblCableID.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblInfoValue
            // 
            lblInfoValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            lblInfoValue.BackColor = Color.FromArgb(239, 239, 239);
            lblInfoValue.FontColour = CaldeviaColourTypes.Text;
            lblInfoValue.FontType = CaldeviaFontTypes.Italic;
            lblInfoValue.ForeColor = Color.Black;
            lblInfoValue.Location = new Point(333, 64);
            lblInfoValue.Name = "lblInfoValue";
            lblInfoValue.Size = new Size(261, 67);
            lblInfoValue.TabIndex = 5;
            lblInfoValue.Text = "[Placeholder]";
            lblInfoValue.TextAlign = ContentAlignment.MiddleCenter;
            lblInfoValue.WordWrap = true;
            // 
            // txtDescription
            // 
            txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDescription.BackColor = Color.White;
            txtDescription.Font = new Font("Arial", 9F);
            txtDescription.FontType = CaldeviaFontTypes.Normal;
            txtDescription.ForeColor = Color.Black;
            txtDescription.Location = new Point(333, 19);
            txtDescription.MaximumSize = new Size(274, 42);
            txtDescription.Multiline = true;
            txtDescription.Name = "txtDescription";
            txtDescription.Size = new Size(261, 42);
            txtDescription.TabIndex = 3;
            txtDescription.TextChanged += OnDescriptionChanged;
            // 
            // cmbDirection
            // 
            cmbDirection.BackColor = Color.White;
            cmbDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDirection.Font = new Font("Arial", 9F);
            cmbDirection.ForeColor = Color.Black;
            cmbDirection.FormattingEnabled = true;
            cmbDirection.Location = new Point(87, 81);
            cmbDirection.Name = "cmbDirection";
            cmbDirection.Size = new Size(149, 23);
            cmbDirection.TabIndex = 2;
            cmbDirection.SelectedIndexChanged += OnDirectionSelectedIndexChanged;
            // 
            // cmbType
            // 
            cmbType.BackColor = Color.White;
            cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbType.Font = new Font("Arial", 9F);
            cmbType.ForeColor = Color.Black;
            cmbType.FormattingEnabled = true;
            cmbType.Location = new Point(87, 50);
            cmbType.Name = "cmbType";
            cmbType.Size = new Size(149, 23);
            cmbType.TabIndex = 1;
            cmbType.SelectedIndexChanged += OnTypeSelectedIndexChanged;
            // 
            // txtInterface
            // 
            txtInterface.BackColor = Color.White;
            txtInterface.Font = new Font("Arial", 9F);
            txtInterface.FontType = CaldeviaFontTypes.Normal;
            txtInterface.ForeColor = Color.Black;
            txtInterface.Location = new Point(87, 19);
            txtInterface.Name = "txtInterface";
            txtInterface.Size = new Size(149, 21);
            txtInterface.TabIndex = 0;
            txtInterface.TextChanged += OnInterfaceChanged;
            // 
            // lblDescription
            // 
            lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblDescription.AutoSize = true;
            lblDescription.BackColor = Color.FromArgb(239, 239, 239);
            lblDescription.FontColour = CaldeviaColourTypes.Text;
            lblDescription.FontType = CaldeviaFontTypes.Normal;
            lblDescription.ForeColor = Color.Black;
            lblDescription.Location = new Point(257, 22);
            lblDescription.MaximumSize = new Size(70, 15);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(70, 15);
            lblDescription.TabIndex = 3;
            lblDescription.Text = "Description";
            lblDescription.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblType
            // 
            lblType.AutoSize = true;
            lblType.BackColor = Color.FromArgb(239, 239, 239);
            lblType.FontColour = CaldeviaColourTypes.Text;
            lblType.FontType = CaldeviaFontTypes.Normal;
            lblType.ForeColor = Color.Black;
            lblType.Location = new Point(25, 53);
            lblType.Name = "lblType";
            lblType.Size = new Size(32, 15);
            lblType.TabIndex = 2;
            lblType.Text = "Type";
            lblType.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblDirection
            // 
            lblDirection.AutoSize = true;
            lblDirection.BackColor = Color.FromArgb(239, 239, 239);
            lblDirection.FontColour = CaldeviaColourTypes.Text;
            lblDirection.FontType = CaldeviaFontTypes.Normal;
            lblDirection.ForeColor = Color.Black;
            lblDirection.Location = new Point(25, 84);
            lblDirection.Name = "lblDirection";
            lblDirection.Size = new Size(56, 15);
            lblDirection.TabIndex = 1;
            lblDirection.Text = "Direction";
            lblDirection.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblInterface
            // 
            lblInterface.AutoSize = true;
            lblInterface.BackColor = Color.FromArgb(239, 239, 239);
            lblInterface.FontColour = CaldeviaColourTypes.Text;
            lblInterface.FontType = CaldeviaFontTypes.Normal;
            lblInterface.ForeColor = Color.Black;
            lblInterface.Location = new Point(25, 22);
            lblInterface.Name = "lblInterface";
            lblInterface.Size = new Size(54, 15);
            lblInterface.TabIndex = 0;
            lblInterface.Text = "Interface";
            lblInterface.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ConfigurationDetails
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpConfigurationDetails);
            Name = "ConfigurationDetails";
            Size = new Size(600, 143);
            grpConfigurationDetails.ResumeLayout(false);
            grpConfigurationDetails.PerformLayout();
            ResumeLayout(false);
        }
    }
}
