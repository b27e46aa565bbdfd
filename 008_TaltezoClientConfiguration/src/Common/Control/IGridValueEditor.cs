/*
 * Lets a grid cell editor receive the view object it edits and a callback for the finished text.
 */
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.Control
{
	public delegate void EditorSuccess(string text, IConfigurationViewObject viewObject);

	public interface IGridValueEditor
	{
        EditorSuccess Callback { set; }
		IConfigurationViewObject ViewObject { set; }
	}
}
