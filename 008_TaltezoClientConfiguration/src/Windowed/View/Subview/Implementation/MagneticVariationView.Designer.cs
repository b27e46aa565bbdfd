namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    partial class MagneticVariationView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlMagVarInputManual = new System.Windows.Forms.Panel();
            this.stxGroupBox1 = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.txtMagneticVar = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.cmbMagneticVarHeading = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.stxLabel2 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel4 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.pnlMagVarInputNmea = new System.Windows.Forms.Panel();
            this.stxGroupBox2 = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.cmbMagneticVarInterface = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.stxLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlMagVarInputHost = new System.Windows.Forms.Panel();
            this.pnlError = new System.Windows.Forms.Panel();
            this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.cmbMagneticVarSource = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.grpMagneticHeading = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.pnlMagVarInputManual.SuspendLayout();
            this.stxGroupBox1.SuspendLayout();
            this.pnlMagVarInputNmea.SuspendLayout();
            this.stxGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.grpMagneticHeading.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMagVarInputManual
            // 
            this.pnlMagVarInputManual.Controls.Add(this.stxGroupBox1);
            this.pnlMagVarInputManual.Location = new System.Drawing.Point(38, 282);
            this.pnlMagVarInputManual.Name = "pnlMagVarInputManual";
            this.pnlMagVarInputManual.Size = new System.Drawing.Size(405, 100);
            this.pnlMagVarInputManual.TabIndex = 2;
            // 
            // stxGroupBox1
            // 
            this.stxGroupBox1.Controls.Add(this.txtMagneticVar);
            this.stxGroupBox1.Controls.Add(this.cmbMagneticVarHeading);
            this.stxGroupBox1.Controls.Add(this.stxLabel2);
            this.stxGroupBox1.Controls.Add(this.stxLabel4);
            this.stxGroupBox1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxGroupBox1.Location = new System.Drawing.Point(12, 3);
            this.stxGroupBox1.Name = "stxGroupBox1";
            this.stxGroupBox1.Size = new System.Drawing.Size(370, 60);
            this.stxGroupBox1.TabIndex = 2;
            this.stxGroupBox1.TabStop = false;
            this.stxGroupBox1.Text = "Manual heading";
            // 
            // txtMagneticVar
            // 
            this.txtMagneticVar.BackColor = System.Drawing.Color.White;
            this.txtMagneticVar.Font = new System.Drawing.Font("Arial", 9F);
            this.txtMagneticVar.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.txtMagneticVar.ForeColor = System.Drawing.Color.Black;
            this.txtMagneticVar.Location = new System.Drawing.Point(222, 19);
            this.txtMagneticVar.Name = "txtMagneticVar";
            this.txtMagneticVar.Size = new System.Drawing.Size(45, 21);
            this.txtMagneticVar.TabIndex = 8;
            this.txtMagneticVar.Leave += new System.EventHandler(this.txtMagneticVar_Leave);
            // 
            // cmbMagneticVarHeading
            // 
            this.cmbMagneticVarHeading.BackColor = System.Drawing.Color.White;
            this.cmbMagneticVarHeading.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbMagneticVarHeading.ForeColor = System.Drawing.Color.Black;
            this.cmbMagneticVarHeading.FormattingEnabled = true;
            this.cmbMagneticVarHeading.Location = new System.Drawing.Point(283, 19);
            this.cmbMagneticVarHeading.Name = "cmbMagneticVarHeading";
            this.cmbMagneticVarHeading.Size = new System.Drawing.Size(60, 23);
            this.cmbMagneticVarHeading.TabIndex = 6;
            this.cmbMagneticVarHeading.SelectedIndexChanged += new System.EventHandler(this.cmbMagneticVarHeading_SelectedIndexChanged);
            // 
            // stxLabel2
            // 
            this.stxLabel2.AutoSize = true;
            this.stxLabel2.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel2.ForeColor = System.Drawing.Color.Black;
            this.stxLabel2.Location = new System.Drawing.Point(22, 22);
            this.stxLabel2.Name = "stxLabel2";
            this.stxLabel2.Size = new System.Drawing.Size(105, 15);
            this.stxLabel2.TabIndex = 4;
            this.stxLabel2.Text = "Magnetic variation";
            this.stxLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel4
            // 
            this.stxLabel4.AutoSize = true;
            this.stxLabel4.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel4.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel4.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel4.ForeColor = System.Drawing.Color.Black;
            this.stxLabel4.Location = new System.Drawing.Point(264, 19);
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new System.Drawing.Size(12, 15);
            this.stxLabel4.TabIndex = 7;
            this.stxLabel4.Text = "°";
            this.stxLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMagVarInputNmea
            // 
            this.pnlMagVarInputNmea.Controls.Add(this.stxGroupBox2);
            this.pnlMagVarInputNmea.Location = new System.Drawing.Point(38, 405);
            this.pnlMagVarInputNmea.Name = "pnlMagVarInputNmea";
            this.pnlMagVarInputNmea.Size = new System.Drawing.Size(405, 100);
            this.pnlMagVarInputNmea.TabIndex = 3;
            // 
            // stxGroupBox2
            // 
            this.stxGroupBox2.Controls.Add(this.cmbMagneticVarInterface);
            this.stxGroupBox2.Controls.Add(this.stxLabel3);
            this.stxGroupBox2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxGroupBox2.Location = new System.Drawing.Point(12, 3);
            this.stxGroupBox2.Name = "stxGroupBox2";
            this.stxGroupBox2.Size = new System.Drawing.Size(370, 60);
            this.stxGroupBox2.TabIndex = 7;
            this.stxGroupBox2.TabStop = false;
            this.stxGroupBox2.Text = "External heading";
            // 
            // cmbMagneticVarInterface
            // 
            this.cmbMagneticVarInterface.BackColor = System.Drawing.Color.White;
            this.cmbMagneticVarInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMagneticVarInterface.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbMagneticVarInterface.ForeColor = System.Drawing.Color.Black;
            this.cmbMagneticVarInterface.FormattingEnabled = true;
            this.cmbMagneticVarInterface.Location = new System.Drawing.Point(222, 19);
            this.cmbMagneticVarInterface.Name = "cmbMagneticVarInterface";
            this.cmbMagneticVarInterface.Size = new System.Drawing.Size(121, 23);
            this.cmbMagneticVarInterface.TabIndex = 4;
            this.cmbMagneticVarInterface.SelectedIndexChanged += new System.EventHandler(this.cmbMagneticVarInterface_SelectedIndexChanged);
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel3.ForeColor = System.Drawing.Color.Black;
            this.stxLabel3.Location = new System.Drawing.Point(22, 22);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new System.Drawing.Size(168, 15);
            this.stxLabel3.TabIndex = 6;
            this.stxLabel3.Text = "Interface for external heading:";
            this.stxLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // pnlMagVarInputHost
            // 
            this.pnlMagVarInputHost.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.pnlMagVarInputHost.Location = new System.Drawing.Point(23, 64);
            this.pnlMagVarInputHost.Name = "pnlMagVarInputHost";
            this.pnlMagVarInputHost.Size = new System.Drawing.Size(405, 100);
            this.pnlMagVarInputHost.TabIndex = 3;
            // 
            // pnlError
            // 
            this.pnlError.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.pnlError.Location = new System.Drawing.Point(434, 64);
            this.pnlError.Name = "pnlError";
            this.pnlError.Size = new System.Drawing.Size(20, 28);
            this.pnlError.TabIndex = 4;
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel1.ForeColor = System.Drawing.Color.Black;
            this.stxLabel1.Location = new System.Drawing.Point(17, 27);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new System.Drawing.Size(237, 15);
            this.stxLabel1.TabIndex = 1;
            this.stxLabel1.Text = "Compensate magnetic variation based on";
            this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbMagneticVarSource
            // 
            this.cmbMagneticVarSource.BackColor = System.Drawing.Color.White;
            this.cmbMagneticVarSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMagneticVarSource.Font = new System.Drawing.Font("Arial", 9F);
            this.cmbMagneticVarSource.ForeColor = System.Drawing.Color.Black;
            this.cmbMagneticVarSource.FormattingEnabled = true;
            this.cmbMagneticVarSource.Location = new System.Drawing.Point(257, 24);
            this.cmbMagneticVarSource.Name = "cmbMagneticVarSource";
            this.cmbMagneticVarSource.Size = new System.Drawing.Size(121, 23);
            this.cmbMagneticVarSource.TabIndex = 0;
            this.cmbMagneticVarSource.SelectedIndexChanged += new System.EventHandler(this.cmbMagVarSource_SelectedIndexChanged);
            // 
            // grpMagneticHeading
            // 
            this.grpMagneticHeading.Controls.Add(this.pnlError);
            this.grpMagneticHeading.Controls.Add(this.stxLabel1);
            this.grpMagneticHeading.Controls.Add(this.cmbMagneticVarSource);
            this.grpMagneticHeading.Controls.Add(this.pnlMagVarInputHost);
            this.grpMagneticHeading.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.grpMagneticHeading.Location = new System.Drawing.Point(15, 13);
            this.grpMagneticHeading.Name = "grpMagneticHeading";
            this.grpMagneticHeading.Size = new System.Drawing.Size(476, 176);
            this.grpMagneticHeading.TabIndex = 5;
            this.grpMagneticHeading.TabStop = false;
            this.grpMagneticHeading.Text = "Magnetic heading";
            // 
            // MagneticVariationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMagVarInputManual);
            this.Controls.Add(this.pnlMagVarInputNmea);
            this.Controls.Add(this.grpMagneticHeading);
            this.Name = "MagneticVariationView";
            this.Size = new System.Drawing.Size(968, 526);
            this.pnlMagVarInputManual.ResumeLayout(false);
            this.stxGroupBox1.ResumeLayout(false);
            this.stxGroupBox1.PerformLayout();
            this.pnlMagVarInputNmea.ResumeLayout(false);
            this.stxGroupBox2.ResumeLayout(false);
            this.stxGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.grpMagneticHeading.ResumeLayout(false);
            this.grpMagneticHeading.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMagVarInputManual;
        private System.Windows.Forms.Panel pnlMagVarInputNmea;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel2;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel3;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbMagneticVarInterface;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Taltezo.UI.Controls.CaldeviaGroupBox grpMagneticHeading;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel1;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbMagneticVarSource;
        private System.Windows.Forms.Panel pnlMagVarInputHost;
        private System.Windows.Forms.Panel pnlError;
        private Taltezo.UI.Controls.CaldeviaComboBox cmbMagneticVarHeading;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel4;
        private Taltezo.UI.Controls.CaldeviaGroupBox stxGroupBox1;
        private Taltezo.UI.Controls.CaldeviaGroupBox stxGroupBox2;
        private Taltezo.UI.Controls.CaldeviaTextBox txtMagneticVar;
    }
}
