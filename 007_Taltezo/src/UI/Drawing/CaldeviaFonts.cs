using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using Taltezo.UI;
using System.Runtime.InteropServices;
using Taltezo.Services;

namespace Taltezo.UI.Drawing
{
    /// <summary>
    /// Shared font provider for the application. Fonts are created once and cached
    /// </summary>
    public class CaldeviaFonts
    {
        #region Private members

        /// <summary>
        /// Dictionary of fonts that have been requested through the GetFont method
        /// </summary>
        private static Dictionary<CaldeviaFontTypes, Font> fonts;

        [DllImport("gdi32.dll", EntryPoint = "AddFontMemResourceEx", ExactSpelling = true)]
        private static extern IntPtr AddFontMemResourceEx(byte[] pbFont, Int32 cbFont, IntPtr pdv, out UInt32 pcFonts);

        [DllImportAttribute("gdi32.dll", EntryPoint = "RemoveFontMemResourceEx", ExactSpelling = true)]
        internal static extern bool RemoveFontMemResourceEx (IntPtr fh);


        #endregion

        #region Public methods


        /// <summary>
        /// Gets a font from the resource table
        /// </summary>
        /// <param name="font">Font we want</param>
        /// <returns></returns>
        public static Font GetFont(CaldeviaFontTypes font)
        {
            return GetFont(font, 0, FontStyle.Regular);
        }

        /// <summary>
        /// Gets a font from the resource table
        /// </summary>
        /// <param name="font">Font we want</param>
        /// <param name="size">Size to use</param>
        /// <param name="fs">specify styles for fonts that allows this</param>
        /// <returns></returns>
        public static Font GetFont(CaldeviaFontTypes font, float size, FontStyle fs)
        {
            // The cache is created on first use and is not guarded by a lock, so calls are
            // expected from a single UI thread.
            if (fonts == null)
                fonts = new Dictionary<CaldeviaFontTypes, Font>();

            // Only the first request for a type decides its font; later calls return the cached
            // one and ignore size and style, so LogoLarge keeps the size and style of its first
            // request.
            if (!fonts.ContainsKey(font))
            {

                Font f = null;

                switch (font)
                {
                    case CaldeviaFontTypes.AlarmLarge:
                        f = new Font("Arial Narrow", 24, FontStyle.Regular);
                        break;
                    case CaldeviaFontTypes.AlarmMedium:
                        f = new Font("Arial Narrow", 14, FontStyle.Regular);
                        break;
                    case CaldeviaFontTypes.AlarmSmall:
                        f = new Font("Arial Narrow", 10, FontStyle.Regular);
                        break;
                    case CaldeviaFontTypes.Large:
                        f = new Font("Arial", 24, FontStyle.Regular);
                        break;
                    case CaldeviaFontTypes.Medium:
                        f = new Font("Arial", 14, FontStyle.Regular);
                        break;
                    case CaldeviaFontTypes.Tiny:
                        
                        f = new Font("Arial", 8, FontStyle.Regular);
                        break;
                    case CaldeviaFontTypes.Small:
                        f = new Font("Arial", 9, FontStyle.Regular);
                        break;
                    case CaldeviaFontTypes.SmallBold:
                    case CaldeviaFontTypes.Bold:
                    case CaldeviaFontTypes.Bold9:
                    case CaldeviaFontTypes.Bold_Small:
                    case CaldeviaFontTypes.BoldText:
                    case CaldeviaFontTypes.BoldDefault:
                    case CaldeviaFontTypes.SubHeader:
                        f = new Font("Arial", 9, FontStyle.Bold);
                        break;
                    case CaldeviaFontTypes.Italic:
                        f = new Font("Arial", 9, FontStyle.Italic);
                        break;
					case CaldeviaFontTypes.LogoLarge:
                        // A size of zero or below means the default of 14, which is what the
                        // one-argument overload passes.
                        f = GetEmbeddedFont(size <= 0 ? 14 : size, fs);
                        
                        break;
                        
                    default:
                        // Unlisted types fall back to the Small font, and that same instance is
                        // also cached under the requested type.
                        f = GetFont(CaldeviaFontTypes.Small);
                        break;


                }
                
                // A null result from the embedded font is cached too, so later requests for this
                // type also return null.
                fonts[font] =  f;

                return f;
            }
            else
            {
                return fonts[font];
            }
        }

        private static PrivateFontCollection m_pfc = new PrivateFontCollection();

        /// <summary>
        /// Unmanaged copy of the font data, kept alive while the collection uses it
        /// </summary>
        private static IntPtr m_fontPtr = IntPtr.Zero;

