namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View
{
    partial class MonitoringPointEditorView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitoringPointEditorView));
            this._addMP = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new Taltezo.UI.Controls.CaldeviaSplitContainer();
            this._vesselSideView = new Taltezo.ClientConfiguration.MonitoringPointConfiguration.View.MonitoringPoint2dEditor();
            this._vesselTopView = new Taltezo.ClientConfiguration.MonitoringPointConfiguration.View.MonitoringPoint2dEditor();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._deleteMP = new System.Windows.Forms.ToolStripButton();
            this._toolStripMonitoringPointConfiguration = new System.Windows.Forms.ToolStrip();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._toolStripMonitoringPointConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 31);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._vesselSideView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._vesselTopView);
            this.splitContainer1.Size = new System.Drawing.Size(708, 524);
            this.splitContainer1.SplitterDistance = 261;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 5;
            // 
            // _vesselSideView
            //
            this._vesselSideView.BackColor = System.Drawing.Color.Transparent;
            this._vesselSideView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._vesselSideView.Location = new System.Drawing.Point(0, 0);
            this._vesselSideView.Name = "_vesselSideView";
            this._vesselSideView.ShowCoordDirection = true;
            this._vesselSideView.ShowCursorLines = false;
            this._vesselSideView.ShowVesselCoords = false;
            this._vesselSideView.Size = new System.Drawing.Size(708, 261);
            this._vesselSideView.TabIndex = 6;
            // 
            // _vesselTopView
            //
            this._vesselTopView.BackColor = System.Drawing.Color.Transparent;
            this._vesselTopView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._vesselTopView.Location = new System.Drawing.Point(0, 0);
            this._vesselTopView.Name = "_vesselTopView";
            this._vesselTopView.ShowCoordDirection = true;
            this._vesselTopView.ShowCursorLines = false;
            this._vesselTopView.ShowVesselCoords = false;
            this._vesselTopView.Size = new System.Drawing.Size(708, 261);
            this._vesselTopView.TabIndex = 6;

            //
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // _addMP
            // 
            this._addMP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addMP.Image = global::Taltezo.ClientConfiguration.Properties.Resources.mp_passive;
            this._addMP.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._addMP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._addMP.Name = "_addMP";
            this._addMP.Size = new System.Drawing.Size(28, 28);
            this._addMP.ToolTipText = "Add monitoring point";
            this._addMP.Text = "_addMP";
            this._addMP.MouseLeave += new System.EventHandler(this.OnAddMonitoringPointMouseLeave);
            this._addMP.MouseEnter += new System.EventHandler(this.OnAddMonitoringPointMouseEnter);
            this._addMP.Click += new System.EventHandler(this.OnAddMonitoringPointClick);
            // 
            // _deleteMP
            // 
            this._deleteMP.AutoSize = false;
            this._deleteMP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._deleteMP.Image = global::Taltezo.ClientConfiguration.Properties.Resources.delete_passive;
            this._deleteMP.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._deleteMP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._deleteMP.Name = "_deleteMP";
            this._deleteMP.Size = new System.Drawing.Size(28, 28);
            this._deleteMP.ToolTipText = "Delete monitoring point";
            this._deleteMP.MouseLeave += new System.EventHandler(this.OnDeleteMonitoringPointMouseLeave);
            this._deleteMP.MouseEnter += new System.EventHandler(this.OnDeleteMonitoringPointMouseEnter);
            this._deleteMP.Click += new System.EventHandler(this.OnDeleteMonitoringPointClick);
            // 
            // _toolStripMonitoringPointConfiguration
            // 
            this._toolStripMonitoringPointConfiguration.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addMP,
            this.toolStripSeparator1,
            this._deleteMP});
            this._toolStripMonitoringPointConfiguration.Location = new System.Drawing.Point(0, 0);
            this._toolStripMonitoringPointConfiguration.Name = "_toolStripMonitoringPointConfiguration";
            this._toolStripMonitoringPointConfiguration.Size = new System.Drawing.Size(708, 31);
            this._toolStripMonitoringPointConfiguration.TabIndex = 0;
            this._toolStripMonitoringPointConfiguration.Text = "toolStrip1";
            // 
            // MonitoringPointConfigurationEditorView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._toolStripMonitoringPointConfiguration);
            this.Name = "MonitoringPointConfigurationEditorView";
            this.Size = new System.Drawing.Size(708, 555);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this._toolStripMonitoringPointConfiguration.ResumeLayout(false);
            this._toolStripMonitoringPointConfiguration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripButton _addMP;
        private Taltezo.UI.Controls.CaldeviaSplitContainer splitContainer1;
        private MonitoringPoint2dEditor _vesselSideView;
        private MonitoringPoint2dEditor _vesselTopView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _deleteMP;
        private System.Windows.Forms.ToolStrip _toolStripMonitoringPointConfiguration;
    }
}
