/*
 * Hands out a single shared Pen for each Caldevia colour type, built lazily from
 * CaldeviaColours.GetColour and held in a static cache. Each property calls GetPen, which creates
 * the cache and pens on first use and then returns the same instance. FlushPenCache and Dispose
 * both dispose every cached pen, so the next access rebuilds each pen from the current colour.
 * Because the pens are shared, callers must not dispose or change the ones they receive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Taltezo.UI.Drawing
{
	public class CaldeviaPens : IDisposable
	{
		/// <summary>
		/// Static, so it is shared by every instance and every caller; it is null until the first
		/// GetPen call and again after Dispose.
		/// </summary>
		private static Dictionary<CaldeviaColourTypes, Pen> pens;

		private static Pen GetPen(CaldeviaColourTypes colour)
		{
			// Recreates the dictionary if Dispose has set it to null, so pens remain usable after
			// a disposal.
			if (pens == null)
			{
				pens = new Dictionary<CaldeviaColourTypes, Pen>();
			}
			if (pens.ContainsKey(colour))
			{
				return pens[colour];
			}
			Pen p = new Pen(CaldeviaColours.GetColour(colour));
			pens[colour] = p;
			return p;
		}

		internal static void FlushPenCache()
		{
			if (pens == null)
			{
				return;
			}
			// Pens are disposed before Clear, so a colour change leads to fresh pens instead of
			// stale or leaked ones.
			foreach (Pen p in pens.Values)
			{
				p.Dispose();
			}
			pens.Clear();
		}

		public static Pen LightBackground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.LightBackground);
			}
		}

		public static Pen DarkBackground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.DarkBackground);
			}
		}

		public static Pen DarkDarkLine
		{
			get
			{
				return GetPen(CaldeviaColourTypes.DarkDarkLine);
			}
		}

		public static Pen MenuHighlight
		{
			get
			{
				return GetPen(CaldeviaColourTypes.MenuHighlight);
			}
		}

		public static Pen ControlText
		{
			get
			{
				return GetPen(CaldeviaColourTypes.ControlText);
			}
		}

		public static Pen DisabledControlText
		{
			get
			{
				return GetPen(CaldeviaColourTypes.DisabledControlText);
			}
		}

		public static Pen AlarmColour
		{
			get
			{
				return GetPen(CaldeviaColourTypes.AlarmColour);
			}
		}

		public static Pen WindowBackground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.WindowBackground);
			}
		}
		

		public static Pen AlarmText
		{
			get
			{
				return GetPen(CaldeviaColourTypes.AlarmText);
			}
		}

		public static Pen UnsafeForeground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.UnsafeForeground);
			}
		}

		public static Pen SafeForeground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.SafeForeground);
			}
		}

		public static Pen CautionForeground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.CautionForeground);
			}
		}

		public static Pen InfoColour
		{
			get
			{
				return GetPen(CaldeviaColourTypes.InfoColour);
			}
		}

		public static Pen UnsafeBackground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.UnsafeBackground);
			}
		}


		public static Pen CautionBackground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.CautionBackground);
			}
		}

		public static Pen CautionGraph
		{
			get
			{
				return GetPen(CaldeviaColourTypes.CautionGraph);
			}
		}

		public static Pen SafeBackground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.SafeBackground);
			}
		}


		public static Pen MenuBackground
		{
			get
			{
				return GetPen(CaldeviaColourTypes.MenuBackground);
			}
		}


		public static Pen Value
		{
			get
			{
				return GetPen(CaldeviaColourTypes.Value);
			}
		}

		
		public static Pen WarningColour
		{
			get
			{
				return GetPen(CaldeviaColourTypes.WarningColour);
			}
		}

		
		public static Pen WindColour
		{
			get
			{
				return GetPen(CaldeviaColourTypes.WindColour);
			}
		}
		
		public static Pen SimulationColour
		{
			get
			{
				return GetPen(CaldeviaColourTypes.SimulationColour);
			}
		}

		public static Pen LabelText
		{
			get
			{
				return GetPen(CaldeviaColourTypes.LabelText);
			}
		}

		public static Pen SubmergedColour
		{
			get
			{
				return GetPen(CaldeviaColourTypes.SubmergedColour);
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Although this is an instance method, it disposes the static cache shared by all callers,
		/// and any pen already handed out becomes disposed.
		/// </summary>
		public void Dispose()
		{
			if (pens != null)
			{
				foreach (Pen p in pens.Values)
				{
					p.Dispose();
				}
				pens.Clear();
				pens = null;
			}
		}

		#endregion
	}

}
