using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Taltezo.Services.Nmea;

namespace Taltezo.HmiLib.Utils {
    /// <summary>
    /// Provides a static class for returning interface mapping information from the NAV Engine.
    /// </summary>
    public class NavEngineInterfaceMapper {
        /// <summary>
        /// A static variable of the NavEngineInterfaceMapper class used as a state for initialization.
        /// </summary>
        private static NavEngineInterfaceMapper _instance;

        /// <summary>
        /// A cached version of the hardware interface mapping table used to compose the published method of this class.
        /// </summary>
        private string[,] _mappingTable;

        /// <summary>
        /// Protected constructor disabling external instances.
        /// </summary>
        protected NavEngineInterfaceMapper() {
        }

        /// <summary>
        /// Returns true if collection is null or empty.
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        private bool IsNullOrEmpty(ICollection<Taltezo.Services.Nmea.NmeaSentence> collection) {
            return collection == null || collection.Count == 0;
        }

        /// <summary>
        /// This method builds internal hardware interface mapping based on queried information from the NAV Engine.
        /// This method will establish a new outgoing connection to the NAV Engine from the ANY (0.0.0.0) address. It is 
        /// up to the client to give priority to a instance of the NavEngineInterfaceMapper using the specified connection 
        /// type as an argument of different initiators or through configuration of InitializeOffline.
        /// </summary>
        /// <param name="navEngineAddress">Network address of the NAV Engine. Typically, this is the IP address of the Main NAV Engine.</param>
        /// <exception cref="NavEngineNetworkInterfaceMapperException">Throws this type of exception if the interfaces could not be queried from the NAV Engine.</exception>
        private void BuildOnlineMapping(string navEngineAddress) {
            // The connection is opened from IPAddress.Any toward the command interface of the
            // given engine. If it does not initialize, nothing is built and this throws, as the
            // overload does.
            ICD.Commands.ICDConnectState connectState = ICD.Commands.TaltezoICD.BeginTransaction(IPAddress.Any, navEngineAddress, NavEngineConnection.CommandIF, 2);
            if (connectState.Initialized) {
                // The overload checks Initialized again, so it can also be called directly with a
                // state built elsewhere.
                BuildOnlineMapping(connectState);
                // The transaction is ended only after the overload returns. If that overload
                // throws, this call is not reached.
                ICD.Commands.TaltezoICD.EndTransaction(connectState);
            } else
                throw new NavEngineNetworkInterfaceMapperException("Could not connect to NAV Engine.");
        }

