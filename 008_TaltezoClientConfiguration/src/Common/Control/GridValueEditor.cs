/*
 * Lets a caller hand a grid value editor the object it edits and a callback for accepted text.
 */
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.Control
{
    public delegate void EditorSuccess(string text, IConfigurationViewObject viewObject);

    public interface IGridValueEditor
    {
        IConfigurationViewObject ViewObject { set; }

        EditorSuccess Callback { set; }
    }

}
