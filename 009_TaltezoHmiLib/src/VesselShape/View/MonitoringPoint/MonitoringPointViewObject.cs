using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint
{
	/// <summary>
	/// This class defines a monitoring point
	/// </summary>
	public class MonitoringPointViewObject : BaseConfigurationViewObject, IMonitoringPointViewObject, IConfigurationViewObject, System.ICloneable
	{
		private float _magnification;
		/// <summary>
		/// The sensor that is attached to the monitoring point
		/// </summary>
		private ISensorViewObject _sensor;

#region Monitoring Point Attachment
		/// <summary>
		/// The monitoring point attachment.
		/// </summary>
		private IMonitoringPointAttachmentViewObject _attachment;
#endregion

#region .ctors and .dtors
		/// <summary>
		/// Initializes a new instance of the <see cref="MonitoringPointViewObject"/> class.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="name">The name.</param>
		/// <param name="sensor">The sensor.</param>
		public MonitoringPointViewObject(int id, string name, ISensorViewObject sensor)
			: this(id, name, PointF3D.Default, new SizeF3D(5f, 5f, 5f), sensor)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MonitoringPointViewObject"/> class.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="name">The name.</param>
		/// <param name="location">The location.</param>
		/// <param name="size">The size.</param>
		/// <param name="sensor">The sensor.</param>
		public MonitoringPointViewObject(int id, string name, PointF3D location, SizeF3D size, ISensorViewObject sensor)
			: base(id, name, location, size)
		{
			_sensor = sensor;
			// A new point always starts unmagnified, whichever constructor is used.
			_magnification = 1f;
		}

#endregion

#region System.ICloneable Members
		#region System.ICloneable Members Implementation
		/// <summary>
		/// Clones the value of this instance.
		/// </summary>
		/// <returns>A clone of this instance</returns>
		public override object Clone()
		{
			// The clone carries over only id, name, location, size and sensor, so it starts with
			// magnification 1 and no attachment.
			var clone = new MonitoringPointViewObject(Id, Name, Location, Size, Sensor);
			return clone;
		}
		#endregion // System.ICloneable Members Implementation

#endregion // System.ICloneable Members

#region Properties
		/// <summary>
		/// Gets the type of the monitoring point.
		/// </summary>
		/// <value>The type of the monitoring point.</value>
		public MonitoringPointType MonitoringPointType
		{
			// This type always reports the plain monitoring point kind.
			get { return MonitoringPointType.MonitoringPoint; }
		}

		/// <summary>
		/// Gets or sets the sensor.
		/// </summary>
		/// <value>The sensor.</value>
		public ISensorViewObject Sensor
		{
			get { return _sensor; }
			set { _sensor = value; }
		}

		/// <summary>
		/// Gets the attachment.
		/// </summary>
		/// <value>The attachment.</value>
		public IMonitoringPointAttachmentViewObject Attachment
		{
			get { return _attachment;}
		}

		/// <summary>
		/// Gets or sets the magnification.
		/// </summary>
		/// <value>The magnification.</value>
		public float Magnification
		{
			get { return _magnification; }
			set
			{
				if (_magnification != value)
				{
					_magnification = value;
				}
			}
		}
#endregion

#region Public Methods

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			// Only the attachment's contents are cleared; the attachment reference and the sensor
			// stay in place.
			if (_attachment != null)
			{
				_attachment.Clear();
			}
		}

		/// <summary>
		/// Adds the attachment.
		/// </summary>
		/// <param name="attachment">The attachment.</param>
		public void AddAttachment(IMonitoringPointAttachmentViewObject attachment)
		{
			// The first non-null attachment is kept for the life of the object, and later calls
			// are ignored without notice.
			if (_attachment == null)
			{
				_attachment = attachment;
			}
		}

		/// <summary>
		/// Updates the monitoring point
		/// </summary>
		public void Update(IMonitoringPointViewObject source)
		{
			// Id, magnification and attachment are left unchanged; only these four values are
			// copied from the source.
			this.Location = source.Location;
			this.Size = source.Size;
			this.Name = source.Name;
			this.Sensor = source.Sensor;
		}
#endregion
	}
}