        /// <summary>
        /// This method builds internal hardware interface mapping based on queried information from the NAV Engine.
        /// </summary>
        /// <param name="state">An existing established connection to the NAV Engine.</param>
        /// <exception cref="NavEngineNetworkInterfaceMapperException">Throws this type of exception if the interfaces could not be queried from the NAV Engine.</exception>
        private void BuildOnlineMapping(ICD.Commands.ICDConnectState state) {
            // Both failure cases throw. Callers therefore see either a complete table or an
            // exception.
            if (state.Initialized) {
                List<Taltezo.Services.Nmea.NmeaSentence> etherList = ICD.Commands.TaltezoICD.RequestEtherList(state);
                List<Taltezo.Services.Nmea.NmeaSentence> asyncList = ICD.Commands.TaltezoICD.RequestAsyncList(state);
                // Analog ports are not queried from the engine. They come from the fixed list in
                // CreateAnalogList, so the online table always ends with three analog rows.
                List<Taltezo.Services.Nmea.NmeaSentence> analogList = CreateAnalogList();
                // All three lists must be non-empty. If either queried list is null or empty, the
                // whole mapping is rejected rather than built partly, and the previous instance's
                // table is not reused.
                if (!IsNullOrEmpty(asyncList) && !IsNullOrEmpty(etherList) && !IsNullOrEmpty(analogList)) {
                    // The table has one row per sentence across the three lists, in the order
                    // serial, LAN, analog. Each row has four columns: type, logical name, physical
                    // name, and a fourth column whose meaning depends on the type. The counter i
                    // keeps running across the three loops, so each list fills the rows after the
                    // previous one.
                    _mappingTable = new String[asyncList.Count + etherList.Count + analogList.Count, 4];
                    int i = 0;
                    foreach (Taltezo.Services.Nmea.NmeaSentence asyncListItem in asyncList) {
                        _mappingTable[i, 0] = "SERIAL";
                        // Logical names are upper-cased here, while the offline tables keep mixed
                        // case such as "Port1". The lookups compare with OrdinalIgnoreCase, so
                        // both forms resolve.
                        _mappingTable[i, 1] = asyncListItem.GetValue<string>(7).ToUpperInvariant();
                        _mappingTable[i, 2] = asyncListItem.GetValue<string>(6);
                        // The fourth column of a serial row holds the value later returned by
                        // GetElectricType. An empty field falls back to "user", the same default
                        // the Standard offline table uses.
                        _mappingTable[i, 3] = String.IsNullOrEmpty(asyncListItem.GetValue<string>(8)) ? "user" : asyncListItem.GetValue<string>(8);
                        i++;
                    }
                    foreach (Taltezo.Services.Nmea.NmeaSentence etherListItem in etherList) {
                        _mappingTable[i, 0] = "LAN";
                        _mappingTable[i, 1] = etherListItem.GetValue<string>(6).ToUpperInvariant();
                        _mappingTable[i, 2] = etherListItem.GetValue<string>(5);
                        // The fourth column of a LAN row holds the address that GetIpAddress and
                        // GetLogicalNameFromIpAddress match against.
                        _mappingTable[i, 3] = etherListItem.GetValue<string>(7);
                        i++;
                    }
                    foreach (Taltezo.Services.Nmea.NmeaSentence analogListItem in analogList) {
                        _mappingTable[i, 0] = "ANALOG";
                        _mappingTable[i, 1] = analogListItem.GetValue<string>(6).ToUpperInvariant(); ;
                        _mappingTable[i, 2] = analogListItem.GetValue<string>(5);
                        // Analog rows carry no address or electric type. Their fourth column is
                        // left empty instead of null.
                        _mappingTable[i, 3] = String.Empty;
                        i++;
                    }
                } else
                    throw new NavEngineNetworkInterfaceMapperException("Unable to load interface translation.");
            } else
                throw new NavEngineNetworkInterfaceMapperException("Could not connect to NAV Engine.");
        }

