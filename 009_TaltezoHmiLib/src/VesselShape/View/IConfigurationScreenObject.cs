using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View {
	// Implementations of this interface provides methods to present a view configuration object on a screen surface.
	public interface IConfigurationScreenObject : IDisposable {
		IConfigurationViewObject ViewObject { get; }
		/// <summary>
		/// Gets the double-based location. This is called the natural state.
		/// </summary>
		PointF3D Location { get; }
		/// <summary>
		/// Gets the double-based size. This is called the natural state.
		/// </summary>
		SizeF3D Size { get; }
		/// <summary>
		/// Gets the equipment/sensor direction
		/// </summary>
		float Direction { get; }
		string Name { get; set; }
		int Id { get; }
		bool Selected { get; set; }
		ISelectionBoxEvents Selection { get; }
		bool Selectable { get; }
		/// <summary>
		/// Gets the unit-specific bounding box, that is location and size of an object expressed with units of either
		/// pixels or meters.
		/// </summary>
		Region3D Bounds { get; }
		Region3D ToolBarBounds { get; }
		/// <summary>
		/// Sets the conversion delegate used for conversion from meters to pixels.
		/// </summary>
		ConfigurationDelegates.PixelConversion ConvertMetersToPixels { set; }
		/// <summary>
		/// Sets the conversion delegate used for conversion from pixels to meters.
		/// </summary>
		ConfigurationDelegates.PixelConversion ConvertPixelsToMeters { set; }
		bool DesignMode { get; set; }
		bool ShowToolBar { get; set; }
		bool UseCache { get; set; }

		void Update(PointF3D location, SizeF3D size, float direction, string name);
		/// <summary>
		/// Move, sizing and rotation each take a PointF3D delta, not an absolute value; even
		/// rotation is given as a point.
		/// </summary>
		void PerformMove(PointF3D delta);
		void PerformSizing(PointF3D delta);
		void PerformRotation(PointF3D delta);
		void UpdateCache();
		void Paint(ViewMode viewMode, Graphics g);
		bool MouseHitTest(PointF3D mousePoint);
		/// <summary>
		/// Takes the Windows Forms MouseButtons value, so button combinations arrive as flags.
		/// </summary>
		void CheckMouseOver(PointF3D mousePoint, MouseButtons button);
		void PerformToolBarAction(PointF3D mousePoint, MouseButtons button);
	}
}
