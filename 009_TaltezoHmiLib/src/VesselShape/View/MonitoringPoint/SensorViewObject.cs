using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Sensors;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint
{
	/// <summary>
	/// A sensor (MRU or Seapath) that monitoring points can be attached to. It is chosen from a
	/// list by name and is not placed on the drawing itself.
	/// </summary>
	public class SensorViewObject : BaseConfigurationViewObject, ISensorViewObject
	{
		public SensorViewObject(int id, SensorType sensorType, IMUType mruType, string name, string dataSet)
			: base(id, name, PointF3D.Default, SizeF3D.Empty)
		{
			SensorType = sensorType;
			MruType = mruType;
			DataSet = dataSet;
		}

		public SensorType SensorType { get; private set; }

		public IMUType MruType { get; private set; }

		public string DataSet { get; private set; }

		public override object Clone()
		{
			return new SensorViewObject(Id, SensorType, MruType, Name, DataSet) { Location = Location, Size = Size };
		}
	}
}
