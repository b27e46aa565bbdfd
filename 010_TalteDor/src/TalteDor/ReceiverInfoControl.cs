/*
 * Lays out the receiver information screen as one flowing row of label and 140-pixel text box
 * pairs, from serial number through port B. A 4×4 panel and the five NMEA 2000 pairs follow. The
 * boxes start empty and editable, and nothing fills them here.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The receiver information screen: identity, firmware, subscription, port baud rates and the NMEA 2000 identity.
    /// </summary>
    public class ReceiverInfoControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.TextBox textBoxSerialNumber;
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.TextBox textBoxHardwareVersion;
        protected System.Windows.Forms.Label label7;
        protected System.Windows.Forms.TextBox textBoxProductionDate;
        protected System.Windows.Forms.Label label12;
        protected System.Windows.Forms.TextBox textBoxSoftwareVersion;
        protected System.Windows.Forms.Label label13;
        protected System.Windows.Forms.TextBox textBoxSubscriptionCode;
        protected System.Windows.Forms.TextBox textBoxSubscriptions;
        protected System.Windows.Forms.TextBox textBoxPortA;
        protected System.Windows.Forms.TextBox textBoxPortB;
        /// <summary>
        /// The NMEA 2000 boxes are not inside this panel. It is only a small marker placed in the
        /// row before them, so hiding it leaves those boxes visible.
        /// </summary>
        protected System.Windows.Forms.Panel panelNMEA2000;
        protected System.Windows.Forms.TextBox textBoxN2KManufacturerID;
        protected System.Windows.Forms.TextBox textBoxN2KProductCode;
        protected System.Windows.Forms.TextBox textBoxN2KSoftwareVersion;
        protected System.Windows.Forms.TextBox textBoxN2KModelID;
        protected System.Windows.Forms.TextBox textBoxN2KModelVersion;

        public ReceiverInfoControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.label4 = new System.Windows.Forms.Label();
            this.label4.Name = "label4";
            this.label4.Text = "Serial Number";
            this.label4.AutoSize = true;
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Width = 140;
            this.label6 = new System.Windows.Forms.Label();
            this.label6.Name = "label6";
            this.label6.Text = "Hardware Version";
            this.label6.AutoSize = true;
            this.textBoxHardwareVersion = new System.Windows.Forms.TextBox();
            this.textBoxHardwareVersion.Name = "textBoxHardwareVersion";
            this.textBoxHardwareVersion.Width = 140;
            this.label7 = new System.Windows.Forms.Label();
            this.label7.Name = "label7";
            this.label7.Text = "Production Date";
            this.label7.AutoSize = true;
            this.textBoxProductionDate = new System.Windows.Forms.TextBox();
            this.textBoxProductionDate.Name = "textBoxProductionDate";
            this.textBoxProductionDate.Width = 140;
            this.label12 = new System.Windows.Forms.Label();
            this.label12.Name = "label12";
            this.label12.Text = "Software Version";
            this.label12.AutoSize = true;
            this.textBoxSoftwareVersion = new System.Windows.Forms.TextBox();
            this.textBoxSoftwareVersion.Name = "textBoxSoftwareVersion";
            this.textBoxSoftwareVersion.Width = 140;
            this.label13 = new System.Windows.Forms.Label();
            this.label13.Name = "label13";
            this.label13.Text = "Subscription Code";
            this.label13.AutoSize = true;
            this.textBoxSubscriptionCode = new System.Windows.Forms.TextBox();
            this.textBoxSubscriptionCode.Name = "textBoxSubscriptionCode";
            this.textBoxSubscriptionCode.Width = 140;
            this.textBoxSubscriptions = new System.Windows.Forms.TextBox();
            this.textBoxSubscriptions.Name = "textBoxSubscriptions";
            this.textBoxSubscriptions.Width = 140;
            this.textBoxPortA = new System.Windows.Forms.TextBox();
            this.textBoxPortA.Name = "textBoxPortA";
            this.textBoxPortA.Width = 140;
            this.textBoxPortB = new System.Windows.Forms.TextBox();
            this.textBoxPortB.Name = "textBoxPortB";
            this.textBoxPortB.Width = 140;
            this.panelNMEA2000 = new System.Windows.Forms.Panel();
            this.panelNMEA2000.Name = "panelNMEA2000";
            this.panelNMEA2000.Size = new System.Drawing.Size(4, 4);
            this.textBoxN2KManufacturerID = new System.Windows.Forms.TextBox();
            this.textBoxN2KManufacturerID.Name = "textBoxN2KManufacturerID";
            this.textBoxN2KManufacturerID.Width = 140;
            this.textBoxN2KProductCode = new System.Windows.Forms.TextBox();
            this.textBoxN2KProductCode.Name = "textBoxN2KProductCode";
            this.textBoxN2KProductCode.Width = 140;
            this.textBoxN2KSoftwareVersion = new System.Windows.Forms.TextBox();
            this.textBoxN2KSoftwareVersion.Name = "textBoxN2KSoftwareVersion";
            this.textBoxN2KSoftwareVersion.Width = 140;
            this.textBoxN2KModelID = new System.Windows.Forms.TextBox();
            this.textBoxN2KModelID.Name = "textBoxN2KModelID";
            this.textBoxN2KModelID.Width = 140;
            this.textBoxN2KModelVersion = new System.Windows.Forms.TextBox();
            this.textBoxN2KModelVersion.Name = "textBoxN2KModelVersion";
            this.textBoxN2KModelVersion.Width = 140;
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.label4);
            this.flowLayout.Controls.Add(this.textBoxSerialNumber);
            this.flowLayout.Controls.Add(this.label6);
            this.flowLayout.Controls.Add(this.textBoxHardwareVersion);
            this.flowLayout.Controls.Add(this.label7);
            this.flowLayout.Controls.Add(this.textBoxProductionDate);
            this.flowLayout.Controls.Add(this.label12);
            this.flowLayout.Controls.Add(this.textBoxSoftwareVersion);
            this.flowLayout.Controls.Add(this.label13);
            this.flowLayout.Controls.Add(this.textBoxSubscriptionCode);
            this.flowLayout.Controls.Add(new Label { Text = "Subscriptions", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxSubscriptions);
            this.flowLayout.Controls.Add(new Label { Text = "Port A", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxPortA);
            this.flowLayout.Controls.Add(new Label { Text = "Port B", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxPortB);
            this.flowLayout.Controls.Add(this.panelNMEA2000);
            this.flowLayout.Controls.Add(new Label { Text = "N2 K Manufacturer ID", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxN2KManufacturerID);
            this.flowLayout.Controls.Add(new Label { Text = "N2 K Product Code", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxN2KProductCode);
            this.flowLayout.Controls.Add(new Label { Text = "N2 K Software Version", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxN2KSoftwareVersion);
            this.flowLayout.Controls.Add(new Label { Text = "N2 K Model ID", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxN2KModelID);
            this.flowLayout.Controls.Add(new Label { Text = "N2 K Model Version", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxN2KModelVersion);
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
