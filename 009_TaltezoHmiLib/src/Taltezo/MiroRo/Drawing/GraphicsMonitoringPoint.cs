using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.Services.Conversion;
using Taltezo.UI.Drawing;

namespace Taltezo.MiroRo.Drawing
{
    /// <summary>
    /// Draws a monitoring point, with an optional label, on a map layer.
    /// </summary>
    public class GraphicsMonitoringPoint: IDisposable {
        /// <summary>
        /// The client region where the point is displayed.
        /// </summary>
		private RectangleF clientRectangle;
        /// <summary>
        /// The client region covered by the point.
        /// </summary>
		private Region clientRegion;
        /// <summary>
        /// The reference point this graphical point represents.
        /// </summary>
		private MonitoringPoint refpoint;
		private bool disposed;

		/// <summary>
		/// Class constructor.
		/// </summary>
        /// <param name="rp">The monitoring point this class represents graphically.</param>
        public GraphicsMonitoringPoint(MonitoringPoint rp) {
			refpoint = rp;
			clientRegion = new Region();
			clientRegion.MakeEmpty();
		}
		/// <summary>
		/// Finalizes the instance.
		/// </summary>
		~GraphicsMonitoringPoint() {
			Dispose(false);
		}

		#region Properties

		/// <summary>
		/// The monitoring point this class represents graphically.
		/// </summary>
		public MonitoringPoint ReferencePoint {
			get { return refpoint; }
		}
        /// <summary>
        /// The client region where the point is displayed.
        /// </summary>
        public RectangleF ClientRectangle {
			get { return clientRectangle; }
		}
        /// <summary>
        /// The client region covered by the point.
        /// </summary>
        public Region ClientRegion {
			get { return clientRegion; }
		}
        /// <summary>
        /// Determines if a point is inside the graphical part of the monitoring point.
        /// </summary>
        /// <param name="point">The candidate point.</param>
        /// <returns>True if the point is inside, false otherwise.</returns>
		public bool PointInsideRegion( Point point ) {
			return clientRegion.IsVisible(point);
		}
		#endregion

		#region Public methods

		/// <summary>
        /// Paints the graphical part of the monitoring point.
		/// </summary>
		/// <param name="context">The graphics object.</param>
		/// <param name="pt">The center of the point, in client coordinates.</param>
		/// <param name="selected">Is the point selected?</param>
		/// <param name="label">Should the label be shown?</param>
		/// <param name="heading">The current heading in radians.</param>
		public void Paint( LayerPaintContext context, PointF pt, bool selected, bool label, double heading ) {
			// The hit area is a 10 by 10 box centred on pt and is rebuilt on every paint, so
			// PointInsideRegion follows the last painted position. For example, pt (100, 50) gives
			// (95, 45) to (105, 55).
			clientRectangle = new RectangleF(pt.X-5,pt.Y-5,10,10);
			RectangleF bounds = clientRectangle;
			GraphicsPath gp = new GraphicsPath();
			gp.AddEllipse(bounds);
			// The old region is disposed before it is replaced, because each Region holds a GDI+
			// handle.
			clientRegion.Dispose();
			clientRegion = new Region(gp);
			gp.Dispose();
			if (selected) {
				context.Graphics.DrawEllipse(CaldeviaPens.ControlText, new RectangleF(bounds.X-3, bounds.Y-3, bounds.Width+6, bounds.Height+6));
			}
			context.Graphics.FillEllipse(CaldeviaBrushes.DarkDarkLine, bounds);

			if (label) {
				Pen p = new Pen(CaldeviaColours.GetColour(System.Drawing.Color.Black));
				SolidBrush tb = new SolidBrush(CaldeviaColours.GetColour(System.Drawing.Color.Black));
				SolidBrush sb = new SolidBrush(CaldeviaColours.GetColour(Color.FromArgb(128, Color.Silver)));
				SizeF sz = context.Graphics.MeasureString(refpoint.Name, CaldeviaFonts.TinyFont);
				// A NaN heading is treated as 0, so with no heading the label goes below and to
				// the left of the point.
				double angle = Units.RadToDeg(Units.NormalizeHeading(double.IsNaN(heading) ? 0 : heading));
				// create label rectangle
				RectangleF rect = RectangleF.Empty;
				PointF p2 = PointF.Empty;
				// The heading quadrant puts the label 20 px off the point. p2 is the label corner
				// nearest the point, and the leader line ends there.
				if (angle < 90) {
					rect = new RectangleF( new PointF(pt.X-20-sz.Width,pt.Y+20), sz );
					p2 = new PointF(rect.Right,rect.Top);
				} else if (angle < 180) {
					rect = new RectangleF( new PointF(pt.X-20-sz.Width,pt.Y-20), sz );
					p2 = new PointF(rect.Right,rect.Bottom);
				} else if (angle < 270) {
					rect = new RectangleF( new PointF(pt.X+20,pt.Y-20), sz );
					p2 = new PointF(rect.Left,rect.Bottom);
				} else {
					rect = new RectangleF( new PointF(pt.X+20,pt.Y+20), sz );
					p2 = new PointF(rect.Left,rect.Top);
				}
			
				// Draw label
				context.Graphics.DrawLine(p, pt, p2);
				context.Graphics.FillRectangle(sb, rect);
				context.Graphics.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
				context.Graphics.DrawString(refpoint.Name, CaldeviaFonts.TinyFont, tb, rect.X, rect.Y);

				p.Dispose();
				tb.Dispose();
				sb.Dispose();
			}
		}

		/// <summary>
		/// Resets the location and the region of the point.
		/// </summary>
		internal void ResetArea() {
			// The point no longer hits PointInsideRegion until it is painted again.
			clientRectangle = Rectangle.Empty;
			clientRegion.MakeEmpty();
		}
		#endregion

		#region IDisposable Interface
		/// <summary>
		/// Disposes the instance.
		/// </summary>
		public void Dispose(){
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the instance.
		/// </summary>
		/// <param name="disposing">True if method was called from an explicit call to Dispose
		/// - thus indicating that references to other objects can be freed.</param>
		protected virtual void Dispose(bool disposing){
			// A second Dispose, or the finalizer after Dispose, does nothing.
			if(!disposed){
				if(disposing){
					// The region is freed only on an explicit Dispose. The finalizer path must not
					// touch other managed objects.
					clientRegion.Dispose();
				}
				disposed = true;
			}
		}
		#endregion
	}
}
