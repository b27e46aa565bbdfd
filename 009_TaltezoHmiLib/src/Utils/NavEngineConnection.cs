/*
 * Holds the navigation-engine connection settings in static fields: the data-pool multicast
 * address, port and network interface, several more engine ports, and the selected data source as
 * an ID and a server name. Load fills every field except the ROV raw-data port from an IConfigDb,
 * passing a built-in default for each value. Save writes the same set back. Between the two calls,
 * the properties read or replace the shared values. Reading the string properties before Load or a
 * setter returns null.
 */
using System;
using System.Linq;

using Taltezo.Services.Network;
using Taltezo.Services.Configuration;
using Taltezo.Services.i18n;
using System.Globalization;
using Taltezo.Services.HWP;

namespace Taltezo.HmiLib.Utils
{
    public static class NavEngineConnection
    {
        #region Fields

        /// <summary>
        /// These initial port values apply only until Load runs. Load overwrites each of them
        /// except rovrawport.
        /// </summary>
        private static ushort datapool = 31000;
        private static ushort command_if = 31001;
        private static ushort port_monitor = 31002;
        private static ushort alarm = 31004;
        private static ushort ksreport = 31005;
        private static ushort aisrawport = 31006;
        private static ushort appcontrol = 30999;
        /// <summary>
        /// Neither Load nor Save touches this port, so it stays 39999 unless the RovRawDataPort
        /// setter changes it.
        /// </summary>
        private static ushort rovrawport = 39999;

        private static string datapool_address;
        private static string datapool_networkif;
        /// <summary>
        /// A packed form of the selected source. A value of 0 means unset or unparsable, and Local
        /// treats it as local.
        /// </summary>
        private static uint dap_sourceID;
        private static string dap_server;

        #endregion Fields

        #region Configuration methods

        public static void Load(IConfigDb cfg)
        {            
            // The default interface depends on the board form factor: LAN1 on ATX boards, LAN2 on
            // all others.
            string if_default = (BSP.FormFactor == BSP.HWPFormFactor.ATX ? IfID.LAN1.ToString() : IfID.LAN2.ToString());

            datapool = cfg.GetUDPPort(31000);
            datapool_address = cfg.GetUDPAddress("239.255.0.3");
            datapool_networkif = cfg.GetNetworkInterface(if_default);

            command_if = cfg.GetConfigurationPort(31001);
            port_monitor = cfg.GetPortMonitorPort(31002);
            alarm = cfg.GetEngineAlarmPort(31004);
            ksreport = cfg.GetKSReportPort(31005);
            aisrawport = cfg.GetAISForwardPort(31006);
            appcontrol = cfg.GetEngineAppCtrlPort(30999);

            string sourceId = cfg.GetSelectedSourceId("192.168.1.10");
            if (sourceId.ToCharArray().Contains('.'))
            {
                dap_sourceID = IPAddressUtil.FromIP(sourceId);
            }
            else
            {
                if (!UInt32.TryParse(sourceId, NumberStyles.Integer, ENFormat.FrameworkCulture, out dap_sourceID))
                {
                    dap_sourceID = 0u;
                }
            }
            // The name comes from the ConfigDb singleton rather than from the cfg argument, so it
            // may come from a different store than the other values.
            dap_server = ConfigDb.Instance.GetSelectedSourceName(String.Empty);
        }

        public static void Save(IConfigDb cfg)
        {
            cfg.SetUDPPort(datapool);
            cfg.SetUDPAddress(datapool_address);
            cfg.SetNetworkInterface(datapool_networkif);

            cfg.SetConfigurationPort(command_if);
            cfg.SetPortMonitorPort(port_monitor);
            cfg.SetEngineAlarmPort(alarm);
            cfg.SetKSReportPort(ksreport);
            cfg.SetAISForwardPort(aisrawport);

            // The ID is always written in dotted form. A source loaded as a plain number therefore
            // comes back through the dotted branch of Load on the next start.
            cfg.SetSelectedSourceId(IPAddressUtil.ToIP(dap_sourceID));
            cfg.SetEngineAppCtrlPort(appcontrol);

            cfg.SetSelectedSourceName(dap_server);
        }

        #endregion Configuration methods

        #region Properties

        public static string DataPoolAddress
        {
            get { return datapool_address; }
            set
            {
                // An invalid address throws ArgumentException and keeps the previous value. Load
                // assigns the field directly and skips this check.
                if (!IPAddressUtil.IsValid(value))
                {
                    throw new ArgumentException(value + " is not a valid IP address!");
                }

                datapool_address = value;
            }
        }

        public static ushort DataPoolPort
        {
            get { return datapool; }
            set { datapool = value; }
        }

        public static string DataPoolNetworkInterface
        {
            get { return datapool_networkif; }
            set { datapool_networkif = value; }
        }

        public static bool Local
        {
            get
            {
                // The source counts as local when the ID is 0 or when IPAddressUtil reports it as
                // a loopback or local address. For example, 0 from a failed parse yields true.
                return (DataPoolSourceID == 0u) ||
                    (IPAddressUtil.IsLoopback(DataPoolSourceID) || IPAddressUtil.IsLocalAddress(DataPoolSourceID));
            }
        }

        public static uint DataPoolSourceID
        {
            get { return dap_sourceID; }
            set { dap_sourceID = value; }
        }

        public static string DataPoolServer
        {
            get { return dap_server; }
            set { dap_server = value; }
        }

        public static ushort CommandIF
        {
            get { return command_if; }
            set { command_if = value; }
        }

        public static ushort ApplicationControl
        {
            get { return appcontrol; }
            set { appcontrol = value; }
        }

        public static ushort PortMonitor
        {
            get { return port_monitor; }
            set { port_monitor = value; }
        }

        public static ushort Alarms
        {
            get { return alarm; }
            set { alarm = value; }
        }

        public static ushort KSReport
        {
            get { return ksreport; }
            set { ksreport = value; }
        }

        public static ushort AISRawDataPort
        {
            get { return aisrawport; }
            set { aisrawport = value; }
        }

        public static ushort RovRawDataPort
        {
            get { return rovrawport; }
            set { rovrawport = value; }
        }

        /// <summary>
        /// These fixed addresses are not read from or written to the configuration.
        /// </summary>
        public static string DefaultSensorAddress
        {
            get { return "239.255.0.30"; }
        }

        public static string DefaultPuInterfaceAddress
        {
            get { return "192.168.0.10"; }
        }

        #endregion Properties
    }
}
