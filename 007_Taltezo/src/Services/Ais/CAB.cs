using System;
using Taltezo.Services.Nmea;
using System.Text;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// Use this message to reset the Message Manager in the PLC, and reset channel transmission status
	/// to what is defined in the last successful BPA or RAS message.
	/// </summary>
	/// <remarks>
	/// CAB - Command Abort
	/// </remarks>
	public class CAB : AISMessageBase
	{
        /// <summary>
        /// Use this message to reset the Message Manager in the PLC, and reset channel transmission status
        /// to what is defined in the last successful BPA or RAS message.
        /// </summary>
        /// <remarks>CAB - Command Abort.</remarks>
        public CAB(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
		{
		}

        /// <summary>
        /// Use this message to reset the Message Manager in the PLC, and reset channel transmission status
        /// to what is defined in the last successful BPA or RAS message.
        /// </summary>
        /// <param name="sentence">AIS message in NMEA format.</param>
        /// <param name="senderId"></param>
        /// <remarks>CAB - Command Abort.</remarks>
        public CAB(string sentence, int senderId)
            : base(sentence, senderId)
		{
		}

		/// <summary>
		/// Channel A transmission control:
		///     0 = Normal transmission in percentage of available slots. 
		///     1 = Immediate transmission of all data (Use this setting between frames only).
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public OnOff ChannelATransmission { get; set; }

		/// <summary>
		/// Channel B transmission control:
		///     0 = Normal transmission in percentage of available slots. 
		///     1 = Immediate transmission of all data (Use this setting between frames only).
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public OnOff ChannelBTransmission { get; set; }

		/// <summary>
		/// Set this bit to force a PLC restart.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public bool Restart { get; set; }


		/// <summary>
		/// Set this bit if you would like the PLC to restore default values in parameterbank A. Transceiver must be restarted
		/// to activate the new bank A.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public bool Reset { get; set; }

        /// <summary>
        /// Returns <c>true</c> if sentence contains valid data.
        /// </summary>
        public override bool IsValid
        {
            // Always true; validity is enforced only by the exceptions thrown from SetData.
            get { return true; }
        }

        public override int NumberOfFieldsInMessage
        {
            get { return 5; }
        }

        protected override void SetData()
        {
            StringBuilder conversionErrors = new StringBuilder();
            // Five fields are expected and fields 2 to 5 are read, so a shorter sentence is
            // rejected here before any field is indexed.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
            {
                throw new Exception(string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));
            }
            // The two channel fields go through ConvertToType, so an unrecognised value is
            // collected as an error, unlike the two flags below.
            ChannelATransmission = ConvertToType<OnOff>(NmeaData[2], "ChannelATransmission", conversionErrors);
            ChannelBTransmission = ConvertToType<OnOff>(NmeaData[3], "ChannelBTransmission", conversionErrors);
            // Restart and Reset are true only for the exact text "1"; any other value, including
            // an empty field or "0", gives false and is never reported as a conversion error.
            Restart = NmeaData[4] == "1";
            Reset = NmeaData[5] == "1";
            // All four properties are already assigned when this throws, so a caller catching the
            // exception must not rely on them.
            if (conversionErrors.ToString() != "")
                throw new Exception("There were invalid values in the input. Details: " + conversionErrors);
        }
    }
}
