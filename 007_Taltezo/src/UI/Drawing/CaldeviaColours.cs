/*
 * Keeps one process-wide colour mode and turns colour roles from CaldeviaColourTypes into concrete
 * Color values for that mode. Each role is worked out once, stored in a static dictionary and
 * served from there until SetColourMode changes the mode. A mode change clears this cache and the
 * brush and pen caches, then raises SystemColoursChanged. The day table is the base for the other
 * schemes: DayBlack inverts it, Dusk darkens it, and Night tints the DayBlack result, while
 * DayBright has a separate table. A second GetColour overload adjusts any given Color for the
 * current mode arithmetically, without the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

namespace Taltezo.UI.Drawing
{
	/// <summary>
	/// Class that maintains system and windows colours
	/// Supports various versions for day / night / dusk
	/// </summary>
	public class CaldeviaColours : IDisposable
	{
		/// <summary>
		/// Current mode shared by all callers; it starts as DayWhite and changes only through
		/// SetColourMode.
		/// </summary>
		private static ColourMode mode = ColourMode.DayWhite;

        /// <summary>
        /// Event that is fired when system colours change
        /// </summary>
        public static event EventHandler SystemColoursChanged;

        /// <summary>
        /// Resets the colour cache
        /// Only to be called internally
        /// </summary>
        internal static void FlushColourCache()
        {
            // The cache is created lazily on the first GetColour call, so it can still be null
            // here; in that case there is nothing to clear.
            if (colours != null)
            {
                colours.Clear();
            }
        }

		/// <summary>
		/// Sets the current operating colour mode
		/// </summary>
		/// <param name="colourmode"></param>
		public static void SetColourMode(ColourMode colourmode)
		{
			// Setting the mode it already has does nothing: no cache is cleared and no event is
			// raised.
			if (mode != colourmode)
			{
				mode = colourmode;
				// Cached entries belong to the old mode, and GetColour returns any cached entry
				// without checking the mode, so the cache must be emptied before anyone reads a
				// colour for the new mode.
				CaldeviaColours.FlushColourCache();
				CaldeviaBrushes.FlushBrushCache();
				CaldeviaPens.FlushPenCache();
				// The event is raised last, after every cache is cleared, so handlers that redraw
				// read colours for the new mode. The sender passed is the new ColourMode value,
				// not a CaldeviaColours instance.
				if (SystemColoursChanged != null)
					SystemColoursChanged(mode, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets the current operating colour mode
		/// </summary>
		public static ColourMode ColourMode
		{
			// Returns the same static field that SetColourMode writes and that the GetColour
			// overloads read.
			get
			{
				return mode;
			}
		}

        /// <summary>
        /// Finds a variance of a colour, based on the current colour mode.
        /// Useful for e.g looking up similar shades of a colour during regular drawing operations.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        static public Color GetColour(Color c)
        {
            // Starts as the input unchanged, so DayWhite and any mode not listed below return the
            // caller's colour as it is.
            Color result = c;
            // This overload does no caching and needs no lookup table, so it works for arbitrary
            // colours, not only the CaldeviaColourTypes roles.
            switch (ColourMode)
            {
                case Taltezo.UI.Drawing.ColourMode.DayBright:
                    // Brightens each channel by 10 percent, truncates toward zero and caps at 255;
                    // for example R=200 gives 220 and R=240 gives 264, capped to 255; alpha is
                    // kept.
                    result = Color.FromArgb(c.A, Math.Min((int)(c.R * 1.1), 255), Math.Min((int)(c.G * 1.1), 255), Math.Min((int)(c.B * 1.1), 255));
                    break;
                case Taltezo.UI.Drawing.ColourMode.DayBlack:
                    // Inverts each channel and keeps alpha; for example (200, 100, 0) becomes (55,
                    // 155, 255).
                    result = Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B);
                    break;
                case Taltezo.UI.Drawing.ColourMode.Dusk:
                    // Scales each channel by 0.7 and truncates; for example R=200 gives 140 and
                    // R=255 gives 178.
                    result = Color.FromArgb(c.A, (int)(c.R * 0.7), (int)(c.G * 0.7), (int)(c.B * 0.7));
                    break;
                case Taltezo.UI.Drawing.ColourMode.Night:
                    int r, g, b;
                    r = c.R;
                    g = c.G;
                    b = c.B;
                    // Inverts first, so light input colours become dark before the red-weighted
                    // scaling below.
                    r = 255 - r;
                    g = 255 - g;
                    b = 255 - b;
                    // Keeps 30 percent of red, 20 percent of green and 10 percent of blue after
                    // inversion; for example (200, 200, 200) inverts to (55, 55, 55) and becomes
                    // (16, 11, 5), because casting to int truncates.
                    result = Color.FromArgb(c.A, (int)(r * 0.3), (int)(g * 0.2), (int)(b * 0.1));
                    break;
                case Taltezo.UI.Drawing.ColourMode.DayWhite:
                default:
                    // Do nothing
                    break;
            }
            return result;
        }

		/// <summary>
		/// Cache from colour role to its value for the current mode only; GetColour fills it
		/// lazily, and FlushColourCache and Dispose empty it.
		/// </summary>
		static Dictionary<CaldeviaColourTypes, Color> colours;
        /// <summary>
        /// Created on first use by the random-colour branch of GetDayBlackColour.
        /// </summary>
        static Random rnd;
		
        /// <summary>
		/// Gets the specified system colour given the current colour mode
		/// </summary>
		/// <param name="colour"></param>
		/// <returns></returns>
		public static Color GetColour(CaldeviaColourTypes colour)
		{
			// Lazy creation means the first lookup after class load allocates the cache.
			if (colours == null)
				colours = new Dictionary<CaldeviaColourTypes, Color>();
			// A cached value is returned whether or not the mode has changed since it was stored,
			// so the cache is only correct if it is flushed on every mode change, as SetColourMode
			// does.
			if (colours.ContainsKey(colour))
				return colours[colour];

			// Black is kept only if the mode matches none of the cases below.
			Color c = Color.Black;

			switch(mode)
			{
				// Original colour scheme
				case ColourMode.DayBright:
					c = GetDayBrightColour(colour);
					break;
				// "Best colours" colour scheme, as specified in the Look 'n Feel document
				case ColourMode.DayWhite:
					c = GetDayColour(colour);
					break;
				// "Best colours" colour scheme with inverted colours
				case ColourMode.DayBlack:
					c = GetDayBlackColour(colour);
					break;
				// Dusk / twilight
				case ColourMode.Dusk:
					c = GetDuskColour(colour);
					break;
				// Night / low light operation
				case ColourMode.Night:
					c = GetNightColour(colour);
					break;
			}
			// The result is stored even when a table fell back to its default Color.Blue, so a
			// role missing from a table stays Blue until the cache is flushed.
			colours[colour] = c;
			return c;
		}

        /// <summary>
        /// Attention Background color
        /// </summary>
        public static Color AttentionBackground
        {
            // This property and the ones that follow all read through GetColour, so each one uses
            // the cache and the current mode.
            get
            {
                return GetColour(CaldeviaColourTypes.AttentionBackground);
            }
        }

        /// <summary>
        /// Light Background color
        /// </summary>
        public static Color LightBackground
        {
            get
            {
                return GetColour(CaldeviaColourTypes.LightBackground);
            }
        }

        /// <summary>
        /// Dark Background color
        /// </summary>
        public static Color DarkBackground
        {
            get
            {
                return GetColour(CaldeviaColourTypes.DarkBackground);
            }
        }
        
		/// <summary>
		/// Reads the DarkDarkLine role through the cache, like the other properties.
		/// </summary>
		public static Color DarkDarkLine
		{
            get
            {
                return GetColour(CaldeviaColourTypes.DarkDarkLine);
            }
		}

        /// <summary>
        /// Menu highlight color
        /// </summary>
		public static Color MenuHighlight
		{
            get
            {
                return GetColour(CaldeviaColourTypes.MenuHighlight);
            }
        }
        
        /// <summary>
        /// Control text color
        /// </summary>
		public static Color ControlText
		{
            get
            {
                return GetColour(CaldeviaColourTypes.ControlText);
            }
		}
        
        /// <summary>
        /// Control background color
        /// </summary>
		public static Color ControlBackground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.ControlBackground);
            }
		}

        /// <summary>
        /// label text color
        /// </summary>
		public static Color LabelText
		{
            get
            {
                return GetColour(CaldeviaColourTypes.LabelText);
            }
        }

        /// <summary>
        /// Disabled control text color
        /// </summary>
        public static Color DisabledControlText
		{
            get
            {
                return GetColour(CaldeviaColourTypes.DisabledControlText);
            }
        }

        /// <summary>
        /// Alarm color
        /// </summary>
        public static Color AlarmColour
        {
            get
            {
                return GetColour(CaldeviaColourTypes.AlarmColour);
            }
        }

        /// <summary>
        /// Alarm text color
        /// </summary>
        public static Color AlarmText
        {
            get
            {
                return GetColour(CaldeviaColourTypes.AlarmText);
            }
        }

        /// <summary>
        /// Emergency color
        /// </summary>
        public static Color EmergencyColour
		{
            get
            {
                return GetColour(CaldeviaColourTypes.EmergencyColour);
            }
		}
        
        /// <summary>
        /// Emergency text color
        /// </summary>
		public static Color EmergencyText
		{
            get
            {
                return GetColour(CaldeviaColourTypes.EmergencyText);
            }
		}
		
        /// <summary>
        /// General window background color
        /// </summary>
		public static Color WindowBackground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.WindowBackground);
            }
		}

        /// <summary>
        /// Unsafe color
        /// </summary>
        public static Color UnsafeForeground
        {
            get
            {
                return GetColour(CaldeviaColourTypes.UnsafeForeground);
            }
        }

        /// <summary>
        /// Unsafe background color
        /// </summary>
        public static Color UnsafeBackground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.UnsafeBackground);
            }
        }

        /// <summary>
        /// Safe foreground button color
        /// </summary>
        public static Color SafeForeground
        {
            get
            {
                return GetColour(CaldeviaColourTypes.SafeForeground);
            }
        }

        /// <summary>
        /// Safe background button color
        /// </summary>
        public static Color SafeBackground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.SafeBackground);
            }
        }

        /// <summary>
        /// Caution button color
        /// </summary>
        public static Color CautionForeground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.CautionForeground);
            }
		}
        
        /// <summary>
        /// Caution button color
        /// </summary>
		public static Color CautionBackground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.CautionBackground);
            }
		}
		
        /// <summary>
        /// Caution color for graph controls
        /// </summary>
        public static Color CautionGraph
        {
            get
            {
                return GetColour(CaldeviaColourTypes.CautionGraph);
            }
        }

        /// <summary>
        /// Warning color
        /// </summary>
		public static Color WarningColour
		{
            get
            {
                return GetColour(CaldeviaColourTypes.WarningColour);
            }
		}
        
        /// <summary>
        /// Warning text color
        /// </summary>
        public static Color WarningText
        {
            get
            {
                return GetColour(CaldeviaColourTypes.WarningText);
            }
        }

        /// <summary>
        /// Informational color
        /// </summary>
		public static Color InfoColour
		{
            get
            {
                return GetColour(CaldeviaColourTypes.InfoColour);
            }
		}
        
        /// <summary>
        /// Informational text color
        /// </summary>
		public static Color InfoText
		{
            get
            {
                return GetColour(CaldeviaColourTypes.InfoText);
            }
        }
        
        /// <summary>
        /// Menu background color
        /// </summary>
		public static Color MenuBackground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.MenuBackground);
            }
		}

        /// <summary>
        /// Background color of charts
        /// </summary>
        public static Color ChartBackground
		{
            get
            {
                return GetColour(CaldeviaColourTypes.ChartBackground);
            }
		}
		
        /// <summary>
        /// Text color for numbers etc
        /// </summary>
		public static Color Value
		{
            get
            {
                return GetColour(CaldeviaColourTypes.Value);
            }
		}

        /// <summary>
        /// Color representing wind arrows
        /// </summary>
        public static Color WindColour
        {
            get
            {
                return GetColour(CaldeviaColourTypes.WindColour);
            }
        }

        /// <summary>
        /// color representing vessels simulation
        /// </summary>
        public static Color SimulationColour
        {
            get
            {
                return GetColour(CaldeviaColourTypes.SimulationColour);
            }
        }
        
        /// <summary>
        /// color representing selected target
        /// </summary>
        public static Color SelectedTargetColour
        {
            get
            {
                return GetColour(CaldeviaColourTypes.SelectedTargetColour);
            }
        }
        
        /// <summary>
        /// Color represeting submersible
        /// </summary>
        public static Color SubmergedColour
        {
            get
            {
                return GetColour(CaldeviaColourTypes.SubmergedColour);
            }
        }
		
		#region IDisposable Members

		/// <summary>
		/// Only reachable through an IDisposable reference. It clears the static cache shared by
		/// every caller, not per-instance state, and leaves the dictionary in place, so the next
		/// GetColour simply refills it.
		/// </summary>
		void IDisposable.Dispose()
		{
            if (colours != null)
            {
                colours.Clear();
            }
		}

		#endregion

		/// <summary>
		/// Table for the DayBright mode. Roles without a case here, such as EmergencyText or
		/// SelectedTargetColour, fall through to Color.Blue at the end.
		/// </summary>
		private static Color GetDayBrightColour(CaldeviaColourTypes colour)
		{
			switch(colour)
			{
                case CaldeviaColourTypes.AttentionBackground: 
					// The four-argument overload puts the alpha first, so this is fully opaque (3,
					// 33, 213).
					return Color.FromArgb(255, 3, 33, 213);
				case CaldeviaColourTypes.EmergencyColour: 
					// The three-argument overload is red, green, blue with alpha 255, so this is
					// (255, 80, 255).
					return Color.FromArgb(255, 80, 255);
                case CaldeviaColourTypes.AlarmColour:
                    return Color.FromArgb(216, 12, 5);
				case CaldeviaColourTypes.AlarmText:
					return Color.FromArgb(255, 255, 255);
				case CaldeviaColourTypes.CautionBackground:
					return Color.FromArgb(241, 234, 24);
				case CaldeviaColourTypes.CautionForeground:
					return Color.FromArgb(0, 0, 0);
                case CaldeviaColourTypes.CautionGraph:
					return Color.FromArgb(207, 194, 0);
				case CaldeviaColourTypes.ControlText: 
					return Color.FromArgb(0, 0, 0);
                case CaldeviaColourTypes.ControlBackground:
                    return Color.FromArgb(255, 255, 255);
                case CaldeviaColourTypes.DarkBackground:
                    return Color.FromArgb(220, 220, 220);
				case CaldeviaColourTypes.DarkDarkLine:
					return Color.FromArgb(64, 64, 64);
                case CaldeviaColourTypes.DialogBackground:
                    return Color.FromArgb(255, 255, 255);
                case CaldeviaColourTypes.DisabledControlText: 
					return Color.FromArgb(169, 169, 169);
				case CaldeviaColourTypes.MenuHighlight: 
					return Color.FromArgb(64, 64, 64);
				case CaldeviaColourTypes.InfoColour: 
					return Color.FromArgb(252, 252, 245);
				case CaldeviaColourTypes.InfoText: 
					return Color.FromArgb(0, 0, 0);
                case CaldeviaColourTypes.LabelText: 
					return Color.FromArgb(128, 128, 128);
                case CaldeviaColourTypes.LightBackground:
                    return Color.FromArgb(255, 255, 255);
				case CaldeviaColourTypes.MenuBackground:
					return Color.FromArgb(240, 240, 240);
				case CaldeviaColourTypes.SafeBackground:
					return Color.FromArgb(39, 154, 40);
                case CaldeviaColourTypes.SafeForeground:
                    return Color.FromArgb(0, 0, 0);
				case CaldeviaColourTypes.UnsafeBackground:
					return Color.FromArgb(216, 12, 5);
                case CaldeviaColourTypes.UnsafeForeground:
                    return Color.FromArgb(0,0,0);
                case CaldeviaColourTypes.Value:
                    return Color.FromArgb(40, 40, 40);
                case CaldeviaColourTypes.WarningColour:
                    return Color.FromArgb(241, 234, 24);
                case CaldeviaColourTypes.WarningText:
                	return Color.FromArgb(0, 0, 0);
				case CaldeviaColourTypes.WindowBackground:
					return Color.FromArgb(250, 250, 250);
                case CaldeviaColourTypes.ChartBackground:
                    return Color.FromArgb(250, 250, 250);
                case CaldeviaColourTypes.WindColour:
                    return Color.FromArgb(65, 105, 225);
                case CaldeviaColourTypes.SimulationColour:
                    return Color.FromArgb(70, 130, 180);
                case CaldeviaColourTypes.GraphColour1:
                    return Color.Blue;
                case CaldeviaColourTypes.GraphColour2:
                    return Color.DeepPink;
                case CaldeviaColourTypes.SubmergedColour:
                    // Orange with alpha 200, so it is partly transparent when drawn.
                    return Color.FromArgb(200, Color.Orange);
			}
			return Color.Blue;
		}

		/// <summary>
		/// Builds the DayBlack scheme from the day table: the listed signal roles keep their day
		/// colour, and every other role is inverted.
		/// </summary>
		private static Color GetDayBlackColour(CaldeviaColourTypes colour)
		{
            // The file name is resolved against the process working directory. When such a file
            // exists, each uncached lookup returns a random opaque colour with channels 0 to 254.
            // The value is then cached like any other, so it stays fixed until the next flush.
            // Night mode reaches this branch too, because it calls this method.
            if (File.Exists("psycho.txt"))
            {
                if (rnd == null)
                    rnd = new Random();
                return Color.FromArgb(rnd.Next() % 255, rnd.Next() % 255, rnd.Next() % 255);
            }
			// Every case below returns the day colour unchanged, so alarm, caution, info, safe,
			// unsafe and warning roles look the same in DayWhite and DayBlack.
			Color orig = GetDayColour(colour);
			switch(colour)
			{
				case CaldeviaColourTypes.AttentionBackground:
					return orig;
				case CaldeviaColourTypes.AlarmColour:
					return orig;
				case CaldeviaColourTypes.EmergencyColour:
					return orig;
				case CaldeviaColourTypes.AlarmText:
					return orig;
				case CaldeviaColourTypes.CautionBackground:
					return orig;
				case CaldeviaColourTypes.CautionForeground:
					return orig;
				case CaldeviaColourTypes.CautionGraph:
					return orig;
				case CaldeviaColourTypes.InfoColour:
					return orig;
				case CaldeviaColourTypes.InfoText: 
					return orig;
				case CaldeviaColourTypes.SafeBackground:
					return orig;
				case CaldeviaColourTypes.SafeForeground:
					return orig;
				case CaldeviaColourTypes.UnsafeBackground:
					return orig;
                case CaldeviaColourTypes.UnsafeForeground:
                    return orig;
                case CaldeviaColourTypes.WarningColour:
					return orig;
				case CaldeviaColourTypes.WarningText:
					return orig;
			}
			// Inversion with the three-argument overload, so alpha becomes 255; for example the
			// day WindowBackground (239, 239, 239) becomes (16, 16, 16), and SubmergedColour loses
			// its alpha of 200.
			return Color.FromArgb(255 - orig.R, 255 - orig.G, 255 - orig.B);
		}
		
		/// <summary>
		/// Dusk uses fixed colours for a few signal roles and a darkened day colour for all others.
		/// </summary>
		private static Color GetDuskColour(CaldeviaColourTypes colour)
		{
			switch(colour)
			{
                case CaldeviaColourTypes.EmergencyColour:
					return Color.FromArgb(199, 4, 199);
				case CaldeviaColourTypes.AlarmColour:
					return Color.FromArgb(193, 7, 4);
                case CaldeviaColourTypes.CautionBackground:
					return Color.FromArgb(235, 223, 9);
				case CaldeviaColourTypes.CautionGraph:
					return Color.FromArgb(250, 240, 102);
				case CaldeviaColourTypes.InfoColour:
					// InfoColour keeps the same value as in the day table rather than being
					// darkened.
					return Color.FromArgb(252, 252, 245);
				case CaldeviaColourTypes.UnsafeBackground:
					return Color.FromArgb(193, 7, 4);
				case CaldeviaColourTypes.WarningColour:
					return Color.FromArgb(235, 223, 9);
				default:
					Color c = GetDayColour(colour);	
					// Keeps 60 percent of each channel, truncated, with alpha forced to 255; for
					// example the day WindowBackground (239, 239, 239) becomes (143, 143, 143).
					return Color.FromArgb((int)(c.R * 0.6), (int)(c.G * 0.6), (int)(c.B * 0.6));
			}
		}
		
		/// <summary>
		/// Night starts from the DayBlack result, not the day table, so light day backgrounds
		/// arrive already dark and signal roles arrive at their day values.
		/// </summary>
		private static  Color GetNightColour(CaldeviaColourTypes colour)
		{
			switch(colour)
			{
				case CaldeviaColourTypes.DarkBackground:
					return Color.FromArgb(88, 22, 0);
				case CaldeviaColourTypes.DarkDarkLine:
					return Color.FromArgb(134, 34, 0);
				case CaldeviaColourTypes.CautionBackground:
				case CaldeviaColourTypes.CautionForeground:
				case CaldeviaColourTypes.CautionGraph:
					// Caution roles use a 0.7 / 0.4 / 0.2 scaling; for example CautionBackground
					// (241, 234, 24) from DayBlack becomes (168, 93, 4).
					Color c = GetDayBlackColour(colour);
					return Color.FromArgb((int)(c.R * 0.7), (int)(c.G * 0.4), (int)(c.B * 0.2));
				case CaldeviaColourTypes.EmergencyColour:
					return Color.FromArgb(188, 6, 188);
				case CaldeviaColourTypes.DisabledControlText:
					Color d = GetDayBlackColour(colour);
					// DisabledControlText uses the same 0.7 / 0.4 / 0.2 scaling as the caution
					// roles; for example the day DarkGray (169, 169, 169) inverts in DayBlack to
					// (86, 86, 86) and becomes (60, 34, 17).
					return Color.FromArgb((int)(d.R * 0.7), (int)(d.G * 0.4), (int)(d.B * 0.2));
				default:
					Color e = GetDayBlackColour(colour);
					// Every other role keeps 80 percent of red, 30 percent of green and 20 percent
					// of blue, truncated; for example WindowBackground (16, 16, 16) from DayBlack
					// becomes (12, 4, 3).
					return Color.FromArgb((int)(e.R * 0.8), (int)(e.G * 0.3), (int)(e.B * 0.2));
			}
		}
		
		/// <summary>
		/// The base table. DayWhite uses it directly, and DayBlack, Dusk and, through DayBlack,
		/// Night derive from it, so a change here affects all four modes except where those methods
		/// use fixed values.
		/// </summary>
		private static Color GetDayColour(CaldeviaColourTypes colour)
		{
			switch(colour)
			{
                case CaldeviaColourTypes.AttentionBackground: 
					return Color.FromArgb(255, 3, 33, 213);
				case CaldeviaColourTypes.LightBackground: 
					return Color.White;
                case CaldeviaColourTypes.DarkBackground:
					return Color.FromArgb(203, 203, 203);
                case CaldeviaColourTypes.DarkDarkLine:
					return Color.Gray;
				case CaldeviaColourTypes.MenuHighlight:
					return Color.Gray;
                case CaldeviaColourTypes.ControlText:
					return Color.Black;
                case CaldeviaColourTypes.ControlBackground:
					return Color.White;
				case CaldeviaColourTypes.LabelText:
					return Color.FromArgb(180, 180, 180);
				case CaldeviaColourTypes.EmergencyColour:
					return Color.FromArgb(218, 0, 218);
			    case CaldeviaColourTypes.EmergencyText:
					return Color.White;
                case CaldeviaColourTypes.AlarmColour:
					return Color.FromArgb(216, 12, 5);
				case CaldeviaColourTypes.AlarmText:
					return Color.White;
                case CaldeviaColourTypes.WindowBackground:
					return Color.FromArgb(239, 239, 239);
                case CaldeviaColourTypes.CautionBackground:
					return Color.FromArgb(241, 234, 24);
				case CaldeviaColourTypes.CautionForeground:
					return Color.Black;
				case CaldeviaColourTypes.CautionGraph:
					return Color.FromArgb(207, 194, 0);
				case CaldeviaColourTypes.SafeBackground:
					return Color.FromArgb(39, 154, 40);
				case CaldeviaColourTypes.SafeForeground:
					return Color.Black;
				case CaldeviaColourTypes.UnsafeBackground:
					return Color.FromArgb(216, 12, 5);
				case CaldeviaColourTypes.UnsafeForeground:
					return Color.Black;
				case CaldeviaColourTypes.WarningColour:
					return Color.FromArgb(241, 234, 24);
				case CaldeviaColourTypes.WarningText:
					return Color.Black;
				case CaldeviaColourTypes.InfoColour:
					return Color.FromArgb(252, 252, 245);
				case CaldeviaColourTypes.InfoText:
					return Color.Black;
				case CaldeviaColourTypes.DisabledControlText:
					return Color.DarkGray;
				case CaldeviaColourTypes.MenuBackground:
					return Color.FromArgb(248, 248, 248);
				case CaldeviaColourTypes.Value:
					return Color.FromArgb(40, 40, 40);
                case CaldeviaColourTypes.DialogBackground:
					return Color.FromArgb(248, 248, 248);
                case CaldeviaColourTypes.ChartBackground:
					return Color.FromArgb(239, 239, 239);
                case CaldeviaColourTypes.WindColour:
                    return Color.FromArgb(65, 105, 225); // RoyalBlue
                case CaldeviaColourTypes.SimulationColour:
                    return Color.SteelBlue;
                case CaldeviaColourTypes.SelectedTargetColour:
                    return Color.FromArgb(115, 109, 76);
                case CaldeviaColourTypes.GraphColour1:
                    return Color.Blue;
                case CaldeviaColourTypes.GraphColour2:
                    return Color.DeepPink;
                case CaldeviaColourTypes.SubmergedColour:
                    // The only entry in this table with alpha below 255. The derived schemes
                    // rebuild colours with the three-argument overload, so this stays translucent
                    // only in DayWhite and in DayBlack, where the role is not inverted.
                    return Color.FromArgb(200, Color.Orange);
                case CaldeviaColourTypes.Black:
                    return Color.Black;
                case CaldeviaColourTypes.Normal:
                    return Color.Black;
                case CaldeviaColourTypes.Neutral2:
                    return Color.FromArgb(128, 128, 128);
                case CaldeviaColourTypes.Blue:
                    return Color.Blue;
                case CaldeviaColourTypes.DarkBlack:
                    return Color.FromArgb(20, 20, 20);
                case CaldeviaColourTypes.OutsideView:
                    return Color.FromArgb(203, 203, 203);
                case CaldeviaColourTypes.White:
                    return Color.White;
                case CaldeviaColourTypes.FontBlackForInstrumentData:
                    return Color.Black;
                case CaldeviaColourTypes.FontTextDark:
                    return Color.FromArgb(40, 40, 40);
                case CaldeviaColourTypes.Yellow100:
                    return Color.FromArgb(255, 255, 0);
                case CaldeviaColourTypes.GrayText:
                    return Color.Gray;
                case CaldeviaColourTypes.DarkLabel:
                    return Color.FromArgb(64, 64, 64);
                case CaldeviaColourTypes.ItemText:
                    return Color.Black;
                case CaldeviaColourTypes.Black1:
                    return Color.Black;
                case CaldeviaColourTypes.MainColor:
                    return Color.FromArgb(0, 85, 164);
                case CaldeviaColourTypes.ForegroundHigh:
                    return Color.Black;
                case CaldeviaColourTypes.Dynamic:
                    return Color.FromArgb(0, 0, 192);
                case CaldeviaColourTypes.DarkLine:
                    return Color.Gray;
                case CaldeviaColourTypes.ActiveForeground:
                    return Color.Black;
                case CaldeviaColourTypes.StatusOk:
                    return Color.FromArgb(39, 154, 40);
                case CaldeviaColourTypes.MediumBackground:
                    return Color.FromArgb(220, 220, 220);
                case CaldeviaColourTypes.StatusNotOk:
                    return Color.FromArgb(216, 12, 5);
                case CaldeviaColourTypes.LineColour:
                    return Color.Gray;
                case CaldeviaColourTypes.Invalid:
                    return Color.FromArgb(216, 12, 5);
                case CaldeviaColourTypes.GroupboxLabel:
                    return Color.Black;
                case CaldeviaColourTypes.Cyan:
                    return Color.Cyan;
                case CaldeviaColourTypes.BarColor:
                    return Color.FromArgb(65, 105, 225);
                case CaldeviaColourTypes.transparent:
                    // Fully transparent; DayBlack inverts it to opaque white, because the inverted
                    // colour is built without alpha.
                    return Color.Transparent;
                case CaldeviaColourTypes.YellowWarningLine:
                    return Color.FromArgb(241, 234, 24);
                case CaldeviaColourTypes.StatusWarning:
                    return Color.FromArgb(241, 234, 24);
                case CaldeviaColourTypes.StatusNotAvailable:
                    return Color.Gray;
                case CaldeviaColourTypes.Selected:
                    return Color.FromArgb(51, 153, 255);
                case CaldeviaColourTypes.InverseForeground:
                    return Color.White;
                case CaldeviaColourTypes.Error:
                    return Color.FromArgb(216, 12, 5);
                case CaldeviaColourTypes.Default:
                    return Color.Black;
                case CaldeviaColourTypes.ControlDarkDark:
                    return Color.FromArgb(105, 105, 105);
                case CaldeviaColourTypes.Caption:
                    return Color.Black;
                case CaldeviaColourTypes.Alert:
                    return Color.FromArgb(255, 140, 0);
			}
			// Any role without a case here comes back as Blue, and GetColour caches that value
			// like any other.
			return Color.Blue;
		}
	}
}
