namespace Taltezo.Services.Sensors
{
	/// <summary>
	/// The kind of source a measurement sensor is (from its context name "motion", "nmea" or "prop").
	/// </summary>
	public enum SensorClass
	{
		Unknown = 0,
		Motion = 1,
		Nmea = 2,
		Prop = 3,
		/// <summary>
		/// The trusted sensors are the motion sensors.
		/// </summary>
		SENSOR_CLASS__TRUSTED = Motion,
		/// <summary>
		/// External sensors report over NMEA.
		/// </summary>
		EXTERNAL = Nmea
	}
}
