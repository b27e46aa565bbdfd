namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    partial class VesselGeometryView
    {
        #region Fields (11)

        #region Winform Designer

        private global::System.ComponentModel.IContainer components = null;
        private global::System.Windows.Forms.OpenFileDialog openImageDialog;
        private global::Taltezo.UI.Controls.CaldeviaGroupBox vesselTypePanel;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox _vesselDepth;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox _vesselWidth;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox _vesselLength;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel4;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel3;
        private global::Taltezo.UI.Controls.CaldeviaLabel depthUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel beamUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel loaUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel2;
        private global::Taltezo.UI.Controls.CaldeviaButton btnImageBrowse;
        private global::Taltezo.UI.Controls.CaldeviaGroupBox nrpPanel;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel6;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox nrpZ;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox nrpY;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox nrpX;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel7;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel8;
        private global::Taltezo.UI.Controls.CaldeviaLabel nrpZUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel nrpYUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel nrpXUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel lblOriginToRefPoint;
        private global::Taltezo.UI.Controls.CaldeviaComboBox shapeSelector;
        private global::System.Windows.Forms.ErrorProvider errorProvider;
        private global::Taltezo.UI.Controls.CaldeviaGroupBox drawingOffsetPanel;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel1;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox vesselOffsetZ;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox vesselOffsetY;
        private global::Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox vesselOffsetX;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel5;
        private global::Taltezo.UI.Controls.CaldeviaLabel stxLabel9;
        private global::Taltezo.UI.Controls.CaldeviaLabel vesselOffsetZUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel vesselOffsetYUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaLabel vesselOffsetXUnitLabel;
        private global::Taltezo.UI.Controls.CaldeviaGroupBox vesselDimensionPanel;
        private global::Taltezo.UI.Controls.CaldeviaLabel lblShapeDescription;
        #endregion // Winform Designer

        #endregion // Fields

        #region Methods (1)

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.openImageDialog = new System.Windows.Forms.OpenFileDialog();
            this.vesselTypePanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.lblShapeDescription = new Taltezo.UI.Controls.CaldeviaLabel();
            this.shapeSelector = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.btnImageBrowse = new Taltezo.UI.Controls.CaldeviaButton();
            this._vesselDepth = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this._vesselWidth = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this._vesselLength = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.stxLabel4 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.depthUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.beamUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.loaUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel2 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.nrpPanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.stxLabel6 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.nrpZ = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.nrpY = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.nrpX = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.stxLabel7 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel8 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.nrpZUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.nrpYUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.nrpXUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.lblOriginToRefPoint = new Taltezo.UI.Controls.CaldeviaLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.drawingOffsetPanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.vesselOffsetZ = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.vesselOffsetY = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.vesselOffsetX = new Taltezo.ClientConfiguration.Windowed.View.Common.CaldeviaLimitedTextBox();
            this.vesselOffsetZUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.vesselOffsetYUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.vesselOffsetXUnitLabel = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel5 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel9 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.vesselDimensionPanel = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.vesselTypePanel.SuspendLayout();
            this.nrpPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.drawingOffsetPanel.SuspendLayout();
            this.vesselDimensionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.FixedPanel = global::System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Panel2.Controls.Add(this.vesselDimensionPanel);
            this.splitContainer.Panel2.Controls.Add(this.drawingOffsetPanel);
            this.splitContainer.Panel2.Controls.Add(this.nrpPanel);
            this.splitContainer.Panel2.Controls.Add(this.vesselTypePanel);
            this.splitContainer.Size = new global::System.Drawing.Size(675, 490);
            this.splitContainer.SplitterDistance = 318;
            // 
            // openImageDialog
            // 
            this.openImageDialog.Filter = "Old vessel images (*.stx;*.txt)|*.stx;*.txt|Vessel bitmap and vector images (*.sb" +
                "i;*.svi)|*.sbi;*.svi";
            this.openImageDialog.RestoreDirectory = true;
            // 
            // vesselTypePanel
            // 
            this.vesselTypePanel.Controls.Add(this.lblShapeDescription);
            this.vesselTypePanel.Controls.Add(this.shapeSelector);
            this.vesselTypePanel.Controls.Add(this.btnImageBrowse);
            this.vesselTypePanel.Location = new global::System.Drawing.Point(3, 3);
            this.vesselTypePanel.Name = "vesselTypePanel";
            this.vesselTypePanel.Size = new global::System.Drawing.Size(624, 50);
            this.vesselTypePanel.TabIndex = 0;
            this.vesselTypePanel.TabStop = false;
            this.vesselTypePanel.Text = "Shape type";
            // 
            // lblShapeDescription
            // 
            this.lblShapeDescription.AutoSize = true;
            this.lblShapeDescription.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(239)))), ((int)(((byte)(239)))));
            this.lblShapeDescription.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.lblShapeDescription.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblShapeDescription.ForeColor = global::System.Drawing.Color.Black;
            this.lblShapeDescription.Location = new global::System.Drawing.Point(270, 20);
            this.lblShapeDescription.Name = "lblShapeDescription";
            this.lblShapeDescription.Size = new global::System.Drawing.Size(93, 15);
            this.lblShapeDescription.TabIndex = 10;
            this.lblShapeDescription.Text = "Scalable shape";
            this.lblShapeDescription.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // shapeSelector
            // 
            this.shapeSelector.BackColor = global::System.Drawing.Color.White;
            this.shapeSelector.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shapeSelector.Font = new global::System.Drawing.Font("Arial", 9F);
            this.shapeSelector.ForeColor = global::System.Drawing.Color.Black;
            this.shapeSelector.FormattingEnabled = true;
            this.shapeSelector.Location = new global::System.Drawing.Point(13, 17);
            this.shapeSelector.Name = "shapeSelector";
            this.shapeSelector.Size = new global::System.Drawing.Size(153, 23);
            this.shapeSelector.TabIndex = 7;
            this.shapeSelector.SelectedIndexChanged += new global::System.EventHandler(this.OnShapeSelectedIndexChanged);
            // 
            // btnImageBrowse
            // 
            this.btnImageBrowse.BackColor = global::System.Drawing.Color.Transparent;
            this.btnImageBrowse.Enabled = false;
            this.btnImageBrowse.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.btnImageBrowse.ForeColor = global::System.Drawing.Color.Black;
            this.btnImageBrowse.Location = new global::System.Drawing.Point(172, 16);
            this.btnImageBrowse.Name = "btnImageBrowse";
            this.btnImageBrowse.Pushed = false;
            this.btnImageBrowse.Size = new global::System.Drawing.Size(92, 23);
            this.btnImageBrowse.TabIndex = 9;
            this.btnImageBrowse.Text = "Browse...";
            this.btnImageBrowse.ToggleButton = false;
            this.btnImageBrowse.UseVisualStyleBackColor = true;
            this.btnImageBrowse.Click += new global::System.EventHandler(this.OnBtnImageBrowseClick);
            // 
            // _vesselDepth
            // 
            this._vesselDepth.BackColor = global::System.Drawing.Color.White;
            this._vesselDepth.EnterAsTab = true;
            this._vesselDepth.Font = new global::System.Drawing.Font("Arial", 9F);
            this._vesselDepth.ForeColor = global::System.Drawing.Color.Black;
            this._vesselDepth.Location = new global::System.Drawing.Point(93, 71);
            this._vesselDepth.MaxLength = 20;
            this._vesselDepth.Name = "_vesselDepth";
            this._vesselDepth.RegexPattern = "^[\\.\\d]$";
            this._vesselDepth.Size = new global::System.Drawing.Size(72, 21);
            this._vesselDepth.TabIndex = 2;
            this._vesselDepth.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this._vesselDepth.TextChanged += new global::System.EventHandler(this.OnVesselDetailsChanged);
            this._vesselDepth.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
            // 
            // _vesselWidth
            // 
            this._vesselWidth.BackColor = global::System.Drawing.Color.White;
            this._vesselWidth.EnterAsTab = true;
            this._vesselWidth.Font = new global::System.Drawing.Font("Arial", 9F);
            this._vesselWidth.ForeColor = global::System.Drawing.Color.Black;
            this._vesselWidth.Location = new global::System.Drawing.Point(93, 44);
            this._vesselWidth.MaxLength = 20;
            this._vesselWidth.Name = "_vesselWidth";
            this._vesselWidth.RegexPattern = "^[\\.\\d]$";
            this._vesselWidth.Size = new global::System.Drawing.Size(72, 21);
            this._vesselWidth.TabIndex = 1;
            this._vesselWidth.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this._vesselWidth.TextChanged += new global::System.EventHandler(this.OnVesselDetailsChanged);
            this._vesselWidth.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
            // 
            // _vesselLength
            // 
            this._vesselLength.BackColor = global::System.Drawing.Color.White;
            this._vesselLength.EnterAsTab = true;
            this._vesselLength.Font = new global::System.Drawing.Font("Arial", 9F);
            this._vesselLength.ForeColor = global::System.Drawing.Color.Black;
            this._vesselLength.Location = new global::System.Drawing.Point(93, 17);
            this._vesselLength.MaxLength = 20;
            this._vesselLength.Name = "_vesselLength";
            this._vesselLength.RegexPattern = "^[\\.\\d]$";
            this._vesselLength.Size = new global::System.Drawing.Size(72, 21);
            this._vesselLength.TabIndex = 0;
            this._vesselLength.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this._vesselLength.TextChanged += new global::System.EventHandler(this.OnVesselDetailsChanged);
            this._vesselLength.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
            // 
            // stxLabel4
            // 
            this.stxLabel4.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel4.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel4.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel4.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel4.Location = new global::System.Drawing.Point(10, 69);
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new global::System.Drawing.Size(84, 23);
            this.stxLabel4.TabIndex = 0;
            this.stxLabel4.Text = "Overall height";
            this.stxLabel4.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stxLabel3
            // 
            this.stxLabel3.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel3.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel3.Location = new global::System.Drawing.Point(10, 42);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new global::System.Drawing.Size(84, 23);
            this.stxLabel3.TabIndex = 0;
            this.stxLabel3.Text = "Overall width";
            this.stxLabel3.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // depthUnitLabel
            // 
            this.depthUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.depthUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.depthUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.depthUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.depthUnitLabel.Location = new global::System.Drawing.Point(170, 70);
            this.depthUnitLabel.Name = "depthUnitLabel";
            this.depthUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.depthUnitLabel.TabIndex = 0;
            this.depthUnitLabel.Text = "m";
            this.depthUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // beamUnitLabel
            // 
            this.beamUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.beamUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.beamUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.beamUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.beamUnitLabel.Location = new global::System.Drawing.Point(170, 43);
            this.beamUnitLabel.Name = "beamUnitLabel";
            this.beamUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.beamUnitLabel.TabIndex = 0;
            this.beamUnitLabel.Text = "m";
            this.beamUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // loaUnitLabel
            // 
            this.loaUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.loaUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.loaUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.loaUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.loaUnitLabel.Location = new global::System.Drawing.Point(170, 18);
            this.loaUnitLabel.Name = "loaUnitLabel";
            this.loaUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.loaUnitLabel.TabIndex = 0;
            this.loaUnitLabel.Text = "m";
            this.loaUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stxLabel2
            // 
            this.stxLabel2.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel2.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel2.Location = new global::System.Drawing.Point(11, 17);
            this.stxLabel2.Name = "stxLabel2";
            this.stxLabel2.Size = new global::System.Drawing.Size(83, 23);
            this.stxLabel2.TabIndex = 0;
            this.stxLabel2.Text = "Overall length";
            this.stxLabel2.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nrpPanel
            // 
            this.nrpPanel.Controls.Add(this.stxLabel6);
            this.nrpPanel.Controls.Add(this.nrpZ);
            this.nrpPanel.Controls.Add(this.nrpY);
            this.nrpPanel.Controls.Add(this.nrpX);
            this.nrpPanel.Controls.Add(this.stxLabel7);
            this.nrpPanel.Controls.Add(this.stxLabel8);
            this.nrpPanel.Controls.Add(this.nrpZUnitLabel);
            this.nrpPanel.Controls.Add(this.nrpYUnitLabel);
            this.nrpPanel.Controls.Add(this.nrpXUnitLabel);
            this.nrpPanel.Controls.Add(this.lblOriginToRefPoint);
            this.nrpPanel.Location = new global::System.Drawing.Point(423, 59);
            this.nrpPanel.Name = "nrpPanel";
            this.nrpPanel.Size = new global::System.Drawing.Size(204, 105);
            this.nrpPanel.TabIndex = 3;
            this.nrpPanel.TabStop = false;
            this.nrpPanel.Text = "Navigation reference point (NRP)";
            // 
            // stxLabel6
            // 
            this.stxLabel6.AutoSize = true;
            this.stxLabel6.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel6.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel6.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel6.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel6.Location = new global::System.Drawing.Point(90, 73);
            this.stxLabel6.Name = "stxLabel6";
            this.stxLabel6.Size = new global::System.Drawing.Size(14, 15);
            this.stxLabel6.TabIndex = 8;
            this.stxLabel6.Text = "Z";
            this.stxLabel6.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nrpZ
            // 
            this.nrpZ.BackColor = global::System.Drawing.Color.White;
            this.nrpZ.EnterAsTab = true;
            this.nrpZ.Font = new global::System.Drawing.Font("Arial", 9F);
            this.nrpZ.ForeColor = global::System.Drawing.Color.Black;
            this.nrpZ.Location = new global::System.Drawing.Point(110, 70);
            this.nrpZ.MaxLength = 20;
            this.nrpZ.Name = "nrpZ";
            this.nrpZ.RegexPattern = "^[-\\.\\d]$";
            this.nrpZ.Size = new global::System.Drawing.Size(55, 21);
            this.nrpZ.TabIndex = 12;
            this.nrpZ.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.nrpZ.TextChanged += new global::System.EventHandler(this.OnVesselDetailsChanged);
            this.nrpZ.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
            // 
            // nrpY
            // 
            this.nrpY.BackColor = global::System.Drawing.Color.White;
            this.nrpY.EnterAsTab = true;
            this.nrpY.Font = new global::System.Drawing.Font("Arial", 9F);
            this.nrpY.ForeColor = global::System.Drawing.Color.Black;
            this.nrpY.Location = new global::System.Drawing.Point(110, 43);
            this.nrpY.MaxLength = 20;
            this.nrpY.Name = "nrpY";
            this.nrpY.RegexPattern = "^[-\\.\\d]$";
            this.nrpY.Size = new global::System.Drawing.Size(55, 21);
            this.nrpY.TabIndex = 11;
            this.nrpY.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.nrpY.TextChanged += new global::System.EventHandler(this.OnVesselDetailsChanged);
            this.nrpY.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
            // 
            // nrpX
            // 
            this.nrpX.BackColor = global::System.Drawing.Color.White;
            this.nrpX.EnterAsTab = true;
            this.nrpX.Font = new global::System.Drawing.Font("Arial", 9F);
            this.nrpX.ForeColor = global::System.Drawing.Color.Black;
            this.nrpX.Location = new global::System.Drawing.Point(110, 18);
            this.nrpX.MaxLength = 20;
            this.nrpX.Name = "nrpX";
            this.nrpX.RegexPattern = "^[-\\.\\d]$";
            this.nrpX.Size = new global::System.Drawing.Size(55, 21);
            this.nrpX.TabIndex = 10;
            this.nrpX.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.nrpX.TextChanged += new global::System.EventHandler(this.OnVesselDetailsChanged);
            this.nrpX.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnValidateVesselDetails);
            // 
            // stxLabel7
            // 
            this.stxLabel7.AutoSize = true;
            this.stxLabel7.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel7.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel7.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel7.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel7.Location = new global::System.Drawing.Point(91, 46);
            this.stxLabel7.Name = "stxLabel7";
            this.stxLabel7.Size = new global::System.Drawing.Size(14, 15);
            this.stxLabel7.TabIndex = 0;
            this.stxLabel7.Text = "Y";
            this.stxLabel7.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stxLabel8
            // 
            this.stxLabel8.AutoSize = true;
            this.stxLabel8.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel8.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel8.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel8.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel8.Location = new global::System.Drawing.Point(90, 21);
            this.stxLabel8.Name = "stxLabel8";
            this.stxLabel8.Size = new global::System.Drawing.Size(14, 15);
            this.stxLabel8.TabIndex = 0;
            this.stxLabel8.Text = "X";
            this.stxLabel8.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nrpZUnitLabel
            // 
            this.nrpZUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.nrpZUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.nrpZUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.nrpZUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.nrpZUnitLabel.Location = new global::System.Drawing.Point(169, 69);
            this.nrpZUnitLabel.Name = "nrpZUnitLabel";
            this.nrpZUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.nrpZUnitLabel.TabIndex = 0;
            this.nrpZUnitLabel.Text = "m";
            this.nrpZUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nrpYUnitLabel
            // 
            this.nrpYUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.nrpYUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.nrpYUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.nrpYUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.nrpYUnitLabel.Location = new global::System.Drawing.Point(169, 42);
            this.nrpYUnitLabel.Name = "nrpYUnitLabel";
            this.nrpYUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.nrpYUnitLabel.TabIndex = 0;
            this.nrpYUnitLabel.Text = "m";
            this.nrpYUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nrpXUnitLabel
            // 
            this.nrpXUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.nrpXUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.nrpXUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.nrpXUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.nrpXUnitLabel.Location = new global::System.Drawing.Point(169, 19);
            this.nrpXUnitLabel.Name = "nrpXUnitLabel";
            this.nrpXUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.nrpXUnitLabel.TabIndex = 0;
            this.nrpXUnitLabel.Text = "m";
            this.nrpXUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOriginToRefPoint
            // 
            this.lblOriginToRefPoint.AutoSize = true;
            this.lblOriginToRefPoint.BackColor = global::System.Drawing.Color.Transparent;
            this.lblOriginToRefPoint.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.lblOriginToRefPoint.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.lblOriginToRefPoint.ForeColor = global::System.Drawing.Color.Black;
            this.lblOriginToRefPoint.Location = new global::System.Drawing.Point(6, 21);
            this.lblOriginToRefPoint.Name = "lblOriginToRefPoint";
            this.lblOriginToRefPoint.Size = new global::System.Drawing.Size(82, 15);
            this.lblOriginToRefPoint.TabIndex = 0;
            this.lblOriginToRefPoint.Text = "Origin to NRP";
            this.lblOriginToRefPoint.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // drawingOffsetPanel
            // 
            this.drawingOffsetPanel.Controls.Add(this.vesselOffsetZ);
            this.drawingOffsetPanel.Controls.Add(this.vesselOffsetY);
            this.drawingOffsetPanel.Controls.Add(this.vesselOffsetX);
            this.drawingOffsetPanel.Controls.Add(this.vesselOffsetZUnitLabel);
            this.drawingOffsetPanel.Controls.Add(this.vesselOffsetYUnitLabel);
            this.drawingOffsetPanel.Controls.Add(this.vesselOffsetXUnitLabel);
            this.drawingOffsetPanel.Controls.Add(this.stxLabel1);
            this.drawingOffsetPanel.Controls.Add(this.stxLabel5);
            this.drawingOffsetPanel.Controls.Add(this.stxLabel9);
            this.drawingOffsetPanel.Location = new global::System.Drawing.Point(213, 59);
            this.drawingOffsetPanel.Name = "drawingOffsetPanel";
            this.drawingOffsetPanel.Size = new global::System.Drawing.Size(204, 105);
            this.drawingOffsetPanel.TabIndex = 13;
            this.drawingOffsetPanel.TabStop = false;
            this.drawingOffsetPanel.Text = "Origin location in drawing";
            // 
            // vesselOffsetZ
            // 
            this.vesselOffsetZ.BackColor = global::System.Drawing.Color.White;
            this.vesselOffsetZ.EnterAsTab = true;
            this.vesselOffsetZ.Font = new global::System.Drawing.Font("Arial", 9F);
            this.vesselOffsetZ.ForeColor = global::System.Drawing.Color.Black;
            this.vesselOffsetZ.Location = new global::System.Drawing.Point(84, 71);
            this.vesselOffsetZ.MaxLength = 20;
            this.vesselOffsetZ.Name = "vesselOffsetZ";
            this.vesselOffsetZ.RegexPattern = "^[-\\.\\d]$";
            this.vesselOffsetZ.Size = new global::System.Drawing.Size(55, 21);
            this.vesselOffsetZ.TabIndex = 5;
            this.vesselOffsetZ.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.vesselOffsetZ.TextChanged += new global::System.EventHandler(this.OnVesselDrawingOffsetChanged);
            this.vesselOffsetZ.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnVesselDrawingOffsetValidating);
            // 
            // vesselOffsetY
            // 
            this.vesselOffsetY.BackColor = global::System.Drawing.Color.White;
            this.vesselOffsetY.EnterAsTab = true;
            this.vesselOffsetY.Font = new global::System.Drawing.Font("Arial", 9F);
            this.vesselOffsetY.ForeColor = global::System.Drawing.Color.Black;
            this.vesselOffsetY.Location = new global::System.Drawing.Point(84, 45);
            this.vesselOffsetY.MaxLength = 20;
            this.vesselOffsetY.Name = "vesselOffsetY";
            this.vesselOffsetY.RegexPattern = "^[-\\.\\d]$";
            this.vesselOffsetY.Size = new global::System.Drawing.Size(55, 21);
            this.vesselOffsetY.TabIndex = 4;
            this.vesselOffsetY.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.vesselOffsetY.TextChanged += new global::System.EventHandler(this.OnVesselDrawingOffsetChanged);
            this.vesselOffsetY.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnVesselDrawingOffsetValidating);
            // 
            // vesselOffsetX
            // 
            this.vesselOffsetX.BackColor = global::System.Drawing.Color.White;
            this.vesselOffsetX.EnterAsTab = true;
            this.vesselOffsetX.Font = new global::System.Drawing.Font("Arial", 9F);
            this.vesselOffsetX.ForeColor = global::System.Drawing.Color.Black;
            this.vesselOffsetX.Location = new global::System.Drawing.Point(84, 18);
            this.vesselOffsetX.MaxLength = 20;
            this.vesselOffsetX.Name = "vesselOffsetX";
            this.vesselOffsetX.RegexPattern = "^[-\\.\\d]$";
            this.vesselOffsetX.Size = new global::System.Drawing.Size(55, 21);
            this.vesselOffsetX.TabIndex = 3;
            this.vesselOffsetX.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.vesselOffsetX.TextChanged += new global::System.EventHandler(this.OnVesselDrawingOffsetChanged);
            this.vesselOffsetX.Validating += new global::System.ComponentModel.CancelEventHandler(this.OnVesselDrawingOffsetValidating);
            // 
            // vesselOffsetZUnitLabel
            // 
            this.vesselOffsetZUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.vesselOffsetZUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.vesselOffsetZUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.vesselOffsetZUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.vesselOffsetZUnitLabel.Location = new global::System.Drawing.Point(143, 70);
            this.vesselOffsetZUnitLabel.Name = "vesselOffsetZUnitLabel";
            this.vesselOffsetZUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.vesselOffsetZUnitLabel.TabIndex = 0;
            this.vesselOffsetZUnitLabel.Text = "m";
            this.vesselOffsetZUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vesselOffsetYUnitLabel
            // 
            this.vesselOffsetYUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.vesselOffsetYUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.vesselOffsetYUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.vesselOffsetYUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.vesselOffsetYUnitLabel.Location = new global::System.Drawing.Point(143, 44);
            this.vesselOffsetYUnitLabel.Name = "vesselOffsetYUnitLabel";
            this.vesselOffsetYUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.vesselOffsetYUnitLabel.TabIndex = 0;
            this.vesselOffsetYUnitLabel.Text = "m";
            this.vesselOffsetYUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vesselOffsetXUnitLabel
            // 
            this.vesselOffsetXUnitLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.vesselOffsetXUnitLabel.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window;
            this.vesselOffsetXUnitLabel.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.vesselOffsetXUnitLabel.ForeColor = global::System.Drawing.Color.Black;
            this.vesselOffsetXUnitLabel.Location = new global::System.Drawing.Point(143, 19);
            this.vesselOffsetXUnitLabel.Name = "vesselOffsetXUnitLabel";
            this.vesselOffsetXUnitLabel.Size = new global::System.Drawing.Size(12, 23);
            this.vesselOffsetXUnitLabel.TabIndex = 0;
            this.vesselOffsetXUnitLabel.Text = "m";
            this.vesselOffsetXUnitLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel1.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel1.Location = new global::System.Drawing.Point(17, 74);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new global::System.Drawing.Size(62, 15);
            this.stxLabel1.TabIndex = 8;
            this.stxLabel1.Text = "From keel";
            this.stxLabel1.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stxLabel5
            // 
            this.stxLabel5.AutoSize = true;
            this.stxLabel5.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel5.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel5.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel5.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel5.Location = new global::System.Drawing.Point(18, 47);
            this.stxLabel5.Name = "stxLabel5";
            this.stxLabel5.Size = new global::System.Drawing.Size(55, 15);
            this.stxLabel5.TabIndex = 0;
            this.stxLabel5.Text = "From CL";
            this.stxLabel5.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stxLabel9
            // 
            this.stxLabel9.AutoSize = true;
            this.stxLabel9.BackColor = global::System.Drawing.Color.Transparent;
            this.stxLabel9.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Window_Text;
            this.stxLabel9.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel9.ForeColor = global::System.Drawing.Color.Black;
            this.stxLabel9.Location = new global::System.Drawing.Point(17, 21);
            this.stxLabel9.Name = "stxLabel9";
            this.stxLabel9.Size = new global::System.Drawing.Size(67, 15);
            this.stxLabel9.TabIndex = 0;
            this.stxLabel9.Text = "From stern";
            this.stxLabel9.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vesselDimensionPanel
            // 
            this.vesselDimensionPanel.Controls.Add(this._vesselDepth);
            this.vesselDimensionPanel.Controls.Add(this._vesselWidth);
            this.vesselDimensionPanel.Controls.Add(this._vesselLength);
            this.vesselDimensionPanel.Controls.Add(this.stxLabel2);
            this.vesselDimensionPanel.Controls.Add(this.loaUnitLabel);
            this.vesselDimensionPanel.Controls.Add(this.beamUnitLabel);
            this.vesselDimensionPanel.Controls.Add(this.depthUnitLabel);
            this.vesselDimensionPanel.Controls.Add(this.stxLabel3);
            this.vesselDimensionPanel.Controls.Add(this.stxLabel4);
            this.vesselDimensionPanel.Location = new global::System.Drawing.Point(3, 59);
            this.vesselDimensionPanel.Name = "vesselDimensionPanel";
            this.vesselDimensionPanel.Size = new global::System.Drawing.Size(204, 105);
            this.vesselDimensionPanel.TabIndex = 14;
            this.vesselDimensionPanel.TabStop = false;
            this.vesselDimensionPanel.Text = "Shape dimension";
            // 
            // VesselGeometryView
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VesselGeometryView";
            this.Size = new global::System.Drawing.Size(675, 490);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.vesselTypePanel.ResumeLayout(false);
            this.vesselTypePanel.PerformLayout();
            this.nrpPanel.ResumeLayout(false);
            this.nrpPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.drawingOffsetPanel.ResumeLayout(false);
            this.drawingOffsetPanel.PerformLayout();
            this.vesselDimensionPanel.ResumeLayout(false);
            this.vesselDimensionPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion // Methods
    }
}
