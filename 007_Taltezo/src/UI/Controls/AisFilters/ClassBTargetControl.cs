using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.Ais.Filtering.Filters;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Panel with no inputs. Including it only puts a class_b filter in the set.
	/// </summary>
	public class ClassBTargetControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ClassBTargetControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblFilterCaption
			// 
			this.lblFilterCaption.Name = "lblFilterCaption";
			this.lblFilterCaption.Text = "Class B targets";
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
			this.label1.Text = "Allow position and static reports for class B targets";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ClassBTargetControl
			// 
			this.Caption = "Class B targets";
			this.Controls.Add(this.label1);
			this.Name = "ClassBTargetControl";
			this.Size = new System.Drawing.Size(176, 88);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.lblFilterCaption, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only adds the entry. An existing class_b filter is kept as it is, and nothing here
		/// removes it.
		/// </summary>
		public override void GetConfig(FilterSet filterset)
		{
			// Add class B filter if none exists
			if(!filterset.Contains("class_b")) 
			{
				filterset.Add("class_b");
			}
		}
	}
}
