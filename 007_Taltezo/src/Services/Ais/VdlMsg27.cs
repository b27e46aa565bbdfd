/*
 * Decodes a fixed-layout binary AIS message into navigational status, position, speed, course and
 * a position-currency flag. The message type defaults to 27. The constructor hands the sentence to
 * SetCommonFields and runs Decode only once every fragment is in. ProcessMessage reads the fields
 * one after another through one shared bit cursor, so each getter starts where the previous one
 * stopped. Reset returns the fields to placeholder values.
 */
using System;
using Taltezo.Services.Nmea;
using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Ais
{
	public class VdlMsg27:AisMessage
	{

		public enum GNSSPositionStatus { Current, NotCurrent}

		private AisNavigationalStatus navstatus = AisNavigationalStatus.Default;

		private Taltezo.Services.GeoLib.Geog gPos = new Taltezo.Services.GeoLib.Geog();
		private AisPositionAccuracy  positionAccuracy;
		private bool bRAIM = false;
		
		private double dSOG = double.NaN;
		private double dCOG=double.NaN;

		/// <summary>
		/// Until Reset or ProcessMessage assigns it, this holds Current, the first enum member.
		/// </summary>
		private GNSSPositionStatus positionStatus;

	
		#region Accessors and Properties
		public AisNavigationalStatus NavigationalStatus{	get{return navstatus;}}

		public Taltezo.Services.GeoLib.Geog Position{get{return gPos;}}

		public override AisPositionAccuracy  Accuracy
		{get{ return positionAccuracy; }}
		public double SOG{get{return dSOG;}}

		public double COG{get{return dCOG;}}

		public GNSSPositionStatus PositionStatus
		{
			get{ return positionStatus;}
		}

		#endregion

		
		public VdlMsg27(NmeaSentence s , int iType)
		{
			DecodeMessage(s , iType);
		}

		/// <summary>
		/// Same as the two-argument constructor with the type fixed to 27.
		/// </summary>
		public VdlMsg27(NmeaSentence s)
		{
			DecodeMessage(s , 27);
		}
		
		
		/// <summary>
		/// parses a binary message
		/// </summary>
		private void DecodeMessage(NmeaSentence s , int iType)
		{
			// Set common fields
			SetCommonFields(s , iType);

			// if all fragment are received decode content
			if(Complete)
			{
				Decode();
			}
		}



		/// <summary>
		/// Latitude 91 and longitude 181 lie outside the valid ranges, so they cannot pass for a
		/// real fix. They are stored as given, without DegToRad.
		/// </summary>
		public override void Reset()
		{
			// Unknown values, dummy position and undefined speed
			gPos.Latitude = 91;
			gPos.Longitude = 181;
			gPos.Altitude = 0;

			navstatus = AisNavigationalStatus.Default;

			dSOG = double.NaN;
			dCOG = double.NaN;
			positionStatus = GNSSPositionStatus.NotCurrent;

		}



		protected override bool ProcessMessage()
		{
			try
			{
				// bab holds the current byte and bit position. Each Get call takes it by ref and
				// moves it on, so the calls below must follow the order of the fields in the
				// message bits.
				VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();

				GetVDLMsgID(ref bab);			//6

				GetRepeatIndicator(ref bab);	//2,repeat

				GetSourceMMSI(ref bab);			//30,mmsi

				positionAccuracy = GetPositionAccuracy(ref bab);

				bRAIM = GetRAIM(ref bab);

				navstatus = GetNavigationalStatus(ref bab);

				// gPos becomes null when the decoded position fails Geog.IsValid.
				gPos = GetVDLPosition_27(ref bab);				//18, (long) 17;

				dSOG = GetSOG_27(ref bab);

				dCOG = GetCOG_27(ref bab);

				positionStatus = GetStatusOfCurrentPosition(ref bab);

				GetSpare(ref bab , 1); //1  //padding to even 6bit
			}
			catch(Exception)
			{
				// Any read failure makes the whole decode report false. Fields assigned before the
				// failure keep their new values.
				return false;
			}
			return true;
		}
		#region Accessor functions
		protected GNSSPositionStatus GetStatusOfCurrentPosition(ref VdlMessage.bitsandbytes bab)
		{
			int value = 0;
			bab = VdlMessage.breakbyte(vdlmsg, ref value , 0 , 1, bab.ucCurrentPos, bab.ucCurrentByte); 
			// A set bit means the position is not current, and zero means it is current.
			if(value!=0)
				return GNSSPositionStatus.NotCurrent;
			else
				return GNSSPositionStatus.Current;
		}

		protected double GetSOG_27(ref VdlMessage.bitsandbytes bab)
		{
			double sog;
			int value=0;

			bab = VdlMessage.breakbyte(vdlmsg, ref value , 0 , 6, bab.ucCurrentPos, bab.ucCurrentByte); 
			// This is a 6-bit field. 63 gives NaN, and every other value from 0 to 62 is taken as
			// knots and converted with Knots2mps.
			if (value==62)
			{
				sog = Taltezo.Services.Conversion.Units.Knots2mps(62);
			}
			else if(value==63)
			{
				sog = double.NaN;
			}
			else
			{
				sog = Taltezo.Services.Conversion.Units.Knots2mps((double)value);
			}

			return sog;
		}

		protected double GetCOG_27(ref VdlMessage.bitsandbytes bab)
		{
			double cog;
			int value=0;

			bab = VdlMessage.breakbyte(vdlmsg, ref value, 0 ,9, bab.ucCurrentPos, bab.ucCurrentByte); 

			// This is a 9-bit field in whole degrees. INVALID_HEADING_DEG is checked first, then
			// any value from 359 upward is clamped to 2π.
			if(value == INVALID_HEADING_DEG)
			{
				cog = double.NaN;
			}
			else if (value>=359)
			{
				cog = 2 * Math.PI;
			}
			else
			{
				cog = Taltezo.Services.Conversion.Units.DegToRad((double)value);
			}
			return cog;
		}

		protected Taltezo.Services.GeoLib.Geog GetVDLPosition_27(ref VdlMessage.bitsandbytes bab)
		{
			return GetVDLPosition_27(ref bab , vdlmsg);
		}

		protected Taltezo.Services.GeoLib.Geog GetVDLPosition_27(ref VdlMessage.bitsandbytes bab, byte[] data)
		{
			Taltezo.Services.GeoLib.Geog g = new Taltezo.Services.GeoLib.Geog();
			int value=0;

			// These out-of-range defaults stay whenever a decoded element is rejected.
			g.Latitude = Taltezo.Services.Conversion.Units.DegToRad(91);
			g.Longitude = Taltezo.Services.Conversion.Units.DegToRad(181);
			g.Altitude = 0;

			bab = VdlMessage.breakbyte(data, ref value , 0 , 18, bab.ucCurrentPos, bab.ucCurrentByte); 

			// The 18-bit longitude is two's complement. At 131072 or more the top bit is set, so
			// all higher bits are filled to make a negative int, e.g. 262143 becomes -1.
			if (value >=131072)
			{
				uint lat = (uint)(value | (uint.MaxValue - ((uint)0x0003FFFF)));
				value = BitConverter.ToInt32(BitConverter.GetBytes(lat),0);
			}

			double rad = VDLPosToRad_27(value , PositionElement.Longitude);

			// 7 is the out-of-range marker returned by VDLPosToRad_27, not a real radian value.
			if(rad != 7)
			{
				g.Longitude = rad;
			}

			value = 0;
			bab = VdlMessage.breakbyte(data, ref value , 0 , 17, bab.ucCurrentPos, bab.ucCurrentByte); 

			// The same sign extension applies to the 17-bit latitude: above 65535 the sign bit is
			// set, so 131071 becomes -1.
			if (value >65535)
			{
				uint lat = (uint)(value | (uint.MaxValue - ((uint)0x0001FFFF)));
				value = BitConverter.ToInt32(BitConverter.GetBytes(lat),0);
			}

			rad = VDLPosToRad_27(value , PositionElement.Latitude);

			if ( rad != 7 )
			{
				g.Latitude = rad;
			}

			if(Geog.IsValid(g))
				return g;
			else 
				return null;
		}
		#endregion	

		#region Extended Position conversion

		public double VDLPosToRad_27(int lVDLPos , PositionElement id)
		{
			
			// Raw units are 1/600 degree. For example, 36000 gives 60 degrees, which is within the
			// latitude limit of 90 and comes back as about 1.047 rad. Any other element gets a
			// limit of 0, so only a raw value of 0 passes.
			double anchor = (double)lVDLPos / 600.0;

			double maxValue;

			if(id == PositionElement.Latitude)
				maxValue = 90;
			else
				if(id == PositionElement.Longitude)
					maxValue = 180;
				else
					maxValue = 0;
			
			if(Math.Abs(anchor) <= maxValue)
				return Taltezo.Services.Conversion.Units.DegToRad(anchor);
			else
				return 7;
		}


		#endregion
	}
}
