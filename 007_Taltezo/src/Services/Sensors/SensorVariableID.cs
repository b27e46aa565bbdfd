/*
 * Sensor variable identifiers stored as ushort, running without gaps from Off at 0 to AirHumidity
 * at 0x16, through angles, rates, accelerations, surge, sway and heave motion, inclination, yaw
 * and air readings.
 */
namespace Taltezo.Services.Sensors
{
	public enum SensorVariableID : ushort
	{
		Off						= 0x0000,
		Roll					= 0x0001,
		Pitch					= 0x0002,
		AngVelRoll				= 0x0003,
		AngVelPitch				= 0x0004,
		AngVelYaw				= 0x0005,
		AngAccRoll				= 0x0006,
		AngAccPitch				= 0x0007,
		AngAccYaw				= 0x0008,
		SurgeAcc				= 0x0009,
		SwayAcc					= 0x000A,
		HeaveAcc				= 0x000B,
		SurgeVel				= 0x000C,
		SwayVel					= 0x000D,
		HeaveVel				= 0x000E,
		SurgePos				= 0x000F,
		SwayPos					= 0x0010,
		HeavePos				= 0x0011,
		InclAng					= 0x0012,
		InclDir					= 0x0013,
		Yaw						= 0x0014,
		AirTemperature			= 0x0015,
		AirHumidity				= 0x0016
	}
}
