/*
 * Implements a self-drawn drop-down menu panel that holds CaldeviaMenuItem objects, shows only the
 * slice that fits above the bottom of the screen's working area, and adds scroll-up and
 * scroll-down rows when items are cut off. Changes to the item list, item visibility or panel size
 * go through BuildMenuVisualisation, which recomputes the visible index window, the active list
 * and the panel height in that order. OnPaint lays out the rows and stores each row's
 * ClientRectangle, which mouse hit-testing later relies on. Submenus are further instances added
 * to the same parent container and linked back through ParentMenu; clicks bubble up through
 * ItemClicked, and closing cascades down through CloseChildMenu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.UI.Drawing;
using System.Linq;
using Taltezo.Services.Conversion;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// A Panel subclass that paints all of its rows itself; instances start hidden and only appear
	/// through ShowMenu.
	/// </summary>
	[ToolboxBitmap(typeof(CaldeviaMenu))]
	public class CaldeviaMenu : Panel
	{
		#region Fields and constants

		/// <summary>
		/// Vertical padding in pixels added above the first row and below the last row when
		/// computing the height.
		/// </summary>
		private const int Spacing = 4;
		private const int HalfSpacing = Spacing / 2;
		
		/// <summary>
		/// The full list of items in insertion order; the index fields below address positions in
		/// this list.
		/// </summary>
		private List<CaldeviaMenuItem> items;
		/// <summary>
		/// Only the rows currently laid out: the visible items inside the index window, plus the
		/// two scroller rows when the window does not cover the whole list.
		/// </summary>
		private List<CaldeviaMenuItem> activeItems;
		private CaldeviaMenuItem selected_item;
		private CaldeviaMenu parent;
		/// <summary>
		/// Inclusive start of the index window into items; moved by ScrollMenu and reset to 0 by
		/// ShowMenu and Clear.
		/// </summary>
		private int topMenuItemIndex;
		/// <summary>
		/// Exclusive end of the index window; int.MaxValue means no limit has been computed yet,
		/// and BottomMenuItemIndex clamps it to the item count.
		/// </summary>
		private int bottomMenuItemIndex = int.MaxValue;

		/// <summary>
		/// When true, hovering over an item with children opens its submenu without a click.
		/// </summary>
		private bool instant_menu = true;

		#endregion

		#region Construction

		internal CaldeviaMenu()
		{
			// The menu stays invisible until ShowMenu; user painting plus double buffering lets
			// OnPaint draw every row without flicker.
			BackColor = CaldeviaColours.MenuBackground;
            ForeColor = CaldeviaColours.ControlText;
			BorderStyle = BorderStyle.None;
			items = new List<CaldeviaMenuItem>();
			activeItems = new List<CaldeviaMenuItem>();
			selected_item = null;
			Visible = false;
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		#endregion

		#region Public methods

		public void AddItem(CaldeviaMenuItem item)
		{
			items.Add(item);
			// Enabled changes only repaint the affected row, while visibility changes need a full
			// rebuild because the row count and height change.
			item.EnabledChanged += new EventHandler(item_EnabledChanged);
			item.VisibleChanged += new EventHandler(item_VisibleChanged);
			BuildMenuVisualisation();
		}

		public void InsertItem(int index, CaldeviaMenuItem item)
		{
			// Same as AddItem, but places the item at the given position in the list.
			items.Insert(index, item);
			item.EnabledChanged += new EventHandler(item_EnabledChanged);
			item.VisibleChanged += new EventHandler(item_VisibleChanged);
			BuildMenuVisualisation();
		}

		public void Clear()
		{
			items.Clear();
			activeItems.Clear();
			// Resetting the window to the top keeps the indices from pointing past the now empty
			// list.
			topMenuItemIndex = 0;
			bottomMenuItemIndex = int.MaxValue;
			BuildMenuVisualisation();
		}

		public int IndexOf(CaldeviaMenuItem item)
		{
            return items.IndexOf(item);
		}

		public CaldeviaMenuItem FindByName(string name)
		{
			// Matches on the item's Text with a case-sensitive ordinal comparison and returns the
			// first match or null.
			return Items.FirstOrDefault(candidate => string.Equals(candidate.Text, name, StringComparison.Ordinal));
		}
		#endregion

		#region Private methods

		private void RecalculateHeight()
		{
			// Mirrors the vertical layout of OnPaint: Spacing on top, then per visible active row
			// one divider pixel plus the row height, then Spacing at the bottom. With a SmallFont
			// height of 13, three normal rows give 4 + 3 * (1 + 29) + 4 = 98 pixels.
			int verticalAdjustment = Spacing;

			// Loop through all menuitems and check if there are any that are not visible.
			foreach (CaldeviaMenuItem item in activeItems)
			{
				if (item.Visible)
				{
					verticalAdjustment += 1;
					if (item.Scroller != ScrollStyle.NoScroll)
					{ // Scroller
						verticalAdjustment += CaldeviaFonts.TinyFont.Height;
					}
					else if (item.Separator)
					{ // Separator
						verticalAdjustment += CaldeviaFonts.TinyFont.Height;
					}
					else
					{ // Normal item
						// Normal rows get 16 pixels of padding on top of the font height, matching
						// itemHeight in OnPaint.
						verticalAdjustment += CaldeviaFonts.SmallFont.Height + 16;
					}
				}
			}
			Height = verticalAdjustment + Spacing;
		}

		public void RemoveItem(CaldeviaMenuItem item)
		{
			// Removing an item that is not in the list still triggers a rebuild.
			if (items.Contains(item))
			{
				items.Remove(item);
			}
			BuildMenuVisualisation();
		}
		#endregion

		#region Event methods
		private void item_VisibleChanged(object sender, EventArgs e)
		{
			// Visibility changes alter the row count, so the window, the active list and the
			// height are all rebuilt.
			BuildMenuVisualisation();
		}

		private void item_EnabledChanged(object sender, EventArgs e)
		{
			// Uses the rectangle stored during the last paint, so only that row is redrawn.
			Invalidate(((CaldeviaMenuItem)sender).ClientRectangle);
		}

		#endregion

		#region Event routing

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Text starts at x = 32, leaving the strip at x = 12 to 20 for check boxes, radio
			// circles and left-pointing submenu arrows.
			Point location = new Point(32, Spacing);
			int iterations = 0;
			int itemWidth = Width - location.X - Spacing;
			int itemHeight = CaldeviaFonts.SmallFont.Height + 16;
			int separatorHeight = CaldeviaFonts.TinyFont.Height;
			int scrollerHeight = separatorHeight;
			bool lastDrawnItemWasSeparator = false;

			// A 50 percent hatched pen draws the dotted divider between neighbouring normal rows.
			HatchBrush hatch_line = new HatchBrush(HatchStyle.Percent50, CaldeviaColours.WindowBackground, CaldeviaColours.DarkBackground);
			Pen hatch_pen = new Pen(hatch_line);

			foreach (CaldeviaMenuItem item in activeItems)
			{
				if (item.Visible)
				{
					if (iterations > 0)
					{
						// No divider is drawn above the first row, above a separator, or directly
						// below a separator, since the separator draws its own line.
						if (item.Separator == false && lastDrawnItemWasSeparator == false)
						{
							e.Graphics.DrawLine(hatch_pen, 0, location.Y, Width, location.Y);
						}
					}
					location.Y += 1;

					if (item.Scroller != ScrollStyle.NoScroll)
					{ // Scroller
						// Scroller rows span the full width; the stored rectangle is what mouse
						// hit-testing and BuildScrollArrow use.
						item.ClientRectangle = new Rectangle(0, location.Y, Width, scrollerHeight);

						if (SelectedMenuItem == item)
						{
							e.Graphics.FillRectangle(CaldeviaBrushes.MenuHighlight, item.ClientRectangle);
							// A selected scroller shows a light arrow when it can scroll and a
							// disabled-coloured arrow when it cannot.
							e.Graphics.FillPolygon(item.Enabled == true ? CaldeviaBrushes.LightBackground : CaldeviaBrushes.DisabledControlText, BuildScrollArrow(item, item.Scroller == ScrollStyle.ScrollUp));
						}
						else
						{
							e.Graphics.FillPolygon(item.Enabled == true ? CaldeviaBrushes.ControlText : CaldeviaBrushes.DarkBackground, BuildScrollArrow(item, item.Scroller == ScrollStyle.ScrollUp));
						}
						location.Y += scrollerHeight;
						lastDrawnItemWasSeparator = false;
					}
					else if (item.Separator)
					{ // Separator
						// The separator line runs through the vertical middle of the TinyFont row,
						// with the label drawn over it from x = 16.
						int location_separator = CaldeviaFonts.TinyFont.Height / 2;
						e.Graphics.DrawLine(CaldeviaPens.ControlText, 0, location.Y + location_separator, Width, location.Y + location_separator);
						TextRenderer.DrawText(e.Graphics, item.Text, CaldeviaFonts.TinyFont, new Point(16, location.Y), CaldeviaColours.DarkDarkLine, CaldeviaColours.MenuBackground);
						location.Y += location_separator * 2;
						lastDrawnItemWasSeparator = true;
					}
					else
					{ // Normal item
						Rectangle menuRect = new Rectangle(location, new Size(itemWidth, itemHeight));

						if (SelectedMenuItem == item)
						{
							// The highlight covers the full width even though the text rectangle
							// starts at x = 32.
							e.Graphics.FillRectangle(CaldeviaBrushes.MenuHighlight, 0, menuRect.Y, Width, menuRect.Height);
							TextRenderer.DrawText(e.Graphics, item.Text, CaldeviaFonts.SmallFont, menuRect, item.Enabled == true ? CaldeviaColours.LightBackground : CaldeviaColours.DisabledControlText, TextFormatFlags.EndEllipsis | TextFormatFlags.ExpandTabs | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
						}
						else
						{
                            TextRenderer.DrawText(e.Graphics, item.Text, CaldeviaFonts.SmallFont, menuRect, item.Enabled == true ? CaldeviaColours.ControlText : CaldeviaColours.DarkBackground, TextFormatFlags.EndEllipsis | TextFormatFlags.ExpandTabs | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
						}
						// Stores the full-width row rectangle so a hit anywhere on the row,
						// including the left icon strip, selects the item.
						item.ClientRectangle = new Rectangle(0, menuRect.Y, Width, itemHeight);
						lastDrawnItemWasSeparator = false;

						// Draw shortcut if present
						if (item.Shortcut != Keys.None)
						{
							// The shortcut text is right-aligned inside the same rectangle as the
							// label, so a long label and the shortcut can overlap.
							TextRenderer.DrawText(e.Graphics, Shortcuts.KeysToString(item.Shortcut), CaldeviaFonts.SmallFont, menuRect, item == SelectedMenuItem ? CaldeviaColours.LightBackground : item.Enabled == true ? CaldeviaColours.ControlText : CaldeviaColours.DarkBackground, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
						}

						// Draw or arrows
						if (item.HasChildItems)
						{ // Child items
							// Items with children show an arrow instead of a check or radio mark;
							// the two are never drawn together.
							e.Graphics.FillPolygon(item == SelectedMenuItem ? CaldeviaBrushes.MenuBackground : CaldeviaBrushes.ControlText, BuildChildMenuArrow(item));
						}
						else if (item.CheckStyle == MenuItemCheckStyle.Check)
						{ // Check

							// An 8 by 8 box centred vertically on the row, e.g. a row height of 29
							// at Y = 5 puts its top at 5 + 14 - 4 = 15.
							Rectangle check = new Rectangle(12, location.Y + itemHeight / 2 - 4, 8, 8);
							e.Graphics.DrawRectangle(item == SelectedMenuItem ? (item.Enabled == true ? CaldeviaPens.MenuBackground : CaldeviaPens.DisabledControlText) : CaldeviaPens.DisabledControlText, check);

							if (item.Checked)
							{
								// The mark is drawn with a 2-pixel pen; DrawCheckMark centres it
								// vertically in the row.
								DrawCheckMark(e.Graphics, item == SelectedMenuItem ? (item.Enabled == true ? CaldeviaBrushes.MenuBackground : CaldeviaBrushes.DisabledControlText) : item.Enabled == true ? CaldeviaBrushes.ControlText : CaldeviaBrushes.DisabledControlText, 2.0f, location.Y, itemHeight);
							}
						}
						else if (item.CheckStyle == MenuItemCheckStyle.Radio)
						{ // Radio
							Rectangle check = new Rectangle(12, location.Y + itemHeight / 2 - 4, 8, 8);
							Rectangle innerCheck = check;
							// Shrinking by 2 on each side leaves a 4 by 4 dot inside the 8 by 8
							// circle.
							innerCheck.Inflate(-2, -2);
							e.Graphics.DrawEllipse(item == SelectedMenuItem ? CaldeviaPens.MenuBackground : CaldeviaPens.DisabledControlText, check);
							if (item.Checked)
							{
								e.Graphics.FillEllipse(item == SelectedMenuItem ? CaldeviaBrushes.MenuBackground : CaldeviaBrushes.ControlText, innerCheck);
							}
						}
						location.Y += itemHeight;
					}
					iterations++;
				}
			}
			// The hatch pen and brush are created for each paint, so both are released here.
			hatch_pen.Dispose();
			hatch_line.Dispose();
		}


		/// <summary>
		/// Computes the exclusive end of the index window from how many rows fit between the menu's
		/// top and the bottom of the working area.
		/// </summary>
		private void UpdateIndexBounds()
		{
			Point location = new Point(32, Spacing);
			int itemHeight = CaldeviaFonts.SmallFont.Height + 16;
			int separatorHeight = CaldeviaFonts.TinyFont.Height;

			// The fit count comes from screen coordinates, so it depends on where the menu
			// currently sits on screen.
			int maxMenuItems = CalculateMaxMenuItems(location.Y, separatorHeight, itemHeight);

			// Calculate the new bottom index.
			bottomMenuItemIndex = Math.Min(topMenuItemIndex + maxMenuItems, items.Count);

			// If there are more items below menu item limit based on no. of items displayed allow one for the
			// scroll menu item.
			if (bottomMenuItemIndex < items.Count)
			{
				// When items remain below the window, one slot is given up for the scroll-down
				// row. For example, with 20 items, 12 that fit and a top of 0, the bottom becomes
				// 12 and then 11.
				bottomMenuItemIndex--;
			}
		}

		/// <summary>
		/// Counts how many list entries can be consumed, starting from the first item, before the
		/// running screen Y position reaches one row height above the working area's bottom.
		/// </summary>
		private int CalculateMaxMenuItems(int startCoordinate, int separatorHeight, int menuItemHeight)
		{
			// Translate client coordinate to screen ccordinate
			int location = startCoordinate;
			// The start offset is converted to screen coordinates so it can be compared with the
			// bottom of the working area.
			location = PointToScreen(new Point(0, location)).Y;

			// Get the working area of the current client.
			int horisontalWorkArea = Screen.GetWorkingArea(this).Bottom;
			int count = 0;

			// Traverse each item and calculate maximum menuitems that will be displayed when menu is shown.
			while (location < horisontalWorkArea - menuItemHeight && count < items.Count)
			{
				// The counter advances for hidden items too, but only visible items use up
				// vertical space.
				CaldeviaMenuItem item = items[count++];
				if (item.Visible)
				{
					location++;
					if (item.Separator)
					{
						location += separatorHeight;
					}
					else
					{
						location += menuItemHeight;
					}
				}
			}

			// The result is a number of list positions, not of visible rows, because hidden items
			// are included in it.
			return count;
		}

		/// <summary>
		/// Builds a 24-pixel-wide triangle centred horizontally in the scroller row, inset 4 pixels
		/// from its top and bottom; the tip points up or down according to upwards.
		/// </summary>
		private Point[] BuildScrollArrow(CaldeviaMenuItem item, bool upwards)
		{
			Point[] array = null;

			// Calculate center horisontal position.
			int xLocation = item.ClientRectangle.Width / 2;

			if (upwards)
			{
				array = new Point[]{
					new Point(xLocation, item.ClientRectangle.Top + 4),
					new Point(xLocation + 12, item.ClientRectangle.Bottom - 4),
					new Point(xLocation - 12, item.ClientRectangle.Bottom - 4)
				};

			}
			else
			{
				array = new Point[]{
					new Point(xLocation, item.ClientRectangle.Bottom - 4),
					new Point(xLocation + 12, item.ClientRectangle.Top + 4),
					new Point(xLocation - 12, item.ClientRectangle.Top + 4)
				};
			}
			return array;
		}


		private Point[] BuildChildMenuArrow(CaldeviaMenuItem item)
		{
			Point[] array = null;

			// Check if the child menu will cause the menu to flow beyound that of the top menu's left edge.
			if (Parent.Left + Left - item.ChildMenu.ClientRectangle.Width < Parent.Left)
			{
				array = new Point[]{
					new Point(item.ClientRectangle.Width - 12, item.ClientRectangle.Y + item.ClientRectangle.Height / 2),
					new Point(item.ClientRectangle.Width - 16, item.ClientRectangle.Y + item.ClientRectangle.Height / 2 - 4),
					new Point(item.ClientRectangle.Width - 16, item.ClientRectangle.Y + item.ClientRectangle.Height / 2 + 4)
				};
			}
			else
			{
				array = new Point[]{
					new Point(12, item.ClientRectangle.Y + item.ClientRectangle.Height / 2),
					new Point(16, item.ClientRectangle.Y + item.ClientRectangle.Height / 2 - 4),
					new Point(16, item.ClientRectangle.Y + item.ClientRectangle.Height / 2 + 4)
				};
			}
			return array;
		}

		private void DrawCheckMark(Graphics g, Brush color, float width, int top, int rectangle_height)
		{
			// Draws a tick from the left middle of the row: a short 2-pixel stroke down-right,
			// then a 4-pixel stroke up-right ending at x = 18.
			Point startPoint = new Point(12, top + rectangle_height / 2);
			Pen markLinePen = new Pen(color, width);
			markLinePen.EndCap = System.Drawing.Drawing2D.LineCap.Square;
			g.DrawLine(markLinePen, startPoint, new Point(startPoint.X + 2, startPoint.Y + 2));
			g.DrawLine(markLinePen, new Point(startPoint.X + 2, startPoint.Y + 2), new Point(startPoint.X + 6, startPoint.Y - 2));
			markLinePen.Dispose();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Only the clip area is filled, while the one-pixel border is drawn along the inner
			// edges of the client area at Width - 1 and Height - 1.
			e.Graphics.FillRectangle(CaldeviaBrushes.MenuBackground, e.ClipRectangle);
			// Paint border around menu
			e.Graphics.DrawLine(CaldeviaPens.DarkBackground, 0, 0, ClientRectangle.Width - 1, 0);
			e.Graphics.DrawLine(CaldeviaPens.DarkBackground, 0, 0, 0, ClientRectangle.Height - 1);
			e.Graphics.DrawLine(CaldeviaPens.DarkBackground, 0, ClientRectangle.Height - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
			e.Graphics.DrawLine(CaldeviaPens.DarkBackground, ClientRectangle.Width - 1, ClientRectangle.Height - 1, ClientRectangle.Width - 1, 0);
		}

		protected override void OnResize(EventArgs eventargs)
		{
			// Child menus are kept at this menu's width, and the visible window is recomputed
			// because the menu's size has changed.
			base.OnResize(eventargs);

			// Set the width of all child menues relative to the resize event.
			foreach (CaldeviaMenuItem menuItem in Items)
			{
				if (menuItem.HasChildItems)
				{
					menuItem.ChildMenu.Width = Width;
				}
			}
			BuildMenuVisualisation();
		}

		/// <summary>
		/// The order matters: the index window must exist before the active list is built from it,
		/// and the height is measured from that active list.
		/// </summary>
		private void BuildMenuVisualisation()
		{
			UpdateIndexBounds();
			UpdateActiveList();
			RecalculateHeight();
		}

		private void UpdateActiveList()
		{
			// Both flags are taken before the list is rebuilt, and they decide whether scroller
			// rows are added and whether each one is enabled.
			bool hasUpperItems = TopMenuItemIndex > 0;
			bool hasLowerItems = BottomMenuItemIndex < items.Count;

			activeItems.Clear();

			for (int i = TopMenuItemIndex; i < BottomMenuItemIndex; i++)
			{
				CaldeviaMenuItem item = items[i];

				if (item.Visible)
				{
					activeItems.Add(item);
				}
			}
			if (hasUpperItems || hasLowerItems)
			{
				// The scroller rows are new objects on each call, so they never belong to items
				// and are recognised only by their Scroller value.
				CaldeviaMenuItem upItem = new CaldeviaMenuItem("Top");
				upItem.Scroller = ScrollStyle.ScrollUp;
				upItem.Separator = false;
				// The up scroller is enabled only when items lie above the window, and the down
				// scroller only when items lie below it.
				upItem.Enabled = hasUpperItems;
				activeItems.Insert(0, upItem);

				CaldeviaMenuItem downItem = new CaldeviaMenuItem("Bottom");
				downItem.Scroller = ScrollStyle.ScrollDown;
				downItem.Separator = false;
				downItem.Enabled = hasLowerItems;
				activeItems.Add(downItem);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Items are disposed only on an explicit Dispose call, not during finalization.
			base.Dispose(disposing);

			if (disposing == true)
			{
				foreach (CaldeviaMenuItem item in Items)
				{
					item.Dispose();
				}
			}
		}

		#endregion

		#region Properties


		/// <summary>
		/// Returns the internal list itself, so changes made through it bypass the event wiring and
		/// the rebuild done by AddItem.
		/// </summary>
		public List<CaldeviaMenuItem> Items
		{
			get
			{
				return items;
			}
		}

		public bool InstantMenu
		{
			get
			{
				return instant_menu;
			}
			set
			{
				instant_menu = value;
			}
		}

		/// <summary>
		/// Widest visible non-separator label measured in SmallFont, plus 36 pixels for the indent
		/// and border; a widest label of 120 gives 156. Shortcut text is not measured.
		/// </summary>
		public int MenuContentsWidth
		{
			get
			{
				// Calculate required width by looping through all menu items adding  + 36 to compensate for indent + border.
				int maxWidth = 0;
				// Reading Handle creates the window handle if it does not exist yet, so this
				// property can be used before the menu is shown.
				using (Graphics g = Graphics.FromHwnd(Handle))
				{
					foreach (CaldeviaMenuItem item in items)
					{
						if (item.Visible && !item.Separator)
						{
							Size textSize = TextRenderer.MeasureText(g, item.Text, CaldeviaFonts.SmallFont);
							maxWidth = Math.Max(maxWidth, textSize.Width);
						}
					}
					return maxWidth + 36;
				}
			}
		}

		private int TopMenuItemIndex
		{
			get
			{
				// If the top menu item is lower that the bottom index
				// return the botom index instead, since there is nothing to display
                // from that
				if (topMenuItemIndex > BottomMenuItemIndex)
				{
					return BottomMenuItemIndex;
				}

				return topMenuItemIndex;
			}
		}

		private int BottomMenuItemIndex
		{
			get
			{
				// If the bottom index is higher than the count of items, use that instead
				// for correct display.
				return Math.Min(bottomMenuItemIndex, items.Count);
			}
		}

		#endregion

		#region Public methods


		/// <summary>
		/// With instant menus, resting the mouse on an already selected parent item closes and then
		/// reopens its submenu.
		/// </summary>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			Point mousePoint = PointToClient(MousePosition);
			if (SelectedMenuItem != null)
			{
				if (SelectedMenuItem.ClientRectangle.Contains(mousePoint))
				{
					// Check if we are using instant menu and opening the next child menu on mouse hover.
					if (SelectedMenuItem.HasChildItems && SelectedMenuItem.Enabled && instant_menu)
					{
						CloseChildMenu();
						ShowChildMenu();
					}
				}
			}
		}

		/// <summary>
		/// Shifts both ends of the window by one row in the given direction. It returns true only
		/// when the window actually moved, and the keyboard code uses that result to decide whether
		/// to reselect an item.
		/// </summary>
		private bool ScrollMenu(ScrollStyle scrollDirection)
		{
			bool updated = false;

			if (scrollDirection != ScrollStyle.NoScroll)
			{
				if (scrollDirection == ScrollStyle.ScrollDown)
				{
					// Scrolling down needs items beyond the window, and scrolling up needs a start
					// above 0; the scroller rows are disabled under the same conditions.
					if (BottomMenuItemIndex < items.Count)
					{
						topMenuItemIndex++;
						bottomMenuItemIndex++;
						updated = true;
					}
				}
				else
				{
					if (TopMenuItemIndex > 0)
					{
						topMenuItemIndex--;
						bottomMenuItemIndex--;
						updated = true;
					}
				}

				if (updated == true)
				{
					// Only the active list is rebuilt, not the height, and Refresh repaints at
					// once so the stored row rectangles match the new rows.
					UpdateActiveList();
					Refresh();
				}
			}
			return updated;
		}

		/// <summary>
		/// Requires SelectedMenuItem to have a child menu. The child becomes a sibling control in
		/// this menu's parent container rather than a nested control.
		/// </summary>
		private void ShowChildMenu()
		{
			// Add the child menu to the parent menu form
			Parent.Controls.Add(SelectedMenuItem.ChildMenu);

			// The width is set before the location is computed, because the placement and arrow
			// tests use the menus' widths.
			SelectedMenuItem.ChildMenu.Width = Width;
			// Calculate the location of the child menu
			SelectedMenuItem.ChildMenu.Location = CalculateChildMenuLocation();
			SelectedMenuItem.ChildMenu.ParentMenu = this;
			SelectedMenuItem.ChildMenu.ShowMenu();
			// Removing before adding keeps repeated showings from attaching the same handler more
			// than once.
			SelectedMenuItem.ChildMenu.ItemClicked -= new EventHandler(ChildMenu_ItemClicked);
			SelectedMenuItem.ChildMenu.ItemClicked += new EventHandler(ChildMenu_ItemClicked);
			SelectedMenuItem.ChildMenu.LostFocusAndClosed -= new EventHandler(ChildMenu_LostFocusAndClosed);
			SelectedMenuItem.ChildMenu.LostFocusAndClosed += new EventHandler(ChildMenu_LostFocusAndClosed);
		}

		private Point CalculateChildMenuLocation()
		{
			// Initial location
			// Calculate y location by addning the top location of the top
			// parent menu's top location and the top location of the currently selected
			// parent menu item containing the child menu (+ spacing).
			Point location = new Point(Left - Width, Top + SelectedMenuItem.ClientRectangle.Top);

			// Check if the new vertical position will cause the menu to flow outside the main window
			// and adjust it accordingly..
			{
				Rectangle workAreaHeight = Screen.GetWorkingArea(this);
				int verticalHeight = workAreaHeight.Height;

				// This tests against the working area's height rather than its bottom edge. A
				// child that is taller than the working area is moved to the working area's top;
				// otherwise it is pushed up until its bottom meets that height.
				if (location.Y + SelectedMenuItem.ChildMenu.Height > verticalHeight) // Top + Height > screensize height?
				{
					if (SelectedMenuItem.ChildMenu.Height > verticalHeight)
					{ // Encapsulate in case the child menu is bigger than the workarea of screen
						location = new Point(Left - Width, Screen.GetWorkingArea(this).Top);
					}
					else
					{
						location = new Point(Left - Width, verticalHeight - SelectedMenuItem.ChildMenu.Height);
					}
				}

				// Equivalent to location.X being negative; in that case the child opens on the
				// right side of this menu instead.
				if (Parent.Left + location.X < Parent.Left)
				{ // Check x coord and adjust if it will flow outside app boundaries
					location.X = Right;
				}
				return location;
			}
		}

		/// <summary>
		/// Raised by a child that closed after losing focus. This menu closes as well unless focus
		/// has returned to it, so the whole chain collapses when focus leaves all menus.
		/// </summary>
		private void ChildMenu_LostFocusAndClosed(object sender, EventArgs e)
		{
			// Check if we really loose focus - do not close if needet!!
            if (Focused == false)
			{
				Close();
			}
		}

		/// <summary>
		/// A click in any submenu is re-raised on this menu and closes it, so the event travels up
		/// the chain and every ancestor closes in turn.
		/// </summary>
		private void ChildMenu_ItemClicked(object sender, EventArgs args)
		{
			if (ItemClicked != null)
			{
				ItemClicked(sender, args);
			}
			Close();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Check if a new menu item is selected..
			Point mouseLocation = new Point(e.X, e.Y);
            // Hit-testing uses the rectangles stored by the last paint, so a menu that has not
            // been painted yet selects nothing.
            foreach (CaldeviaMenuItem item in activeItems)
			{
				if (item.Visible == true)
				{
					if (item.ClientRectangle.Contains(mouseLocation))
					{
						if (SelectedMenuItem != item)
						{ // New menu item is selected, update accordingly...
							SelectedMenuItem = item;

							// Change cursor relative to if the menuitem is pointable
							Cursor = item.Enabled == true ? Cursors.UpArrow : Cursors.Default;

							if(instant_menu == true)
								{
									// Any open submenu is closed first, so only the newly selected
									// item's submenu can be open.
									CloseChildMenu();
									if (SelectedMenuItem.HasChildItems && SelectedMenuItem.Enabled == true)
									{
										ShowChildMenu();
									}
								}

							SelectedMenuItem.MouseMovedOver(mouseLocation);

						}
						// Once the pointer is over a row, the method stops, whether or not the
						// selection changed.
						return;
					}
				}
			}

			// Check if there was a selected menu item before.. If so remove it.
			if (SelectedMenuItem != null)
			{
				// Moving onto empty space, such as the padding or a hidden row, clears the
				// selection.
				Cursor = Cursors.Default;
				SelectedMenuItem = null;
			}
		}


		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (SelectedMenuItem != null)
			{
				if (SelectedMenuItem.Enabled == true)
				{
					// A scroller row scrolls the menu, a parent item opens its submenu, and any
					// other item raises a click; disabled items do nothing.
					if (SelectedMenuItem.Scroller != ScrollStyle.NoScroll)
					{
						ScrollMenu(SelectedMenuItem.Scroller);
					}
					else if (SelectedMenuItem.HasChildItems)
					{
						ShowChildMenu();
					}
					else
					{
						RaiseClickEvent(SelectedMenuItem);
					}
				}
			}
		}

		private void RaiseClickEvent(CaldeviaMenuItem item)
		{
			if (item != null)
			{
				// The menu closes before the handlers run, so handlers see it hidden and focus
				// already handed to the parent menu.
				Close();
				item.RaiseClickedEvent(item, this);
				if (ItemClicked != null)
				{
					ItemClicked(item, EventArgs.Empty);
				}
				// Runs after the handlers, so a radio item must already be checked by then for the
				// others to be unchecked.
				UpdateChildrenCheckedState(item);
			}
		}

		public void ShowMenu()
		{
			// PreShow fires before the layout is computed, so handlers can still change the items
			// and the new window and height will reflect those changes.
			OnPreShow(EventArgs.Empty);

			// Every showing starts scrolled to the top, with the bottom index unset so that
			// UpdateIndexBounds recomputes it.
			topMenuItemIndex = 0;
			bottomMenuItemIndex = int.MaxValue;
			BuildMenuVisualisation();

			SelectedMenuItem = null;
			Visible = true;
			BringToFront();
			Focus();
			// Refresh paints right away, which stores the row rectangles that mouse and keyboard
			// handling need.
			Refresh();
			OnPostShow(EventArgs.Empty);
		}

		public void Close()
		{
			// Runs before hiding, because FocusParentMenu checks Focused and the menu stops
			// holding focus once it is hidden.
			FocusParentMenu();
			Visible = false;
			// Each child's Close closes its own children in turn, so the whole open subtree is
			// hidden.
			CloseChildMenu();

			if (Closed != null)
			{
				Closed(this, EventArgs.Empty);
			}
		}

		private void FocusParentMenu()
		{
			if (Focused && ParentMenu != null)
			{
				ParentMenu.Focus();
			}
		}

		private void CloseChildMenu()
		{
			foreach (CaldeviaMenuItem item in items)
			{
				if (item.HasChildItems)
				{
					if (item.ChildMenu.Visible)
					{
						item.ChildMenu.Close();
					}
				}
			}
		}
		/// <summary>
		/// If a submenu is still visible, focus has moved into it, so this menu stays open.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			foreach (CaldeviaMenuItem item in items)
			{
				if ((item.HasChildItems) && item.ChildMenu.Visible)
				{
					return;
				}
			}

			Close();
			// Tells the parent menu, through ChildMenu_LostFocusAndClosed, that this menu closed
			// because it lost focus.
			if (LostFocusAndClosed != null)
			{
				LostFocusAndClosed(this, EventArgs.Empty);
			}
			base.OnLeave(e);
		}

		public static CaldeviaMenu CreateChildMenu()
		{
			return new CaldeviaMenu();
		}

		#endregion


		#region Keyboard navigation
		/// <summary>
		/// Moves the selection down from item. If item is null it starts at the top of the window;
		/// hidden items and separators are skipped by recursing from them, and the window scrolls
		/// when the next item lies past its end.
		/// </summary>
		private void SelectNextItem(CaldeviaMenuItem item)
		{
			CaldeviaMenuItem menuItem = null;
			if (item == null && items.Count > 0)
			{
				menuItem = items[TopMenuItemIndex];
				if (menuItem.Visible == false || menuItem.Separator == true)
				{
					SelectNextItem(menuItem);
				}
				else
				{
					SelectedMenuItem = menuItem;
				}
			}
			else if (item != null)
			{
				if (item.Scroller == ScrollStyle.ScrollDown)
				{
					if (ScrollMenu(ScrollStyle.ScrollDown))
					{
						// After scrolling down, the item that has just entered the window at its
						// bottom becomes the selection.
						SelectedMenuItem = items[BottomMenuItemIndex - 1];
					}
				}
				else if (item.Scroller == ScrollStyle.ScrollUp)
				{
					SelectedMenuItem = items[TopMenuItemIndex];
				}
				else
				{
					int itemIndex = items.IndexOf(item);
					if (itemIndex < BottomMenuItemIndex - 1)
					{
						menuItem = items[itemIndex + 1];
						if (menuItem.Visible == false || menuItem.Separator == true)
						{
							SelectNextItem(menuItem);
						}
						else
						{
							SelectedMenuItem = menuItem;
						}
					}
					else
					{
						if (ScrollMenu(ScrollStyle.ScrollDown))
						{
							// The scroll has made room, so the same search is repeated from the
							// same item.
							SelectNextItem(item);
						}
					}
				}
			}
		}


		/// <summary>
		/// Moves the selection up from the current item, scrolling the window up when the current
		/// item is the top row and more items lie above. It does nothing when nothing is selected.
		/// </summary>
		private void SelectPreviousItem(CaldeviaMenuItem item)
		{
			if (SelectedMenuItem == null)
			{
				return;
			}

			if (item.Scroller == ScrollStyle.ScrollDown)
			{
				SelectedMenuItem = items[BottomMenuItemIndex - 1];
			}
			else if (item.Scroller == ScrollStyle.ScrollUp)
			{
				if (ScrollMenu(ScrollStyle.ScrollUp))
				{
					SelectedMenuItem = items[TopMenuItemIndex];
				}
			}
			else
			{
				if (items.IndexOf(SelectedMenuItem) == TopMenuItemIndex && TopMenuItemIndex > 0)
				{
					if (ScrollMenu(ScrollStyle.ScrollUp))
					{
						// Retries after the scroll, now that the previous item is inside the
						// window.
						SelectPreviousItem(item);
					}
					return;
				}
				int index = items.IndexOf(SelectedMenuItem);
				bool deadEndIsReached = true;
				// Walks backwards past hidden items and separators and stops at index 0; if none
				// qualifies, the selection does not change.
				while (deadEndIsReached == true && index > 0)
				{
					if (index == TopMenuItemIndex)
					{
						ScrollMenu(ScrollStyle.ScrollUp);
					}
					index--;
					CaldeviaMenuItem menuItem = items[index];
					if (menuItem.Visible == true && menuItem.Separator == false)
					{
						deadEndIsReached = false;
						SelectedMenuItem = menuItem;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Setting this clears the Selected flag on the old item and sets it on the new one,
		/// repainting only those two rows.
		/// </summary>
		internal CaldeviaMenuItem SelectedMenuItem
		{
			get { return selected_item; }
			set
			{
				if (selected_item != null)
				{
					selected_item.Selected = false;
					Invalidate(selected_item.ClientRectangle);
				}

				selected_item = value;

				if (selected_item != null)
				{
					selected_item.Selected = true;
					Invalidate(selected_item.ClientRectangle);
				}
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			bool showSubMenu = false;

			if (SelectedMenuItem != null)
			{
				// Any open submenu of the current item closes on every key release; it reopens
				// below only when the key asks for it.
				if (SelectedMenuItem.ChildMenu != null)
				{
					if (SelectedMenuItem.ChildMenu.Visible)
					{
						CloseChildMenu();
					}
				}
			}

			Keys iteratorKey = e.KeyCode;
			switch (iteratorKey)
			{
				case Keys.Down:
					SelectNextItem(SelectedMenuItem);
					break;
				case Keys.Up:
					SelectPreviousItem(SelectedMenuItem);
					break;
				// Right returns to the parent menu by focusing it and closing this menu; at the
				// top level it does nothing.
				case Keys.Right:
					if (ParentMenu != null)
					{
						ParentMenu.Focus();
						Close();
					}
					break;
				// Left opens the selected item's submenu, provided the item has children and is
				// enabled.
				case Keys.Left:
					if (SelectedMenuItem != null)
					{
						if (SelectedMenuItem.HasChildItems == true && SelectedMenuItem.Enabled == true)
						{
							showSubMenu = true;
						}
					}
					break;
				// Return acts like a click: it scrolls for a scroller row, opens a submenu for a
				// parent item, or raises the click otherwise.
				case Keys.Return:
					if (SelectedMenuItem != null && SelectedMenuItem.Enabled == true)
					{
						if (SelectedMenuItem.Scroller != ScrollStyle.NoScroll)
						{
							ScrollMenu(SelectedMenuItem.Scroller);
						}
						else if (SelectedMenuItem.HasChildItems)
						{
							showSubMenu = true;
						}
						else
						{
							RaiseClickEvent(SelectedMenuItem);
						}
					}
					break;
			}

			if (SelectedMenuItem != null)
			{
				if (SelectedMenuItem.HasChildItems)
				{
					if (showSubMenu == true)
					{
						ShowChildMenu();
						SelectedMenuItem.ChildMenu.Focus();
						// ShowMenu has just cleared the child's selection, so this passes null and
						// selects the child's first selectable item.
						SelectedMenuItem.ChildMenu.SelectNextItem(SelectedMenuItem.ChildMenu.SelectedMenuItem);
					}
				}
			}
		}



		/// <summary>
		/// Set by ShowChildMenu on the child; Close and the Right key use it to hand focus back.
		/// </summary>
		internal CaldeviaMenu ParentMenu
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}
		#region Properties

		/// <summary>
		/// Closed fires on every Close, ItemClicked gets the clicked item as sender, and
		/// LostFocusAndClosed fires only when the menu closed because it lost focus.
		/// </summary>
		public event EventHandler Closed;
		public event EventHandler ItemClicked;
		public event EventHandler LostFocusAndClosed;

		public event EventHandler PreShow;

		protected void OnPreShow(EventArgs e)
		{
			if (PreShow != null)
				PreShow(this, e);
		}

		public event EventHandler PostShow;

		protected void OnPostShow(EventArgs e)
		{
			if (PostShow != null)
				PostShow(this, e);
		}

		/// <summary>
		/// Treats all radio items in this menu as one group: when the clicked radio item is
		/// checked, every other checked radio item is unchecked.
		/// </summary>
		private void UpdateChildrenCheckedState(CaldeviaMenuItem item)
		{
			if (item.CheckStyle == MenuItemCheckStyle.Radio && item.Checked)
			{
				foreach (CaldeviaMenuItem menuItem in Items)
				{
					if (!ReferenceEquals(menuItem, item) && menuItem.CheckStyle == MenuItemCheckStyle.Radio && menuItem.Checked == true)
					{
						menuItem.Checked = false;
					}
				}
			}
		}

		#endregion
	}
}
