namespace Taltezo.ClientConfiguration.Windowed.View.Wizards
{
    partial class CalibrationWizardGraphs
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
            this.gnssHeadingGraph = new Taltezo.UI.Controls.TimeGraph();
            this.gyroHeadingGraph = new Taltezo.UI.Controls.TimeGraph();
            this.baseLengthGraph = new Taltezo.UI.Controls.TimeGraph();
            this.baseHeightDiffGraph = new Taltezo.UI.Controls.TimeGraph();
            this.SuspendLayout();
            // 
            // gnssHeadingGraph
            // 
            this.gnssHeadingGraph.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gnssHeadingGraph.AutoRefreshGraph = true;
            this.gnssHeadingGraph.BottomMarginPst = 0;
            this.gnssHeadingGraph.DescriptionColor = System.Drawing.Color.DarkGray;
            this.gnssHeadingGraph.DescriptionFont = new System.Drawing.Font("Arial", 7F);
            this.gnssHeadingGraph.DrawGapBlock = false;
            this.gnssHeadingGraph.DynamicYAxis = true;
            this.gnssHeadingGraph.FillGraph = false;
            this.gnssHeadingGraph.GapBlockColor = System.Drawing.Color.Red;
            this.gnssHeadingGraph.GraphBackgroundColor = System.Drawing.Color.DarkGray;
            this.gnssHeadingGraph.GraphFillTransparency = ((byte)(255));
            this.gnssHeadingGraph.GraphType = Taltezo.UI.Controls.TimeGraph.GraphTypes.Lines;
            this.gnssHeadingGraph.GridColor = System.Drawing.Color.LightGray;
            this.gnssHeadingGraph.HorizontalGridSpacing = double.NaN;
            this.gnssHeadingGraph.LabelColor = System.Drawing.Color.DarkGray;
            this.gnssHeadingGraph.LabelFont = new System.Drawing.Font("Arial", 7F);
            this.gnssHeadingGraph.LabelFormatter = null;
            this.gnssHeadingGraph.Location = new System.Drawing.Point(3, 3);
            this.gnssHeadingGraph.LowerWarningLevel = 0D;
            this.gnssHeadingGraph.LowerWarningLineColor = System.Drawing.Color.Red;
            this.gnssHeadingGraph.MultiplyFactor = 1D;
            this.gnssHeadingGraph.Name = "gnssHeadingGraph";
            this.gnssHeadingGraph.NumberOfGraphs = 1;
            this.gnssHeadingGraph.PreRefreshGraphCallback = null;
            this.gnssHeadingGraph.ReferenceTime = new System.DateTime(((long)(0)));
            this.gnssHeadingGraph.RefreshRate = 1;
            this.gnssHeadingGraph.SampleTimeout = double.NaN;
            this.gnssHeadingGraph.ShowHorizontalGrid = true;
            this.gnssHeadingGraph.ShowLowerWarningLine = false;
            this.gnssHeadingGraph.ShowShadow = false;
            this.gnssHeadingGraph.ShowTimeMarker = false;
            this.gnssHeadingGraph.ShowUpperWarningLine = false;
            this.gnssHeadingGraph.ShowVerticalGrid = true;
            this.gnssHeadingGraph.ShowXDescription = false;
            this.gnssHeadingGraph.ShowXLabels = true;
            this.gnssHeadingGraph.ShowYDescription = false;
            this.gnssHeadingGraph.ShowYLabels = true;
            this.gnssHeadingGraph.SideMarginPst = 0;
            this.gnssHeadingGraph.Size = new System.Drawing.Size(503, 69);
            this.gnssHeadingGraph.TabIndex = 3;
            this.gnssHeadingGraph.TimeMarker = 0;
            this.gnssHeadingGraph.TimeMarkerColor = System.Drawing.Color.Red;
            this.gnssHeadingGraph.TimeWindowBuffer = 60;
            this.gnssHeadingGraph.TimeWindowDisplay = 60;
            this.gnssHeadingGraph.TopMarginPst = 3;
            this.gnssHeadingGraph.UpperWarningLevel = 0D;
            this.gnssHeadingGraph.UpperWarningLineColor = System.Drawing.Color.Red;
            this.gnssHeadingGraph.VerticalGridSpacing = int.MinValue;
            this.gnssHeadingGraph.XDescription = "Gnss heading (REL) [deg]";
            this.gnssHeadingGraph.XLabelHeightPst = int.MinValue;
            this.gnssHeadingGraph.YDescription = "Y axis";
            this.gnssHeadingGraph.YLabelWidthPst = 5;
            this.gnssHeadingGraph.YMax = 360D;
            this.gnssHeadingGraph.YMin = 0D;
            this.gnssHeadingGraph.YSkipDraw = double.NaN;
            // 
            // gyroHeadingGraph
            // 
            this.gyroHeadingGraph.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gyroHeadingGraph.AutoRefreshGraph = true;
            this.gyroHeadingGraph.BottomMarginPst = 0;
            this.gyroHeadingGraph.DescriptionColor = System.Drawing.Color.DarkGray;
            this.gyroHeadingGraph.DescriptionFont = new System.Drawing.Font("Arial", 7.1F);
            this.gyroHeadingGraph.DrawGapBlock = false;
            this.gyroHeadingGraph.DynamicYAxis = true;
            this.gyroHeadingGraph.FillGraph = false;
            this.gyroHeadingGraph.GapBlockColor = System.Drawing.Color.Red;
            this.gyroHeadingGraph.GraphBackgroundColor = System.Drawing.Color.DarkGray;
            this.gyroHeadingGraph.GraphFillTransparency = ((byte)(255));
            this.gyroHeadingGraph.GraphType = Taltezo.UI.Controls.TimeGraph.GraphTypes.Lines;
            this.gyroHeadingGraph.GridColor = System.Drawing.Color.LightGray;
            this.gyroHeadingGraph.HorizontalGridSpacing = double.NaN;
            this.gyroHeadingGraph.LabelColor = System.Drawing.Color.DarkGray;
            this.gyroHeadingGraph.LabelFont = new System.Drawing.Font("Arial", 7F);
            this.gyroHeadingGraph.LabelFormatter = null;
            this.gyroHeadingGraph.Location = new System.Drawing.Point(3, 78);
            this.gyroHeadingGraph.LowerWarningLevel = 0D;
            this.gyroHeadingGraph.LowerWarningLineColor = System.Drawing.Color.Red;
            this.gyroHeadingGraph.MultiplyFactor = 1D;
            this.gyroHeadingGraph.Name = "gyroHeadingGraph";
            this.gyroHeadingGraph.NumberOfGraphs = 1;
            this.gyroHeadingGraph.PreRefreshGraphCallback = null;
            this.gyroHeadingGraph.ReferenceTime = new System.DateTime(((long)(0)));
            this.gyroHeadingGraph.RefreshRate = 1;
            this.gyroHeadingGraph.SampleTimeout = double.NaN;
            this.gyroHeadingGraph.ShowHorizontalGrid = true;
            this.gyroHeadingGraph.ShowLowerWarningLine = false;
            this.gyroHeadingGraph.ShowShadow = false;
            this.gyroHeadingGraph.ShowTimeMarker = false;
            this.gyroHeadingGraph.ShowUpperWarningLine = false;
            this.gyroHeadingGraph.ShowVerticalGrid = true;
            this.gyroHeadingGraph.ShowXDescription = false;
            this.gyroHeadingGraph.ShowXLabels = true;
            this.gyroHeadingGraph.ShowYDescription = false;
            this.gyroHeadingGraph.ShowYLabels = true;
            this.gyroHeadingGraph.SideMarginPst = 0;
            this.gyroHeadingGraph.Size = new System.Drawing.Size(503, 71);
            this.gyroHeadingGraph.TabIndex = 4;
            this.gyroHeadingGraph.TimeMarker = 0;
            this.gyroHeadingGraph.TimeMarkerColor = System.Drawing.Color.Red;
            this.gyroHeadingGraph.TimeWindowBuffer = 60;
            this.gyroHeadingGraph.TimeWindowDisplay = 60;
            this.gyroHeadingGraph.TopMarginPst = 3;
            this.gyroHeadingGraph.UpperWarningLevel = 0D;
            this.gyroHeadingGraph.UpperWarningLineColor = System.Drawing.Color.Red;
            this.gyroHeadingGraph.VerticalGridSpacing = int.MinValue;
            this.gyroHeadingGraph.XDescription = "Gyro compass [deg]";
            this.gyroHeadingGraph.XLabelHeightPst = int.MinValue;
            this.gyroHeadingGraph.YDescription = "Y axis";
            this.gyroHeadingGraph.YLabelWidthPst = 5;
            this.gyroHeadingGraph.YMax = 360D;
            this.gyroHeadingGraph.YMin = 0D;
            this.gyroHeadingGraph.YSkipDraw = double.NaN;
            // 
            // baseLengthGraph
            // 
            this.baseLengthGraph.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.baseLengthGraph.AutoRefreshGraph = true;
            this.baseLengthGraph.BottomMarginPst = 0;
            this.baseLengthGraph.DescriptionColor = System.Drawing.Color.DarkGray;
            this.baseLengthGraph.DescriptionFont = new System.Drawing.Font("Arial", 7.1F);
            this.baseLengthGraph.DrawGapBlock = false;
            this.baseLengthGraph.DynamicYAxis = true;
            this.baseLengthGraph.FillGraph = false;
            this.baseLengthGraph.GapBlockColor = System.Drawing.Color.Red;
            this.baseLengthGraph.GraphBackgroundColor = System.Drawing.Color.DarkGray;
            this.baseLengthGraph.GraphFillTransparency = ((byte)(255));
            this.baseLengthGraph.GraphType = Taltezo.UI.Controls.TimeGraph.GraphTypes.Lines;
            this.baseLengthGraph.GridColor = System.Drawing.Color.LightGray;
            this.baseLengthGraph.HorizontalGridSpacing = double.NaN;
            this.baseLengthGraph.LabelColor = System.Drawing.Color.DarkGray;
            this.baseLengthGraph.LabelFont = new System.Drawing.Font("Arial", 7F);
            this.baseLengthGraph.LabelFormatter = null;
            this.baseLengthGraph.Location = new System.Drawing.Point(3, 153);
            this.baseLengthGraph.LowerWarningLevel = 0D;
            this.baseLengthGraph.LowerWarningLineColor = System.Drawing.Color.Red;
            this.baseLengthGraph.MultiplyFactor = 1D;
            this.baseLengthGraph.Name = "baseLengthGraph";
            this.baseLengthGraph.NumberOfGraphs = 1;
            this.baseLengthGraph.PreRefreshGraphCallback = null;
            this.baseLengthGraph.ReferenceTime = new System.DateTime(((long)(0)));
            this.baseLengthGraph.RefreshRate = 1;
            this.baseLengthGraph.SampleTimeout = double.NaN;
            this.baseLengthGraph.ShowHorizontalGrid = true;
            this.baseLengthGraph.ShowLowerWarningLine = false;
            this.baseLengthGraph.ShowShadow = false;
            this.baseLengthGraph.ShowTimeMarker = false;
            this.baseLengthGraph.ShowUpperWarningLine = false;
            this.baseLengthGraph.ShowVerticalGrid = true;
            this.baseLengthGraph.ShowXDescription = false;
            this.baseLengthGraph.ShowXLabels = true;
            this.baseLengthGraph.ShowYDescription = false;
            this.baseLengthGraph.ShowYLabels = true;
            this.baseLengthGraph.SideMarginPst = 0;
            this.baseLengthGraph.Size = new System.Drawing.Size(503, 71);
            this.baseLengthGraph.TabIndex = 1;
            this.baseLengthGraph.TimeMarker = 0;
            this.baseLengthGraph.TimeMarkerColor = System.Drawing.Color.Red;
            this.baseLengthGraph.TimeWindowBuffer = 60;
            this.baseLengthGraph.TimeWindowDisplay = 60;
            this.baseLengthGraph.TopMarginPst = 3;
            this.baseLengthGraph.UpperWarningLevel = 0D;
            this.baseLengthGraph.UpperWarningLineColor = System.Drawing.Color.Red;
            this.baseLengthGraph.VerticalGridSpacing = int.MinValue;
            this.baseLengthGraph.XDescription = "Antenna baseline [m]";
            this.baseLengthGraph.XLabelHeightPst = int.MinValue;
            this.baseLengthGraph.YDescription = "Y axis";
            this.baseLengthGraph.YLabelWidthPst = 5;
            this.baseLengthGraph.YMax = 10D;
            this.baseLengthGraph.YMin = 0D;
            this.baseLengthGraph.YSkipDraw = double.NaN;
            // 
            // baseHeightDiffGraph
            // 
            this.baseHeightDiffGraph.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.baseHeightDiffGraph.AutoRefreshGraph = true;
            this.baseHeightDiffGraph.BottomMarginPst = 0;
            this.baseHeightDiffGraph.DescriptionColor = System.Drawing.Color.DarkGray;
            this.baseHeightDiffGraph.DescriptionFont = new System.Drawing.Font("Arial", 7.1F);
            this.baseHeightDiffGraph.DrawGapBlock = false;
            this.baseHeightDiffGraph.DynamicYAxis = true;
            this.baseHeightDiffGraph.FillGraph = false;
            this.baseHeightDiffGraph.GapBlockColor = System.Drawing.Color.Red;
            this.baseHeightDiffGraph.GraphBackgroundColor = System.Drawing.Color.DarkGray;
            this.baseHeightDiffGraph.GraphFillTransparency = ((byte)(255));
            this.baseHeightDiffGraph.GraphType = Taltezo.UI.Controls.TimeGraph.GraphTypes.Lines;
            this.baseHeightDiffGraph.GridColor = System.Drawing.Color.LightGray;
            this.baseHeightDiffGraph.HorizontalGridSpacing = double.NaN;
            this.baseHeightDiffGraph.LabelColor = System.Drawing.Color.DarkGray;
            this.baseHeightDiffGraph.LabelFont = new System.Drawing.Font("Arial", 7F);
            this.baseHeightDiffGraph.LabelFormatter = null;
            this.baseHeightDiffGraph.Location = new System.Drawing.Point(3, 228);
            this.baseHeightDiffGraph.LowerWarningLevel = 0D;
            this.baseHeightDiffGraph.LowerWarningLineColor = System.Drawing.Color.Red;
            this.baseHeightDiffGraph.MultiplyFactor = 1D;
            this.baseHeightDiffGraph.Name = "baseHeightDiffGraph";
            this.baseHeightDiffGraph.NumberOfGraphs = 1;
            this.baseHeightDiffGraph.PreRefreshGraphCallback = null;
            this.baseHeightDiffGraph.ReferenceTime = new System.DateTime(((long)(0)));
            this.baseHeightDiffGraph.RefreshRate = 1;
            this.baseHeightDiffGraph.SampleTimeout = double.NaN;
            this.baseHeightDiffGraph.ShowHorizontalGrid = true;
            this.baseHeightDiffGraph.ShowLowerWarningLine = false;
            this.baseHeightDiffGraph.ShowShadow = false;
            this.baseHeightDiffGraph.ShowTimeMarker = false;
            this.baseHeightDiffGraph.ShowUpperWarningLine = false;
            this.baseHeightDiffGraph.ShowVerticalGrid = true;
            this.baseHeightDiffGraph.ShowXDescription = false;
            this.baseHeightDiffGraph.ShowXLabels = true;
            this.baseHeightDiffGraph.ShowYDescription = false;
            this.baseHeightDiffGraph.ShowYLabels = true;
            this.baseHeightDiffGraph.SideMarginPst = 0;
            this.baseHeightDiffGraph.Size = new System.Drawing.Size(503, 71);
            this.baseHeightDiffGraph.TabIndex = 2;
            this.baseHeightDiffGraph.TimeMarker = 0;
            this.baseHeightDiffGraph.TimeMarkerColor = System.Drawing.Color.Red;
            this.baseHeightDiffGraph.TimeWindowBuffer = 60;
            this.baseHeightDiffGraph.TimeWindowDisplay = 60;
            this.baseHeightDiffGraph.TopMarginPst = 3;
            this.baseHeightDiffGraph.UpperWarningLevel = 0D;
            this.baseHeightDiffGraph.UpperWarningLineColor = System.Drawing.Color.Red;
            this.baseHeightDiffGraph.VerticalGridSpacing = int.MinValue;
            this.baseHeightDiffGraph.XDescription = "Height difference [m]";
            this.baseHeightDiffGraph.XLabelHeightPst = int.MinValue;
            this.baseHeightDiffGraph.YDescription = "Y axis";
            this.baseHeightDiffGraph.YLabelWidthPst = 5;
            this.baseHeightDiffGraph.YMax = 10D;
            this.baseHeightDiffGraph.YMin = 0D;
            this.baseHeightDiffGraph.YSkipDraw = double.NaN;
            // 
            // CalibrationWizardGraphs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gnssHeadingGraph);
            this.Controls.Add(this.gyroHeadingGraph);
            this.Controls.Add(this.baseLengthGraph);
            this.Controls.Add(this.baseHeightDiffGraph);
            this.Name = "CalibrationWizardGraphs";
            this.Size = new System.Drawing.Size(510, 303);
            this.Resize += new System.EventHandler(this.CalibrationWizardGraphs_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private UI.Controls.TimeGraph gnssHeadingGraph;
        private UI.Controls.TimeGraph gyroHeadingGraph;
        private UI.Controls.TimeGraph baseLengthGraph;
        private UI.Controls.TimeGraph baseHeightDiffGraph;
    }
}
