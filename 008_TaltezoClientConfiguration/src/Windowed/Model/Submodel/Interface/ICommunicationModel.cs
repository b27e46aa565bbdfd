/*
 * Model behind the communication-interface editor. InitializeData reads from a container and
 * externals. Fixed dictionaries and the Construct methods supply the choices for a given
 * ISharedProperties instance. The Update, Validate and CheckForErrors members work on edited
 * interfaces, and Save writes to a container and externals. It also tracks a primary link and the
 * counts of active links of two kinds.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Network;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using System.Collections.Generic;
using Taltezo.Services.MRU;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ICommunicationModel
    {
        List<SharedProperties> OutList { get; }

        void InitializeData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals);

        IDictionary<SerialPortSetup.EElectricalInterface, string> Electric { get; }
        IDictionary<SerialPortSetup.EParity, string> Parity { get; }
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

        /// <summary>
        /// Product has only a setter, so the chosen product can be pushed in but not read back
        /// through this interface.
        /// </summary>
        TaltezoProduct Product { set; }

        bool LoadHpXpG2Model(IStorageContainer container);
        bool SaveHpXpG2Model(IStorageContainer container);

        /// <summary>
        /// UpdatePrimaryLink takes the id of the link that changed, and PrimaryLink exposes the
        /// current primary id.
        /// </summary>
        void UpdatePrimaryLink(int modifiedLinkId);
        int PrimaryLink { get; }

        bool IsActiveXpG2Link(int linkId);
        int ActiveXpG2LinkCount { get; }

        bool IsActiveVeriposLink(int linkId);
        int ActiveVeriposLinkCount { get; }

        bool Save(IStorageContainer stroageContainer, IDictionary<string, IStorageContainer> externals);

        IDictionary<string, string> ConstructFormatList(PropertyType propertyType, ISharedProperties properties);
        ICollection<string> ConstructInterfaceList(InterfaceType type, ISharedProperties properties);
        IDictionary<Mru5pProtocols, string> ConstructMruProtocolList(ISharedProperties properties);
        IDictionary<NetworkDirection, string> ConstructNetworkDirectionDictionary(ISharedProperties properties);
        IDictionary<SerialPortSetup.EBaudRate, string> ConstructBaudRates();
        IDictionary<InterfaceType, string> ConstructAvaliableIOTypes(ISharedProperties properties);

        string CreateValidDefaultEthernetAddress(NetworkType type);
        PortSetup CreateValidPortSetup(InterfaceType interfaceType, ISharedProperties properties);

        /// <summary>
        /// Keys come back as object, so the out dataSourceType is how callers learn the real key
        /// type before casting.
        /// </summary>
        IDictionary<object, string> ConstructDataSource(ISharedProperties properties, DataSourceType type, out System.Type dataSourceType);
        IDictionary<string, string> ConstructMonitoringPointCollection(ISharedProperties properties);

        bool UpdateInterface(ISharedProperties changedInterface, bool enabled);
        /// <summary>
        /// Passed by ref, so the implementation may replace the caller's reference with a different
        /// ISharedProperties instance.
        /// </summary>
        void MakeInterfaceUserEditable(ref ISharedProperties readOnlyInterface);

        /// <summary>
        /// The raw flag selects between two string forms of the same port.
        /// </summary>
        string TranslatePortString(ISharedProperties properties, bool raw);
        void UpdateAllIntefacesOfType(ISharedProperties properties, string propertyName);
        bool ValidateInterface(ISharedProperties properties, out string message);

        string InitializeDataErrorMessage { get; }

        bool CheckForErrors(out string message);
    }
}
