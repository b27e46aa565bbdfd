/*
 * Base panel for filter editors. It shows its active state through the caption's back color and
 * border drawing. A click on, or focus to, the panel or any child raises ControlClicked only while
 * the panel is inactive. Subclasses add their own controls and override GetConfig, SetConfig and
 * AddFilterInstance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Base class for filters.
	/// </summary>
	public class FilterControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised only while the panel is inactive. The subscriber decides whether to set Active.
		/// </summary>
		public event EventHandler ControlClicked;
		protected System.Windows.Forms.Label lblFilterCaption;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds Int32.MinValue until a caller assigns an order. This class only stores it.
		/// </summary>
		private int filterorder = Int32.MinValue;

		public FilterControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Subclass children are added in their own InitializeComponent, which runs after this
			// constructor, so this hook wires them. The caption is added before the hook exists,
			// so its Click is wired directly in InitializeComponent.
			ControlAdded +=new ControlEventHandler(FilterControl_ControlAdded);
			GotFocus +=new EventHandler(control_GotFocus);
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
			this.lblFilterCaption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblFilterCaption
			// 
			this.lblFilterCaption.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblFilterCaption.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.lblFilterCaption.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.lblFilterCaption.Location = new System.Drawing.Point(4, 4);
			this.lblFilterCaption.Name = "lblFilterCaption";
			this.lblFilterCaption.Size = new System.Drawing.Size(168, 16);
			this.lblFilterCaption.TabIndex = 0;
			this.lblFilterCaption.Text = "VDL message";
			this.lblFilterCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblFilterCaption.Click += new System.EventHandler(this.control_Click);
			// 
			// FilterControl
			// 
			this.Controls.Add(this.lblFilterCaption);
			this.Name = "FilterControl";
			this.Size = new System.Drawing.Size(176, 128);
			this.Click += new System.EventHandler(this.control_Click);
			this.Paint += new PaintEventHandler(FilterControl_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		private void FilterControl_Paint(object sender, PaintEventArgs e)
		{
			if (Active)
			{
				// Active panels get a highlight frame. Inactive ones get a raised bevel, light on
				// the top and left edges and dark on the bottom and right.
				e.Graphics.DrawRectangle(SystemPens.Highlight, 0, 0, Width-1, Height-1);
			}
			else
			{
				e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 0, Width-1, 0);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 0, 0, Height-1);
				e.Graphics.DrawLine(SystemPens.ControlDarkDark, 0, Height-1, Width-1, Height-1);
				e.Graphics.DrawLine(SystemPens.ControlDarkDark, Width-1, 0, Width-1, Height-1);
			}
		}

		[Description("Caption of control")]
		public string Caption
		{
			get { return lblFilterCaption.Text; }
			set { lblFilterCaption.Text = value; }
		}

		public virtual bool AddFilterInstance(FilterInfo info)
		{
			return false;
		}

		private void control_Click(object sender, EventArgs e)
		{
			if (!Active)
			{
				if (ControlClicked != null)
					ControlClicked(this, EventArgs.Empty);
			}
		}

		public int FilterOrder
		{
			get { return filterorder; }
			set { filterorder = value; }
		}

		public Point StartPoint
		{
			// Midpoint of the left edge in parent coordinates: Location (10,20) with height 128
			// gives (10,84).
			get { Point p = Location; return new Point(p.X, Location.Y+Height/2); }
		}

		public Point EndPoint
		{
			// Midpoint of the right edge: Location (10,20) with size 176x128 gives (186,84).
			get { Point p = Location; return new Point(p.X+Width, Location.Y+Height/2); }
		}

		public bool Active
		{
			// Active is kept only as the caption's color, so any other change to that BackColor
			// also changes Active.
			get { return (lblFilterCaption.BackColor.Equals(SystemColors.ActiveCaption)); }
			// The color is set before Focus, so the resulting GotFocus sees the panel as active
			// and does not raise ControlClicked again.
			set { if (value) { lblFilterCaption.BackColor = SystemColors.ActiveCaption; Focus(); Refresh();} else {lblFilterCaption.BackColor = SystemColors.InactiveCaption; Refresh();}}
		}

		public bool ReadOnly
		{
			// Enables or disables every child, the caption included. There is no getter.
			set { foreach(Control c in Controls) { c.Enabled = !value; } }
		}

		private void FilterControl_ControlAdded(object sender, ControlEventArgs e)
		{
			// Routes each child's clicks and focus to the panel's handlers, so activity anywhere
			// in the panel can raise ControlClicked.
			e.Control.Click +=new EventHandler(control_Click);
			e.Control.GotFocus +=new EventHandler(control_GotFocus);
		}

		private void control_GotFocus(object sender, EventArgs e)
		{
			if (!Active)
			{
				if (ControlClicked != null)
					ControlClicked(this, EventArgs.Empty);
			}
		}

		public virtual void GetConfig(FilterSet filterset)
		{
		}

		public virtual void SetConfig(FilterSet filterset)
		{
		}
	}
}
