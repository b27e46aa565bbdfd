/*
 * Defines the aid-to-navigation type codes 0 to 31. The members fall into groups: general and
 * light types, fixed beacons (9 to 19), floating marks (20 to 30) and a final light-vessel code.
 */
namespace Taltezo.Services.Ais	
{
	/// <summary>
	/// The values run without gaps from 0 to 31, and each is set explicitly. Keep the numbers as
	/// they are when renaming a member.
	/// </summary>
	public enum AisAtoNType
	{
		Default = 0,				//!< ATONTYPE_DEFAULT
		ReferencePoint = 1,			//!< ATONTYPE_REFERENCEPOINT
		RACON = 2,					//!< ATONTYPE_RACON
		OffShoreStructure = 3,		//!< ATONTYPE_OFFSHORESTRUCTURE
		Spare = 4,					//!< ATONTYPE_SPARE
		LightWithoutSectors = 5,	//!< ATONTYPE_LIGHT
		LightWithSectors = 6,		//!< ATONTYPE_LIGHT_WITH_SECTORS
		LeadingLightFront = 7,		//!< ATONTYPE_LEADING_LIGHT_FRONT
		LeadingLightRear = 8,		//!< ATONTYPE_LEADING_LIGHT_REAR
											
		/// <summary>
		/// The four cardinal beacons run N, E, S, W in value order. The floating marks at 20 to 23
		/// use the same order.
		/// </summary>
		BeaconCardinalN = 9,			//!< ATONTYPE_BEACON_NORTH
		BeaconCardinalE = 10,		//!< ATONTYPE_BEACON_EAST
		BeaconCardinalS = 11,		//!< ATONTYPE_BEACON_SOUTH
		BeaconCardinalW = 12,		//!< ATONTYPE_BEACON_WEST
		
		/// <summary>
		/// Each lateral and special beacon from 13 to 19 matches the floating mark eleven values
		/// higher. For example, 13 pairs with 24 and 19 pairs with 30.
		/// </summary>
		BeaconPortHand = 13,			//!< ATONTYPE_BEACON_PORT
		BeaconStarboardHand = 14,	//!< ATONTYPE_BEACON_STARBOARD
		BeaconPreferredChannelPortHand = 15,	//!< ATONTYPE_BEACON_PREFERREDCHANNEL_PORTHAND
		BeaconPreferredChannelStarboardHand = 16,	//!< ATONTYPE_BEACON_PREFERREDCHANNEL_STARBOARDHAND
		BeaconIsolatedDanger = 17,	//!< ATONTYPE_BEACON_ISOLATEDDANGER
		BeaconSafeWater = 18,		//!< ATONTYPE_BEACON_SAFEWATER
		BeaconSpecialMark = 19,		//!< ATONTYPE_BEACON_MANSPECIAL

		CardinalMarkN = 20,			//!< ATONTYPE_BUOY_NORTHCARDINAL
		CardinalMarkE = 21,			//!< ATONTYPE_BUOY_EASTCARDINAL
		CardinalMarkS = 22,			//!< ATONTYPE_BUOY_SOUTHCARDINAL
		CardinalMarkW = 23,			//!< ATONTYPE_BUOY_WESTCARDINAL
		PortHandMark = 24,			//!< ATONTYPE_BUOY_PORT
		StarboardHandMark = 25,		//!< ATONTYPE_BUOY_STARBOARD
		PreferredChannelPortHand = 26,		//!< ATONTYPE_BUOY_PREFERREDCHANNEL_PORTHAND
		PreferredChannelStarboardHand = 27,	//!< ATONTYPE_BUOY_PREFERREDCHANNEL_STARBOARDHAND
		IsolatedDanger = 28,		//!< ATONTYPE_BUOY_ISOLATEDDANGER
		SafeWater = 29,				//!< ATONTYPE_BUOY_SAFEWATER
		SpecialMark = 30,			//!< ATONTYPE_BUOY_MANSPECIAL
		
		/// <summary>
		/// This is the highest defined code. Check any value above 31 before casting it to this
		/// enum.
		/// </summary>
		LightVesselLANBY = 31		//!< ATONTYPE_LIGHTVESSEL_LANBY
	}
}
