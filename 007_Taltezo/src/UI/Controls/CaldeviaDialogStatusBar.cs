/*
 * Draws a status-bar strip with a triangular sizer grip in its right-hand corner and lets the user
 * resize the form that contains it by dragging that grip. A left-button drag over the grip
 * installs a thread-level Windows mouse hook. Each later mouse message comes to MouseHookProc,
 * which adds the cursor's screen movement to the top-level control's size. Releasing the left
 * button resets the drag state and removes the hook.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Taltezo.UI.Forms;
using Taltezo.UI.Drawing;
using Taltezo.Services.Win32;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Status bar with sizer
	/// </summary>
	[ToolboxBitmap(typeof(CaldeviaDialogStatusBar))]
	public class CaldeviaDialogStatusBar : CaldeviaPanel
	{

		private bool _showSizer;
		private Point _oldSizePosition;
		/// <summary>
		/// Handle of the installed hook, zero when none is installed. It is static, so every
		/// instance shares it, and while any instance holds a hook no other instance installs one.
		/// </summary>
		private static int hHook = 0;
		/// <summary>
		/// Kept in an instance field so the delegate handed to native code stays reachable, and is
		/// not garbage-collected, for as long as the hook is installed.
		/// </summary>
		private User32.HookProc MouseHookProcedure;
		const int WH_MOUSE = 7;
		const int WM_LBUTTONUP = 0x0202;

		[DllImport("kernel32.dll")]
		private static extern int GetCurrentThreadId();

		/// <summary>
		/// Initializes a new instance of the CaldeviaDialogStatusBar 
		/// </summary>
		public CaldeviaDialogStatusBar()
			: base()
		{
			this._showSizer = true;
			this._oldSizePosition = Point.Empty;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the sizer is displayed on the StatusBar
		/// </summary>
		public bool ShowSizer
		{
			get
			{
				return this._showSizer;
			}

			set
			{
				if (this._showSizer != value)
				{
					this._showSizer = value;
					this.Refresh();
				}
			}
		}

		protected Rectangle SizerRectangle
		{
			get
			{
				// The grip is a square as tall as the bar, placed against the right edge and
				// shrunk by 2 pixels on each side. For example, a 200x22 client area gives
				// (178,0,22,22), which inflates to (180,2,18,18).
				int x = Math.Min(this.ClientSize.Width, this.ClientSize.Height);
				Rectangle rect = new Rectangle(this.ClientRectangle.Right - x, this.ClientRectangle.Top, x,
				                               x);
				rect.Inflate(-2, -2);
				return rect;
			}
		}

		#region Event handling

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (this._showSizer)
			{
				Rectangle rect = this.SizerRectangle;
				// The points are bottom-left, top-right and bottom-right, so the filled triangle
				// sits in the lower-right half of the grip square.
				Point[] points = new[] {new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom)};
				e.Graphics.FillPolygon(CaldeviaBrushes.LabelText, points);

			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (this.SizerRectangle.Contains(e.Location))
			{
				this.Cursor = Cursors.SizeNWSE;
				if (e.Button == MouseButtons.Left)
				{
					SetMouseHook();
				}
			} 
			else
			{
				// While a hook is active the drag is still running, so the resize cursor is kept
				// even when the mouse leaves the grip.
				if (hHook == 0)
					this.Cursor = Cursors.Default;
			}
		}

		private void SetMouseHook()
		{
			// Repeated mouse moves with the button held call this again, and the zero check
			// installs the hook only on the first of them.
			if (hHook == 0)
			{
				this.MouseHookProcedure = new User32.HookProc(this.MouseHookProc);
				IntPtr hMod = IntPtr.Zero;
				// This is a WH_MOUSE hook on the UI thread. Every mouse move during the drag comes
				// here until the left button is released.
				hHook = User32.SetWindowsHookEx(WH_MOUSE, this.MouseHookProcedure, hMod, GetCurrentThreadId());
				if (hHook == 0)
				{
					CaldeviaMessageBox.Show("SetWindowsHookEx Failed", "Dialog status bar", MessageButtons.OK, MessageIcons.Warning);
					return;
				}
			}
		}

		private void ReleaseMouseHook()
		{
			if (hHook != 0)
			{
				bool ret = User32.UnhookWindowsHookEx(hHook);
				if (!ret)
				{
					CaldeviaMessageBox.Show("UnhookWindowsHookEx Failed", "Dialog status bar", MessageButtons.OK, MessageIcons.Warning);
					return;
				}
				// The handle is cleared only after a successful unhook; on failure it stays set
				// and the cursor logic still treats a drag as running.
				hHook = 0;
			}
		}

		private int MouseHookProc(int nCode, int wParam, IntPtr lParam)
		{
			User32.MouseHookStruct hookStruct = (User32.MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(User32.MouseHookStruct));
			if (nCode >= 0)
			{
				// Releasing the left button ends the drag: the stored position is cleared so the
				// next drag starts fresh.
				if (wParam == WM_LBUTTONUP)
				{
					this._oldSizePosition = Point.Empty;
					this.Cursor = Cursors.Default;
					this.ReleaseMouseHook();
				}
				else
				{
					this.Cursor = Cursors.SizeNWSE;
					Point mouseScreenPosition = new Point(hookStruct.pt.x, hookStruct.pt.y);

					// The first message of a drag only records the start point. Later ones add the
					// difference, so moving from (100,100) to (105,98) makes the form 5 wider and
					// 2 shorter.
					if (this._oldSizePosition != Point.Empty)
					{
						Point offset = new Point(mouseScreenPosition.X - this._oldSizePosition.X, mouseScreenPosition.Y - this._oldSizePosition.Y);
                        this.TopLevelControl.
							Size = new Size(this.TopLevelControl.Size.Width + offset.X, this.TopLevelControl.Size.Height + offset.Y);

						this._oldSizePosition = mouseScreenPosition;
						this.TopLevelControl.Invalidate();
					}
					else
					{
						this._oldSizePosition = mouseScreenPosition;
					}
				}
			}

			// The message is always passed on, so the hook never swallows mouse input.
			return User32.CallNextHookEx(hHook, nCode, wParam, lParam);
		}

		#endregion
	}
}
