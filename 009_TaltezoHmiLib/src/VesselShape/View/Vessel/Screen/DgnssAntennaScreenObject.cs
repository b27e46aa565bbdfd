/*
 * Reuses GnssAntennaScreenObject's drawing unchanged for a DgnssAntennaViewObject.
 */
namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    class DgnssAntennaScreenObject : GnssAntennaScreenObject
    {
        public DgnssAntennaScreenObject(DgnssAntennaViewObject viewObject) : base(viewObject)
        {

        }
    }
}
