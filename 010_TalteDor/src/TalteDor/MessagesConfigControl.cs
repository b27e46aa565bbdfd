/*
 * Lays out three side-by-side port columns (A, B, C), each with a title, an All Off button and a
 * property list, under a header strip, plus a status box that starts hidden.
 */
namespace TalteDor
{
    using CustomControls;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class MessagesConfigControl : UserControl
    {
        // Fields
        private IContainer components=null;

        protected Panel panelContent;
        protected Button buttonAllOffPortC;
        protected Button buttonAllOffPortB;
        protected Button buttonAllOffPortA;
        protected Label labelPortC;
        protected Label labelPortB;
        protected Label labelPortA;
        protected PropertiesControlView propertiesControlViewPortC;
        protected PropertiesControlView propertiesControlViewPortB;
        protected PropertiesControlView propertiesControlViewPortA;
        private Panel panel1;
        private Label label5;
        /// <summary>
        /// It is added first to panelContent, which puts it in front of the port lists it overlaps
        /// once it is made visible.
        /// </summary>
        protected Panel panelStatus;
        protected Label labelStatus;
        protected Label label4;

        // Methods
        public MessagesConfigControl()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each property list is 0xf1 (241) pixels wide and placed at x 14, 266 and 517, with its
        /// label and button in line above it; sizes scale from a 6x13 font base.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContent = new Panel();
            this.buttonAllOffPortC = new Button();
            this.buttonAllOffPortB = new Button();
            this.buttonAllOffPortA = new Button();
            this.labelPortC = new Label();
            this.labelPortB = new Label();
            this.labelPortA = new Label();
            this.propertiesControlViewPortC = new PropertiesControlView();
            this.propertiesControlViewPortB = new PropertiesControlView();
            this.propertiesControlViewPortA = new PropertiesControlView();
            this.panel1 = new Panel();
            this.label5 = new Label();
            this.panelStatus = new Panel();
            this.labelStatus = new Label();
            this.label4 = new Label();
            this.panelContent.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelStatus.SuspendLayout();
            base.SuspendLayout();
            this.panelContent.Anchor = AnchorStyles.Top;
            this.panelContent.BackColor = SystemColors.Control;
            this.panelContent.BorderStyle = BorderStyle.FixedSingle;
            this.panelContent.Controls.Add(this.panelStatus);
            this.panelContent.Controls.Add(this.buttonAllOffPortC);
            this.panelContent.Controls.Add(this.buttonAllOffPortB);
            this.panelContent.Controls.Add(this.buttonAllOffPortA);
            this.panelContent.Controls.Add(this.labelPortC);
            this.panelContent.Controls.Add(this.labelPortB);
            this.panelContent.Controls.Add(this.labelPortA);
            this.panelContent.Controls.Add(this.propertiesControlViewPortC);
            this.panelContent.Controls.Add(this.propertiesControlViewPortB);
            this.panelContent.Controls.Add(this.propertiesControlViewPortA);
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Location = new Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(0x307, 540);
            this.panelContent.TabIndex = 0;
            this.buttonAllOffPortC.Anchor = AnchorStyles.Top;
            this.buttonAllOffPortC.Font = new Font("Verdana", 8.25f);
            this.buttonAllOffPortC.Location = new Point(0x247, 0x27);
            this.buttonAllOffPortC.Name = "buttonAllOffPortC";
            this.buttonAllOffPortC.Size = new Size(0x57, 0x15);
            this.buttonAllOffPortC.TabIndex = 120;
            this.buttonAllOffPortC.Text = "All Off";
            this.buttonAllOffPortC.UseVisualStyleBackColor = true;
            this.buttonAllOffPortB.Anchor = AnchorStyles.Top;
            this.buttonAllOffPortB.Font = new Font("Verdana", 8.25f);
            this.buttonAllOffPortB.Location = new Point(0x14c, 0x27);
            this.buttonAllOffPortB.Name = "buttonAllOffPortB";
            this.buttonAllOffPortB.Size = new Size(0x57, 0x15);
            this.buttonAllOffPortB.TabIndex = 0x77;
            this.buttonAllOffPortB.Text = "All Off";
            this.buttonAllOffPortB.UseVisualStyleBackColor = true;
            this.buttonAllOffPortA.Anchor = AnchorStyles.Top;
            this.buttonAllOffPortA.Font = new Font("Verdana", 8.25f);
            this.buttonAllOffPortA.Location = new Point(80, 0x27);
            this.buttonAllOffPortA.Name = "buttonAllOffPortA";
            this.buttonAllOffPortA.Size = new Size(0x57, 0x15);
            this.buttonAllOffPortA.TabIndex = 0x76;
            this.buttonAllOffPortA.Text = "All Off";
            this.buttonAllOffPortA.UseVisualStyleBackColor = true;
            this.labelPortC.Anchor = AnchorStyles.Top;
            this.labelPortC.AutoSize = true;
            this.labelPortC.BackColor = Color.Transparent;
            this.labelPortC.Font = new Font("Verdana", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelPortC.ForeColor = Color.Black;
            this.labelPortC.Location = new Point(0x202, 0x29);
            this.labelPortC.Name = "labelPortC";
            this.labelPortC.Size = new Size(0x3f, 0x12);
            this.labelPortC.TabIndex = 0x75;
            this.labelPortC.Text = "Port C";
            this.labelPortB.Anchor = AnchorStyles.Top;
            this.labelPortB.AutoSize = true;
            this.labelPortB.BackColor = Color.Transparent;
            this.labelPortB.Font = new Font("Verdana", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelPortB.ForeColor = Color.Black;
            this.labelPortB.Location = new Point(0x107, 0x29);
            this.labelPortB.Name = "labelPortB";
            this.labelPortB.Size = new Size(0x3f, 0x12);
            this.labelPortB.TabIndex = 0x74;
            this.labelPortB.Text = "Port B";
            this.labelPortA.Anchor = AnchorStyles.Top;
            this.labelPortA.AutoSize = true;
            this.labelPortA.BackColor = Color.Transparent;
            this.labelPortA.Font = new Font("Verdana", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelPortA.ForeColor = Color.Black;
            this.labelPortA.Location = new Point(11, 0x29);
            this.labelPortA.Name = "labelPortA";
            this.labelPortA.Size = new Size(0x3f, 0x12);
            this.labelPortA.TabIndex = 0x73;
            this.labelPortA.Text = "Port A";
            this.propertiesControlViewPortC.Anchor = AnchorStyles.Top;
            this.propertiesControlViewPortC.BorderStyle = BorderStyle.FixedSingle;
            this.propertiesControlViewPortC.button1_Text = "...";
            this.propertiesControlViewPortC.button1_Visible = false;
            this.propertiesControlViewPortC.ColumnHeaderFont = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.propertiesControlViewPortC.comboBox1_DropDownStyle = ComboBoxStyle.DropDown;
            this.propertiesControlViewPortC.comboBox1_Text = "";
            this.propertiesControlViewPortC.comboBox1_Visible = false;
            this.propertiesControlViewPortC.label1_Text = "labelTitle";
            this.propertiesControlViewPortC.label1_Visible = false;
            this.propertiesControlViewPortC.ListViewFont = new Font("Tahoma", 9f);
            this.propertiesControlViewPortC.Location = new Point(0x205, 0x42);
            this.propertiesControlViewPortC.Name = "propertiesControlViewPortC";
            this.propertiesControlViewPortC.Size = new Size(0xf1, 0x1d1);
            this.propertiesControlViewPortC.TabIndex = 0x72;
            this.propertiesControlViewPortC.textBox1_Text = "";
            this.propertiesControlViewPortC.textBox1_Visible = false;
            this.propertiesControlViewPortC.WordWrapLength = 60;
            this.propertiesControlViewPortB.Anchor = AnchorStyles.Top;
            this.propertiesControlViewPortB.BorderStyle = BorderStyle.FixedSingle;
            this.propertiesControlViewPortB.button1_Text = "...";
            this.propertiesControlViewPortB.button1_Visible = false;
            this.propertiesControlViewPortB.ColumnHeaderFont = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.propertiesControlViewPortB.comboBox1_DropDownStyle = ComboBoxStyle.DropDown;
            this.propertiesControlViewPortB.comboBox1_Text = "";
            this.propertiesControlViewPortB.comboBox1_Visible = false;
            this.propertiesControlViewPortB.label1_Text = "labelTitle";
            this.propertiesControlViewPortB.label1_Visible = false;
            this.propertiesControlViewPortB.ListViewFont = new Font("Tahoma", 9f);
            this.propertiesControlViewPortB.Location = new Point(0x10a, 0x42);
            this.propertiesControlViewPortB.Name = "propertiesControlViewPortB";
            this.propertiesControlViewPortB.Size = new Size(0xf1, 0x1d1);
            this.propertiesControlViewPortB.TabIndex = 0x71;
            this.propertiesControlViewPortB.textBox1_Text = "";
            this.propertiesControlViewPortB.textBox1_Visible = false;
            this.propertiesControlViewPortB.WordWrapLength = 60;
            this.propertiesControlViewPortA.Anchor = AnchorStyles.Top;
            this.propertiesControlViewPortA.BorderStyle = BorderStyle.FixedSingle;
            this.propertiesControlViewPortA.button1_Text = "...";
            this.propertiesControlViewPortA.button1_Visible = false;
            this.propertiesControlViewPortA.ColumnHeaderFont = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.propertiesControlViewPortA.comboBox1_DropDownStyle = ComboBoxStyle.DropDown;
            this.propertiesControlViewPortA.comboBox1_Text = "";
            this.propertiesControlViewPortA.comboBox1_Visible = false;
            this.propertiesControlViewPortA.label1_Text = "labelTitle";
            this.propertiesControlViewPortA.label1_Visible = false;
            this.propertiesControlViewPortA.ListViewFont = new Font("Tahoma", 9f);
            this.propertiesControlViewPortA.Location = new Point(14, 0x42);
            this.propertiesControlViewPortA.Name = "propertiesControlViewPortA";
            this.propertiesControlViewPortA.Size = new Size(0xf1, 0x1d1);
            this.propertiesControlViewPortA.TabIndex = 0x70;
            this.propertiesControlViewPortA.textBox1_Text = "";
            this.propertiesControlViewPortA.textBox1_Visible = false;
            this.propertiesControlViewPortA.WordWrapLength = 60;
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.Cornsilk;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x305, 30);
            this.panel1.TabIndex = 0x6f;
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label5.Location = new Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0xc9, 0x18);
            this.label5.TabIndex = 0x5c;
            this.label5.Text = "Configure Messages";
            this.panelStatus.Anchor = AnchorStyles.Top;
            this.panelStatus.BackColor = Color.White;
            this.panelStatus.BorderStyle = BorderStyle.FixedSingle;
            this.panelStatus.Controls.Add(this.labelStatus);
            this.panelStatus.Controls.Add(this.label4);
            this.panelStatus.Location = new Point(0xee, 0xdd);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new Size(0x129, 0x60);
            this.panelStatus.TabIndex = 0x79;
            this.panelStatus.Visible = false;
            this.labelStatus.Location = new Point(3, 0x2a);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(0x126, 0x15);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.TextAlign = ContentAlignment.TopCenter;
            this.label4.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.label4.Location = new Point(3, 15);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x126, 20);
            this.label4.TabIndex = 1;
            this.label4.Text = "Status:";
            this.label4.TextAlign = ContentAlignment.TopCenter;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.Controls.Add(this.panelContent);
            base.DoubleBuffered = true;
            base.Name = "MessagesConfigControl";
            base.Size = new Size(0x307, 540);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelStatus.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
