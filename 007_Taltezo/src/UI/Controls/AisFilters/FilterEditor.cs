/*
 * Edits a set of AIS filters as a left-to-right flow diagram inside a scrollable panel. Assigning
 * Filters clears the workspace and adds one editor control per filter class through AddControl,
 * and RearrangeWorkspace then groups the controls into columns by FilterOrder, sizes and centres
 * the workspace, and records where each column's outgoing lines meet. The paint handler reads
 * those column groups to draw the source and output bars, the arrow and the connecting lines. The
 * shared state is filtercontrols, keyed by filter class name, and menumappings, which maps each
 * control type to its Add menu item; an item stays disabled while its control is present. Reading
 * Filters builds a new FilterSet from the controls, and LoadConfig and SaveConfig use filename.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Taltezo.UI.Forms;

namespace Taltezo.UI.Controls.AisFilters
{
	public class FilterEditor : System.Windows.Forms.UserControl
	{
		private const int INITIAL_SPACING_X = 25;
		/// <summary>
		/// Vertical gap between stacked controls in a column; DrawGroup also starts each column at
		/// twice this value (50).
		/// </summary>
		private const int CONTROL_SPACING_Y = 25;
		/// <summary>
		/// Horizontal gap between columns, and the left margin before the first column.
		/// </summary>
		private const int CONTROL_SPACING_X = 80;

		/// <summary>
		/// One column of the diagram: the controls sharing a FilterOrder, their computed bounds,
		/// and the point where their output lines converge.
		/// </summary>
		class ControlGroup 
		{
			private ArrayList controls;
			private Point endpoint;
			private int width;
			private int height;

			public ControlGroup()
			{
				controls = new ArrayList();
				endpoint = Point.Empty;
			}
			public ArrayList Controls { get { return controls; } }
			public Point EndingControlPoint 
			{ 
				get { return endpoint; } 
				set { endpoint = value; } 
			}
			public int Height { get { return height; } set { height = value; } }
			public int Width { get { return width; } set { width = value; } }
		}
	
		/// <summary>
		/// Used to sort the filtercontrols following FilterOrder
		/// </summary>
		class FilterControlComparer : IComparer 
		{
			/// <summary>
			/// Sorts by ascending FilterOrder. ArrayList.Sort is not stable, so controls with equal
			/// order may come in any sequence within their column.
			/// </summary>
			public int Compare(object x, object y)
			{
				if (((FilterControl)x).FilterOrder < ((FilterControl)y).FilterOrder)
					return -1;
				if (((FilterControl)x).FilterOrder > ((FilterControl)y).FilterOrder)
					return 1;
				return 0;
			}
		}
		private System.Windows.Forms.Panel pnlWorkspace;
		private System.Windows.Forms.ToolBar tbEditor;
		private System.Windows.Forms.ToolBarButton tbbAdd;
		private System.Windows.Forms.ToolBarButton tbbRemove;
		private System.Windows.Forms.ImageList ilImages;
		private System.Windows.Forms.ContextMenu contextFilters;
		private Panel pnlContents;

		/// <summary>
		/// Rebuilt on every RearrangeWorkspace and read by pnlWorkspace_Paint to draw lines.
		/// </summary>
		private ArrayList controlgroups;
		/// <summary>
		/// Maps a FilterControl Type to its Add menu item; used both to enable or disable items and
		/// for reverse lookup on click.
		/// </summary>
		private Hashtable menumappings;
		
		/// <summary>
		/// Filter class name to FilterControl, so there is at most one control per filter class.
		/// </summary>
		private Hashtable filtercontrols;
		private string filename;
		private ToolBarButton tbbSave;
		private ToolBarButton tbbLoad;
		private ToolBarButton tbbReload;
		private ToolBarButton tbbSeparator;
		private System.ComponentModel.IContainer components;

		public FilterEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			pnlWorkspace.Paint += new PaintEventHandler(pnlWorkspace_Paint);
			
			// The menu is built here so that AddControl, called from the Filters setter, finds
			// menumappings already filled.
			CreateFilterMenu();

			// hide load/save buttons
			tbbLoad.Visible = false;
			tbbSave.Visible = false;
			tbbReload.Visible = false;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterEditor));
			this.pnlWorkspace = new System.Windows.Forms.Panel();
			this.tbEditor = new System.Windows.Forms.ToolBar();
			this.tbbLoad = new System.Windows.Forms.ToolBarButton();
			this.tbbSave = new System.Windows.Forms.ToolBarButton();
			this.tbbReload = new System.Windows.Forms.ToolBarButton();
			this.tbbSeparator = new System.Windows.Forms.ToolBarButton();
			this.tbbAdd = new System.Windows.Forms.ToolBarButton();
			this.contextFilters = new System.Windows.Forms.ContextMenu();
			this.tbbRemove = new System.Windows.Forms.ToolBarButton();
			this.ilImages = new System.Windows.Forms.ImageList(this.components);
			this.pnlContents = new System.Windows.Forms.Panel();
			this.pnlContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlWorkspace
			// 
			this.pnlWorkspace.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.pnlWorkspace.Location = new System.Drawing.Point(8, 8);
			this.pnlWorkspace.Name = "pnlWorkspace";
			this.pnlWorkspace.Size = new System.Drawing.Size(136, 112);
			this.pnlWorkspace.TabIndex = 3;
			// 
			// tbEditor
			// 
			this.tbEditor.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbbLoad,
            this.tbbSave,
            this.tbbReload,
            this.tbbSeparator,
            this.tbbAdd,
            this.tbbRemove});
			this.tbEditor.ButtonSize = new System.Drawing.Size(70, 22);
			this.tbEditor.DropDownArrows = true;
			this.tbEditor.ImageList = this.ilImages;
			this.tbEditor.Location = new System.Drawing.Point(0, 0);
			this.tbEditor.Name = "tbEditor";
			this.tbEditor.ShowToolTips = true;
			this.tbEditor.Size = new System.Drawing.Size(384, 28);
			this.tbEditor.TabIndex = 4;
			this.tbEditor.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.tbEditor.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbEditor_ButtonClick);
			// 
			// tbbLoad
			// 
			this.tbbLoad.ImageIndex = 2;
			this.tbbLoad.Text = "Load";
			this.tbbLoad.ToolTipText = "Load settings";
			// 
			// tbbSave
			// 
			this.tbbSave.ImageIndex = 4;
			this.tbbSave.Text = "Save";
			this.tbbSave.ToolTipText = "Save configuration";
			// 
			// tbbReload
			// 
			this.tbbReload.ImageIndex = 3;
			this.tbbReload.Text = "Reload";
			this.tbbReload.ToolTipText = "Reload configuration";
			// 
			// tbbSeparator
			// 
			this.tbbSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbAdd
			// 
			this.tbbAdd.DropDownMenu = this.contextFilters;
			this.tbbAdd.ImageIndex = 0;
			this.tbbAdd.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbbAdd.Text = "Add";
			this.tbbAdd.ToolTipText = "Add filter";
			// 
			// tbbRemove
			// 
			this.tbbRemove.Enabled = false;
			this.tbbRemove.ImageIndex = 1;
			this.tbbRemove.Text = "Delete";
			this.tbbRemove.ToolTipText = "Delete selected filter";
			// 
			// ilImages
			// 
			this.ilImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.ilImages.ImageSize = new System.Drawing.Size(16, 16);
			this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
			this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnlContents
			// 
			this.pnlContents.AutoScroll = true;
			this.pnlContents.Controls.Add(this.pnlWorkspace);
			this.pnlContents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContents.Location = new System.Drawing.Point(0, 28);
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(384, 212);
			this.pnlContents.TabIndex = 5;
			// 
			// FilterEditor
			// 
			this.Controls.Add(this.pnlContents);
			this.Controls.Add(this.tbEditor);
			this.Name = "FilterEditor";
			this.Size = new System.Drawing.Size(384, 240);
			this.Resize += new System.EventHandler(this.FilterEditor_Resize);
			this.pnlContents.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Gets/sets the class's filters
		/// </summary>
		public Taltezo.Services.Ais.Filtering.FilterSet Filters
		{
			// Taltezo.Services.Ais.Filtering.FilterSet kan legges i AIST-prosjektet,
			// men dette prosjektet har kun referanse til Taltezo.Ais.Protocol, som
			// har alle datastrukturene som trengs
			get 
			{
				// In design mode no FilterSet is created.
				if (this.DesignMode)
					return null;
				
				Taltezo.Services.Ais.Filtering.FilterSet fc = new Taltezo.Services.Ais.Filtering.FilterSet();
			
				if (filtercontrols != null)
					foreach (FilterControl f in filtercontrols.Values)
						f.GetConfig(fc);
				
				return fc;
			}
			set 
			{
				if (this.DesignMode)
					return;
				
				if (filtercontrols == null)
					filtercontrols = new Hashtable();
				
				Taltezo.Services.Ais.Filtering.FilterSet fc = (Taltezo.Services.Ais.Filtering.FilterSet)value;
				
				// remove all controls
				foreach (FilterControl c in filtercontrols.Values)
				{
					pnlWorkspace.Controls.Remove(c);
					if (menumappings != null && menumappings[c.GetType()] is MenuItem)
						((MenuItem)menumappings[c.GetType()]).Enabled = true;
				}
				
				// Cleared only after the loop, because changing a Hashtable while enumerating it
				// throws.
				filtercontrols.Clear ();

                // A null set leaves the workspace empty and returns before the layout pass.
                if (fc == null)
                    return;

				FilterControl x; 
				foreach (Taltezo.Services.Ais.Filtering.FilterInfo fi in fc.Filters)
				{
                    // The lookup uses fi.ClassName, while AddControl keys by the class name it
                    // derives from the control's type; a class that already has a control is
                    // skipped.
                    x = filtercontrols[fi.ClassName] as FilterControl;
                    if (x == null)
                    {
                        x = fi.Filter.EditorControl;
                        // Add control if not already exist
                        AddControl(x);
                        // The control receives the whole FilterSet, not only this FilterInfo.
                        x.SetConfig(fc);
                    }
				}

				RearrangeWorkspace ();
			}
		}

		/// <summary>
		/// Stacks the group's controls at x_pos from y = 50, each below the previous one plus a 25
		/// px gap. Example: heights 40 and 60 give tops 50 and 115, and Height = 200, which
		/// includes the top offset and the trailing gap. Width is the widest control.
		/// </summary>
		private void DrawGroup(ControlGroup group, int x_pos)
		{
			int y_pos = CONTROL_SPACING_Y * 2;
			group.Width = 0;
			group.Height = 0;

			foreach (FilterControl fc in group.Controls)
			{
				fc.Left = x_pos;
				fc.Top = y_pos;
				y_pos += fc.Height + CONTROL_SPACING_Y;
				group.Width = Math.Max(group.Width, fc.Width);
			}
			group.Height = y_pos;
		}

		/// <summary>
		/// Walks the controls in FilterOrder and starts a new column whenever the order changes.
		/// order starts at int.MinValue so the first control always opens a group, and the
		/// still-empty first group is never added. Orders 1, 1, 2 give two columns of two and one.
		/// </summary>
		private void RearrangeWorkspace() 
		{
			ArrayList controls_sorted = new ArrayList();
			controls_sorted.AddRange(filtercontrols.Values);
			controls_sorted.Sort(new FilterControlComparer());

			int order = int.MinValue;
			int x_pos = CONTROL_SPACING_X;
			int max_height = CONTROL_SPACING_Y;

			if (controlgroups == null)
				controlgroups = new ArrayList();
			else
				controlgroups.Clear();

			ControlGroup cg = new ControlGroup();
			foreach (FilterControl fc in controls_sorted) 
			{
				if (fc.FilterOrder != order) 
				{
					// ett niv책 opp
					if (cg.Controls.Count > 0)  // f첩rste gang ingen kontroller - da trenger vi ikke 책 tegne posisjon for gruppen
					{
						DrawGroup(cg, x_pos);
						max_height = Math.Max(max_height, cg.Height);
						// The column end point lies 40 px into the gap after the column. Example:
						// x_pos 80 and width 120 move x_pos to 280, so the end point X is 240, 40
						// px past the column's right edge at 200.
						x_pos += cg.Width + CONTROL_SPACING_X;
						// line from end of control to under the last control

						cg.EndingControlPoint = new Point(x_pos - (40), 0);
					
						// lag ny controlgruppe
						// legg den i controlgroups
						controlgroups.Add(cg);
						cg = new ControlGroup();
					}
					order = fc.FilterOrder;
					cg.Controls.Add(fc);

				} 
				else // bare en ny control p책 samme niv책
					cg.Controls.Add(fc);
			}
			// Flushes the final group, which the loop only closes when a new order appears.
			if (cg.Controls.Count > 0) 
			{
				DrawGroup(cg, x_pos);
				x_pos += cg.Width + CONTROL_SPACING_X;
				max_height = Math.Max(max_height, cg.Height);
				cg.EndingControlPoint = new Point(x_pos - (40), 0);

				controlgroups.Add(cg);
			}
			
			// The workspace is never smaller than 300 by 300, even with no filters.
			pnlWorkspace.Height = Math.Max(max_height, 300);
			pnlWorkspace.Width = Math.Max(x_pos, 300);

			RepositionPanel();

			// move contents to middle of panel, and set line endings
			
			foreach (ControlGroup g in controlgroups) 
			{
				// Y is set only now that the panel height is known; it matches the mid line used
				// in pnlWorkspace_Paint.
				g.EndingControlPoint = new Point(g.EndingControlPoint.X, pnlWorkspace.Height/2 + 12);
				foreach (FilterControl fc in g.Controls)
				{
					// Centres each control horizontally in its column and the whole column
					// vertically; negative offsets are clamped to 0. Example: panel 300 and group
					// height 200 give my = 50, so a top of 50 becomes 100.
					int mx = (g.Width - fc.Width)/2;
					int my = (pnlWorkspace.Height - g.Height)/2;
					fc.Left += Math.Max(mx,0);
					fc.Top += Math.Max(my,0);
				}
			}
		}

		private void pnlWorkspace_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int mid = pnlWorkspace.Height/2 + 12;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			Font f = new Font("Arial", 12, FontStyle.Bold);
			// After a 90 degree rotation, the X of the drawn string becomes screen Y (centred on
			// mid) and its negated Y becomes screen X, so the labels run down the left and right
			// edges.
			e.Graphics.RotateTransform(90);
			SizeF sz = e.Graphics.MeasureString("Data source", f);
			e.Graphics.DrawString("Data source", f, SystemBrushes.ControlLight, mid-sz.Width/2, -f.Height-1);
			
			sz = e.Graphics.MeasureString("Data output", f);			
			e.Graphics.DrawString("Data output", f, SystemBrushes.ControlLight, mid-sz.Width/2, -pnlWorkspace.Width+1);
			e.Graphics.ResetTransform();

			HatchBrush brhb = new HatchBrush(HatchStyle.ForwardDiagonal, SystemColors.ControlLightLight, SystemColors.ControlDarkDark);
			Pen p3d = new Pen(brhb, 4);
			// sz now holds the "Data output" measurement. Its Height, the text's on-screen width
			// once rotated, places the two hatched bars just inside the labels.
			e.Graphics.DrawLine(p3d, (int)sz.Height, 0, (int)sz.Height, pnlWorkspace.Height);
			e.Graphics.DrawLine(p3d, pnlWorkspace.Width-sz.Height, 0, pnlWorkspace.Width-sz.Height, pnlWorkspace.Height);
			p3d.Dispose();
			brhb.Dispose();
            
            SolidBrush b = new SolidBrush(SystemColors.ControlDark);
			// The seven points trace a right-pointing arrow: a shaft from the left bar between y =
			// h and 3h, then a head spanning 0 to 4h whose tip touches the right bar at 2h.
			int h = (f.Height/2)+1;
			Point[] points = new Point[7];
			points[0].X = (int)sz.Height;
			points[0].Y = h;
			points[1].X = points[0].X;
			points[1].Y = 3*h;
			points[2].X = (int)(pnlWorkspace.Width-sz.Height-(2*h));
			points[2].Y = points[1].Y;
			points[3].X = points[2].X;
			points[3].Y = 4*h;
			points[4].X = (int)(pnlWorkspace.Width-sz.Height);
			points[4].Y = 2*h;
			points[5].X = points[2].X;
			points[5].Y = 0;
			points[6].X = points[5].X;
			points[6].Y = points[0].Y;
            e.Graphics.FillPolygon(b, points);
			e.Graphics.DrawString("AIS Data", f, SystemBrushes.ControlLight, pnlWorkspace.Width/2-sz.Width/2, h);
			b.Dispose();
			f.Dispose();

			// Lines start and end on the mid line at the inner edges of the two bars.
			Point start = new Point((int)sz.Height, mid);
			Point end = new Point((int)(pnlWorkspace.Width - sz.Height), mid);

			// draw lines between control groups
			if (controlgroups != null && controlgroups.Count > 0)
			{
				// s carries the input point forward: the first column is fed from the left bar,
				// and each later column from the previous column's end point.
				Point s = start;
				foreach (ControlGroup g in controlgroups) 
				{
					// lines to and from controls in group
					foreach (FilterControl fc in g.Controls) 
					{
						DrawConnectingLine(e.Graphics, s, fc.StartPoint, true);
						DrawConnectingLine(e.Graphics, fc.EndPoint, g.EndingControlPoint, false);
					}

					s = g.EndingControlPoint;
				}

				ControlGroup last = (ControlGroup)controlgroups[controlgroups.Count-1];
				// The last column's convergence point connects to the right bar.
				DrawConnectingLine(e.Graphics, last.EndingControlPoint, end, false);
			}			
		}

		/// <summary>
		/// Draws a three-point polyline. With into set, a slanted segment covers the first 20 px
		/// from p1 and a horizontal segment finishes at p2; otherwise it runs horizontally and
		/// slants over the last 20 px. Example: p1 (100,150) and p2 (300,80) with into give a bend
		/// at (120,80).
		/// </summary>
		private void DrawConnectingLine(Graphics g, Point p1, Point p2, bool into) 
		{
			Pen p = new Pen(SystemBrushes.ControlText, 2);

			int offx = Math.Abs(p1.X - p2.X)-(20);

			Point[] pts = new Point[3];
			pts[0] = p1;
			pts[1].X = into ? p2.X-offx : p1.X+offx;
			pts[1].Y = into ? p2.Y : p1.Y;
			pts[2] = p2;

			g.DrawLines(p, pts);

			p.Dispose();
		}

		private void FilterEditor_Resize(object sender, System.EventArgs e)
		{
			RepositionPanel();
		}

		/// <summary>
		/// Centres the workspace when it fits; otherwise it is aligned to the current scroll offset
		/// so that AutoScroll can reach it.
		/// </summary>
		private void RepositionPanel()
		{
			if (pnlWorkspace.Width > pnlContents.Width)
				pnlWorkspace.Left = pnlContents.AutoScrollPosition.X;
			else
				pnlWorkspace.Left = ((pnlContents.Width - pnlWorkspace.Width)/2);

			if (pnlWorkspace.Height > pnlContents.Height)
				pnlWorkspace.Top = pnlContents.AutoScrollPosition.Y;
			else
				pnlWorkspace.Top = ((pnlContents.Height - pnlWorkspace.Height)/2);
		}

		/// <summary>
		/// Ignores senders that are not registered controls, and keeps at most one control Active.
		/// </summary>
		private void fc_ControlClicked(object sender, EventArgs e)
		{
			// deselect all other filtercontrols

			if (filtercontrols.ContainsValue(sender)) 
			{
				foreach (FilterControl fc in filtercontrols.Values)
					fc.Active = false;
				((FilterControl)sender).Active = true;
				tbbRemove.Enabled = true;
			}
		}

		/// <summary>
		/// Gets/sets whether the editor is read-only
		/// </summary>
		public bool ReadOnly 
		{
			get 
			{
				// Read-only state is held only as the toolbar's visibility.
				return !tbEditor.Visible;
			}
			set
			{
				// Setting false while already editable changes nothing; either branch stops early
				// if no controls exist yet.
				if (!tbEditor.Visible && !value)
				{
					tbEditor.Visible = true;
					if (filtercontrols == null)
						return;
					foreach (FilterControl fc in filtercontrols.Values)
						fc.ReadOnly = false;
				} 
				else if (value) 
				{
					tbEditor.Visible = false;
					if (filtercontrols == null)
						return;
					foreach (FilterControl fc in filtercontrols.Values)
						fc.ReadOnly = true;
				}

			}
		}

		/// <summary>
		/// Hashtable.Add throws if the same control type is registered twice.
		/// </summary>
		private MenuItem CreateMenuItem(string text, System.Type controltype) 
		{
			if (menumappings == null)
				menumappings = new Hashtable();

			MenuItem mi = new MenuItem(text, new System.EventHandler(this.contextMenu_Click));
			menumappings.Add(controltype, mi);

			return mi;
		}

		/// <summary>
		/// Adds one menu item per distinct ControlName, labelled with GroupName. The EditorControl
		/// value is used only for its type.
		/// </summary>
		private void CreateFilterMenu() 
		{
			Hashtable obtained_groups = new Hashtable();
			
            foreach ( Taltezo.Services.Ais.Filtering.FilterInfo fi in Taltezo.Services.Ais.Filtering.FilterInfo.FilterList) 
            {
				if (obtained_groups[fi.ControlName] == null) 
				{
					// legg til i hashtable
					obtained_groups[fi.ControlName] = "";
					// lag ny menyelement:

					contextFilters.MenuItems.Add(CreateMenuItem(fi.GroupName, fi.Filter.EditorControl.GetType()));
				}
			}
		}

		private void contextMenu_Click(object sender, EventArgs args)
		{
			if (!menumappings.ContainsValue(sender))
				return;

			Type t = null;

			// Reverse lookup from the clicked menu item to its control type by linear scan.
			foreach (Type ts in menumappings.Keys) 
			{
				if (menumappings[ts] == sender) 
				{
					t = ts;
					break;
				}
			}

			if (t == null)
				return;
			
			string classname = Taltezo.Services.Ais.Filtering.FilterInfo.GetFilterClassForControl(t);
			if (classname == null)
				return;

			if (filtercontrols == null)
				filtercontrols = new Hashtable();
			
			if (!filtercontrols.ContainsKey(classname)) {
				// Builds the control through the type's parameterless constructor.
				FilterControl fc = Activator.CreateInstance(t) as FilterControl;
				AddControl(fc);
				RearrangeWorkspace();
				// The panel is repainted so that the connecting lines follow the new layout.
				pnlWorkspace.Refresh();
				Application.DoEvents();
				Refresh();
			}
		}

		/// <summary>
		/// filtercontrols must already exist, and Hashtable.Add throws on a duplicate class name,
		/// so callers check first. This method does not lay out the workspace; callers call
		/// RearrangeWorkspace afterwards.
		/// </summary>
		private void AddControl(FilterControl fc) 
		{
			string classname = Taltezo.Services.Ais.Filtering.FilterInfo.GetFilterClassForControl(fc.GetType());
			fc.FilterOrder = Taltezo.Services.Ais.Filtering.FilterInfo.GetFilterOrderForClass(classname);
			
			fc.ControlClicked += new EventHandler(fc_ControlClicked);
			fc.BackColor = SystemColors.Control;

			filtercontrols.Add(classname, fc);
			pnlWorkspace.Controls.Add(fc);

			if (menumappings != null) 
			{
				MenuItem m = menumappings[fc.GetType()] as MenuItem;
				// Disabling the item prevents a second control of the same class from being added.
				m.Enabled = false;
			}
		}

		/// <summary>
		/// Unregisters the control, lays out the workspace again and re-enables its Add menu item.
		/// </summary>
		private void RemoveControl(FilterControl fc) 
		{
			string classname = Taltezo.Services.Ais.Filtering.FilterInfo.GetFilterClassForControl(fc.GetType());
			filtercontrols.Remove(classname);
			pnlWorkspace.Controls.Remove(fc);
			RearrangeWorkspace();
			pnlWorkspace.Refresh();

			if (menumappings != null) 
			{
				MenuItem m = menumappings[fc.GetType()] as MenuItem;
				m.Enabled = true;
			}
		}

		private void tbEditor_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == tbbRemove) 
			{
				// remove selected filter
				if (SelectedControl == null)
					return;

				if (CaldeviaMessageBox.Show(string.Format("Are you sure you want to remove the selected filter ({0})?", SelectedControl.Caption), "Remove filter", MessageButtons.YesNo, MessageIcons.Question) == DialogResult.Yes)
				{
					RemoveControl(SelectedControl);
					Application.DoEvents();
					Refresh();
					// The removed control was the Active one, so SelectedControl is null here
					// unless another control is also Active.
					if (SelectedControl == null)
						tbbRemove.Enabled = false;

				}
			} 
			else if (e.Button == tbbLoad) 
			{
				LoadConfig();
			} 
			else if (e.Button == tbbReload) 
			{
				// Reload and Load follow the same path and read filename again.
				LoadConfig();
			} 
			else if (e.Button == tbbSave) 
			{
				SaveConfig();
			}
			else if (e.Button == tbbAdd) 
			{
				// A click on the Add button itself, outside its drop-down, only repaints.
				Refresh();
			}
		}

		public string FileName 
		{
			set 
			{
				filename = value;
				// Assigning a name loads it at once; LoadConfig's result is discarded.
				LoadConfig();
			}
			get 
			{
				return filename;
			}
		}


		/// <summary>
		/// Saves the current FilterSet to disk
		/// </summary>
		/// <returns>True if successful, false if error or unable to save</returns>
		public bool SaveConfig() 
		{
			// A blank or whitespace-only name returns false without touching disk.
			if (filename == null || filename.Trim().Equals(""))
				return false;

			// The set to save is built fresh from the controls through the Filters getter.
			return Filters.Save(filename);
		}

		/// <summary>
		/// Loads the saved FilterSet
		/// </summary>
		/// <returns>True if successful, false if error</returns>
		public bool LoadConfig() 
		{
			if (filename == null || filename.Trim().Equals(""))
				return false;

			Taltezo.Services.Ais.Filtering.FilterSet fc = new Taltezo.Services.Ais.Filtering.FilterSet();
			// The file is loaded into a separate set first, so a failed load leaves the current
			// controls unchanged.
			if (!fc.Load (filename))
				return false;

			Filters = fc;
			Refresh();

			return true;			
		}

		/// <summary>
		/// Gets the filtercontrol at focus, or null if no control is at focus.
		/// </summary>
		public FilterControl SelectedControl 
		{
			// Returns the first Active control; filtercontrols must be non-null before this is
			// read.
			get 
			{
				foreach (FilterControl f in filtercontrols.Values)
					if (f.Active)
						return f;
				return null;
			}
		}

		private void ShowHideSeparator () 
		{
			// The separator is shown only while at least one of the load, reload or save buttons
			// is visible.
			if (tbbLoad.Visible || tbbReload.Visible || tbbSave.Visible)
				tbbSeparator.Visible = true;
			else
				tbbSeparator.Visible = false;
		}

		public bool VisibleLoadButton 
		{
			get { return tbbLoad.Visible; }
			set 
			{ 
				// The constructor hides this button, so this setter is how a host makes it
				// visible.
				tbbLoad.Visible = value;

				ShowHideSeparator();
			}
		}

		public bool VisibleReloadButton 
		{
			get { return tbbReload.Visible; }
			set 
			{ 
				tbbReload.Visible = value; 

				ShowHideSeparator();
			}
		}

		public bool VisibleSaveButton 
		{
			get { return tbbSave.Visible; }
			set 
			{ 
				tbbSave.Visible = value; 

				ShowHideSeparator();
			}
		}
	}
}
