/*
 * Holds the editable settings of one DGNSS correction link and maps them between what the screen
 * shows and what the engine stores. Each setting sits in a DirtyValue, so Save writes back only
 * what changed. When the user picks a Source and Formats, change handlers turn them into the
 * engine-side Type, UseDataType and Supplier. Load does the reverse: once source, type and
 * use-data-type have all been read, they are converted back into a screen Source and Formats.
 * Static helpers turn the enums into stored number strings and display text. When the supplier is
 * the PETROBRAS entry, the link also claims a DGPS 464 radio through RadioManager; enabling the
 * link registers it and disabling releases it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using static Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation.CommunicationModel;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Settings of one DGNSS link. Screen-facing values are Source and Formats, and the
    /// engine-facing Type and UseDataType are derived from them.
    /// </summary>
    public class DgnssProperties : SharedProperties, ICloneable
    {
        #region Format enums

        /// <summary>
        /// Values are single bits so screen formats can be combined, e.g. RTCM2 | DEM3710 = 1 + 64
        /// = 65. The engine Type always holds a single value or NONE.
        /// </summary>
        [Flags]
        public enum EDGNSSType
        {
            /// <summary>
            /// A Formats value of NONE is what makes IsDisabled true for this link.
            /// </summary>
            NONE = 0,  // Port is disabled.
            RTCM2 = 1,
            CMR = 2,
            XPG2 = 4,
            AIS = 8,
            RTCM3 = 16,
            ULTRA = 32,
            DEM3710 = 64,
        }

        /// <summary>
        /// Sources of the DGNSS stream
        /// </summary>
        public enum EDGNSSSource
        {
            /// <summary>
            /// These numbers are not what gets stored: EDGNSSSourceToString writes GENERIC (2) as
            /// "0" and AIS (8) as "6", and ParseDGNSSSourceNumber reads them back.
            /// </summary>
            UNKNOWN = 0,
            NONE = 1,               // No DGNSS
            GENERIC = 2,            // Generic
            RECEIVER_3510_3610 = 3,
            RECEIVER_3710 = 4,
            VERIPOS = 5,
            IALA = 6,
            DGPS464 = 7,
            AIS = 8,
        }

        public enum ERollBytes
        {
            /// <summary>
            /// Returned by ParseERollBytesNumber and ParseERollBytes for text they do not
            /// recognise; both ToString helpers turn it into an empty string.
            /// </summary>
            _UNKNOWN = -1,
            LSB_FIRST = 0,
            MSB_FIRST = 1
        }

        public enum E6of8
        {
            /// <summary>
            /// Returned by both parsers for unrecognised text; E6of8ToString turns it into
            /// string.Empty.
            /// </summary>
            _UNKNOWN = -1,
            EIGHT_OF_EIGHT = 0,
            SIX_OF_EIGHT = 1
        }

        [Flags]
        public enum EUseDataType
        {
            /// <summary>
            /// CLOCK_ORBIT and RTCM are bits and combine to 0x03.
            /// </summary>
            NONE = 0x00,
            CLOCK_ORBIT = 0x01,
            RTCM = 0x02,
            /// <summary>
            /// A marker returned by ConvertDgnssGuiParamsToEngineParams meaning "leave UseDataType
            /// as it is"; _formats_ValueChanged checks for it before assigning.
            /// </summary>
            UNCHANGED = 0x1000
        }

        #endregion

        /// <summary>
        /// Load sets this when the Antenna parameter is not an integer, and Save writes
        /// NAVENGINE_NOT_DEFINED in its place.
        /// </summary>
        public const int NO_ANTENNA_ID = -1;

        private readonly DirtyValue<string> _name;
        private readonly DirtyValue<string> _supplier;
        private readonly DirtyValue<int> _timeout;
        private readonly DirtyValue<EDGNSSType> _formats;
        /// <summary>
        /// Engine Type captured by Load. Enable copies it into Formats to re-enable a link whose
        /// Formats is NONE.
        /// </summary>
        private EDGNSSType _initialType = EDGNSSType.NONE;
        private readonly DirtyValue<int> _ggaInterval;
        private readonly DirtyValue<bool> _shortRange;
        private readonly DirtyValue<bool> _linkConfiguresIalaReceiver;
        private readonly DirtyValue<int> _antennaID;
        private readonly DirtyValue<EDGNSSSource> _source;
        private readonly DirtyValue<EDGNSSType> _type;
        private readonly DirtyValue<EUseDataType> _useDataType;

        /// <summary>
        /// Positions in _dgnssRtcmSuppliers. The numbers must stay in step with the list order,
        /// because the conversion code indexes the list with them.
        /// </summary>
        private enum RtcmSupplierIndex
        {
            DRAMETIX = 0,
            IALA = 1,
            PETROBRAS = 2,
            TOPNAV = 3,
            VERIPOS = 4,
            OTHER = 5,
            NONE = 6
        }

        /// <summary>
        /// The order here is what RtcmSupplierIndex refers to; reordering entries changes which
        /// supplier name the conversions force.
        /// </summary>
        private static readonly List<string> _dgnssRtcmSuppliers = new List<string>
                 {
                     "DRAMETIX",
                     "IALA",
                     "PETROBRAS",
                     "TOPNAV",
                     "VERIPOS",
                     "OTHER",
                     "NONE"
                 };

        /// <summary>
        /// Standard suppliers of RTCM v2 streams
        /// </summary>
        public static ICollection<string> DGNSSRtcmSuppliers
        {
            // Returns the shared static list, so every instance sees the same entries.
            get { return _dgnssRtcmSuppliers; }
        }


        /// <summary>
        /// Empty constructor which initializes all properties to default values
        /// </summary>
        public DgnssProperties()
        {
            // Each value starts at its type's default. Handlers are attached so that a change to
            // Source or Formats recomputes the engine values, and a change to Supplier or Type
            // rechecks the DGPS 464 radio.
            _name = new DirtyValue<string>();

            _supplier = new DirtyValue<string>();
            _supplier.ValueChanged += OnUpdateDgps464RadioStatus;

            _timeout = new DirtyValue<int>();

            _formats = new DirtyValue<EDGNSSType>();
            _formats.ValueChanged += _formats_ValueChanged;

            _ggaInterval = new DirtyValue<int>();
            _shortRange = new DirtyValue<bool>();

            _linkConfiguresIalaReceiver = new DirtyValue<bool>();

            _antennaID = new DirtyValue<int>();

            _source = new DirtyValue<EDGNSSSource>();
            _source.ValueChanged += _source_ValueChanged;

            _type = new DirtyValue<EDGNSSType>();
            _type.ValueChanged += OnUpdateDgps464RadioStatus;

            _useDataType = new DirtyValue<EUseDataType>();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        protected DgnssProperties(DgnssProperties original)
            : base(original)
        {
            // Copies the current Value of each setting and attaches handlers bound to the new
            // instance. _initialType, _radio and RadioManager are not assigned here, so a clone
            // starts with no radio, no manager and NONE as its restorable type.
            _name = new DirtyValue<string>(original.Name.Value);

            _supplier = new DirtyValue<string>(original.Supplier.Value);
            _supplier.ValueChanged += OnUpdateDgps464RadioStatus;

            _timeout = new DirtyValue<int>(original.Timeout.Value);

            _formats = new DirtyValue<EDGNSSType>(original.Formats.Value);
            _formats.ValueChanged += _formats_ValueChanged;

            _ggaInterval = new DirtyValue<int>(original.GgaInterval.Value);
            _shortRange = new DirtyValue<bool>(original.ShortRange.Value);

            _linkConfiguresIalaReceiver = new DirtyValue<bool>(original.ConfiguresIALAReceiver.Value);

            _antennaID = new DirtyValue<int>(original.AntennaID.Value);

            _source = new DirtyValue<EDGNSSSource>(original.Source.Value);
            _source.ValueChanged += _source_ValueChanged;

            _type = new DirtyValue<EDGNSSType>(original.Type.Value);
            _type.ValueChanged += OnUpdateDgps464RadioStatus;

            _useDataType = new DirtyValue<EUseDataType>(original.UseDataType.Value);
        }

        /// <summary>
        /// Keeps Formats valid for the new source and then recomputes the engine values.
        /// </summary>
        private void _source_ValueChanged(object sender, EventArgs e)
        {
            // For RECEIVER_3710 and VERIPOS the multi-format choice is cleared. NONE is never
            // among their keys, so the next step selects the first listed key, RTCM2.
            if (SupportsMultipleFormats(Source.Value))
            {
                // Reset formats if multiple formats are supported
                Formats.Value = EDGNSSType.NONE;
            }

            // Example: switching to GENERIC while Formats is XPG2 finds XPG2 missing from {RTCM2,
            // RTCM3, CMR} and sets Formats to RTCM2. The list can never be empty: the default case
            // yields NONE, and RTCM2 is never filtered out.
            IDictionary<object, string> elements = GetDgnssFormatsBySource(Source.Value);
            // If new formats elements does not contain current statement, use first element as default
            if (!elements.ContainsKey(Formats.Value))
            {
                // reset formats now
                Formats.Value = (EDGNSSType)elements.Keys.First();
            }

            // Notify format value change - indirectly forces conversion and setting type and useDataType
            _formats_ValueChanged(sender, e);
        }

        /// <summary>
        /// Derives the engine Type, UseDataType and Supplier from the current Source, Formats and
        /// Supplier. The bool result of the conversion is ignored, so for an UNKNOWN source Type
        /// becomes NONE and Supplier stays as it was.
        /// </summary>
        private void _formats_ValueChanged(object sender, EventArgs e)
        {
            EDGNSSType type;
            EUseDataType useDataType;
            string supplier;
            ConvertDgnssGuiParamsToEngineParams(Source.Value, Formats.Value, Supplier.Value, out type, out useDataType, out supplier);

            // Assigning Type and Supplier goes through the values that OnUpdateDgps464RadioStatus
            // is subscribed to.
            Type.Value = type;
            // Only RECEIVER_3710 and VERIPOS produce a real use-data type; every other source
            // keeps whatever UseDataType Load read.
            if(useDataType != EUseDataType.UNCHANGED)
                UseDataType.Value = useDataType;
            Supplier.Value = supplier;
        }

        /// <summary>
        /// user definable DGNSS link name
        /// </summary>
        public DirtyValue<string> Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Property defining the supplier of the DGNSS RTCM stream.
        /// Choice is set up by RTCM_Suppliers.
        /// Enabled only if DGNSS type is RTCM2, called a Generic RTCM source.
        /// </summary>
        public DirtyValue<string> Supplier
        {
            get
            {
                return _supplier;
            }
        }

        /// <summary>
        /// Property defining the antenna ID selected for RTCM v3 stream
        /// Enabled only if DGNSS type is RTCM3.
        /// </summary>
        public DirtyValue<int> AntennaID
        {
            get
            {
                return _antennaID;
            }
        }


        /// <summary>
        /// Property defining the timeout for RTCM v3 stream (in "s").
        /// Enabled only if DGNSS type is RTCM3.
        /// </summary>
        public DirtyValue<int> Timeout
        {
            get
            {
                return _timeout;
            }
        }

        /// <summary>
        /// Property defining the format for the DGNSS stream.
        /// </summary>
        public DirtyValue<EDGNSSType> Formats
        {
            get
            {
                return _formats;
            }
        }

        /// <summary>
        /// Property defining the interval between GGA sentences being sent back to the base
        /// 0 means no GGA sentences are to be sent
        /// NOTE: the interval must be >= 0
        /// NOTE count in seconds
        /// </summary>
        public DirtyValue<int> GgaInterval
        {
            get
            {
                return _ggaInterval;
            }
        }

        /// <summary>
        /// Stored under the "ShortRange" parameter as a boolean string.
        /// </summary>
        public DirtyValue<bool> ShortRange { get { return _shortRange; } }

        /// <summary>
        /// Property defining the source of RTCM broadcast.
        /// </summary>
        public DirtyValue<EDGNSSSource> Source
        {
            get
            {
                return _source;
            }
        }


        /// <summary>
        /// Property defining the DGNSS type as understood by the engine.
        /// </summary>

        private DirtyValue<EDGNSSType> Type
        {
            get
            {
                // Written only by _formats_ValueChanged and Load. Save stores it with
                // EDGNSSTypeToString as a number from "1" to "7", or "0".
                return _type;
            }
        }


        /// <summary>
        /// Property defining which data types to be used in the DGNSS correction stream.
        /// </summary>

        private DirtyValue<EUseDataType> UseDataType
        {
            get
            {
                // Written by _formats_ValueChanged (unless the result is UNCHANGED) and by Load.
                // Saved through EUseDataTypeToString.
                return _useDataType;
            }
        }

        /// <summary>
        /// Property defining whether the IALA Generic Port will have this interface
        /// as its child
        /// </summary>
        private DirtyValue<bool> ConfiguresIALAReceiver
        {
            get
            {
                // Set from the port name in OnPortSetupChanged and read from the "IalaConfig"
                // parameter in Load.
                return _linkConfiguresIalaReceiver;
            }
        }

        /// <summary>
        /// The radio this link holds. RegisterWithRadio sets it and UnregisterRadio clears it, and
        /// both also update the radio's Link back-reference.
        /// </summary>
        private Dgps464Properties _radio;

        public Dgps464Properties Radio
        {
            get { return _radio; }
        }

        /// <summary>
        /// May be null. RegisterWithFirstAvailableRadio then skips registration.
        /// </summary>
        public IDgps464RadioManager RadioManager { get; set; }

        public override NetworkDirection Direction
        {
            get
            {
                // If GGA Interval is 0, we are in input mode.
                return (GgaInterval.Value > 0) ? NetworkDirection.InOut : NetworkDirection.In;
            }
        }

        /// <summary>
        /// True when Formats is NONE, even if the base class reports the link as enabled.
        /// </summary>
        public override bool IsDisabled
        {
            // override, because DGNSS does not have Enable/Disable parameter, it is tricked by setting formats to NONE
            get { return Formats.Value == EDGNSSType.NONE || base.IsDisabled; }
        }

        #region Conversion of parameters sent to/from GUI and to/from Engine

        /// <summary>
        /// Converts DNGSS GUI params to DGNSS engine params.
        /// </summary>
        /// <param name="sourceFromGui">Selected DGNSS source from GUI.</param>
        /// <param name="formatsFromGui">Selected DGNSS format(s) from GUI.</param>
        /// <param name="supplierFromGui">Selected DGNSS supplier from GUI.</param>
        /// <param name="formatToEngine">DGNSS Format as understood by the engine.</param>
        /// <param name="useDataTypeToEngine">Optional conversion result of use data type.</param>        
        /// <param name="supplierToEngine">Mapped DGNSS supplier to be sent to engine.</param>
        /// <returns>True if conversion is valid, false otherwise.</returns>
        private bool ConvertDgnssGuiParamsToEngineParams(EDGNSSSource sourceFromGui, EDGNSSType formatsFromGui,
                                                         string supplierFromGui
                                                         , out EDGNSSType formatToEngine
                                                         , out EUseDataType useDataTypeToEngine
                                                         , out string supplierToEngine
                                                         )
        {
            // Result init
            formatToEngine = EDGNSSType.NONE;
            // UNCHANGED stays for every source except RECEIVER_3710 and VERIPOS, so the caller
            // leaves UseDataType untouched.
            useDataTypeToEngine = EUseDataType.UNCHANGED;

            // by default use same supplier as in GUI
            supplierToEngine = supplierFromGui;

            // Example: VERIPOS with formats RTCM2 | ULTRA gives format ULTRA, use-data RTCM |
            // CLOCK_ORBIT and supplier "VERIPOS".
            switch (sourceFromGui)
            {
                // The first flag found wins, in the order RTCM2, RTCM3, CMR. For example, RTCM3 |
                // CMR gives RTCM3, and with none of them set the format stays NONE.
                case EDGNSSSource.GENERIC:
                    if ((formatsFromGui & EDGNSSType.RTCM2) == EDGNSSType.RTCM2)
                    {
                        formatToEngine = EDGNSSType.RTCM2;
                    }
                    else if ((formatsFromGui & EDGNSSType.RTCM3) == EDGNSSType.RTCM3)
                    {
                        formatToEngine = EDGNSSType.RTCM3;
                    }
                    else if ((formatsFromGui & EDGNSSType.CMR) == EDGNSSType.CMR)
                    {
                        formatToEngine = EDGNSSType.CMR;
                    }
                    break;

                // The engine takes DRAMETIX for this source whatever the screen supplier is.
                case EDGNSSSource.RECEIVER_3510_3610:
                    // Only one of RTCM2 and XPG2 is passed on, with RTCM2 preferred if both bits
                    // are set.
                    if ((formatsFromGui & EDGNSSType.RTCM2) == EDGNSSType.RTCM2)
                    {
                        formatToEngine = EDGNSSType.RTCM2;
                    }
                    else if ((formatsFromGui & EDGNSSType.XPG2) == EDGNSSType.XPG2)
                    {
                        formatToEngine = EDGNSSType.XPG2;
                    }

                    // Force supplier for NavEngine even if Generic
                    supplierToEngine = _dgnssRtcmSuppliers[(int)RtcmSupplierIndex.DRAMETIX];
                    break;

                case EDGNSSSource.RECEIVER_3710:
                    // combination Format/UseDataType/Supplier
                    formatToEngine = EDGNSSType.DEM3710;

                    // The engine format is fixed at DEM3710, and the screen bits pick the data
                    // used. Example: RTCM2 | DEM3710 (65) becomes RTCM | CLOCK_ORBIT (0x03), and
                    // RTCM2 alone becomes RTCM only.
                    useDataTypeToEngine = EUseDataType.NONE;
                    useDataTypeToEngine |= ((formatsFromGui & EDGNSSType.RTCM2) == EDGNSSType.RTCM2) ? EUseDataType.RTCM : 0;
                    useDataTypeToEngine |= ((formatsFromGui & EDGNSSType.DEM3710) == EDGNSSType.DEM3710) ? EUseDataType.CLOCK_ORBIT : 0;

                    supplierToEngine = _dgnssRtcmSuppliers[(int)RtcmSupplierIndex.DRAMETIX];

                    break;

                case EDGNSSSource.VERIPOS:
                    // combination Format/UseDataType/Supplier
                    formatToEngine = EDGNSSType.ULTRA;

                    // Same pattern as the 3710 case, with the ULTRA bit selecting clock/orbit
                    // data.
                    useDataTypeToEngine = EUseDataType.NONE;
                    useDataTypeToEngine |= ((formatsFromGui & EDGNSSType.RTCM2) == EDGNSSType.RTCM2) ? EUseDataType.RTCM : 0;
                    useDataTypeToEngine |= ((formatsFromGui & EDGNSSType.ULTRA) == EDGNSSType.ULTRA) ? EUseDataType.CLOCK_ORBIT : 0;

                    supplierToEngine = _dgnssRtcmSuppliers[(int)RtcmSupplierIndex.VERIPOS];

                    break;

                case EDGNSSSource.IALA:
                    // IALA always sends RTCM2, whatever formats are set.
                    formatToEngine = EDGNSSType.RTCM2;

                    supplierToEngine = _dgnssRtcmSuppliers[(int)RtcmSupplierIndex.IALA];
                    break;

                case EDGNSSSource.DGPS464:

                    // PETROBRAS is the supplier SupportsDgps464 checks for, so picking this source
                    // makes the link eligible for a radio.
                    supplierToEngine = _dgnssRtcmSuppliers[(int)RtcmSupplierIndex.PETROBRAS];

                    if ((formatsFromGui & EDGNSSType.RTCM2) == EDGNSSType.RTCM2)
                    {
                        formatToEngine = EDGNSSType.RTCM2;
                    }
                    else if ((formatsFromGui & EDGNSSType.RTCM3) == EDGNSSType.RTCM3)
                    {
                        formatToEngine = EDGNSSType.RTCM3;
                    }
                    else if ((formatsFromGui & EDGNSSType.CMR) == EDGNSSType.CMR)
                    {
                        formatToEngine = EDGNSSType.CMR;
                    }
                    break;

                // AIS produces no engine format and an empty supplier.
                case EDGNSSSource.AIS:
                    formatToEngine = EDGNSSType.NONE;
                    supplierToEngine = string.Empty;
                    break;

                // NONE leaves the defaults (format NONE, supplier unchanged) but still counts as a
                // valid conversion.
                case EDGNSSSource.NONE: // No dgnss
                    break;

                default:
                    // Only UNKNOWN reaches this branch; the outputs keep their initial values.
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Converts DGNSS engine params to DGPS GUI params.
        /// </summary>
        /// <param name="sourceFromEngine">Selected DGNSS source from engine.</param>
        /// <param name="typeFromEngine">Selected DGNSS class type from engine.</param>        
        /// <param name="useDataTypeFromEngine">Selected use data type from engine. Optional.</param>
        /// <param name="formatsToGui"> DGNSS Format as understood by the GUI (from drop down list).</param>
        /// <param name="sourceToGui">Optional conversion result of supplier. Already set by using <code>sourceFromEngine</code></param>
        /// <returns>True if conversion is valid, false otherwise.</returns>
        private bool ConvertDgnssEngineParamsToGuiParams(EDGNSSSource sourceFromEngine, EDGNSSType typeFromEngine,
                                                        EUseDataType useDataTypeFromEngine
                                                        , out EDGNSSType formatsToGui
                                                        , out EDGNSSSource sourceToGui)
        {

            // Result init
            formatsToGui = EDGNSSType.NONE;
            // The source comes back unchanged unless a stored type shows it belongs to a receiver
            // family.
            sourceToGui = sourceFromEngine;

            switch (sourceFromEngine)
            {
                // Stored data can hold a GENERIC source with a receiver-specific type. Those types
                // move the source to the matching receiver so the screen shows a format that
                // source lists.
                case EDGNSSSource.GENERIC:
                    switch (typeFromEngine)
                    {
                        case EDGNSSType.RTCM2:
                        case EDGNSSType.RTCM3:
                        case EDGNSSType.CMR:
                            formatsToGui = typeFromEngine;
                            break;

                        case EDGNSSType.XPG2:
                            sourceToGui = EDGNSSSource.RECEIVER_3510_3610;
                            formatsToGui = typeFromEngine;
                            break;

                        case EDGNSSType.ULTRA:
                            // Example: ULTRA with CLOCK_ORBIT | RTCM gives formats RTCM2 | ULTRA
                            // (33) under VERIPOS. An unmatched use-data type, such as NONE, leaves
                            // formats at NONE.
                            switch (useDataTypeFromEngine)
                            {
                                case EUseDataType.CLOCK_ORBIT | EUseDataType.RTCM:
                                    formatsToGui = EDGNSSType.RTCM2 | EDGNSSType.ULTRA;
                                    break;
                                case EUseDataType.RTCM:
                                    formatsToGui = EDGNSSType.RTCM2;
                                    break;
                                case EUseDataType.CLOCK_ORBIT:
                                    formatsToGui = EDGNSSType.ULTRA;
                                    break;
                                default:
                                    formatsToGui = EDGNSSType.NONE;
                                    break;
                            }

                            sourceToGui = EDGNSSSource.VERIPOS;
                            break;

                        // Unlike ULTRA, this path ignores the use-data type and always shows the
                        // DEM3710 format alone.
                        case EDGNSSType.DEM3710:
                            sourceToGui = EDGNSSSource.RECEIVER_3710;
                            formatsToGui = typeFromEngine;
                            break;

                        default:
                            formatsToGui = EDGNSSType.NONE;
                            break;
                    }
                    break;

                case EDGNSSSource.RECEIVER_3510_3610:
                    // Any other type leaves formats at NONE and still returns true.
                    if (typeFromEngine == EDGNSSType.RTCM2 || typeFromEngine == EDGNSSType.XPG2)
                    {
                        formatsToGui = typeFromEngine;
                    }
                    break;

                case EDGNSSSource.RECEIVER_3710:
                    // combination Format/UseDataType/Supplier
                    if (typeFromEngine == EDGNSSType.DEM3710)
                    {
                        switch (useDataTypeFromEngine)
                        {
                            case EUseDataType.CLOCK_ORBIT | EUseDataType.RTCM:
                                // Inverse of the 3710 branch in
                                // ConvertDgnssGuiParamsToEngineParams: 0x03 becomes 65.
                                formatsToGui = EDGNSSType.RTCM2 | EDGNSSType.DEM3710;
                                break;
                            case EUseDataType.RTCM:
                                formatsToGui = EDGNSSType.RTCM2;
                                break;
                            case EUseDataType.CLOCK_ORBIT:
                                formatsToGui = EDGNSSType.DEM3710;
                                break;
                            default:
                                formatsToGui = EDGNSSType.NONE;
                                break;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    break;
                case EDGNSSSource.VERIPOS:
                    // combination Format/UseDataType/Supplier
                    if (typeFromEngine == EDGNSSType.ULTRA)
                    {
                        switch (useDataTypeFromEngine)
                        {
                            case EUseDataType.CLOCK_ORBIT | EUseDataType.RTCM:
                                formatsToGui = EDGNSSType.RTCM2 | EDGNSSType.ULTRA;
                                break;
                            case EUseDataType.RTCM:
                                formatsToGui = EDGNSSType.RTCM2;
                                break;
                            case EUseDataType.CLOCK_ORBIT:
                                formatsToGui = EDGNSSType.ULTRA;
                                break;
                            default:
                                formatsToGui = EDGNSSType.NONE;
                                break;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    break;

                case EDGNSSSource.IALA:
                    // The stored type is passed through as is, with no check.
                    formatsToGui = typeFromEngine;
                    break;

                case EDGNSSSource.DGPS464:
                    if (typeFromEngine == EDGNSSType.RTCM2 ||
                        typeFromEngine == EDGNSSType.RTCM3 ||
                        typeFromEngine == EDGNSSType.CMR)
                    {
                        formatsToGui = typeFromEngine;
                    }
                    break;

                case EDGNSSSource.AIS:
                    formatsToGui = typeFromEngine;
                    break;

                case EDGNSSSource.NONE: // No dgnss
                default:
                    // NONE and UNKNOWN sources fail. Load ignores the result, so formats NONE is
                    // still applied.
                    return false;
            }

            return true;
        }


        #endregion

        #region Custom string enumeration

        /// <summary>
        /// Extracts the zero based link id from a DGNSS link name.
        /// </summary>
        /// <param name="linkName">The link name, e.g. "DgnssLink1".</param>
        /// <param name="linkId">The zero based link id, or -1 if the name could not be parsed.</param>
        /// <returns>True if the link name could be parsed, false otherwise.</returns>
        public static bool StringToId(string linkName, out int linkId)
        {
            // Stays -1 when parsing fails.
            linkId = -1;
            int result;

            // linkName must not be null. Every "DgnssLink" occurrence is removed before the rest
            // is parsed, e.g. "DgnssLink3" gives "3".
            if (!Int32.TryParse(linkName.Replace("DgnssLink", "").Trim(), out result))
            {
                return false;
            }

            // Stored names count from 1 and ids from 0, so "DgnssLink3" gives 2 and "DgnssLink0"
            // gives -1 with a true result.
            linkId = result - 1;
            return true;
        }


        /// <summary>
        /// Translates any MODEL string into an EDGNSSSource enum value in Hw Client Gui Model.
        /// Empty or invalid strings will result in EDGNSSSource.UNKNOWN.
        /// This method is only used while parsing submodel files.
        /// </summary>
        public static EDGNSSSource ParseDGNSSSourceNumber(string dgnssSourceNumberString)
        {
            // Lower-casing has no effect on these digit strings; trimming allows surrounding
            // spaces.
            switch (dgnssSourceNumberString.ToLower().Trim())
            {
                case "-1":
                    return EDGNSSSource.NONE;

                case "0":
                    return EDGNSSSource.GENERIC;

                case "1":
                    return EDGNSSSource.RECEIVER_3510_3610;

                case "2":
                    return EDGNSSSource.RECEIVER_3710;

                case "3":
                    return EDGNSSSource.IALA;

                case "4":
                    return EDGNSSSource.DGPS464;

                case "5":
                    return EDGNSSSource.VERIPOS;

                case "6":
                    return EDGNSSSource.AIS;
            }

            // Reached for "", "7" or any other text.
            return EDGNSSSource.UNKNOWN;
        }

        /// <summary>
        /// Translates EDGNSSSource values into MODEL strings.
        /// This method is currently used for serializing into the submodel files.
        /// </summary>
        /// <param name="dgnssSource">The desired EDGNSSSource</param>
        public static string EDGNSSSourceToString(EDGNSSSource dgnssSource)
        {
            // Inverse of ParseDGNSSSourceNumber, except that UNKNOWN also becomes "-1" and so
            // reads back as NONE.
            switch (dgnssSource)
            {
                case EDGNSSSource.GENERIC:
                    return "0";

                case EDGNSSSource.RECEIVER_3510_3610:
                    return "1";

                case EDGNSSSource.RECEIVER_3710:
                    return "2";

                case EDGNSSSource.IALA:
                    return "3";

                case EDGNSSSource.DGPS464:
                    return "4";

                case EDGNSSSource.VERIPOS:
                    return "5";

                case EDGNSSSource.AIS:
                    return "6";

                case EDGNSSSource.NONE:
                default:
                    return "-1";
            }
        }


        public static string EDGNSSSourceToFriendlyString(EDGNSSSource dgnssSource)
        {
            // Display text only; nothing in this class parses it back.
            switch (dgnssSource)
            {
                case EDGNSSSource.GENERIC:
                    return "Generic";

                case EDGNSSSource.RECEIVER_3510_3610:
                    return "3510/3610 DGNSS receiver";

                case EDGNSSSource.RECEIVER_3710:
                    return "3710 DGNSS receiver";

                case EDGNSSSource.IALA:
                    return "IALA";

                case EDGNSSSource.DGPS464:
                    return "DGPS 464";

                case EDGNSSSource.VERIPOS:
                    return "VERIPOS";

                case EDGNSSSource.AIS:
                    return "AIS";

                case EDGNSSSource.NONE:
                    return "NONE";

                default:
                    return "UNKNOWN";
            }
        }


        public static EUseDataType ParseUseDataTypeNumber(string useDataTypeNumber)
        {
            // Example: "0" gives CLOCK_ORBIT | RTCM (0x03). Any unrecognised text gives NONE.
            switch (useDataTypeNumber.ToLower().Trim())
            {
                case "0":
                    return EUseDataType.CLOCK_ORBIT | EUseDataType.RTCM;

                case "1":
                    return EUseDataType.CLOCK_ORBIT;

                case "2":
                    return EUseDataType.RTCM;

                default:
                    break;
            }

            return EUseDataType.NONE;
        }

        public static string EUseDataTypeToString(EUseDataType useDataType)
        {
            // Only the two data bits are examined, so the UNCHANGED marker bit has no effect on
            // the result.
            bool clockOrbit = ((useDataType & EUseDataType.CLOCK_ORBIT) != 0);
            bool rtcmv2 = ((useDataType & EUseDataType.RTCM) != 0);

            // Both bits set gives "0"; the following checks then handle clock/orbit only ("1") and
            // RTCM only ("2").
            if (clockOrbit)
            {
                if (rtcmv2)
                    return "0";
            }
            if (clockOrbit)
            {
                return "1";
            }
            if (rtcmv2)
            {
                return "2";
            }

            // Neither bit set also gives "0", which ParseUseDataTypeNumber reads back as both
            // bits.
            return "0";
        }

        /// <summary>
        /// Translates any dgnss form string in MODEL (2.0 in HW_Client-GUI) into an EDGNSSType enum value in the HW_Client-GUI MODEL.
        /// 
        /// Empty or invalid strings will result in EDGNSSType.NONE.
        /// This method is currently used to while parsing Models.
        /// </summary>
        public static EDGNSSType ParseDGNSSType(string dgnssTypeString)
        {
            // Case does not matter because of ToLower, so "XP/G2" and "Ultra" match. Combined
            // flags cannot be expressed in this text form.
            switch (dgnssTypeString.ToLower().Trim())
            {
                case "rtcm2":
                    return EDGNSSType.RTCM2;

                case "cmr":
                    return EDGNSSType.CMR;

                case "xp/g2":
                    return EDGNSSType.XPG2;

                case "ais":
                    return EDGNSSType.AIS;

                case "rtcm3":
                    return EDGNSSType.RTCM3;

                case "ultra":
                    return EDGNSSType.ULTRA;

                case "3710":
                    return EDGNSSType.DEM3710;

                default:
                    return EDGNSSType.NONE;
            }
        }
        public static EDGNSSType ParseDGNSSTypeNumber(string dgnssTypeNumberString)
        {
            // These are ordinal codes, not flag values. For example, RTCM3 (flag 16) is stored as
            // "5", and "0" or any other text gives NONE.
            switch (dgnssTypeNumberString.ToLower().Trim())
            {
                case "1":
                    return EDGNSSType.RTCM2;

                case "2":
                    return EDGNSSType.CMR;

                case "3":
                    return EDGNSSType.XPG2;

                case "4":
                    return EDGNSSType.AIS;

                case "5":
                    return EDGNSSType.RTCM3;

                case "6":
                    return EDGNSSType.ULTRA;

                case "7":
                    return EDGNSSType.DEM3710;

                default:
                    return EDGNSSType.NONE;
            }
        }

        /// <summary>
        /// Translates EDGNSSType values into MODEL strings.
        /// This method is currently used for serializing into the submodel files.
        /// </summary>
        /// <param name="dgnssType">The desired EDGNSSType</param>
        /// <returns>A string representation of the EDGNSSType</returns>
        public static string EDGNSSTypeToString(EDGNSSType dgnssType)
        {
            // Combined values such as 65 fall to "0". Save passes Type, which the shown
            // conversions only set to a single value or NONE.
            switch (dgnssType)
            {
                case EDGNSSType.RTCM2:
                    return "1";

                case EDGNSSType.CMR:
                    return "2";

                case EDGNSSType.XPG2:
                    return "3";

                case EDGNSSType.AIS:
                    return "4";

                case EDGNSSType.RTCM3:
                    return "5";

                case EDGNSSType.ULTRA:
                    return "6";

                case EDGNSSType.DEM3710:
                    return "7";

                default:
                    return "0";
            }
        }



        public static string EDGNSSTypeToFriendlyString(EDGNSSType dgnssType)
        {
            switch (dgnssType)
            {
                case EDGNSSType.RTCM2:
                    return "RTCM v2";

                case EDGNSSType.CMR:
                    return "CMR";

                case EDGNSSType.XPG2:
                    return "XP/G2";

                case EDGNSSType.AIS:
                    return "AIS";

                case EDGNSSType.RTCM3:
                    return "RTCM v3";

                case EDGNSSType.ULTRA:
                    return "Ultra";

                // DEM3710 has the same "XP/G2" label as XPG2. The two combined cases below cover
                // the combinations that GetDgnssFormatsBySource lists.
                case EDGNSSType.DEM3710:
                    return "XP/G2";

                case (EDGNSSType.RTCM2 | EDGNSSType.DEM3710):
                    return "RTCM v2 and XP/G2";

                case (EDGNSSType.RTCM2 | EDGNSSType.ULTRA):
                    return "RTCM v2 and Ultra";

                default:
                    return "NONE";
            }
        }


        /// <summary>
        /// Code to store RollBytes enum value, to string representation
        /// Operator Manual for 3710S, Page 15-19
        /// If IALA, cannot be set.
        /// </summary>
        public static ERollBytes ParseERollBytesNumber(string rollBytesString)
        {
            // Reads the stored code. "0" and "1" are the only accepted values.
            switch (rollBytesString.ToLower().Trim())
            {
                case "0": // Default setting. Always used if IALA.
                    return ERollBytes.LSB_FIRST;

                case "1":
                    return ERollBytes.MSB_FIRST;
            }

            return ERollBytes._UNKNOWN;
        }

        public static ERollBytes ParseERollBytes(string rollBytesString)
        {
            // Matches the lower-cased display text, so "LSB first (roll OFF)" from
            // ERollBytesToFriendlyString reads back as LSB_FIRST.
            switch (rollBytesString.ToLower().Trim())
            {
                case "lsb first (roll off)": // Default setting. Always used if IALA.
                    return ERollBytes.LSB_FIRST;

                case "msb first (roll on)":
                    return ERollBytes.MSB_FIRST;
            }

            return ERollBytes._UNKNOWN;
        }


        public static string ERollBytesToString(ERollBytes rollBytes)
        {
            // _UNKNOWN, and any other value, becomes an empty string.
            switch (rollBytes)
            {
                case ERollBytes.LSB_FIRST:
                    return "0";
                case ERollBytes.MSB_FIRST:
                    return "1";
                default:
                    return "";
            }
        }

        public static string ERollBytesToFriendlyString(ERollBytes rollBytes)
        {
            switch (rollBytes)
            {
                case ERollBytes.LSB_FIRST:
                    return "LSB first (roll OFF)";
                case ERollBytes.MSB_FIRST:
                    return "MSB first (roll ON)";
                default:
                    return "";
            }
        }


        public static E6of8 Parse6of8(string sixOfEight)
        {
            // Accepts the display form produced by E6of8ToFriendlyString, e.g. "6/8".
            switch (sixOfEight.ToLower().Trim())
            {
                case "8/8":
                    return E6of8.EIGHT_OF_EIGHT;
                case "6/8":
                    return E6of8.SIX_OF_EIGHT;
                default:
                    return E6of8._UNKNOWN;
            }
        }

        public static E6of8 Parse6of8Number(string sixOfEight)
        {
            // Stored code form: "0" is 8/8 and "1" is 6/8.
            switch (sixOfEight.ToLower().Trim())
            {
                case "0":
                    return E6of8.EIGHT_OF_EIGHT;
                case "1":
                    return E6of8.SIX_OF_EIGHT;
                default:
                    return E6of8._UNKNOWN;
            }
        }

        public static string E6of8ToString(E6of8 sixOfEight)
        {
            switch (sixOfEight)
            {
                case E6of8.SIX_OF_EIGHT:
                    return "1";
                case E6of8.EIGHT_OF_EIGHT:
                    return "0";
                default:
                    return string.Empty;
            }
        }

        public static string E6of8ToFriendlyString(E6of8 sixOfEight)
        {
            switch (sixOfEight)
            {
                case E6of8.SIX_OF_EIGHT:
                    return "6/8";
                case E6of8.EIGHT_OF_EIGHT:
                    return "8/8";
                default:
                    return "";
            }
        }


        #endregion

        public static bool SupportsDgps464(EDGNSSSource source, string supplier)
        {
            // True when the supplier equals the PETROBRAS entry, ignoring case, so "petrobras"
            // also matches. The DGPS464 source conversion sets exactly this supplier.
            return String.Equals(supplier, _dgnssRtcmSuppliers[(int)RtcmSupplierIndex.PETROBRAS], StringComparison.OrdinalIgnoreCase);
        }

        public static bool HasSupplierChoice(EDGNSSSource source)
        {
            // Every other source has its supplier forced by ConvertDgnssGuiParamsToEngineParams,
            // except NONE, which keeps the supplier unchanged.
            return source == EDGNSSSource.GENERIC;
        }

        public static bool IsRtcm(EDGNSSType type)
        {
            // An exact comparison, so a combined value such as RTCM2 | DEM3710 returns false.
            return type == EDGNSSType.RTCM2 || type == EDGNSSType.RTCM3;
        }

        public static bool SupportsGgaInterval(EDGNSSType type)
        {
            // A bit test, so combinations count: RTCM2 | ULTRA returns true, while XPG2 alone
            // returns false.
            return (type & EDGNSSType.RTCM2) != 0 || (type & EDGNSSType.RTCM3) != 0 || (type & EDGNSSType.CMR) != 0;
        }


        /// <summary>
        /// Returns true if the DGNSS source supports selecting formats.
        /// </summary>
        /// <param name="source"> The source to check </param>
        /// <returns> True if the source supports selecting format. False otherwise.</returns>
        public static bool SupportsMultipleFormats(EDGNSSSource source)
        {
            // These are the two sources whose format list includes a combined entry, and
            // _source_ValueChanged clears Formats for them.
            return source == EDGNSSSource.RECEIVER_3710 || source == EDGNSSSource.VERIPOS; // 3510 and 3610 only supports one format
        }

        /// <summary>
        /// Returns the service formats supported for the specified source.
        /// </summary>
        /// <param name="source"> The specified source to return supported formats for.</param>
        /// <returns> A dictionary of service formats, each mapped to its user friendly string.</returns>
        public static IDictionary<object, string> GetDgnssFormatsBySource(EDGNSSSource source)
        {
            // Keys are boxed EDGNSSType values, which is why _source_ValueChanged casts First()
            // back to EDGNSSType.
            EDGNSSType[] list = null;

            switch (source)
            {
                case EDGNSSSource.RECEIVER_3510_3610:
                    list = new[] { EDGNSSType.RTCM2, EDGNSSType.XPG2 };
                    break;
                case EDGNSSSource.RECEIVER_3710:
                    list = new[] { EDGNSSType.RTCM2, EDGNSSType.DEM3710, (EDGNSSType.RTCM2 | EDGNSSType.DEM3710) };
                    break;
                case EDGNSSSource.VERIPOS:
                    list = new[] { EDGNSSType.RTCM2, EDGNSSType.ULTRA, (EDGNSSType.RTCM2 | EDGNSSType.ULTRA) };
                    break;
                case EDGNSSSource.GENERIC:
                    list = new[] { EDGNSSType.RTCM2, EDGNSSType.RTCM3, EDGNSSType.CMR };
                    break;
                case EDGNSSSource.IALA:
                    list = new[] { EDGNSSType.RTCM2 };
                    break;
                case EDGNSSSource.DGPS464:
                    list = new[] { EDGNSSType.RTCM2, EDGNSSType.RTCM3, EDGNSSType.CMR };
                    break;
                default:
                    // UNKNOWN, NONE and AIS offer only NONE, so the result is never empty.
                    list = new[] { EDGNSSType.NONE };
                    break;
            }

            IDictionary<object, string> elements = new Dictionary<object, string>();
            foreach (var dgnssType in list)
            {
                // Skip L2 specific formats if not supported
                if ((dgnssType & EDGNSSType.XPG2) != 0 || (dgnssType & EDGNSSType.ULTRA) != 0 || (dgnssType & EDGNSSType.DEM3710) != 0)
                {
                    // Any entry with an XPG2, ULTRA or DEM3710 bit is dropped for products without
                    // L2. For example, VERIPOS then offers only RTCM2.
                    if(!TaltezoProductUtils.SupportsL2(SharedProperties.Product))
                        continue;
                }

                // Skip CMR if not supported
                if (dgnssType == EDGNSSType.CMR && !TaltezoProductUtils.SupportsL2(SharedProperties.Product) && !TaltezoProductUtils.IsSeapath(SharedProperties.Product))
                    continue;

                elements.Add(dgnssType, EDGNSSTypeToFriendlyString(dgnssType));
            }

            return elements;
        }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // The base class loads the shared parameters first; its result is what this method
            // returns.
            bool result = base.Load(container, externals, out error);

            // see below
            bool haveSource = false;
            bool haveType = false;
            bool haveUseDataType = false;

            // parse the config string we got
            // There are now functions for converting from a config string
            // to an enumerator value when parameters are loaded in the Load function
            foreach (IStorageParameter param in container.Parameters)
            {
                // Keys are case sensitive, i.e. 'antenna' vs 'Antenna'
                switch (param.Identifier)
                {
                    case "Antenna":
                        // A non-integer value stores NO_ANTENNA_ID.
                        int antennaId = 0;
                        if (int.TryParse(param.Value.ToString(),
                            NumberStyles.Integer,
                            ENFormat.FrameworkCulture, out antennaId))
                        {
                            AntennaID.InitialValue = antennaId;
                        }
                        else
                        {
                            AntennaID.InitialValue = NO_ANTENNA_ID;
                        }
                        break;
                    case "Name":
                        // Stored text goes through ValueToDisplay here; Save applies ValueToConfig
                        // before writing.
                        Name.InitialValue = ValueToDisplay(param.Value.ToString());

                        break;
                    case "ShortRange":
                        ShortRange.InitialValue = ParseUtilities.ParseBooleanFromString(param.Value.ToString());
                        break;
                    case "Supplier":
                        Supplier.InitialValue = param.Value.ToString();

                        break;
                    case "Timeout":
                        int timeout;
                        // Unlike Antenna and GGAOutputInterval, an unparsable timeout leaves the
                        // previous value in place.
                        if (int.TryParse(param.Value.ToString(),
                            NumberStyles.Integer,
                            ENFormat.FrameworkCulture, out timeout))
                        {
                            Timeout.InitialValue = timeout;
                        }
                        break;
                    case "Type":
                        Type.InitialValue = ParseDGNSSTypeNumber(param.Value.ToString());
                        // Keeps the loaded engine type so Enable can restore Formats after the
                        // link has been disabled.
                        _initialType = Type.Value;
                        haveType = true;

                        break;
                    case "IalaConfig":
                        ConfiguresIALAReceiver.InitialValue = ParseUtilities.ParseBooleanFromString(param.Value.ToString());

                        break;
                    case "GGAOutputInterval":
                        int val;
                        if (int.TryParse(param.Value.ToString(),
                            NumberStyles.Integer, ENFormat.FrameworkCulture, out val))
                        {
                            GgaInterval.InitialValue = val;
                        }
                        else
                        {
                            // Falls back to 0, which makes Direction input only.
                            GgaInterval.InitialValue = 0;
                        }
                        break;
                    case "Source":
                        Source.InitialValue = ParseDGNSSSourceNumber(param.Value.ToString());
                        haveSource = true;
                        break;
                    case "UseDataType":
                        UseDataType.InitialValue = ParseUseDataTypeNumber(param.Value.ToString());
                        haveUseDataType = true;
                        break;
                    default:
                        break;
                }
            }

            // ***************************************************
            // final parameter parsing step:
            // in the case where we have source, type and datatype parameters,
            // convert the read parameters to our gui-based parameters.
            // this will correct differences that happen between what is stored
            // in the database for engine parameter, and what the gui understands
            if (haveSource && haveType && haveUseDataType)
            {
                EDGNSSType formatsToGui;
                EDGNSSSource sourceToGui;

                ConvertDgnssEngineParamsToGuiParams(Source.Value, Type.Value,
                                                    UseDataType.Value,
                                                    out formatsToGui, out sourceToGui);
                // Source and Formats are assigned through Value, where the constructor's change
                // handlers are attached, rather than through InitialValue as in the loop above.
                if (Source.Value != sourceToGui)
                    Source.Value = sourceToGui;

                Formats.Value = formatsToGui;
            }

            return result;
        }


        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // The result of the base save is returned; the updates below do not change it.
            bool saved = base.Save(container, externals);

            string id;
            // Only parameters already in the container are updated; this loop never adds a missing
            // setting.
            foreach (IStorageParameter param in container.Parameters)
            {
                // Identifiers are lower-cased here, so matching is case-insensitive, unlike the
                // case-sensitive keys in Load.
                id = param.Identifier.ToLower();
                switch (id)
                {
                    case "antenna":
                        // When the stored value already equals the current one, nothing is written
                        // and the dirty flag stays set.
                        if (AntennaID.IsDirty && !ValueIsEqual(param, AntennaID.Value))
                        {
                            // NO_ANTENNA_ID is written as NAVENGINE_NOT_DEFINED rather than "-1".
                            param.Value = (AntennaID.Value == NO_ANTENNA_ID ? NAVENGINE_NOT_DEFINED : AntennaID.Value.ToString(ENFormat.FrameworkCulture));
                            AntennaID.ResetDirtyFlag();
                        }

                        break;
                    case "name":
                        if (Name.IsDirty)
                        {
                            param.Value = ValueToConfig(Name.Value);
                            Name.ResetDirtyFlag();
                        }

                        break;
                    case "shortrange":
                        if (ShortRange.IsDirty)
                        {
                            param.Value = ParseUtilities.BooleanToString(ShortRange.Value);
                            ShortRange.ResetDirtyFlag();
                        }
                        break;
                    case "supplier":
                        if (Supplier.IsDirty)
                        {
                            param.Value = Supplier.Value;
                            Supplier.ResetDirtyFlag();
                        }

                        break;
                    case "timeout":

                        if (Timeout.IsDirty && !ValueIsEqual(param, Timeout.Value))
                        {
                            param.Value = Timeout.Value.ToString(ENFormat.FrameworkCulture);
                            Timeout.ResetDirtyFlag();
                        }

                        break;
                    case "type":
                        if (Type.IsDirty)
                        {
                            param.Value = EDGNSSTypeToString(Type.Value);
                            Type.ResetDirtyFlag();
                        }

                        break;
                    case "ialaconfig":
                        if (ConfiguresIALAReceiver.IsDirty)
                        {
                            param.Value = ParseUtilities.BooleanToString(ConfiguresIALAReceiver.Value);
                            ConfiguresIALAReceiver.ResetDirtyFlag();
                        }

                        break;
                    case "ggaoutputinterval":
                        if (GgaInterval.IsDirty && !ValueIsEqual(param, GgaInterval.Value))
                        {
                            param.Value = GgaInterval.Value.ToString(ENFormat.FrameworkCulture);
                            GgaInterval.ResetDirtyFlag();
                        }

                        break;
                    case "source":
                        if (Source.IsDirty)
                        {
                            param.Value = EDGNSSSourceToString(Source.Value);
                            Source.ResetDirtyFlag();
                        }

                        break;
                    case "usedatatype":
                        if (UseDataType.IsDirty)
                        {
                            param.Value = EUseDataTypeToString(UseDataType.Value);
                            UseDataType.ResetDirtyFlag();
                        }
                        break;
                    default:
                        break;
                }
            }

            return saved;
        }

        public override bool AllowUserEdit
        {
            get { return true; }
        }

        public override bool Enable(out string message)
        {
            message = string.Empty;

            // This link has no separate on/off parameter, so a NONE format must be replaced before
            // it can count as enabled.
            if (Formats.Value == EDGNSSType.NONE)
            {
                // attempt to restore the initial type value, if it is not none (This is signaled by Disable, not here!)
                if (_initialType != EDGNSSType.NONE)
                {
                    // Uses the engine Type captured by Load as the screen format; assigning
                    // Formats then recomputes the engine values.
                    Formats.Value = _initialType;
                }
                else
                {
                    // if it was already disabled the first time, we still cannot enable it, since there is not enough info to do so.
                    message = "Interface cannot be enabled before link format is set";
                    return false;
                }
            }

            // base.Enable overwrites message. The outcome of radio registration does not affect
            // the return value.
            if (base.Enable(out message))
            {
                RegisterWithFirstAvailableRadio();
                return true;
            }

            return false;
        }


        public override bool Disable(out string message)
        {
            message = string.Empty;

            // An already disabled link, including one whose Formats is NONE, returns true without
            // calling the base class or releasing its radio.
            if (!IsDisabled)
            {
                bool res = base.Disable(out message);
                if (res)
                    ReleaseRadio();

                return res;
            }

            return true;
        }

        /// <summary>
        /// Raised when the radio registered with this link changes.
        /// </summary>
        public event EventHandler<Dgps464RadioEventArgs> Dgps464RadioUpdated;

        /// <summary>
        /// Method called to register a link with a radio.
        /// </summary>
        /// <param name="radio">The radio to register with.</param>
        /// <param name="newRegistration">Set to true if this is a new link being registered with the radio.</param>
        /// <returns>True if the link was registered with the radio.</returns>
        public bool RegisterWithRadio(Dgps464Properties radio, bool newRegistration)
        {
            bool registered = false;

            // Registration needs all of the following: no current radio, a non-null radio, a
            // PETROBRAS supplier, and either a new registration or a radio whose LinkId matches
            // this InterfaceName, ignoring case. If any is missing, nothing changes and false is
            // returned.
            if (_radio == null)
            {
                if (radio != null)
                {
                    if (SupportsDgps464(Source.Value, Supplier.Value))
                    {
                        if (newRegistration ||
                            String.Equals(InterfaceName, radio.LinkId, StringComparison.OrdinalIgnoreCase))
                        {
                            _radio = radio;
                            // The back-reference lets the radio reach its link; UnregisterRadio
                            // clears it again.
                            _radio.Link = this;
                            registered = true;
                            OnDgps464RadioUpdated(new Dgps464RadioEventArgs(radio));
                        }
                    }
                }
            }

            return registered;
        }

        /// <summary>
        /// Disables and unregisters the current radio from this link.
        /// </summary>
        /// <returns>The radio that was unregistered, or null if there was none.</returns>
        public Dgps464Properties UnregisterRadio()
        {
            Dgps464Properties oldRadio = null;

            if (_radio != null)
            {
                String message;
                oldRadio = _radio;
                // The radio is disabled before it is unlinked, and the event carries the old radio
                // so listeners know which one was freed.
                oldRadio.Disable(out message);
                _radio.Link = null;
                _radio = null;

                OnDgps464RadioUpdated(new Dgps464RadioEventArgs(oldRadio));
            }

            return oldRadio;
        }

        /// <summary>
        /// This method is called by a DgnssLink to try and register with a radio.
        /// </summary>
        /// <returns>True if the link has a radio.</returns>
        public bool RegisterWithFirstAvailableRadio()
        {
            // Short-circuits: an existing radio counts as success, and the manager is asked only
            // when it is set and the supplier qualifies.
            return _radio != null || (RadioManager != null && SupportsDgps464(Source.Value, Supplier.Value) && RadioManager.RegisterWithFirstAvailableRadio(this));
        }

        public void ReleaseRadio()
        {
            // The release is delegated to RadioManager; _radio is not cleared in this method.
            if (_radio != null)
                RadioManager.ReleaseRadio(this);
        }

        protected override void OnPortSetupChanged(object sender, EventArgs e)
        {
            base.OnPortSetupChanged(sender, e);

            // Only serial setups can name the IALA port; any other setup clears the flag.
            SerialPortSetup setup = PortSetup.Value as SerialPortSetup;

            if(setup != null)
            {
                // IALA Link allows custom settings
                if (String.Equals(setup.SerialPortKey.PortName, "IALA", StringComparison.OrdinalIgnoreCase))
                {
                    ConfiguresIALAReceiver.Value = true;
                }
                else
                {
                    ConfiguresIALAReceiver.Value = false;
                }
            }
            else
            {
                ConfiguresIALAReceiver.Value = false;
            }
        }

        private bool SaveDgps464ConfigSettings(IDictionary<string, IStorageContainer> externals)
        {
            // Returns false when externals has no "Dgps464" container, true when it has one but no
            // radio is held, and otherwise the radio's own Save result.
            if (externals.ContainsKey("Dgps464"))
            {
                IStorageContainer container = externals["Dgps464"];
                if (_radio != null)
                {
                    return _radio.Save(container, null);
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs when Supplier or Type changes. A PETROBRAS supplier triggers a search for a radio;
        /// any other supplier releases the current one.
        /// </summary>
        private void OnUpdateDgps464RadioStatus(object sender, EventArgs e)
        {
            if (SupportsDgps464(Source.Value, Supplier.Value))
            {
                if (!RegisterWithFirstAvailableRadio())
                {
                    // Only shows an information box; the supplier and type keep their new values.
                    CaldeviaMessageBox.Show("No DGPS 464 radio link is available", "Radio is unavailable", MessageButtons.OK, MessageIcons.Information);
                    return;
                }
            }
            else
            {
                ReleaseRadio(); // If there is anything to release ...
            }
        }


        private void OnDgps464RadioUpdated(Dgps464RadioEventArgs e)
        {
            // Checks for subscribers first, because invoking an event that has none would throw.
            if (Dgps464RadioUpdated != null)
            {
                Dgps464RadioUpdated(this, e);
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            // The copy constructor supplies the copy, so a clone has no radio and no RadioManager.
            return new DgnssProperties(this);
        }
        #endregion
    }
}
