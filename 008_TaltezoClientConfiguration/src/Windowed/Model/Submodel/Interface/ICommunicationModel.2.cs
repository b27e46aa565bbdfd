/*
 * Model for the communication interfaces. InitializeData fills it from the main and external
 * containers, exposing the output interfaces in OutList and lookup tables for serial, DGNSS and
 * protocol choices, and Save writes back to both. The Construct methods build option lists for one
 * interface from its ISharedProperties. UpdateInterface, MakeInterfaceUserEditable,
 * UpdateAllIntefacesOfType and ValidateInterface change or check interfaces. HpXpG2 link state has
 * its own load, save and link queries.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.MRU;
using Taltezo.Services.Utils;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ICommunicationModel
    {
        List<SharedProperties> OutList { get; }

        void InitializeData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals);

        IDictionary<SerialPortSetup.EElectricalInterface, string> Electric { get; }

        List<string> Parity { get; }

        IDictionary<DgnssProperties.ERollBytes, string> DGNSSRollBytes { get; }

        IDictionary<DgnssProperties.E6of8, string> DGNSS6of8 { get; }

        ICollection<string> DGNSSRtcmSuppliers { get; }

        IDictionary<int, string> DGNSSAntennas { get; }

        string[] DataBits { get; }

        string[] StopBits { get; }

        Dictionary<string, string> Protocol { get; }

        Dictionary<string, string> ProtocolIn { get; }

        Dictionary<string, string> ProtocolOut { get; }

        Dictionary<string, string> ProtocolInOut { get; }

        TaltezoProduct Product { set; }

        bool HasErrors { get; }

        bool LoadHpXpG2Model(IStorageContainer container);

        bool SaveHpXpG2Model(IStorageContainer container);

        void UpdatePrimaryLink(int modifiedLinkId);

        int PrimaryLink { get; }

        bool IsActiveXpHpG2Link(int linkId);

        int ActiveHpXpG2LinkCount { get; }

        /// <summary>
        /// Takes the same pair of main container and externals as InitializeData.
        /// </summary>
        bool Save(IStorageContainer stroageContainer, IDictionary<string, IStorageContainer> externals);

        IDictionary<string, string> ConstructFormatList(PropertyType propertyType, ISharedProperties properties);

        ICollection<string> ConstructInterfaceList(InterfaceType type, ISharedProperties properties);

        IDictionary<Mru5pProtocols, string> ConstructMruProtocolList(ISharedProperties properties);

        IDictionary<NetworkDirection, string> ConstructNetworkDirectionDictionary(ISharedProperties properties);

        IDictionary<SerialPortSetup.EBaudRate, string> ConstructBaudRates();

        IDictionary<InterfaceType, string> ConstructAvaliableIOTypes(ISharedProperties properties);

        string CreateValidDefaultEthernetAddress(UdpPortSetup.EUdpType type);

        /// <summary>
        /// Builds a PortSetup for the chosen interface type from that interface's properties.
        /// </summary>
        PortSetup CreateValidPortSetup(InterfaceType interfaceType, ISharedProperties properties);

        /// <summary>
        /// Keys are typed as object, and a System.Type is handed back through dataSourceType.
        /// </summary>
        IDictionary<object, string> ConstructDataSource(ISharedProperties properties, DataSourceType type, out System.Type dataSourceType);

        IDictionary<string, string> ConstructMonitoringPointCollection(ISharedProperties properties);

        bool UpdateInterface(ISharedProperties changedInterface, bool enabled);

        void MakeInterfaceUserEditable(ISharedProperties readOnlyInterface);

        string TranslatePortString(ISharedProperties properties);

        void UpdateAllIntefacesOfType(ISharedProperties properties, string propertyName);

        /// <summary>
        /// Reports the outcome as a bool, with the text through the out message.
        /// </summary>
        bool ValidateInterface(ISharedProperties properties, out string message);

        /// <summary>
        /// Holds the error text tied to InitializeData, which itself returns no status.
        /// </summary>
        string InitializeDataErrorMessage { get; }
    }
}
