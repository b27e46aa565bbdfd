/*
 * A fixed-layout WinForms control: a bordered content panel holds a titled header strip, a
 * properties list view and four single-bar vertical gauges. Each gauge has static labels for its
 * top, bottom and current value. The code shown only builds this layout, so callers or subclasses
 * set the values through the protected fields.
 */
using CustomControls;
using System.Drawing;
using System.Windows.Forms;

namespace TalteDor
{
	public class BeaconInfoControl : System.Windows.Forms.UserControl
	{
		System.ComponentModel.IContainer components;
		System.Windows.Forms.Panel panel1;
		System.Windows.Forms.Label label5;
		protected System.Windows.Forms.Panel panelContent;
		/// <summary>
		/// The scale labels are plain text: the gauge maximums 50, 25, 100 and 100 are matched by
		/// top labels "50", "25", "100" and "100", so change both together.
		/// </summary>
		protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar1;
		protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar4;
		protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar3;
		protected System.Windows.Forms.Label labelWER;
		protected CustomControls.VerticalProgressBarHeaderText verticalProgressBar2;
		protected System.Windows.Forms.Label labelSSValue;
		protected System.Windows.Forms.Label labelSSBottom;
		protected System.Windows.Forms.Label labelSS;
		protected System.Windows.Forms.Label labelSSTop;
		protected System.Windows.Forms.Label labelSNRValue;
		protected System.Windows.Forms.Label labelSNRBottom;
		protected System.Windows.Forms.Label labelSNR;
		protected System.Windows.Forms.Label labelSNRTop;
		protected System.Windows.Forms.Label labelMTPValue;
		protected System.Windows.Forms.Label labelMTPBottom;
		protected System.Windows.Forms.Label labelMTP;
		protected System.Windows.Forms.Label labelMTPTop;
		protected System.Windows.Forms.Label labelQValue;
		protected System.Windows.Forms.Label labelBottomQ;
		protected System.Windows.Forms.Label labelTopQ;
		protected PropertiesControlView propertiesControlView1;

