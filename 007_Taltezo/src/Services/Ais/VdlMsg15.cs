using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// The interrogation message (VDLMsg15) is used by a base station to request
	/// information from a mobile station. The a message may contain up
	/// to two interrogations (requests). 
	/// </summary>
	public class VdlMsg15 : AisMessage
	{
		/// <summary>
		/// Internal field for the first destination station
		/// </summary>
		uint destinationid1;
		/// <summary>
		/// Internal field for the message ID of the first mobile station.
		/// </summary>
		byte msgid1_1;
		/// <summary>
		/// Internal field for the response slot offset for the
		/// response to the first interrogation.
		/// </summary>
		int offset1_1;
		/// <summary>
		/// Internal field for the second message ID of the first
		/// destination station.
		/// </summary>
		byte msgid1_2;
		/// <summary>
		/// Internal field for the response slot offset for the second
		/// interrogation to the first destination station.
		/// </summary>
		int offset1_2;
		/// <summary>
		/// Internal field for the MMSI of the second destination station
		/// (if two stations are interrogated).
		/// </summary>
		uint destinationid2;
		/// <summary>
		/// Internal field for the message ID of the second destination
		/// station.
		/// </summary>
		byte msgid2_1;
		/// <summary>
		/// Internal field for the response slot offset for the
		/// response to the interrogation of the second destination station (if two stations are interrogated).
		/// </summary>
		int offset2_1;

		/// <summary>
		/// Constructor of a VDLMsg15 from a 'raw' AIS sentence
		/// </summary>
		/// <remarks>
		/// Since a VDLMsg15 will normally only fit a single sentence (although
		/// there is room for two interrogations, these will be sent as two
		/// separate VDLMsg15's instead. (Therefore, if reconstructing an
		/// AIS message history, it is important to know that an AIS Msg 15
		/// should be interpreted as an addendum to the <i>previous</i> message
		/// from the source station).
		/// </remarks>
		/// <param name="s">An NmeaSentence instance containing an AIS sentence
		/// of type '!AIVDM' and in the format specified by the AIS standard.</param>
		public VdlMsg15(NmeaSentence s) : base()
		{
			// Stores the raw sentence and message type 15; decoding runs only once all parts of a
			// multi-part message have arrived, so a partial message leaves every field at its
			// reset value.
			SetCommonFields(s, 15);
			if (Complete)
				Decode();
		}

		/// <summary>
		/// Implementation of AisMessage abstract method
		/// </summary>
		public override void Reset()
		{
			destinationid1 = 0;
			msgid1_1 = 0;
			offset1_1 = 0;
			msgid1_2 = 0;
			offset1_2 = 0;
			destinationid2 = 0;
			msgid2_1 = 0;
			offset2_1 = 0;
		}

		/// <summary>
		/// Implementation of AisMessage abstract method.
		/// </summary>
		protected override bool ProcessMessage()
		{
			// Eleven bytes are the least needed to reach the first destination, message ID and
			// slot offset; a shorter payload yields no request at all.
			if (vdlmsg.Length < 11) // too little data to extract any requests
				return false;
			VdlMessage.bitsandbytes index = new VdlMessage.bitsandbytes();

			GetVDLMsgID(ref index);
			GetRepeatIndicator(ref index);
			GetSourceMMSI(ref index);
			// Two spare bits sit between the source MMSI and the first destination and must be
			// consumed so later fields stay aligned.
			GetSpare(ref index, 2);
			destinationid1 = GetDestinationMMSI(ref index);

			msgid1_1 = GetMessageID(ref index);
			offset1_1 = GetSlotOffset(ref index);
			// The second request to the first station is read only when the payload is at least 13
			// bytes, otherwise it stays zero.
			if (vdlmsg.Length >= 13)
			{
				GetSpare(ref index, 2);
				msgid1_2 = GetMessageID(ref index);
				offset1_2 = GetSlotOffset(ref index);
			}
			// The second station is read only when the payload exceeds 15 bytes, so a 14 or 15
			// byte payload never fills these fields.
			if (vdlmsg.Length > 15)
			{
				GetSpare(ref index, 2);
				destinationid2 = GetDestinationMMSI(ref index);
				msgid2_1 = GetMessageID(ref index);
				offset2_1 = GetSlotOffset(ref index);
			}
			return true;
		}

		/// <summary>
		/// Retrieves the MMSI of the destination station from the VDLMsg15
		/// </summary>
		/// <param name="bab">Internal bit-structure</param>
		/// <returns>MMSI of the destination station</returns>
		protected uint GetDestinationMMSI(ref VdlMessage.bitsandbytes bab)
		{
			int o = 0;
			// Reads 30 bits as an MMSI and advances the shared bit cursor; each getter must be
			// called in field order.
			bab = VdlMessage.breakbyte( vdlmsg, ref o, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte );
			return (uint)o;
		}

		/// <summary>
		/// Retrieves the message ID of a requested message
		/// </summary>
		/// <param name="bab">Internal bit-structure</param>
		/// <returns>A message ID representing a message an mobile station should send</returns>
		protected byte GetMessageID(ref VdlMessage.bitsandbytes bab)
		{
			int o = 0;
			bab = VdlMessage.breakbyte( vdlmsg, ref o, 0, 6, bab.ucCurrentPos, bab.ucCurrentByte );
			// The six-bit value is at most 63, so the modulo by 255 never changes it.
			return  (byte)(o % 0xff);
		}

		/// <summary>
		/// Retrieves the slot offset from the given message.
		/// </summary>
		/// <param name="bab">Internal bit-structure</param>
		/// <returns>A slot offset in time</returns>
		protected int GetSlotOffset(ref VdlMessage.bitsandbytes bab)
		{
			int o = 0;
			// Twelve bits give a slot offset from 0 to 4095.
			bab = VdlMessage.breakbyte(vdlmsg, ref o, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);
			return o;
		}

		/// <summary>
		/// Gets the MMSI of the target station of the
		/// first interrogation (or interrogations).
		/// </summary>
		/// <remarks>If messages are requested from the same mobile station,
		/// the same MMSI is repeated.</remarks>
		public uint FirstStationMMSI
		{
			get 
			{ 
				return destinationid1; 
			}
		}

		/// <summary>
		/// Gets the message ID of the first message requested from the
		/// first target station.
		/// </summary>
		public byte FirstRequestedMessageID
		{
			get 
			{ 
				return msgid1_1; 
			}
		}

		/// <summary>
		/// Gets the requested slot offset or first requested message from the
		/// first target station.
		/// </summary>
		public int FirstResponseSlotOffset
		{
			get 
			{ 
				return offset1_1; 
			}
		}

		/// <summary>
		/// Gets the message ID for the second requested message from
		/// the first target station.
		/// </summary>
		public byte SecondRequestedMessageID
		{
			get
			{
				return msgid1_2;
			}
		}

		/// <summary>
		/// Gets the requested slot offset in time for the second
		/// requested message from the first target station.
		/// </summary>
		public int SecondResponseSlotOffset
		{
			get
			{
				return offset1_2;
			}
		}

		/// <summary>
		/// Gets the MMSI of the second target station (if an interrogation
		/// of two stations has been requested).
		/// </summary>
		public uint SecondStationMMSI
		{
			get
			{
				return destinationid2;
			}
		}

		/// <summary>
		/// Gets the requested message to be sent by the second target station.
		/// </summary>
		public byte SecondStationMessageID
		{
			get
			{
				return msgid2_1;
			}
		}
			
		/// <summary>
		/// Gets the requested slot offset for the message sent by the second
		/// target station.
		/// </summary>
		public int SecondStationSlotOffset
		{
			get
			{
				return offset2_1;
			}
		}
	}
}