        /// <summary>
        /// This method builds an internal hardware interface mapping based on the The EOS system.
        /// </summary>
        /// <param name="os">The EOS that runs on the NAV Engine.</param>
        private void BuildOfflineMapping(Services.Conversion.EngineNetworkInterfaceMapper.EOS os) {
            // The offline tables share the logical names of the Standard system for LAN and serial
            // ports but differ in physical names and fourth-column values. An EOS value not
            // handled below leaves _mappingTable null, so every getter returns an empty array or
            // null.
            if (os == Taltezo.Services.Conversion.EngineNetworkInterfaceMapper.EOS.Standard) {
                _mappingTable = new String[,] {
                    //Type of  External    Internal  IP Address
                    { "LAN",   "LAN1",     "eth3",   "" },      
                    { "LAN",   "LAN2",     "eth0",   "" },      
                    { "LAN",   "LAN3",     "eth1",   "" },      
                    { "LAN",   "LAN4",     "eth2",   "" },      
                    { "SERIAL","GNSSA1",   "ttyhx0", "user" },           
                    { "SERIAL","GNSSA2",   "ttyhx1", "user" },           
                    { "SERIAL","GNSSB1",   "ttyhx2", "user" },           
                    { "SERIAL","GNSSB2",   "ttyhx3", "user" },
                    { "SERIAL","IALA",     "ttyhx4", "user" },
                    { "SERIAL","MRU",      "ttyhx5", "user" },
                    { "SERIAL","COM9",     "ttyhx6", "user" },           
                    { "SERIAL","COM10",    "ttyhx7", "user" },           
                    { "SERIAL","COM11",    "ttyhx8", "user" },           
                    { "SERIAL","COM12",    "ttyhx9", "user" },      
                    { "SERIAL","COM13",    "ttyhx10","user" },      
                    { "SERIAL","COM14",    "ttyhx11","user" },           
                    { "SERIAL","COM1",     "ttyS0",  "user" },           
                    { "SERIAL","COM2",     "ttyS1",  "user" },           
                    { "SERIAL","Port1",    "ttyr00", "user" },      
                    { "SERIAL","Port2",    "ttyr01", "user" },      
                    { "SERIAL","Port3",    "ttyr02", "user" },      
                    { "SERIAL","Port4",    "ttyr03", "user" },      
                    { "SERIAL","Port5",    "ttyr04", "user" },      
                    { "SERIAL","Port6",    "ttyr05", "user" },      
                    { "SERIAL","Port7",    "ttyr06", "user" },      
                    { "SERIAL","Port8",    "ttyr07", "user" },      
                    { "SERIAL","Port9",    "ttyr08", "user" },      
                    { "SERIAL","Port10",   "ttyr09", "user" },      
                    { "SERIAL","Port11",   "ttyr10", "user" },      
                    { "SERIAL","Port12",   "ttyr11", "user" },      
                    { "SERIAL","Port13",   "ttyr12", "user" },      
                    { "SERIAL","Port14",   "ttyr13", "user" },     
                    { "SERIAL","Port15",   "ttyr14", "user" },
                    { "SERIAL","Port16",   "ttyr15", "user" },
                    { "ANALOG",  "ADC1",     "adc1",     "" },
                    { "ANALOG",  "ADC2",     "adc2",     "" },
                    { "ANALOG",  "ADC3",     "adc3",     ""}
                        };
            } else if (os == Services.Conversion.EngineNetworkInterfaceMapper.EOS.Linux) {
                // The serial rows here keep the Standard logical names, but the physical names are
                // COM ports and the electric type is "unknown".
                _mappingTable = new String[,] {
                    //Type of  External    Internal  IP Address
                    { "LAN",   "LAN1",     "eth3",   "" },      
                    { "LAN",   "LAN2",     "eth0",   "" },      
                    { "LAN",   "LAN3",     "eth1",   "" },      
                    { "LAN",   "LAN4",     "eth2",   "" },    
                    { "SERIAL","GNSSA1",   "COM3",  "unknown" },        
                    { "SERIAL","GNSSA2",   "COM4",  "unknown" },        
                    { "SERIAL","GNSSB1",   "COM5",  "unknown" },        
                    { "SERIAL","GNSSB2",   "COM6",  "unknown" },
                    { "SERIAL","IALA",     "COM7",  "unknown" },
                    { "SERIAL","MRU",      "COM8",  "unknown" },
                    { "SERIAL","COM9",     "COM9",  "unknown" },
                    { "SERIAL","COM10",    "COM10", "unknown" },
                    { "SERIAL","COM11",    "COM11", "unknown" },
                    { "SERIAL","COM12",    "COM12", "unknown" },
                    { "SERIAL","COM13",    "COM13", "unknown" },
                    { "SERIAL","COM14",    "COM14", "unknown" },
                    { "SERIAL","COM1",     "COM1",  "unknown" },
                    { "SERIAL","COM2",     "COM2",  "unknown" },
                    { "SERIAL","Port1",     "COM15", "unknown" },
                    { "SERIAL","Port2",     "COM16", "unknown" },
                    { "SERIAL","Port3",     "COM17", "unknown" },
                    { "SERIAL","Port4",     "COM18", "unknown" },
                    { "SERIAL","Port5",     "COM19", "unknown" },
                    { "SERIAL","Port6",     "COM20", "unknown" },
                    { "SERIAL","Port7",     "COM21", "unknown" },
                    { "SERIAL","Port8",     "COM22", "unknown" },
                    { "SERIAL","Port9",     "COM23", "unknown" },
                    { "SERIAL","Port10",    "COM24", "unknown" },
                    { "SERIAL","Port11",    "COM25", "unknown" },
                    { "SERIAL","Port12",    "COM26", "unknown" },
                    { "SERIAL","Port13",    "COM27", "unknown" },
                    { "SERIAL","Port14",    "COM28", "unknown" },
                    { "SERIAL","Port15",    "COM29", "unknown" },
                    { "SERIAL","Port16",    "COM30", "unknown" },
                    { "ANALOG",  "ADC1",     "adc1",     "" },
                    { "ANALOG",  "ADC2",     "adc2",     "" },
                    { "ANALOG",  "ADC3",     "adc3",     ""}
                        };
            } else if (os == Services.Conversion.EngineNetworkInterfaceMapper.EOS.Advanced) {
                // This system uses its own logical names (UDP, COM1 to COM4, ANA). Filters written
                // for the GNSS, MRU or IALA names therefore exclude nothing here.
                _mappingTable = new String[,] {
                    //Type of  External    Internal  IP Address
                    { "LAN",   "UDP1",     "UDP1",  "" },
                    { "LAN",   "UDP2",     "UDP2",  "" },
                    { "LAN",   "UDP3",     "UDP3",  "" },
                    { "LAN",   "UDP4",     "UDP4",  "" },
                    { "SERIAL","COM1",     "COM1",  "user" },
                    { "SERIAL","COM2",     "COM2",  "user" },
                    { "SERIAL","COM3",     "COM3",  "user" },
                    { "SERIAL","COM4",     "COM4",  "user" },
                    { "ANALOG",  "ANA1",     "ANA1",     "" },
                    { "ANALOG",  "ANA2",     "ANA2",     "" },
                    { "ANALOG",  "ANA3",     "ANA3",     "" },
                    { "ANALOG",  "ANA4",     "ANA4",     ""}
                        };
            }
        }

