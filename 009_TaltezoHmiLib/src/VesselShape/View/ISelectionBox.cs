using System.Drawing;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View {
	/// <summary>
	/// All geometry setters are write-only; the box exposes only drawing, hit-testing and its
	/// events.
	/// </summary>
	public interface ISelectionBox : ISelectionBoxEvents {
		PointF3D Location { set; }
		SizeF3D Size { set; }
		float Margin { set; }
		/// <summary>
		/// With this property it is possible to change whether the object can
		/// handle sizing or not. This could for example be used when viewing a
		/// vessel shape, where the user shouldn't be able to change the shape.
		/// </summary>
		bool SupportsSizing { set; }
		bool SupportsRotation { set; }
		bool SupportsMove { set; }
		void Draw(Graphics g, ViewMode viewMode);
		bool ContainsMouse(PointF3D mousePosition);
		void MouseOver(PointF3D mousePosition);
	}
}
