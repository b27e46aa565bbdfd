using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Taltezo.UI.Drawing
{
	/// <summary>
	/// Stateless helpers that turn a SymbolShape into a polygon, draw it, and convert shapes to and
	/// from their display and stored names.
	/// </summary>
	public class Shapes
	{
		/// <summary>
		/// Draws a shape in the given graphics using the given colours and size constraints
		/// </summary>
		/// <param name="shape">The shape to draw</param>
		/// <param name="g">The graphics object to draw in</param>
		/// <param name="outlineColor">The outline colour</param>
		/// <param name="fillColor">The fill colour</param>
		/// <param name="width">The maximum width of the shape</param>
		/// <param name="height">The maximum height of thre shape</param>
		/// <returns>The size of the drawn shape</returns>
		public static SizeF DrawShape(SymbolShape shape, Graphics g, Color outlineColor, Color fillColor, float width, float height)
		{
			// A pen width of 1 keeps the outline at one pixel when no pen width is given.
			return DrawShape(shape, g, outlineColor, fillColor, 1, width, height);
		}

		/// <summary>
		/// Draws a shape in the given graphics using the given colours and size constraints
		/// </summary>
		/// <param name="shape">The shape to draw</param>
		/// <param name="g">The graphics object to draw in</param>
		/// <param name="outlineColor">The outline colour</param>
		/// <param name="fillColor">The fill colour</param>
		/// <param name="penWidth">The width of the outline pen</param>
		/// <param name="width">The maximum width of the shape</param>
		/// <param name="height">The maximum height of thre shape</param>
		/// <returns>The size of the drawn shape</returns>
		public static SizeF DrawShape(SymbolShape shape, Graphics g, Color outlineColor, Color fillColor, int penWidth, float width, float height)
		{
			SizeF size = SizeF.Empty;
			// GetShape fills in the drawn size. That size can differ from the width and height
			// asked for: point-like shapes use a fixed 20 or 40, and AtoN and Buoy take their
			// height from the width.
			PointF[] pts = GetShape(shape, width, height, ref size);
			Brush b = new SolidBrush(fillColor);
			Pen p = new Pen(outlineColor);
			p.Width = penWidth;
			// The fill comes before the outline so the outline is not covered. An unknown shape
			// yields an empty array, and GDI+ throws on an empty polygon, so every shape that
			// reaches here needs a case in GetShape.
			g.FillPolygon(b, pts);
			g.DrawPolygon(p, pts);
			// Both objects are created in this call and owned by it, so they are disposed here. An
			// exception during drawing would skip these two lines.
			b.Dispose();
			p.Dispose();

			return size;
		}

		/// <summary>
		/// Gets the given shape constrained to the given size.
		/// </summary>
		/// <param name="ts">The shape to retrieve</param>
		/// <param name="width">The maximum width of the shape</param>
		/// <param name="length">The maximum length of the shape</param>
		/// <param name="size">The resulting actual size of the shape</param>
		/// <returns>The corners of the shape</returns>
		public static PointF[] GetShape(SymbolShape ts, float width, float length, ref SizeF size)
		{
			// Each template is in unscaled units. Its width is centred on x = 0, and y runs from 0
			// to the template length, so one scale factor per axis fits it to the requested box.
			PointF[] pts = null;
			float dx = 1.0f;
			float dy = 1.0f;

			switch (ts)
			{
				case SymbolShape.AtoN:
					// The template is copied before scaling. TransformPoints works in place, so
					// scaling the static array directly would distort every later call.
					pts = new PointF[aton.Length];
					aton.CopyTo(pts, 0);
					// The AtoN template is 20 units square, and the y scale uses width as well, so
					// the symbol stays square. With width 40 the scale is 2 on both axes, giving a
					// 40 by 40 outline, and length is ignored.
					dx = width / 20.0f;
					dy = width / 20.0f;
					size.Width = width;
					size.Height = width;
					break;

				case SymbolShape.Jackup_3_Leg:
					pts = new PointF[jackup_3_leg.Length];
					jackup_3_leg.CopyTo(pts, 0);
					// The jackup templates span x from -90 to 90 (180 units) and y from 0 to 205.
					// With width 36 and length 41 the scales are 0.2 and 0.2.
					dx = width / 180.0f;
					dy = length / 205.0f;
					size.Width = width;
					size.Height = length;
					break;

				case SymbolShape.Jackup_4_Leg:
					pts = new PointF[jackup_4_leg.Length];
					jackup_4_leg.CopyTo(pts, 0);
					dx = width / 180.0f;
					dy = length / 205.0f;
					size.Width = width;
					size.Height = length;
					break;

				case SymbolShape.Point:
					pts = new PointF[point.Length];
					point.CopyTo(pts, 0);
					// A scale of 1 keeps this shape at its fixed 20 by 20 template size whatever
					// size is requested. SymbolSupportsBounds returns false for this case for that
					// reason.
					dx = 1.0f;
					dy = 1.0f;
					size.Width = 20.0f;
					size.Height = 20.0f;
					break;

				case SymbolShape.Rig:
					pts = new PointF[rig.Length];
					rig.CopyTo(pts, 0);
					// The rig template spans 140 units across (-70 to 70) and 180 units along.
					dx = width / 140.0f;
					dy = length / 180.0f;
					size.Width = width;
					size.Height = length;
					break;

				case SymbolShape.Wellhead:
				case SymbolShape.Seatrack:
					pts = new PointF[wellhead.Length];
					// Seatrack shares the wellhead outline and its fixed, unscaled size.
					dx = 1.0f;
					dy = 1.0f;
					size.Width = 20.0f;
					size.Height = 20.0f;
					wellhead.CopyTo(pts, 0);
					break;

				case SymbolShape.Ship:
                case SymbolShape.Custom:
					// Custom is drawn with the ship outline. The ship template is 40 units wide
					// (-20 to 20) and 180 long. For example, width 10 and length 90 give scales of
					// 0.25 and 0.5.
					pts = new PointF[ship.Length];
					ship.CopyTo(pts, 0);
					dx = width / 40.0f;
					dy = length / 180.0f;
					size.Width = width;
					size.Height = length;
					break;

				case SymbolShape.Buoy:
					pts = new PointF[buoy.Length];
					buoy.CopyTo(pts, 0);
					dx = width / 20.0f;
					// The buoy is kept square from the width alone, in the same way as AtoN.
					dy = width / 20.0f;
					size.Width = width;
					size.Height = width;
					break;

				case SymbolShape.Rov:
					// ROV reuses the 20-unit point outline at scale 1, but reports a size of 40.
					// The returned size is therefore twice the drawn outline.
					pts = new PointF[point.Length];
					point.CopyTo(pts, 0);
					dx = 1.0f;
					dy = 1.0f;
					size.Width = 40.0f;
					size.Height = 40.0f;
					break;
					
				case SymbolShape.Transponder:
					pts = new PointF[point.Length];
					point.CopyTo(pts, 0);
					dx = 1.0f;
					dy = 1.0f;
					size.Width = 40.0f;
					size.Height = 40.0f;
					break;

				case SymbolShape.TriangleShape:
				case SymbolShape.TriangleShapeFilled:
				case SymbolShape.ArrowShape:
					// The compass own-ship symbols: templates 20 units wide (-10 to 10) and 100
					// long, bow at y = 0, scaled to the box asked for.
					PointF[] template = ts == SymbolShape.ArrowShape ? arrow : triangle;
					pts = new PointF[template.Length];
					template.CopyTo(pts, 0);
					dx = width / 20.0f;
					dy = length / 100.0f;
					size.Width = width;
					size.Height = length;
					break;

				case SymbolShape.GhostShape:
					// The ghost of the own ship is drawn with the ship outline.
					pts = new PointF[ship.Length];
					ship.CopyTo(pts, 0);
					dx = width / 40.0f;
					dy = length / 180.0f;
					size.Width = width;
					size.Height = length;
					break;

				default:
					// An unknown value gives an empty array and leaves size unchanged, which is
					// Empty when called from DrawShape.
					pts = new PointF[0];
					break;
			}

			// An empty array has nothing to scale. This check also skips creating the Matrix for
			// it.
			if (pts.Length > 0)
			{
				using (Matrix m = new Matrix())
				{
					m.Scale(dx, dy);
					m.TransformPoints(pts);
				}
			}

			return pts;
		}

		/// <summary>
		/// Gets the textual name of the given shape
		/// </summary>
		/// <param name="shape">The shape to get the name for</param>
		/// <returns>The name of the shape</returns>
		public static string SymbolShapeToString(SymbolShape shape)
		{
			// Returns the display name. Custom is shown as "Actual", and StringToSymbolShape does
			// not map "Actual" back, so it becomes Point. Stored values should use
			// SymbolShapeToDataString instead.
			switch (shape)
			{
				case SymbolShape.Jackup_3_Leg: return "Jackup (3 leg)";
				case SymbolShape.Jackup_4_Leg: return "Jackup (4 leg)";
				case SymbolShape.Point: return "Point";
				case SymbolShape.Rig: return "Rig";
				case SymbolShape.Ship: return "Ship";
				case SymbolShape.Wellhead: return "Wellhead";
				case SymbolShape.Seatrack: return "Seatrack";
				case SymbolShape.Buoy: return "Buoy";
				case SymbolShape.AtoN: return "AtoN";
				case SymbolShape.Custom: return "Actual";
				case SymbolShape.Rov: return "ROV";
				case SymbolShape.Transponder: return "Transponder";


				// special case
				default: return "Point";
			}
		}

		/// <summary>
		/// Gets the textual name of the given shape
		/// </summary>
		/// <param name="shape">The shape to get the name for</param>
		/// <returns>The name of the shape</returns>
		public static string SymbolShapeToDataString(SymbolShape shape)
		{
			// Returns the stored name. Each name here is matched again by StringToSymbolShape,
			// ignoring case, so stored values round-trip.
			switch (shape)
			{
				case SymbolShape.Jackup_3_Leg: return "Jackup_3_Leg";
				case SymbolShape.Jackup_4_Leg: return "Jackup_4_Leg";
				case SymbolShape.Point: return "Point";
				case SymbolShape.Rig: return "Rig";
				case SymbolShape.Ship: return "Ship";
				case SymbolShape.Wellhead: return "Wellhead";
				case SymbolShape.Seatrack: return "Seatrack";
				case SymbolShape.Buoy: return "Buoy";
				case SymbolShape.AtoN: return "AtoN";
				case SymbolShape.Custom: return "Custom";
				case SymbolShape.Rov: return "Rov";
				case SymbolShape.Transponder: return "Transponder";

				// special case
				default: return "Point";
			}
		}

		/// <summary>
		/// Gets the SymbolShape that matches the given name
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <returns>The resulting shape, or a point if not found</returns>
		public static SymbolShape StringToSymbolShape(string name)
		{
			// A null name gives Point, the same as an unknown name, so a missing value never
			// throws.
			if (name == null)
			{
				return SymbolShape.Point;
			}
			// Both the display form and the stored form of the jackup names are accepted. Any
			// other name is compared in lower case, so matching ignores case. ToLower uses the
			// current culture.
			if (name.ToLower().Equals("jackup (3 leg)"))
			{
				return SymbolShape.Jackup_3_Leg;
			}
			if (name.ToLower().Equals("jackup_3_leg"))
			{
				return SymbolShape.Jackup_3_Leg;
			}
			if (name.ToLower().Equals("jackup (4 leg)"))
			{
				return SymbolShape.Jackup_4_Leg;
			}
			if (name.ToLower().Equals("jackup_4_leg"))
			{
				return SymbolShape.Jackup_4_Leg;
			}
			if (name.ToLower().Equals("point"))
			{
				return SymbolShape.Point;
			}
			if (name.ToLower().Equals("rig"))
			{
				return SymbolShape.Rig;
			}
			if (name.ToLower().Equals("ship"))
			{
				return SymbolShape.Ship;
			}
			if (name.ToLower().Equals("wellhead"))
			{
				return SymbolShape.Wellhead;
			}
			if (name.ToLower().Equals("buoy"))
			{
				return SymbolShape.Buoy;
			}
			if (name.ToLower().Equals("aton"))
			{
				return SymbolShape.AtoN;
			}
			if (name.ToLower().Equals("seatrack"))
			{
				return SymbolShape.Seatrack;
			}
			if (name.ToLower().Equals("custom"))
			{
				return SymbolShape.Custom;
			}
			if (name.ToLower().Equals("rov"))
			{
				return SymbolShape.Rov;
			}
			if (name.ToLower().Equals("transponder"))
			{
				return SymbolShape.Transponder;
			}
			
			// Special case
			return SymbolShape.Point;
		}

		/// <summary>
		/// Returns true if the given shape can draw itself to the requested size or needs to draw a point.
		/// </summary>
		/// <param name="shape">The shape to draw</param>
		/// <returns>true if the requested size is supported</returns>
		public static bool SymbolSupportsBounds(SymbolShape shape)
		{
			// These shapes return false because GetShape draws them at a fixed scale of 1, so the
			// requested size has no effect.
			switch (shape)
			{
				case SymbolShape.Point:
				case SymbolShape.Wellhead:
				case SymbolShape.Seatrack:
					return false;
			}

			return true;
		}

		// simple point shape
		static PointF[] point =
			new PointF[] {
            new PointF(5, 0),
            new PointF(10, 5),
            new PointF(10, 15),
            new PointF(5, 20),
            new PointF(-5, 20),
            new PointF(-10, 15),
            new PointF(-10, 5),
            new PointF(-5, 0),
            new PointF(5, 0)};

		// wellhead shape (same as point)
		static PointF[] wellhead =
			new PointF[] {
            new PointF(5, 0),
            new PointF(10, 5),
            new PointF(10, 15),
            new PointF(5, 20),
            new PointF(-5, 20),
            new PointF(-10, 15),
            new PointF(-10, 5),
            new PointF(-5, 0),
            new PointF(5, 0)};

		// ship in coordinates
		private static PointF[] triangle =
			new PointF[] { new PointF(0f, 0f), new PointF(10f, 100f), new PointF(-10f, 100f) };

		private static PointF[] arrow =
			new PointF[] { new PointF(0f, 0f), new PointF(10f, 60f), new PointF(3f, 60f), new PointF(3f, 100f),
						   new PointF(-3f, 100f), new PointF(-3f, 60f), new PointF(-10f, 60f) };

		private static PointF[] ship =
			new PointF[]{
									new PointF(-2.5f, 0f),
									new PointF(-5.0f, 1.8f),
									new PointF(-8.0f, 4.8f),
									new PointF(-10.0f, 7.8f),
									new PointF(-13.0f, 13.8f),
									new PointF(-14.8f, 18.8f),
									new PointF(-16.5f, 23.8f),
									new PointF(-18.0f, 28.8f),
									new PointF(-19.0f, 32.8f),
									new PointF(-19.5f, 38.8f),
									new PointF(-20.0f, 43.8f),
									new PointF(-20.0f, 175f),
									new PointF(-19.8f, 176f),
									new PointF(-19.4f, 177f),
									new PointF(-18.75f, 178f),
									new PointF(-17.7f, 179f),
									new PointF(-17.0f, 179.5f),
									new PointF(-16.0f, 179.9f),
									new PointF(-15.0f, 180f),
									new PointF(0f, 180f),
									new PointF(15.0f, 180f),
									new PointF(16.0f, 179.9f),
									new PointF(17.0f, 179.5f),
									new PointF(17.7f, 179f),
									new PointF(18.75f, 178f),
									new PointF(19.4f, 177f),
									new PointF(19.8f, 176f),
									new PointF(20.0f, 175f),
									new PointF(20.0f, 43.8f),
									new PointF(19.5f, 38.8f),
									new PointF(19.0f, 32.8f),
									new PointF(18.0f, 28.8f),
									new PointF(16.5f, 23.8f),
									new PointF(14.8f, 18.8f),
									new PointF(13.0f, 13.8f),
									new PointF(10.0f, 7.8f),
									new PointF(8.0f, 4.8f),
									new PointF(5.0f, 1.8f),
									new PointF(2.5f, 0f),
									new PointF(-2.5f, 0f)			};

		// modu rig in coordinates
		private static PointF[] rig =
			new PointF[] {
									new PointF(-52.5f, 0f),
									new PointF(-55.0f, 1.8f),
									new PointF(-58.0f, 4.8f),
									new PointF(-60.0f, 7.8f),
									new PointF(-63.0f, 13.8f),
									new PointF(-64.8f, 18.8f),
									new PointF(-66.5f, 23.8f),
									new PointF(-68.0f, 28.8f),
									new PointF(-69.0f, 32.8f),
									new PointF(-69.5f, 38.8f),
									new PointF(-70.0f, 43.8f),
									new PointF(-70.0f, 175f),
									new PointF(-69.8f, 176f),
									new PointF(-69.4f, 177f),
									new PointF(-68.75f, 178f),
									new PointF(-67.7f, 179f),
									new PointF(-67.0f, 179.5f),
									new PointF(-66.0f, 179.9f),
									new PointF(-65.0f, 180f),
									new PointF(-50f, 180f),
									new PointF(-35.0f, 180f),
									new PointF(-34.0f, 179.9f),
									new PointF(-33.0f, 179.5f),
									new PointF(-32.3f, 179f),
									new PointF(-31.25f, 178f),
									new PointF(-30.6f, 177f),
									new PointF(-30.2f, 176f),
									new PointF(-30.0f, 175f),
									new PointF(-30.0f, 160.0f),
									new PointF(30.0f, 160.0f),
									new PointF(30.0f, 175f),
									new PointF(30.2f, 176f),
									new PointF(30.6f, 177f),
									new PointF(31.25f, 178f),
									new PointF(32.3f, 179f),
									new PointF(33.0f, 179.5f),
									new PointF(34.0f, 179.9f),
									new PointF(35.0f, 180f),
									new PointF(50f, 180f),
									new PointF(65.0f, 180f),
									new PointF(66.0f, 179.9f),
									new PointF(67.0f, 179.5f),
									new PointF(67.7f, 179f),
									new PointF(68.75f, 178f),
									new PointF(69.4f, 177f),
									new PointF(69.8f, 176f),
									new PointF(70.0f, 175f),
									new PointF(70.0f, 43.8f),
									new PointF(69.5f, 38.8f),
									new PointF(69.0f, 32.8f),
									new PointF(68.0f, 28.8f),
									new PointF(66.5f, 23.8f),
									new PointF(64.8f, 18.8f),
									new PointF(63.0f, 13.8f),
									new PointF(60.0f, 7.8f),
									new PointF(58.0f, 4.8f),
									new PointF(55.0f, 1.8f),
									new PointF(52.5f, 0f),
									new PointF(47.5f, 0f),
									new PointF(45.0f, 1.8f),
									new PointF(42.0f, 4.8f),
									new PointF(40.0f, 7.8f),
									new PointF(37.0f, 13.8f),
									new PointF(35.2f, 18.8f),
									new PointF(33.5f, 23.8f),
									new PointF(32.0f, 28.8f),
									new PointF(31.0f, 32.8f),
									new PointF(30.5f, 38.8f),
									new PointF(30.0f, 43.8f),
									new PointF(30.0f, 45.0f),
									new PointF(-30.0f, 45.0f),
									new PointF(-30.0f, 43.8f),
									new PointF(-30.5f, 38.8f),
									new PointF(-31.0f, 32.8f),
									new PointF(-32.0f, 28.8f),
									new PointF(-33.5f, 23.8f),
									new PointF(-35.2f, 18.8f),
									new PointF(-37.0f, 13.8f),
									new PointF(-40.0f, 7.8f),
									new PointF(-42.0f, 4.8f),
									new PointF(-45.0f, 1.8f),
									new PointF(-47.5f, 0f),
									new PointF(-52.5f, 0f)			};

		// jackup with 3 legs in coordinates
		private static PointF[] jackup_3_leg =
			new PointF[] {
									new PointF(0.0f, 0f),
									new PointF(25.0f, 10f),
									new PointF(90.0f, 130f),
									new PointF(90.0f, 160f),
									new PointF(70.0f, 180f),
									new PointF(25.0f, 180f),
									new PointF(25.0f, 200f),
									new PointF(20.0f, 200f),
									new PointF(20.0f, 205f),
									new PointF(-20.0f, 205f),
									new PointF(-20.0f, 200f),
									new PointF(-25.0f, 200f),
									new PointF(-25.0f, 180f),
									new PointF(-70.0f, 180f),
									new PointF(-90.0f, 160f),
									new PointF(-90.0f, 130f),
									new PointF(-25.0f, 10f),
									new PointF(0.0f, 0f)		};

		// jackup rig with 4 legs in coordinates
		private static PointF[] jackup_4_leg =
			new PointF[] {
									new PointF(0.0f, 0f),
									new PointF(70.0f, 0),
									new PointF(90.0f, 20),
									new PointF(90.0f, 160),
									new PointF(70.0f, 180),
									new PointF(25.0f, 180),
									new PointF(25.0f, 200),
									new PointF(20.0f, 200),
									new PointF(20.0f, 205),
									new PointF(-20.0f, 205),
									new PointF(-20.0f, 200),
									new PointF(-25.0f, 200),
									new PointF(-25.0f, 180),
									new PointF(-70.0f, 180),
									new PointF(-90.0f, 160),
									new PointF(-90.0f, 20),
									new PointF(-70.0f, 0),
									new PointF(0.0f, 0)		};

		// represent a base in coordinates
		private static PointF[] basestation =
			new PointF[] {
									new PointF(0.0f, 0f),
									new PointF(10.0f, 10.0f),
									new PointF(0.0f, 20.0f),
									new PointF(-10.0f, 10.0f),
									new PointF(0f, 0f)		};

		// represent a buoy in coordinates
		private static PointF[] buoy =
			new PointF[] {
            new PointF(0, 0),
            new PointF(10, 10),
            new PointF(10, 10),
            new PointF(10, 15),
            new PointF(5, 20),
            new PointF(-5, 20),
            new PointF(-10, 15),
            new PointF(-10, 10),
            new PointF(0, 0)			};

		// AtoN in coordinates
		private static PointF[] aton =
			new PointF[] {
            new PointF(5, 0),
            new PointF(10, 5),
            new PointF(10, 15),
            new PointF(5, 20),
            new PointF(-5, 20),
            new PointF(-10, 15),
            new PointF(-10, 5),
            new PointF(-5, 0),
            new PointF(0, 0),
            new PointF(10, 10),
            new PointF(0, 20),
            new PointF(-10, 10),
            new PointF(0, 0),
            new PointF(5, 0)			};

		// simple Spar Rig
		private static PointF[] sparRig =
			new PointF[] {
									new PointF(-5.0f, 0f),
									new PointF(0.0f, 5f),
									new PointF(0.0f, 10.0f),
									new PointF(25.0f, 10.0f),
									new PointF(25.0f, 15.0f),
									new PointF(30.0f, 15.0f),
									new PointF(30.0f, 45.0f),
									new PointF(25.0f, 45.0f),
									new PointF(25.0f, 55f),
									new PointF(30.0f, 55.0f),
									new PointF(30.0f, 70.0f),
									new PointF(-25.0f, 70.0f),
									new PointF(-25.0f, 45f),
									new PointF(-30.0f, 45.0f),
									new PointF(-30.0f, 25.0f),
									new PointF(-25.0f, 25.0f),
									new PointF(-25.0f, 5f),
									new PointF(-20.0f, 5.0f),
									new PointF(-20.0f, 0f),
									new PointF(-5.0f, 0f)			};
		
		// rig with derrick
		private static PointF[] derrickRig =
			new PointF[] {
									new PointF(0f, 0f),		// back of l
									new PointF(16.9f, 0f),	// end of arm 
									new PointF(16.9f, 48.7f),	// to derrick start of l socket
									new PointF(89.6f, 48.7f),	// to derrick connectuin of l socket
									new PointF(89.6f, 109.3f),	// to derrick end of l socket
									new PointF(101.6f, 109.3f),	// to bottom of stairs
									new PointF(101.6f, 132.6f),	// stairs part 1 over
									new PointF(89.6f, 132.6f),	// back of l part 1
									new PointF(89.6f, 150.3f),	// back of l part 2
									new PointF(101.6f, 156.6f),	// tip of noise part 1
									new PointF(101.6f, 166.5f),	// tip of noise part 2
									new PointF(93.1f, 166.5f),	// noise neck start of l
									new PointF(93.1f, 179.2f),	// noise contact
									new PointF(101.6f, 179.2f),	// noise end of l
									new PointF(101.6f, 260.0f),	// noize tip joint
									new PointF(13.4f, 260.0f),	// noise back end arm
									new PointF(13.4f, 280.0f),	// front end of derrick
									new PointF(-13.4f, 280.0f),	// back end of derrick
									new PointF(-13.4f, 260.0f),	// front end of stair end arm
									new PointF(-91.4f, 260f),	// back end of stair end arm
									new PointF(-91.4f, 179f),	// contact between stair and l
									new PointF(-101.6f, 175.5f),// back of stair part 1
									new PointF(-101.6f, 154f),	// back of stair part 2
									new PointF(-79.6f, 154f),	// tip of stairs part 2
									new PointF(-79.6f, 48.7f),	// tip of l start
									new PointF(-16.9f, 48.7f),	// tip of l front contact
									new PointF(-16.9f, 0f),	// back end of fat l
									new PointF(0f, 0f)		};
	}	// class Shapes
}
