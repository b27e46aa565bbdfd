using System;
using Taltezo.Services.Nmea;
using System.Text;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// This message is transmitted by the AIS Message Scheduler or the AIS Virtual Buoy. 
	/// It contains real-time parameters (such as Maritime Mobile Service Identity, position, etc.) 
	/// needed for the transceiver PLC to transmit ASM.<br/>
	/// The M-block (Main block) message of the burst, carrying basic real-time parameters to the PLC. 
	/// Note that parameters contained in the M-block are 
	/// updated in the PLC for each burst, and remain stable until the next M-block is received. 
	/// Hence, if main AIS information is not intended to change in following burst 
	/// (e.g. at 10 s interval), the M-block is not necessary to transmit.
	/// </summary>
	/// <remarks>
	/// ACF is one of the region specific sentences, which mean that in some regions it my not be used.<br/>
	/// ACF – Aton Configure Extended<br/> 
	/// Message UID stands for Message Unique IDentifier, i.e. the first word in the 
	/// PGN or NMEA sentence, comprising field no. 1 (tag block) if any, and 
	/// field no. 2 (first field of the message.Sentence proper) excluding fill bits if any, i.e. 
	/// "!ABACF" for a sentence tag.
	/// </remarks>
    public class ACF : AISMessageBase
    {
		/// <summary>
		/// This message is transmitted by the AIS Message Scheduler or the AIS Virtual Buoy. 
		/// It contains real-time parameters (such as Maritime Mobile Service Identity, position, etc.) 
		/// needed for the transceiver PLC to transmit ASM.<br/>
		/// The M-block (Main block) message of the burst, carrying basic real-time parameters to the PLC. 
		/// Note that parameters contained in the M-block are 
		/// updated in the PLC for each burst, and remain stable until the next M-block is received. 
		/// Hence, if main AIS information is not intended to change in following burst 
		/// (e.g. at 10 s interval), the M-block is not necessary to transmit.
		/// </summary>
		/// <remarks>
		/// ACF is one of the region specific sentences, which mean that in some regions it my not be used.<br/>
		/// ACF – Aton Configure Extended<br/> 
		/// Message UID stands for Message Unique IDentifier, i.e. the first word in the 
		/// PGN or NMEA sentence, comprising field no. 1 (tagblock) if any, and 
		/// field no. 2 (first field of the sentece proper) excluding fill bits if any, i.e. 
		/// "!ABACF" for a sentence tag.
		/// </remarks>
		public ACF(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
		{
		}

		/// <summary>
		/// This message is transmitted by the AIS Message Scheduler or the AIS Virtual Buoy.
		/// It contains real-time parameters (such as Maritime Mobile Service Identity, position, etc.)
		/// needed for the transceiver PLC to transmit ASM.<br/>
		/// The M-block (Main block) message of the burst, carrying basic real-time parameters to the PLC. 
		/// Note that parameters contained in the M-block are 
		/// updated in the PLC for each burst, and remain stable until the next M-block is received. 
		/// Hence, if main AIS information is not intended to change in following burst 
		/// (e.g. at 10 s interval), the M-block is not necessary to transmit.
		/// </summary>
		/// <remarks>
		/// ACF is one of the region specific sentences, which mean that in some regions it my not be used.<br/>
		/// ACF – Aton Configure Extended<br/> 
		/// Message UID stands for Message Unique IDentifier, i.e. the first word in the 
		/// PGN or NMEA sentence, comprising field no. 1 (tagblock) if any, and 
		/// field no. 2 (first field of the sentece proper) excluding fill bits if any, i.e. 
		/// "!ABACF" for a sentence tag.
		/// </remarks>
		public ACF(string sentence, int senderId)
            : base(sentence, senderId)
		{
        }

        /// <summary>
        /// Constructs the message from the given talker id
        /// </summary>
        /// <param name="talker">Talker id used for message construction</param>
        /// <remarks>
        /// Use ToNMEAString to get the NMEA string
        /// </remarks>
        public ACF(string talker)
            : base(talker)
        {
            // The formatter is set here only; the string constructors take it from the parsed
            // sentence.
            NmeaData.SentenceFormatter = "ACF";
        }


		/// <summary>
		/// Maritime mobile service identity (supplied by national administration)
		/// </summary>
        public UInt32 MMSI { get; set; }

		/// <summary>
		/// Type of electronic position fixing device, nor present in AIS Rev 0 message
		/// </summary>
		public int EPFD { get; set; }

		/// <summary>
		/// Latitude in WGS84 datum: +/-SD DD with
		/// Sg indicating any character ‘+’ or ‘-‘
		/// SD N for ‘+’, or S for ‘-‘ (North or South hemispheres is assumed)
		/// DD degrees in the range &lt;0,90&gt;
		/// </summary>
		public double Latitude { get; set; }

		/// <summary>
		/// Longitude in WGS84 datum: +/-SD MM with
		/// Sg indicating any character ‘+’ or ‘-‘
		/// SD E for ‘+’, or W for ‘-' (East or West hemisphere is assumed)
		/// MM degrees in the range &lt;0,180&gt;
		/// </summary>
		public double Longitude { get; set; }

		/// <summary>
		/// True if the position in this burst is better than 10 m from real position.
		/// </summary>
		public bool HighAccuracy { get; set; }

		/// <summary>
		/// Receiver channel A, integer 0-90
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public int RxChannelA { get; set; }

		/// <summary>
		/// Transmitter channel A, integer 0-90
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public int TxChannelA { get; set; }

		/// <summary>
		/// Receiver channel B, integer 0-90
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public int RxChannelB { get; set; }


		/// <summary>
		/// Transmitter channel B, integer 0-90
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		public int TxChannelB { get; set; }

		/// <summary>
		/// Aid to navigtion type 0-31, defined in the AIS messages specification
		/// </summary>
		/// <remarks>Mandatory, was called help_flag in AIS Rev 0 message. See special definition
		/// for type of Aid to Navigation option codes.</remarks>
		public int AtonType { get; set; }

		/// <summary>
		/// Tru if the AIS aid is to be a virtual AIS aid to navigation.
		/// </summary>
		public bool IsVirtual { get; set; }

		/// <summary>
		/// Transmitter power level.
		/// </summary>
		public int PowerLevel { get; set; }


		/// <summary>
		/// Returns <c>true</c> if sentence contains valid data.
		/// </summary>
		public override bool IsValid
		{
			get { return true; }
		}

        /// <summary>
        /// Returns the expected number of fields in the message
        /// </summary>
        public override int NumberOfFieldsInMessage
        {
            get { return 16; }
        }

		/// <summary>
		/// Sets the internal members to the output from the service.
		/// </summary>
		protected override void SetData()
		{
			StringBuilder conversionErrors = new StringBuilder();
			if (NmeaData.FieldCount != NumberOfFieldsInMessage)
			{
				throw new Exception(
                        string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));
			}

			// This parser reads from field 1 while the other sentence types read from field 2, so
			// the field numbering here must stay in step with ToNMEAString.
			MMSI = ConvertToType<uint>(NmeaData[1], "MMSI", conversionErrors);

			EPFD = ConvertToType<int>(NmeaData[2], "EPFD", conversionErrors);

			Latitude = ConvertToType<double>(NmeaData[3], "Latitude", conversionErrors);
			// Only "S" negates the latitude; any other hemisphere text, including an empty field,
			// leaves it positive.
			if (NmeaData[4] == "S")
				Latitude = -Latitude;

			Longitude = ConvertToType<double>(NmeaData[5], "Longitude", conversionErrors);
			// Only "W" negates the longitude; any other text leaves it east and positive.
			if (NmeaData[6] == "W")
				Longitude = -Longitude;

			// HighAccuracy and IsVirtual are true only for the exact text "1"; any other value
			// gives false without a conversion error.
			HighAccuracy = NmeaData[7] == "1";

			// The receive channels sit in fields 8 and 9 and the transmit channels in 10 and 11,
			// so the order is not the order in which the properties are declared.
			RxChannelA = ConvertToType<int>(NmeaData[8], "RxChannelA", conversionErrors);

			RxChannelB = ConvertToType<int>(NmeaData[9], "RxChannelB", conversionErrors);

			TxChannelA = ConvertToType<int>(NmeaData[10], "TxChannelA", conversionErrors);

			TxChannelB = ConvertToType<int>(NmeaData[11], "TxChannelB", conversionErrors);

            PowerLevel = ConvertToType<int>(NmeaData[12], "PowerLevel", conversionErrors);

			AtonType = ConvertToType<int>(NmeaData[13], "AtonType", conversionErrors);

			IsVirtual = NmeaData[14] == "1";

			if (conversionErrors.ToString() != "")
				throw new Exception("There were invalid values in the input. Details: " + conversionErrors);
        }

        public string ToNMEAString()
        {
            // Fields are written by the same indices SetData reads from, so a sentence built here
            // parses back into the same properties.
            NmeaData[1] = MMSI.ToString();
            NmeaData[2] = EPFD.ToString();
            // The invariant culture format pads with zeros and always uses a dot as the decimal
            // separator; for example, 5.25 becomes "0005.2500".
            NmeaData[3] = Math.Abs(Latitude).ToString("0000.0000", ENFormat.FrameworkCulture);
            // A latitude of exactly zero is written as "S", because only a strictly positive value
            // gives "N".
            NmeaData[4] = Latitude > 0 ? "N" : "S";
            // Longitude gets one more integer digit than latitude; for example, 12.5 becomes
            // "00012.5000".
            NmeaData[5] = Math.Abs(Longitude).ToString("00000.0000", ENFormat.FrameworkCulture);
            // A longitude of exactly zero is written as "W"; parsing it back still gives zero, so
            // a round trip keeps the value.
            NmeaData[6] = Longitude > 0 ? "E" : "W";
            NmeaData[7] = HighAccuracy ? "1" : "0";
            NmeaData[8] = RxChannelA.ToString();
            NmeaData[9] = RxChannelB.ToString();
            NmeaData[10] = TxChannelA.ToString();
            NmeaData[11] = TxChannelB.ToString();
            NmeaData[12] = PowerLevel.ToString();
            NmeaData[13] = AtonType.ToString();
            NmeaData[14] = IsVirtual ? "1" : "0";
            // Field 15 is always set to "C"; SetData never reads it back.
            NmeaData[15] = "C";
            return NmeaData.Sentence;
        }

    }
}