        /// <summary>
        /// A boolean property that returns True if this object has been initialized, and False otherwise.
        /// </summary>
        public static bool Initialized {
            get { return (_instance != null); }
        }

        /// <summary>
        /// A property that returns the NAV Engine network interface mapper instance.
        /// </summary>
        public static NavEngineInterfaceMapper Instance {
            get {
                // The first access without an earlier Initialize call falls back to the Standard
                // offline table. After that, Initialized reports true even though nothing was
                // queried.
                if (_instance == null) {
                    //Auto initialize
                    _instance = new NavEngineInterfaceMapper();
                    _instance.BuildOfflineMapping(Services.Conversion.EngineNetworkInterfaceMapper.EOS.Standard);
                }
                return _instance;
            }
        }

        /// <summary>
        /// This method initializes a new mapping of interface names queried from a running NAV Engine via ICD.
        /// Use this method with caution because it is expensive in terms of processing time.
        /// TIP: launch this method in a background thread and use the property 'Initialized' to detec successfull initialization.
        /// </summary>
        /// <param name="navEngineAddress">Network address of the NAV Engine. Typically, this is the IP address of the Main NAV Engine.</param>
        /// <exception cref="NavEngineNetworkInterfaceMapperException">Throws this type of exception if the interfaces could not be queried from the NAV Engine.</exception>
        public static void InitializeOnline(string navEngineAddress) {
            // The instance is assigned only once its mapping is built, so readers on other
            // threads keep the previous table meanwhile, and a failed build leaves it in place.
            NavEngineInterfaceMapper mapper = new NavEngineInterfaceMapper();
            mapper.BuildOnlineMapping(navEngineAddress);
            _instance = mapper;
        }

        /// <summary>
        /// This method initializes a new mapping of interface names queried from a running NAV Engine via ICD.
        /// Use this method with caution because it is expensive in terms of processing time.
        /// TIP: launch this method in a background thread and use the property 'Initialized' to detec successfull initialization.
        /// </summary>
        /// <param name="connection">An open connection to a NAV Engine used as a basis for querying interface mappings.</param>
        /// <exception cref="NavEngineNetworkInterfaceMapperException">Throws this type of exception if the interfaces could not be queried from the NAV Engine.</exception>
        public static void InitializeOnline(ICD.Commands.ICDConnectState connection) {
            // As in the address overload, the instance is assigned only once its mapping is built.
            NavEngineInterfaceMapper mapper = new NavEngineInterfaceMapper();
            mapper.BuildOnlineMapping(connection);
            _instance = mapper;
        }

