namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen
{
    /// <summary>
    /// A sensor drawn at a monitoring point.
    /// </summary>
    public interface ISensorScreenObject : IConfigurationScreenObject
    {
    }
}
