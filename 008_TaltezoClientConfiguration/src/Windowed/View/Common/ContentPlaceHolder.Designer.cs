using System.Windows.Forms;
using System.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    partial class ContentPlaceHolder
    {
        private System.ComponentModel.IContainer components;
        private Panel mainPanel;
        private Panel rightPanel;
        private Panel lowerPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainPanel = new Panel();
            rightPanel = new Panel();
            lowerPanel = new Panel();
            SuspendLayout();
            // 
            // mainPanel
            // 
            mainPanel.Location = new Point(4, 4);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new Size(487, 328);
            mainPanel.TabIndex = 0;
            mainPanel.Paint += new PaintEventHandler(OnMainPanelPaint);
            mainPanel.ControlAdded += new ControlEventHandler(OnPanelControlAddedOrRemoved);
            mainPanel.ControlRemoved += new ControlEventHandler(OnPanelControlAddedOrRemoved);
            // 
            // rightPanel
            // 
            rightPanel.Location = new Point(498, 4);
            rightPanel.Name = "rightPanel";
            rightPanel.Size = new Size(159, 470);
            rightPanel.TabIndex = 1;
            rightPanel.Paint += new PaintEventHandler(OnRightPanelPaint);
            rightPanel.ControlAdded += new ControlEventHandler(OnPanelControlAddedOrRemoved);
            rightPanel.ControlRemoved += new ControlEventHandler(OnPanelControlAddedOrRemoved);
            // 
            // lowerPanel
            // 
            lowerPanel.Location = new Point(4, 339);
            lowerPanel.Name = "lowerPanel";
            lowerPanel.Size = new Size(487, 135);
            lowerPanel.TabIndex = 2;
            lowerPanel.Paint += new PaintEventHandler(OnLowerPanelPaint);
            lowerPanel.ControlAdded += new ControlEventHandler(OnPanelControlAddedOrRemoved);
            lowerPanel.ControlRemoved += new ControlEventHandler(OnPanelControlAddedOrRemoved);
            // 
            // ContentPlaceHolder
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lowerPanel);
            Controls.Add(rightPanel);
            Controls.Add(mainPanel);
            Name = "ContentPlaceHolder";
            Size = new Size(660, 477);
            ResumeLayout(false);
        }
    }
}
