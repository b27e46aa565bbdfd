using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// An AIS 'Addressed Binary Message' (message ID 25).
	/// </summary>
	/// <remarks>Ref.: Specification For Data Communications in the Aeronautical Mobile VHF Band,
	///		Version 2.0, Amendment 1</remarks>
	public class VdlMsg25 : AisMessage
	{
		/// <summary>
		/// Internal value for whether the message is addressed or broadcasted.
		/// </summary>
		protected bool addressed;

		/// <summary>
		/// Internal value for whether the message is an application specific message
		/// with a designated application ID.
		/// </summary>
		protected bool uses_appid;

		/// <summary>
		/// If addressed, the value is the MMSI of the destination station.
		/// </summary>
		protected uint destination;

		/// <summary>
		/// If application specific, this value contain the designated 
		/// application ID for this message.
		/// </summary>
		protected ushort appid;

		/// <summary>
		/// The binary data payload. (If this value is empty, a binary message
		/// was of a zero data length.)
		/// </summary>
		protected byte[] bindata;

		/// <summary>
		/// Construct a message 25 (addressed binary data) from a 
		/// 'raw' AIS sentence.
		/// </summary>
		/// <param name="sentence">An NmeaSentence instance containing an AIS sentence
		/// of type '!AIVDM' and in the format specified by the AIS standard.</param>
		public VdlMsg25(NmeaSentence sentence) : base()
		{
			// Stores the raw sentence and type 25; decoding runs only when the message is
			// complete.
			SetCommonFields(sentence, 25);
			if (Complete)
				Decode();
		}

		/// <summary>
		/// Resets all properties to "zero" values.
		/// </summary>
		public override void Reset()
		{
			addressed = false;
			uses_appid = false;
			destination = 0;
			appid = 0;
			// The payload is reset to an empty array so BinaryData is never null.
			bindata = new byte[0];
		}

		/// <summary>
		/// Implementation of AisMessage.ProcessMessage().
		/// </summary>
		protected override bool ProcessMessage()
		{
			// Five bytes cover the fixed header fields up to the two flag bits.
			if (vdlmsg.Length < 5) // too little data for minimal message
				return false;

			VdlMessage.bitsandbytes index = new VdlMessage.bitsandbytes();
			
			GetVDLMsgID(ref index);
			GetRepeatIndicator(ref index);
			GetSourceMMSI(ref index);
			addressed = GetBoolean(ref index);
			uses_appid = GetBoolean(ref index);

			int len = 5;
			len += addressed? 4 : 0;
			len += uses_appid? 2 : 0;

			// The minimum length grows by four bytes with a destination and two with an
			// application ID, for example 11 bytes when both are present.
			if (vdlmsg.Length < 5 + (addressed? 4 : 0) + (uses_appid? 2 : 0) )
				return false; // not enough data to determine addressing properly
			
			if (addressed)
			{
				destination = GetDestinationMMSI(ref index);
				int spare = 0;
				index = VdlMessage.breakbyte(vdlmsg, ref spare, 0, 2, index.ucCurrentPos, index.ucCurrentByte);
			}

			if (uses_appid)
				appid = GetApplicationID(ref index);

			// Counts unread bits from the cursor; for a 12 byte payload with the cursor at byte 5
			// bit 0 this gives 56 bits.
			int bits_left = vdlmsg.Length*8 - 
				index.ucCurrentByte * 8 - index.ucCurrentPos;

			// Rounds up so a trailing partial byte still gets a slot, for example 20 bits give 3
			// bytes.
			bindata = new byte[bits_left / 8 + (bits_left % 8 == 0? 0 : 1)];
			int bytes_set = 0;
			int tmp = 0;
			
			while (bits_left > 0)
			{
				// The last read may take fewer than 8 bits, so the final byte then holds only
				// those bits.
				index = VdlMessage.breakbyte(vdlmsg, ref tmp, 0, (byte) Math.Min(bits_left, 8),
					index.ucCurrentPos, index.ucCurrentByte);
				bindata[bytes_set++] = (byte)tmp;
				bits_left -= 8;
			}

			return true;
		}

		/// <summary>
		/// Returns the value of a single-bit flag of the AIS message.
		/// </summary>
		/// <param name="bab">Internal bit-structure</param>
		protected bool GetBoolean(ref VdlMessage.bitsandbytes bab)
		{
			int i = 0;
			bab = VdlMessage.breakbyte( vdlmsg, ref i, 0, 1, bab.ucCurrentPos, bab.ucCurrentByte );
			return i == 1;
		}

		/// <summary>
		/// Retrieves the MMSI of the destination station from the message
		/// </summary>
		/// <param name="bab">Internal bit-structure</param>
		/// <returns>MMSI of the destination station</returns>
		protected uint GetDestinationMMSI(ref VdlMessage.bitsandbytes bab)
		{
			int o = 0;
			bab = VdlMessage.breakbyte( vdlmsg, ref o, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte );
			return (uint)o;			
		}

		/// <summary>
		/// Retrieves the application ID of the message. The application ID tells
		/// how the binary data field should be interpreted.
		/// </summary>
		/// <remarks>The Application ID is an 'Application Identifier 16 bit field'
		/// defined in DAC/FI. The application identifier is a 16 bit field
		/// constructed of a ten bit Designated Area Code (DAC) and a six bit Function 
		/// Identifier (FI) field.</remarks>
		/// <param name="bab">Internal bit-structure</param>
		protected ushort GetApplicationID(ref VdlMessage.bitsandbytes bab)
		{
			int o = 0;
			bab = VdlMessage.breakbyte( vdlmsg, ref o, 0, 16, bab.ucCurrentPos, bab.ucCurrentByte );
			return (ushort)o;
		}

		/// <summary>
		/// Gets whether message is addressed or broadcasted. If True,
		/// the 'DestinationMMSI'-property holds the MMSI of the destination
		/// station. Broadcasted messages are to be received by all stations within
		/// range.
		/// </summary>
		public bool AddressedMessage
		{
			get { return addressed; }
		}

		/// <summary>
		/// Gets whether this is an application specific message which uses
		/// the 'Application ID'-property to identify how the 'Binary Data'-property
		/// should be interpreted.
		/// </summary>
		public bool UsesApplicationID
		{
			get { return uses_appid; }
		}

		/// <summary>
		/// Gets the destination MMSI. Only valid if this is an addressed message.
		/// </summary>
		public uint DestinationMMSI
		{
			get { return destination; }
		}
			
		/// <summary>
		/// Gets the application ID. Only valid if this is an application specific
		/// message with a designated application ID.
		/// </summary>
		public ushort ApplicationID
		{
			get { return appid; }
		}

		/// <summary>
		/// Gets the binary data payload. If there is no data payload, then
		/// 'BinaryData' == an array of Bytes with Length 0 (not null).
		/// </summary>
		public byte[] BinaryData
		{
			get { return bindata; }
		}
	}

	/// <summary>
	/// An AIS 'Binary Addressed Message' (message ID 26).
	/// </summary>
	/// <remarks>Ref.: Specification For Data Communications in the Aeronautical Mobile VHF Band,
	///		Version 2.0, Amendment 1</remarks>
	public class VdlMsg26 : VdlMsg25
	{
		/// <summary>
		/// Internal value for whether the communications status field includes ITDMA sub-field or SOTDMA sub-field 
		/// </summary>
		bool itdma_info;

		/// <summary>
		/// Construct a message of 26 (addressed binary data) from a 
		/// 'raw' AIS sentence.
		/// </summary>
		public VdlMsg26(NmeaSentence sentence) : base(sentence) {}

		public override void Reset()
		{
			base.Reset();
			itdma_info = false;
		}
	
		protected override bool ProcessMessage()
		{
			VdlMessage.bitsandbytes index = new VdlMessage.bitsandbytes();

			GetVDLMsgID(ref index);
			GetRepeatIndicator(ref index);
			GetSourceMMSI(ref index);
			addressed = GetBoolean(ref index);
			uses_appid = GetBoolean(ref index);

			int len = 7;
			len += addressed? 4 : 0;
			len += uses_appid? 2 : 0;

			// Same minimum as message 25; the communication status field is checked separately
			// below.
			if (vdlmsg.Length < 5 + (addressed? 4 : 0) + (uses_appid? 2 : 0) )
				return false; // not enough data to determine addressing properly

			if (addressed)
			{
				destination = GetDestinationMMSI(ref index);
				int spare = 0;
				index = VdlMessage.breakbyte(vdlmsg, ref spare, 0, 2, index.ucCurrentPos, index.ucCurrentByte);
			}

			if (uses_appid)
				appid = GetApplicationID(ref index);

			// The trailing 20 bits are excluded from the payload so they can be read as
			// communication status afterwards.
			int bits_left = vdlmsg.Length * 8 - 
				index.ucCurrentByte * 8 - index.ucCurrentPos - 20; 
				//  The last 20 bits hold the communication status field in Msg26

			if (bits_left < 0)
				return false; // not enough data for the communication status field

			bindata = new byte[bits_left / 8 + (bits_left % 8 == 0? 0 : 1)];
			int bytes_set = 0;
			int tmp = 0;
			
			while (bits_left > 0)
			{
				index = VdlMessage.breakbyte(vdlmsg, ref tmp, 0, (byte) Math.Min(bits_left, 8),
					index.ucCurrentPos, index.ucCurrentByte);
				bindata[bytes_set++] = (byte)tmp;
				bits_left -= 8;
			}


			// Next is only used when continuning reading the communication status field
			
			itdma_info = GetBoolean(ref index);

			// Reads the rest of the status only for SOTDMA; the ITDMA sub-field is left unread.
			if (!itdma_info)
				GetCommState(ref index);

			return true;
		}

		/// <summary>
		/// Gets whether the communications status field includes ITDMA 
		/// sub-field or SOTDMA sub-field.
		/// </summary>
		public bool HasSOTDMAInfo
		{
			// True when the status flag bit was 0.
			get { return !itdma_info; }
		}
	}
}