        /// <summary>
        /// This method initializes a new mapping based on an existing EOS-type instance, usually running on a NAV Engine.
        /// </summary>
        /// <param name="os">The type of EOS.</param>
        public static void InitializeOffline(Services.Conversion.EngineNetworkInterfaceMapper.EOS os) {
            _instance = new NavEngineInterfaceMapper();
            _instance.BuildOfflineMapping(os);
        }

        /// <summary>
        /// Method metod overload to create a custom interface mapping offline.
        /// </summary>
        /// <param name="mappings">The interface mapping.</param>
        public static void InitializeOffline(string[,] mappings) {
            // The array is stored as given, so its rows must follow the same column order: type,
            // logical, physical, fourth value. Type values are compared ordinally by the name
            // getters, so they must be upper case, for example "LAN". A null passed here leaves a
            // table that makes every getter return empty or null.
            _instance = new NavEngineInterfaceMapper();
            _instance._mappingTable = mappings;
        }

        /// <summary>
        /// This method compiles all logical names of available interfaces from the interface mapping table.
        /// </summary>
        /// <param name="includeNone">Include a default 'NONE' interface in the output.</param>
        /// <returns>A list of Logic Interface Names.</returns>
        public string[] GetLogicalNames(bool includeNone) {
            if (_mappingTable != null) {
                // The extra slot for "NONE" is the last element, after all mapped names in table
                // order.
                int length = _mappingTable.GetLength(0) + (includeNone ? 1 : 0);
                String[] interfaces = new String[length];
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    interfaces[i] = _mappingTable[i, 1];
                }
                if (includeNone)
                    interfaces[interfaces.Length - 1] = "NONE";
                return interfaces;
            } else
                return new String[] { };
        }

