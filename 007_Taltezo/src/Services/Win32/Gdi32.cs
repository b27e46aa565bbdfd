using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Taltezo.Services.Win32
{
	/// <summary>
	/// Static helpers over native GDI and user32 calls for painting and for reading screen size and
	/// resolution from a Graphics device context.
	/// </summary>
	public class Gdi32
	{
		#region Imports

		#region gdi32.dll
		[DllImport("gdi32.dll", EntryPoint="GetDeviceCaps")]
		private static extern int GetDeviceCaps(IntPtr hdc, int captype);
		#endregion

		#region user32.dll

		[DllImport("user32.dll")]
		public static extern int GetUpdateRect(IntPtr hwnd, ref RECT rect, bool erase);

		[DllImport("User32.dll")]
		public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

		[DllImport("User32.dll")]
		public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT ps);
		#endregion

		#region gdi32

		[DllImport("Gdi32.dll")]
		public static extern bool BitBlt(IntPtr hDCDest, int x_dst, int y_dst, int w_dst, int h_dst,
			IntPtr hDCSrc, int x_src, int y_src, uint rop); /* no conversion for DWORD */
		
		[DllImport("Gdi32.dll", SetLastError=true)]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("Gdi32.dll", SetLastError=true)]
		public static extern bool DeleteDC(IntPtr hdc);

		[DllImport("Gdi32.dll", SetLastError=true)] 
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("Gdi32.dll", SetLastError=true)]
		public static extern IntPtr DeleteObject(IntPtr hObject);

		#endregion

		#region enum DeviceCaps

		enum DeviceCaps
		{
			DRIVERVERSION = 0,   /* Device driver version */
			TECHNOLOGY = 2,      /* Device classification */
			HORZSIZE =     4,    /* Horizontal size in millimeters */
			VERTSIZE =     6,    /* Vertical size in millimeters */
			HORZRES =      8,    /* Horizontal width in pixels */
			VERTRES =      10,   /* Vertical height in pixels */
			BITSPIXEL =    12,   /* Number of bits per pixel */
			PLANES =       14,   /* Number of planes */
			NUMBRUSHES =   16,   /* Number of brushes the device has */
			NUMPENS =      18,   /* Number of pens the device has */
			NUMMARKERS =   20,   /* Number of markers the device has */
			NUMFONTS =     22,   /* Number of fonts the device has */
			NUMCOLORS =    24,   /* Number of colors the device supports */
			PDEVICESIZE =  26,   /* Size required for device descriptor */
			CURVECAPS =    28,   /* Curve capabilities */
			LINECAPS =     30,   /* Line capabilities */
			POLYGONALCAPS =32,   /* Polygonal capabilities */
			TEXTCAPS =     34,   /* Text capabilities */
			CLIPCAPS =     36,   /* Clipping capabilities */
			RASTERCAPS =   38,   /* Bitblt capabilities */
			ASPECTX =      40,   /* Length of the X leg */
			ASPECTY =      42,   /* Length of the Y leg */
			ASPECTXY =     44,   /* Length of the hypotenuse */
			LOGPIXELSX =   88,   /* Logical pixels/inch in X */
			LOGPIXELSY =   90,   /* Logical pixels/inch in Y */
			SIZEPALETTE =  104,  /* Number of entries in physical palette */
			NUMRESERVED =  106,  /* Number of reserved entries in palette */
			COLORRES =     108,  /* Actual color resolution */
		}

		#endregion

		#region struct PAINTSTRUCT

		/// <summary>
		/// Field order and sizes mirror the native PAINTSTRUCT, so fields must not be reordered or
		/// removed.
		/// </summary>
		public struct PAINTSTRUCT 
		{
			public IntPtr hdc;
			public int fErase;
			public RECT rcPaint;
			public int fRestore;
			public int fIncUpdate;
			public int Reserved1;
			public int Reserved2;
			public int Reserved3;
			public int Reserved4;
			public int Reserved5;
			public int Reserved6;
			public int Reserved7;
			public int Reserved8;
		}

		#endregion

		#region struct RECT

		/// <summary>
		/// Layout must match the native RECT because it is passed by ref to native calls.
		/// </summary>
		public struct RECT 
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		#endregion

		#region enum RasterOps

		/// <summary>
		/// The raster operation codes passed as the rop argument of BitBlt.
		/// </summary>
		public enum RasterOps
		{
			SRCCOPY     = 0x00CC0020,
			SRCPAINT    = 0x00EE0086,
			SRCAND      = 0x008800C6,
			SRCINVERT   = 0x00660046,
			SRCERASE    = 0x00440328,
			NOTSRCCOPY  = 0x00330008,
			NOTSRCERASE = 0x001100A6,
			MERGECOPY   = 0x00C000CA,
			MERGEPAINT  = 0x00BB0226,
			PATCOPY     = 0x00F00021, 
			PATPAINT    = 0x00FB0A09,
			PATINVERT   = 0x005A0049,
			DSTINVERT   = 0x00550009,
			BLACKNESS   = 0x00000042,
			WHITENESS   = 0x00FF0062
		}

		#endregion

		#endregion

		#region GetWidthInMillimeters

		/// <summary>
		/// Returns the physical width in millimetres as the display driver reports it; the value
		/// can be zero or inaccurate on some displays.
		/// </summary>
		public static int GetWidthOfScreen(Graphics g)
		{
			// The HDC obtained here has to be released before the Graphics object is used again,
			// so GetHdc and ReleaseHdc must stay paired.
			IntPtr hdc = g.GetHdc();
			int val = GetDeviceCaps(hdc, (int)DeviceCaps.HORZSIZE);
			g.ReleaseHdc(hdc);
			return val;
		}

		#endregion

		#region GetHeightInMillimeters

		public static int GetHeightOfScreen(Graphics g)
		{
			IntPtr hdc = g.GetHdc();
			int val = GetDeviceCaps(hdc,(int)DeviceCaps.VERTSIZE); 
			g.ReleaseHdc(hdc);
			return val;
		}

		#endregion

		#region GetScreenDiagonal

		/// <summary>
		/// Diagonal in inches from the millimetre sizes, e.g. a width of 400 and a height of 300
		/// gives 500 mm / 25.4 ≈ 19.7.
		/// </summary>
		public static double GetScreenDiagonal(Graphics g)
		{
			int w = GetWidthOfScreen(g);
			int h = GetHeightOfScreen(g);
			// The products are computed in int, so very large millimetre values would overflow
			// before Sqrt.
			double d = Math.Sqrt(w*w + h*h);
			return d / 25.4; // inch
		}

		#endregion

		#region GetHorizontalScreenResolution

		/// <summary>
		/// Pixel count across the device surface; this is not millimetres.
		/// </summary>
		public static int GetHorizontalScreenResolution(Graphics g)
		{
			IntPtr hdc = g.GetHdc();
			int val = GetDeviceCaps(hdc, (int)DeviceCaps.HORZRES);
			g.ReleaseHdc(hdc);
			return val;
		}

		#endregion

		#region GetVerticalScreenResolution

		public static int GetVerticalScreenResolution(Graphics g)
		{
			IntPtr hdc = g.GetHdc();
			int val = GetDeviceCaps(hdc, (int)DeviceCaps.VERTRES);
			g.ReleaseHdc(hdc);
			return val;
		}

		#endregion
	}
}
