namespace Taltezo.Services.Ais
{
    using System;
    using System.Text;
    using Taltezo.Services.Nmea;

   

    /// <summary>
    /// Parses a 16-field sentence into the values below. SetData reads indices 2 through 15.
    /// </summary>
    public class SPO : AISMessageBase
    {


        public SPO(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
        { }

        public SPO(String sentence, int senderId)
            : base(sentence, senderId)
        { }



        #region Data members



        /// <summary>
        /// 1-2.  UID of the report
        /// </summary>

        public String Uid
        {
            get;
            set;
        }



        /// <summary>
        /// 3.
        /// </summary>
        public ChannelSelectionExt ChannelSelection
        {
            get;
            set;
        }

        /// <summary>
        /// 4.  Signal strength, in number of slots. In format 1
        /// </summary>
        public Output1 SignalStrength
        {
            get;
            set;
        }

        /// <summary>
        /// 5.
        /// </summary>
        public Output1 SlotNo
        {
            get;
            set;
        }

        /// <summary>
        /// 6.  Time of slot, used to correlate with GPS time. In format 1
        /// </summary>      
        public Output1 MessageTime
        {
            get;
            set;
        }

        /// <summary>
        /// 7.  C/N (signal to noise) ratio, in ?/32dB
        /// </summary>
        public Output1 SignalNoiseRatio
        {
            get;
            set;
        }

        /// <summary>
        /// 8.  Status
        /// </summary>
        public Output2 PrevChannelLoad
        {
            get;
            set;
        }
        /// <summary>
        /// 9.  Cumulative statistics, total number of messages (CRC Checked okay only)
        /// </summary>
        public Output2 NumMsgs
        {
            get;
            set;
        }

        /// <summary>
        /// 10. Forecasted channel load.
        /// </summary>
        public Output2 ForecastChannelLoad
        {
            get;
            set;
        }

        /// <summary>
        /// 11. Past minute, dBm range (212 to -98)
        /// </summary>
        public Output2 AverageNoiseLevel
        {
            get;
            set;
        }

        /// <summary>
        /// 12. Past minute, 8 range (207 to 34)
        /// </summary>
        public Output2 ReceivedSignalStrength
        {
            get;
            set;
        }

        /// <summary>
        /// 13. Report on past minute
        /// </summary>
        public OnOff VsiWithVdm
        {
            get;
            set;
        }

        /// <summary>
        /// 14.  Report on past minute
        /// </summary>
        public OnOff VsiWithVdo
        {
            get;
            set;
        }

        /// <summary>
        /// 15. FSR is given in each to set forecast algorithm. Load forecasting based on this report only. 
        /// </summary>
        public OnOff FsrEachFrame
        {
            get;
            set;
        }
        #endregion

        #region overrides
        /// <summary>
        /// Return true if the object is valid
        /// </summary>
        public override Boolean IsValid { get { return true; } }

        /// <summary>
        /// The total number of fields in this message
        /// </summary>
        public override int NumberOfFieldsInMessage
        {
            get { return 16; }
        }

        protected override void SetData()
        {
            // Conversion errors are collected here, so that one exception lists every bad field
            // instead of only the first.
            StringBuilder s = new StringBuilder();

            // An exact count is checked before any index is read, so no field access below can go
            // out of range.
            if (this.NmeaData.FieldCount != NumberOfFieldsInMessage)
                throw new Exception(String.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));

            Uid = NmeaData[2];
                      
            // "A" maps to 0, "B" to 1 and "E" to 2. Any other text, including empty or lowercase,
            // maps to 3.
            ChannelSelection = (ChannelSelectionExt)(NmeaData[3] == "A" ? 0 : NmeaData[3] == "B" ? 1 : NmeaData[3] == "E" ? 2 : 3);
                
            SignalStrength = ConvertToType<Output1>(NmeaData[4], "SignalStrength", s);

            // The label only appears in error text and need not match the property name.
            SlotNo = ConvertToType<Output1>(NmeaData[5], "FirstSlotNo", s);

            MessageTime = ConvertToType<Output1>(NmeaData[6], "MessageTime", s);

            SignalNoiseRatio = ConvertToType<Output1>(NmeaData[7], "SignalNoiseRatio", s);
            
            PrevChannelLoad = ConvertToType<Output2>(NmeaData[8], "PrevChannelLoad", s);

            NumMsgs = ConvertToType<Output2>(NmeaData[9], "NumberofMessagesBadCRC", s);

            ForecastChannelLoad = ConvertToType<Output2>(NmeaData[10], "ForecastChannelLoad", s);
            
            AverageNoiseLevel = ConvertToType<Output2>(NmeaData[11], "AverageNoiseLevel", s);
            
            ReceivedSignalStrength = ConvertToType<Output2>(NmeaData[12], "ReceivedSignalStrength", s);
            
            VsiWithVdm = ConvertToType<OnOff>(NmeaData[13], "VsiWithVdm", s);

            VsiWithVdo = ConvertToType<OnOff>(NmeaData[14], "VsiWithVdo", s);

            FsrEachFrame = ConvertToType<OnOff>(NmeaData[15], "FsrEachFrame", s);
           
            // This is thrown only after all fields are attempted, so properties that converted
            // successfully stay assigned.
            if (s.ToString() != "")
                throw new Exception("There were invalid values in the input. Details: " + s.ToString());

            
        }

        #endregion

    }
}
