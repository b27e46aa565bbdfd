/*
 * Configuration of a radio link: type, monitoring point, frequency, slot, name and timeout, each
 * tracked per instance and stored in the link's own container. The vessel id is held by one lazily
 * created shared object, so every RadioLinkProperties instance reads and writes the same dirty
 * value. That value is stored in the external "Vcu" container, not the link's own. Load parses the
 * parameters, adds the vessel id, and sets the direction to In. Save writes back changed values
 * and then the vessel id, and each method ANDs the success flags. A type of None counts as
 * disabled.
 */
using System.Collections.Generic;
using System.Globalization;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    internal class RadioLinkProperties : SharedProperties
    {
        #region Types

        /// <summary>
        /// The numeric values match the stored strings "0", "1" and "2" produced and parsed by the
        /// conversion methods below.
        /// </summary>
        public enum ERadioLinkType
        {
            None    = 0,
            VCU     = 1,
            Other   = 2
        }

        private class RadioLinkSharedProperties
        {
            #region Constructors

            public RadioLinkSharedProperties()
            {
                _vesselID = new DirtyValue<int>();
            }
            #endregion

            #region properties

            public DirtyValue<int> VesselID
            {
                get
                {
                    return _vesselID;
                }
            }

            /// <summary>
            /// Created on first access and reused afterwards, which is why all radio links share
            /// one VesselID.
            /// </summary>
            public static RadioLinkSharedProperties Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        _instance = new RadioLinkSharedProperties();
                    }

                    return _instance;
                }
            }
            #endregion

            #region Methods

            /// <summary>
            /// Returns false when there is no "Vcu" container. Otherwise it returns the success
            /// reported by GetInteger, which falls back to 0.
            /// </summary>
            public bool LoadVesselID(IDictionary<string, IStorageContainer> externals)
            {
                bool success = false;
                IStorageContainer vcushared = FindVcuContainer(externals);

                if (vcushared != null)
                {
                    VesselID.InitialValue = vcushared.GetInteger("VesselId", 0, out success);
                }

                return success;
            }

            /// <summary>
            /// Does nothing and reports success when the vessel id is unchanged. When the id is
            /// changed but there is no "Vcu" container, it returns false.
            /// </summary>
            public bool SaveVesselID(IDictionary<string, IStorageContainer> externals)
            {
                if (VesselID.IsDirty)
                {
                    IStorageContainer vcushared = FindVcuContainer(externals);
                    return (vcushared != null && vcushared.SetInteger("VesselId", VesselID.Value));
                }
                else
                    return true;
            }

            /// <summary>
            /// Tolerates a null dictionary and a missing "Vcu" key, returning null in both cases.
            /// </summary>
            private static IStorageContainer FindVcuContainer(IDictionary<string, IStorageContainer> externals)
            {
                if (externals != null && externals.ContainsKey("Vcu"))
                {
                    return externals["Vcu"];
                }

                return null;
            }
            #endregion

            #region Data

            private readonly DirtyValue<int> _vesselID;
            private static RadioLinkSharedProperties _instance = null;
            #endregion
        }
        #endregion

        #region Constructors

        public RadioLinkProperties()
        {
            _measPoint = new DirtyValue<string>();
            _frequency = new DirtyValue<int>();
            _slotNumber = new DirtyValue<int>();
            _name = new DirtyValue<string>();
            _timeOut = new DirtyValue<int>();

            InitialType = ERadioLinkType.None;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Plain property, not dirty-tracked; Save instead decides whether to write it by comparing
        /// with the stored string.
        /// </summary>
        public ERadioLinkType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Shared through the singleton, so a change made through one radio link shows up in every
        /// other.
        /// </summary>
        public DirtyValue<int> VesselID
        {
            get { return RadioLinkSharedProperties.Instance.VesselID; }
        }

        public DirtyValue<string> MonitoringPoint
        {
            get { return _measPoint; }
        }

        public DirtyValue<int> Frequency
        {
            get { return _frequency; }
        }

        public DirtyValue<int> SlotNumber
        {
            get { return _slotNumber; }
        }

        /// <summary>
        /// A new list is built on each call, so callers cannot alter the offered slots, 2 and 8.
        /// </summary>
        public static ICollection<int> SlotNumbers
        {
            get
            {
                return new List<int> { 2, 8 };
            }
        }

        public DirtyValue<string> Name
        {
            get { return _name; }
        }

        public DirtyValue<int> TimeOut
        {
            get { return _timeOut; }
        }

        protected ERadioLinkType InitialType
        {
            get;
            set;
        }
        #endregion

        #region Overrides

        //Implementation of IConfigItemProperty
        public override bool IsDisabled
        {
            get
            {
                //Type of RadioLink can be changed to None to Disable component, so special implementation is needed.
                return (Type == ERadioLinkType.None || base.IsDisabled);
            }
        }

        //Overriding SharedProperties
        public override bool AllowUserEdit
        {
            get
            {
                return true;
            }
        }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            bool success = base.Load(container, externals, out error);

            foreach (IStorageParameter storageParameter in container.Parameters)
            {
                switch (storageParameter.Identifier)
                {
                    case "Type":
                        // Assigned directly, so an unknown or missing code leaves Type as None and
                        // the link reads as disabled.
                        Type = ParseRadioLinkType(storageParameter.Value.ToString());
                        break;
                    case "MonitoringPoint":
                        MonitoringPoint.InitialValue = storageParameter.Value.ToString();
                        break;
                    case "Frequency":
                        // Unparseable text becomes 0 through StringToInteger; the same applies to
                        // Slot and Timeout.
                        Frequency.InitialValue = StringToInteger(storageParameter.Value.ToString());
                        break;
                    case "Slot":
                        SlotNumber.InitialValue = StringToInteger(storageParameter.Value.ToString());
                        break;
                    case "Name":
                        Name.InitialValue = ValueToDisplay(storageParameter.Value.ToString());
                        break;
                    case "Timeout":
                        TimeOut.InitialValue = StringToInteger(storageParameter.Value.ToString());
                        break;
                }
            }

            // A missing "Vcu" container makes the whole load report failure even when every local
            // parameter was read.
            success &= RadioLinkSharedProperties.Instance.LoadVesselID(externals);

            // Set on every load, whatever the stored direction was.
            Direction = NetworkDirection.In;

            return success;
        }

        /// <summary>
        /// Type is written when it differs from the stored value. Other parameters are written only
        /// when dirty and different from the stored value. Name is the exception: it is written whenever dirty, through
        /// ValueToConfig.
        /// </summary>
        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // The base result is later ANDed with the vessel id save.
            bool success = base.Save(container, externals);

            foreach (IStorageParameter storageParameter in container.Parameters)
            {
                switch (storageParameter.Identifier)
                {
                    case "Type":
                        // Compares parsed values, not text. Stored "1" with Type Other writes "2".
                        // Stored "abc" parses as None, so with Type None nothing is written.
                        if (ParseRadioLinkType(storageParameter.Value.ToString()) != Type)
                        {
                            storageParameter.Value = ERadioLinkTypeToString(Type);
                        }
                        break;
                    case "MonitoringPoint":
                        if (MonitoringPoint.IsDirty && !ValueIsEqual<string>(storageParameter, MonitoringPoint.Value))
                        {
                            storageParameter.Value = MonitoringPoint.Value;
                            // Only MonitoringPoint and Name clear their dirty flags here;
                            // Frequency, Slot and Timeout keep theirs after being written.
                            MonitoringPoint.ResetDirtyFlag();
                        }
                        break;
                    case "Frequency":
                        if (Frequency.IsDirty && !ValueIsEqual<int>(storageParameter, Frequency.Value))
                        {
                            // Written in ENFormat.FrameworkCulture, the same culture
                            // StringToInteger parses with, so a saved number reads back unchanged.
                            storageParameter.Value = Frequency.Value.ToString(ENFormat.FrameworkCulture);
                        }
                        break;
                    case "Slot":
                        if (SlotNumber.IsDirty && !ValueIsEqual<int>(storageParameter, SlotNumber.Value))
                        {
                            storageParameter.Value = SlotNumber.Value.ToString(ENFormat.FrameworkCulture);
                        }
                        break;
                    case "Name":
                        if (Name.IsDirty)
                        {
                            storageParameter.Value = ValueToConfig(Name.Value);
                            Name.ResetDirtyFlag();
                        }
                        break;
                    case "Timeout":
                        if (TimeOut.IsDirty && !ValueIsEqual<int>(storageParameter, TimeOut.Value))
                        {
                            storageParameter.Value = TimeOut.Value.ToString(ENFormat.FrameworkCulture);
                        }
                        break;
                }
            }

            // The vessel id goes to the external container after all local parameters are written.
            success &= RadioLinkSharedProperties.Instance.SaveVesselID(externals);

            return success;
        }

        #endregion

        #region Static methods

        public static ERadioLinkType ParseRadioLinkType(string typeString)
        {
            // Case and surrounding spaces are ignored, so " 2 " gives Other. Any other text,
            // including "0" or "VCU", gives None.
            switch (typeString.ToLower().Trim())
            {
                case "1":
                    return ERadioLinkType.VCU;
                case "2":
                    return ERadioLinkType.Other;
                default:
                    return ERadioLinkType.None;
            }
        }

        /// <summary>
        /// Inverse of ParseRadioLinkType, so the codes round-trip; None and any unknown value give
        /// "0".
        /// </summary>
        public static string ERadioLinkTypeToString(ERadioLinkType type)
        {
            switch (type)
            {
                case ERadioLinkType.VCU:
                    return "1";
                case ERadioLinkType.Other:
                    return "2";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Display text only; these words are not what Save stores.
        /// </summary>
        public static string ERadioLinkTypeToFriendlyString(ERadioLinkType type)
        {
            switch (type)
            {
                case ERadioLinkType.VCU :
                    return "VCU";
                case ERadioLinkType.Other:
                    return "Other";
                default:
                    return "NONE";
            }
        }

        /// <summary>
        /// A failed parse leaves 0, so "12a" or an empty string becomes 0.
        /// </summary>
        private static int StringToInteger(string candidate)
        {
            int integer = 0;
            int.TryParse(candidate, NumberStyles.Integer, ENFormat.FrameworkCulture, out integer);
            return integer;
        }
        #endregion

        #region Fields
        private readonly DirtyValue<string> _measPoint;
        private readonly DirtyValue<int> _frequency;
        private readonly DirtyValue<int> _slotNumber;
        private readonly DirtyValue<string> _name;
        private readonly DirtyValue<int> _timeOut;
        #endregion
    }
}