        /// <summary>
        /// Gets the embedded font with a regular style
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private static Font GetEmbeddedFont(float size)
        {
            return GetEmbeddedFont(size <= 0 ? 14 : size, FontStyle.Regular);
        }

        private static Font GetEmbeddedFont(float size, FontStyle style)
        {
            Font newFont = null;

            byte[] fontArray = Properties.Resources.frizquad;

            if (!fontArray.Equals(null))
            {
                //turn the file into a font
                uint dummy = 0;
                // This registers the font data with GDI; the handle it returns is not kept.
                AddFontMemResourceEx(fontArray, fontArray.Length, IntPtr.Zero, out dummy);
                // The data is copied into unmanaged memory because AddMemoryFont takes a pointer
                // rather than an array.
                IntPtr fontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(fontArray.Length);
                System.Runtime.InteropServices.Marshal.Copy(fontArray, 0, fontPtr, fontArray.Length);
                
                // A new collection replaces the earlier one on each call, so an earlier family is
                // no longer reachable through this field.
                m_pfc = new PrivateFontCollection();

                m_pfc.AddMemoryFont(fontPtr, fontArray.Length);
                m_fontPtr = fontPtr;


                // The pointer passed here is the font data buffer, not a handle returned by
                // AddFontMemResourceEx.
                RemoveFontMemResourceEx(fontPtr);
                
            }

            // If the data yields no family, the result is null rather than an exception.
            if (m_pfc.Families.Length > 0)
            {
                newFont = new Font(m_pfc.Families[0], size, style);
            }

            return newFont;
            
        }

        /// <summary>
        /// Get the tiny font
        /// </summary>
        /// <remarks>Used for footers and browser text</remarks>
        public static Font TinyFont { get {  return GetFont(CaldeviaFontTypes.Tiny);  } }

        /// <summary>
        /// Get the small font
        /// </summary>
        /// <remarks>Used for the footer, and the browser.</remarks>
        public static Font SmallFont { get { return GetFont(CaldeviaFontTypes.Small); } }

        /// <summary>
        /// Get the small bold font
        /// </summary>
        /// <remarks>Used for the browser</remarks>
        public static Font SmallBoldFont { get { return GetFont(CaldeviaFontTypes.SmallBold); } }

        /// <summary>
        /// Get the medium font
        /// </summary>
        /// <remarks>Used for the dashboard</remarks>
        public static Font MediumFont { get { return GetFont(CaldeviaFontTypes.Medium); } }

        /// <summary>
        /// Get the large font
        /// </summary>
        /// <remarks>Used for the dashboard</remarks>
        public static Font LargeFont { get { return GetFont(CaldeviaFontTypes.Large); } }

        /// <summary>
        /// Get the alarm small font
        /// </summary>
        /// <remarks>Used in the alarmdock window</remarks>
        public static Font SmallAlarmFont { get { return GetFont(CaldeviaFontTypes.AlarmSmall); } }

        /// <summary>
        /// Get the alarm medium font
        /// </summary>
        /// <remarks>Used in the alarmdock window</remarks>
        public static Font MediumAlarmFont { get { return GetFont(CaldeviaFontTypes.AlarmMedium); } }

        /// <summary>
        /// Get the alarm large font
        /// </summary>
        /// <remarks>Used in the alarmdock window</remarks>
        public static Font LargeAlarmFont { get { return GetFont(CaldeviaFontTypes.AlarmLarge); } }

        /// <summary>
        /// Create a new font from a base one, but with a new height
        /// </summary>
        /// <param name="original">Original font</param>
        /// <param name="newheight">Requested height</param>
        /// <returns>New font</returns>
        public static Font GetScaledFont(Font original, float newheight)
        {
            // Keeps the original style and only changes the height.
            return GetScaledFont(original, newheight, original.Style);
        }

        /// <summary>
        /// Create a new font from a base one, but with a new height and style
        /// </summary>
        /// <param name="original">Original font</param>
        /// <param name="newheight">Requested height</param>
        /// <param name="newstyle">New style</param>
        /// <returns>New font</returns>
        public static Font GetScaledFont(Font original, float newheight, FontStyle newstyle)
        {
            // Height is the line spacing in pixels while Size is in points, so the em size is
            // scaled by their ratio; for example, Height 16 scaled to a requested 24 gives a
            // factor of 1.5, and Size 9 becomes 13.5.
            float factor = (float)newheight/(float)original.Height;

            return new Font(original.FontFamily, original.Size * factor, newstyle);
        }


        #endregion

        #region Constructor


        #endregion
    }
}
