/*
 * Hands out one SolidBrush per theme colour, building it from CaldeviaColours on the first request
 * and reusing it afterwards; every named property goes through GetBrush. FlushBrushCache disposes
 * the brushes and empties the cache, so the next request for a colour builds a new brush from
 * whatever CaldeviaColours gives at that moment.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Taltezo.UI.Drawing
{
	/// <summary>
	/// Caches one SolidBrush per theme colour and shares it among all callers, like CaldeviaPens.
	/// </summary>
	public class CaldeviaBrushes
	{
		/// <summary>
		/// Created by the first GetBrush call and null until then, which FlushBrushCache treats as
		/// nothing to flush.
		/// </summary>
		private static Dictionary<CaldeviaColourTypes, Brush> brushes;

		/// <summary>
		/// Callers get the shared cached brush and must not dispose it.
		/// </summary>
		public static Brush GetBrush(CaldeviaColourTypes colour)
		{
			if (brushes == null)
			{
				brushes = new Dictionary<CaldeviaColourTypes, Brush>();
			}
			Brush b;
			// A miss builds the brush once and stores it, so every later call for that colour
			// returns the very same object.
			if (!brushes.TryGetValue(colour, out b))
			{
				b = new SolidBrush(CaldeviaColours.GetColour(colour));
				brushes[colour] = b;
			}
			return b;
		}

		/// <summary>
		/// Disposes every cached brush, so the next read builds brushes from the current colours.
		/// </summary>
		internal static void FlushBrushCache()
		{
			if (brushes == null)
			{
				return;
			}
			// Brushes handed out before a flush are disposed here, so callers must ask again after
			// a flush rather than keep one.
			foreach (Brush b in brushes.Values)
			{
				b.Dispose();
			}
			// Clearing after disposing means a later GetBrush can never return a disposed brush.
			brushes.Clear();
		}

		/// <summary>
		/// Each property below is a shorthand for GetBrush with the matching CaldeviaColourTypes
		/// value; ValueColour maps to Value.
		/// </summary>
		public static Brush WindowBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.WindowBackground);
			}
		}

		public static Brush ValueColour
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.Value);
			}
		}

		public static Brush LightBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.LightBackground);
			}
		}

		public static Brush DarkDarkLine
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.DarkDarkLine);
			}
		}

		public static Brush ControlText
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.ControlText);
			}
		}

		public static Brush LabelText
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.LabelText);
			}
		}

		public static Brush MenuBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.MenuBackground);
			}
		}

		public static Brush DarkBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.DarkBackground);
			}
		}

		public static Brush DisabledControlText
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.DisabledControlText);
			}
		}

		public static Brush UnsafeBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.UnsafeBackground);
			}
		}

		public static Brush SubmergedColour
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.SubmergedColour);
			}
		}

		public static Brush MenuHighlight
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.MenuHighlight);
			}
		}

		public static Brush ControlBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.ControlBackground);
			}
		}

		public static Brush CautionBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.CautionBackground);
			}
		}

		public static Brush WindColour
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.WindColour);
			}
		}

		public static Brush SelectedTargetColour
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.SelectedTargetColour);
			}
		}

		public static Brush SafeBackground
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.SafeBackground);
			}
		}

		public static Brush AlarmColour
		{
			get
			{
				return GetBrush(CaldeviaColourTypes.AlarmColour);
			}
		}
	}
}