        /// <summary>
        /// This method compiles all logical names of available IP-based interfaces from the interface mapping table.
        /// </summary>
        /// <param name="includeNone">Include a default 'NONE' interface in the output.</param>
        /// <returns>A list of Logic Interface Names.</returns>
        public string[] GetIpLogicalNames(bool includeNone) {
            List<string> logicNames = new List<String>();
            if (_mappingTable != null) {
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    // Ordinal comparison means a custom table with "lan" in lower case is skipped
                    // here. GetIpAddress compares the type ignoring case and would still find it.
                    if (_mappingTable[i, 0].Equals("LAN", StringComparison.Ordinal))
                        logicNames.Add(_mappingTable[i, 1]);
                }
                if (includeNone)
                    logicNames.Add("NONE");
            }
            return logicNames.ToArray();
        }

        /// <summary>
        /// This method compiles all logical names of all available serial port interfaces from the interface mapping table.
        /// </summary>
        /// <param name="includeNone">Include a default 'NONE' interface in the output.</param>
        /// <returns>A list of Logic Interface Names.</returns>
        public String[] GetSerialLogicalNames(Boolean includeNone) {
            return GetSerialLogicalNames(includeNone, String.Empty);
        }

        /// <summary>
        /// True when the interface mapping table names at least one serial port.
        /// </summary>
        public bool HasSerialPorts {
            get { return GetSerialLogicalNames(false).Length > 0; }
        }

        /// <summary>
        /// This method compiles all logical names of serial port interfaces from the interface mapping table.
        /// </summary>
        /// <param name="includeNone">Include a default 'NONE' interface in the output.</param>
        /// <param name="filter">Names to exclude. Entries must be seperated with a semicolon (;). (e.g. "GNSS;MRU")</param>
        /// <returns>A list of Logic Interface Names.</returns>
        public String[] GetSerialLogicalNames(Boolean includeNone, string filter) {
            List<String> logicalNames = new List<String>();
            if (_mappingTable != null) {
                // An empty or null filter gives an empty array, so every serial entry is kept. A
                // trailing semicolon such as "GNSS;" adds an empty entry, and every name starts
                // with the empty string.
                string[] filters =  string.IsNullOrEmpty(filter) ? new String[] {} : filter.Split(new char[] { ';' });
                string comparer;
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    if (_mappingTable[i, 0].Equals("SERIAL", StringComparison.Ordinal)) {
                        if (filters.Length > 0) {
                            // Filters match by prefix and ignore case, so the entry "GNSS"
                            // excludes GNSSA1, GNSSA2, GNSSB1 and GNSSB2, while "COM1" would also
                            // exclude COM10 to COM14. A name is kept only when no filter entry is
                            // a prefix of it.
                            comparer = filters.FirstOrDefault(candidate => _mappingTable[i, 1].StartsWith(candidate, StringComparison.OrdinalIgnoreCase));
                            if (String.IsNullOrEmpty(comparer))
                                logicalNames.Add(_mappingTable[i, 1]);
                        } else {
                            logicalNames.Add(_mappingTable[i, 1]);
                        }
                    }
                }
                if (includeNone)
                    logicalNames.Add("NONE");
            }
            return logicalNames.ToArray();
        }

        /// <summary>
        /// This method compiles all logical names of analog interfaces from the interface mapping table.
        /// </summary>
        /// <param name="includeNone">Include a default 'NONE' interface in the output.</param>
        /// <returns>A list of Logic Interface Names.</returns>
        public String[] GetAnalogLogicalNames(bool includeNone) {
            List<String> logicNames = new List<String>();
            if (_mappingTable != null) {
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    if (_mappingTable[i, 0].Equals("ANALOG", StringComparison.Ordinal))
                        logicNames.Add(_mappingTable[i, 1]);
                }
                if (includeNone)
                    logicNames.Add("NONE");
            }
            return logicNames.ToArray();
        }

        /// <summary>
        /// This methods compiles all logical names of serial NMEA interfaces as defined by the Underlying network layer of 
        /// the Taltezo DP system. The exception is IALA which is always defined but may, or may not exist depending on
        /// additional hardware availability.
        /// </summary>
        /// <param name="includeNone">Include a default 'NONE' interface in the output.</param>
        /// <returns>A list of Logic Interface Names.</returns>
        public String[] GetExternalSerialLogicalNames(bool includeNone) {
                // These prefixes remove the ports reserved for GNSS, MRU and IALA, leaving the
                // general-purpose serial ports.
                const string serialNmeaFilter = "GNSS;MRU;IALA";
            return GetSerialLogicalNames(includeNone, serialNmeaFilter);
        }

        /// <summary>
        /// This method queries and returns the physical name on the system, thruogh a corresponding logical name of an interface.
        /// </summary>
        /// <param name="logicalName">The logical name of the interface.</param>
        /// <returns>The name used internally by the operating system.</returns>
        public string GetPhysicalName(string logicalName) {
            if (_mappingTable != null) {
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    // The first matching row wins. Duplicate logical names in a custom table hide
                    // the later rows.
                    if (String.Equals(_mappingTable[i, 1], logicalName, StringComparison.OrdinalIgnoreCase)) {
                        return _mappingTable[i, 2];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This method queries and returns the logical name used in the Taltezo DP architecture, through a corresponding physical name of an interface.
        /// This method will return null if not found.
        /// </summary>
        /// <param name="physicalName">The name used internally by the operating system.</param>
        /// <returns>The logical name of the interface.</returns>
        public string GetLogicalName(string physicalName) {
                return GetLogicalName(false, physicalName);
        }

        /// <summary>
        /// This method queries and returns the logical name used in the Taltezo DP architecture, through a corresponding physical name of an interface.
        /// This method will return null if not found.
        /// </summary>
        /// <param name="includeNone">Indicates whether querying for the NONE interface should be valid.</param>
        /// <param name="physicalName">The name used internally by the operating system.</param>
        /// <returns>The logical name of the interface.</returns>
        public string GetLogicalName(bool includeNone, string physicalName) {
            // "NONE" is not a row in the table. It is returned unchanged only when includeNone is
            // true; otherwise it is looked up like any other name and usually yields null.
            if ((includeNone == true) && String.Equals("none", physicalName, System.StringComparison.OrdinalIgnoreCase))
                return physicalName;
            if (_mappingTable != null) {
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    // This is a reverse lookup on the physical column, and the first match wins.
                    // In the Linux and Advanced tables some physical names equal logical names,
                    // for example "COM9".
                    if (String.Equals(_mappingTable[i, 2], physicalName, StringComparison.OrdinalIgnoreCase)) {
                        return _mappingTable[i, 1];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This method queries and returns the logical name used in the Taltezo DP architecture, through a corresponding IP address of an interface.
        /// If no logical interface is found, the method will return null.
        /// </summary>
        /// <param name="ipAddress">IP address of the interface.</param>
        /// <returns>The logical name of the interface.</returns>
        public string GetLogicalNameFromIpAddress(string ipAddress) {
            if (_mappingTable != null) {
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    // Rows whose fourth column is empty also match an empty ipAddress. Because the
                    // column is not restricted to LAN rows, serial values such as "user" can match
                    // too.
                    if (String.Equals(_mappingTable[i, 3], ipAddress, StringComparison.OrdinalIgnoreCase)) {
                        return _mappingTable[i, 1];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the fourth column of the serial row with this logical name, such as "user" or
        /// "unknown" in the offline tables, or null when no serial row matches.
        /// </summary>
        public string GetElectricType(string logicalName) {
            if (_mappingTable != null) {
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    // Only serial rows are considered, so a LAN or analog logical name yields null
                    // even though the row exists.
                    if (String.Equals(_mappingTable[i, 0], "SERIAL", StringComparison.OrdinalIgnoreCase) && String.Equals(_mappingTable[i, 1], logicalName, StringComparison.OrdinalIgnoreCase)) {
                        return _mappingTable[i, 3];
                    }
                }
            }
            return null;    
        }

        /// <summary>
        /// This method queries and returns the IP address of an interface through a corresponding logical name of an interface.
        /// </summary>
        /// <param name="logicalName">The logical name of the interface.</param>
        /// <returns>The IP address of the interface.</returns>
        public string GetIpAddress(string logicalName) {
            if (_mappingTable != null) {
                for (int i = 0; i < _mappingTable.GetLength(0); i++) {
                    // Only LAN rows count. In the offline tables the fourth column is empty, so
                    // this returns an empty string rather than null for a known LAN name.
                    if (String.Equals(_mappingTable[i, 0], "LAN", StringComparison.OrdinalIgnoreCase) && String.Equals(_mappingTable[i, 1], logicalName, StringComparison.OrdinalIgnoreCase)) {
                        return _mappingTable[i, 3];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This method creates a blank list of available Analog interfaces.
        /// </summary>
        /// <returns>A list of Analog interfaces.</returns>
        private static List<Services.Nmea.NmeaSentence> CreateAnalogList() {
            // Each sentence is parsed from a raw NMEA string. The loop above reads the physical
            // name from field 5 and the logical name from field 6 of each sentence.
            return new List<Taltezo.Services.Nmea.NmeaSentence>(3) { 
                new Services.Nmea.NmeaSentence("$PSXNR,1,ANALIST,3,1,adc1,ADC1*3C\r\n", Taltezo.Services.Nmea.NmeaSentence.NMEATreatment.None),
                new Services.Nmea.NmeaSentence("$PSXNR,2,ANALIST,3,2,adc2,ADC2*3C\r\n", Taltezo.Services.Nmea.NmeaSentence.NMEATreatment.None),
                new Services.Nmea.NmeaSentence("$PSXNR,2,ANALIST,3,3,adc3,ADC3*3C\r\n", Taltezo.Services.Nmea.NmeaSentence.NMEATreatment.None)
            };
        }
    }
}
