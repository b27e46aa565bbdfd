/*
 * Specializes the generic 2D configuration editor for equipment screen objects and turns its cache
 * off.
 */
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;

namespace Taltezo.ClientConfiguration.VesselConfiguration.View
{
    public class Vessel2dEditor : Configuration2dEditor<IEquipmentScreenObject>
    {
        public Vessel2dEditor()
        {
            // Set in the constructor, so caching is already off before any caller uses the editor.
            UseCache = false;
        }
    }
}
