namespace Taltezo.Services.Sensors
{
	/// <summary>
	/// Enumeration of various units supported by sensors.
	/// These values correspond to the various unit-codes defined in the Mru protocol.
	/// By using these, we hope to make this class independent of the actual source of the value.
	/// </summary>
	public enum SensorUnits
	{
		//
		//  Special units
		//
										//  	Mru Unit 
		None				=	0x0000,	//	Not Defined			= 0x00
		/// <summary>
		/// The trailing comments give the matching MRU protocol unit codes. These codes differ from
		/// the enum values, for example Percent is 0x02 here and 0x20 in the protocol, so translate
		/// between the two and never cast.
		/// </summary>
		BitField			=	0x0001,	//	Bits and Bit Words	= 0x01
		//
		//  Basic units.
		//
		Percent				= 0x0002,	//	Percent				= 0x20
		/// <summary>
		/// Temperature in degrees Celsius.
		/// </summary>
		TempC				= 0x0003,	//	Degrees Celcus		= 0x21
		//
		//	Time
		//
		Second				= 0x0004,	//	Seconds				= 0x01
		/// <summary>
		/// Time units run from 0x04 to 0x07 here and map to protocol codes 0x01 to 0x04.
		/// </summary>
		Millisecond			= 0x0005,	//	Milliseconds(1/1000)= 0x02
		Nanosecond			= 0x0006,	//	Nanoseconds			= 0x03
		HundredMicrosecond	= 0x0007,	//	Hundred Microseconds= 0x04
		//
		//	Length
		//
		Meter				= 0x0008,	//	Meters				= 0x10

		//
		//	Velocity
		//
		MeterPerSecond		= 0x0009,	//	Meters per second 	= 0x11

		//
		//	Acceleration
		//
		MeterPerSecondSquared = 0x000A,	//	Meters per second 	= 0x12
										//
										//	Angle
										//
		Degree				= 0x000B,	//	Degree Positive Definited								= 0x30
		/// <summary>
		/// Angular units 0x0B to 0x10 map to protocol codes 0x30 to 0x35 in the same order.
		/// </summary>
		Radian				= 0x000C,	//	Radian Positive Definited								= 0x31
		DegreePerSecond		= 0x000D,	//	Degree/Second Positive Definited						= 0x32
		RadianPerSecond		= 0x000E,	//	Radian/Second Positive Definited						= 0x33
		DegreePerSecondSquared = 0x000F,	//	Degree/Second**2 Positive Definited						= 0x34
		RadianPerSecondSquared = 0x0010,	//	Radian/Second**2 Positive Definited						= 0x35
	}
}
