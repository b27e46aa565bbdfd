using System;

namespace Taltezo.Services.Ais
{
	/// <summary>
    /// Contains a decoded VDL Message type 16.
	/// </summary>
	public class VdlMsg16 : AisMessage
	{
		#region #### Protected data ####

        /// <summary>
        /// Destination MMSI.
        /// </summary>
		private uint	destination_a;

        /// <summary>
        /// Destination MMSI.
        /// </summary>
        private uint	destination_b;

        /// <summary>
        /// Slot offset
        /// </summary>
        int offset_a = int.MinValue;

        /// <summary>
        /// Slot increment
        /// </summary>
        int increment_a = int.MinValue;

        /// <summary>
        /// Slot offset
        /// </summary>
        int offset_b = int.MinValue;

        /// <summary>
        /// Slot increment
        /// </summary>
        int increment_b = int.MinValue;

		#endregion

		#region #### Constructors ####

		/// <summary>
		/// Creator   
		/// </summary>
        public VdlMsg16(Nmea.NmeaSentence s)
		{
            // defined regardless of decoding/not
			SetCommonFields(s,16);
			// Decoding runs only for a complete sentence. Otherwise offsets and increments stay
			// int.MinValue and destinations stay 0.
			if(Complete)
				Decode();
		}

		#endregion

		#region #### Public Functions ####

        /// <summary>
        /// Restores the undecoded markers: int.MinValue for slot values and 0 for destinations.
        /// </summary>
        public override void Reset()
        {
            destination_a = 0;
            offset_a = int.MinValue;
            increment_a = int.MinValue;
            destination_b = 0;
            offset_b = int.MinValue;
            increment_b = int.MinValue;
        }
		#endregion

		#region #### Protected Functions ####

		/// <summary>
		/// Process the vdlmsg encoded message and extract data
		///  
		/// </summary>
		/// <returns>Boolean specifying if successfull or not</returns>
		protected override bool ProcessMessage()
		{
			// At least 12 bytes are needed for the first destination block. Every read resumes at
			// the bit position left in bab, so the calls must stay in this order.
			if(vdlmsg.Length < 12)
				return false;

			// local working variable
			VdlMessage.bitsandbytes	bab;
			// clear the variable before use
			bab	= new VdlMessage.bitsandbytes();

            // these variables are defined outside the structure
            GetVDLMsgID(ref bab);
            GetRepeatIndicator(ref bab);
            GetSourceMMSI(ref bab);
            // fetch spare bits
            GetSpare(ref bab, 2);
            this.destination_a = GetDestinationMMSI(ref bab);
            // 12 bits + 10 bits - 22 bits * 2 = 44 bits
            this.offset_a = GetOffset(ref bab);
            this.increment_a = GetIncrement(ref bab);
            // if the total length of message is more than 12 bytes
            // then there is more data to pick out
            if (vdlmsg.Length > 12)
            {
                // The second block is read only when more than 12 bytes are present. Otherwise the
                // Second properties keep their markers.
                this.destination_b = GetDestinationMMSI( ref bab );

                // 12 bits + 10 bits - 22 bits
                this.offset_b = GetOffset(ref bab);
                this.increment_b = GetIncrement(ref bab);
                // fetch spare bits
                GetSpare(ref bab, 4);
            }

			return true; 
		}

		#endregion

		#region #### Protected worker Functions ####

        protected uint GetDestinationMMSI(ref VdlMessage.bitsandbytes bab)
        {
            int num = 0;
            // uses 30 Bits data 
            bab = VdlMessage.breakbyte(this.vdlmsg, ref num, 0, 30, bab.ucCurrentPos, bab.ucCurrentByte);
            // A 30-bit field is at most 1,073,741,823, which fits in both int and uint.
            return (uint)num;
        }

        protected int GetOffset(ref VdlMessage.bitsandbytes bab)
        {
            int num = 0;
            // uses 12 Bits data 
            bab = VdlMessage.breakbyte(this.vdlmsg, ref num, 0, 12, bab.ucCurrentPos, bab.ucCurrentByte);
            // A 12-bit offset is at most 4095, and a 10-bit increment is at most 1023.
            return num;
        }

        protected int GetIncrement(ref VdlMessage.bitsandbytes bab)
        {
            int num = 0;
            // uses 10 Bits data 
            bab = VdlMessage.breakbyte(this.vdlmsg, ref num, 0, 10, bab.ucCurrentPos, bab.ucCurrentByte);
            return num;
        }


		#endregion

		#region #### Properties ####

        /// <summary>
        /// Destination MMSI 1. 
        /// </summary>
        public uint FirstDestinationMMSI
        {
            get { return destination_a; }
        }

        public int FirstSlotOffset
        {
            get { return offset_a; }
        }
        public int FirstIncrement
        {
            get { return increment_a; }
        }

        /// <summary>
        /// Destination MMSI 2. 
        /// </summary>
        public uint SeconDestinationMMSI
        {
            get { return destination_b; }
        }

        public int SecondSlotOffset
        {
            get { return offset_b; }
        }
        public int SecondIncrement
        {
            get { return increment_b; }
        }

		#endregion
	}
}
