/*
 * Declares the user32.dll entry points the framework uses for window placement, mouse hooks and
 * system cursors, with the structs and constants they take; only BringWindowToTop checks the
 * platform first, while the other imports are called directly and need user32 to be present.
 */
using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Win32
{
	/// <summary>
	/// The user32.dll calls the framework makes: window placement, mouse hooks and system cursors.
	/// </summary>
	public static class User32
	{
		/// <summary>
		/// A hook procedure passed to SetWindowsHookEx must stay referenced while the hook is
		/// installed, or the collector can free the delegate the native hook still calls.
		/// </summary>
		public delegate int HookProc(int nCode, int wParam, IntPtr lParam);

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct MouseHookStruct
		{
			public POINT pt;
			public IntPtr hwnd;
			public int wHitTestCode;
			public IntPtr dwExtraInfo;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		public static readonly IntPtr HWND_TOP = IntPtr.Zero;
		/// <summary>
		/// Used as hWndInsertAfter in SetWindowPos: -1 places the window above all non-topmost
		/// windows, and HWND_TOP (zero) places it at the top of its group.
		/// </summary>
		public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
		public const uint SWP_NOSIZE = 0x0001;

		[DllImport("user32.dll", EntryPoint = "BringWindowToTop")]
		private static extern bool NativeBringWindowToTop(IntPtr hWnd);

		/// <summary>Raises the window; false where there is no user32 (Mono on Linux).</summary>
		public static bool BringWindowToTop(IntPtr hWnd)
		{
			// The && skips the native call on other platforms, so the import is never resolved
			// there.
			return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeBringWindowToTop(hWnd);
		}

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

		[DllImport("user32.dll")]
		public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

		[DllImport("user32.dll")]
		public static extern bool UnhookWindowsHookEx(int idHook);

		[DllImport("user32.dll")]
		public static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern bool SetSystemCursor(IntPtr hcur, uint id);
	}
}
