/*
 * Turns a monitoring point view object into its screen object. Only the plain MonitoringPoint type
 * is handled; any other type throws ArgumentException.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen
{
    public static class MonitoringPointScreenObjectFactory
    {
        public static IMonitoringPointScreenObject CreateMonitoringPoint(IMonitoringPointViewObject viewObject, bool designMode)
        {
            switch (viewObject.MonitoringPointType)
            {
                case MonitoringPointType.MonitoringPoint:
                    // The as cast yields null when the view object is not a
                    // MonitoringPointViewObject.
                    return new MonitoringPointScreenObject(viewObject as MonitoringPointViewObject) { DesignMode = designMode };
            }
            throw new System.ArgumentException("Type " + viewObject.MonitoringPointType.ToString() + " is not supported.");
        }
    }
}
