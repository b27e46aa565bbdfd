/*
 * Filter panel for SAR aircraft targets that shows only a caption and a fixed label, with no
 * inputs. GetConfig adds the sar filter ID to the filter set, and the Contains check keeps
 * repeated calls from adding it twice. No configuration is attached to that filter here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Summary description for SARTargetControl.
	/// </summary>
	public class SARTargetControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;

		public SARTargetControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblFilterCaption
			// 
			this.lblFilterCaption.Name = "lblFilterCaption";
			this.lblFilterCaption.Text = "SAR aircraft targets";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 56);
			this.label1.TabIndex = 1;
			this.label1.Text = "Allow reports from SAR aircrafts";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SARTargetControl
			// 
			this.Caption = "SAR aircraft targets";
			this.Controls.Add(this.label1);
			this.Name = "SARTargetControl";
			this.Size = new System.Drawing.Size(176, 88);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.lblFilterCaption, 0);
			this.ResumeLayout(false);

		}
		#endregion

		public override void GetConfig(FilterSet filterset)
		{
			if (!filterset.Contains("sar"))
				filterset.Add("sar");
		}
	}
}
