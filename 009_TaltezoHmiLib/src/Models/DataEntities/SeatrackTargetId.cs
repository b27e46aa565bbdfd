namespace Taltezo.HmiLib.Models.DataEntities
{
    using Services;
    using Services.i18n;

    /// <summary>
    /// Unique id-format for Seatrack
    /// </summary>
    public class SeatrackTargetId : ITargetId
    {
        #region Private Constants

        private readonly uint _serial;

        // optional custom extension for id maintained elsewhere
        // i.e. it is not a property of navigation tracedata
        private string _logicalId;

        #endregion

        /// <summary>
        /// Constructs a new <see cref="SeatrackTargetId"/> instance.
        /// </summary>
        /// <param name="serial">Seatrack serial number</param>
        /// <param name="logicalId">Logical (configured) identification number for target</param>
        public SeatrackTargetId(uint serial, string logicalId)
        {
            _serial = serial;
            _logicalId = logicalId;
        }

        /// <summary>
        /// Constructs a new <see cref="SeatrackTargetId"/> instance.
        /// </summary>
        /// <param name="serial">Seatrack serial number</param>
        public SeatrackTargetId(uint serial)
        {
            _serial = serial;
            _logicalId = null;
        }

        public uint Id
        {
            get { return _serial; }
        }

        public bool IsValid
        {
            // Serial 0 marks an unset id.
            get { return _serial != 0; }
        }
        /// <summary>
        /// Optional Logical Id
        /// </summary>
        /// <remarks>
        /// This property is to hold the logical (configured) id for the target. The primary Id (Serial does not have this)
        /// Use this property to set up an expression, so the Id is fetched from the model behind.
        /// </remarks>
        public string LogicalId
        {
            get
            {
                return this._logicalId;
            }
            set
            {
                this._logicalId = value;
            }
        }

        public int CompareTo(ITargetId other)
        {
            if (Id < other.Id)
            {
                return -1;
            }

            if (Id == other.Id)
            {
                return 0;
            }

            return 1;
        }


        public bool Equals(ITargetId other)
        {
            SeatrackTargetId id = other as SeatrackTargetId;
            // Only the serial is compared; two ids with different LogicalId values are equal.
            return (id != null && Id == id.Id);
        }


        public override bool Equals(object obj)
        {
            return Equals(obj as SeatrackTargetId);
        }

        public override int GetHashCode()
        {
            return (int)Id;
        }

        public override string ToString()
        {
            // There is no Parse here to read this text back.
            return "Seatrack# " + Id.ToString(ENFormat.FrameworkCulture);
        }
    }
}
