namespace Taltezo.ClientConfiguration.Windowed.View
{
    partial class BaseVesselView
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
            Taltezo.HmiLib.VesselShape.Common.ReferencePoint referencePoint1 = new Taltezo.HmiLib.VesselShape.Common.ReferencePoint();
            this.splitContainer = new Taltezo.UI.Controls.CaldeviaSplitContainer();
            this.chkShowMonitoringPoints = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.chkShowConfiguredEquipment = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.chkShowConfiguredSensors = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.vesselShapeView = new Taltezo.ClientConfiguration.VesselConfiguration.View.VesselEditorView();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.splitContainer.Panel1.Controls.Add(this.chkShowMonitoringPoints);
            this.splitContainer.Panel1.Controls.Add(this.chkShowConfiguredEquipment);
            this.splitContainer.Panel1.Controls.Add(this.chkShowConfiguredSensors);
            this.splitContainer.Panel1.Controls.Add(this.vesselShapeView);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.splitContainer.Size = new System.Drawing.Size(718, 433);
            this.splitContainer.SplitterDistance = 274;
            this.splitContainer.TabIndex = 1;
            // 
            // chkShowMonitoringPoints
            // 
            this.chkShowMonitoringPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowMonitoringPoints.AutoSize = true;
            this.chkShowMonitoringPoints.Checked = true;
            this.chkShowMonitoringPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowMonitoringPoints.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.chkShowMonitoringPoints.Location = new System.Drawing.Point(232, 256);
            this.chkShowMonitoringPoints.Name = "chkShowMonitoringPoints";
            this.chkShowMonitoringPoints.Size = new System.Drawing.Size(152, 15);
            this.chkShowMonitoringPoints.TabIndex = 8;
            this.chkShowMonitoringPoints.Text = "Show monitoring points";
            this.chkShowMonitoringPoints.UseVisualStyleBackColor = true;
            this.chkShowMonitoringPoints.CheckedChanged += new System.EventHandler(this.OnShowMonitoringPointsCheckedChanged);
            // 
            // chkShowConfiguredEquipment
            // 
            this.chkShowConfiguredEquipment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowConfiguredEquipment.AutoSize = true;
            this.chkShowConfiguredEquipment.Checked = true;
            this.chkShowConfiguredEquipment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowConfiguredEquipment.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.chkShowConfiguredEquipment.Location = new System.Drawing.Point(111, 256);
            this.chkShowConfiguredEquipment.Name = "chkShowConfiguredEquipment";
            this.chkShowConfiguredEquipment.Size = new System.Drawing.Size(115, 15);
            this.chkShowConfiguredEquipment.TabIndex = 7;
            this.chkShowConfiguredEquipment.Text = "Show equipment";
            this.chkShowConfiguredEquipment.UseVisualStyleBackColor = true;
            this.chkShowConfiguredEquipment.CheckedChanged += new System.EventHandler(this.OnShowEquipmentCheckedChanged);
            // 
            // chkShowConfiguredSensors
            // 
            this.chkShowConfiguredSensors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowConfiguredSensors.AutoSize = true;
            this.chkShowConfiguredSensors.Checked = true;
            this.chkShowConfiguredSensors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowConfiguredSensors.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.chkShowConfiguredSensors.Location = new System.Drawing.Point(3, 256);
            this.chkShowConfiguredSensors.Name = "chkShowConfiguredSensors";
            this.chkShowConfiguredSensors.Size = new System.Drawing.Size(102, 15);
            this.chkShowConfiguredSensors.TabIndex = 6;
            this.chkShowConfiguredSensors.Text = "Show sensors";
            this.chkShowConfiguredSensors.UseVisualStyleBackColor = true;
            this.chkShowConfiguredSensors.CheckedChanged += new System.EventHandler(this.OnShowSensorsCheckedChanged);
            // 
            // vesselShapeView
            // 
            this.vesselShapeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vesselShapeView.AppContext = null;
            this.vesselShapeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.vesselShapeView.CurrentItem = null;
            this.vesselShapeView.DrawMeasureLines = true;
            this.vesselShapeView.IsMaximised = false;
            this.vesselShapeView.Location = new System.Drawing.Point(0, 0);
            this.vesselShapeView.MaxEquipmentItems = int.MaxValue;
            this.vesselShapeView.MaximiseButton = false;
            this.vesselShapeView.Name = "vesselShapeView";
            referencePoint1.Name = "";
            this.vesselShapeView.ReferencePoint = referencePoint1;
            this.vesselShapeView.ShowToolBar = true;
            this.vesselShapeView.Size = new System.Drawing.Size(718, 250);
            this.vesselShapeView.TabIndex = 1;
            this.vesselShapeView.VesselShape = null;
            // 
            // BaseVesselView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "BaseVesselView";
            this.Size = new System.Drawing.Size(718, 433);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Taltezo.ClientConfiguration.VesselConfiguration.View.VesselEditorView vesselShapeView;
        protected Taltezo.UI.Controls.CaldeviaSplitContainer splitContainer;
        private Taltezo.UI.Controls.CaldeviaCheckBox chkShowMonitoringPoints;
        private Taltezo.UI.Controls.CaldeviaCheckBox chkShowConfiguredEquipment;
        private Taltezo.UI.Controls.CaldeviaCheckBox chkShowConfiguredSensors;
    }
}
