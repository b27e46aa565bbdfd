using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// Message id 20, Competitive Access Management
	/// </summary>
	public class VdlMsg20 : AisMessage
	{
		/// <summary>
		/// One reservation block: 12-bit offset, 4-bit slot count, 3-bit timeout and 11-bit
		/// increment, 30 bits in all.
		/// </summary>
		public struct SlotAllocation
		{
			public int Offset;
			public byte NumberOfSlots;
			public byte Timeout;
			public int Increment;

			public static SlotAllocation Empty
			{
				get
				{   
					SlotAllocation retAllocation;
					retAllocation.Offset = 0;
					retAllocation.NumberOfSlots  = 0;
					retAllocation.Timeout = 0;
					retAllocation.Increment = 0;

					return retAllocation;
				}
			}
		}

		private SlotAllocation[] alloc;




		#region constructor
		/// <summary>
		/// Reset is not called here, so alloc is null until ProcessMessage or Reset runs; decoding
		/// happens only once the sentence is complete.
		/// </summary>
		public VdlMsg20(NmeaSentence s)
			: base()
		{
			SetCommonFields(s, 20);
			if(Complete)
				Decode();
		}
		#endregion constructor

		
		#region message processing
		public override void Reset()
		{
			alloc = new SlotAllocation[4];
			for(int i=0;i<alloc.Length;i++)
				alloc[i] = SlotAllocation.Empty;
		}

		protected override bool ProcessMessage()
		{
			// Below 9 bytes there is no room for the header plus one full 30-bit allocation.
			if(vdlmsg.Length < 9)
				return false;
			
			VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes();

			GetVDLMsgID(ref bab);
			GetRepeatIndicator(ref bab);
			GetSourceMMSI (ref bab);

			// Two spare bits separate the source identifier from the first allocation and must be
			// consumed to keep the bit position aligned.
			GetSpare(ref bab, 2);
			alloc = new SlotAllocation[4];
			alloc[0] = GetAllocation(ref bab);

			// Bits left = total bits minus bits consumed; a further allocation is read only when
			// at least 30 remain. For example 9 bytes = 72 bits, 70 consumed after the first
			// block, 2 left, so slots 1 to 3 stay zero.
			if(vdlmsg.Length * 8 - (bab.ucCurrentByte * 8 + bab.ucCurrentPos) >= 30)
				alloc[1] = GetAllocation(ref bab);
			if(vdlmsg.Length * 8 - (bab.ucCurrentByte * 8 + bab.ucCurrentPos) >= 30)
				alloc[2] = GetAllocation(ref bab);
			if(vdlmsg.Length * 8 - (bab.ucCurrentByte * 8 + bab.ucCurrentPos) >= 30)
				alloc[3] = GetAllocation(ref bab);

			return true;
		}

		/// <summary>
		/// Gets the 12 least significant bits for the offset
		/// </summary>
		/// <param name="bab">current bit and byte position</param>
		/// <returns>the slot offset</returns>
		private int GetOffset(ref VdlMessage.bitsandbytes bab)
		{
			int offset = 0;
			bab = VdlMessage.breakbyte(vdlmsg, ref offset, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);
			return offset;
		}

		/// <summary>
		/// Four bits indicate how many slots are allocated. 0000, means that this frame is allocate one slot, 
        /// etc. 
		/// </summary>
		private byte GetNumberOfSlots(ref VdlMessage.bitsandbytes bab)
		{
			int slots = 0;
			bab = VdlMessage.breakbyte(vdlmsg, ref slots, 0, 4, bab.ucCurrentPos, bab.ucCurrentByte);
			// A 4-bit field is at most 15, so the modulo never changes the value and the byte
			// conversion cannot overflow.
			return Convert.ToByte(slots%0xff);
		}

		/// <summary>
		/// Three bits to indicate the timeout for this allocation. 000 means that the stations has to
        /// change this allocation in the next 2 minus (0+1) frames, 111 indicates 2 minutes.
        /// </summary>
		private byte GetTimeout(ref VdlMessage.bitsandbytes bab)
		{
			int timeout = 0;
			bab = VdlMessage.breakbyte(vdlmsg, ref timeout, 0, 3, bab.ucCurrentPos, bab.ucCurrentByte);
			return Convert.ToByte(timeout % 0xff);
		}

		private int GetIncrement(ref VdlMessage.bitsandbytes bab)
		{
			int increment = 0;
			bab = VdlMessage.breakbyte(vdlmsg, ref increment, 0, 11, bab.ucCurrentPos, bab.ucCurrentByte);
			return increment;
		}

		/// <summary>
		/// The field order offset, slots, timeout, increment matches the bit layout; reordering
		/// these calls shifts every later field.
		/// </summary>
		private SlotAllocation GetAllocation(ref VdlMessage.bitsandbytes bab)
		{
			SlotAllocation retAllocation = SlotAllocation.Empty;
			retAllocation.Offset = GetOffset(ref bab);
			retAllocation.NumberOfSlots = GetNumberOfSlots(ref bab);
			retAllocation.Timeout = GetTimeout(ref bab);
			retAllocation.Increment = GetIncrement(ref bab);

			return retAllocation;
		}	
		#endregion message processing

		/// <summary>
		/// Always four entries after decoding; unused entries equal SlotAllocation.Empty rather
		/// than being absent.
		/// </summary>
		public SlotAllocation[] Allocations
		{
			get
			{
				return alloc;
			}
		}
	}
}
