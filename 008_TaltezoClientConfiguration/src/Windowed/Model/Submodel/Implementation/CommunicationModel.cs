/*
 * Holds the editable list of communication interfaces (serial, UDP and analog ports for sensors,
 * corrections and telegram outputs) for a configuration editor, builds it from storage containers
 * and writes it back. InitializeData creates one property object per recognised container
 * identifier and loads it. It also pairs DGNSS links with DGPS 464 correction radios through the
 * nested LinkMapper, and fills the monitoring point, sensor and antenna lookups that later
 * dropdowns read. The Construct* methods produce the choices a view offers for one interface, and
 * the CreateValid* methods build default port setups. ValidateInterface checks one interface
 * against every other enabled entry of the shared list. Product must be set before InitializeData,
 * since nearly every branch depends on it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;

using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.HmiLib.Network;
using Taltezo.Services.Network;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.Services.Nmea;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.Sensors;
using Taltezo.ClientConfiguration.Windowed.Model.Utility;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.Services.i18n;
using Taltezo.Services.GeoLib;
using Taltezo.Services.MRU;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// One instance owns _interfaceList, and every lookup, filter, link count and conflict check
    /// below reads that list. InitializeData must have filled it before the Construct*, Validate*
    /// and link-count members give meaningful answers.
    /// </summary>
    public class CommunicationModel : ICommunicationModel
    {
        /// <summary>
        /// Inclusive range of UDP ports that ValidateSharedProperties refuses as a local or remote
        /// port; for example 30999, 31005 and 31010 are rejected, while 31011 is accepted.
        /// </summary>
        private const ushort RESERVED_PORTS_START = 30999;
        private const ushort RESERVED_PORTS_END = 31010;
        /// <summary>
        /// Set only by a successful LoadHpXpG2Model. While it is null, PrimaryLink reads -1,
        /// UpdatePrimaryLink does nothing and SaveHpXpG2Model returns false.
        /// </summary>
        private HpXpG2Model _hpXpG2Model = null;

        /// <summary>
        /// Interface which distributing of Dgps 464 radios
        /// </summary>
        public interface IDgps464RadioManager
        {
            /// <summary>
            /// Find a new radio to the specified link
            /// </summary>
            /// <param name="link">Link that we want to register</param>
            /// <returns>True if we found radio to register with link</returns>
            bool RegisterWithFirstAvailableRadio(DgnssProperties link);


            /// <summary>
            /// Remove radio from link
            /// </summary>
            /// <param name="link">Link that we want to remove radio</param>
            /// <returns>True if radio is returned to the unmapped list</returns>
            bool ReleaseRadio(DgnssProperties link);
        }

        /// <summary>
        /// Responsible for the mapping of links to radios and vice versa.
        /// </summary>
        private class LinkMapper : IDgps464RadioManager
        {
            /// <summary>
            /// DGNSS links that can take a DGPS 464 radio but have none yet, kept in arrival order;
            /// MapRadio serves the oldest one first when no waiting link accepts a radio without
            /// forcing.
            /// </summary>
            private readonly List<DgnssProperties> _unmappedLinks;
            /// <summary>
            /// Radios not attached to any link. ReleaseRadio and MapRadio add to this pool, and
            /// MapLink and RegisterWithFirstAvailableRadio take from it.
            /// </summary>
            private readonly List<Dgps464Properties> _unmappedRadios;

            /// <summary>
            /// Compares radios by name.
            /// </summary>
            private class RadioSorter : IComparer<Dgps464Properties>
            {
                /// <summary>
                /// Uses a culture-aware, case-insensitive comparison of interface names, so "radio
                /// B" sorts after "Radio a" regardless of capitals.
                /// </summary>
                public int Compare(Dgps464Properties x, Dgps464Properties y)
                {
                    return string.Compare(x.InterfaceName, y.InterfaceName, true);
                }
            }

            /// <summary>
            /// A single comparer instance, reused by every sort in RegisterWithFirstAvailableRadio.
            /// </summary>
            private readonly RadioSorter _radioSorter;


            /// <summary>
            /// Constructor
            /// </summary>
            public LinkMapper()
            {
                _unmappedLinks = new List<DgnssProperties>();
                _unmappedRadios = new List<Dgps464Properties>();
                _radioSorter = new RadioSorter();
            }


            /// <summary>
            /// Empty the lists for links/radios.
            /// </summary>
            public void Clear()
            {
                // Called at the start of InitializeData so a reload does not keep waiting links or
                // pooled radios from the previous configuration; it only empties the two lists and
                // touches no link or radio object.
                _unmappedLinks.Clear();
                _unmappedRadios.Clear();
            }


            /// <summary>
            /// Introduce a new link to the mapper.
            /// </summary>
            /// <param name="link">DGNSS link that is being registered.</param>
            public void MapLink(DgnssProperties link)
            {
                // Every non-null link gets this mapper as its RadioManager, even one whose source
                // cannot use a DGPS 464 radio, so the link can call back into ReleaseRadio or
                // RegisterWithFirstAvailableRadio itself. A null link is ignored entirely.
                if (link != null)
                {
                    // Make sure the link knows where to go for a radio.
                    link.RadioManager = this;

                    // Only links whose source and supplier pair supports DGPS 464 take part in the
                    // pairing, and a link already in the waiting list is not queued a second time.
                    if (DgnssProperties.SupportsDgps464(link.Source.Value, link.Supplier.Value) &&
                        !_unmappedLinks.Contains(link))
                    {
                        // if there are unmapped radios, try registering those first
                        for (int i = 0; i < _unmappedRadios.Count; i++)
                        {
                            Dgps464Properties r = _unmappedRadios[i];

                            // Each pooled radio is offered without forcing (second argument
                            // false). The first radio the link accepts leaves the pool and the
                            // method ends, so the remaining radios stay free.
                            if (link.RegisterWithRadio(r, false))
                            {
                                // Removing at index i and returning at once keeps the loop index
                                // valid; continuing the loop after RemoveAt would skip the radio
                                // that moved into slot i.
                                _unmappedRadios.RemoveAt(i);
                                return;
                            }
                        }

                        // deal with the remaining unmapped radios
                        if (!RegisterWithFirstAvailableRadio(link))
                        {
                            // nothing available - store the link away until someone brings us a radio
                            _unmappedLinks.Add(link);
                        }
                    }
                }
            }


            /// <summary>
            /// Introduce a new radio to the mapper.
            /// </summary>
            /// <param name="radio">DGPS 464 radio properties that is being registered.</param>
            public void MapRadio(Dgps464Properties radio)
            {
                // A null radio, or one already in the pool, is ignored. Otherwise waiting links
                // get the first chance: the radio is offered to each of them without forcing, and
                // the first link to accept it leaves the waiting list.
                if (radio != null && !_unmappedRadios.Contains(radio))
                {
                    // if there are unmapped links, try registering them with the radio first
                    for (int i = 0; i < _unmappedLinks.Count; i++)
                    {
                        DgnssProperties link = _unmappedLinks[i];

                        if (link.RegisterWithRadio(radio, false))
                        {
                            _unmappedLinks.RemoveAt(i);
                            return;
                        }
                    }

                    // still here - deal with the remaining unmapped links
                    if (_unmappedLinks.Count > 0)
                    {
                        // No waiting link accepted the radio unforced, so the oldest waiting link
                        // gets it with the second argument true. That link leaves the waiting list
                        // whatever RegisterWithRadio returns, and the radio is not put into the
                        // pool.
                        DgnssProperties link = _unmappedLinks[0];

                        link.RegisterWithRadio(radio, true);
                        _unmappedLinks.Remove(link);
                        return;
                    }

                    // nothing available - store the radio away
                    _unmappedRadios.Add(radio);
                }
            }


            /// <summary>
            /// Attempt to find remove a radio from a DGNSS link.
            /// </summary>
            /// <param name="link">The link to unregister from its radio.</param>
            /// <returns>True if the link is unregistered from the radio, false
            /// otherwise.</returns>
            public bool ReleaseRadio(DgnssProperties link)
            {
                // The link gives up its radio, and a null result means it had none. A returned
                // radio goes back into the pool for later MapLink or forced registration but is
                // not offered to waiting links here. False therefore means either no radio or one
                // that was already pooled.
                Dgps464Properties radio = link.UnregisterRadio();

                if (radio != null && !_unmappedRadios.Contains(radio))
                {
                    _unmappedRadios.Add(radio);
                    return true;
                }

                return false;
            }


            /// <summary>
            /// Attempt to register an unmapped radio with a link.
            /// </summary>
            /// <param name="link">The link that needs a radio.</param>
            /// <returns>True if the link could be registered with a radio, false
            /// otherwise.</returns>
            public bool RegisterWithFirstAvailableRadio(DgnssProperties link)
            {
                // Any radios available?
                if (_unmappedRadios.Count > 0)
                {
                    // give the link the radio with the first name - one of many possible strategies for 
                    // making the registration from (possibly) many radio alternatives
                    _unmappedRadios.Sort(_radioSorter);
                    // After the case-insensitive name sort the first radio is taken, for example
                    // "Radio A" before "Radio B". It leaves the pool before registration, and the
                    // method returns whatever RegisterWithRadio reports.
                    Dgps464Properties radio = _unmappedRadios[0];
                    _unmappedRadios.RemoveAt(0);
                    return link.RegisterWithRadio(radio, true);   // hack: reset dialog on failure
                }

                // An empty pool leaves the link without a radio, and MapLink then puts it on the
                // waiting list.
                return false;
            }
        }


        #region Fields

        /// <summary>
        /// The interfaces in load order. OutList hands out this same list, and validation, serial
        /// port filtering and link counting all scan it, so entries a caller adds or removes change
        /// those results.
        /// </summary>
        private readonly List<SharedProperties> _interfaceList = new List<SharedProperties>();

        /// <summary>
        /// Monitoring point key to display name, rebuilt by InitializeMonitoringPoints. The keys
        /// are either fixed entries such as "0" and "GPS" or monitoring point ids as text.
        /// </summary>
        private readonly Dictionary<string, string> _mpCollection = new Dictionary<string, string>();

        /// <summary>
        /// External sensor index, as text, to sensor name. It is filled only for VMS and HMS
        /// products and is offered as the Sensor data source for telegram outputs.
        /// </summary>
        private readonly Dictionary<string, string> _sensorCollection = new Dictionary<string, string>();

        /// <summary>
        /// DGNSS antenna id to name, read from the Equipment external; after
        /// InitializeDgnssAntennas it always ends with the -1 entry.
        /// </summary>
        private readonly Dictionary<int, string> _dgnssAntennas = new Dictionary<int, string>();

        /// <summary>
        /// Display texts for the electrical interface choices, produced by the SerialPortSetup
        /// helper so the view shows the same wording as the port setup itself.
        /// </summary>
        private readonly IDictionary<SerialPortSetup.EElectricalInterface, string> _electric =
               new Dictionary<SerialPortSetup.EElectricalInterface, string>
               {
                   {SerialPortSetup.EElectricalInterface.Unknown, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.Unknown)},
                   {SerialPortSetup.EElectricalInterface.RS232, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.RS232)},
                   {SerialPortSetup.EElectricalInterface.RS422, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.RS422)},
                   {SerialPortSetup.EElectricalInterface.RS485, SerialPortSetup.ElectricalInterfaceToString(SerialPortSetup.EElectricalInterface.RS485)}
               };
        
        /// <summary>
        /// Parity choices with the texts from ParityToUpperFirstLetterString.
        /// </summary>
        private readonly IDictionary<SerialPortSetup.EParity, string> _parity =
               new Dictionary<SerialPortSetup.EParity, string>
               {
                   { SerialPortSetup.EParity.EVEN, SerialPortSetup.ParityToUpperFirstLetterString(SerialPortSetup.EParity.EVEN) },
                   { SerialPortSetup.EParity.NONE, SerialPortSetup.ParityToUpperFirstLetterString(SerialPortSetup.EParity.NONE) },
                   { SerialPortSetup.EParity.ODD, SerialPortSetup.ParityToUpperFirstLetterString(SerialPortSetup.EParity.ODD) }
               };

        /// <summary>
        /// Data bit and stop bit choices are offered as text; CreateValidSerialPortSetup falls back
        /// to 8 data bits and 1 stop bit when no value is set.
        /// </summary>
        private string[] _dataBits = { "5", "6", "7", "8" };

        private string[] _stopBits = { "1", "2" };

        /// <summary>
        /// UDP type name to short code for every type the view may offer. The three maps below are
        /// the subsets for input-only, output-only and two-way interfaces, and unicast is the only
        /// entry that all of them share.
        /// </summary>
        private readonly Dictionary<string, string> _protocol = new Dictionary<string, string>()
                                                                      {   {"MULTICAST_TX", "mctx"},
                                                                          {"MULTICAST_RX", "mcrx"},
                                                                          {"BROADCAST_TX", "bctx"},
                                                                          {"BROADCAST_RX", "bcrx"},
                                                                          {"UNICAST", "uc"},
                                                                      };

        private readonly Dictionary<string, string> _protocolIn = new Dictionary<string, string>()
                                                                      {   {"MULTICAST_RX", "mcrx"},
                                                                          {"BROADCAST_RX", "bcrx"},
                                                                          {"UNICAST", "uc"},
                                                                      };

        private readonly Dictionary<string, string> _protocolOut = new Dictionary<string, string>()
                                                                      {   {"MULTICAST_TX", "mctx"},
                                                                          {"BROADCAST_TX", "bctx"},
                                                                          {"UNICAST", "uc"},
                                                                      };

        private readonly Dictionary<string, string> _protocolInOut = new Dictionary<string, string>()
                                                                      {   {"UNICAST", "uc"},
                                                                      };

        /// <summary>
        /// Byte order and 6-of-8 choices for DGNSS links, with display texts taken from
        /// DgnssProperties.
        /// </summary>
        private Dictionary<DgnssProperties.ERollBytes, string> _dgnssRollBytes = new Dictionary<DgnssProperties.ERollBytes, string>()
                                                            {   {DgnssProperties.ERollBytes.LSB_FIRST, DgnssProperties.ERollBytesToFriendlyString(DgnssProperties.ERollBytes.LSB_FIRST)},
                                                                {DgnssProperties.ERollBytes.MSB_FIRST, DgnssProperties.ERollBytesToFriendlyString(DgnssProperties.ERollBytes.MSB_FIRST)},
                                                            };

        private Dictionary<DgnssProperties.E6of8, string> _dgnss6of8 = new Dictionary<DgnssProperties.E6of8, string>()
                                                            {   {DgnssProperties.E6of8.EIGHT_OF_EIGHT, DgnssProperties.E6of8ToFriendlyString(DgnssProperties.E6of8.EIGHT_OF_EIGHT)},
                                                                {DgnssProperties.E6of8.SIX_OF_EIGHT, DgnssProperties.E6of8ToFriendlyString(DgnssProperties.E6of8.SIX_OF_EIGHT)},
                                                            };

        /// <summary>
        /// Pairs DGNSS links with DGPS 464 radios. It is created once in the constructor and
        /// cleared on every InitializeData.
        /// </summary>
        private LinkMapper _mapper;

        /// <summary>
        /// The MRU's address and mask (MRC only), from the Network external; the default broadcast
        /// and unicast addresses lie on its network.
        /// </summary>
        private string _mruAddress, _mruMask;
        #endregion

        #region Properties

        /// <summary>
        /// Protected access to the monitoring point map, used by InitializeMonitoringPoints, its
        /// overrides and ConstructMonitoringPointCollection.
        /// </summary>
        protected Dictionary<string, string> MonitoringPointCollection
        {
            get { return this._mpCollection; }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<SharedProperties> OutList
        {
            get { return this._interfaceList; }
        }

        /// <summary>
        /// Holds the message of the most recent Load failure during InitializeData; a later failure
        /// overwrites the message of an earlier one.
        /// </summary>
        public string InitializeDataErrorMessage { get; private set; }

        #endregion

        /// <summary>
        /// The mapper must exist before InitializeData, which clears and refills it.
        /// </summary>
        public CommunicationModel()
        {
            _mapper = new LinkMapper();
        }

        /// <summary>
        /// Returns true when an error was found, not when all is well. It scans in list order and
        /// stops at the first enabled interface flagged by HasErrors, putting that interface's
        /// display name into message. Disabled interfaces never count, and an empty list gives
        /// false with an empty message.
        /// </summary>
        public bool CheckForErrors(out string message)
        {
            bool hasValidationError = false;
            int i = 0;
            message = string.Empty;
            while (!hasValidationError && i < this._interfaceList.Count)
            {
                ISharedProperties p = this._interfaceList[i++];
                if (p.HasErrors && !p.IsDisabled)
                {
                    message = "Error detected for interface " + p.DisplayName;
                    hasValidationError = true;
                }
            }

            return hasValidationError;
        }

        /// <summary>
        /// Rebuilds everything from storage in a fixed order. First entities are built by
        /// identifier, then they are loaded in storage order, then the OutputManager entries are
        /// added. Last, the monitoring point, sensor and antenna lookups are filled and the MRU
        /// network address is read.
        /// </summary>
        public virtual void InitializeData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            this._interfaceList.Clear();
            _mapper.Clear();
            // Maps a container identifier to the entity built for it. The key is either a
            // top-level group, for whole-group entities such as MRC ports, or a child container
            // name; a repeated identifier makes Dictionary.Add throw.
            Dictionary<string, ISharedProperties> hashList = new Dictionary<string, ISharedProperties>();
            string identifier;

            foreach (ConfigurationStorageContainer container in storageContainer.ChildContainers)
            {
                identifier = container.Identifier;
                // Each top-level container is first tried as an entity of its own, with an empty
                // identifier. For the input and output groups this gives null because no prefix
                // matches an empty string, so their children are tried instead, with the group
                // name as the group argument.
                ISharedProperties p = BuildPropertyEntity(identifier, string.Empty);

                if (p == null)
                {
                    foreach (ConfigurationStorageContainer subContainer in container.ChildContainers)
                    {
                        p = BuildPropertyEntity(identifier, subContainer.Identifier);

                        if (p != null)
                        {
                            // Children with no matching prefix get no entity here and therefore
                            // never reach the interface list.
                            hashList.Add(subContainer.Identifier, p);
                        }
                    }
                }
                else
                {
                    hashList.Add(identifier, p);
                }
            }

            string message;

            // Fetch VMM output manager mappings from external containers
            if ((TaltezoProductUtils.IsVMS(this.Product) || TaltezoProductUtils.IsHMS(this.Product)) && externals.ContainsKey("OutputManager")) {
                IStorageContainer container = externals["OutputManager"];
                foreach (ConfigurationStorageContainer subContainer in container.ChildContainers)
                {
                    ISharedProperties p = BuildPropertyEntity(subContainer.Identifier, string.Empty);

                    if (p != null)
                    {
                        hashList.Add(subContainer.Identifier, p);
                    }
                }
            }

            // The second pass runs again in storage order, so the resulting list follows the order
            // of the containers rather than the order of the map.
            foreach (ConfigurationStorageContainer container in storageContainer.ChildContainers)
            {
                ISharedProperties entityObject = null;
                identifier = string.Empty;

                if (hashList.TryGetValue(container.Identifier, out entityObject))
                {
                    // A failed load still adds the entity to the list, but it records the message
                    // and skips radio pairing. Only successfully loaded DGNSS links and 464 radios
                    // reach the mapper.
                    if (!entityObject.Load(container, externals, out message))
                    {
                        this.InitializeDataErrorMessage = message;
                    }
                    else
                    {
                        UpdateLinkMapper(entityObject);
                    }

                    this._interfaceList.Add(entityObject as SharedProperties);
                }
                else
                {
                    // read for [telegram]output & [telegram]input
                    foreach (ConfigurationStorageContainer subContainer in container.ChildContainers)
                    {
                        // Groups such as the input or output group are not entities themselves, so
                        // each of their children is looked up instead.
                        if (hashList.TryGetValue(subContainer.Identifier, out entityObject))
                        {
                            if (entityObject != null)
                            {
                                if (!entityObject.Load(subContainer, externals, out message))
                                {
                                    this.InitializeDataErrorMessage = message;
                                }
                                else
                                {
                                    UpdateLinkMapper(entityObject);
                                }
                            }

                            this._interfaceList.Add(entityObject as SharedProperties);
                        }
                    }
                }
            }

            // Same again, for products where input is defined ONLY in external mappings
            if ((TaltezoProductUtils.IsVMS(this.Product) || TaltezoProductUtils.IsHMS(this.Product)) && externals.ContainsKey("OutputManager")) {
                // Loads the OutputManager entries from their external containers and appends them
                // after the stored interfaces; these entries are not passed to the link mapper.
                IStorageContainer container = externals["OutputManager"];
                foreach (ConfigurationStorageContainer subContainer in container.ChildContainers)
                {
                    ISharedProperties entityObject = null;
                    message = string.Empty;
                    if (hashList.TryGetValue(subContainer.Identifier, out entityObject))
                    {
                        if (!entityObject.Load(subContainer, externals, out message))
                        {
                            this.InitializeDataErrorMessage = message;
                        }

                        this._interfaceList.Add(entityObject as SharedProperties);
                    }
                }
            }


            // Each of these calls clears its own map first, so a second InitializeData replaces
            // the lookups rather than appending to them.
            this.InitializeMonitoringPoints(storageContainer, externals);

            this.InitializeSensors(storageContainer, externals);

            this.InitializeDgnssAntennas(externals);

            // The MRC has one network interface: its address is the MRU's.
            if (TaltezoProductUtils.IsMrc(this.Product) && externals.ContainsKey("Network"))
            {
                // Only a successful load of the Network external sets the MRU address and mask,
                // taken from the first network interface. Otherwise the two fields keep whatever
                // an earlier call stored, and CreateValidDefaultEthernetAddress later uses them.
                NetworkModel networkModel = new NetworkModel();
                if (networkModel.Load(externals["Network"], Taltezo.Services.Conversion.EngineNetworkInterfaceMapper.EOS.MRC))
                {
                    _mruAddress = networkModel.InterfaceCollection.First().IpAddress;
                    _mruMask = networkModel.InterfaceCollection.First().SubnetMask;
                }
            }
        }

        /// <summary>
        /// Routes a loaded entity to the mapper by its runtime type; every other entity kind is
        /// ignored here.
        /// </summary>
        private void UpdateLinkMapper(ISharedProperties properties)
        {
            // 464 Radios are special.  They need to be paired up with a Dgnss port (Ultra Lite).
            if (properties is DgnssProperties)
            {
                _mapper.MapLink(properties as DgnssProperties);
            }
            else if (properties is Dgps464Properties)
            {
                _mapper.MapRadio(properties as Dgps464Properties);
            }
        }

        /// <summary>
        /// Instantiates a specific ISharedPropertyObject depending on the kind of input.  A key
        /// named "Input" is often used to contain a features Distinct item (it's subclass name)
        /// </summary>
        /// <param name="subContainer"></param>
        /// <returns></returns>
        protected virtual ISharedProperties BuildPropertyEntity(string group, string identifier)
        {
            // Selection is by case-insensitive prefix, tested in the order written, and the first
            // match wins: an identifier such as "gnss1" gives GnssProperties, and
            // "correctionradio2" gives Dgps464Properties. The group decides which prefix table
            // applies.
            ISharedProperties properties = null;
            if (string.Equals(group, "inputoutput", StringComparison.OrdinalIgnoreCase)
                || string.Equals(group, "input", StringComparison.OrdinalIgnoreCase))
            {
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
                else if (identifier.StartsWith("heading", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new HeadingLinkProperties();
                }
                else if (identifier.StartsWith("correctionradio", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new Dgps464Properties();
                }
                else if (identifier.StartsWith("motion", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new MotionProperties(NetworkDirection.In);
                }
                else if (identifier.StartsWith("nmea", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new NmeaProperties(NetworkDirection.In);
                }
                else if (identifier.StartsWith("proprietary", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new PropSensorProperties(NetworkDirection.In);
                }

                if (properties == null)
                {
                    // Input identifiers that match no prefix above get a second chance with the
                    // VMS names, so "dataout1" in an input group becomes an output NMEA entity.
                    properties = BuildVmsPropertyEntity(identifier);
                }
            }
            else if (string.Equals(group, "telegramoutput", StringComparison.OrdinalIgnoreCase)
                || string.Equals(group, "output", StringComparison.OrdinalIgnoreCase))
            {
                // "telegramdp" has to be tested before "telegram", because every identifier
                // starting with "telegramdp" also starts with "telegram" and would otherwise
                // become a plain TelegramOutProperties.
                if (identifier.StartsWith("telegramdp", StringComparison.OrdinalIgnoreCase))
                {
                    // Both telegram kinds get a parser chosen for the current Product, so Product
                    // must already be set when this runs.
                    properties = new DpProperties(TelegramOutProperties.CreateParser(this.Product));
                }
                else if (identifier.StartsWith("telegram", StringComparison.OrdinalIgnoreCase))
                {
                    properties = new TelegramOutProperties(TelegramOutProperties.CreateParser(this.Product));
                }
                else if (properties == null)
                {
                    properties = BuildVmsPropertyEntity(identifier);
                }
            }
            else if (string.Equals(group, "analog", StringComparison.OrdinalIgnoreCase) && identifier.StartsWith("analog", StringComparison.OrdinalIgnoreCase))
            {
                // The analog group yields an entity only for children whose names start with
                // "analog".
                properties = new SeapathAnalogProperties();
            }
            else if (TaltezoProductUtils.IsMrc(this.Product))
            {
                // For MRC any other group name is tried as a port name, which is how a top-level
                // COMn, UDPn or ANAn container becomes one entity. An MRC "analog" group tried
                // with an empty identifier also lands here and matches the "ana" prefix.
                properties = BuildMrcPropertyEntity(group);
            }

            return properties;
        }

        /// <summary>
        /// An MRC port is a group of its own, named after the port: COMn, UDPn or ANAn.
        /// </summary>
        private static ISharedProperties BuildMrcPropertyEntity(string group)
        {
            // The prefix tests ignore case, so "COM1" and "com1" both give a serial port; a group
            // matching none of the prefixes gives null.
            if (group.StartsWith("com", StringComparison.OrdinalIgnoreCase))
            {
                return new MrcSerialProperties();
            }
            else if (group.StartsWith("udp", StringComparison.OrdinalIgnoreCase))
            {
                return new MrcUdpProperties();
            }
            else if (group.StartsWith("ana", StringComparison.OrdinalIgnoreCase))
            {
                return new MrcAnalogProperties();
            }
            return null;
        }


        /// <summary>
        /// Handles the names used by VMS and HMS configurations. "nmea" gives an input NMEA stream,
        /// "dataout" an output NMEA stream and "motion" a motion input; any other identifier,
        /// including the empty string, gives null.
        /// </summary>
        private static ISharedProperties BuildVmsPropertyEntity(string identifier)
        {
            ISharedProperties p = null;
            if (identifier.StartsWith("nmea", StringComparison.OrdinalIgnoreCase))
            {
                p = new NmeaProperties(NetworkDirection.In);
            }
            else if (identifier.StartsWith("dataout", StringComparison.OrdinalIgnoreCase))
            {
                p = new NmeaProperties(NetworkDirection.Out);
            }
            else if (identifier.StartsWith("motion", StringComparison.OrdinalIgnoreCase))
            {
                p = new MotionProperties(NetworkDirection.In);
            }
            return p;
        }


        /// <summary>
        /// Sensor names come from the Sensors external, while each sensor's interface settings come
        /// from the matching child of the stored Input container. If either container is missing,
        /// the map stays empty.
        /// </summary>
        private void InitializeSensors(
            IStorageContainer parent,
            IDictionary<string, IStorageContainer> externals)
        {
            this._sensorCollection.Clear();

            if (TaltezoProductUtils.IsVMS(this.Product) || TaltezoProductUtils.IsHMS(this.Product)) 
            {
                if (externals.ContainsKey("Sensors"))
                {
                    IStorageContainer sensors = externals["Sensors"];

                    // Add sensor properties.
                    IStorageContainer sensorContainer = parent.GetChildContainer("Input");
                    if (sensorContainer != null)
                    {
                        foreach (ConfigurationStorageContainer container in sensors.ChildContainers)
                        {
                            Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS.SensorModelObject sensor = new Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS.SensorModelObject();
                            IStorageContainer sensorProperties = sensorContainer.GetChildContainer(container.Identifier);
                            if (sensor.Load(container, sensorProperties))
                            {
                                // Only enabled sensors whose source is EXTERNAL are listed, keyed
                                // by their index as text; these are what the Sensor choice of a
                                // telegram output offers.
                                if (sensor.Enabled && sensor.Source == SensorClass.EXTERNAL)
                                    this._sensorCollection.Add(sensor.Index.ToString(), sensor.Name);
                            }
                        }
                    }
                }              
            }
        }

        /// <summary>
        /// Fills the key-to-name map from the MonitoringPoints external, and leaves the map empty
        /// when that external is missing. Invalid points are skipped, and a point without a name is
        /// shown by its container identifier.
        /// </summary>
        protected virtual void InitializeMonitoringPoints(
            IStorageContainer parent,
            IDictionary<string, IStorageContainer> externals)
        {
            this.MonitoringPointCollection.Clear();

            if (externals.ContainsKey("MonitoringPoints"))
            {
                IStorageContainer monitorPointsContainer = externals["MonitoringPoints"];

                if (TaltezoProductUtils.IsMrc(this.Product))
                {
                    // MRC numbering is positional: MRU is 0, CG is 1, and the valid points follow
                    // from 2 in container order. Three valid points therefore get keys 2, 3 and 4,
                    // whatever their own ids are.
                    this.MonitoringPointCollection.Add("0", "MRU");
                    this.MonitoringPointCollection.Add("1", "CG");
                    int index = 2;
                    foreach (IStorageContainer container in monitorPointsContainer.ChildContainers)
                    {
                        IMonitoringPointModelObject mp = MonitoringPointModelFactory.Instance.NewMonitoringPoint(this.Product, container.Identifier);
                        if (mp.Load(container, null, new Dictionary<string, ISensorModelObject>(), false) && mp.IsValid)
                        {
                            this.MonitoringPointCollection.Add((index++).ToString(ENFormat.FrameworkCulture), string.IsNullOrEmpty(mp.Name) ? container.Identifier : mp.Name);
                        }
                    }
                    // MRC stops here, so the id-keyed entries below are not added as well.
                    return;
                }

                // Products other than VMS, HMS and MRC get two fixed entries first: "0" for the
                // NRP and "GPS" for the GNSS antenna. The antenna label carries a 1 when the
                // product supports dual receivers.
                if (!TaltezoProductUtils.IsVMS(this.Product) && !TaltezoProductUtils.IsHMS(this.Product)) 
                {
                    string gnssPrefix = TaltezoProductUtils.SupportsDualReceivers(Product) ? "GNSS antenna 1":"GNSS antenna";
                    this.MonitoringPointCollection.Add("0", "NRP");
                    this.MonitoringPointCollection.Add("GPS", gnssPrefix);
                }

                // Add monitoring points
                foreach (IStorageContainer container in monitorPointsContainer.ChildContainers)
                {
                    IMonitoringPointModelObject mp = MonitoringPointModelFactory.Instance.NewMonitoringPoint(this.Product, container.Identifier);

                    if (mp.Load(container, null, new Dictionary<string, ISensorModelObject>(), false))
                    {
                        // Keys are the point ids formatted with the framework culture. When an id
                        // is already present, for example 0 colliding with the NRP entry, the
                        // first entry is kept and the later point is dropped.
                        string key = mp.Id.ToString(ENFormat.FrameworkCulture);
                        if (mp.IsValid && !_mpCollection.ContainsKey(key))
                        {
                            this.MonitoringPointCollection.Add(key, string.IsNullOrEmpty(mp.Name) ? container.Identifier : mp.Name);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Lists DGNSS antenna equipment by id. Entries without a readable Type, entries of another
        /// equipment type, and entries that fail to load are skipped.
        /// </summary>
        private void InitializeDgnssAntennas(IDictionary<string, IStorageContainer> externals)
        {
            _dgnssAntennas.Clear();

            if (externals.ContainsKey("Equipment"))
            {
                IStorageContainer equipmentModel = externals["Equipment"];

                bool rv = false;
                string devType = string.Empty;
                IEquipmentModelObject eq;
                foreach (IStorageContainer storageContainer in equipmentModel.ChildContainers)
                {
                    devType = storageContainer.GetString("Type", string.Empty, out rv);

                    if (rv)
                    {
                        eq = EquipmentModelObjectFactory.CreateEquipment(devType, storageContainer.Identifier);

                        if (eq != null && 
                            eq.EquipmentType == EquipmentType.DgnssAntenna &&
                            eq.Load(storageContainer, null))
                        {
                            _dgnssAntennas.Add(eq.Id, eq.Name);
                        }
                    }
                }
            }

            // The -1 entry is added after the scan, even when there is no Equipment external, so
            // the view always has an "Unknown" choice.
            _dgnssAntennas.Add(-1, "Unknown");
        }

        public IDictionary<SerialPortSetup.EElectricalInterface, string> Electric
        {
            get { return _electric; }
        }

        public IDictionary<SerialPortSetup.EParity, string> Parity
        {
            get { return _parity; }
        }

        public IDictionary<DgnssProperties.ERollBytes, string> DGNSSRollBytes
        {
            get { return _dgnssRollBytes; }
        }

        public IDictionary<DgnssProperties.E6of8, string> DGNSS6of8
        {
            get { return _dgnss6of8; }
        }

        /// <summary>
        /// Delegates to the static list on DgnssProperties rather than holding a list of its own.
        /// </summary>
        public ICollection<string> DGNSSRtcmSuppliers
        {
            get { return DgnssProperties.DGNSSRtcmSuppliers; }
        }

        public IDictionary<int, string> DGNSSAntennas
        {
            get { return _dgnssAntennas; }
        }

        public string[] DataBits
        {
            get { return this._dataBits; }
        }


        public string[] StopBits
        {
            get { return this._stopBits; }
        }

        public Dictionary<string, string> Protocol
        {
            get { return this._protocol; }
        }

        public Dictionary<string, string> ProtocolIn
        {
            get { return _protocolIn; }
        }

        public Dictionary<string, string> ProtocolOut
        {
            get { return _protocolOut; }
        }

        public Dictionary<string, string> ProtocolInOut
        {
            get { return _protocolInOut; }
        }

        /// <summary>
        /// The getter is protected, so only this class and its subclasses read the product; each
        /// product-dependent branch uses the value set at the time of the call.
        /// </summary>
        public TaltezoProduct Product { protected get; set; }


        /// <summary>
        /// A failed load leaves any previously loaded model in place and returns false.
        /// </summary>
        public bool LoadHpXpG2Model(IStorageContainer container)
        {
            HpXpG2Model hpXpModel = new HpXpG2Model();
            if (hpXpModel.Load(container))
            {
                _hpXpG2Model = hpXpModel;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when no model has been loaded or when the model's Save fails.
        /// </summary>
        public bool SaveHpXpG2Model(IStorageContainer container)
        {
            return (_hpXpG2Model != null) && _hpXpG2Model.Save(container);
        }

        /// <summary>
        /// Keeps the HP/XP/G2 primary link consistent after modifiedLinkId changes state. With one
        /// active link, that link becomes primary; with none, the primary becomes -1. With several,
        /// the primary moves to the first active link only when the modified link was the primary
        /// and is no longer active. For example, active links 1 and 3, with primary 2 just
        /// disabled, give primary 1.
        /// </summary>
        public void UpdatePrimaryLink(int modifiedLinkId)
        {
            if (_hpXpG2Model != null)
            {
                // Active links are enabled DGNSS links with the XPG2 or DEM3710 format bit,
                // identified by the number parsed from their interface names; see
                // GetActiveXpG2LinkIds.
                int[] activeLinkIds = GetActiveXpG2LinkIds();
                // Let our primary point to the only active link.
                if (activeLinkIds.Length == 1)
                {
                    _hpXpG2Model.PrimaryLink = activeLinkIds[0];

                    if (modifiedLinkId == activeLinkIds[0])
                    {
                        return;
                    }
                }
                else
                {
                    // if we see no active candidates, let primary be unspecified.
                    if (activeLinkIds.Length == 0)
                    {
                        _hpXpG2Model.PrimaryLink = -1;
                        return;
                    }

                    // Just check if our primary was disabled.
                    // Pick the first enabled link then.
                    if (IsActiveXpG2Link(modifiedLinkId) == false &&
                        modifiedLinkId == PrimaryLink && activeLinkIds.Length > 1)
                    {
                        _hpXpG2Model.PrimaryLink = activeLinkIds[0];
                    }
                }
            }
        }

        /// <summary>
        /// -1 means no primary, both when no model is loaded and when UpdatePrimaryLink found no
        /// active link.
        /// </summary>
        public int PrimaryLink
        {
            get
            {
                return (_hpXpG2Model == null) ? -1 : _hpXpG2Model.PrimaryLink;
            }
        }

        /// <summary>
        /// A linear search over a freshly computed id array, so each call scans the whole interface
        /// list again.
        /// </summary>
        public bool IsActiveXpG2Link(int linkId)
        {
            foreach (var id in GetActiveXpG2LinkIds())
            {
                if (id == linkId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputed on every read. ValidateInterface reads this count together with
        /// ActiveVeriposLinkCount to test whether XP/G2 and Veripos links are both active.
        /// </summary>
        public int ActiveXpG2LinkCount
        {
            get
            {
                return GetActiveXpG2LinkIds().Length;
            }
        }

        /// <summary>
        /// Formats is treated as a bit set, so a link counts when either the XPG2 or the DEM3710
        /// bit is set, whatever its other bits are. Enabled links whose interface names StringToId
        /// cannot parse are left out.
        /// </summary>
        private int[] GetActiveXpG2LinkIds()
        {
            List<int> result = new List<int>();

            int id = 0;
            foreach (ISharedProperties link in _interfaceList.Where(candidate =>
                                !candidate.IsDisabled &&
                                candidate is DgnssProperties &&
                                (((candidate as DgnssProperties).Formats.Value & DgnssProperties.EDGNSSType.XPG2) != 0 ||
                                 ((candidate as DgnssProperties).Formats.Value & DgnssProperties.EDGNSSType.DEM3710) != 0)))
            {
                if (DgnssProperties.StringToId(link.InterfaceName, out id))
                {
                    result.Add(id);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Same search as IsActiveXpG2Link, over the links selected by the ULTRA format bit.
        /// </summary>
        public bool IsActiveVeriposLink(int linkId)
        {
            foreach (var id in GetActiveVeriposLinkIds())
            {
                if (id == linkId)
                {
                    return true;
                }
            }
            return false;
        }

        public int ActiveVeriposLinkCount
        {
            get
            {
                return GetActiveVeriposLinkIds().Length;
            }
        }

        /// <summary>
        /// Same scan as GetActiveXpG2LinkIds but selecting the ULTRA bit, so a link with both the
        /// ULTRA and the XPG2 bit counts in both lists.
        /// </summary>
        private int[] GetActiveVeriposLinkIds()
        {
            List<int> result = new List<int>();

            int id = 0;
            foreach (ISharedProperties link in _interfaceList.Where(candidate =>
                                !candidate.IsDisabled &&
                                candidate is DgnssProperties &&
                                ((candidate as DgnssProperties).Formats.Value & DgnssProperties.EDGNSSType.ULTRA) != 0))
            {
                if (DgnssProperties.StringToId(link.InterfaceName, out id))
                {
                    result.Add(id);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Writes each interface into the container of its kind, chosen by exact runtime type, so a
        /// subclass of a listed type is not saved by these branches. The method returns true in
        /// every case.
        /// </summary>
        public virtual bool Save(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            string identifier = string.Empty;
            Type type;

            // Save TelegramOut
            foreach (SharedProperties p in this._interfaceList)
            {
                // An interface whose IsUndefinedPortSetup is true is not written, so its stored
                // container keeps its previous content.
                if (!p.IsUndefinedPortSetup)
                {
                    type = p.GetType();

                    if (type == typeof(DpProperties) ||
                        type == typeof(TelegramOutProperties) ||
                        (type == typeof(NmeaProperties) && p.Direction == NetworkDirection.Out))
                    {
                        // The TelegramOutput group is preferred; when it is missing, the Output
                        // group is used, matching the two group names BuildPropertyEntity accepts
                        // for outputs.
                        identifier = "TelegramOutput";
                        IStorageContainer container = storageContainer.GetChildContainer(identifier);
                        if (container == null)
                        {
                            container = storageContainer.GetChildContainer("Output");
                        }
                        // SaveProperties writes only into an existing child named after the
                        // interface, so an interface without a stored child gets no new container
                        // here.
                        this.SaveProperties(p, container, externals);
                   }
                    // Save InputOutput
                   else if ((type == typeof(DgnssProperties)) ||
                       (type == typeof(GyroProperties)) ||
                       (type == typeof(RadioLinkProperties)) ||
                       (type == typeof(Dgps464Properties)) ||
                       (type == typeof(MotionProperties)) ||
                       (type == typeof(HeadingLinkProperties)) ||
                       (type == typeof(PropSensorProperties) && p.Direction == NetworkDirection.In) ||
                       (type == typeof(NmeaProperties) && p.Direction == NetworkDirection.In))
                   {
                       // Input-side kinds go to the InputOutput group, or to Input when that group
                       // is absent; NMEA and proprietary sensor entities go there only when their
                       // direction is In.
                       identifier = "InputOutput";
                       IStorageContainer container = storageContainer.GetChildContainer(identifier);
                       if (container == null)
                       {
                           container = storageContainer.GetChildContainer("Input");
                       }
                       this.SaveProperties(p, container, externals);
                   }
                    // Save Analog
                    else if (type == typeof(SeapathAnalogProperties))
                    {
                        IStorageContainer container = storageContainer.GetChildContainer("Analog");
                        this.SaveProperties(p, container, externals);
                    }
                    // MRC ports are stored under their port: "Serial #n" in COMn, "Ethernet #n" in
                    // UDPn, an analog output under its channel.
                    else if (type == typeof(MrcSerialProperties) || type == typeof(MrcUdpProperties) || type == typeof(MrcAnalogProperties))
                    {
                        // The container name is rebuilt from the interface name: "Serial #3" drops
                        // its first 8 characters to give "COM3", "Ethernet #2" drops 10 to give
                        // "UDP2", and an analog port uses its channel name. MRC ports are saved
                        // straight into that top-level container, not through SaveProperties.
                        identifier = type == typeof(MrcSerialProperties) ? "COM" + p.InterfaceName.Substring(8)
                            : type == typeof(MrcUdpProperties) ? "UDP" + p.InterfaceName.Substring(10)
                            : ((MrcAnalogPortSetup)p.PortSetup.Value).Channel;
                        p.Save(storageContainer.GetChildContainer(identifier), externals);
                    }

                }
            }

            // After an MRC save, a Version of 1 in the Description external is raised to 2; any
            // other version is left alone.
            if (TaltezoProductUtils.IsMrc(this.Product) && externals.ContainsKey("Description") && externals["Description"].GetInteger("Version") == 1)
            {
                externals["Description"].SetInteger("Version", 2);
            }

            return true;
        }

        /// <summary>
        /// Looks up the child container named after the interface. When none exists, nothing is
        /// written and no error is reported.
        /// </summary>
        private void SaveProperties(ISharedProperties props, IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            var identifier = props.InterfaceName;

            var properties = container.GetChildContainer(identifier);

            if (properties != null)
            {
                props.Save(properties, externals);
            }
        }

        /// <summary>
        /// Returns an empty dictionary when the property kind and the object's type do not match,
        /// for example GyroIn with a DgnssProperties object.
        /// </summary>
        public IDictionary<string, string> ConstructFormatList(PropertyType propertyType, ISharedProperties properties)
        {
            IDictionary<string, string> dictionary = new Dictionary<string, string>();
            switch (propertyType)
            {
                case PropertyType.SensorIn:
                    if (properties is DpProperties) 
                    {
                        dictionary = DpProperties.CreateDpFormatDictionary();
                    }
                    break;

                case PropertyType.TelegramOut:
                    if (properties is TelegramOutProperties)
                    {
                        dictionary = TelegramOutProperties.CreateTelegramOutFormatDictionary();
                    }
                    break;

                case PropertyType.AnalogOut:
                    if (properties is SeapathAnalogProperties)
                    {
                        dictionary = SeapathAnalogProperties.CreateFormatDictionary();
                    }
                    break;

                case PropertyType.GyroIn:
                    if (properties is GyroProperties)
                    {
                        dictionary = GyroProperties.CreateFormatDictionary(this.Product);
                    }
                    break;
            }

            return dictionary;
        }

        /// <summary>
        /// Builds the port names the view may offer for one interface and connection type. MRC gets
        /// every serial port, or "Automatic" for Ethernet. Other products filter serial ports by
        /// product and interface kind and then drop ports held by other enabled interfaces. An
        /// Ethernet interface whose setup is not a UdpPortSetup gets an empty list.
        /// </summary>
        public virtual ICollection<string> ConstructInterfaceList(InterfaceType type, ISharedProperties properties)
        {
            List<string> interfaceList = new List<string>();
            // MRC analog requests skip this branch and reach the analog branch at the end.
            if (TaltezoProductUtils.IsMrc(this.Product) && type != InterfaceType.Analog)
            {
                // MRC offers every serial port, and "Automatic" for its one network interface.
                if (type == InterfaceType.Serial)
                    interfaceList.AddRange(NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false));
                else if (type == InterfaceType.Ethernet)
                    interfaceList.Add("Automatic");
            }
            else if (type == InterfaceType.Serial)
            {
                // The currently chosen port is kept in the list even when it is not in the
                // filtered list, so the view can still show the present selection.
                SerialPortSetup s = properties.PortSetup.Value as SerialPortSetup;
                string currentPort = (s != null) ? s.SerialPortKey.PortName : string.Empty;
                string[] allPorts = NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false);
                // For XD and Seapath products "MRU" is added to each filter string below.
                bool supportsMRU = !TaltezoProductUtils.IsXD(this.Product) && !TaltezoProductUtils.IsSeapath(this.Product);

                // The filter string passed to the mapper grows with the interface kind: GNSS
                // receivers use the shortest, DGNSS links add "GNSS", and all other kinds add
                // "IALA" as well. Terms are joined by semicolons.
                if (properties is GnssProperties)
                {
                    string filter = supportsMRU ? String.Empty : "MRU";
                    string[] filteredPorts = NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false, filter);
                    interfaceList.AddRange(BuildSerialPortList(allPorts, filteredPorts, currentPort));
                }
                else if (properties is DgnssProperties)
                {
                    string filter = supportsMRU ? "GNSS" : "MRU;GNSS";
                    string[] filteredPorts = NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false, filter);
                    interfaceList.AddRange(BuildSerialPortList(allPorts, filteredPorts, currentPort));
                }
                else
                {
                    string filter = supportsMRU ? "GNSS;IALA" : "GNSS;MRU;IALA";
                    string[] filteredPorts = NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false, filter);
                    interfaceList.AddRange(BuildSerialPortList(allPorts, filteredPorts, currentPort));
                }

                // Ports held by other enabled interfaces, and by radios attached to other DGNSS
                // links, are removed last. A port used by another interface stays only when that
                // interface's serial key equals this interface's key.
                interfaceList = FilterSerialPortList(interfaceList, properties);
            }
            else if (type == InterfaceType.Ethernet)
            {
                var udpPortSetup = properties.PortSetup.Value as UdpPortSetup;

                if (udpPortSetup != null)
                {
                    // Multicast and broadcast setups choose among the unit's IP interfaces, and
                    // broadcast receive also offers "Automatic".
                    if (UdpPortSetup.IsMulticast(udpPortSetup.UdpType) || UdpPortSetup.IsBroadCast(udpPortSetup.UdpType))
                    {
                        interfaceList.AddRange(NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false));

                        // Add "automatic" if we are in the correction input box.
                        if (udpPortSetup.UdpType == UdpPortSetup.EUdpType.BROADCAST_RX)
                        {
                            interfaceList.Add("Automatic");
                        }
                    }
                    else if (UdpPortSetup.IsUnicast(udpPortSetup.UdpType))
                    {
                        // Unicast offers "Automatic" on every product, and VMS and HMS list their
                        // IP interfaces before it.
                        if (TaltezoProductUtils.IsVMS(this.Product) || TaltezoProductUtils.IsHMS(this.Product))
                        {
                            interfaceList.AddRange(NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false));
                        }
                        interfaceList.Add("Automatic");
                    }
                    else
                    {
                        // If the type is undefined, we are only giving us access to "Automatic",
                        // because the type can't be changed while there is an error situation here.
                        interfaceList.Add("Automatic");
                    }
                }
            }
            else if (type == InterfaceType.Analog)
            {
                interfaceList.AddRange(NavEngineInterfaceMapper.Instance.GetAnalogLogicalNames(false));
            }

            return interfaceList;
        }


        /// <summary>
        /// Keeps the order of allPorts. A port is kept when it is the current port, compared
        /// ignoring case, or when it appears in filteredPorts, compared exactly. For example, with
        /// current "COM3" and filtered {"COM1"}, the ports {"COM1","COM2","COM3"} give
        /// {"COM1","COM3"}.
        /// </summary>
        private static ICollection<string> BuildSerialPortList(string[] allPorts, string[] filteredPorts, string currentPort)
        {
            List<string> interfaceList = new List<string>();

            foreach (string port in allPorts)
            {
                if (string.Equals(port, currentPort, StringComparison.OrdinalIgnoreCase))
                {
                    interfaceList.Add(port);
                }
                else if (filteredPorts.Contains(port))
                {
                    interfaceList.Add(port);
                }
            }
            return interfaceList;
        }

        /// <summary>
        /// Works on a copy, so the list passed in is not changed. Each other enabled interface with
        /// serial settings removes its own port, and a DGNSS link also removes its radio's port
        /// unless that radio is the interface being edited.
        /// </summary>
        private List<string> FilterSerialPortList(
            List<string> ports,
            ISharedProperties currentProperties)
        {
            List<string> filteredList = new List<string>(ports);

            // Null when the edited interface is not on a serial key; RemovePortIfExists then
            // removes the port of every other interface it is given.
            var thisPortKey = currentProperties.PortSetup.Value.PortKey as SerialPortKey;

            foreach (var properties in _interfaceList)
            {
                if (!ReferenceEquals(properties, currentProperties) &&
                    !properties.IsDisabled &&
                    HasSerialPortSettings(properties))
                {
                    // For a DGNSS link on Ethernet with a serial radio, this cast gives null and
                    // nothing is removed for the link itself; its radio's port is handled below.
                    SerialPortKey otherPortKey = properties.PortSetup.Value.PortKey as SerialPortKey;

                    // Remove filtered port if there is a match.
                    RemovePortIfExists(filteredList, thisPortKey, otherPortKey);

                    if (properties is DgnssProperties)
                    {
                        var dgnssProperties = properties as DgnssProperties;

                        if (dgnssProperties.Radio != null && !ReferenceEquals(dgnssProperties.Radio, currentProperties))
                        {
                            otherPortKey = dgnssProperties.Radio.PortSetup.Value.PortKey as SerialPortKey;
                            RemovePortIfExists(filteredList, thisPortKey, otherPortKey);
                        }
                    }
                }
            }

            return filteredList;
        }


        /// <summary>
        /// True for serial interfaces, and for DGNSS links of any connection type whose radio is on
        /// a serial port.
        /// </summary>
        private static bool HasSerialPortSettings(ISharedProperties properties)
        {
            if (properties.IOType == InterfaceType.Serial)
            {
                return true;
            }
            else if (properties is DgnssProperties)
            {
                var dgnssProperties = properties as DgnssProperties;

                if (dgnssProperties.Radio != null)
                {
                    return dgnssProperties.Radio.IOType == InterfaceType.Serial;
                }
            }

            return false;
        }


        /// <summary>
        /// Removes the first entry naming otherKey's port, compared ignoring case. Nothing is
        /// removed when otherKey is null or when the two keys are equal, so two interfaces with
        /// identical serial settings do not hide the port from each other.
        /// </summary>
        private static void RemovePortIfExists(
            List<string> filteredList,
            SerialPortKey thisKey,
            SerialPortKey otherKey)
        {
            if (otherKey != null)
            {
                // If the settings match, the port is still available as a selection.
                if (thisKey == null || !thisKey.Equals(otherKey))
                {
                    // Search for a match to this port.
                    int candidateIndex = -1;
                    for (int i = 0; i < filteredList.Count; i++)
                    {
                        if (string.Equals(filteredList[i], otherKey.PortName, StringComparison.OrdinalIgnoreCase))
                        {
                            candidateIndex = i;
                            break;
                        }
                    }

                    // Remove from list of possible matches.
                    if (candidateIndex >= 0)
                    {
                        filteredList.RemoveAt(candidateIndex);
                    }
                }
            }
        }


        /// <summary>
        /// The protocols of an MRC port (serial or UDP) that its line can carry: the outputs for Out
        /// and InOut, the reference input (listen) for In and InOut.
        /// </summary>
        public IDictionary<Mru5pProtocols, string> ConstructMruProtocolList(ISharedProperties properties)
        {
            // Non-MRC interfaces and MRC analog ports get an empty dictionary.
            IDictionary<Mru5pProtocols, string> protocols = new Dictionary<Mru5pProtocols, string>();
            if (properties is MrcSerialProperties || properties is MrcUdpProperties)
            {
                foreach (Mru5pProtocols protocol in Enum.GetValues(typeof(Mru5pProtocols)))
                {
                    // Mru4pSlave is the one input protocol; every other value counts as an output.
                    bool output = protocol != Mru5pProtocols.Mru4pSlave;
                    // None is skipped, as is any value whose text form does not parse back to the
                    // same value. The direction test drops outputs on an In port and the input
                    // protocol on an Out port. For an In port and an output protocol, output is
                    // true, so the test compares In with In and fails. InOut ports keep every
                    // protocol.
                    if (protocol != Mru5pProtocols.None && MrcParseUtility.ParseMru5PlusProtocol(MrcParseUtility.Mru5PlusProtocolToString(protocol)) == protocol
                        && properties.Direction != (output ? NetworkDirection.In : NetworkDirection.Out))
                    {
                        protocols[protocol] = MrcParseUtility.Mru5PlusProtocolToFriendlyString(protocol);
                    }
                }
            }
            return protocols;
        }

        public virtual IDictionary<NetworkDirection, String> ConstructNetworkDirectionDictionary(ISharedProperties properties)
        {
            // DP interfaces get only In/Out, telegram outputs only Out, MRC ports (analog ones too)
            // all three, and everything else In and In/Out.
            IDictionary<NetworkDirection, String> dict = new Dictionary<NetworkDirection, String>(3);

            if (properties is DpProperties)
            {
                dict.Add(NetworkDirection.InOut, "In/Out");
            }
            else if (properties is TelegramOutProperties)
            {
                dict.Add(NetworkDirection.Out, "Out");
            }
            else if (properties is MrcProperties || properties is MrcAnalogProperties)
            {
                dict.Add(NetworkDirection.In, "In");
                dict.Add(NetworkDirection.InOut, "In/Out");
                dict.Add(NetworkDirection.Out, "Out");
            }
            else
            {
                dict.Add(NetworkDirection.In, "In");
                dict.Add(NetworkDirection.InOut, "In/Out");
                //Would like to include NetworkDirection.Out into the dictionary, but because of an idiot
                //design in the ClientConfigurationWindowed project, that is not possible.
            }

            return dict;
        }

        /// <summary>
        /// MRC returns its eight rates from 1200 to 115200; other products get eleven rates,
        /// inserted in the order written.
        /// </summary>
        public virtual IDictionary<SerialPortSetup.EBaudRate, string> ConstructBaudRates()
        {
            IDictionary<SerialPortSetup.EBaudRate, string> rates = new Dictionary<SerialPortSetup.EBaudRate, string>();

            // MRC lists 1200 to 115200 baud.
            if (TaltezoProductUtils.IsMrc(this.Product))
            {
                // MRC's list ends at 115200 and has none of the other products' extra rates such
                // as 600 or 28000.
                foreach (SerialPortSetup.EBaudRate rate in new[] { SerialPortSetup.EBaudRate.BAUD_1200, SerialPortSetup.EBaudRate.BAUD_2400, SerialPortSetup.EBaudRate.BAUD_4800, SerialPortSetup.EBaudRate.BAUD_9600,
                    SerialPortSetup.EBaudRate.BAUD_19200, SerialPortSetup.EBaudRate.BAUD_38400, SerialPortSetup.EBaudRate.BAUD_57600, SerialPortSetup.EBaudRate.BAUD_115200 })
                {
                    rates.Add(rate, SerialPortSetup.BaudRateToString(rate));
                }
                return rates;
            }

            // For other products the standard rates come first, and 600, 28000, 48000 and 96000
            // are added after 115200.
            rates.Add(SerialPortSetup.EBaudRate.BAUD_1200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_1200));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_2400, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_2400));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_4800, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_4800));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_9600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_9600));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_19200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_19200));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_38400, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_38400));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_115200, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_115200));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_600, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_600));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_28000, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_28000));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_48000, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_48000));
            rates.Add(SerialPortSetup.EBaudRate.BAUD_96000, SerialPortSetup.BaudRateToString(SerialPortSetup.EBaudRate.BAUD_96000));

            return rates;
        }

        /// <summary>
        /// Matches on the runtime type's simple name, so a type not named in a case, including a
        /// subclass with another name, gets an empty dictionary. Serial is offered only when the
        /// interface mapper reports serial ports, and most kinds also get Undefined, shown as
        /// "None".
        /// </summary>
        public virtual IDictionary<InterfaceType, string> ConstructAvaliableIOTypes(ISharedProperties properties)
        {
            IDictionary<InterfaceType, string> dictionary = new Dictionary<InterfaceType, string>();

            Type type = properties.GetType();

            switch (type.Name)
            {
                case "AirPressProperties":
                case "AirTempProperties":
                    if (NavEngineInterfaceMapper.Instance.HasSerialPorts)
                    {
                        dictionary.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    }
                    // Air pressure and temperature inputs can always be analog, while the serial
                    // choice depends on the hardware having serial ports.
                    dictionary.Add(InterfaceType.Analog, SharedProperties.InterfaceTypeToString(InterfaceType.Analog));
                    dictionary.Add(InterfaceType.Undefined, "None");
                    break;
                case "GnssProperties":
                case "LightProperties":
                case "MrcSerialProperties":
                    if (NavEngineInterfaceMapper.Instance.HasSerialPorts)
                    {
                        dictionary.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    }
                    dictionary.Add(InterfaceType.Undefined, "None");
                    break;
                case "Dgps464Properties":
                    // DGPS 464 radios lose the serial choice on products with a remote PU, and
                    // then offer only Ethernet and None.
                    if (!TaltezoProductUtils.HasRemotePU(this.Product) && NavEngineInterfaceMapper.Instance.HasSerialPorts)
                    {
                        dictionary.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    }
                    dictionary.Add(InterfaceType.Ethernet, SharedProperties.InterfaceTypeToString(InterfaceType.Ethernet));
                    dictionary.Add(InterfaceType.Undefined, "None");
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
                case "MotionProperties":
                case "HeadingLinkProperties":
                case "PropSensorProperties":
                    if (NavEngineInterfaceMapper.Instance.HasSerialPorts)
                    {
                        dictionary.Add(InterfaceType.Serial, SharedProperties.InterfaceTypeToString(InterfaceType.Serial));
                    }
                    dictionary.Add(InterfaceType.Ethernet, SharedProperties.InterfaceTypeToString(InterfaceType.Ethernet));
                    dictionary.Add(InterfaceType.Undefined, "None");
                    break;
                // The Seapath analog output has no None choice, unlike the MRC analog port below.
                case "SeapathAnalogProperties":
                    dictionary.Add(InterfaceType.Analog, SharedProperties.InterfaceTypeToString(InterfaceType.Analog));
                    break;
                case "MrcAnalogProperties":
                    dictionary.Add(InterfaceType.Analog, SharedProperties.InterfaceTypeToString(InterfaceType.Analog));
                    dictionary.Add(InterfaceType.Undefined, "None");
                    break;
                case "NidaqProperties":
                case "MrcUdpProperties":
                    dictionary.Add(InterfaceType.Ethernet, SharedProperties.InterfaceTypeToString(InterfaceType.Ethernet));
                    dictionary.Add(InterfaceType.Undefined, "None");
                    break;
            }

            return dictionary;
        }

        /// <summary>
        /// Returns the default remote address for a new UDP setup, by network type. MRC takes its
        /// broadcast and unicast defaults from the MRU address and mask read in InitializeData;
        /// multicast, and every non-MRC product, use fixed values.
        /// </summary>
        public virtual string CreateValidDefaultEthernetAddress(NetworkType type)
        {
            string address;

            if (TaltezoProductUtils.IsMrc(this.Product) && type != NetworkType.Multicast)
            {
                // MRC: the broadcast address of the MRU's network (its address and mask), or host 10
                // on it for unicast.
                address = type == NetworkType.Broadcast ? IPAddressUtil.ToIP(IPAddressUtil.FromIP(_mruAddress) | ~IPAddressUtil.FromIP(_mruMask))
                    : _mruAddress != null ? Regex.Replace(_mruAddress, @"\.\d{1,3}$", ".10") : NavEngineConnection.DefaultPuInterfaceAddress;
            }
            else if (type == NetworkType.Broadcast)
            {
                address = IPAddress.Broadcast.ToString();
            }
            else if (type == NetworkType.Multicast)
            {
                address = NavEngineConnection.DefaultSensorAddress;
            }
            else
            {
                address = NavEngineConnection.DefaultPuInterfaceAddress;
            }

            return address;
        }

        /// <summary>
        /// Dispatches on the chosen connection type. Any other type, Undefined included, gives an
        /// UndefinedPortSetup named "NONE" and flagged IsNone. Serial and analog results can be
        /// null when no port is available.
        /// </summary>
        public PortSetup CreateValidPortSetup(InterfaceType interfaceType, ISharedProperties properties)
        {
            PortSetup setup = null;

            switch (interfaceType)
            {
                case InterfaceType.Serial:
                    setup = CreateValidSerialPortSetup(properties);
                    break;
                case InterfaceType.Ethernet:
                    setup = CreateValidEthernetPortSetup(properties);
                    break;
                case InterfaceType.Analog:
                    setup = CreateValidAnalogPortSetup(this.Product, properties);
                    break;

                default:
                    setup = new UndefinedPortSetup("NONE");
                    setup.IsNone = true;
                    break;                    
            }

            return setup;
        }

        /// <summary>
        /// Copies an existing setup of the product's analog kind so that its values survive a
        /// rebuild; otherwise it creates a fresh setup on the first offered analog port. Returns
        /// null when there is neither a matching setup nor any analog port.
        /// </summary>
        protected virtual PortSetup CreateValidAnalogPortSetup(TaltezoProduct product, ISharedProperties properties)
        {
            PortSetup setup = null;
            string portName = string.Empty;
            ICollection<string> ports = this.ConstructInterfaceList(InterfaceType.Analog, properties);

            if (ports.Count > 0)
            {
                portName = ports.First();
            }

            if (TaltezoProductUtils.IsMrc(product))
            {
                // An existing MRC analog setup keeps its channel, source, option, gain and offset.
                // Without one, the first channel with zeroed values is used.
                MrcAnalogPortSetup mrcPortSetup = properties.PortSetup.Value as MrcAnalogPortSetup;
                if (mrcPortSetup != null)
                {
                    setup = MrcAnalogPortSetup.Create(mrcPortSetup.Channel, mrcPortSetup.SourceID, mrcPortSetup.Option, mrcPortSetup.Gain, mrcPortSetup.Offset);
                }
                else if (!string.IsNullOrEmpty(portName))
                {
                    setup = MrcAnalogPortSetup.Create(portName, 0, 0, 0.0, 0.0);
                }
            }
            else if (TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product))
            {
                if (properties.PortSetup.Value is VmsAnalogPortSetup)
                {
                    VmsAnalogPortSetup vmsPortSetup = properties.PortSetup.Value as VmsAnalogPortSetup;
                    setup = VmsAnalogPortSetup.Create(vmsPortSetup.Channel, vmsPortSetup.Interval,
                        vmsPortSetup.MinValue, vmsPortSetup.MaxValue, vmsPortSetup.ValueType);
                }
                else if (!string.IsNullOrEmpty(portName))
                {
                    // A fresh VMS or HMS analog output uses interval 250, zero minimum and
                    // maximum, and the RTMas value type.
                    setup = VmsAnalogPortSetup.Create(portName, 250, 0.0, 0.0, AnalogValueType.RTMas);
                }
            }
            else
            {
                if (properties.PortSetup.Value is SeapathAnalogPortSetup)
                {
                    SeapathAnalogPortSetup analogPortSetup = properties.PortSetup.Value as SeapathAnalogPortSetup;
                    // A Function setup keeps its gain and offset, any other type keeps its minimum
                    // and maximum, and the channel and value type are kept either way.
                    if (analogPortSetup.Type == AnalogPortType.Function)
                    {
                        setup = SeapathAnalogPortSetup.CreateFunctionSetup(
                            analogPortSetup.Channel, analogPortSetup.Gain, analogPortSetup.Offset, analogPortSetup.ValueType);
                    }
                    else
                    {
                        setup = SeapathAnalogPortSetup.CreateMinMaxSetup(
                            analogPortSetup.Channel, analogPortSetup.MinValue, analogPortSetup.MaxValue, analogPortSetup.ValueType);
                    }
                }
                else if (!string.IsNullOrEmpty(portName))
                {
                    // A fresh Seapath analog output starts as a Function setup for temperature,
                    // with zero gain and offset.
                    setup = SeapathAnalogPortSetup.CreateFunctionSetup(portName, 0.0, 0.0, AnalogValueType.Temperature);
                }
            }

            return setup;
        }


        /// <summary>
        /// Starts from defaults (interface "any", both ports 13001, unicast, the default PU
        /// address) and copies each defined field from an existing UDP setup that is not None. The
        /// network interface is copied only from a valid setup, while the remote IP is copied even
        /// when it is empty.
        /// </summary>
        private static PortSetup CreateValidEthernetPortSetup(ISharedProperties properties)
        {
            string networkInterface = "any";
            string localPort = "13001";
            string remotePort = "13001";
            UdpPortSetup.EUdpType type = UdpPortSetup.EUdpType.UNICAST;
            string remoteIp = NavEngineConnection.DefaultPuInterfaceAddress;

            var port = properties.PortSetup.Value as UdpPortSetup;
            // A DGNSS link whose setup is not UDP gets numbered ports from CreateDgnssPort instead
            // of 13001.
            if (port != null)
            {
                if (!port.IsNone)
                {
                    if (!string.IsNullOrEmpty(port.UdpPortKey.NetworkInterface) && !port.IsInvalid)
                    {
                        networkInterface = port.UdpPortKey.NetworkInterface;
                    }

                    if (!string.IsNullOrEmpty(port.UdpPortKey.LocalPort))
                    {
                        localPort = port.UdpPortKey.LocalPort;
                    }

                    if (!string.IsNullOrEmpty(port.UdpPortKey.RemotePort))
                    {
                        remotePort = port.UdpPortKey.RemotePort;
                    }

                    if (port.UdpType != UdpPortSetup.EUdpType._UNDEFINED)
                    {
                        type = port.UdpType;
                    }

                    remoteIp = port.RemoteIp;
                }
            }
            // If the port wasn't a Udp port, let it be a dgnns port, in which case we
            // create our default port so it will reside on 3110x or 3111x, depending
            // on type being Xp or not.
            else if (properties is DgnssProperties)
            {
                var dgnss = properties as DgnssProperties;

                localPort = CreateDgnssPort(dgnss);
                remotePort = CreateDgnssPort(dgnss);
            }

            // DGPS 464 radios ignore everything computed above and always get their own setup with
            // a fixed remote address.
            if (properties is Dgps464Properties)
            {
                return Dgps464UdpPortSetup.Create("192.168.1.30");
            }
            return UdpPortSetup.Create(networkInterface, localPort, remotePort, type, remoteIp);
        }

        /// <summary>
        /// Create the "factory default-esque" port settings for XP/G2 port.
        /// XP links get port 3111X and G2 get 3110X.
        /// </summary>
        /// <param name="properties">Dgnss properties.</param>
        /// <returns></returns>
        private static string CreateDgnssPort(DgnssProperties properties)
        {
            var result = "13001";

            // The link number is the run of digits right after a leading "DgnssLink", matched
            // ignoring case, and it is appended to a prefix as text. "DgnssLink2" with a format of
            // exactly XPG2 gives "31112", and with any other format "31102". Names that do not
            // match keep "13001".
            var match = Regex.Match(properties.InterfaceName, @"^DgnssLink(?<LinkNumber>\d+)", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                var link = match.Groups["LinkNumber"].Value;
                if (properties.Formats.Value == DgnssProperties.EDGNSSType.XPG2)
                {
                    result = "3111" + link;
                }
                else
                {
                    result = "3110" + link;
                }
            }
            return result;
        }

        /// <summary>
        /// Starts from 9600 baud, no parity, 8 data bits, 1 stop bit and RS232, then copies each
        /// defined value from an existing serial setup that is not None. Zero data or stop bits and
        /// the Unknown interface count as undefined.
        /// </summary>
        private PortSetup CreateValidSerialPortSetup(ISharedProperties properties)
        {

            string portName = string.Empty;
            SerialPortSetup.EBaudRate baudRate = SerialPortSetup.EBaudRate.BAUD_9600;
            SerialPortSetup.EParity parity = SerialPortSetup.EParity.NONE;
            byte dataBits = 8;
            byte stopBits = 1;
            SerialPortSetup.EElectricalInterface electric = SerialPortSetup.EElectricalInterface.RS232;

            SerialPortSetup port = properties.PortSetup.Value as SerialPortSetup;

            if (port != null)
            {
                if (!port.IsNone)
                {
                    // The port name is reused only when the existing key is set and the setup is
                    // valid; otherwise a port is picked below.
                    if (!port.SerialPortKey.IsNone && !port.IsInvalid)
                    {
                        portName = port.SerialPortKey.PortName;
                    }

                    if (port.BaudRate != SerialPortSetup.EBaudRate._UNDEFINED)
                    {
                        baudRate = port.BaudRate;
                    }

                    if (port.Parity != SerialPortSetup.EParity._UNDEFINED)
                    {
                        parity = port.Parity;
                    }

                    if (port.DataBits != 0)
                    {
                        dataBits = port.DataBits;
                    }

                    if (port.StopBits != 0)
                    {
                        stopBits = port.StopBits;
                    }

                    if (port.ElectricalInterface != SerialPortSetup.EElectricalInterface.Unknown)
                    {
                        electric = port.ElectricalInterface;
                    }
                }
            }

            // If no port is currently selected, we go and check if there are any valid ports available,
            // to see if we can sanely create a port old port setup.
            if (string.IsNullOrEmpty(portName))
            {
                // Takes the first port from ConstructInterfaceList, which has already dropped
                // ports held by other interfaces. The electrical type reported for that port
                // replaces the current value, except "user", which keeps the value from the
                // existing setup or RS232. If there is no port at all, the method returns null.
                ICollection<string> ports = this.ConstructInterfaceList(InterfaceType.Serial, properties);
                if (ports.Count > 0)
                {
                    portName = ports.First();

                    string electricType = NavEngineInterfaceMapper.Instance.GetElectricType(portName);
                    if (!string.IsNullOrEmpty(electricType))
                    {
                        if (string.Equals(electricType, "unknown", StringComparison.OrdinalIgnoreCase))
                        {
                            electric = SerialPortSetup.EElectricalInterface.Unknown;
                        }
                        else if (string.Equals(electricType, "user", StringComparison.OrdinalIgnoreCase))
                        {
                            // we don't want to choose user defined because we have no settings for those
                        }
                        else
                        {
                            electric = SerialPortSetup.ParseElectricalInterface(electricType);
                        }
                    }
                }
                else
                {
                    return null;
                }
            }

            // DGPS 464 radios get their own serial setup, built from the port name alone.
            if (properties is Dgps464Properties)
            {
                return Dgps464SerialPortSetup.Create(portName);
            }

            return SerialPortSetup.Create(portName, baudRate, parity, dataBits, stopBits, electric);
        }

        /// <summary>
        /// Builds value-to-text choices for one dropdown and reports through dataSourceType which
        /// enum or type the keys belong to. When the properties object is of another kind, the
        /// dictionary is empty but dataSourceType is still set. The result is rebuilt by inserting
        /// the entries in order of their display text.
        /// </summary>
        public virtual IDictionary<object, string> ConstructDataSource(ISharedProperties properties, Taltezo.ClientConfiguration.Windowed.View.EventArgument.DataSourceType type, out Type dataSourceType)
        {
            IDictionary<object, string> dict = new Dictionary<object, string>();

            switch (type)
            {
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.DataFormat:
                    if (properties is MotionProperties)
                    {
                        dict.Add(MotionDataFormatType.SeapathBinary3, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.SeapathBinary3));
                        dict.Add(MotionDataFormatType.SeapathBinary22, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.SeapathBinary22));
                        dict.Add(MotionDataFormatType.SeapathBinary27, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.SeapathBinary27));
                        dict.Add(MotionDataFormatType.VMMMru, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.VMMMru));
                        dict.Add(MotionDataFormatType.VMMMruStatus, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.VMMMruStatus));
                        dict.Add(MotionDataFormatType.VMMMru6DofStatus, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.VMMMru6DofStatus));
                        dict.Add(MotionDataFormatType.MRUNormal, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.MRUNormal));
                        dict.Add(MotionDataFormatType.PSXN, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.PSXN));
                        dict.Add(MotionDataFormatType.EM3000, MotionDataFormatConversion.MotionDataFormatTypeToString(MotionDataFormatType.EM3000));
                    }
                    dataSourceType = typeof(MotionDataFormatType);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.NmeaFilter:
                    if (properties is NmeaProperties || properties is TelegramOutProperties)
                    {
                        // VMS lists ten sentence types. HMS offers only MWV and XDR for telegram
                        // outputs, and eleven types for NMEA inputs.
                        if (TaltezoProductUtils.IsVMS(Product))
                        {
                            dict.Add(NmeaType.GGA, NmeaTypeConversion.NmeaTypeToString(NmeaType.GGA));
                            dict.Add(NmeaType.GLL, NmeaTypeConversion.NmeaTypeToString(NmeaType.GLL));
                            dict.Add(NmeaType.VTG, NmeaTypeConversion.NmeaTypeToString(NmeaType.VTG));
                            dict.Add(NmeaType.HDT, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDT));
                            dict.Add(NmeaType.HDM, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDM));
                            dict.Add(NmeaType.HDG, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDG));
                            dict.Add(NmeaType.MWD, NmeaTypeConversion.NmeaTypeToString(NmeaType.MWD));
                            dict.Add(NmeaType.MWV, NmeaTypeConversion.NmeaTypeToString(NmeaType.MWV));
                            dict.Add(NmeaType.XDR, NmeaTypeConversion.NmeaTypeToString(NmeaType.XDR));
                            dict.Add(NmeaType.ZDA, NmeaTypeConversion.NmeaTypeToString(NmeaType.ZDA));
                        }
                        else if (TaltezoProductUtils.IsHMS(Product))
                        {
                            if (properties is TelegramOutProperties)
                            {
                                dict.Add(NmeaType.MWV, NmeaTypeConversion.NmeaTypeToString(NmeaType.MWV));
                                dict.Add(NmeaType.XDR, NmeaTypeConversion.NmeaTypeToString(NmeaType.XDR));
                            }
                            else
                            {
                                dict.Add(NmeaType.ZDA, NmeaTypeConversion.NmeaTypeToString(NmeaType.ZDA));
                                dict.Add(NmeaType.GGA, NmeaTypeConversion.NmeaTypeToString(NmeaType.GGA));
                                dict.Add(NmeaType.GLL, NmeaTypeConversion.NmeaTypeToString(NmeaType.GLL));
                                dict.Add(NmeaType.HDG, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDG));
                                dict.Add(NmeaType.HDM, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDM));
                                dict.Add(NmeaType.HDT, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDT));
                                dict.Add(NmeaType.MWD, NmeaTypeConversion.NmeaTypeToString(NmeaType.MWD));
                                dict.Add(NmeaType.MWV, NmeaTypeConversion.NmeaTypeToString(NmeaType.MWV));
                                dict.Add(NmeaType.THS, NmeaTypeConversion.NmeaTypeToString(NmeaType.THS));
                                dict.Add(NmeaType.VTG, NmeaTypeConversion.NmeaTypeToString(NmeaType.VTG));
                                dict.Add(NmeaType.XDR, NmeaTypeConversion.NmeaTypeToString(NmeaType.XDR));
                            }
                        }
                        else
                        {
                            // Other products start from thirteen common types, add relative
                            // positioning, Seapath and heading types by product, and end with ALL.
                            dict.Add(NmeaType.DTM, NmeaTypeConversion.NmeaTypeToString(NmeaType.DTM));
                            dict.Add(NmeaType.GBS, NmeaTypeConversion.NmeaTypeToString(NmeaType.GBS));
                            dict.Add(NmeaType.GGA, NmeaTypeConversion.NmeaTypeToString(NmeaType.GGA));
                            dict.Add(NmeaType.GLL, NmeaTypeConversion.NmeaTypeToString(NmeaType.GLL));
                            dict.Add(NmeaType.GNS, NmeaTypeConversion.NmeaTypeToString(NmeaType.GNS));
                            dict.Add(NmeaType.GRS, NmeaTypeConversion.NmeaTypeToString(NmeaType.GRS));
                            dict.Add(NmeaType.GSA, NmeaTypeConversion.NmeaTypeToString(NmeaType.GSA));
                            dict.Add(NmeaType.GST, NmeaTypeConversion.NmeaTypeToString(NmeaType.GST));
                            dict.Add(NmeaType.GSV, NmeaTypeConversion.NmeaTypeToString(NmeaType.GSV));
                            dict.Add(NmeaType.RMC, NmeaTypeConversion.NmeaTypeToString(NmeaType.RMC));
                            dict.Add(NmeaType.ZDA, NmeaTypeConversion.NmeaTypeToString(NmeaType.ZDA));
                            dict.Add(NmeaType.VTG, NmeaTypeConversion.NmeaTypeToString(NmeaType.VTG));
                            dict.Add(NmeaType.VBW, NmeaTypeConversion.NmeaTypeToString(NmeaType.VBW));

                            if (TaltezoProductUtils.SupportsRelPos(Product))
                            {
                                dict.Add(NmeaType.PSKRB, NmeaTypeConversion.NmeaTypeToString(NmeaType.PSKRB));
                                // SEAPATH_HMR gets PSKRB but not PSKPS.
                                if(Product != TaltezoProduct.SEAPATH_HMR)
                                    dict.Add(NmeaType.PSKPS, NmeaTypeConversion.NmeaTypeToString(NmeaType.PSKPS));
                            }

                            if (TaltezoProductUtils.IsSeapath(this.Product))
                            {
                                dict.Add(NmeaType.P20, NmeaTypeConversion.NmeaTypeToString(NmeaType.P20));
                                dict.Add(NmeaType.P21, NmeaTypeConversion.NmeaTypeToString(NmeaType.P21));
                                dict.Add(NmeaType.P22, NmeaTypeConversion.NmeaTypeToString(NmeaType.P22));
                                dict.Add(NmeaType.P23, NmeaTypeConversion.NmeaTypeToString(NmeaType.P23));
                                dict.Add(NmeaType.P24, NmeaTypeConversion.NmeaTypeToString(NmeaType.P24));
                                dict.Add(NmeaType.P25, NmeaTypeConversion.NmeaTypeToString(NmeaType.P25));
                                dict.Add(NmeaType.P26, NmeaTypeConversion.NmeaTypeToString(NmeaType.P26));
                                dict.Add(NmeaType.P27, NmeaTypeConversion.NmeaTypeToString(NmeaType.P27));
                                dict.Add(NmeaType.ROT, NmeaTypeConversion.NmeaTypeToString(NmeaType.ROT));
                                dict.Add(NmeaType.HDT, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDT));
                                dict.Add(NmeaType.THS, NmeaTypeConversion.NmeaTypeToString(NmeaType.THS));
                            }

                            if (TaltezoProductUtils.Is5D(this.Product) || TaltezoProductUtils.SupportsHeadingLink(this.Product))
                            {
                                dict.Add(NmeaType.HDT, NmeaTypeConversion.NmeaTypeToString(NmeaType.HDT));
                                dict.Add(NmeaType.THS, NmeaTypeConversion.NmeaTypeToString(NmeaType.THS));
                            }
                            dict.Add(NmeaType.ALL, NmeaTypeConversion.NmeaTypeToString(NmeaType.ALL));
                        }
                    }


                    dataSourceType = typeof(NmeaType);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.XdrFilter:
                    if (properties is NmeaProperties)
                    {
                        dict.Add(XdrName.INSMANLINE, NmeaProperties.XdrTypeToString(XdrName.INSMANLINE));
                        dict.Add(XdrName.ROLL, NmeaProperties.XdrTypeToString(XdrName.ROLL));
                        dict.Add(XdrName.PITCH, NmeaProperties.XdrTypeToString(XdrName.PITCH));
                    }
                    dataSourceType = typeof(XdrName);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.TelegramOption:
                    if (properties is TelegramOutProperties)
                    {
                        TelegramOutProperties p = properties as TelegramOutProperties;
                        // An output format of 0 has no options: dataSourceType is set to Nullable,
                        // and break leaves the switch with an empty dictionary.
                        if (p.Output.Value == 0)
                        {
                            dataSourceType = typeof(Nullable);
                            break;
                        }
                        else if (p.Output.Value == TelegramOutProperties.TelegramOutFormat.SPECTRA)
                        {
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.ReduceEllipsoidRange, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.ReduceEllipsoidRange));
                        }
                        else if (p.Output.Value == TelegramOutProperties.TelegramOutFormat.ARABB)
                        {
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.NoRelativeDataInARABB, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.NoRelativeDataInARABB));
                        }
                        else if (p.Output.Value == TelegramOutProperties.TelegramOutFormat.NMEA)
                        {
                            // HMS NMEA outputs use their own option enum and leave the switch
                            // here, before any of the NavEngine options below are added.
                            if (TaltezoProductUtils.IsHMS(Product))
                            {
                                dict.Add(TelegramOutProperties.TelegramOutOptionsHms.OutputRelativeWind, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsHms.OutputRelativeWind));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsHms.OutputPressureQnh, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsHms.OutputPressureQnh));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsHms.OutputPressureQfe, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsHms.OutputPressureQfe));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsHms.OutputPressureRaw, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsHms.OutputPressureRaw));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsHms.OutputTemperature, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsHms.OutputTemperature));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsHms.OutputHumidity, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsHms.OutputHumidity));

                                dataSourceType = typeof(TelegramOutProperties.TelegramOutOptionsHms);
                                break;
                            }

                            if (TaltezoProductUtils.IsSeapath(this.Product))
                            {
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.OutputResiduals, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.OutputResiduals));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.CopyVTGtoVHW, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.CopyVTGtoVHW));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.EmptyFieldsInHDTandTHS, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.EmptyFieldsInHDTandTHS));
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.InertialRPHOnly, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.InertialRPHOnly));
                            }
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.UTCFromZDA, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.UTCFromZDA));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.NoExtraGNSMessage, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.NoExtraGNSMessage));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.FixedGGACorrAgeLimit, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.FixedGGACorrAgeLimit));

                            // QualIndToEstimatedIfMruOnly appears only for IMU products that are
                            // not Seapath.
                            if (TaltezoProductUtils.SupportsIMU(this.Product))
                            {
                                if (!TaltezoProductUtils.IsSeapath(this.Product))
                                {
                                    dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.QualIndToEstimatedIfMruOnly, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.QualIndToEstimatedIfMruOnly));
                                }
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.GNSSSolutionOnly, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.GNSSSolutionOnly));
                            }
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.ForceGQIWhenHPXPG2, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.ForceGQIWhenHPXPG2));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.FreezeNmeaPosWhenInvalid, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.FreezeNmeaPosWhenInvalid));
                            if (TaltezoProductUtils.IsSeapath(this.Product))
                            {
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.UseCurrentGNSSInfo, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.UseCurrentGNSSInfo));
                            }
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.IgnoreGGASatLimit, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.IgnoreGGASatLimit));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.UseModifiedDQI, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.UseModifiedDQI));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.UseExternalAttitude, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.UseExternalAttitude));
                            if (TaltezoProductUtils.SupportsRelPos(Product))
                            {
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.ReduceEllipsoidRange, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.ReduceEllipsoidRange));
                            }
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.DpGga, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.DpGga));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.UdpSep, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.UdpSep));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.TwoDecimalsInVTGandRMC, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.TwoDecimalsInVTGandRMC));
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.NoPosOutputIfInvalidPos, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.NoPosOutputIfInvalidPos));
                        }
                        else if (p.Output.Value != TelegramOutProperties.TelegramOutFormat.Metar &&
                                 p.Output.Value != TelegramOutProperties.TelegramOutFormat.HMS_MRU)
                        {
                            // Formats other than Metar and HMS_MRU, which get no options, are
                            // offered a short list.
                            if (TaltezoProductUtils.IsSeapath(this.Product))
                            {
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.InertialRPHOnly, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.InertialRPHOnly));
                            }
                            if (TaltezoProductUtils.SupportsIMU(this.Product))
                            {
                                dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.GNSSSolutionOnly, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.GNSSSolutionOnly));
                            }
                            dict.Add(TelegramOutProperties.TelegramOutOptionsNavEngine.UseExternalAttitude, TelegramOutProperties.TelegramOutOptionsToString(TelegramOutProperties.TelegramOutOptionsNavEngine.UseExternalAttitude));
                        }
                        dataSourceType = typeof(TelegramOutProperties.TelegramOutOptionsNavEngine);
                    }
                    else
                    {
                        // Non-telegram interfaces get an empty list but are still given the
                        // NavEngine option type.
                        dataSourceType = typeof(TelegramOutProperties.TelegramOutOptionsNavEngine);
                    }

                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.Datum:
                    if (properties is TelegramOutProperties)
                    {
                        dict.Add(DatumType.WGS84, Datum.ToString(DatumType.WGS84));
                        dict.Add(DatumType.PZ90, Datum.ToString(DatumType.PZ90));
                        dict.Add(DatumType.AGD84, Datum.ToString(DatumType.AGD84));
                        // The ain datums use the ToString overload with a second argument of true,
                        // unlike WGS84, PZ90 and AGD84.
                        dict.Add(DatumType.ainABC, Datum.ToString(DatumType.ainABC, true));
                        dict.Add(DatumType.ainCLL, Datum.ToString(DatumType.ainCLL, true));
                        dict.Add(DatumType.ainDGR, Datum.ToString(DatumType.ainDGR, true));
                        dict.Add(DatumType.ainJKL, Datum.ToString(DatumType.ainJKL, true));
                        dict.Add(DatumType.ainM02, Datum.ToString(DatumType.ainM02, true));
                        dict.Add(DatumType.ainSGL, Datum.ToString(DatumType.ainSGL, true));
                        dict.Add(DatumType.ainUSA, Datum.ToString(DatumType.ainUSA, true));
                    }

                    dataSourceType = typeof(DatumType);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.Sensor:
                    if (properties is TelegramOutProperties)
                    {
                        // Copies the external sensor map built by InitializeSensors, keyed by
                        // sensor index as text.
                        dict = this._sensorCollection.ToDictionary(s => (object)s.Key, s => s.Value);
                    }

                    dataSourceType = typeof(string);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.RadiusTelegramType:
                    if (properties is TelegramOutProperties)
                    {
                        dict.Add(TelegramOutPropertiesControl.ERadiusTelegramType.Timer, TelegramOutPropertiesControl.ERadiusTelegramType.Timer.ToString());
                        dict.Add(TelegramOutPropertiesControl.ERadiusTelegramType.Event, TelegramOutPropertiesControl.ERadiusTelegramType.Event.ToString());
                    }
                    dataSourceType = typeof(TelegramOutPropertiesControl.ERadiusTelegramType);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.DgnssSource:
                    if (properties is DgnssProperties)
                    {
                        dict.Add(DgnssProperties.EDGNSSSource.NONE, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.NONE));
                        dict.Add(DgnssProperties.EDGNSSSource.GENERIC, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.GENERIC));
                        dict.Add(DgnssProperties.EDGNSSSource.RECEIVER_3510_3610, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.RECEIVER_3510_3610));
                        dict.Add(DgnssProperties.EDGNSSSource.RECEIVER_3710, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.RECEIVER_3710));
                        dict.Add(DgnssProperties.EDGNSSSource.VERIPOS, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.VERIPOS));
                        dict.Add(DgnssProperties.EDGNSSSource.IALA, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.IALA));
                        dict.Add(DgnssProperties.EDGNSSSource.DGPS464, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.DGPS464));
                        // AIS appears as a correction source only for SIMOPS products.
                        if (TaltezoProductUtils.IsSIMOPS(Product))
                        {
                            dict.Add(DgnssProperties.EDGNSSSource.AIS, DgnssProperties.EDGNSSSourceToFriendlyString(DgnssProperties.EDGNSSSource.AIS));
                        }
                    }
                    dataSourceType = typeof(DgnssProperties.EDGNSSSource);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.DgnssType:
                    if (properties is DgnssProperties)
                    {
                        // The type choices depend on the link's current source, so the view must
                        // ask again after the source changes.
                        dict = DgnssProperties.GetDgnssFormatsBySource(((DgnssProperties)properties).Source.Value);
                    }
                    dataSourceType = typeof(DgnssProperties.EDGNSSType);
                    break;
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.RadioLink:
                    if (properties is RadioLinkProperties)
                    {
                        dict.Add(RadioLinkProperties.ERadioLinkType.None, RadioLinkProperties.ERadioLinkTypeToFriendlyString(RadioLinkProperties.ERadioLinkType.None));
                        dict.Add(RadioLinkProperties.ERadioLinkType.VCU, RadioLinkProperties.ERadioLinkTypeToFriendlyString(RadioLinkProperties.ERadioLinkType.VCU));
                        dict.Add(RadioLinkProperties.ERadioLinkType.Other, RadioLinkProperties.ERadioLinkTypeToFriendlyString(RadioLinkProperties.ERadioLinkType.Other));
                    }
                    dataSourceType = typeof(RadioLinkProperties.ERadioLinkType);
                    break;
                // Proprietary sensor types are offered for any properties object, with no type
                // check.
                case ClientConfiguration.Windowed.View.EventArgument.DataSourceType.ProprietarySensor:
                    dict.Add(PropSensorProperties.PropSensorType.SETRA470, PropSensorProperties.PropSensorTypeToFriendlyString(PropSensorProperties.PropSensorType.SETRA470));
                    dict.Add(PropSensorProperties.PropSensorType.CL31, PropSensorProperties.PropSensorTypeToFriendlyString(PropSensorProperties.PropSensorType.CL31));
                    dict.Add(PropSensorProperties.PropSensorType.PWD22, PropSensorProperties.PropSensorTypeToFriendlyString(PropSensorProperties.PropSensorType.PWD22));
                    dataSourceType = typeof(PropSensorProperties.PropSensorType);
                    break;
                default:
                    dataSourceType = typeof(Nullable);
                    break;
            }

            IDictionary<object, string> orderedDict = dict.OrderBy(x => x.Value).ToDictionary(y => y.Key, y => y.Value);
            return orderedDict;
        }

        /// <summary>
        /// Returns a copy so that the removal below leaves the shared map intact. Analog interfaces
        /// lose the "GPS" entry, and all other keys are unchanged.
        /// </summary>
        public IDictionary<string, string> ConstructMonitoringPointCollection(ISharedProperties properties)
        {
            IDictionary<string, string> collection = new Dictionary<string, string>(this.MonitoringPointCollection);

            // Analog interfaces are fisically connected to the PU
            if (properties.IOType == InterfaceType.Analog)
            {
                collection.Remove("GPS");
            }

            return collection;
        }

        public bool UpdateInterface(ISharedProperties changedInterface, bool enabled)
        {
            return false;
        }

        /// <summary>
        /// Replaces the reference with an edited clone instead of changing the object in place, so
        /// the caller's variable points to the new object and other holders keep the original.
        /// Types not handled here are left as they are.
        /// </summary>
        public void MakeInterfaceUserEditable(ref ISharedProperties readOnlyInterface)
        {
            if (readOnlyInterface is TelegramOutProperties)
            {
                var nmeaPropsObject = readOnlyInterface as TelegramOutProperties;
                var nmeaProps = nmeaPropsObject.Clone() as TelegramOutProperties;

                if (nmeaProps.Output.Value == TelegramOutProperties.TelegramOutFormat.NMEA)
                {
                    // Invalid message types are collected first and removed in a second loop,
                    // because removing from the collection while enumerating it would invalidate
                    // the enumeration.
                    List<NmeaType> filteredNmeaTypes = new List<NmeaType>();

                    foreach (NmeaType nmeaType in nmeaProps.NmeaMessage.Value)
                    {
                        if (!TelegramOutProperties.IsValidNMEA(nmeaType))
                        {
                            filteredNmeaTypes.Add(nmeaType);
                        }
                    }

                    foreach (NmeaType nmeaType in filteredNmeaTypes)
                    {
                        nmeaProps.NmeaMessage.Value.Remove(nmeaType);
                    }

                    // Options that do not validate are reset to None, and the NMEA format itself
                    // is kept.
                    if (!nmeaProps.ValidateOptions())
                    {
                        nmeaProps.OptionsNavEngine.Value = TelegramOutProperties.TelegramOutOptionsNavEngine.None;
                    }
                }
                else if (!nmeaProps.ValidateOptions())
                {
                    // For other formats, invalid options are reset and the format is kept. Only
                    // when the options are valid is the format replaced by one chosen by product:
                    // PSXRAD for Radius, HMS_MRU for VMS, otherwise NMEA.
                    nmeaProps.OptionsNavEngine.Value = TelegramOutProperties.TelegramOutOptionsNavEngine.None;
                }
                else if (TaltezoProductUtils.IsRadius(this.Product))
                {
                    nmeaProps.Output.Value = TelegramOutProperties.TelegramOutFormat.PSXRAD;
                }
                else if (TaltezoProductUtils.IsVMS(this.Product))
                {
                    nmeaProps.Output.Value = TelegramOutProperties.TelegramOutFormat.HMS_MRU;
                }
                else
                {
                    nmeaProps.Output.Value = TelegramOutProperties.TelegramOutFormat.NMEA;
                }

                readOnlyInterface = nmeaProps;
            }
            else if (readOnlyInterface is GyroProperties)
            {
                var gyroPropsObject = readOnlyInterface as GyroProperties;
                var gyroProps = gyroPropsObject.Clone() as GyroProperties;
                // Gyro and DP interfaces are switched to the NMEA HDT format, and a DGNSS link
                // gets source NONE.
                gyroProps.Format.Value = GyroProperties.GyroFormat.NMEA_HDT;
                readOnlyInterface = gyroProps;
            }
            else if (readOnlyInterface is DpProperties)
            {
                var dpPropsObject = readOnlyInterface as DpProperties;
                var dpProps = dpPropsObject.Clone() as DpProperties;
                dpProps.Format = DpProperties.DpFormat.NMEA_HDT;
                readOnlyInterface = dpProps;
            }
            else if (readOnlyInterface is DgnssProperties)
            {
                var dgpsPropsObject = readOnlyInterface as DgnssProperties;
                var dgpsProps = dgpsPropsObject.Clone() as DgnssProperties;
                dgpsProps.Source.Value = DgnssProperties.EDGNSSSource.NONE;

                readOnlyInterface = dgpsProps;
            }
        }

        /// <summary>
        /// Copies one property by name from properties to every other interface of exactly the same
        /// runtime type, using reflection. A writable property is assigned directly. A read-only
        /// one is treated as a wrapper, and its inner Value is copied when that is writable.
        /// </summary>
        public void UpdateAllIntefacesOfType(ISharedProperties properties, string propertyName)
        {
            Type t = properties.GetType();
            PropertyInfo info = t.GetProperty(propertyName);

            foreach (ISharedProperties p in this._interfaceList)
            {
                if (!ReferenceEquals(p, properties))
                {
                    Type rt = p.GetType();
                    if (rt.Equals(t))
                    {
                        PropertyInfo rinfo = rt.GetProperty(propertyName);
                        if (rinfo.CanWrite)
                        {
                            rinfo.SetValue(p, info.GetValue(properties, null), null);
                        }
                        else
                        {
                            // The source is read only, but we still need to update the enabled-state and selected index
                            // check the class type for the target and asume it will implement the IProperty<T> generic type
                            Type pType = rinfo.PropertyType;
                            PropertyInfo valueInfo = pType.GetProperty("Value");

                            if (valueInfo != null)
                            {
                                if (valueInfo.CanWrite)
                                {
                                    // info and rinfo describe the same property of the same type,
                                    // so info can read both wrappers. Only the inner Value moves
                                    // across, and the target keeps its own wrapper object.
                                    System.Object pVal = info.GetValue(p, null);
                                    System.Object pVal2 = info.GetValue(properties, null);
                                    valueInfo.SetValue(pVal, valueInfo.GetValue(pVal2, null), null);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checks one interface and, at the end, records the outcome in HasErrors. Port checks come
        /// first, using the MRC or shared rules, and type-specific checks run only if they pass.
        /// Several type-specific checks can fail in turn, leaving the message of the last one. The
        /// DGNSS radio and XP/G2 checks return at once on failure.
        /// </summary>
        public virtual bool ValidateInterface(ISharedProperties properties, out string message)
        {
            message = string.Empty;
            bool validated = true;

            // Interfaces with locked, read-only port can't fail validation.
            if (properties.ReadOnlyPortSetup)
            {
                return true;
            }

            validated = TaltezoProductUtils.IsMrc(Product) ? ValidateMrcInterface(properties, out message) : ValidateSharedProperties(properties, out message);

            // Make sure TelegramOut is not disabled if nmea is invalid.
            if (validated)
            {
                if (properties is TelegramOutProperties)
                {
                    var tProperties = properties as TelegramOutProperties;

                    // Not valid check.
                    if (tProperties.Output.Value == TelegramOutProperties.TelegramOutFormat.NMEA &&
                        !TaltezoProductUtils.IsVMS(Product) &&
                        !TaltezoProductUtils.IsHMS(Product) &&
                        tProperties.NmeaMessage.Value.Count == 0)
                    {
                        // VMS and HMS NMEA outputs may have an empty message list; other products
                        // need at least one message selected.
                        message = "NMEA format requires one or more messages to be selected";
                        validated = false;
                    }

                    // Interval check
                    if (double.IsNaN(tProperties.Interval.Value) || tProperties.Interval.Value > 300.0 || tProperties.Interval.Value < 0.005)
                    {
                        // The accepted interval is [0.005, 300], so 0.004 and 300.5 are rejected.
                        // NaN is caught explicitly because range comparisons with NaN are always
                        // false.
                        message = "Interval is invalid (should be in range [0.005, 300.000])";
                        validated = false;
                    }

                    // NMEA talker ID check
                    if (!TaltezoProductUtils.IsRadius(Product) &&
                        tProperties.NmeaTalker.Value != null &&
                        !string.Equals(tProperties.NmeaTalker.Value, "default", StringComparison.OrdinalIgnoreCase) &&
                        tProperties.NmeaTalker.Value.Length != 2)
                    {
                        // Outside Radius products a talker ID must be null, "default" in any case,
                        // or exactly two characters; only the length is checked, not the
                        // characters.
                        message = "NMEA talker ID has to consist of two letters";
                        validated = false;
                    }
                }
                else if (properties is DgnssProperties)
                {
                    var dgpsProperties = properties as DgnssProperties;

                    // Timeout
                    if (dgpsProperties.Timeout.Value < 0)
                    {
                        // Zero is accepted; only a negative timeout fails.
                        message = "Timeout is invalid (should be higher than 0)";
                        validated = false;
                    }

                    if (dgpsProperties.Radio != null)
                    {   
                        // Check 464 is properly mapped to a port
                        if (dgpsProperties.Radio.IOType == InterfaceType.Ethernet)
                        {
                            // A radio on Ethernet needs a valid remote IP. The UDP type implied by
                            // that address and the link's direction must also match the radio's
                            // configured UDP type.
                            var port = dgpsProperties.Radio.PortSetup.Value as UdpPortSetup;
                            if (port == null || !port.ValidRemoteIp)
                            {
                                message = "Invalid IP address given for DGPS 464 radio configuration.";
                                return false;
                            }

                            UdpPortSetup.EUdpType type = UdpPortSetup.EUdpType._UNDEFINED;
                            AnalyzeIpAddress(port.RemoteIp, properties.Direction, out type);
                            if (!UdpPortSetup.IsProtocolMatch(type, port.UdpType))
                            {
                                message = "IP address doesn't match type of protocol for DGPS 464 radio.";
                                return false;
                            }
                        }
                        else if (dgpsProperties.Radio.IOType == InterfaceType.Serial)
                        {
                            // A radio on a serial port must not share its port name with any other
                            // enabled serial interface, nor with the radio of another DGNSS link;
                            // the radio itself is skipped.
                            var serialPort = dgpsProperties.Radio.PortSetup.Value as SerialPortSetup;
                            var thisPortKey = serialPort.SerialPortKey;

                            if (serialPort.IsInvalid)
                            {
                                message = "Communication port is missing on DGPS 464 radio.";
                                return false;
                            }

                            // check whether we have any clashing serial port settings.
                            // Loop over all available enabled serial ports
                            foreach (ISharedProperties candidate in _interfaceList.Where(candidate =>
                                !candidate.IsDisabled && 
                                candidate.IOType == InterfaceType.Serial))
                            {
                                // Check if the candidate is the same as the one we are examining.
                                if (ReferenceEquals(dgpsProperties.Radio, candidate))
                                {
                                    continue;
                                }

                                SerialPortKey candidatePortKey = candidate.PortSetup.Value.PortKey as SerialPortKey;
                                if (candidatePortKey != null && string.Equals(thisPortKey.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                                {
                                    message = "The port settings are used by " + candidate.DisplayName;
                                    return false;
                                }

                                // the port could also be a secondary serialport for a dgnss.
                                if (candidate is DgnssProperties) 
                                {
                                    var cDgnss = candidate as DgnssProperties;
                                    if (cDgnss.Radio != null && !ReferenceEquals(dgpsProperties.Radio, cDgnss.Radio)) {
                                        candidatePortKey = cDgnss.Radio.PortSetup.Value.PortKey as SerialPortKey;
                                        if (candidatePortKey != null && string.Equals(thisPortKey.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            message = "The port settings are used by " + cDgnss.Radio.DisplayName;
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Check for correct XP/G2 or veripos setings.
                    var id = 0;
                    // When this link is active as XP/G2 or Veripos, the two kinds must not both
                    // have active links anywhere in the list.
                    if (DgnssProperties.StringToId(dgpsProperties.InterfaceName, out id))
                    {
                        if (IsActiveXpG2Link(id) || IsActiveVeriposLink(id))
                        {
                            if ((ActiveXpG2LinkCount > 0) && (ActiveVeriposLinkCount > 0))
                            {
                                message = "Drametix XP/G2 and Veripos Ultra are mutually exclusive.";
                                return false;
                            }
                        }
                    }
                }

                // Priority check
                if (properties is ITelegramInProperties)
                {
                    // Applies to every telegram input type: the timeout must not be negative, the
                    // external interval must be a number of at least 0.001, and no other enabled
                    // telegram input may have the same priority.
                    var tiProperties = properties as ITelegramInProperties;
                    if (tiProperties.Timeout.Value < 0)
                    {
                        message = "Timeout is invalid (should be higher than 0)";
                        validated = false;
                    }

                    // Interval check
                    if (double.IsNaN(tiProperties.ExtInterval.Value) || tiProperties.ExtInterval.Value < 0.001)
                    {
                        message = "Interval is invalid (should be in range <, 0.001])";
                        validated = false;
                    }

                    // Priorities must be unique.
                    // Loop over all available enabled ITelegramIn interfaces
                    foreach (ITelegramInProperties candidate in _interfaceList.Where(candidate =>
                                                        candidate is ITelegramInProperties && !candidate.IsDisabled))
                    {
                        // Check if the candidate is the same as the one we are examining.
                        if (ReferenceEquals(candidate, tiProperties))
                        {
                            continue;
                        }

                        // Check priorities.
                        if (candidate.Priority == tiProperties.Priority)
                        {
                            // The loop goes on after a clash, so when several inputs share the
                            // priority, the message names the last one found.
                            message = candidate.DisplayName + " has same priority";
                            validated = false;
                        }
                    }
                }
            }

            // A failing interface is marked and a passing one is cleared, which is what
            // CheckForErrors reads later.
            properties.HasErrors = !validated;

            return validated;
        }

        /// <summary>
        /// Checks the port of one interface against its own rules and against every other enabled
        /// interface, returning the first failure. The single XP/G2 link rule at the end applies
        /// whatever the connection type.
        /// </summary>
        private bool ValidateSharedProperties(ISharedProperties properties, out string message)
        {
            message = string.Empty;

            // Check that unicast networking is valid.
            // (visible for multicast/broadast, for receiver input)
            // Ethernet port interface check
            if (properties.IOType == InterfaceType.Ethernet)
            {
                // Interface Key is non-editable, and thus can be NONE. We catch that under validation. 
                var p = properties.PortSetup.Value as UdpPortSetup;
                // An invalid setup is reported before the IP check, so a missing network interface
                // gets its own message.
                if (p != null && p.IsInvalid)
                {
                    message = "Network interface is missing on unit";
                    return false;
                }

                if (p == null || !p.ValidRemoteIp)
                {
                    message = "Invalid IP address.";
                    return false;
                }

                // Checking that IP address corresponds to the selected IO type.
                UdpPortSetup.EUdpType type = UdpPortSetup.EUdpType._UNDEFINED;
                // The UDP type derived from the address and the interface's direction must agree
                // with the configured type, as decided by IsProtocolMatch.
                AnalyzeIpAddress(p.RemoteIp, properties.Direction, out type);
                if (!UdpPortSetup.IsProtocolMatch(type, p.UdpType))
                {
                    message = "IP address doesn't match type of protocol.";
                    return false;
                }

                // Check "any" validation.
                bool isPortAny = false;
                // The direction comes from the UDP type rather than from the interface, so a
                // unicast port counts as two-way even on an input interface.
                var direction = DirectionFromUdpType(p.UdpType);

                // A sending side needs a concrete remote port and a receiving side a concrete
                // local port, so "any" is allowed only on the side the type does not use. Unicast
                // counts as two-way and needs both ports concrete; text that is not a valid port
                // fails in any case.
                if (InvalidPortSetting(p.UdpPortKey.RemotePort, out isPortAny))
                {
                    message = "Invalid remote port setting.";
                    return false;
                }

                if (direction == NetworkDirection.Out || direction == NetworkDirection.InOut)
                {
                    if (isPortAny)
                    {
                        message = "Remote port cannot be \"any\".";
                        return false;
                    }
                }

                if (InvalidPortSetting(p.UdpPortKey.LocalPort, out isPortAny))
                {
                    message = "Invalid local port setting.";
                    return false;
                }

                if (direction == NetworkDirection.In || direction == NetworkDirection.InOut)
                {
                    if (isPortAny)
                    {
                        message = "Local port cannot be \"any\".";
                        return false;
                    }
                }

                // Multicast and broadcast are one-way, so an interface set to In/Out cannot use
                // them.
                switch (p.UdpType)
                {
                    case UdpPortSetup.EUdpType.MULTICAST_RX:
                    case UdpPortSetup.EUdpType.MULTICAST_TX:
                        if (properties.Direction == NetworkDirection.InOut)
                        {
                            message = "Cannot specify multicast when direction is in/out.";
                            return false;
                        }
                        break;
                    case UdpPortSetup.EUdpType.BROADCAST_RX:
                    case UdpPortSetup.EUdpType.BROADCAST_TX:
                        if (properties.Direction == NetworkDirection.InOut)
                        {
                            message = "Cannot specify broadcast when direction is in/out.";
                            return false;
                        }
                        break;
                }

                // Port validation
                ushort? local = GetLocalEthernetPort(properties.PortSetup.Value);
                // Ports that are not numbers, such as "any", give null and skip both the
                // reserved-range check and the clash checks.
                ushort? remote = GetRemoteEthernetPort(properties.PortSetup.Value);

                // check whether we clash with any of the Seapath reserved ports
                if (local != null && (ushort)local >= RESERVED_PORTS_START && local <= RESERVED_PORTS_END)
                {
                    message = "The port setting is reserved and cannot be used.";
                    return false;
                }
                if (remote != null && (ushort)remote >= RESERVED_PORTS_START && remote <= RESERVED_PORTS_END)
                {
                    message = "The port setting is reserved and cannot be used.";
                    return false;
                }

                // DGPS 464 radios are not checked for clashes, and other interfaces are not
                // checked against them.
                if (!(properties is Dgps464Properties))
                {
                    string myNic = GetNetworkInterface(properties.PortSetup.Value);

                    // Loop over all available enabled Ethernet interfaces
                    var query = _interfaceList.Where(candidate => !candidate.IsDisabled && candidate.IOType == InterfaceType.Ethernet);
                    foreach (ISharedProperties candidate in query)
                    {
                        // Leave dgps 464 or selected interface out as we do not need to check against them.
                        if (candidate is Dgps464Properties || ReferenceEquals(candidate, properties))
                        {
                            continue;
                        }

                        ushort? otherLocal = GetLocalEthernetPort(candidate.PortSetup.Value);
                        ushort? otherRemote = GetRemoteEthernetPort(candidate.PortSetup.Value);
                        string otherNic = GetNetworkInterface(candidate.PortSetup.Value);

                        // If any of the interfaces is bound to ANY then we must check for conflicts.
                        if (string.Equals(myNic, "any", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(otherNic, "any", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(myNic, otherNic, StringComparison.OrdinalIgnoreCase) )
                        {
                            // Only interfaces that could share a socket are compared: the same
                            // network interface name, or either one bound to "any". A receiving
                            // interface clashes on equal local ports unless both are unicast with
                            // different remote IPs. A sending one clashes on equal local ports,
                            // and a two-way one also clashes on equal remote ports.
                            if (properties.Direction == NetworkDirection.In || properties.Direction == NetworkDirection.InOut)
                            {
                                if (local != null && otherLocal != null && local == otherLocal)
                                {
                                    // Allow 2 unicast connections on same local port as long as the remote IP differs.
                                    UdpPortSetup.EUdpType commonType;
                                    // commonType is UNICAST only when both setups are unicast. Two
                                    // unicast inputs on local port 5000 with different remote IPs
                                    // are accepted; the same remote IP, or any other pair of
                                    // types, is refused.
                                    bool sameRemoteAddress = IsEqualRemoteAddress(properties.PortSetup.Value, candidate.PortSetup.Value, out commonType);
                                    if (commonType != UdpPortSetup.EUdpType.UNICAST || sameRemoteAddress)
                                    {
                                        message = "The port settings are used by " + candidate.DisplayName;
                                        return false;
                                    }
                                }
                            }
                            if (properties.Direction == NetworkDirection.Out)
                            {
                                if (local != null && otherLocal != null && local == otherLocal)
                                {
                                    message = "The port settings are used by " + candidate.DisplayName;
                                    return false;
                                }
                            }
                            if (properties.Direction == NetworkDirection.InOut)
                            {
                                if (remote != null && otherRemote != null && remote == otherRemote)
                                {
                                    message = "The port settings are used by " + candidate.DisplayName;
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            else if (properties.IOType == InterfaceType.Serial)
            {
                // A serial port name may be used by only one enabled interface, counting radios
                // attached to DGNSS links; the interface itself, and its own entry as a radio, are
                // skipped.
                var serialPort = properties.PortSetup.Value as SerialPortSetup;
                var thisPortKey = serialPort.SerialPortKey;

                if (serialPort.IsInvalid)
                {
                    message = "Communication port is missing on unit";
                    return false;
                }

                // check whether we have any clashing serial port settings.
                // Loop over all available enabled serial ports
                foreach (ISharedProperties candidate in _interfaceList.Where(candidate =>
                    !candidate.IsDisabled &&
                    candidate.IOType == InterfaceType.Serial))
                {
                    // Check if the candidate is the same as the one we are examining.
                    if (ReferenceEquals(properties, candidate))
                    {
                        continue;
                    }

                    SerialPortKey candidatePortKey = candidate.PortSetup.Value.PortKey as SerialPortKey;
                    if (candidatePortKey != null && string.Equals(thisPortKey.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                    {
                        message = "The port settings are used by " + candidate.DisplayName;
                        return false;
                    }

                    // the port could also be a secondary serialport for a dgnss.
                    if (candidate is DgnssProperties)
                    {
                        var cDgnss = candidate as DgnssProperties;
                        if (cDgnss.Radio != null && !ReferenceEquals(properties, cDgnss.Radio))
                        {
                            candidatePortKey = cDgnss.Radio.PortSetup.Value.PortKey as SerialPortKey;
                            if (candidatePortKey != null && string.Equals(thisPortKey.PortName, candidatePortKey.PortName, StringComparison.OrdinalIgnoreCase))
                            {
                                message = "The port settings are used by " + cDgnss.Radio.DisplayName;
                                return false;
                            }
                        }
                    }
                }
            }
            else if (properties.IOType == InterfaceType.Analog)
            {
                var analogPort = properties.PortSetup.Value as AnalogPortSetup;
                // Function setups need a gain and offset that are numbers in [-1000, 1000].
                // NORMALIZED setups need a numeric minimum and maximum but have no range limit,
                // and any other type fails.
                if (analogPort.IsInvalid)
                {
                    message = "Communication port is missing on unit";
                    return false;
                }

                switch (analogPort.Type)
                {
                    case AnalogPortType.Function:
                        if (double.IsNaN(analogPort.Gain))
                        {
                            message = "Gain is not a valid number";
                            return false;
                        }

                        if (analogPort.Gain < -1000.0 || analogPort.Gain > 1000.0)
                        {
                            message = "Gain has to be in the range [-1000.00, 1000.00]";
                            return false;
                        }

                        if (double.IsNaN(analogPort.Offset))
                        {
                            message = "Offset is not a valid number";
                            return false;
                        }

                        if (analogPort.Offset < -1000.0 || analogPort.Offset > 1000.0)
                        {
                            message = "Offset has to be in the range [-1000.00, 1000.00]";
                            return false;
                        }
                        break;
                    case AnalogPortType.NORMALIZED:
                        if (double.IsNaN(analogPort.MinValue))
                        {
                            message = "Minimum value is not a valid number";
                            return false;
                        }

                        if (double.IsNaN(analogPort.MaxValue))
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

            // Check that there is only one Drametix based active XP G2 link in the system.
            if (!TaltezoProductUtils.SupportsMultipleDrametixLibraries(Product))
            {
                // On products without multiple library support, an enabled link whose format is
                // exactly XPG2 fails if any other enabled DGNSS link also has a format of exactly
                // XPG2; the loop body runs at most once.
                var dgnss = properties as DgnssProperties;
                if (dgnss != null && dgnss.IsDisabled == false && dgnss.Formats.Value == DgnssProperties.EDGNSSType.XPG2)
                {
                    foreach (var candidate in _interfaceList.Where(candidate => candidate != dgnss &&
                                candidate.IsDisabled == false &&
                                candidate is DgnssProperties &&
                                (candidate as DgnssProperties).Formats.Value == DgnssProperties.EDGNSSType.XPG2))
                    {
                        message = "This product does not support more than one active XP/G2 link";
                        return false;
                    }                
                }
            }

            return true;
        }

        /// <summary>
        /// Maps a UDP type to the direction it carries: receive types give In, send types Out, and
        /// all unicast variants InOut; the rest give Undefined.
        /// </summary>
        private static NetworkDirection DirectionFromUdpType(UdpPortSetup.EUdpType udpType)
        {
            switch (udpType)
            {
                case UdpPortSetup.EUdpType.BROADCAST_RX:
                case UdpPortSetup.EUdpType.MULTICAST_RX:
                    return NetworkDirection.In;
                case UdpPortSetup.EUdpType.BROADCAST_TX:
                case UdpPortSetup.EUdpType.MULTICAST_TX:
                    return NetworkDirection.Out;
                case UdpPortSetup.EUdpType.UNICAST:
                case UdpPortSetup.EUdpType.UNICAST_BCRX:
                case UdpPortSetup.EUdpType.UNICAST_MCRX:
                    return NetworkDirection.InOut;
                case UdpPortSetup.EUdpType._UNDEFINED:
                case UdpPortSetup.EUdpType.IGNORE:
                default:
                    return NetworkDirection.Undefined;
            }
        }


        /// <summary>
        /// Counts other enabled Ethernet interfaces on the same port number, compared as text
        /// ignoring case. On each side, the local port is compared when the direction is In and the
        /// remote port otherwise. For example, an In port with local "5000" clashes with an Out
        /// port whose remote port is "5000". The key passed in is skipped by reference.
        /// </summary>
        protected int GetPortCount(UdpPortKey port, NetworkDirection direction)
        {
            int count = 0;

            var query = _interfaceList.Where(candidate => !candidate.IsDisabled && candidate.IOType == InterfaceType.Ethernet);
            foreach (ISharedProperties candidate in query)
            {
                var candidateKey = candidate.PortSetup.Value.PortKey as UdpPortKey;
                if (candidateKey != null && !ReferenceEquals(port, candidateKey))
                {
                    NetworkDirection candidateDirection = candidate.Direction;
                    string thisPort = direction == NetworkDirection.In ? port.LocalPort : port.RemotePort;
                    string otherPort = candidateDirection == NetworkDirection.In ? candidateKey.LocalPort : candidateKey.RemotePort;

                    if (string.Equals(thisPort, otherPort, StringComparison.OrdinalIgnoreCase))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// The checks of an MRC port: a UDP port in [1, 65535] that no other interface uses, gain
        /// and offset in [-1000, 1000]; for outputs, interval, location (token) and at most 24
        /// variables.
        /// </summary>
        private bool ValidateMrcInterface(ISharedProperties properties, out string message)
        {
            message = string.Empty;
            bool isValid = true;
            MrcUdpProperties udpProps = properties as MrcUdpProperties;
            MrcAnalogProperties analogProps = properties as MrcAnalogProperties;
            if (udpProps != null)
            {
                MrcUdpPortSetup portSetup = udpProps.PortSetup.Value as MrcUdpPortSetup;
                int port = 0;
                // The port that matters is the local one for inputs and the remote one otherwise.
                // "abc" fails as a non-integer, 0 and 70000 fail the range, and a port already
                // used elsewhere, as counted by GetPortCount, fails last.
                string portString = properties.Direction == NetworkDirection.In ? portSetup.UdpPortKey.LocalPort : portSetup.UdpPortKey.RemotePort;
                if (!Int32.TryParse(portString, out port))
                {
                    message = "Port must be an integer";
                    isValid = false;
                }
                else if (port < 1 || port > UInt16.MaxValue)
                {
                    message = "Port must be in the range [1, 65535]";
                    isValid = false;
                }
                else if (GetPortCount(portSetup.UdpPortKey, properties.Direction) > 0)
                {
                    message = "The port is used by another interface";
                    isValid = false;
                }
            }
            else if (analogProps != null)
            {
                // Analog ports return here. Only Function setups are range-checked, and the output
                // checks below do not apply to them.
                AnalogPortSetup analogSetup = analogProps.PortSetup.Value as AnalogPortSetup;
                if (analogSetup.Type == AnalogPortType.Function && (analogSetup.Gain < -1000.0 || analogSetup.Gain > 1000.0))
                {
                    message = "Gain must be in the range [-1000, 1000]";
                    isValid = false;
                }
                else if (analogSetup.Type == AnalogPortType.Function && (analogSetup.Offset < -1000.0 || analogSetup.Offset > 1000.0))
                {
                    message = "Offset must be in the range [-1000, 1000]";
                    isValid = false;
                }
                return isValid;
            }

            // Interval, location and variable checks apply to outputs, NMEA and the reference
            // input (listen) aside.
            MrcProperties mruProperties = properties as MrcProperties;
            // These checks apply only to outputs and two-way ports with a protocol other than NMEA
            // or Mru4pSlave. All three run, so the message is that of the last failure.
            if (isValid && mruProperties != null && mruProperties.Direction != NetworkDirection.In
                && mruProperties.Protocol != Mru5pProtocols.Nmea && mruProperties.Protocol != Mru5pProtocols.Mru4pSlave)
            {
                // An interval of 0 is accepted: top level output messages like NMEA can have 0
                // interval, assume it to be port specific.
                if (mruProperties.Interval != 0 && (mruProperties.Interval < 5 || mruProperties.Interval > 900000))
                {
                    message = "Interval must be in the range [5, 90000]";
                    isValid = false;
                }
                // The token is the location of the output, from 0 to 3.
                if (mruProperties.Token < 0 || mruProperties.Token > 3)
                {
                    message = "A location must be specified";
                    isValid = false;
                }
                if (mruProperties.Vars.Count > 24)
                {
                    message = "The maximum numbers of variables per channel is 24";
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Returns null when the local port text is not a whole number from 0 to 65535, for example
        /// "any" or "70000".
        /// </summary>
        private static ushort? GetLocalEthernetPort(PortSetup portSetup)
        {
            UdpPortKey port = portSetup.PortKey as UdpPortKey;

            ushort localPort;
            if (!ushort.TryParse(port.LocalPort, out localPort))
            {
                return null;
            }

            return localPort;
        }

        /// <summary>
        /// Returns null when the remote port text is not a whole number from 0 to 65535, for
        /// example "any" or "70000".
        /// </summary>
        private static ushort? GetRemoteEthernetPort(PortSetup portSetup)
        {
            UdpPortKey port = portSetup.PortKey as UdpPortKey;

            ushort remotePort;
            if (!ushort.TryParse(port.RemotePort, out remotePort))
            {
                return null;
            }

            return remotePort;
        }

        private static string GetNetworkInterface(PortSetup portSetup)
        {
            UdpPortKey port = portSetup.PortKey as UdpPortKey;
            return port.NetworkInterface;
        }

        /// <summary>
        /// Returns whether both setups have equal remote IPs. commonType is set to the shared UDP
        /// type only when the two types are equal, otherwise it stays _UNDEFINED; non-UDP setups
        /// give false and _UNDEFINED.
        /// </summary>
        private static bool IsEqualRemoteAddress(PortSetup candidate1, PortSetup candidate2, out UdpPortSetup.EUdpType commonType)
        {
            var port = candidate1 as UdpPortSetup;
            var candidateObject = candidate2 as UdpPortSetup;
            commonType = UdpPortSetup.EUdpType._UNDEFINED;
            if (port != null && candidateObject != null)
            {
                // If both types are the same, lets keep it.
                if (port.UdpType == candidateObject.UdpType)
                {
                    commonType = port.UdpType;
                }
                return port.RemoteIp.Equals(candidateObject.RemoteIp); 
            }

            return false;
        }

        /// <summary>
        /// Derives the UDP type an address implies. Multicast and broadcast addresses give RX for
        /// In and InOut and TX for any other direction, and other addresses give UNICAST. Text that
        /// does not parse leaves _UNDEFINED.
        /// </summary>
        private static void AnalyzeIpAddress(string address, NetworkDirection direction, out UdpPortSetup.EUdpType type)
        {
            type = UdpPortSetup.EUdpType._UNDEFINED;
            bool isRx = ((direction == NetworkDirection.In) || (direction == NetworkDirection.InOut));
            IPAddress addr;
            if (IPAddress.TryParse(address, out addr))
            {
                if (IPAddressUtil.IsMulticastAddress(addr))
                {
                    type = isRx ? UdpPortSetup.EUdpType.MULTICAST_RX : UdpPortSetup.EUdpType.MULTICAST_TX;
                    return;
                }

                if (IPAddressUtil.IsBroadcastAddress(addr))
                {
                    type = isRx ? UdpPortSetup.EUdpType.BROADCAST_RX : UdpPortSetup.EUdpType.BROADCAST_TX;
                    return;
                }

                type = UdpPortSetup.EUdpType.UNICAST;
            }
        }

        /// <summary>
        /// Returns true for text that IsPortAny rejects and that is not a whole number in
        /// 1025..65535, parsed with the framework culture. For example "1024" and "70000" are
        /// invalid and "1025" is valid. isAny is true only for text IsPortAny accepts, which is
        /// never invalid here.
        /// </summary>
        private static bool InvalidPortSetting(string candidate, out bool isAny)
        {
            bool invalid = false;
            if (!UdpPortSetup.IsPortAny(candidate))
            {
                isAny = false;
                int port;
                // Must be an integer
                if (int.TryParse(candidate, NumberStyles.Integer, ENFormat.FrameworkCulture, out port)) 
                {
                    // We deny "connection to the Abyss"
                    // We effectively also deny "Too few system resources" port.
                    invalid = ((port <= 1024) || (port > 65535));
                }
                else
                {
                    // invalid format.
                    invalid = true;
                }
            }
            else
            {
                isAny = true;
            }

            return invalid;
        }


        /// <summary>
        /// raw selects the configuration string form and otherwise the display form is used; when
        /// there is no setup the text is "NONE".
        /// </summary>
        public string TranslatePortString(ISharedProperties properties, bool raw)
        {
            if (properties.PortSetup != null && properties.PortSetup.Value != null)
            {
                if (raw)
                {
                    return properties.PortSetup.Value.ToConfigString();
                }
                else
                {
                    return properties.PortSetup.Value.ToDisplayString();
                }
            }
            return "NONE";
        }

    }
}
