/*
 * Builds a fixed dialog with a title strip and a status panel that holds a status label, a
 * scrolling multiline text box and two buttons; the controls are protected, so derived classes can
 * fill them and attach handlers.
 */
namespace TalteDor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;

    public class LoadConfigControl : Form
    {
        // Fields
        private IContainer components=null;

        protected Panel panel1;
        protected Label labelTitle;
        protected Button buttonClose;
        protected Label labelStatus;
        protected TextBox textBoxFileData;
        protected Label label2;
        protected Panel panelStatus;
        protected Button buttonDisconnectClose;

        // Methods
        public LoadConfigControl()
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
        /// Layout is suspended on both panels and the form, then resumed at the end, so it runs
        /// once after all sizes are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelTitle = new Label();
            this.buttonClose = new Button();
            this.panelStatus = new Panel();
            this.buttonDisconnectClose = new Button();
            this.labelStatus = new Label();
            this.textBoxFileData = new TextBox();
            this.label2 = new Label();
            this.panel1.SuspendLayout();
            this.panelStatus.SuspendLayout();
            base.SuspendLayout();
            this.panel1.Anchor = AnchorStyles.Top;
            this.panel1.BackColor = Color.Cornsilk;
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x17a, 0x19);
            this.panel1.TabIndex = 1;
            this.labelTitle.Anchor = AnchorStyles.Top;
            this.labelTitle.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.labelTitle.Location = new Point(9, 5);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(0xf1, 14);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Load Configuration File";
            this.buttonClose.Anchor = AnchorStyles.Top;
            this.buttonClose.Location = new Point(0xc6, 0x102);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(0x88, 0x16);
            this.buttonClose.TabIndex = 13;
            this.buttonClose.Text = "Close";
            this.panelStatus.Anchor = AnchorStyles.Top;
            this.panelStatus.Controls.Add(this.buttonDisconnectClose);
            this.panelStatus.Controls.Add(this.labelStatus);
            this.panelStatus.Controls.Add(this.textBoxFileData);
            this.panelStatus.Controls.Add(this.label2);
            this.panelStatus.Controls.Add(this.buttonClose);
            this.panelStatus.Location = new Point(8, 0x1f);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new Size(0x161, 0x123);
            this.panelStatus.TabIndex = 2;
            this.buttonDisconnectClose.Anchor = AnchorStyles.Top;
            this.buttonDisconnectClose.Location = new Point(0x10, 0x102);
            this.buttonDisconnectClose.Name = "buttonDisconnectClose";
            this.buttonDisconnectClose.Size = new Size(0x88, 0x16);
            this.buttonDisconnectClose.TabIndex = 0x12;
            this.buttonDisconnectClose.Text = "Disconnect + Close";
            this.labelStatus.Anchor = AnchorStyles.Top;
            this.labelStatus.Location = new Point(0x45, 11);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(0xa7, 20);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "labelStatus";
            this.textBoxFileData.Anchor = AnchorStyles.Top;
            this.textBoxFileData.Location = new Point(0x10, 0x26);
            this.textBoxFileData.Multiline = true;
            this.textBoxFileData.Name = "textBoxFileData";
            this.textBoxFileData.ScrollBars = ScrollBars.Both;
            this.textBoxFileData.Size = new Size(0x13e, 0xd2);
            this.textBoxFileData.TabIndex = 0x10;
            this.label2.Anchor = AnchorStyles.Top;
            this.label2.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.label2.Location = new Point(13, 11);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x37, 20);
            this.label2.TabIndex = 0x11;
            this.label2.Text = "Status:";
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(0x171, 0x152);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.panelStatus);
            this.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "LoadConfigControl";
            base.ShowInTaskbar = false;
            this.Text = "TalteDor";
            this.panel1.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