		/// <summary>
		/// The components container is disposed only on an explicit Dispose, not from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			this.panelContent = new System.Windows.Forms.Panel();
			this.verticalProgressBar1 = new CustomControls.VerticalProgressBarHeaderText();
			this.verticalProgressBar4 = new CustomControls.VerticalProgressBarHeaderText();
			this.verticalProgressBar3 = new CustomControls.VerticalProgressBarHeaderText();
			this.labelWER = new System.Windows.Forms.Label();
			this.verticalProgressBar2 = new CustomControls.VerticalProgressBarHeaderText();
			this.labelSSValue = new System.Windows.Forms.Label();
			this.labelSSBottom = new System.Windows.Forms.Label();
			this.labelSS = new System.Windows.Forms.Label();
			this.labelSSTop = new System.Windows.Forms.Label();
			this.labelSNRValue = new System.Windows.Forms.Label();
			this.labelSNRBottom = new System.Windows.Forms.Label();
			this.labelSNR = new System.Windows.Forms.Label();
			this.labelSNRTop = new System.Windows.Forms.Label();
			this.labelMTPValue = new System.Windows.Forms.Label();
			this.labelMTPBottom = new System.Windows.Forms.Label();
			this.labelMTP = new System.Windows.Forms.Label();
			this.labelMTPTop = new System.Windows.Forms.Label();
			this.labelQValue = new System.Windows.Forms.Label();
			this.labelBottomQ = new System.Windows.Forms.Label();
			this.labelTopQ = new System.Windows.Forms.Label();
			this.propertiesControlView1 = new CustomControls.PropertiesControlView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.panelContent.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContent
			// 
			this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.panelContent.BackColor = System.Drawing.SystemColors.Control;
			this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelContent.Controls.Add(this.verticalProgressBar1);
			this.panelContent.Controls.Add(this.verticalProgressBar4);
			this.panelContent.Controls.Add(this.verticalProgressBar3);
			this.panelContent.Controls.Add(this.labelWER);
			this.panelContent.Controls.Add(this.verticalProgressBar2);
			this.panelContent.Controls.Add(this.labelSSValue);
			this.panelContent.Controls.Add(this.labelSSBottom);
			this.panelContent.Controls.Add(this.labelSS);
			this.panelContent.Controls.Add(this.labelSSTop);
			this.panelContent.Controls.Add(this.labelSNRValue);
			this.panelContent.Controls.Add(this.labelSNRBottom);
			this.panelContent.Controls.Add(this.labelSNR);
			this.panelContent.Controls.Add(this.labelSNRTop);
			this.panelContent.Controls.Add(this.labelMTPValue);
			this.panelContent.Controls.Add(this.labelMTPBottom);
			this.panelContent.Controls.Add(this.labelMTP);
			this.panelContent.Controls.Add(this.labelMTPTop);
			this.panelContent.Controls.Add(this.labelQValue);
			this.panelContent.Controls.Add(this.labelBottomQ);
			this.panelContent.Controls.Add(this.labelTopQ);
			this.panelContent.Controls.Add(this.propertiesControlView1);
			this.panelContent.Controls.Add(this.panel1);
			this.panelContent.Location = new System.Drawing.Point(0, 0);
			this.panelContent.Name = "panelContent";
			this.panelContent.Size = new System.Drawing.Size(775, 540);
			this.panelContent.TabIndex = 121;
			// 
			// verticalProgressBar1
			// 
			this.verticalProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.verticalProgressBar1.BarColor1 = System.Drawing.Color.Blue;
			this.verticalProgressBar1.BarColor2 = System.Drawing.Color.Green;
			this.verticalProgressBar1.BarColor3 = System.Drawing.Color.Maroon;
			this.verticalProgressBar1.Bars = 1;
			this.verticalProgressBar1.Location = new System.Drawing.Point(240, 309);
			this.verticalProgressBar1.Maximum1 = 50;
			this.verticalProgressBar1.Maximum2 = 50;
			this.verticalProgressBar1.Maximum3 = 50;
			this.verticalProgressBar1.Minimum = 0;
			this.verticalProgressBar1.Name = "verticalProgressBar1";
			this.verticalProgressBar1.Size = new System.Drawing.Size(25, 97);
			this.verticalProgressBar1.TabIndex = 126;
			this.verticalProgressBar1.Value1 = 0;
			this.verticalProgressBar1.Value2 = 0;
			this.verticalProgressBar1.Value3 = 0;
			// 
			// verticalProgressBar4
			// 
			this.verticalProgressBar4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.verticalProgressBar4.BarColor1 = System.Drawing.Color.Blue;
			this.verticalProgressBar4.BarColor2 = System.Drawing.Color.Green;
			this.verticalProgressBar4.BarColor3 = System.Drawing.Color.Maroon;
			this.verticalProgressBar4.Bars = 1;
			this.verticalProgressBar4.Location = new System.Drawing.Point(520, 309);
			this.verticalProgressBar4.Maximum1 = 100;
			this.verticalProgressBar4.Maximum2 = 100;
			this.verticalProgressBar4.Maximum3 = 100;
			this.verticalProgressBar4.Minimum = 0;
			this.verticalProgressBar4.Name = "verticalProgressBar4";
			this.verticalProgressBar4.Size = new System.Drawing.Size(25, 97);
			this.verticalProgressBar4.TabIndex = 129;
			this.verticalProgressBar4.Value1 = 0;
			this.verticalProgressBar4.Value2 = 0;
			this.verticalProgressBar4.Value3 = 0;
			// 
			// verticalProgressBar3
			// 
			this.verticalProgressBar3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.verticalProgressBar3.BarColor1 = System.Drawing.Color.Blue;
			this.verticalProgressBar3.BarColor2 = System.Drawing.Color.Green;
			this.verticalProgressBar3.BarColor3 = System.Drawing.Color.Maroon;
			this.verticalProgressBar3.Bars = 1;
			this.verticalProgressBar3.Location = new System.Drawing.Point(412, 309);
			this.verticalProgressBar3.Maximum1 = 100;
			this.verticalProgressBar3.Maximum2 = 100;
			this.verticalProgressBar3.Maximum3 = 100;
			this.verticalProgressBar3.Minimum = 0;
			this.verticalProgressBar3.Name = "verticalProgressBar3";
			this.verticalProgressBar3.Size = new System.Drawing.Size(25, 97);
			this.verticalProgressBar3.TabIndex = 128;
			this.verticalProgressBar3.Value1 = 0;
			this.verticalProgressBar3.Value2 = 0;
			this.verticalProgressBar3.Value3 = 0;
			// 
			// labelWER
			// 
			this.labelWER.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelWER.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelWER.Location = new System.Drawing.Point(478, 350);
			this.labelWER.Name = "labelWER";
			this.labelWER.Size = new System.Drawing.Size(36, 17);
			this.labelWER.TabIndex = 130;
			this.labelWER.Text = "WER";
			this.labelWER.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// verticalProgressBar2
			// 
			this.verticalProgressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.verticalProgressBar2.BarColor1 = System.Drawing.Color.Blue;
			this.verticalProgressBar2.BarColor2 = System.Drawing.Color.Green;
			this.verticalProgressBar2.BarColor3 = System.Drawing.Color.Maroon;
			this.verticalProgressBar2.Bars = 1;
			this.verticalProgressBar2.Location = new System.Drawing.Point(325, 309);
			this.verticalProgressBar2.Maximum1 = 25;
			this.verticalProgressBar2.Maximum2 = 25;
			this.verticalProgressBar2.Maximum3 = 25;
			this.verticalProgressBar2.Minimum = 0;
			this.verticalProgressBar2.Name = "verticalProgressBar2";
			this.verticalProgressBar2.Size = new System.Drawing.Size(25, 97);
			this.verticalProgressBar2.TabIndex = 127;
			this.verticalProgressBar2.Value1 = 0;
			this.verticalProgressBar2.Value2 = 0;
			this.verticalProgressBar2.Value3 = 0;
			// 
			// labelSSValue
			// 
			this.labelSSValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSSValue.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSSValue.Location = new System.Drawing.Point(237, 406);
			this.labelSSValue.Name = "labelSSValue";
			this.labelSSValue.Size = new System.Drawing.Size(28, 44);
			this.labelSSValue.TabIndex = 131;
			this.labelSSValue.Text = "0";
			this.labelSSValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelSSBottom
			// 
			this.labelSSBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSSBottom.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSSBottom.Location = new System.Drawing.Point(206, 396);
			this.labelSSBottom.Name = "labelSSBottom";
			this.labelSSBottom.Size = new System.Drawing.Size(28, 18);
			this.labelSSBottom.TabIndex = 132;
			this.labelSSBottom.Text = "0";
			this.labelSSBottom.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSS
			// 
			this.labelSS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSS.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSS.Location = new System.Drawing.Point(206, 350);
			this.labelSS.Name = "labelSS";
			this.labelSS.Size = new System.Drawing.Size(28, 20);
			this.labelSS.TabIndex = 133;
			this.labelSS.Text = "SS";
			this.labelSS.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSSTop
			// 
			this.labelSSTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSSTop.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSSTop.Location = new System.Drawing.Point(206, 304);
			this.labelSSTop.Name = "labelSSTop";
			this.labelSSTop.Size = new System.Drawing.Size(28, 24);
			this.labelSSTop.TabIndex = 134;
			this.labelSSTop.Text = "50";
			this.labelSSTop.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSNRValue
			// 
			this.labelSNRValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSNRValue.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSNRValue.Location = new System.Drawing.Point(323, 405);
			this.labelSNRValue.Name = "labelSNRValue";
			this.labelSNRValue.Size = new System.Drawing.Size(28, 17);
			this.labelSNRValue.TabIndex = 135;
			this.labelSNRValue.Text = "0";
			this.labelSNRValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelSNRBottom
			// 
			this.labelSNRBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSNRBottom.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSNRBottom.Location = new System.Drawing.Point(294, 396);
			this.labelSNRBottom.Name = "labelSNRBottom";
			this.labelSNRBottom.Size = new System.Drawing.Size(28, 17);
			this.labelSNRBottom.TabIndex = 136;
			this.labelSNRBottom.Text = "0";
			this.labelSNRBottom.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSNR
			// 
			this.labelSNR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSNR.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSNR.Location = new System.Drawing.Point(271, 350);
			this.labelSNR.Name = "labelSNR";
			this.labelSNR.Size = new System.Drawing.Size(53, 17);
			this.labelSNR.TabIndex = 137;
			this.labelSNR.Text = "SNR";
			this.labelSNR.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSNRTop
			// 
			this.labelSNRTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelSNRTop.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelSNRTop.Location = new System.Drawing.Point(296, 304);
			this.labelSNRTop.Name = "labelSNRTop";
			this.labelSNRTop.Size = new System.Drawing.Size(28, 17);
			this.labelSNRTop.TabIndex = 138;
			this.labelSNRTop.Text = "25";
			this.labelSNRTop.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelMTPValue
			// 
			this.labelMTPValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelMTPValue.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelMTPValue.Location = new System.Drawing.Point(410, 405);
			this.labelMTPValue.Name = "labelMTPValue";
			this.labelMTPValue.Size = new System.Drawing.Size(28, 17);
			this.labelMTPValue.TabIndex = 139;
			this.labelMTPValue.Text = "0";
			this.labelMTPValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelMTPBottom
			// 
			this.labelMTPBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelMTPBottom.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelMTPBottom.Location = new System.Drawing.Point(378, 396);
			this.labelMTPBottom.Name = "labelMTPBottom";
			this.labelMTPBottom.Size = new System.Drawing.Size(28, 17);
			this.labelMTPBottom.TabIndex = 140;
			this.labelMTPBottom.Text = "0";
			this.labelMTPBottom.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelMTP
			// 
			this.labelMTP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelMTP.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelMTP.Location = new System.Drawing.Point(380, 350);
			this.labelMTP.Name = "labelMTP";
			this.labelMTP.Size = new System.Drawing.Size(28, 17);
			this.labelMTP.TabIndex = 141;
			this.labelMTP.Text = "MTP";
			this.labelMTP.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelMTPTop
			// 
			this.labelMTPTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelMTPTop.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelMTPTop.Location = new System.Drawing.Point(372, 304);
			this.labelMTPTop.Name = "labelMTPTop";
			this.labelMTPTop.Size = new System.Drawing.Size(36, 17);
			this.labelMTPTop.TabIndex = 142;
			this.labelMTPTop.Text = "100";
			this.labelMTPTop.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelQValue
			// 
			this.labelQValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelQValue.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelQValue.Location = new System.Drawing.Point(519, 406);
			this.labelQValue.Name = "labelQValue";
			this.labelQValue.Size = new System.Drawing.Size(28, 17);
			this.labelQValue.TabIndex = 143;
			this.labelQValue.Text = "0";
			this.labelQValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelBottomQ
			// 
			this.labelBottomQ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelBottomQ.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelBottomQ.Location = new System.Drawing.Point(485, 396);
			this.labelBottomQ.Name = "labelBottomQ";
			this.labelBottomQ.Size = new System.Drawing.Size(28, 17);
			this.labelBottomQ.TabIndex = 144;
			this.labelBottomQ.Text = "0";
			this.labelBottomQ.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelTopQ
			// 
			this.labelTopQ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelTopQ.Font = new System.Drawing.Font("Verdana", 9F);
			this.labelTopQ.Location = new System.Drawing.Point(481, 304);
			this.labelTopQ.Name = "labelTopQ";
			this.labelTopQ.Size = new System.Drawing.Size(39, 17);
			this.labelTopQ.TabIndex = 145;
			this.labelTopQ.Text = "100";
			this.labelTopQ.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// propertiesControlView1
			// 
			this.propertiesControlView1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.propertiesControlView1.button1_Text = "...";
			this.propertiesControlView1.button1_Visible = false;
			this.propertiesControlView1.ColumnHeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.propertiesControlView1.comboBox1_DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.propertiesControlView1.comboBox1_Text = "";
			this.propertiesControlView1.comboBox1_Visible = false;
			this.propertiesControlView1.label1_Text = "labelTitle";
			this.propertiesControlView1.label1_Visible = false;
			this.propertiesControlView1.ListViewFont = new System.Drawing.Font("Tahoma", 9F);
			this.propertiesControlView1.Location = new System.Drawing.Point(0, 30);
			this.propertiesControlView1.Name = "propertiesControlView1";
			this.propertiesControlView1.Size = new System.Drawing.Size(774, 261);
			this.propertiesControlView1.TabIndex = 125;
			this.propertiesControlView1.textBox1_Text = "";
			this.propertiesControlView1.textBox1_Visible = false;
			this.propertiesControlView1.WordWrapLength = 60;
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
			this.panel1.TabIndex = 124;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(3, 3);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(225, 24);
			this.label5.TabIndex = 124;
			this.label5.Text = "Beacon Differential Info";
			// 
			// BeaconInfoControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Controls.Add(this.panelContent);
			this.DoubleBuffered = true;
			this.Name = "BeaconInfoControl";
			this.Size = new System.Drawing.Size(775, 540);
			this.panelContent.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		public BeaconInfoControl()
		{
			// Builds and lays out every child control before the control is shown.
			InitializeComponent();
		}
	}
}
