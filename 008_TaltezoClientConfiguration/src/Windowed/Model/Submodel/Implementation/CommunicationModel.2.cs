/*
 * Holds the communication-interface settings of the configuration client. It builds typed property
 * objects from stored containers, gives the view choice lists and default port setups, checks
 * edits against the other interfaces and writes everything back. InitializeData must run after
 * Product is set and before the other members, since it fills _interfaceList, the monitoring point
 * and antenna lookups and the MRC engine address. While loading, the nested LinkMapper pairs DGNSS
 * links that support DGPS 464 with correction radios. Port lists and validation scan
 * _interfaceList, skipping disabled entries and the one being edited, so a port held by another
 * enabled interface or its radio is hidden or rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.MRU;
using Taltezo.Services.Network;
using Taltezo.Services.Nmea;
using Taltezo.Services.Sensors;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// One instance serves one configuration session. Its state (_interfaceList, _mpCollection,
    /// _dgnssAntennas, _mapper, _mruAddress) is rebuilt by InitializeData, and the query,
    /// validation and Save members all read that state rather than the storage containers.
    /// </summary>
    public class CommunicationModel : ICommunicationModel
    {
        #region IDgps464RadioManager
        /// <summary>
        /// Contract through which a DGNSS link can take or give back a correction radio without
        /// holding a reference to the model. LinkMapper implements it, and MapLink stores the
        /// mapper in each link's RadioManager.
        /// </summary>
        public interface IDgps464RadioManager
        {
            /// <summary>
            /// In LinkMapper this takes the radio whose InterfaceName sorts first among the free
            /// radios and returns the result of a forced registration; it returns false when no
            /// free radio exists.
            /// </summary>
            bool RegisterWithFirstAvailableRadio(DgnssProperties link);
            /// <summary>
            /// In LinkMapper this unregisters the link's radio and returns true only when that
            /// radio was put back into the free pool.
            /// </summary>
            bool ReleaseRadio(DgnssProperties link);
        }
        #endregion // IDgps464RadioManager
        #region LinkMapper
        /// <summary>
        /// Pairs DGNSS links with DGPS 464 radios in whatever order InitializeData loads them. Each
        /// side keeps a waiting list: a newly mapped link is offered the waiting radios, a newly
        /// mapped radio is offered the waiting links, and an item is queued only when nothing on
        /// the other side accepts it.
        /// </summary>
        class LinkMapper : IDgps464RadioManager
        {
            #region RadioSorter
            /// <summary>
            /// Orders radios by InterfaceName so that RegisterWithFirstAvailableRadio picks the
            /// same radio for the same set of names, whatever order they were loaded in.
            /// </summary>
            class RadioSorter : IComparer<Dgps464Properties>
            {
                public int Compare(Dgps464Properties x, Dgps464Properties y)
                {
                    // The third argument makes the comparison ignore case, so "Radio2" and
                    // "RADIO2" compare as equal and keep no fixed order relative to each other
                    // after sorting.
                    return String.Compare(x.InterfaceName, y.InterfaceName, true);
                }
            }
            #endregion // RadioSorter

            /// <summary>
            /// Links that support DGPS 464 and are still waiting for a radio, oldest first;
            /// MapRadio falls back to the link at index 0.
            /// </summary>
            private List<DgnssProperties> _unmappedLinks;
            /// <summary>
            /// Radios not yet given to any link. RegisterWithFirstAvailableRadio sorts this list in
            /// place, and ReleaseRadio appends returned radios.
            /// </summary>
            private List<Dgps464Properties> _unmappedRadios;
            private RadioSorter _radioSorter;

            public LinkMapper()
            {
                _unmappedLinks = new List<DgnssProperties>();
                _unmappedRadios = new List<Dgps464Properties>();
                _radioSorter = new RadioSorter();
            }

            /// <summary>
            /// Called at the start of InitializeData so that waiting items from an earlier load do
            /// not pair with the new ones. It only empties the two lists; registrations already
            /// made on the links are left untouched.
            /// </summary>
            public void Clear()
            {
                _unmappedLinks.Clear();
                _unmappedRadios.Clear();
            }

            /// <summary>
            /// Tries a non-forced registration with each waiting radio in list order, then falls
            /// back to a forced registration with the first radio by name. The link is queued only
            /// when both attempts fail. A null link is ignored.
            /// </summary>
            public void MapLink(DgnssProperties link)
            {
                if(null != link)
                {
                    // Every link gets the mapper as its RadioManager, including links whose type
                    // or supplier does not support DGPS 464, so any link can later call back
                    // through IDgps464RadioManager.
                    link.RadioManager = this;
                    // The Contains check keeps a link that is already waiting from being queued a
                    // second time when MapLink runs again for it.
                    if (DgnssProperties.SupportsDgps464(link.Type.Value,link.Supplier.Value) &&
                        !_unmappedLinks.Contains(link))
                    {
                        for (int i = 0; i < _unmappedRadios.Count; ++i)
                        {
                            Dgps464Properties radio = _unmappedRadios[i];
                            // Passing false asks the link to accept the radio only on its own
                            // terms. The first radio it accepts leaves the waiting list, and the
                            // method returns at once, so one link takes at most one radio here.
                            if (link.RegisterWithRadio(radio, false))
                            {
                                _unmappedRadios.RemoveAt(i);
                                return;
                            }
                        }

                        // Reached only when no waiting radio was accepted. If there are waiting
                        // radios, this forces the first by name onto the link; if the list is
                        // empty it returns false and the link waits for MapRadio.
                        if (!RegisterWithFirstAvailableRadio(link))
                            _unmappedLinks.Add(link);
                    }
                }
            }

            /// <summary>
            /// Mirror of MapLink for a newly loaded radio. Waiting links get a non-forced offer
            /// first; if none accepts, the oldest waiting link gets the radio forcibly; with no
            /// links waiting the radio is queued. Radios already in the waiting list are ignored.
            /// </summary>
            public void MapRadio(Dgps464Properties radio)
            {
                if(null != radio && !_unmappedRadios.Contains(radio))
                {
                    for (int i = 0; i < _unmappedLinks.Count; ++i)
                    {
                        DgnssProperties link = _unmappedLinks[i];
                        // The first link that accepts the radio is removed from the waiting list
                        // and the method stops, so one radio serves at most one link.
                        if (link.RegisterWithRadio(radio, false))
                        {
                            _unmappedLinks.RemoveAt(i);
                            return;
                        }
                    }

                    // Fallback when every waiting link refused the non-forced offer. The radio
                    // goes to the link at index 0, which is the link that has waited longest.
                    if (_unmappedLinks.Count > 0)
                    {
                        DgnssProperties link = _unmappedLinks[0];
                        link.RegisterWithRadio(radio, true);
                        // The link leaves the waiting list whatever RegisterWithRadio returned,
                        // and the radio is not queued in this branch.
                        _unmappedLinks.Remove(link);
                    }
                    else
                        _unmappedRadios.Add(radio);
                }
            }


            /// <summary>
            /// Try to register with the first available radio
            /// </summary>
            public bool RegisterWithFirstAvailableRadio(DgnssProperties link)
            {
                // get first available radio sorted by id.
                if (_unmappedRadios.Count > 0)
                {
                    // Sorting in place changes the order that later MapLink scans walk through.
                    // Example: waiting radios "R3", "r1" become "r1", "R3", so "r1" is taken.
                    _unmappedRadios.Sort(_radioSorter);
                    Dgps464Properties radio = _unmappedRadios[0];
                    _unmappedRadios.RemoveAt(0);
                    // The radio has already left the free pool before this call. The forced
                    // registration's result becomes the method's result, which MapLink uses to
                    // decide whether to queue the link.
                    return link.RegisterWithRadio(radio, true);
                }
                else
                    return false;
            }

            /// <summary>
            /// Try to release radio
            /// Return true if the released radio was added to the unmapped list, otherwise return false
            /// </summary>
            public bool ReleaseRadio(DgnssProperties link)
            {
                // UnregisterRadio gives back the radio that was detached, or null when the link
                // had none; a null result returns false.
                Dgps464Properties released = link.UnregisterRadio();
                // The Contains check keeps one radio from being listed twice when ReleaseRadio
                // runs more than once for the same radio.
                if (null != released && !_unmappedRadios.Contains(released))
                {
                    _unmappedRadios.Add(released);
                    return true;
                }
                else
                {
                    // Unmapped
                    return false;
                }
            }
        }
        #endregion // LinkMapper
        /// <summary>
        /// ValidateSharedProperties rejects any local or remote UDP port from RESERVED_PORTS_START
        /// to RESERVED_PORTS_END, both ends included: 30999 and 31010 are refused, 31011 is
        /// accepted.
        /// </summary>
        private const UInt16 RESERVED_PORTS_START = 30999;
        private const UInt16 RESERVED_PORTS_END = 31010;
        /// <summary>
        /// Every interface created by InitializeData, including entries whose Load failed.
        /// Validation, port filtering, HasErrors, Save and the HP/XP/G2 queries all iterate this
        /// list, and OutList hands it out without copying.
        /// </summary>
        private List<SharedProperties> _interfaceList = new List<SharedProperties>();
        /// <summary>
        /// Monitoring point choices from display name to the value stored with an interface. Filled
        /// by InitializeMonitoringPoints; ConstructMonitoringPointCollection gives callers a copy.
        /// </summary>
        private Dictionary<string, string> _mpCollection = new Dictionary<string, string>();
        /// <summary>
        /// Antenna Id to Name, rebuilt on every InitializeData. It always ends with the -1 "None"
        /// entry, so it is never empty.
        /// </summary>
        private Dictionary<int, string> _dgnssAntennas = new Dictionary<int, string>();
        private TaltezoProduct _product;
        /// <summary>
        /// Display strings for each electrical interface, Unknown included, built once through
        /// SerialPortSetup.ElectricalInterfaceToString and exposed as Electric.
        /// </summary>
        private IDictionary<Taltezo.HmiLib.Network.SerialPortSetup.EElectricalInterface, string> _electric = new Dictionary<SerialPortSetup.EElectricalInterface, string>()
        {
            {SerialPortSetup.EElectricalInterface.Unknown, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.Unknown)},
            {SerialPortSetup.EElectricalInterface.RS232, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.RS232)},
            {SerialPortSetup.EElectricalInterface.RS422, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.RS422)},
            {SerialPortSetup.EElectricalInterface.RS485, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.RS485)},
        };

        /// <summary>
        /// Parity names in the order None, Odd, Even, as produced by
        /// ParityToUpperFirstLetterString.
        /// </summary>
        private List<string> _parity = new List<string>() 
        {
            Taltezo.HmiLib.Network.SerialPortSetup.ParityToUpperFirstLetterString(Taltezo.HmiLib.Network.SerialPortSetup.EParity.None),
            Taltezo.HmiLib.Network.SerialPortSetup.ParityToUpperFirstLetterString(Taltezo.HmiLib.Network.SerialPortSetup.EParity.Odd),
            Taltezo.HmiLib.Network.SerialPortSetup.ParityToUpperFirstLetterString(Taltezo.HmiLib.Network.SerialPortSetup.EParity.Even),
        };
        /// <summary>
        /// Choices are strings for the view; CreateValidSerialPortSetup uses the byte 8 and the
        /// byte 1 as defaults when a setup has 0 for these fields.
        /// </summary>
        private string[] _dataBits = new string[] { "5", "6", "7", "8" };
        private string[] _stopBits = new string[] { "1", "2" };
        /// <summary>
        /// Maps a protocol key to its short code for every UDP mode. _protocolIn, _protocolOut and
        /// _protocolInOut are subsets restricted to one direction, and all four keep UNICAST.
        /// </summary>
        private Dictionary<string, string> _protocol = new Dictionary<string, string>
        {
            {"MULTICAST_TX", "mctx"},
            {"MULTICAST_RX","mcrx"},
            {"BROADCAST_TX","bctx"},
            {"BROADCAST_RX","bcrx"},
            {"UNICAST","uc"}
        };
        private Dictionary<string, string> _protocolIn = new Dictionary<string, string>
        {
            {"MULTICAST_RX","mcrx"},
            {"BROADCAST_RX","bcrx"},
            {"UNICAST","uc"}
        };
        private Dictionary<string, string> _protocolOut = new Dictionary<string, string>
        {
            {"MULTICAST_TX", "mctx"},
            {"BROADCAST_TX","bctx"},
            {"UNICAST","uc"}
        };

        /// <summary>
        /// A port used in both directions can only be unicast, matching ValidateSharedProperties,
        /// which refuses multicast and broadcast when the direction is InOut.
        /// </summary>
        private Dictionary<string, string> _protocolInOut = new Dictionary<string, string>
        {
            {"UNICAST","uc"}
        };


        /// <summary>
        /// Receiver type names with their stored codes; none of the shown members read this map.
        /// </summary>
        private Dictionary<string, string> _gnssReceiverType = new Dictionary<string, string>
        {
            {"TRIMBLE_4000AS", "0"},
            {"TRIMBLE_RTK_REC17", "1"},
            {"ASHTEC_3DF", "2"},
            {"TRIMBLE_DSM", ""},
            {"TRIMBLE_CM3", ""}
        };

        /// <summary>
        /// Friendly names for the two roll byte orders, exposed read-only in type through
        /// DGNSSRollBytes.
        /// </summary>
        private readonly Dictionary<DgnssProperties.ERollBytes, string> _dgnssRollBytes = new Dictionary<DgnssProperties.ERollBytes, string>{
                { DgnssProperties.ERollBytes.LSB_FIRST, DgnssProperties.ERollBytesToFriendlyString(DgnssProperties.ERollBytes.LSB_FIRST) },
                { DgnssProperties.ERollBytes.MSB_FIRST, DgnssProperties.ERollBytesToFriendlyString(DgnssProperties.ERollBytes.MSB_FIRST) }
            }; 
        private readonly Dictionary<DgnssProperties.E6of8, string> _dgnss6of8 = new Dictionary<DgnssProperties.E6of8,string>{ 
                { DgnssProperties.E6of8.EIGHT_OF_EIGHT, DgnssProperties.E6of8ToFriendlyString(DgnssProperties.E6of8.EIGHT_OF_EIGHT) }, 
                { DgnssProperties.E6of8.SIX_OF_EIGHT, DgnssProperties.E6of8ToFriendlyString(DgnssProperties.E6of8.SIX_OF_EIGHT) } };
        /// <summary>
        /// Supplier names offered for a DGNSS link, exposed as an ICollection through
        /// DGNSSRtcmSuppliers.
        /// </summary>
        private List<string> _dgnssRtcmSuppliers = new List<string>{ "DRAMETIX","IALA","PETROBRAS","TOPNAV","VERIPOS","OTHER","NONE" };

        /// <summary>
        /// Created once in the constructor and emptied by each InitializeData, so DGNSS links keep
        /// the same RadioManager instance across reloads.
        /// </summary>
        private LinkMapper _mapper;
        /// <summary>
        /// Null until LoadHpXpG2Model succeeds. PrimaryLink returns -1 while it is null, and
        /// SaveHpXpG2Model returns false. UpdatePrimaryLink dereferences it, so LoadHpXpG2Model
        /// must succeed first.
        /// </summary>
        private HpXpG2Model _hpXpG2Model;

        /// <summary>
        /// Set only for MRC products when the Network external loads.
        /// CreateValidDefaultEthernetAddress derives the broadcast and unicast defaults from it,
        /// and null means the fixed defaults are used.
        /// </summary>
        private string _mruAddress;

        public CommunicationModel()
        {
            _mapper = new LinkMapper();
        }

        #region ICommunicationModel Members

        /// <summary>
        /// An interface counts only while it is enabled, so errors on disabled entries never block
        /// the page. The loop stops at the first enabled entry with errors, and an empty list gives
        /// false.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                bool hasErrors = false;
                {
                    for (int i = 0; !hasErrors && i < _interfaceList.Count; ++i)
                    {
                        hasErrors = _interfaceList[i].HasErrors && !_interfaceList[i].IsDisabled;
                    }
                }
                return hasErrors;
            }
        }

        /// <summary>
        /// Returns the live list, so adding or removing entries through this property changes what
        /// Save writes and what validation checks.
        /// </summary>
        public List<SharedProperties> OutList { get { return _interfaceList; } }

        /// <summary>
        /// Holds the message from the last Load that failed, since each failure overwrites the
        /// previous one. InitializeData does not reset it, so a message survives a later load that
        /// succeeds.
        /// </summary>
        public string InitializeDataErrorMessage { get; private set;}

        /// <summary>
        /// Runs in four phases that must keep this order. First it maps every known identifier to a
        /// new empty property object. Then it loads each object from its container, passing DGNSS
        /// links and radios to the mapper. Next come the OutputManager entries for VMS and HMS.
        /// Last come the monitoring point, antenna and MRC address lookups. Product must already be
        /// set, because several phases branch on it.
        /// </summary>
        public void InitializeData(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals )
        {
            // Both collections are cleared together so the mapper never holds links or radios that
            // are no longer in _interfaceList.
            _interfaceList.Clear();
            _mapper.Clear();

            // Try to build the list of known types
            Dictionary<string, ISharedProperties> typeList = new Dictionary<string, ISharedProperties>();
            // First pass: a top-level container whose name alone decides the type, such as "COM1",
            // gets an entry under its own identifier. The input, output, inputoutput and analog
            // groups produce nothing without a child identifier, so their children are examined
            // instead and keyed by the child's identifier.
            foreach (ConfigurationStorageContainer container in storageContainer.ChildContainers)
            {
                string group = container.Identifier;

                ISharedProperties properties = BuildPropertyEntity(group, string.Empty);
                if (properties != null)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, so group and
                    // child identifiers must be unique across the whole storage container and the
                    // OutputManager external.
                    typeList.Add(group, properties);
                }
                else
                {
                    foreach (ConfigurationStorageContainer subContainer in container.ChildContainers)
                    {
                        properties = BuildPropertyEntity(group, subContainer.Identifier);
                        if (properties != null)
                            typeList.Add(subContainer.Identifier, properties);
                    }
                }
            }

            // Load OutputManager Interfaces into typelist
            if ( TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                // Indexing externals without this check would throw KeyNotFoundException for
                // configurations without an OutputManager.
                if (externals.ContainsKey("OutputManager"))
                {
                    IStorageContainer outputManager = externals["OutputManager"];
                    foreach (ConfigurationStorageContainer outputContainer in outputManager.ChildContainers)
                    {
                        // OutputManager children are typed by their own identifier through the
                        // group branch of BuildPropertyEntity, so "dataout..." names become
                        // outgoing NmeaProperties.
                        ISharedProperties properties = BuildPropertyEntity(outputContainer.Identifier, string.Empty);
                        if (properties != null)
                            typeList.Add(outputContainer.Identifier, properties);
                    }

                }
            }

            // Do the actual load 
            foreach (ConfigurationStorageContainer group in storageContainer.ChildContainers)
            {
                // Second pass: the same containers are walked again and each object built above is
                // loaded from its container. Types with no entry in typeList are skipped silently.
                ISharedProperties propertyEntity = null;
                string message = string.Empty;

                if (typeList.TryGetValue(group.Identifier, out propertyEntity))
                {
                    // On a failed Load only the error message is kept. The object is still added
                    // below, so it appears in the list and can be corrected, but it is not given
                    // to the link mapper.
                    if (!propertyEntity.Load(group, externals, out message))
                        InitializeDataErrorMessage = message;
                    else
                        UpdateLinkMapper(propertyEntity);

                    // The cast yields null for an ISharedProperties that is not a
                    // SharedProperties, and null would then be stored in the list.
                    _interfaceList.Add( propertyEntity as SharedProperties);
                }
                else    // look for child container
                {
                    // Children of a group with no type of its own are looked up by child
                    // identifier, matching the keys used in the first pass.
                    foreach (ConfigurationStorageContainer subContainer in group.ChildContainers)
                    {
                        if (typeList.TryGetValue(subContainer.Identifier, out propertyEntity))
                        {
                            if (propertyEntity != null)
                            {
                                if (!propertyEntity.Load(subContainer, externals, out message))
                                    InitializeDataErrorMessage = message;
                                else
                                    UpdateLinkMapper(propertyEntity);

                            }
                            // The entity is added even when its Load failed, mirroring the
                            // top-level branch.
                            _interfaceList.Add(propertyEntity as SharedProperties);
                        }
                    }
                }
            }

            // Load OutputManager Interfaces
            if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                if (externals.ContainsKey("OutputManager"))
                {
                    IStorageContainer outputManager = externals["OutputManager"];
                    foreach (ConfigurationStorageContainer outputContainer in outputManager.ChildContainers)
                    {
                        ISharedProperties propertyEntity = null;
                        string message = string.Empty;

                        // OutputManager entries load like the others but never reach
                        // UpdateLinkMapper, because only DGNSS links and radios take part in
                        // pairing.
                        if (typeList.TryGetValue(outputContainer.Identifier, out propertyEntity))
                        {
                            if (!propertyEntity.Load(outputContainer, externals, out message))
                                InitializeDataErrorMessage = message;


                            _interfaceList.Add(propertyEntity as SharedProperties);
                        }
                    }

                }
            }


            // Both lookups run after the interfaces are loaded, and each reads only externals, so
            // they can be called in either order.
            InitializeMonitoringPoints(externals);
            InitializeDgnssAntennas(externals);

            // For MRC, the address of the first interface in the Network external becomes
            // _mruAddress. If that external is missing or fails to load, _mruAddress keeps its
            // earlier value.
            if (TaltezoProductUtils.IsMrc(Product))
            {
                if (externals.ContainsKey("Network"))
                {
                    NetworkModel networkModel = new NetworkModel();
                    if (networkModel.Load(externals["Network"], Services.Conversion.EngineNetworkInterfaceMapper.EOS.MRC))
                    {
                        // Since MR-C only suppport one engine ip, use that ip as address when configure multicast
                        NetworkInterfaceModelItem item = networkModel.InterfaceCollection.FirstOrDefault();
                        _mruAddress = item.IpAddress;
                    }
                }
            }
        }

        /// <summary>
        /// Sends loaded DGNSS links to MapLink and DGPS 464 radios to MapRadio; other property
        /// types are ignored.
        /// </summary>
        private void UpdateLinkMapper(ISharedProperties properties)
        {
            if (properties is DgnssProperties)
            {
                _mapper.MapLink(properties as DgnssProperties);
            }
            else if(properties is Dgps464Properties)
            {
                _mapper.MapRadio(properties as Dgps464Properties);
            }
        }

        /// <summary>
        /// Chooses the property class from the container names. The four named groups pick a class
        /// by identifier prefix, ignoring case. Any other group name goes first to the MRC builder
        /// and then to the VMS builder. Null means the name is unknown and the container is
        /// skipped.
        /// </summary>
        private ISharedProperties BuildPropertyEntity(string group, string identifier)
        {
            ISharedProperties properties = null;
            if (String.Equals(group, "input", StringComparison.OrdinalIgnoreCase))
            {
                // Prefix matching means that "GNSS1" and "gnss_aux" both become GnssProperties,
                // and an identifier that fits no prefix in its group yields null.
                if (identifier.StartsWith("gns", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new GnssProperties();
                }
                else if (identifier.StartsWith("gyr", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new GyroProperties();
                }
                else if (identifier.StartsWith("mru", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new MruProperties();
                }
                else if (identifier.StartsWith("dgn", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new DgnssProperties();
                }
                else if (identifier.StartsWith("radio", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new RadioLinkProperties();
                }
                
            }
            else if (String.Equals(group, "output", StringComparison.OrdinalIgnoreCase))
            {
                if (identifier.StartsWith("telegram", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new TelegramOutProperties();
                }
            }
            else if (String.Equals(group, "inputoutput", StringComparison.OrdinalIgnoreCase))
            {
                // DP entries and correction radios live in the InputOutput group, which Save
                // writes them back to.
                if (identifier.StartsWith("dp", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new DpProperties();
                }
                else if (identifier.StartsWith("correctionradio", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new Dgps464Properties();
                }
            }
            else if (String.Equals(group, "analog", StringComparison.OrdinalIgnoreCase))
            {
                if (identifier.StartsWith("analog", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new SeapathAnalogProperties();
                }
            }
            else
            {
                // MRC names are tried first, so a group name matching both sets of prefixes
                // becomes an MRC type.
                properties = BuildMrcPropertyEntity(group, identifier);
                if (properties == null)
                {
                    properties = BuildVmsPropertyEntity(group, identifier);
                }

            }

            return properties;
        }

        /// <summary>
        /// Types come only from the group prefix; identifier is not read. Example: "COM2" gives
        /// MrcSerialProperties and "UDP4" gives MrcUdpProperties.
        /// </summary>
        private ISharedProperties BuildMrcPropertyEntity(string group, string identifier)
        {
            ISharedProperties propertyEntity = null;
            if (group.StartsWith("com", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new MrcSerialProperties();
            }
            else if (group.StartsWith("udp", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new MrcUdpProperties();
            }
            else if (group.StartsWith("ana", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new MrcAnalogProperties();
            }
            return propertyEntity;
        }

        private ISharedProperties BuildVmsPropertyEntity(string group, string identifier)
        {
            ISharedProperties propertyEntity = null;
            // Prefixes are tested in order and the first match wins, so a group starting with
            // "mru" always becomes VmsMruProperties.
            if (group.StartsWith("mru", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new VmsMruProperties();
            }
            else if (group.StartsWith("nmea", StringComparison.OrdinalIgnoreCase))
            {
                // The same class serves both directions. Groups starting with "nmea" are incoming,
                // and those starting with "dataout" (from the OutputManager) are outgoing, which
                // decides where Save writes them.
                propertyEntity = new NmeaProperties(NetworkDirection.In);
            }
            else if (group.StartsWith("seapath", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new SeapathProperties();
            }
            else if (group.StartsWith("airtemp", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new AirTempProperties();
            }
            else if (group.StartsWith("airpress", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new AirPressProperties();
            }
            else if (group.StartsWith("light", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new LightProperties();
            }
            else if (group.StartsWith("dataout", StringComparison.OrdinalIgnoreCase))
            {
                propertyEntity = new NmeaProperties(NetworkDirection.Out);
            }

            return propertyEntity;
        }
        /// <summary>
        /// Builds _mpCollection from the MonitoringPoints external. When that external is missing,
        /// the method returns without clearing, so the previous collection stays.
        /// </summary>
        private void InitializeMonitoringPoints(IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals)
        {
            if (externals.ContainsKey("MonitoringPoints"))
            {
                // An empty value dictionary is passed to each Load, so every point loads on its
                // own without shared sensor values.
                Dictionary<string, ISensorModelObject> valueDictionary = new Dictionary<string, ISensorModelObject>(0);

                IStorageContainer monitoringPointsContainer = externals["MonitoringPoints"];

                _mpCollection.Clear();
                // MRC numbers its points itself. MRU and CG take 0 and 1, and each valid point
                // then takes the next number from 2.
                if (TaltezoProductUtils.IsMrc(Product))
                {
                    _mpCollection.Add("MRU", "0");
                    _mpCollection.Add("CG", "1");

                    int i = 2;
                    foreach (IStorageContainer container in monitoringPointsContainer.ChildContainers)
                    {
                        MonitoringPointModelObject monitoringPoint = new MonitoringPointModelObject(container.Identifier);
                        if (monitoringPoint.Load(container, null, valueDictionary, false) && monitoringPoint.IsValid)
                        {
                            // The key is the point's name, or the container identifier when the
                            // name is empty or already taken. Example: points named "Bow", "Bow"
                            // and "" in containers mp1, mp2 and mp3 become Bow→2, mp2→3, mp3→4.
                            if (string.IsNullOrEmpty(monitoringPoint.Name) || _mpCollection.ContainsKey(monitoringPoint.Name))
                            {
                                _mpCollection.Add(container.Identifier, i.ToString(ENFormat.FrameworkCulture));
                            }
                            else
                            {
                                _mpCollection.Add(monitoringPoint.Name, i.ToString(ENFormat.FrameworkCulture));
                            }
                            // The counter moves only for points that loaded and are valid, so the
                            // numbers stay contiguous.
                            ++i;
                        }
                    }
                    // Returning here keeps the MRC map free of the NRP and GPS entries added to
                    // other products below.
                    return;
                }

                foreach (IStorageContainer container in monitoringPointsContainer.ChildContainers)
                {
                    MonitoringPointModelObject monitoringPoint = new MonitoringPointModelObject(container.Identifier);
                    if (monitoringPoint.Load(container, null, valueDictionary, false) && monitoringPoint.IsValid)
                    {
                        if (string.IsNullOrEmpty(monitoringPoint.Name) || _mpCollection.ContainsKey(monitoringPoint.Name))
                        {
                            // Outside MRC the stored value is the point's own Id, formatted with
                            // the framework culture, rather than a running number.
                            _mpCollection.Add(container.Identifier, monitoringPoint.Id.ToString(ENFormat.FrameworkCulture));
                        }
                        else
                        {
                            _mpCollection.Add(monitoringPoint.Name, monitoringPoint.Id.ToString(ENFormat.FrameworkCulture));
                        }
                    }
                }
                // NRP and GPS are added after the loaded points.
                // ConstructMonitoringPointCollection later strips GPS for analog interfaces.
                _mpCollection.Add("NRP","0");
                _mpCollection.Add("GPS","GPS");
            }
        }

        /// <summary>
        /// Collects antennas from the Equipment external as Id→Name. Only containers with a
        /// readable Type whose created equipment is an antenna and loads successfully are kept.
        /// </summary>
        private void InitializeDgnssAntennas(IDictionary<string, IStorageContainer> externals)
        {
            _dgnssAntennas.Clear();
            if (externals.ContainsKey("Equipment"))
            {
                IStorageContainer equipmentContainer = externals["Equipment"];
                bool loadOK = false;
                string type = string.Empty;
                foreach (IStorageContainer container in equipmentContainer.ChildContainers)
                {
                    // loadOK is false when Type cannot be read, and such containers are skipped
                    // before the factory is called.
                    type = container.GetString("Type", string.Empty, out loadOK);
                    if (loadOK)
                    {
                        // The factory may return null for unknown types; those and non-antenna
                        // equipment are ignored.
                        IEquipmentModelObject equipment = EquipmentModelObjectFactory.CreateEquipment(type, container.Identifier);
                        if (equipment != null && equipment.EquipmentType == EquipmentType.Antenna)
                        {
                            if (((IConfigurationModelObject)equipment).Load(container, null))
                            {
                                // Antenna Ids are dictionary keys, so two antennas with the same
                                // Id make Add throw.
                                _dgnssAntennas.Add(((IConfigurationModelObject)equipment).Id, ((IConfigurationModelObject)equipment).Name);
                            }
                        }
                    }
                }
            }

            // Always add None option
            _dgnssAntennas.Add(-1, "None");
        }

        /// <summary>
        /// These properties hand out the model's own collections, so a caller that modifies one
        /// changes what every later caller sees.
        /// </summary>
        public IDictionary<SerialPortSetup.EElectricalInterface, string> Electric { get { return _electric; } }
        public List<string> Parity { get { return _parity; } }
        public IDictionary<DgnssProperties.ERollBytes, string> DGNSSRollBytes { get { return _dgnssRollBytes; } }
        public IDictionary<DgnssProperties.E6of8, string> DGNSS6of8 { get { return _dgnss6of8; } }
        public ICollection<string> DGNSSRtcmSuppliers { get { return _dgnssRtcmSuppliers; } }
        public IDictionary<int, string> DGNSSAntennas { get { return _dgnssAntennas; } }
        public string[] DataBits { get { return _dataBits; } }
        public string[] StopBits { get { return _stopBits; } }
        public Dictionary<string, string> Protocol { get { return _protocol; } }
        public Dictionary<string, string> ProtocolIn { get { return _protocolIn; } }
        public Dictionary<string, string> ProtocolOut { get { return _protocolOut; } }
        public Dictionary<string, string> ProtocolInOut { get { return _protocolInOut; } }

        /// <summary>
        /// Only code inside this class or its subclasses can read Product, while anyone may set it.
        /// It must be set before InitializeData and the Construct and Validate calls, since their
        /// branches depend on it.
        /// </summary>
        public TaltezoProduct Product { protected get { return _product; } set { _product = value; } }

        /// <summary>
        /// _hpXpG2Model is replaced only when the new model loads; after a failed load the previous
        /// model, or null, stays in place.
        /// </summary>
        public bool LoadHpXpG2Model(IStorageContainer container)
        {
            HpXpG2Model model = new HpXpG2Model();
            if (model.Load(container))
            {
                _hpXpG2Model = model;
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool SaveHpXpG2Model(IStorageContainer container)
        {
            // Returns false without touching the container when no model has been loaded.
            return _hpXpG2Model != null && _hpXpG2Model.Save(container);
        }

        /// <summary>
        /// Update the prime link after a dgnss has been modified. It is only relevant if the modified interface is enabled and of type HP/XP/G2
        /// </summary>
        public void UpdatePrimaryLink(int modifiedLinkId)
        {
            // The ids are recomputed from _interfaceList on each call, so they reflect enable
            // flags and DGNSS types as they are now.
            int[] ids = GetActiveHpXpG2LinkIds();
            // A single active link is made primary whatever was modified; with no active links the
            // primary is cleared to -1.
            if (ids.Length == 1)
            {
                _hpXpG2Model.PrimaryLink = ids[0];
            }
            else if (ids.Length == 0)
            {
                _hpXpG2Model.PrimaryLink = -1;
            }
            else
            {
                // With several active links, the primary changes only when the modified link was
                // primary and is no longer active. Example: links 1 and 3 active, link 2 primary
                // and just disabled, so link 1 becomes primary.
                if(!IsActiveXpHpG2Link(modifiedLinkId))
                {
                    if (modifiedLinkId == PrimaryLink)
                    {
                        if (ids.Length > 1)
                        {
                            _hpXpG2Model.PrimaryLink = ids[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 until an HP/XP/G2 model has been loaded.
        /// </summary>
        public int PrimaryLink
        {
            get
            {
                if (_hpXpG2Model == null)
                {
                    return -1;
                }
                else
                {
                    return _hpXpG2Model.PrimaryLink;
                }
            }
        }

        /// <summary>
        /// Linear search over freshly computed ids; the result is true only for an enabled HP/XP/G2
        /// link whose name parses to linkId.
        /// </summary>
        public bool IsActiveXpHpG2Link(int linkId)
        {
            foreach (int id in GetActiveHpXpG2LinkIds())
            {
                if (id == linkId)
                    return true;
            }
            return false;
        }

        public int ActiveHpXpG2LinkCount
        {
            get { return GetActiveHpXpG2LinkIds().Length; }
        }

        /// <summary>
        /// Collects the ids of enabled DGNSS interfaces of type HPXPG2 in list order, so ids[0] in
        /// UpdatePrimaryLink is the earliest such interface in _interfaceList.
        /// </summary>
        private int[] GetActiveHpXpG2LinkIds()
        {
            List<int> ids = new List<int>();
            int id;
            foreach (ISharedProperties candidate in _interfaceList.Where(candidate =>
                !candidate.IsDisabled && candidate is DgnssProperties 
                && (candidate as DgnssProperties).Type.Value == DgnssProperties.EDGNSSType.HPXPG2))
            {
                // An interface whose name DgnssLinkUtil cannot turn into an id is left out, so it
                // never counts as active.
                if (DgnssLinkUtil.StringToId(candidate.InterfaceName, out id))
                {
                    ids.Add(id);
                }
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Writes each interface into the child container its exact runtime type calls for. Types
        /// not listed here, such as GnssProperties and MruProperties, are not written by this
        /// method, and neither are entries with an undefined port setup. The method returns true in
        /// every case.
        /// </summary>
        public bool Save(IStorageContainer storageContainer, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals)
        {
            string group = string.Empty;

            foreach (SharedProperties properties in _interfaceList)
            {
                // Entries whose port setup is undefined are skipped, so their old stored data is
                // not overwritten here.
                if (!properties.IsUndefinedPortSetup) // Don't save properties without corresponding port setting
                {
                    Type type = properties.GetType();

                    // Comparison is by exact runtime type, so a subclass of any listed type
                    // matches no branch and is not saved.
                    if (type == typeof(DpProperties) || type == typeof(Dgps464Properties))
                    {
                        group = "InputOutput";
                        IStorageContainer container = storageContainer.GetChildContainer(group);
                        SaveProperties(properties, container, externals);
                    }
                    else if( type == typeof(TelegramOutProperties))
                    {
                        group = "Output";
                        IStorageContainer container = storageContainer.GetChildContainer(group);
                        SaveProperties(properties, container, externals);
                    }
                    else if( type == typeof(DgnssProperties) || type == typeof(GyroProperties) || type == typeof(RadioLinkProperties))
                    {
                        group = "Input";
                        IStorageContainer container = storageContainer.GetChildContainer(group);
                        SaveProperties(properties, container, externals);
                    }
                    else if (type == typeof( MrcSerialProperties ) )
                    {
                        // The child name is "COM" followed by everything in InterfaceName from
                        // index 8. Example: a nine-character name ending in "2" gives "COM2".
                        // Shorter names make Substring throw.
                        string child = string.Format("COM{0}", properties.InterfaceName.Substring(8));
                        ConfigurationStorageContainer container = (ConfigurationStorageContainer)storageContainer.GetChildContainer(child);
                        properties.Save(container, externals);
                    }
                    else if (type == typeof(MrcUdpProperties))
                    {
                        // Same scheme as the serial branch, but the suffix starts at index 10 and
                        // the prefix is "UDP".
                        string child = string.Format("UDP{0}", properties.InterfaceName.Substring(10));
                        ConfigurationStorageContainer container = (ConfigurationStorageContainer)storageContainer.GetChildContainer(child);
                        properties.Save(container, externals);

                    }
                    else if (type == typeof(MrcAnalogProperties))
                    {
                        // MRC analog interfaces are stored under a child named after their channel
                        // instead of after InterfaceName.
                        MrcAnalogPortSetup analog = properties.PortSetup.Value as MrcAnalogPortSetup;
                        ConfigurationStorageContainer container = (ConfigurationStorageContainer)storageContainer.GetChildContainer(analog.Channel);
                        properties.Save(container, externals);

                    }
                    else if (type == typeof(SeapathAnalogProperties ) )
                    {
                        IStorageContainer container = storageContainer.GetChildContainer("Analog");
                        SaveProperties(properties, container, externals);
                    }
                    else if(type == typeof(VmsMruProperties))
                    {
                        // VMS-side types are written directly under the root container, in a child
                        // named after the interface, matching how BuildVmsPropertyEntity read them
                        // by group name.
                        SaveProperties(properties, storageContainer, externals);
                    }
                    else if (type == typeof(NmeaProperties))
                    {
                        // Incoming NMEA goes back to the main container. Outgoing NMEA goes to the
                        // OutputManager external it came from, and is not saved when that external
                        // is missing.
                        if (properties.Direction == NetworkDirection.In)
                        {
                            SaveProperties(properties, storageContainer, externals);
                        }
                        else if( properties.Direction == NetworkDirection.Out && externals.ContainsKey("OutputManager"))
                        {
                            SaveProperties(properties, externals["OutputManager"], externals); 
                        }
                    }
                    else if (type == typeof(NidaqProperties))
                    {
                        SaveProperties(properties, storageContainer, externals);
                    }
                    else if (type == typeof(SeapathProperties))
                    {
                        SaveProperties(properties, storageContainer, externals);
                    }
                    else if (type == typeof(AirPressProperties))
                    {
                        SaveProperties(properties, storageContainer, externals);
                    }
                    else if (type == typeof(AirTempProperties))
                    {
                        SaveProperties(properties, storageContainer, externals);
                    }
                    else if (type == typeof(LightProperties))
                    {
                        SaveProperties(properties, storageContainer, externals);
                    }
                }
            }

            // Saving MRC settings raises a stored Description version of 1 to 2; other versions
            // are left as they are.
            if (TaltezoProductUtils.IsMrc(Product) && externals.ContainsKey("Description"))
            {
                int version = externals["Description"].GetInteger("Version");
                if (version == 1)
                {
                    externals["Description"].SetInteger("Version", 2);
                }
            }

            return true;
        }

        /// <summary>
        /// Each interface owns a child container named after its InterfaceName inside the group
        /// container it belongs to.
        /// </summary>
        private void SaveProperties(ISharedProperties props, Taltezo.HmiLib.VesselShape.Model.IStorageContainer container, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals)
        {
            string group = props.InterfaceName;
            IStorageContainer child = container.GetChildContainer(group);
            props.Save(child, externals);
        }

        /// <summary>
        /// Returns the fixed format table for the few pairs of property type and class that have
        /// one, and an empty dictionary otherwise, including when the two do not match.
        /// </summary>
        public IDictionary<string, string> ConstructFormatList(PropertyType propertyType, ISharedProperties properties)
        {
            IDictionary<string, string> format = new Dictionary<string, string>();
            switch (propertyType)
            {
                case PropertyType.SensorIn:
                    if (properties is DpProperties)
                    {
                        format = DpProperties.CreateDpFormatDictionary();
                    }
                    break;
                case PropertyType.TelegramOut:
                    if (properties is TelegramOutProperties)
                    {
                        format = TelegramOutProperties.CreateTelegramOutFormatDictionary();
                    }
                    break;
                case PropertyType.AnalogOut:
                    if (properties is SeapathAnalogProperties)
                    {
                        format = SeapathAnalogProperties.CreateFormatDictionary();
                    }
                    break;
                case PropertyType.GyroIn:
                    if (properties is GyroProperties)
                    {
                        format = GyroProperties.CreateFormatDictionary(Product);
                    }
                    break;
            }
            return format;
        }

        /// <summary>
        /// Lists the ports or network names the view may offer for an interface. MRC products get
        /// plain lists from the interface mapper, while other products narrow serial ports by
        /// category and drop ports already held by other interfaces. Interface types not handled
        /// give an empty list.
        /// </summary>
        public ICollection<string> ConstructInterfaceList(InterfaceType type, ISharedProperties properties)
        {
            List<string> containerList = new List<string>();
            // The MRC branch does not read properties, and it applies no category restriction and
            // no used-port filter.
            if (TaltezoProductUtils.IsMrc(Product))
            {
                switch (type)
                {
                    case InterfaceType.Serial:
                        containerList.AddRange(Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false));
                        break;
                    // For MRC Ethernet the only choice offered is "Automatic".
                    case InterfaceType.Ethernet:
                        containerList.Add("Automatic");
                        break;
                    case InterfaceType.Analog:
                        containerList.AddRange(Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetAnalogLogicalNames(false));
                        break;
                }
            }
            else
            {
                if (type == InterfaceType.Serial)
                {
                    SerialPortSetup portSetup = properties.PortSetup.Value as SerialPortSetup;
                    // The interface's current port is kept so that BuildSerialPortList can offer
                    // it even when it falls outside the allowed category.
                    string currentComPort = portSetup != null ? portSetup.SerialPortKey.PortName : string.Empty;

                    string[] fullList = Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false);

                    // Every product other than 4D, 5D and Seapath is kept away from MRU ports: the
                    // category strings below include MRU only when this flag is false.
                    bool preventMRUPort = !TaltezoProductUtils.Is4D(Product) && !TaltezoProductUtils.Is5D(Product) && !TaltezoProductUtils.IsSeapath(Product);

                    // MRU interfaces are offered every serial port, with no category restriction.
                    if (properties is MruPropertiesControl)
                    {
                        containerList.AddRange(fullList);
                    }
                    else if (properties is GnssProperties)
                    {
                        // For GNSS, the restricted list is requested with "MRU" when MRU ports are
                        // allowed and with an empty category otherwise.
                        string portCategory = preventMRUPort ? string.Empty : "MRU";

                        string[] restrictedList = Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false, portCategory);

                        containerList.AddRange( BuildSerialPortList( fullList, restrictedList, currentComPort) );
                    }
                    else if (properties is DgnssProperties)
                    {
                        // DGNSS links may use GNSS ports, plus MRU ports when allowed; categories
                        // are joined with semicolons.
                        string portCategory = preventMRUPort ? "GNSS" : "MRU;GNSS";

                        string[] restrictedList = Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false, portCategory);

                        containerList.AddRange(BuildSerialPortList(fullList, restrictedList, currentComPort));
                    }
                    else
                    {
                        // Any other serial interface may use GNSS and IALA ports, plus MRU ports
                        // when allowed.
                        string portCategory = preventMRUPort ? "GNSS;IALA" : "GNSS;MRU;IALA";

                        string[] restrictedList = Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false, portCategory);

                        containerList.AddRange(BuildSerialPortList(fullList, restrictedList, currentComPort));
                    }

                    // Used-port filtering comes last, so a port taken by another enabled interface
                    // is removed even if its category allowed it.
                    containerList = FilterSerialPortList(containerList, properties); // Remove already used ports
                }
                else if (type == InterfaceType.Ethernet)
                {
                    // Without a UdpPortSetup on the interface no Ethernet choices are produced,
                    // and the list stays empty.
                    UdpPortSetup portSetup = properties.PortSetup.Value as UdpPortSetup;
                    if (portSetup != null)
                    {
                        switch (portSetup.UdpType)
                        {
                            // Broadcast and multicast need a named IP interface. Only receiving
                            // broadcast may also bind automatically.
                            case UdpPortSetup.EUdpType.Broadcast_RECEIVE:
                            case UdpPortSetup.EUdpType.Broadcast_SEND:
                            case UdpPortSetup.EUdpType.Multicast_RECEIVE:
                            case UdpPortSetup.EUdpType.Multicast_SEND:
                                containerList.AddRange(Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false));
                                if (portSetup.UdpType == UdpPortSetup.EUdpType.Broadcast_RECEIVE)
                                {
                                    containerList.Add("Automatic");
                                }
                                break;
                            // Unicast offers the named IP interfaces only for VMS and HMS, while
                            // "Automatic" is always offered.
                            case UdpPortSetup.EUdpType.UniCast:
                                if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
                                {
                                    containerList.AddRange(Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false));
                                }
                                containerList.Add("Automatic");
                                break;
                            default:
                                containerList.Add("Automatic");
                                break;
                        }
                    }

                }
                else if (type == InterfaceType.Analog)
                {
                    containerList.AddRange(Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetAnalogLogicalNames(false));
                }
            }

            return containerList;
        }

        /// <summary>
        /// Keeps allPorts' order and includes a port when it is the current one (ignoring case) or
        /// appears in filteredPorts. Example: all COM1, COM2, COM3, allowed COM3, current COM1
        /// gives COM1, COM3.
        /// </summary>
        private static ICollection<string> BuildSerialPortList(string[] allPorts, string[] filteredPorts, string currentPort)
        {
            List<string> filteredList = new List<string>();

            foreach (string port in allPorts)
            {
                if (String.Equals(port, currentPort, StringComparison.OrdinalIgnoreCase))
                {
                    filteredList.Add(port);
                }
                else if (filteredPorts.Contains(port))
                {
                    filteredList.Add(port);
                }
            }

            return filteredList;
        }
        
        /// <summary>
        /// Works on a copy of ports. For each other enabled interface with serial settings it
        /// removes that interface's port and, for DGNSS links, its radio's port. The caller's own
        /// port is kept because RemovePortIfExists skips keys equal to thisKey.
        /// </summary>
        private List<string> FilterSerialPortList(List<string> ports, ISharedProperties currentProperties)
        {
            List<string> filteredList = new List<string>(ports);
            // thisKey is null when the edited interface is not on a serial port, and then every
            // port used elsewhere is removed.
            SerialPortKey thisKey = currentProperties.PortSetup.Value.PortKey as SerialPortKey;

            foreach (ISharedProperties candidate in _interfaceList)
            {
                // The reference check leaves out the edited interface itself; disabled interfaces
                // do not hold their ports.
                if (!Object.ReferenceEquals(candidate, currentProperties) && !candidate.IsDisabled && HasSerialPortSettings(candidate))
                {
                    SerialPortKey portKey = candidate.PortSetup.Value.PortKey as SerialPortKey;
                    RemovePortIfExists(filteredList, thisKey, portKey);

                    if (candidate is DgnssProperties)
                    {
                        DgnssProperties dgnss = candidate as DgnssProperties;
                        // A radio owned by a DGNSS link counts as using its port, unless that
                        // radio is the very interface being edited.
                        if (dgnss.Radio != null && !Object.ReferenceEquals(dgnss.Radio, currentProperties))
                        {
                            portKey = dgnss.Radio.PortSetup.Value.PortKey as SerialPortKey;
                            RemovePortIfExists(filteredList, thisKey, portKey);
                        }
                    }
                }
            }

            return filteredList;
        }

        /// <summary>
        /// True when the interface is serial itself, or when it is a DGNSS link whose radio is
        /// serial, so links whose radio holds a serial port take part in filtering.
        /// </summary>
        private static bool HasSerialPortSettings(ISharedProperties properties)
        {
            if (properties.IOType == InterfaceType.Serial)
                return true;
            if (properties is DgnssProperties)
            {
                DgnssProperties dgnss = properties as DgnssProperties;
                if (dgnss.Radio != null)
                    return dgnss.Radio.IOType == InterfaceType.Serial;
            }
            return false;
        }

        /// <summary>
        /// Removes otherKey's port name from the list, ignoring case, unless otherKey equals
        /// thisKey. A null otherKey, from an Ethernet or analog setup, changes nothing.
        /// </summary>
        private static void RemovePortIfExists(List<string> filteredList, SerialPortKey thisKey, SerialPortKey otherKey)
        {
            if (otherKey != null)
            {
                // Equal keys mean both interfaces point at the edited interface's own port, which
                // must stay offered.
                if((thisKey == null) || !thisKey.Equals(otherKey))
                {
                    int index = -1;
                    for (int i = 0; i < filteredList.Count; ++i)
                    {
                        if (String.Equals(filteredList[i], otherKey.PortName, StringComparison.OrdinalIgnoreCase))
                        {
                            index = i;
                            // Setting i to Count ends the loop at the first match, so only one
                            // occurrence of the port name is removed.
                            i = filteredList.Count;
                        }
                    }
                    if (index >= 0)
                        filteredList.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Gives MRC serial and UDP interfaces the protocols their direction allows; other property
        /// types get an empty dictionary.
        /// </summary>
        public IDictionary<Mru5pProtocols, string> ConstructMruProtocolList(ISharedProperties properties)
        {
            IDictionary<Mru5pProtocols, string> protocols = new Dictionary<Mru5pProtocols, string>();
            if (properties is MrcSerialProperties || properties is MrcUdpProperties)
            {
                // Out and InOut get the nine output protocols.
                if (properties.Direction == NetworkDirection.Out || properties.Direction == NetworkDirection.InOut)
                {
                    protocols.Add(Mru5pProtocols.Mru4, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru4));
                    protocols.Add(Mru5pProtocols.Mru4Simulation, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru4Simulation));
                    protocols.Add(Mru5pProtocols.Mru5Raw, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru5Raw));
                    protocols.Add(Mru5pProtocols.Mru5RawSimulation, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru5RawSimulation));
                    protocols.Add(Mru5pProtocols.Mru5Process, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru5Process));
                    protocols.Add(Mru5pProtocols.Mru5ProcessSimulation, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru5ProcessSimulation));
                    protocols.Add(Mru5pProtocols.Mru5Monitoring, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru5Monitoring));
                    protocols.Add(Mru5pProtocols.Mru5MonitoringSimulation, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.Mru5MonitoringSimulation));
                    protocols.Add(Mru5pProtocols.NMEA, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.NMEA));
                }

                // In and InOut get MruReference, so InOut ends up with all ten protocols.
                if (properties.Direction == NetworkDirection.In || properties.Direction == NetworkDirection.InOut)
                {
                    protocols.Add(Mru5pProtocols.MruReference, MrcParseUtility.Mru5PlusProtocolToFriendlyString(Mru5pProtocols.MruReference));
                }
            }

            return protocols;
        }

        /// <summary>
        /// The checks run in order and the first matching type wins, so a class matching two
        /// branches gets the earlier set. Unlisted types get In and Out, without InOut.
        /// </summary>
        public IDictionary<NetworkDirection, string> ConstructNetworkDirectionDictionary(ISharedProperties properties)
        {
            IDictionary<NetworkDirection, String> directions = new Dictionary<NetworkDirection, string>(3);
            if (properties is MruPropertiesControl)
            {
                directions.Add(NetworkDirection.In, "In");
                directions.Add(NetworkDirection.InOut, "In/Out");
            }
            else if (properties is DpProperties)
            {
                directions.Add(NetworkDirection.InOut, "In/Out");
            }
            else if (properties is MrcProperties)
            {
                directions.Add(NetworkDirection.In, "In");
                directions.Add(NetworkDirection.InOut, "In/Out");
                directions.Add(NetworkDirection.Out, "Out");
            }
            else if (properties is TelegramOutProperties)
            {
                directions.Add(NetworkDirection.Out, "Out");
            }
            else
            {
                directions.Add(NetworkDirection.In, "In");
                directions.Add(NetworkDirection.Out, "Out");
            }
            return directions;
        }

        /// <summary>
        /// MRC offers eight rates from 1200 to 115200 baud; other products add 150, 300 and 600 for
        /// eleven rates.
        /// </summary>
        public IDictionary<SerialPortSetup.EBaudRate, string> ConstructBaudRates()
        {
            IDictionary<SerialPortSetup.EBaudRate, String> baudrates = new Dictionary<SerialPortSetup.EBaudRate, String>();
            if (TaltezoProductUtils.IsMrc(Product))
            {
                baudrates.Add(SerialPortSetup.EBaudRate.Baud1200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud1200));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud2400, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud2400));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud4800, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud4800));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud9600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud9600));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud19200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud19200));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud38400, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud38400));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud57600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud57600));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud115200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud115200));
            }
            else
            {
                baudrates.Add(SerialPortSetup.EBaudRate.Baud150, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud150));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud300, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud300));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud600));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud1200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud1200));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud2400, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud2400));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud4800, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud4800));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud9600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud9600));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud19200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud19200));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud38400, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud38400));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud57600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud57600));
                baudrates.Add(SerialPortSetup.EBaudRate.Baud115200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.Baud115200));
            }
            return baudrates;
        }


        /// <summary>
        /// Maps the runtime class name to the I/O types the view may pick. Classes not named here,
        /// including subclasses with other names, get an empty dictionary, so renaming a class
        /// changes its choices.
        /// </summary>
        public IDictionary<InterfaceType, string> ConstructAvaliableIOTypes(ISharedProperties properties)
        {

            IDictionary<InterfaceType, string> interfaceType = new Dictionary<InterfaceType, string>();
            Type type = properties.GetType();
            string name = type.Name;
            // Matching on Type.Name, not the type, means the switch ignores namespaces and
            // inheritance.
            switch (name)
            {
                case "GnssProperties":
                case "MrcSerialProperties":
                case "LightProperties":
                    interfaceType.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    interfaceType.Add(InterfaceType.Undefined, "None");
                    break;
                case "MrcUdpProperties":
                case "NidaqProperties":
                    interfaceType.Add(InterfaceType.Ethernet, SharedProperties.InterfaceTypeToString(InterfaceType.Ethernet));
                    interfaceType.Add(InterfaceType.Undefined, "None");
                    break;
                // Seapath analog outputs offer only Analog, with no "None" entry, so they cannot
                // be switched off through this list.
                case "SeapathAnalogProperties":
                    interfaceType.Add(InterfaceType.Analog, SharedProperties.InterfaceTypeToString(InterfaceType.Analog));
                    break;
                case "MrcAnalogProperties":
                    interfaceType.Add(InterfaceType.Analog, SharedProperties.InterfaceTypeToString(InterfaceType.Analog));
                    interfaceType.Add(InterfaceType.Undefined, "None");
                    break;
                case "TelegramOutProperties":
                case "MruProperties":
                case "GyroProperties":
                case "DgnssProperties":
                case "DpProperties":
                case "NmeaProperties":
                case "SeapathProperties":
                case "RadioLinkProperties":
                case "VmsMruProperties":
                    interfaceType.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    interfaceType.Add(InterfaceType.Ethernet, SharedProperties.InterfaceTypeToString(InterfaceType.Ethernet));
                    interfaceType.Add(InterfaceType.Undefined, "None");
                    break;
                // Serial is offered only when the product has no remote PU; Ethernet and None are
                // always offered.
                case "Dgps464Properties":
                    // The serial hack is intended for Hna used as DCU in VMS system using  3rd party antenna.
                    if (!TaltezoProductUtils.HasRemotePU(Product))
                    {
                        interfaceType.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    }
                    interfaceType.Add(InterfaceType.Ethernet, SharedProperties.InterfaceTypeToString(InterfaceType.Ethernet));
                    interfaceType.Add(InterfaceType.Undefined, "None");
                    break;
                case "AirPressProperties":
                case "AirTempProperties":
                    interfaceType.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    interfaceType.Add(InterfaceType.Analog, SharedProperties.InterfaceTypeToString(InterfaceType.Analog));
                    interfaceType.Add(InterfaceType.Undefined, "None");
                    break;
            }
            return interfaceType;
        }

        /// <summary>
        /// Gives the default remote address for a new UDP setup. For MRC products the broadcast and
        /// unicast defaults are derived from _mruAddress when it is known.
        /// </summary>
        public string CreateValidDefaultEthernetAddress(UdpPortSetup.EUdpType type)
        {
            string ipAddress;
            if (TaltezoProductUtils.IsMrc(Product))
            {
                switch (type)
                {
                    case UdpPortSetup.EUdpType.Broadcast_SEND:
                    case UdpPortSetup.EUdpType.Broadcast_RECEIVE:
                        ipAddress = _mruAddress != null ? Regex.Replace(_mruAddress, @"\.\d{1,3}$", ".255") : System.Net.IPAddress.Broadcast.ToString();
                        break;
                    case UdpPortSetup.EUdpType.Multicast_SEND:
                    case UdpPortSetup.EUdpType.Multicast_RECEIVE:
                        ipAddress = NavEngineConnection.DefaultSensorAddress;
                        break;
                    default: // UdpPortSetup.EUdpType.UniCast:
                        ipAddress = _mruAddress != null ? Regex.Replace(_mruAddress, @"\.\d{1,3}$", ".10") : NavEngineConnection.DefaultPuInterfaceAddress;
                        break;
                }
            }
            else
            {
                switch (type)
                {
                    case UdpPortSetup.EUdpType.Broadcast_SEND:
                    case UdpPortSetup.EUdpType.Broadcast_RECEIVE:
                        ipAddress = System.Net.IPAddress.Broadcast.ToString();
                        break;
                    case UdpPortSetup.EUdpType.Multicast_SEND:
                    case UdpPortSetup.EUdpType.Multicast_RECEIVE:
                        ipAddress = NavEngineConnection.DefaultSensorAddress;
                        break;
                    default: // UdpPortSetup.EUdpType.UniCast:
                        ipAddress = NavEngineConnection.DefaultPuInterfaceAddress;
                        break;
                }
            }

            return ipAddress;
        }

        /// <summary>
        /// Builds a port setup for the chosen I/O type, keeping what it can from the interface's
        /// current setup. The serial and analog builders can return null when no port or channel is
        /// free; any other type gives a "NONE" setup marked IsNone.
        /// </summary>
        public PortSetup CreateValidPortSetup(InterfaceType interfaceType, ISharedProperties properties)
        {
            PortSetup portSetup = null;

            switch (interfaceType)
            {
                case InterfaceType.Serial:
                    portSetup = CreateValidSerialPortSetup(properties);
                    break;
                case InterfaceType.Ethernet:
                    portSetup = CreateValidEthernetPortSetup(properties);
                    break;
                case InterfaceType.Analog:
                    portSetup = CreateValidAnalogPortSetup(Product, properties);
                    break;
                default:
                    portSetup = new UndefinedPortSetup("NONE");
                    portSetup.IsNone = true;
                    break;
            }

            return portSetup;
        }

        /// <summary>
        /// The first analog name from ConstructInterfaceList is the default channel. An existing
        /// setup of the product's own analog class is kept as it is; otherwise a default setup is
        /// made on that channel, or null is returned when no channel exists.
        /// </summary>
        private PortSetup CreateValidAnalogPortSetup(TaltezoProduct product, ISharedProperties properties)
        {
            PortSetup portSetup = null;
            string analogChannel = string.Empty;

            ICollection<string> choices = ConstructInterfaceList(InterfaceType.Analog, properties);
            if (choices.Count > 0)
            {
                analogChannel = choices.First();
            }

            if (TaltezoProductUtils.IsMrc(product))
            {
                UInt16 sourceId = 0;
                int option = 0;
                double gain = 0.0d;
                double offset = 0.0d;

                // For MRC, an existing MrcAnalogPortSetup supplies the channel and the other four
                // values; otherwise they stay zero.
                if (properties.PortSetup.Value is MrcAnalogPortSetup)
                {
                    MrcAnalogPortSetup portSetupValue = properties.PortSetup.Value as MrcAnalogPortSetup;
                    analogChannel = portSetupValue.Channel;
                    sourceId = portSetupValue.SourceID;
                    option = portSetupValue.Option;
                    gain = portSetupValue.Gain;
                    offset = portSetupValue.Offset;
                }
                if (!string.IsNullOrEmpty(analogChannel))
                {
                   portSetup = MrcAnalogPortSetup.Create(analogChannel, sourceId, option, gain, offset);
                }

            }
            else if (TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product))
            {
                if (properties.PortSetup.Value is VmsAnalogPortSetup)
                {
                    VmsAnalogPortSetup vmsSetup = properties.PortSetup.Value as VmsAnalogPortSetup;
                    portSetup = VmsAnalogPortSetup.Create(vmsSetup.Channel, vmsSetup.Interval,
                                                               vmsSetup.MinValue, vmsSetup.MaxValue, vmsSetup.ValueType);
                }
                else if (!string.IsNullOrEmpty(analogChannel))
                {
                    // A new VMS/HMS analog setup uses interval 250, minimum and maximum 0.0 and an
                    // undefined value type.
                    portSetup = VmsAnalogPortSetup.Create(analogChannel, 250, 0.0, 0.0, AnalogValueType.Undefined);
                }
            }
            else
            {
                if (properties.PortSetup.Value is SeapathAnalogPortSetup)
                {
                    SeapathAnalogPortSetup seapath = properties.PortSetup.Value as SeapathAnalogPortSetup;

                    // The existing Seapath setup is rebuilt with the same kind: a function setup
                    // keeps gain and offset, and a min/max setup keeps its limits.
                    if (seapath.Type == AnalogPortType.Function)
                    {
                        portSetup = SeapathAnalogPortSetup.CreateFunctionSetup(seapath.Channel, seapath.Gain, seapath.Offset, seapath.ValueType);
                    }
                    else
                    {
                        portSetup = SeapathAnalogPortSetup.CreateMinMaxSetup(seapath.Channel, seapath.MinValue, seapath.MaxValue, seapath.ValueType);
                    }
                }
                else if (!string.IsNullOrEmpty(analogChannel))
                {
                    // Default for a Seapath analog output: a function setup with gain 0 and offset
                    // 0.
                    portSetup = SeapathAnalogPortSetup.CreateFunctionSetup(analogChannel, 0.0d, 0.0d, AnalogValueType.Function);
                }
            }

            return portSetup;
        }

        /// <summary>
        /// Starts from interface "any", ports 13001/13001, unicast and a fixed remote IP, then
        /// takes each usable field from an existing UDP setup that is not None. DGPS 464 radios
        /// ignore all of this and get their own setup with a fixed address.
        /// </summary>
        private static PortSetup CreateValidEthernetPortSetup(ISharedProperties properties)
        {
            string nwInterface = "any";
            string localPort = "13001";
            string remotePort = "13001";
            UdpPortSetup.EUdpType type = UdpPortSetup.EUdpType.UniCast;
            string remoteIp = "192.168.0.10";

            if (properties.PortSetup.Value is UdpPortSetup)
            {
                UdpPortSetup udpSetup = properties.PortSetup.Value as UdpPortSetup;
                if (!udpSetup.IsNone)
                {
                    // The network interface is kept only when set and the setup is not marked
                    // invalid, so a missing interface falls back to "any".
                    if (!string.IsNullOrEmpty(udpSetup.UdpPortKey.NetworkInterface) && !udpSetup.IsInvalid)
                        nwInterface = udpSetup.UdpPortKey.NetworkInterface;
                    if (!string.IsNullOrEmpty(udpSetup.UdpPortKey.LocalPort))
                        localPort = udpSetup.UdpPortKey.LocalPort;
                    if (!string.IsNullOrEmpty(udpSetup.UdpPortKey.RemotePort))
                        remotePort = udpSetup.UdpPortKey.RemotePort;
                    if (udpSetup.UdpType != UdpPortSetup.EUdpType.Unknown)
                        type = udpSetup.UdpType;
                    // The remote IP is copied unchanged, without the emptiness test used for the
                    // other fields.
                    remoteIp = udpSetup.RemoteIp;
                }
            }

            if (properties is Dgps464Properties)
            {
                return Dgps464UdpPortSetup.Create("192.168.1.30");
            }
            else
            {
                return UdpPortSetup.Create(nwInterface, localPort, remotePort, type, remoteIp);
            }
        }

        /// <summary>
        /// Starts from 9600 baud, no parity, 8 data bits, 1 stop bit and RS232, then keeps each
        /// defined field of an existing serial setup. With no usable port the first offered port is
        /// chosen, and null is returned when none is free.
        /// </summary>
        private PortSetup CreateValidSerialPortSetup(ISharedProperties properties)
        {
            string comPort = string.Empty;
            SerialPortSetup.EBaudRate baudRate = SerialPortSetup.EBaudRate.Baud9600;
            SerialPortSetup.EParity parity = SerialPortSetup.EParity.None;
            byte dataBits = 8;
            byte stopBits = 1;
            SerialPortSetup.EElectricalInterface electricalInterface = SerialPortSetup.EElectricalInterface.RS232;

            if (properties.PortSetup.Value is SerialPortSetup)
            {
                SerialPortSetup serialSetup = properties.PortSetup.Value as SerialPortSetup;
                if (!serialSetup.IsNone)
                {
                    // An invalid or None port key leaves comPort empty, so a new port is looked up
                    // below.
                    if (!serialSetup.SerialPortKey.IsNone && !serialSetup.IsInvalid)
                        comPort = serialSetup.SerialPortKey.PortName;
                    if (serialSetup.BaudRate != SerialPortSetup.EBaudRate.Undefined)
                        baudRate = serialSetup.BaudRate;
                    if (serialSetup.Parity != SerialPortSetup.EParity.Undefined)
                        parity = serialSetup.Parity;
                    if (serialSetup.DataBits != 0)
                        dataBits = serialSetup.DataBits;
                    if (serialSetup.StopBits != 0)
                        stopBits = serialSetup.StopBits;
                    if (serialSetup.ElectricalInterface != SerialPortSetup.EElectricalInterface.Unknown)
                        electricalInterface = serialSetup.ElectricalInterface;
                }
            }

            // ConstructInterfaceList applies the category and used-port filters, so the port
            // chosen here is one no other enabled interface holds.
            if (string.IsNullOrEmpty(comPort))
            {
                ICollection<string> choices = ConstructInterfaceList(InterfaceType.Serial, properties);
                if (choices.Count > 0)
                {
                    comPort = choices.First();

                    // The mapper's electrical type for the port overrides the default. "unknown"
                    // sets Unknown, "user" keeps the current value, and any other text is parsed.
                    string electType = NavEngineInterfaceMapper.Instance.GetElectricType(comPort);
                    if (!string.IsNullOrEmpty(electType))
                    {
                        if (String.Equals(electType, "unknown", StringComparison.OrdinalIgnoreCase))
                        {
                            electricalInterface = SerialPortSetup.EElectricalInterface.Unknown;
                        }
                        else if (!String.Equals(electType, "user", StringComparison.OrdinalIgnoreCase))
                        {
                            electricalInterface = Taltezo.HmiLib.Network.SerialPortSetup.ParseElectricalInterface(electType);
                        }
                    }

                }
                else
                {
                    // Null tells CreateValidPortSetup's caller that no serial port is available.
                    return null;
                }
            }

            // DGPS 464 radios get a setup built from the port name alone; the line settings
            // gathered above are not used.
            if (properties is Dgps464Properties)
            {
                return Dgps464SerialPortSetup.Create(comPort);
            }
            else
            {
                return SerialPortSetup.Create(comPort, baudRate, parity, dataBits, stopBits, electricalInterface);
            }

        }

        /// <summary>
        /// Returns the choices for one filter or option list, together with the enum type of the
        /// keys in dataSourceType so the caller can read them. A property object that does not fit
        /// the requested list gives an empty dictionary with the type still set.
        /// </summary>
        public IDictionary<object, string> ConstructDataSource(ISharedProperties properties, DataSourceType type, out Type dataSourceType)
        {
            IDictionary<object, string> dataSource = new Dictionary<object, string>();
            switch (type)
            {
                case DataSourceType.NmeaFilter:
                    if (properties is NmeaProperties || properties is TelegramOutProperties)
                    {
                        // VMS and HMS get a fixed set of eight sentence types; other products get
                        // the GNSS set below, extended by product.
                        if (TaltezoProductUtils.IsVMS(_product) || TaltezoProductUtils.IsHMS(_product))
                        {
                            dataSource.Add(NmeaType.GGA, NmeaTypeConversion.NmeaTypeToString(NmeaType.GGA));
                            dataSource.Add(NmeaType.GLL, NmeaTypeConversion.NmeaTypeToString(NmeaType.GLL));
                            dataSource.Add(NmeaType.VTG, NmeaTypeConversion.NmeaTypeToString(NmeaType.VTG));
                            dataSource.Add(NmeaType.HDT, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDT));
                            dataSource.Add(NmeaType.HDG, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDG));
                            dataSource.Add(NmeaType.MWD, NmeaTypeConversion.NmeaTypeToString(NmeaType.MWD));
                            dataSource.Add(NmeaType.MWV, NmeaTypeConversion.NmeaTypeToString(NmeaType.MWV));
                            dataSource.Add(NmeaType.XDR, NmeaTypeConversion.NmeaTypeToString(NmeaType.XDR));

                        }
                        else
                        {
                            dataSource.Add(NmeaType.DTM, NmeaTypeConversion.NmeaTypeToString(NmeaType.DTM));
                            dataSource.Add(NmeaType.GBS, NmeaTypeConversion.NmeaTypeToString(NmeaType.GBS));
                            dataSource.Add(NmeaType.GGA, NmeaTypeConversion.NmeaTypeToString(NmeaType.GGA));
                            dataSource.Add(NmeaType.GLL, NmeaTypeConversion.NmeaTypeToString(NmeaType.GLL));
                            dataSource.Add(NmeaType.GNS, NmeaTypeConversion.NmeaTypeToString(NmeaType.GNS));
                            dataSource.Add(NmeaType.GRS, NmeaTypeConversion.NmeaTypeToString(NmeaType.GRS));
                            dataSource.Add(NmeaType.GSA, NmeaTypeConversion.NmeaTypeToString(NmeaType.GSA));
                            dataSource.Add(NmeaType.GST, NmeaTypeConversion.NmeaTypeToString(NmeaType.GST));
                            dataSource.Add(NmeaType.GSV, NmeaTypeConversion.NmeaTypeToString(NmeaType.GSV));
                            dataSource.Add(NmeaType.RMC, NmeaTypeConversion.NmeaTypeToString(NmeaType.RMC));
                            dataSource.Add(NmeaType.ZDA, NmeaTypeConversion.NmeaTypeToString(NmeaType.ZDA));
                            dataSource.Add(NmeaType.VTG, NmeaTypeConversion.NmeaTypeToString(NmeaType.VTG));
                            dataSource.Add(NmeaType.VBW, NmeaTypeConversion.NmeaTypeToString(NmeaType.VBW));

                            if (TaltezoProductUtils.SupportsRelPos(_product))
                            {
                                dataSource.Add(NmeaType.PSKRB, NmeaTypeConversion.NmeaTypeToString(NmeaType.PSKRB));
                            }
                            if (TaltezoProductUtils.IsSeapath(_product))
                            {
                                dataSource.Add(NmeaType.P20, NmeaTypeConversion.NmeaTypeToString(NmeaType.P20));
                                dataSource.Add(NmeaType.P21, NmeaTypeConversion.NmeaTypeToString(NmeaType.P21));
                                dataSource.Add(NmeaType.P22, NmeaTypeConversion.NmeaTypeToString(NmeaType.P22));
                                dataSource.Add(NmeaType.P23, NmeaTypeConversion.NmeaTypeToString(NmeaType.P23));
                                dataSource.Add(NmeaType.P24, NmeaTypeConversion.NmeaTypeToString(NmeaType.P24));
                                dataSource.Add(NmeaType.ROT, NmeaTypeConversion.NmeaTypeToString(NmeaType.ROT));
                                dataSource.Add(NmeaType.HDT, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDT));
                            }

                            if (TaltezoProductUtils.Is5D(_product))
                                dataSource.Add(NmeaType.HDT, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDT));

                            // ALL is added last, after the product-specific types.
                            dataSource.Add(NmeaType.ALL, NmeaTypeConversion.NmeaTypeToString(NmeaType.ALL));
                        }
                    }
                    dataSourceType = typeof(NmeaType);
                    break;
                case DataSourceType.XdrFilter:
                    if(properties is NmeaProperties)
                    {
                        dataSource.Add(XdrName.Temperature, NmeaProperties.XdrTypeToString( XdrName.Temperature ) );
                        dataSource.Add(XdrName.Pressure, NmeaProperties.XdrTypeToString( XdrName.Pressure ) );
                        dataSource.Add(XdrName.Humidity, NmeaProperties.XdrTypeToString( XdrName.Humidity ) );
                    }
                    dataSourceType = typeof( XdrName );
                    break;
                case DataSourceType.MiscFilter:
                    if (properties is NmeaProperties)
                    {
                        dataSource.Add(MRU5DataFormat.Sonic, this.ConstructMiscFilterString(MRU5DataFormat.Sonic));
                        dataSource.Add(MRU5DataFormat.Depth, this.ConstructMiscFilterString(MRU5DataFormat.Depth));
                        dataSource.Add(MRU5DataFormat.THS, this.ConstructMiscFilterString(MRU5DataFormat.THS));
                    }
                    dataSourceType = typeof( MRU5DataFormat );
                    break;

                case DataSourceType.TelegramOption:
                    if( properties is TelegramOutProperties)
                    {
                        TelegramOutProperties telegramOutProperties = properties as TelegramOutProperties;
                        // Options depend on the telegram's current output format, so the list must
                        // be rebuilt after the format changes.
                        if (telegramOutProperties.Output.Value == TelegramOutProperties.TelegramOutFormat.SPECTRA)
                        {
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.ReduceEllipsoidRange, 
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.ReduceEllipsoidRange));
                        }
                        else if (telegramOutProperties.Output.Value == TelegramOutProperties.TelegramOutFormat.NMEA)
                        {
                            if (TaltezoProductUtils.IsSeapath( _product) )
                            {
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.OutputResiduals,
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.OutputResiduals));
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.CopyVTGtoVHW,
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.CopyVTGtoVHW));
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.EmptyFieldsInHDT,
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.EmptyFieldsInHDT));
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.InertialRPHOnly,
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.InertialRPHOnly));
                            }
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.UTCFromZDA, 
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.UTCFromZDA));
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.NoExtraGNSMessage, 
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.NoExtraGNSMessage));
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.FixedGGACorrAgeLimit, 
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.FixedGGACorrAgeLimit));
                            if (TaltezoProductUtils.SupportsIMU(_product))
                            {
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.GNSSSolutionOnly,
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.GNSSSolutionOnly));
                            }
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.ForceGQIWhenHPXPG2,
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.ForceGQIWhenHPXPG2));
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.FreezeNmeaPosWhenInvalid,
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.FreezeNmeaPosWhenInvalid));
                            if (TaltezoProductUtils.IsSeapath(_product))
                            {
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.UseCurrentGNSSInfo, 
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.UseCurrentGNSSInfo));
                            }
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.IgnoreGGASatLimit, 
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.IgnoreGGASatLimit));
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.UseModifiedDQI,
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.UseModifiedDQI));
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.UseExternalAttitude, 
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.UseExternalAttitude));
                            if (TaltezoProductUtils.SupportsRelPos(_product))
                            {
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.ReduceEllipsoidRange, 
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.ReduceEllipsoidRange));
                            }
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.DpGga,
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.DpGga));

                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.UdpSep,
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.UdpSep));


                        }
                        else
                        {
                            // Formats other than SPECTRA and NMEA get at most three options:
                            // InertialRPHOnly for Seapath, GNSSSolutionOnly when the product
                            // supports IMU, and UseExternalAttitude.
                            if (TaltezoProductUtils.IsSeapath(_product))
                            {
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.InertialRPHOnly,
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.InertialRPHOnly));
                            }
                            if (TaltezoProductUtils.SupportsIMU(_product))
                            {
                                dataSource.Add(TelegramOutProperties.TelegramOutOptions.GNSSSolutionOnly,
                                    TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.GNSSSolutionOnly));
                            }
                            dataSource.Add(TelegramOutProperties.TelegramOutOptions.UseExternalAttitude, 
                                TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptions.UseExternalAttitude));
                        }
                    }
                    dataSourceType = typeof(TelegramOutProperties.TelegramOutOptions);
                    break;
                case DataSourceType.Datum:
                    if (properties is TelegramOutProperties)
                    {
                        dataSource.Add(DatumType.Wgs84, Datum.ToString(DatumType.Wgs84));
                        dataSource.Add(DatumType.User, Datum.ToString(DatumType.User));
                        dataSource.Add(DatumType.Nad83, Datum.ToString(DatumType.Nad83));
                        dataSource.Add(DatumType.BalticTM30NE, Datum.ToString(DatumType.BalticTM30NE, true));
                        dataSource.Add(DatumType.BalticSweden, Datum.ToString(DatumType.BalticSweden, true));
                        dataSource.Add(DatumType.BritishOS_GB36, Datum.ToString(DatumType.BritishOS_GB36, true));
                        dataSource.Add(DatumType.BritishOS_ODN, Datum.ToString(DatumType.BritishOS_ODN, true));
                        dataSource.Add(DatumType.RDN2000, Datum.ToString(DatumType.RDN2000, true));
                        dataSource.Add(DatumType.ETRS89_TM30, Datum.ToString(DatumType.ETRS89_TM30, true)); 
                    }
                    dataSourceType = typeof(DatumType);
                    break;
                case DataSourceType.Dgnss:
                    if (properties is DgnssProperties)
                    {
                        // NONE, RTCM2 and AIS are offered to every product. RTCM3 and CMR need
                        // Seapath or 5D, and HPXPG2 needs L2 support.
                        dataSource.Add(DgnssProperties.EDGNSSType.NONE, DgnssProperties.EDGNSSTypeToFriendlyString(DgnssProperties.EDGNSSType.NONE));
                        dataSource.Add(DgnssProperties.EDGNSSType.RTCM2, DgnssProperties.EDGNSSTypeToFriendlyString(DgnssProperties.EDGNSSType.RTCM2));
                        if (TaltezoProductUtils.IsSeapath(Product) || TaltezoProductUtils.Is5D(Product))
                        {
                            dataSource.Add(DgnssProperties.EDGNSSType.RTCM3, DgnssProperties.EDGNSSTypeToFriendlyString(DgnssProperties.EDGNSSType.RTCM3));
                            dataSource.Add(DgnssProperties.EDGNSSType.CMR, DgnssProperties.EDGNSSTypeToFriendlyString(DgnssProperties.EDGNSSType.CMR));
                        }
                        if (TaltezoProductUtils.SupportsL2(Product))
                        {
                            dataSource.Add(DgnssProperties.EDGNSSType.HPXPG2, DgnssProperties.EDGNSSTypeToFriendlyString(DgnssProperties.EDGNSSType.HPXPG2));
                        }
                        dataSource.Add(DgnssProperties.EDGNSSType.AIS, DgnssProperties.EDGNSSTypeToFriendlyString(DgnssProperties.EDGNSSType.AIS));

                    }
                    dataSourceType = typeof(DgnssProperties.EDGNSSType);
                    break;
                case DataSourceType.RadioLink:
                    if (properties is RadioLinkProperties)
                    {
                        dataSource.Add(RadioLinkProperties.ERadioLinkType.None, RadioLinkProperties.ERadioLinkTypeToFriendlyString(RadioLinkProperties.ERadioLinkType.None));
                        dataSource.Add(RadioLinkProperties.ERadioLinkType.VCU, RadioLinkProperties.ERadioLinkTypeToFriendlyString(RadioLinkProperties.ERadioLinkType.VCU));
                        dataSource.Add(RadioLinkProperties.ERadioLinkType.Other, RadioLinkProperties.ERadioLinkTypeToFriendlyString(RadioLinkProperties.ERadioLinkType.Other));
                    }
                    dataSourceType = typeof(RadioLinkProperties.ERadioLinkType);
                    break;
                // Unknown source types get an empty dictionary, with typeof(System.Nullable) as
                // the reported key type.
                default:
                    dataSourceType = typeof(System.Nullable);
                    break;
            }

            return dataSource;
        }

        /// <summary>
        /// Example shape: "&lt;short name&gt; - &lt;long name&gt;", formatted with the framework
        /// culture.
        /// </summary>
        private string ConstructMiscFilterString(MRU5DataFormat format)
        {
            return string.Format(ENFormat.FrameworkCulture, "{0} - {1}", VmsMruProperties.MruFormatToShortString(format), VmsMruProperties.MruFormatToString(format));
        }
        
        public IDictionary<string, string> ConstructMonitoringPointCollection( ISharedProperties properties )
        {
            // Copying keeps the caller's change below, and any later ones, out of _mpCollection.
            IDictionary<string, string> map = new Dictionary<string, string>(_mpCollection);
            // Analog interfaces cannot use the GPS monitoring point, so it is removed from their
            // copy.
            if( properties.IOType == InterfaceType.Analog ) // Remove GPS from list
            {
                map.Remove("GPS");
            }

            return map;
        }

        public bool UpdateInterface(ISharedProperties changedInterface, bool enabled)
        {
            return false;
        }

        /// <summary>
        /// Prepares a telegram output for user editing. With NMEA output, sentence types that
        /// IsValidNMEA rejects are dropped. With any other format, options that fail validation are
        /// cleared and the format stays, while valid options lead to a switch to NMEA.
        /// </summary>
        public void MakeInterfaceUserEditable(ISharedProperties readOnlyInterface)
        {
            if (readOnlyInterface is TelegramOutProperties)
            {
                TelegramOutProperties properties = readOnlyInterface as TelegramOutProperties;
                if (properties.Output.Value == TelegramOutProperties.TelegramOutFormat.NMEA)
                {
                    // Invalid messages are gathered first and removed afterwards, because removing
                    // from the collection while enumerating it would throw.
                    List<NmeaType> removeMessages = new List<NmeaType>();
                    foreach (NmeaType message in properties.NmeaMessage.Value)
                    {
                        if (!TelegramOutProperties.IsValidNMEA(message))
                        {
                            removeMessages.Add(message);
                        }
                    }
                    foreach (NmeaType message in removeMessages)
                    {
                        properties.NmeaMessage.Value.Remove(message);
                    }
                }
                else
                {
                    // Invalid options are reset to None and the method returns, so the output
                    // format is not changed in that case.
                    if (!properties.ValidateOptions())
                    {
                        properties.Options.Value = TelegramOutProperties.TelegramOutOptions.None;
                        return;
                    }
                    properties.Output.Value = TelegramOutProperties.TelegramOutFormat.NMEA;
                }
            }
        }
        #region IO Types
        /// <summary>
        /// Copies the property named propertyName from properties to every other interface of
        /// exactly the same runtime type. propertyName must name a public property of that type, or
        /// GetProperty returns null and the copy fails.
        /// </summary>
        public void UpdateAllIntefacesOfType(ISharedProperties properties, string propertyName)
        {
            Type type = properties.GetType();
            PropertyInfo propertyToUpdate = type.GetProperty(propertyName);

            foreach (ISharedProperties target in _interfaceList)
            {
                if (!Object.ReferenceEquals(target, properties))
                {
                    Type subType = target.GetType();

                    // Exact type equality means subclasses and base classes are not updated.
                    if (subType.Equals(type))
                    {
                        PropertyInfo propInfo = subType.GetProperty(propertyName);
                        // A writable property is assigned directly, so both interfaces may end up
                        // referring to the same value object.
                        if (propInfo.CanWrite)
                        {
                            propInfo.SetValue(target, propertyToUpdate.GetValue(properties, null), null);
                        }
                        else
                        {
                            // For a read-only property, the property's own type must expose a
                            // writable "Value"; the inner value is then copied into the target's
                            // existing wrapper. Without such a Value the target is left unchanged.
                            Type propInfoType = propInfo.PropertyType;
                            PropertyInfo valueInfo = propInfoType.GetProperty("Value");
                            if (null != valueInfo && valueInfo.CanWrite)
                            {
                                object targetObject = propertyToUpdate.GetValue(target, null);
                                object propValue = propertyToUpdate.GetValue(properties, null);
                                valueInfo.SetValue(targetObject, valueInfo.GetValue(propValue, null), null);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Checks one interface against its own limits and against the other interfaces, and stores
        /// the result in HasErrors. Several checks only overwrite message, so when more than one
        /// fails the message is the last failure found. The early returns in the DGNSS radio checks
        /// skip the HasErrors update at the end.
        /// </summary>
        public bool ValidateInterface(ISharedProperties properties, out string message)
        {
            message = string.Empty;
            bool isValid = true;

            // Read only entities are always valid
            if (properties.ReadOnlyPortSetup)
            {
                // Read-only port setups return before any check, and HasErrors is left as it is.
                return true;
            }

            // MRC products use their own rules, and the shared checks in ValidateSharedProperties
            // are not run for them.
            if (TaltezoProductUtils.IsMrc(Product))
            {
                MrcUdpProperties udpProps = properties as MrcUdpProperties;
                MrcSerialProperties comProps = properties as MrcSerialProperties ;
                MrcAnalogProperties analogProps = properties as MrcAnalogProperties;
                if (udpProps != null)
                {
                    MrcUdpPortSetup portSetup = udpProps.PortSetup.Value as MrcUdpPortSetup;
                    int port = 0;
                    // Incoming MRC UDP interfaces are checked on their local port, all others on
                    // their remote port. Example: "70000" fails the range check and "abc" fails to
                    // parse.
                    string portString = properties.Direction == NetworkDirection.In ? portSetup.UdpPortKey.LocalPort : portSetup.UdpPortKey.RemotePort;
                    if (Int32.TryParse(portString, out port))
                    {
                        if (port < 1 || port > UInt16.MaxValue)
                        {
                            message = "Port must be in the range [1, 65535]";
                            isValid = false;
                        }
                    }
                    else
                    {
                        message = "Port must be an integer";
                        isValid = false;
                    }

                    if (isValid)
                    {
                        // A port already used by another enabled Ethernet interface is refused;
                        // GetPortCount picks each side's local or remote port from its own
                        // direction.
                        UdpPortKey portKey = portSetup.PortKey as UdpPortKey;
                        if (portKey != null && GetPortCount(portKey, properties.Direction) > 0)
                        {
                            message = "The port is used by another interface";
                            isValid = false;
                        }
                    }
                }
                else if (comProps != null && comProps.Direction != NetworkDirection.In)
                {
                    // Only MRC serial ports that send data have an interval limit tied to the baud
                    // rate.
                    isValid = ValidateIntervalSetting(comProps, out message);
                }
                else if (analogProps != null)
                {
                    AnalogPortSetup analogSetup = analogProps.PortSetup.Value as AnalogPortSetup;
                    // MRC analog function setups limit gain and offset to [-1000, 1000], and
                    // min/max setups pass.
                    if (analogSetup.Type == AnalogPortType.Function)
                    {
                        if (analogSetup.Gain < -1000.0 || analogSetup.Gain > 1000.0)
                        {
                            message = "Gain must be in the range [-1000, 1000]";
                            isValid = false;
                        }
                        else if (analogSetup.Offset < -1000.0 || analogSetup.Offset > 1000.0)
                        {
                            message = "Offset must be in the range [-1000, 1000]";
                            isValid = false;
                        }
                        else
                        {
                            isValid = true;
                        }
                    }
                    else
                    {
                        isValid = true;
                    }
                }

                // The shared MRC checks assume every non-analog MRC interface is an MrcProperties,
                // since mruProperties is used without a null check.
                if (isValid && analogProps == null) // Not for analog
                {
                    MrcProperties mruProperties = properties as MrcProperties;
                    // Interface that uses MRC properties
                    if (mruProperties.Direction != NetworkDirection.In)
                    {
                        if ((mruProperties.Protocol != Mru5pProtocols.NMEA) && (mruProperties.Protocol != Mru5pProtocols.MruReference) )
                        {
                            // An interval of 0 passes. Other values must lie from 5 to 900000;
                            // e.g. 3 is refused and 5 passes.
                            if (mruProperties.Interval == 0)
                            {
                                // Top level output messages like NMEA can have 0 interval, assume it to be port specific
                                isValid = true;
                            }
                            else if (mruProperties.Interval < 5 || mruProperties.Interval > 900000)
                            {
                                message = "Interval must be in the range [5, 90000]";
                                isValid = false;
                            }

                            // Mru4 protocols take a token from 10 to 100; every other protocol
                            // needs a token from 0 to 3.
                            if (mruProperties.Protocol == Mru5pProtocols.Mru4 || mruProperties.Protocol == Mru5pProtocols.Mru4Simulation)
                            {
                                if (mruProperties.Token < 10 || mruProperties.Token > 100)
                                {
                                    message = "Token must be in the range [10, 100]";
                                    isValid = false;
                                }
                            }
                            else
                            {
                                if(mruProperties.Token < 0 || mruProperties.Token > 3)
                                {
                                    message = "A location must be specified";
                                    isValid = false;
                                }
                            }

                            // A channel may carry at most 24 variables, and the Mru4 protocols
                            // need at least one.
                            ICollection< ISensorVariable > vars = mruProperties.Vars;
                            if (vars.Count > 24)
                            {
                                message = "The maximum numbers of variables per channel is 24";
                                isValid = false;
                            }
                            else if ((mruProperties.Protocol == Mru5pProtocols.Mru4 || mruProperties.Protocol == Mru5pProtocols.Mru4Simulation) && vars.Count == 0)
                            {
                                message = "At least one variable must be defined";
                                isValid = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Non-MRC interfaces pass the shared port checks first; the class-specific checks
                // below run only when those pass.
                isValid = ValidateSharedProperties(properties, out message);
                if (isValid)
                {
                    if (properties is TelegramOutProperties)
                    {
                        TelegramOutProperties tgProperties = properties as TelegramOutProperties;
                        // NMEA output with no sentence selected is refused, since nothing would be
                        // sent.
                        if (tgProperties.Output.Value == TelegramOutProperties.TelegramOutFormat.NMEA && tgProperties.NmeaMessage.Value.Count == 0)
                        {
                            message = "NMEA format requires one or more messages to be selected";
                            isValid = false;
                        }
                        // Interval must lie in [0.005, 300]. NaN is tested on its own because
                        // comparisons with NaN are false. Example: 0.001 fails and 0.005 passes.
                        if (double.IsNaN(tgProperties.Interval.Value) || tgProperties.Interval.Value > 300.0 || tgProperties.Interval.Value < 0.005)
                        {
                            message = "Interval is invalid (should be in range [0.005, 300.000])";
                            isValid = false;
                        }
                        // The talker must be "default", in any case, or exactly two characters
                        // long; the check is on length only.
                        if (!String.Equals(tgProperties.NmeaTalker.Value, "default", StringComparison.OrdinalIgnoreCase) && tgProperties.NmeaTalker.Value.Length != 2)
                        {
                            message = "NMEA talker ID has to consist of two letters";
                            isValid = false;
                        }
                    }
                    else if (properties is DgnssProperties)
                    {
                        DgnssProperties dgnssProperties = properties as DgnssProperties;
                        // A negative timeout is refused and 0 is accepted.
                        if (dgnssProperties.Timeout.Value < 0)
                        {
                            message = "Timeout is invalid (should be higher than 0)";
                            isValid = false;
                        }
                        if (dgnssProperties.Radio != null)
                        {
                            if (dgnssProperties.Radio.IOType == InterfaceType.Ethernet)
                            {
                                var port = dgnssProperties.Radio.PortSetup.Value as UdpPortSetup;
                                // An Ethernet radio needs a UDP setup with a valid remote IP, and
                                // its address kind must match its UDP type, as in the shared
                                // Ethernet checks.
                                if (port == null || !port.ValidRemoteIp)
                                {
                                    message = "Invalid IP address given for DGPS 464 radio configuration.";
                                    return false;
                                }
                                UdpPortSetup.EUdpType type = UdpPortSetup.EUdpType.Unknown;
                                // The link's own direction, not the radio's, decides between the
                                // receive and send variants of the address kind.
                                AnalyzeIpAddress(port.RemoteIp, properties.Direction, out type);
                                if (type != port.UdpType)
                                {
                                    message = "IP address doesn't match type of protocol for DGPS 464 radio.";
                                    return false;
                                }
                            }
                            else if (dgnssProperties.Radio.IOType == InterfaceType.Serial)
                            {
                                var port = dgnssProperties.Radio.PortSetup.Value as SerialPortSetup;
                                var key = port.SerialPortKey;
                                if (port.IsInvalid)
                                {
                                    message = "Communication port is missing on DGPS 464 radio.";
                                    return false;
                                }

                                // Search for de−selection of used port on other interfaces
                                foreach (ISharedProperties candidate in _interfaceList.Where(candidate =>
                                    !candidate.IsDisabled && candidate.IOType == InterfaceType.Serial))
                                {
                                    // A serial radio's port is compared with every other enabled
                                    // serial interface and with the radios of other DGNSS links,
                                    // so two users of one port are refused.
                                    if (!Object.ReferenceEquals(dgnssProperties.Radio, candidate))
                                    {
                                        SerialPortKey candidatePortKey = candidate.PortSetup.Value.PortKey as SerialPortKey;
                                        if (candidatePortKey != null)
                                        {
                                            if (String.Equals(key.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                                            {
                                                message = "The port settings are used by " + candidate.DisplayName;
                                                return false;
                                            }
                                        }

                                        // Another link's radio counts only when it is a different
                                        // radio object; the same radio shared by two links is not
                                        // reported here.
                                        if (candidate is DgnssProperties)
                                        {
                                            DgnssProperties otherDgnss = candidate as DgnssProperties;
                                            if (otherDgnss.Radio != null && !Object.ReferenceEquals(dgnssProperties.Radio, otherDgnss.Radio))
                                            {
                                                candidatePortKey = otherDgnss.Radio.PortSetup.Value.PortKey as SerialPortKey;
                                                if (candidatePortKey != null)
                                                {
                                                    if (String.Equals(key.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        message = "The port settings are used by " + otherDgnss.Radio.DisplayName;
                                                        return false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Applies to every class implementing ITelegramInProperties, after the
                    // class-specific checks above have run.
                    if (properties is ITelegramInProperties)
                    {
                        ITelegramInProperties telegramInProperties = properties as ITelegramInProperties;
                        if (telegramInProperties.Timeout.Value < 0)
                        {
                            message = "Timeout is invalid (should be higher than 0)";
                            isValid = false;
                        }
                        // ExtInterval must be at least 0.001; NaN is refused separately.
                        if (double.IsNaN(telegramInProperties.ExtInterval.Value) || telegramInProperties.ExtInterval.Value < 0.001)
                        {
                            message = "Interval is invalid (should be in range <, 0.001])";
                            isValid = false;
                        }

                        // Each enabled telegram input must have its own priority. All clashes are
                        // found, and message names the last interface in list order that shares
                        // the priority.
                        foreach (ITelegramInProperties candidate in _interfaceList.Where(candidate => candidate is ITelegramInProperties && !candidate.IsDisabled))
                        {
                            if (!Object.ReferenceEquals(candidate, telegramInProperties))
                            {
                                if (candidate.Priority == telegramInProperties.Priority)
                                {
                                    message = candidate.DisplayName + " has same priority";
                                    isValid = false;
                                }

                            }
                        }
                    }
                }
            }

            // The flag feeds HasErrors on the model, which ignores it for disabled interfaces.
            properties.HasErrors = !isValid;
            return isValid;
        }

        /// <summary>
        /// Port checks shared by non-MRC interfaces, chosen by I/O type. Each returns at the first
        /// failure with its message; Ethernet setups are checked alone and then against other
        /// Ethernet interfaces, serial setups against other serial ports and radios, and analog
        /// setups against their numeric limits.
        /// </summary>
        private bool ValidateSharedProperties(ISharedProperties properties, out string message)
        {
            message = string.Empty;

            string network;
            if (properties.IOType == InterfaceType.Ethernet)
            {
                UdpPortSetup portSetup = properties.PortSetup.Value as UdpPortSetup;
                // A setup marked invalid lacks its network interface on the unit; this is tested
                // before the IP so the user sees that cause first.
                if (portSetup != null && portSetup.IsInvalid)
                {
                    message = "Network interface is missing on unit";
                    return false;
                }

                // A non-UDP setup on an Ethernet interface also ends here, as an invalid address.
                if (portSetup == null || !portSetup.ValidRemoteIp)
                {
                    message = "Invalid IP address.";
                    return false;
                }

                UdpPortSetup.EUdpType type = UdpPortSetup.EUdpType.Unknown;
                // The address decides the expected UDP type. Example: with direction In, a
                // broadcast address must be paired with Broadcast_RECEIVE, and any mismatch is
                // refused.
                AnalyzeIpAddress(portSetup.RemoteIp, properties.Direction, out type);
                if (type != portSetup.UdpType)
                {
                    message = "IP address doesn't match type of protocol.";
                    return false;
                }

                bool isAny = false;
                // The remote port must be "any" or a number from 1025 to 65535, and "any" is
                // refused when the interface sends.
                if (InvalidPortSetting(portSetup.UdpPortKey.RemotePort, out isAny))
                {
                    message = "Invalid remote port setting.";
                    return false;
                }
                if (properties.Direction == NetworkDirection.Out || properties.Direction == NetworkDirection.InOut)
                {
                    if (isAny)
                    {
                        message = "Remote port cannot be \"any\".";
                        return false;
                    }
                }

                // Local port rules match the remote ones, but "any" is refused when the interface
                // receives.
                if (InvalidPortSetting(portSetup.UdpPortKey.LocalPort, out isAny))
                {
                    message = "Invalid local port setting.";
                    return false;
                }

                if (properties.Direction == NetworkDirection.In || properties.Direction == NetworkDirection.InOut)
                {
                    if (isAny)
                    {
                        message = "Local port cannot be \"any\".";
                        return false;
                    }
                }


                // VMS and HMS accept only unicast. Other products accept broadcast and multicast
                // only for one direction, never InOut.
                if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
                {
                    switch (portSetup.UdpType)
                    {
                        case UdpPortSetup.EUdpType.Broadcast_RECEIVE:
                        case UdpPortSetup.EUdpType.Broadcast_SEND:
                        case UdpPortSetup.EUdpType.Multicast_RECEIVE:
                        case UdpPortSetup.EUdpType.Multicast_SEND:
                            message = "Cannot specify multicast or broadcast.";
                            return false;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (portSetup.UdpType)
                    {
                        case UdpPortSetup.EUdpType.Multicast_RECEIVE:
                        case UdpPortSetup.EUdpType.Multicast_SEND:
                            if (properties.Direction == NetworkDirection.InOut)
                            {
                                message = "Cannot specify multicast when direction is in/out.";
                                return false;
                            }
                            break;
                        case UdpPortSetup.EUdpType.Broadcast_RECEIVE:
                        case UdpPortSetup.EUdpType.Broadcast_SEND:
                            if (properties.Direction == NetworkDirection.InOut)
                            {
                                message = "Cannot specify broadcast when direction is in/out.";
                                return false;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Null means the port text is not a number, such as "any", and such ports are left
                // out of the reserved and conflict checks.
                UInt16? localPort = GetLocalEthernetPort(properties.PortSetup.Value);
                UInt16? remotePort = GetRemoteEthernetPort(properties.PortSetup.Value);

                // Either port in the reserved range fails. Example: local 31005 is refused, while
                // 31011 passes.
                if ((localPort != null && ((int)localPort) >= RESERVED_PORTS_START && localPort <= RESERVED_PORTS_END) ||
                    (remotePort != null && ((int)remotePort) >= RESERVED_PORTS_START && remotePort <= RESERVED_PORTS_END))
                {
                    message = "The port setting is reserved and cannot be used.";
                    return false;
                }

                // DGPS 464 radios are left out of the port conflict check, both as the interface
                // checked and as candidates.
                if (!(properties is Dgps464Properties))
                {
                    network = GetNetworkInterface(properties.PortSetup.Value);
                    foreach (ISharedProperties candidate in _interfaceList.Where(candidate => 
                        !candidate.IsDisabled && candidate.IOType == InterfaceType.Ethernet))
                    {
                        if (!(candidate is Dgps464Properties) && !Object.ReferenceEquals(candidate, properties))
                        {
                            UInt16? otherLocalPort = GetLocalEthernetPort(candidate.PortSetup.Value);
                            UInt16? otherRemotePort = GetRemoteEthernetPort(candidate.PortSetup.Value);
                            string otherInterface = GetNetworkInterface(candidate.PortSetup.Value);
                            // Ports can clash only on the same network interface, or when either
                            // side listens on "any", which covers every interface.
                            if (String.Equals(network, "any", StringComparison.OrdinalIgnoreCase) ||
                                String.Equals(otherInterface, "any", StringComparison.OrdinalIgnoreCase) ||
                                String.Equals(network, otherInterface, StringComparison.OrdinalIgnoreCase))
                            {
                                if (properties.Direction == NetworkDirection.In || properties.Direction == NetworkDirection.InOut)
                                {
                                    if (localPort.HasValue && otherLocalPort.HasValue && localPort == otherLocalPort)
                                    {
                                        UdpPortSetup.EUdpType commonType;
                                        bool hasEqualRemoteAddress = IsEqualRemoteAddress(properties.PortSetup.Value, candidate.PortSetup.Value, out commonType);
                                        // Different UDP types leave commonType as Unknown, which
                                        // also counts as a clash.
                                        if (commonType != UdpPortSetup.EUdpType.UniCast || hasEqualRemoteAddress)
                                        {
                                            message = "The port settings are used by " + candidate.DisplayName;
                                            return false;
                                        }
                                    }
                                }
                                // Senders clash on any equal remote port, whatever the addresses.
                                if (properties.Direction == NetworkDirection.Out || properties.Direction == NetworkDirection.InOut)
                                {
                                    if (remotePort.HasValue && otherRemotePort.HasValue && remotePort == otherRemotePort)
                                    {
                                        message = "The port settings are used by " + candidate.DisplayName;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (properties.IOType == InterfaceType.Serial)
            {
                // A serial setup marked invalid means its port is missing on the unit, and this
                // check comes before the conflict search.
                SerialPortSetup portSetup = properties.PortSetup.Value as SerialPortSetup;
                var key = portSetup.SerialPortKey;
                if (portSetup.IsInvalid)
                {
                    message = "Communication port is missing on unit";
                    return false;
                }

                // Search for de−selection of used port on other interfaces
                foreach (ISharedProperties candidate in _interfaceList.Where(candidate =>
                    !candidate.IsDisabled && candidate.IOType == InterfaceType.Serial))
                {
                    // The selected port name is compared, ignoring case, with every other enabled
                    // serial interface and with other DGNSS links' radios; the first match is
                    // reported.
                    if (!Object.ReferenceEquals(properties, candidate))
                    {
                        SerialPortKey candidatePortKey = candidate.PortSetup.Value.PortKey as SerialPortKey;
                        if (candidatePortKey != null)
                        {
                            if (String.Equals(key.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                            {
                                message = "The port settings are used by " + candidate.DisplayName;
                                return false;
                            }
                        }

                        // The radio check is skipped when the radio is the interface being
                        // validated, so a radio does not clash with itself.
                        if (candidate is DgnssProperties)
                        {
                            DgnssProperties dgnss = candidate as DgnssProperties;
                            if (dgnss.Radio != null && !Object.ReferenceEquals(properties, dgnss.Radio))
                            {
                                candidatePortKey = dgnss.Radio.PortSetup.Value.PortKey as SerialPortKey;
                                if (candidatePortKey != null)
                                {
                                    if (String.Equals(key.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                                    {
                                        message = "The port settings are used by " + dgnss.Radio.DisplayName;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (properties.IOType == InterfaceType.Analog)
            {
                var port = properties.PortSetup.Value as AnalogPortSetup;
                if (port.IsInvalid)
                {
                    message = "Communication port is missing on unit";
                    return false;
                }

                // Function setups need gain and offset that are numbers within [-1000, 1000].
                // Min/max setups need numbers at both ends, with no range limit. Any other type
                // fails.
                switch (port.Type)
                {
                    case AnalogPortType.Function:
                        if (double.IsNaN(port.Gain))
                        {
                            message = "Gain is not a valid number";
                            return false;
                        }
                        if (port.Gain < -1000.0 || port.Gain > 1000.0)
                        {
                            message = "Gain has to be in the range [-1000.00, 1000.00]";
                            return false;
                        }
                        if (double.IsNaN(port.Offset))
                        {
                            message = "Offset is not a valid number";
                            return false;
                        }
                        if (port.Offset < -1000.0 || port.Offset > 1000.0)
                        {
                            message = "Offset has to be in the range [-1000.00, 1000.00]";
                            return false;
                        }
                        break;
                    case AnalogPortType.MinMax:
                        if (double.IsNaN(port.MinValue))
                        {
                            message = "Minimum value is not a valid number";
                            return false;
                        }
                        if (double.IsNaN(port.MaxValue))
                        {
                            message = "Maximum value is not a valid number";
                            return false;
                        }
                        break;
                    default:
                        message = "Analog port is of unknown type";
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Counts other enabled Ethernet interfaces using the same port, each side reading its
        /// local port when its direction is In and its remote port otherwise. Example: an In
        /// interface on local "5000" and an Out interface sending to remote "5000" count as one
        /// clash. The port key itself is skipped by reference.
        /// </summary>
        private int GetPortCount(UdpPortKey port, NetworkDirection direction)
        {
            int counter = 0;
            foreach (ISharedProperties candidate in _interfaceList.Where(candidate => 
                !candidate.IsDisabled && candidate.IOType == InterfaceType.Ethernet))
            {
                UdpPortKey udpPortSetup = candidate.PortSetup.Value.PortKey as UdpPortKey;
                if (udpPortSetup != null && !Object.ReferenceEquals(port, udpPortSetup))
                {
                    NetworkDirection otherDir = candidate.Direction;
                    string portSetter = direction == NetworkDirection.In ? port.LocalPort : port.RemotePort;
                    string otherPort = otherDir == NetworkDirection.In ? udpPortSetup.LocalPort : udpPortSetup.RemotePort;
                    // The comparison is on the port text, ignoring case, so "5000" and "05000" are
                    // different ports here.
                    if (String.Equals(portSetter, otherPort, StringComparison.OrdinalIgnoreCase))
                    {
                        ++counter;
                    }
                }
            }
            return counter;
        }

        /// <summary>
        /// Returns null when the local port is not an integer from 0 to 65535, for example "any".
        /// The setup's port key must be a UdpPortKey.
        /// </summary>
        private static UInt16? GetLocalEthernetPort(PortSetup portSetup)
        {
            UdpPortKey portKey = portSetup.PortKey as UdpPortKey;

            UInt16 port;
            if (!UInt16.TryParse(portKey.LocalPort, out port))
            {
                return null;
            }

            return port;
        }

        private static UInt16? GetRemoteEthernetPort(PortSetup portSetup)
        {
            UdpPortKey portKey = portSetup.PortKey as UdpPortKey;

            UInt16 port;
            if (!UInt16.TryParse(portKey.RemotePort, out port))
            {
                return null;
            }

            return port;
        }

        /// <summary>
        /// Reads the interface name straight from the UDP key, so "any" comes back as stored, in
        /// its original case.
        /// </summary>
        private static string GetNetworkInterface(PortSetup portSetup)
        {
            UdpPortKey portKey = portSetup.PortKey as UdpPortKey;
            return portKey.NetworkInterface;
        }

        /// <summary>
        /// Returns whether both UDP setups have equal remote IP strings. commonType is set only
        /// when both share a UDP type, and stays Unknown otherwise or when either setup is not UDP.
        /// </summary>
        private static bool IsEqualRemoteAddress(PortSetup candidate1, PortSetup candidate2, out UdpPortSetup.EUdpType commonType)
        {
            UdpPortSetup port1 = candidate1 as UdpPortSetup;
            UdpPortSetup port2 = candidate2 as UdpPortSetup;
            commonType = UdpPortSetup.EUdpType.Unknown;
            if ((port1 != null) && (port2 != null))
            {
                if (port1.UdpType == port2.UdpType)
                {
                    commonType = port1.UdpType;
                }
                return port1.RemoteIp.Equals(port2.RemoteIp);
            }

            return false;
        }

        /// <summary>
        /// Derives the UDP type an address implies. Multicast and broadcast addresses give the
        /// receive variant for In or InOut and the send variant for Out, every other parsed address
        /// gives UniCast, and text that does not parse gives Unknown.
        /// </summary>
        private void AnalyzeIpAddress(string address, NetworkDirection direction, out UdpPortSetup.EUdpType type)
        {
            type = UdpPortSetup.EUdpType.Unknown;
            System.Net.IPAddress ip;
            bool isReceiver = (direction == NetworkDirection.In || direction == NetworkDirection.InOut);
            if (System.Net.IPAddress.TryParse(address, out ip))
            {
                if (IPAddressUtil.IsMulticastAddress(ip))
                {
                    type = isReceiver ? UdpPortSetup.EUdpType.Multicast_RECEIVE : UdpPortSetup.EUdpType.Multicast_SEND;
                }
                else if (IPAddressUtil.IsBroadcastAddress(ip))
                {
                    type = isReceiver ? UdpPortSetup.EUdpType.Broadcast_RECEIVE : UdpPortSetup.EUdpType.Broadcast_SEND;
                }
                else 
                {
                    type = UdpPortSetup.EUdpType.UniCast;
                }
            }
        }

        /// <summary>
        /// Returns true when the text is not "any" (ignoring case) and is not an integer from 1025
        /// to 65535. isAny tells the caller the text was "any", which is valid here. Example:
        /// "1024" and "abc" are invalid, while "1025" and "ANY" are not.
        /// </summary>
        private bool InvalidPortSetting(string candidate, out bool isAny)
        {
            bool isInvalid = false;
            if (!String.Equals(candidate, "any", StringComparison.OrdinalIgnoreCase))
            {
                isAny = false;
                int port;
                if (int.TryParse(candidate, System.Globalization.NumberStyles.Integer, Services.i18n.ENFormat.FrameworkCulture, out port))
                {
                    isInvalid = port <= 1024 || port > ushort.MaxValue;
                }
                else
                {
                    isInvalid = true;
                }
            }
            else
            {
                isAny = true;
            }
            return isInvalid;
        }

        /// <summary>
        /// Checks that a sending MRC serial port can transmit one message within the interval at
        /// its baud rate. Reference and NMEA protocols, and an interval of 0, pass without the
        /// check.
        /// </summary>
        private bool ValidateIntervalSetting(Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.MrcSerialProperties comProps, out string message)
        {
            bool valid = true;
            message = string.Empty;

            if (comProps.Protocol == Mru5pProtocols.MruReference || comProps.Protocol == Mru5pProtocols.NMEA)
            {
                return true;
            }

            if (comProps.Interval == 0)
            {
                // Top level output messages like NMEA can have 0 interval, assume it to be port specific
                return true;
            }

            int bytes = 0; // Number of bytes in the output message
            int limit = 0;
            MrcSerialPortSetup portSetup = comProps.PortSetup.Value as MrcSerialPortSetup;
            // Message sizes are fixed per protocol, except the Mru4 protocols, which grow with the
            // variable count. Protocols not listed keep 0 bytes, so only the limit term can
            // constrain them.
            switch (comProps.Protocol)
            {
                case Mru5pProtocols.Mru5ProcessSimulation:
                    bytes = 9;
                    break;
                case Mru5pProtocols.Mru5Monitoring:
                    bytes = 44;
                    break;
                case Mru5pProtocols.Mru5Process:
                    bytes = 10;
                    break;
                case Mru5pProtocols.Mru4:
                    // Mru4 adds 4 bytes to the size of each variable's data type. Example: two
                    // Int32 variables and one Double give 4 + 4 + 4 + 8 = 20 bytes.
                    bytes = 4;
                    foreach (ISensorVariable var in comProps.Vars)
                    {
                        if (var is MRUVariable)
                        {
                            bytes += SizeOfMruBinaryType(((MRUVariable)var).DataType);
                        }
                        else
                        {
                            bytes += SizeOfMruBinaryType(((Mru5pVariable)var).DataType);
                        }
                    }
                    break;
                case Mru5pProtocols.Mru4Simulation:
                    // Simulation adds 11 bytes per variable and a floor of 10 plus 5 per variable.
                    // Example: two variables give 40 bytes and a floor of 20.
                    bytes = 18; // 5 heading + 13 data
                    foreach (ISensorVariable var in comProps.Vars)
                    {
                        bytes += 5 + 6; // 5 heading + 6 data
                    }
                    limit = 10 + (5 * comProps.Vars.Count);
                    break;
                case Mru5pProtocols.Mru5MonitoringSimulation:
                    bytes = 13;
                    break;
                case Mru5pProtocols.Mru5Raw:
                    bytes = 27;
                    break;
                case Mru5pProtocols.Mru5RawSimulation:
                    bytes = 27;
                    break;
                default:
                    break;
            }

            const int timeReserve = 10;

            // The integer result is raised to the floor, then rounded up to a multiple of 5 ms.
            // Example: Mru5Process (10 bytes) at 9600 baud gives 100002 / 9600 = 10 ms, which
            // stays 10. Mru4Simulation with two variables at 9600 gives 41, rounded to 45.
            int maxInterval = (2 + bytes * timeReserve * 1000) / BaudRateToInteger(portSetup.BaudRate);
            maxInterval = Math.Max(maxInterval, limit);

            // Round off to the nearest 5 ms
            maxInterval = (maxInterval + 4) / 5 * 5;

            // An interval below the computed minimum fails, and the message states the minimum.
            if (comProps.Interval < maxInterval)
            {
                message = "Conflict between baud rate, number of data out and interval. Interval should be at least " + maxInterval.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture);
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Returns the setup's display string, or "NONE" when the interface has no setup or its
        /// setup has no value.
        /// </summary>
        public string TranslatePortString(ISharedProperties properties)
        {
            if (properties.PortSetup != null && properties.PortSetup.Value != null)
            {
                return properties.PortSetup.Value.ToDisplayString();
            }
            return "NONE";
        }

        /// <summary>
        /// Turns a protocol key such as "BROADCAST_TX" into its UDP type, ignoring case; unmatched
        /// text gives Unknown.
        /// </summary>
        private static UdpPortSetup.EUdpType ParseUdpType(string udpTypeString)
        {
            switch (udpTypeString.ToLowerInvariant())
            {
                case "unicast":
                    return UdpPortSetup.EUdpType.UniCast;
                case "broadcast_tx":
                    return UdpPortSetup.EUdpType.Broadcast_SEND;
                case "broadcast_rx":
                    return UdpPortSetup.EUdpType.Broadcast_RECEIVE;
                case "multicast_tx":
                    return UdpPortSetup.EUdpType.Multicast_SEND;
                case "multicast_rx":
                    return UdpPortSetup.EUdpType.Multicast_RECEIVE;
                default:
                    return UdpPortSetup.EUdpType.Unknown;
            }
        }

        /// <summary>
        /// Numeric rate for each baud enum value; values not listed, such as Undefined, give 0.
        /// </summary>
        private int BaudRateToInteger(Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate baudRate)
        {
            int baudrate = 0;

            switch (baudRate)
            {
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud150:
                    baudrate = 150;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud300:
                    baudrate = 300;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud600:
                    baudrate = 600;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud1200:
                    baudrate = 1200;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud2400:
                    baudrate = 2400;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud4800:
                    baudrate = 4800;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud9600:
                    baudrate = 9600;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud19200:
                    baudrate = 19200;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud38400:
                    baudrate = 38400;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud57600:
                    baudrate = 57600;
                    break;
                case Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.Baud115200:
                    baudrate = 115200;
                    break;
            }
            return baudrate;
        }

        /// <summary>
        /// Byte size used by the Mru4 interval check: 4 for int, 8 for float and double, and 0 for
        /// anything else.
        /// </summary>
        private int SizeOfMruBinaryType(Type type)
        {
            int size = 0;
            if (type == typeof(int))
            {
                return 4;
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                return 8;
            }
            return size;
        }
        /// <summary>
        /// Same sizes for the DataType enum: Int32 is 4, Double is 8, and other types count 0.
        /// </summary>
        private int SizeOfMruBinaryType(DataType type)
        {
            int size = 0;
            if (type == DataType.Int32)
            {
                return 4;
            }
            else if (type == DataType.Double)
            {
                return 8;
            }
            return size;
        }

        /// <summary>
        /// Finds the disabled telegram output whose InterfaceName ends in the highest number.
        /// Example: disabled "Out2" and "Out5" give "Out5", and on a tie the earlier entry is kept.
        /// Returns null when no telegram output is disabled.
        /// </summary>
        private TelegramOutProperties FindLastAvailable()
        {
            TelegramOutProperties lastOutProps = null;
            int lastComNo = -1;
            foreach (SharedProperties candidate in _interfaceList)
            {
                TelegramOutProperties prop = candidate as TelegramOutProperties;
                if (prop != null)
                {
                    if (prop.IsDisabled)
                    {
                        if (lastOutProps == null)
                        {
                            lastOutProps = prop;
                            // A name without trailing digits leaves the group empty, and
                            // Int32.Parse then throws FormatException, so every telegram output
                            // name must end in digits.
                            Match numbers = Regex.Match(lastOutProps.InterfaceName, @"(\d+)$");
                            lastComNo = Int32.Parse(numbers.Groups[1].Value, ENFormat.FrameworkCulture);
                        }
                        else
                        {
                            Match numbers = Regex.Match(prop.InterfaceName, @"(\d+)$");
                            int comNo = Int32.Parse(numbers.Groups[1].Value, ENFormat.FrameworkCulture);
                            if (comNo > lastComNo)
                            {
                                lastOutProps = prop;
                                lastComNo = comNo;
                            }
                        }
                    }
                }
            }
            return lastOutProps;
        }

        /// <summary>
        /// Writes one telegram output into the child named after its InterfaceName, in the same way
        /// SaveProperties does for other types.
        /// </summary>
        private void SaveTelegramOutput(TelegramOutProperties telegramOutProps, ConfigurationStorageContainer container, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals)
        {
            string group = telegramOutProps.InterfaceName;
            ConfigurationStorageContainer child = (ConfigurationStorageContainer)container.GetChildContainer(group);
            telegramOutProps.Save(child, externals);
        }
        #endregion
    }
}
