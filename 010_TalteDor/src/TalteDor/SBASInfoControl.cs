/*
 * A fixed 775 by 540 SBAS differential panel: a header strip, a plot area with axis labels and
 * scroll buttons, Auto and Manual mode buttons, and three channel columns, each with a PRN picker,
 * read-only longitude, elevation and azimuth boxes, a bar and a BER label. InitializeComponent
 * only builds and places the controls and wires no event handlers. The protected fields let
 * subclasses fill in values and add behaviour.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalteDor
{
	public class SBASInfoControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Owns contextMenuStrip1, which is created with it, so disposing this container also frees
		/// the menu.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		protected System.Windows.Forms.ToolStripMenuItem scrollLeftMenuItem;
		protected System.Windows.Forms.ToolStripMenuItem scrollRightMenuItem;
		protected System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Carries contextMenuStrip1 as its right-click menu and hosts the "&lt;" and "&gt;"
		/// buttons at its bottom-left corner.
		/// </summary>
		protected CustomControls.CustomPanel panelBERErrorPlot;
		protected System.Windows.Forms.Button buttonXLeft;
		protected System.Windows.Forms.Button buttonXRight;
		protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar3;
		protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar2;
		protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar1;
		protected System.Windows.Forms.TextBox textBoxPRN2_Az;
		protected System.Windows.Forms.TextBox textBoxPRN2_Ele;
		protected System.Windows.Forms.TextBox textBoxPRN2_Lon;
		protected System.Windows.Forms.TextBox textBoxPRN1_Az;
		protected System.Windows.Forms.TextBox textBoxPRN1_Ele;
		protected System.Windows.Forms.TextBox textBoxPRN1_Lon;
		/// <summary>
		/// Each PRN text box sits on almost the same rectangle as its combo box, one pixel lower.
		/// It is added to panel2 first, so it draws on top.
		/// </summary>
		protected System.Windows.Forms.TextBox textBoxPRN3;
		protected System.Windows.Forms.TextBox textBoxPRN2;
		protected System.Windows.Forms.TextBox textBoxPRN1;
		/// <summary>
		/// The Y labels run 0, 125, 250, 375, 500 from bottom to top, each 39 pixels above the last
		/// (168, 129, 90, 51, 12).
		/// </summary>
		protected System.Windows.Forms.Label labelPlotLowerScale;
		/// <summary>
		/// The X labels run from 0 on the right to 500 on the left, in steps of 100.
		/// </summary>
		protected System.Windows.Forms.Label labelPlotScaleX0;
		protected System.Windows.Forms.Label labelPlotScaleX1;
		protected System.Windows.Forms.Label labelPlotScaleX2;
		protected System.Windows.Forms.Label labelPlotScaleX3;
		protected System.Windows.Forms.Label labelPlotScaleX4;
		protected System.Windows.Forms.Label labelPlotScaleX5;
		protected System.Windows.Forms.Label labelMiddleLowScale;
		protected System.Windows.Forms.Label labelCenterScale;
		protected System.Windows.Forms.Label labelPlotMiddleUpScale;
		protected System.Windows.Forms.Label labelPlotUpperScale;
		/// <summary>
		/// Items are strings "120" through "138", so SelectedItem must be parsed before any numeric
		/// use.
		/// </summary>
		protected System.Windows.Forms.ComboBox comboBoxSBASPRN3;
		protected System.Windows.Forms.ComboBox comboBoxSBASPRN2;
		protected System.Windows.Forms.ComboBox comboBoxSBASPRN1;
		protected System.Windows.Forms.RadioButton radioButtonSBASPRNManual;
		protected System.Windows.Forms.RadioButton radioButtonSBASAutoMode;
		protected System.Windows.Forms.Label labelPRN1_BER;
		protected System.Windows.Forms.Label labelBER;
		protected System.Windows.Forms.Label labelChannel3PRN;
		protected System.Windows.Forms.Label labelChannel2PRN;
		protected System.Windows.Forms.Label labelElevationPRN1;
		protected System.Windows.Forms.Label labelLongitudePRN1;
		protected System.Windows.Forms.Label labelAzimuthPRN1;
		protected System.Windows.Forms.Label labelChannel1PRN;
		protected System.Windows.Forms.Label labelPRN2_BER;
		/// <summary>
		/// Starts hidden, unlike the other two BER labels.
		/// </summary>
		protected System.Windows.Forms.Label labelPRN3_BER;
		protected System.Windows.Forms.Label labelPRN1;
		protected System.Windows.Forms.TextBox textBoxPRN3_Lon;
		protected System.Windows.Forms.TextBox textBoxPRN3_Ele;
		protected System.Windows.Forms.TextBox textBoxPRN3_Az;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label5;

		public SBASInfoControl()
		{
			// Every control field stays null until this runs.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child controls are disposed by the base class, so only the components container
			// needs freeing here.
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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.scrollLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scrollRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelBERErrorPlot = new CustomControls.CustomPanel();
            this.buttonXLeft = new System.Windows.Forms.Button();
            this.buttonXRight = new System.Windows.Forms.Button();
            this.verticalProgressBar3 = new CustomControls.VerticalProgressBarHeaderText();
            this.verticalProgressBar2 = new CustomControls.VerticalProgressBarHeaderText();
            this.verticalProgressBar1 = new CustomControls.VerticalProgressBarHeaderText();
            this.textBoxPRN2_Az = new System.Windows.Forms.TextBox();
            this.textBoxPRN2_Ele = new System.Windows.Forms.TextBox();
            this.textBoxPRN2_Lon = new System.Windows.Forms.TextBox();
            this.textBoxPRN1_Az = new System.Windows.Forms.TextBox();
            this.textBoxPRN1_Ele = new System.Windows.Forms.TextBox();
            this.textBoxPRN1_Lon = new System.Windows.Forms.TextBox();
            this.textBoxPRN3 = new System.Windows.Forms.TextBox();
            this.textBoxPRN2 = new System.Windows.Forms.TextBox();
            this.textBoxPRN1 = new System.Windows.Forms.TextBox();
            this.labelPlotLowerScale = new System.Windows.Forms.Label();
            this.labelPlotScaleX0 = new System.Windows.Forms.Label();
            this.labelPlotScaleX1 = new System.Windows.Forms.Label();
            this.labelPlotScaleX2 = new System.Windows.Forms.Label();
            this.labelPlotScaleX3 = new System.Windows.Forms.Label();
            this.labelPlotScaleX4 = new System.Windows.Forms.Label();
            this.labelPlotScaleX5 = new System.Windows.Forms.Label();
            this.labelMiddleLowScale = new System.Windows.Forms.Label();
            this.labelCenterScale = new System.Windows.Forms.Label();
            this.labelPlotMiddleUpScale = new System.Windows.Forms.Label();
            this.labelPlotUpperScale = new System.Windows.Forms.Label();
            this.comboBoxSBASPRN3 = new System.Windows.Forms.ComboBox();
            this.comboBoxSBASPRN2 = new System.Windows.Forms.ComboBox();
            this.comboBoxSBASPRN1 = new System.Windows.Forms.ComboBox();
            this.radioButtonSBASPRNManual = new System.Windows.Forms.RadioButton();
            this.radioButtonSBASAutoMode = new System.Windows.Forms.RadioButton();
            this.labelPRN1_BER = new System.Windows.Forms.Label();
            this.labelBER = new System.Windows.Forms.Label();
            this.labelChannel3PRN = new System.Windows.Forms.Label();
            this.labelChannel2PRN = new System.Windows.Forms.Label();
            this.labelElevationPRN1 = new System.Windows.Forms.Label();
            this.labelLongitudePRN1 = new System.Windows.Forms.Label();
            this.labelAzimuthPRN1 = new System.Windows.Forms.Label();
            this.labelChannel1PRN = new System.Windows.Forms.Label();
            this.labelPRN2_BER = new System.Windows.Forms.Label();
            this.labelPRN3_BER = new System.Windows.Forms.Label();
            this.labelPRN1 = new System.Windows.Forms.Label();
            this.textBoxPRN3_Lon = new System.Windows.Forms.TextBox();
            this.textBoxPRN3_Ele = new System.Windows.Forms.TextBox();
            this.textBoxPRN3_Az = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.contextMenuStrip1.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelBERErrorPlot.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scrollLeftMenuItem,
            this.scrollRightMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(135, 48);
            // 
            // scrollLeftMenuItem
            // 
            this.scrollLeftMenuItem.Name = "scrollLeftMenuItem";
            this.scrollLeftMenuItem.Size = new System.Drawing.Size(134, 22);
            this.scrollLeftMenuItem.Text = "Scroll Left";
            // 
            // scrollRightMenuItem
            // 
            this.scrollRightMenuItem.Name = "scrollRightMenuItem";
            this.scrollRightMenuItem.Size = new System.Drawing.Size(134, 22);
            this.scrollRightMenuItem.Text = "Scroll Right";
            // 
            // panelContent
            // 
            this.panelContent.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelContent.BackColor = System.Drawing.SystemColors.Control;
            this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelContent.Controls.Add(this.panel2);
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(775, 540);
            this.panelContent.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelBERErrorPlot);
            this.panel2.Controls.Add(this.verticalProgressBar3);
            this.panel2.Controls.Add(this.verticalProgressBar2);
            this.panel2.Controls.Add(this.verticalProgressBar1);
            this.panel2.Controls.Add(this.textBoxPRN2_Az);
            this.panel2.Controls.Add(this.textBoxPRN2_Ele);
            this.panel2.Controls.Add(this.textBoxPRN2_Lon);
            this.panel2.Controls.Add(this.textBoxPRN1_Az);
            this.panel2.Controls.Add(this.textBoxPRN1_Ele);
            this.panel2.Controls.Add(this.textBoxPRN1_Lon);
            this.panel2.Controls.Add(this.textBoxPRN3);
            this.panel2.Controls.Add(this.textBoxPRN2);
            this.panel2.Controls.Add(this.textBoxPRN1);
            this.panel2.Controls.Add(this.labelPlotLowerScale);
            this.panel2.Controls.Add(this.labelPlotScaleX0);
            this.panel2.Controls.Add(this.labelPlotScaleX1);
            this.panel2.Controls.Add(this.labelPlotScaleX2);
            this.panel2.Controls.Add(this.labelPlotScaleX3);
            this.panel2.Controls.Add(this.labelPlotScaleX4);
            this.panel2.Controls.Add(this.labelPlotScaleX5);
            this.panel2.Controls.Add(this.labelMiddleLowScale);
            this.panel2.Controls.Add(this.labelCenterScale);
            this.panel2.Controls.Add(this.labelPlotMiddleUpScale);
            this.panel2.Controls.Add(this.labelPlotUpperScale);
            this.panel2.Controls.Add(this.comboBoxSBASPRN3);
            this.panel2.Controls.Add(this.comboBoxSBASPRN2);
            this.panel2.Controls.Add(this.comboBoxSBASPRN1);
            this.panel2.Controls.Add(this.radioButtonSBASPRNManual);
            this.panel2.Controls.Add(this.radioButtonSBASAutoMode);
            this.panel2.Controls.Add(this.labelPRN1_BER);
            this.panel2.Controls.Add(this.labelBER);
            this.panel2.Controls.Add(this.labelChannel3PRN);
            this.panel2.Controls.Add(this.labelChannel2PRN);
            this.panel2.Controls.Add(this.labelElevationPRN1);
            this.panel2.Controls.Add(this.labelLongitudePRN1);
            this.panel2.Controls.Add(this.labelAzimuthPRN1);
            this.panel2.Controls.Add(this.labelChannel1PRN);
            this.panel2.Controls.Add(this.labelPRN2_BER);
            this.panel2.Controls.Add(this.labelPRN3_BER);
            this.panel2.Controls.Add(this.labelPRN1);
            this.panel2.Controls.Add(this.textBoxPRN3_Lon);
            this.panel2.Controls.Add(this.textBoxPRN3_Ele);
            this.panel2.Controls.Add(this.textBoxPRN3_Az);
            this.panel2.Location = new System.Drawing.Point(150, 48);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(477, 386);
            this.panel2.TabIndex = 209;
            // 
            // panelBERErrorPlot
            // 
            this.panelBERErrorPlot.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelBERErrorPlot.ContextMenuStrip = this.contextMenuStrip1;
            this.panelBERErrorPlot.Controls.Add(this.buttonXLeft);
            this.panelBERErrorPlot.Controls.Add(this.buttonXRight);
            this.panelBERErrorPlot.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelBERErrorPlot.Location = new System.Drawing.Point(21, 16);
            this.panelBERErrorPlot.Name = "panelBERErrorPlot";
            this.panelBERErrorPlot.Size = new System.Drawing.Size(396, 160);
            this.panelBERErrorPlot.TabIndex = 164;
            // 
            // buttonXLeft
            // 
            this.buttonXLeft.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonXLeft.Location = new System.Drawing.Point(0, 140);
            this.buttonXLeft.Name = "buttonXLeft";
            this.buttonXLeft.Size = new System.Drawing.Size(26, 20);
            this.buttonXLeft.TabIndex = 167;
            this.buttonXLeft.Text = "<";
            // 
            // buttonXRight
            // 
            this.buttonXRight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonXRight.Location = new System.Drawing.Point(26, 140);
            this.buttonXRight.Name = "buttonXRight";
            this.buttonXRight.Size = new System.Drawing.Size(26, 20);
            this.buttonXRight.TabIndex = 168;
            this.buttonXRight.Text = ">";
            // 
            // verticalProgressBar3
            // 
            this.verticalProgressBar3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.verticalProgressBar3.BarColor1 = System.Drawing.Color.Blue;
            this.verticalProgressBar3.BarColor2 = System.Drawing.Color.Green;
            this.verticalProgressBar3.BarColor3 = System.Drawing.Color.Maroon;
            this.verticalProgressBar3.Bars = 1;
            this.verticalProgressBar3.Location = new System.Drawing.Point(281, 292);
            this.verticalProgressBar3.Maximum1 = 100;
            this.verticalProgressBar3.Maximum2 = 100;
            this.verticalProgressBar3.Maximum3 = 100;
            this.verticalProgressBar3.Minimum = 0;
            this.verticalProgressBar3.Name = "verticalProgressBar3";
            this.verticalProgressBar3.Size = new System.Drawing.Size(21, 55);
            this.verticalProgressBar3.TabIndex = 184;
            this.verticalProgressBar3.Value1 = 0;
            this.verticalProgressBar3.Value2 = 0;
            this.verticalProgressBar3.Value3 = 0;
            // 
            // verticalProgressBar2
            // 
            this.verticalProgressBar2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.verticalProgressBar2.BarColor1 = System.Drawing.Color.Blue;
            this.verticalProgressBar2.BarColor2 = System.Drawing.Color.Green;
            this.verticalProgressBar2.BarColor3 = System.Drawing.Color.Maroon;
            this.verticalProgressBar2.Bars = 1;
            this.verticalProgressBar2.Location = new System.Drawing.Point(216, 292);
            this.verticalProgressBar2.Maximum1 = 100;
            this.verticalProgressBar2.Maximum2 = 100;
            this.verticalProgressBar2.Maximum3 = 100;
            this.verticalProgressBar2.Minimum = 0;
            this.verticalProgressBar2.Name = "verticalProgressBar2";
            this.verticalProgressBar2.Size = new System.Drawing.Size(21, 55);
            this.verticalProgressBar2.TabIndex = 183;
            this.verticalProgressBar2.Value1 = 0;
            this.verticalProgressBar2.Value2 = 0;
            this.verticalProgressBar2.Value3 = 0;
            // 
            // verticalProgressBar1
            // 
            this.verticalProgressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.verticalProgressBar1.BarColor1 = System.Drawing.Color.Blue;
            this.verticalProgressBar1.BarColor2 = System.Drawing.Color.Green;
            this.verticalProgressBar1.BarColor3 = System.Drawing.Color.Maroon;
            this.verticalProgressBar1.Bars = 1;
            this.verticalProgressBar1.Location = new System.Drawing.Point(154, 292);
            this.verticalProgressBar1.Maximum1 = 100;
            this.verticalProgressBar1.Maximum2 = 100;
            this.verticalProgressBar1.Maximum3 = 100;
            this.verticalProgressBar1.Minimum = 0;
            this.verticalProgressBar1.Name = "verticalProgressBar1";
            this.verticalProgressBar1.Size = new System.Drawing.Size(21, 55);
            this.verticalProgressBar1.TabIndex = 182;
            this.verticalProgressBar1.Value1 = 0;
            this.verticalProgressBar1.Value2 = 0;
            this.verticalProgressBar1.Value3 = 0;
            // 
            // textBoxPRN2_Az
            // 
            this.textBoxPRN2_Az.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN2_Az.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN2_Az.Location = new System.Drawing.Point(178, 327);
            this.textBoxPRN2_Az.Multiline = true;
            this.textBoxPRN2_Az.Name = "textBoxPRN2_Az";
            this.textBoxPRN2_Az.ReadOnly = true;
            this.textBoxPRN2_Az.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN2_Az.TabIndex = 173;
            this.textBoxPRN2_Az.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN2_Ele
            // 
            this.textBoxPRN2_Ele.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN2_Ele.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN2_Ele.Location = new System.Drawing.Point(178, 309);
            this.textBoxPRN2_Ele.Multiline = true;
            this.textBoxPRN2_Ele.Name = "textBoxPRN2_Ele";
            this.textBoxPRN2_Ele.ReadOnly = true;
            this.textBoxPRN2_Ele.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN2_Ele.TabIndex = 172;
            this.textBoxPRN2_Ele.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN2_Lon
            // 
            this.textBoxPRN2_Lon.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN2_Lon.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN2_Lon.Location = new System.Drawing.Point(178, 291);
            this.textBoxPRN2_Lon.Multiline = true;
            this.textBoxPRN2_Lon.Name = "textBoxPRN2_Lon";
            this.textBoxPRN2_Lon.ReadOnly = true;
            this.textBoxPRN2_Lon.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN2_Lon.TabIndex = 171;
            this.textBoxPRN2_Lon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN1_Az
            // 
            this.textBoxPRN1_Az.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN1_Az.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN1_Az.Location = new System.Drawing.Point(116, 327);
            this.textBoxPRN1_Az.Multiline = true;
            this.textBoxPRN1_Az.Name = "textBoxPRN1_Az";
            this.textBoxPRN1_Az.ReadOnly = true;
            this.textBoxPRN1_Az.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN1_Az.TabIndex = 170;
            this.textBoxPRN1_Az.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN1_Ele
            // 
            this.textBoxPRN1_Ele.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN1_Ele.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN1_Ele.Location = new System.Drawing.Point(116, 309);
            this.textBoxPRN1_Ele.Multiline = true;
            this.textBoxPRN1_Ele.Name = "textBoxPRN1_Ele";
            this.textBoxPRN1_Ele.ReadOnly = true;
            this.textBoxPRN1_Ele.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN1_Ele.TabIndex = 169;
            this.textBoxPRN1_Ele.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN1_Lon
            // 
            this.textBoxPRN1_Lon.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN1_Lon.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN1_Lon.Location = new System.Drawing.Point(116, 291);
            this.textBoxPRN1_Lon.Multiline = true;
            this.textBoxPRN1_Lon.Name = "textBoxPRN1_Lon";
            this.textBoxPRN1_Lon.ReadOnly = true;
            this.textBoxPRN1_Lon.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN1_Lon.TabIndex = 168;
            this.textBoxPRN1_Lon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN3
            // 
            this.textBoxPRN3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN3.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN3.Location = new System.Drawing.Point(243, 273);
            this.textBoxPRN3.Name = "textBoxPRN3";
            this.textBoxPRN3.ReadOnly = true;
            this.textBoxPRN3.Size = new System.Drawing.Size(42, 20);
            this.textBoxPRN3.TabIndex = 181;
            // 
            // textBoxPRN2
            // 
            this.textBoxPRN2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN2.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN2.Location = new System.Drawing.Point(178, 273);
            this.textBoxPRN2.Name = "textBoxPRN2";
            this.textBoxPRN2.ReadOnly = true;
            this.textBoxPRN2.Size = new System.Drawing.Size(42, 20);
            this.textBoxPRN2.TabIndex = 180;
            // 
            // textBoxPRN1
            // 
            this.textBoxPRN1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN1.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN1.Location = new System.Drawing.Point(116, 273);
            this.textBoxPRN1.Name = "textBoxPRN1";
            this.textBoxPRN1.ReadOnly = true;
            this.textBoxPRN1.Size = new System.Drawing.Size(42, 20);
            this.textBoxPRN1.TabIndex = 179;
            // 
            // labelPlotLowerScale
            // 
            this.labelPlotLowerScale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotLowerScale.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotLowerScale.Location = new System.Drawing.Point(423, 168);
            this.labelPlotLowerScale.Name = "labelPlotLowerScale";
            this.labelPlotLowerScale.Size = new System.Drawing.Size(47, 13);
            this.labelPlotLowerScale.TabIndex = 185;
            this.labelPlotLowerScale.Text = "0";
            // 
            // labelPlotScaleX0
            // 
            this.labelPlotScaleX0.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotScaleX0.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotScaleX0.Location = new System.Drawing.Point(413, 179);
            this.labelPlotScaleX0.Name = "labelPlotScaleX0";
            this.labelPlotScaleX0.Size = new System.Drawing.Size(45, 13);
            this.labelPlotScaleX0.TabIndex = 186;
            this.labelPlotScaleX0.Text = "0";
            // 
            // labelPlotScaleX1
            // 
            this.labelPlotScaleX1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotScaleX1.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotScaleX1.Location = new System.Drawing.Point(334, 178);
            this.labelPlotScaleX1.Name = "labelPlotScaleX1";
            this.labelPlotScaleX1.Size = new System.Drawing.Size(45, 13);
            this.labelPlotScaleX1.TabIndex = 187;
            this.labelPlotScaleX1.Text = "100";
            // 
            // labelPlotScaleX2
            // 
            this.labelPlotScaleX2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotScaleX2.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotScaleX2.Location = new System.Drawing.Point(254, 179);
            this.labelPlotScaleX2.Name = "labelPlotScaleX2";
            this.labelPlotScaleX2.Size = new System.Drawing.Size(45, 13);
            this.labelPlotScaleX2.TabIndex = 188;
            this.labelPlotScaleX2.Text = "200";
            // 
            // labelPlotScaleX3
            // 
            this.labelPlotScaleX3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotScaleX3.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotScaleX3.Location = new System.Drawing.Point(174, 179);
            this.labelPlotScaleX3.Name = "labelPlotScaleX3";
            this.labelPlotScaleX3.Size = new System.Drawing.Size(45, 13);
            this.labelPlotScaleX3.TabIndex = 189;
            this.labelPlotScaleX3.Text = "300";
            // 
            // labelPlotScaleX4
            // 
            this.labelPlotScaleX4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotScaleX4.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotScaleX4.Location = new System.Drawing.Point(94, 179);
            this.labelPlotScaleX4.Name = "labelPlotScaleX4";
            this.labelPlotScaleX4.Size = new System.Drawing.Size(45, 13);
            this.labelPlotScaleX4.TabIndex = 190;
            this.labelPlotScaleX4.Text = "400";
            // 
            // labelPlotScaleX5
            // 
            this.labelPlotScaleX5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotScaleX5.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotScaleX5.Location = new System.Drawing.Point(13, 179);
            this.labelPlotScaleX5.Name = "labelPlotScaleX5";
            this.labelPlotScaleX5.Size = new System.Drawing.Size(45, 13);
            this.labelPlotScaleX5.TabIndex = 191;
            this.labelPlotScaleX5.Text = "500";
            // 
            // labelMiddleLowScale
            // 
            this.labelMiddleLowScale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelMiddleLowScale.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelMiddleLowScale.Location = new System.Drawing.Point(423, 129);
            this.labelMiddleLowScale.Name = "labelMiddleLowScale";
            this.labelMiddleLowScale.Size = new System.Drawing.Size(47, 13);
            this.labelMiddleLowScale.TabIndex = 192;
            this.labelMiddleLowScale.Text = "125";
            // 
            // labelCenterScale
            // 
            this.labelCenterScale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelCenterScale.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelCenterScale.Location = new System.Drawing.Point(423, 90);
            this.labelCenterScale.Name = "labelCenterScale";
            this.labelCenterScale.Size = new System.Drawing.Size(47, 13);
            this.labelCenterScale.TabIndex = 193;
            this.labelCenterScale.Text = "250";
            // 
            // labelPlotMiddleUpScale
            // 
            this.labelPlotMiddleUpScale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotMiddleUpScale.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotMiddleUpScale.Location = new System.Drawing.Point(423, 51);
            this.labelPlotMiddleUpScale.Name = "labelPlotMiddleUpScale";
            this.labelPlotMiddleUpScale.Size = new System.Drawing.Size(47, 13);
            this.labelPlotMiddleUpScale.TabIndex = 194;
            this.labelPlotMiddleUpScale.Text = "375";
            // 
            // labelPlotUpperScale
            // 
            this.labelPlotUpperScale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPlotUpperScale.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPlotUpperScale.Location = new System.Drawing.Point(423, 12);
            this.labelPlotUpperScale.Name = "labelPlotUpperScale";
            this.labelPlotUpperScale.Size = new System.Drawing.Size(47, 13);
            this.labelPlotUpperScale.TabIndex = 195;
            this.labelPlotUpperScale.Text = "500";
            // 
            // comboBoxSBASPRN3
            // 
            this.comboBoxSBASPRN3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxSBASPRN3.Font = new System.Drawing.Font("Verdana", 8F);
            this.comboBoxSBASPRN3.Items.AddRange(new object[] {
            "120",
            "121",
            "122",
            "123",
            "124",
            "125",
            "126",
            "127",
            "128",
            "129",
            "130",
            "131",
            "132",
            "133",
            "134",
            "135",
            "136",
            "137",
            "138"});
            this.comboBoxSBASPRN3.Location = new System.Drawing.Point(243, 272);
            this.comboBoxSBASPRN3.Name = "comboBoxSBASPRN3";
            this.comboBoxSBASPRN3.Size = new System.Drawing.Size(60, 21);
            this.comboBoxSBASPRN3.TabIndex = 167;
            // 
            // comboBoxSBASPRN2
            // 
            this.comboBoxSBASPRN2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxSBASPRN2.Font = new System.Drawing.Font("Verdana", 8F);
            this.comboBoxSBASPRN2.Items.AddRange(new object[] {
            "120",
            "121",
            "122",
            "123",
            "124",
            "125",
            "126",
            "127",
            "128",
            "129",
            "130",
            "131",
            "132",
            "133",
            "134",
            "135",
            "136",
            "137",
            "138"});
            this.comboBoxSBASPRN2.Location = new System.Drawing.Point(178, 272);
            this.comboBoxSBASPRN2.Name = "comboBoxSBASPRN2";
            this.comboBoxSBASPRN2.Size = new System.Drawing.Size(59, 21);
            this.comboBoxSBASPRN2.TabIndex = 166;
            // 
            // comboBoxSBASPRN1
            // 
            this.comboBoxSBASPRN1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxSBASPRN1.Font = new System.Drawing.Font("Verdana", 8F);
            this.comboBoxSBASPRN1.Items.AddRange(new object[] {
            "120",
            "121",
            "122",
            "123",
            "124",
            "125",
            "126",
            "127",
            "128",
            "129",
            "130",
            "131",
            "132",
            "133",
            "134",
            "135",
            "136",
            "137",
            "138"});
            this.comboBoxSBASPRN1.Location = new System.Drawing.Point(116, 272);
            this.comboBoxSBASPRN1.Name = "comboBoxSBASPRN1";
            this.comboBoxSBASPRN1.Size = new System.Drawing.Size(59, 21);
            this.comboBoxSBASPRN1.TabIndex = 165;
            // 
            // radioButtonSBASPRNManual
            // 
            this.radioButtonSBASPRNManual.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radioButtonSBASPRNManual.Checked = true;
            this.radioButtonSBASPRNManual.Font = new System.Drawing.Font("Verdana", 8F);
            this.radioButtonSBASPRNManual.Location = new System.Drawing.Point(225, 228);
            this.radioButtonSBASPRNManual.Name = "radioButtonSBASPRNManual";
            this.radioButtonSBASPRNManual.Size = new System.Drawing.Size(100, 20);
            this.radioButtonSBASPRNManual.TabIndex = 178;
            this.radioButtonSBASPRNManual.TabStop = true;
            this.radioButtonSBASPRNManual.Text = "Manual Mode";
            // 
            // radioButtonSBASAutoMode
            // 
            this.radioButtonSBASAutoMode.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radioButtonSBASAutoMode.Font = new System.Drawing.Font("Verdana", 8F);
            this.radioButtonSBASAutoMode.Location = new System.Drawing.Point(119, 229);
            this.radioButtonSBASAutoMode.Name = "radioButtonSBASAutoMode";
            this.radioButtonSBASAutoMode.Size = new System.Drawing.Size(100, 20);
            this.radioButtonSBASAutoMode.TabIndex = 177;
            this.radioButtonSBASAutoMode.Text = "Auto Mode";
            // 
            // labelPRN1_BER
            // 
            this.labelPRN1_BER.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPRN1_BER.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPRN1_BER.Location = new System.Drawing.Point(136, 349);
            this.labelPRN1_BER.Name = "labelPRN1_BER";
            this.labelPRN1_BER.Size = new System.Drawing.Size(35, 19);
            this.labelPRN1_BER.TabIndex = 196;
            this.labelPRN1_BER.Text = "500";
            this.labelPRN1_BER.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelBER
            // 
            this.labelBER.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelBER.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelBER.Location = new System.Drawing.Point(75, 349);
            this.labelBER.Name = "labelBER";
            this.labelBER.Size = new System.Drawing.Size(32, 19);
            this.labelBER.TabIndex = 197;
            this.labelBER.Text = "BER";
            // 
            // labelChannel3PRN
            // 
            this.labelChannel3PRN.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelChannel3PRN.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelChannel3PRN.ForeColor = System.Drawing.Color.Maroon;
            this.labelChannel3PRN.Location = new System.Drawing.Point(257, 275);
            this.labelChannel3PRN.Name = "labelChannel3PRN";
            this.labelChannel3PRN.Size = new System.Drawing.Size(50, 20);
            this.labelChannel3PRN.TabIndex = 198;
            this.labelChannel3PRN.Text = "Ch 3";
            // 
            // labelChannel2PRN
            // 
            this.labelChannel2PRN.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelChannel2PRN.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelChannel2PRN.ForeColor = System.Drawing.Color.Green;
            this.labelChannel2PRN.Location = new System.Drawing.Point(192, 275);
            this.labelChannel2PRN.Name = "labelChannel2PRN";
            this.labelChannel2PRN.Size = new System.Drawing.Size(50, 20);
            this.labelChannel2PRN.TabIndex = 199;
            this.labelChannel2PRN.Text = "Ch 2";
            // 
            // labelElevationPRN1
            // 
            this.labelElevationPRN1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelElevationPRN1.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelElevationPRN1.Location = new System.Drawing.Point(75, 310);
            this.labelElevationPRN1.Name = "labelElevationPRN1";
            this.labelElevationPRN1.Size = new System.Drawing.Size(64, 20);
            this.labelElevationPRN1.TabIndex = 200;
            this.labelElevationPRN1.Text = "Ele";
            // 
            // labelLongitudePRN1
            // 
            this.labelLongitudePRN1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelLongitudePRN1.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelLongitudePRN1.Location = new System.Drawing.Point(75, 290);
            this.labelLongitudePRN1.Name = "labelLongitudePRN1";
            this.labelLongitudePRN1.Size = new System.Drawing.Size(64, 20);
            this.labelLongitudePRN1.TabIndex = 201;
            this.labelLongitudePRN1.Text = "Lon";
            // 
            // labelAzimuthPRN1
            // 
            this.labelAzimuthPRN1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelAzimuthPRN1.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelAzimuthPRN1.Location = new System.Drawing.Point(75, 331);
            this.labelAzimuthPRN1.Name = "labelAzimuthPRN1";
            this.labelAzimuthPRN1.Size = new System.Drawing.Size(50, 20);
            this.labelAzimuthPRN1.TabIndex = 202;
            this.labelAzimuthPRN1.Text = "Az";
            // 
            // labelChannel1PRN
            // 
            this.labelChannel1PRN.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelChannel1PRN.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelChannel1PRN.ForeColor = System.Drawing.Color.Blue;
            this.labelChannel1PRN.Location = new System.Drawing.Point(130, 275);
            this.labelChannel1PRN.Name = "labelChannel1PRN";
            this.labelChannel1PRN.Size = new System.Drawing.Size(50, 20);
            this.labelChannel1PRN.TabIndex = 203;
            this.labelChannel1PRN.Text = "Ch 1";
            // 
            // labelPRN2_BER
            // 
            this.labelPRN2_BER.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPRN2_BER.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPRN2_BER.Location = new System.Drawing.Point(198, 349);
            this.labelPRN2_BER.Name = "labelPRN2_BER";
            this.labelPRN2_BER.Size = new System.Drawing.Size(35, 19);
            this.labelPRN2_BER.TabIndex = 204;
            this.labelPRN2_BER.Text = "500";
            this.labelPRN2_BER.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPRN3_BER
            // 
            this.labelPRN3_BER.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPRN3_BER.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPRN3_BER.Location = new System.Drawing.Point(263, 349);
            this.labelPRN3_BER.Name = "labelPRN3_BER";
            this.labelPRN3_BER.Size = new System.Drawing.Size(35, 19);
            this.labelPRN3_BER.TabIndex = 205;
            this.labelPRN3_BER.Text = "500";
            this.labelPRN3_BER.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPRN3_BER.Visible = false;
            // 
            // labelPRN1
            // 
            this.labelPRN1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPRN1.Font = new System.Drawing.Font("Verdana", 8F);
            this.labelPRN1.Location = new System.Drawing.Point(75, 272);
            this.labelPRN1.Name = "labelPRN1";
            this.labelPRN1.Size = new System.Drawing.Size(64, 20);
            this.labelPRN1.TabIndex = 206;
            this.labelPRN1.Text = "PRN";
            // 
            // textBoxPRN3_Lon
            // 
            this.textBoxPRN3_Lon.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN3_Lon.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN3_Lon.Location = new System.Drawing.Point(243, 291);
            this.textBoxPRN3_Lon.Multiline = true;
            this.textBoxPRN3_Lon.Name = "textBoxPRN3_Lon";
            this.textBoxPRN3_Lon.ReadOnly = true;
            this.textBoxPRN3_Lon.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN3_Lon.TabIndex = 174;
            this.textBoxPRN3_Lon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN3_Ele
            // 
            this.textBoxPRN3_Ele.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN3_Ele.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN3_Ele.Location = new System.Drawing.Point(243, 309);
            this.textBoxPRN3_Ele.Multiline = true;
            this.textBoxPRN3_Ele.Name = "textBoxPRN3_Ele";
            this.textBoxPRN3_Ele.ReadOnly = true;
            this.textBoxPRN3_Ele.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN3_Ele.TabIndex = 175;
            this.textBoxPRN3_Ele.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxPRN3_Az
            // 
            this.textBoxPRN3_Az.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPRN3_Az.Font = new System.Drawing.Font("Verdana", 8F);
            this.textBoxPRN3_Az.Location = new System.Drawing.Point(243, 327);
            this.textBoxPRN3_Az.Multiline = true;
            this.textBoxPRN3_Az.Name = "textBoxPRN3_Az";
            this.textBoxPRN3_Az.ReadOnly = true;
            this.textBoxPRN3_Az.Size = new System.Drawing.Size(38, 19);
            this.textBoxPRN3_Az.TabIndex = 176;
            this.textBoxPRN3_Az.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Cornsilk;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(775, 30);
            this.panel1.TabIndex = 208;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(207, 24);
            this.label5.TabIndex = 92;
            this.label5.Text = "SBAS Differential Info";
            // 
            // SBASInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.panelContent);
            this.DoubleBuffered = true;
            this.Name = "SBASInfoControl";
            this.Size = new System.Drawing.Size(775, 540);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelBERErrorPlot.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
