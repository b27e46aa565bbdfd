/*
 * Models a DGPS464 correction radio whose state is driven by a linked DGNSS interface. With no
 * link the radio stays off and cannot be enabled, and with a link it cannot be disabled here. Type
 * picks the transport: Old maps to serial, New to Ethernet over UDP, and Off to none. The static
 * helpers convert between radio type, interface type, stored integers and port setups. Load reads
 * the type, address and link id from storage. Save writes them from the live link, or writes Off
 * and not-defined values when no link is set.
 */
using System;
using System.Collections.Generic;

using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Utils;
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class Dgps464Properties : SharedProperties
    {
        /// <summary>
        /// Link id read by Load; LinkId returns it only while no Link object is assigned.
        /// </summary>
        private string _linkId;
        private DgnssProperties _link;

        public Dgps464Properties()
        {
            // A new instance starts switched off, with a port setup marked as none.
            IOType = InterfaceType.Undefined;
            Type = Dgps464RadioType.Off;
            PortSetup.InitialValue = new UndefinedPortSetup("none");
            PortSetup.Value.IsNone = true;
        }

        public Dgps464RadioType Type { get; set; }

        public DgnssProperties Link
        {
            get
            {
                return _link;
            }

            set
            {
                // Clearing the link also switches the radio off through Disable, whose message is
                // ignored; with Link null, Disable always succeeds.
                _link = value;

                if (_link == null)
                {
                    string message;
                    this.Disable(out message);
                }
            }
        }

        public string LinkId
        {
            // Prefers the live link's interface name over the stored id.
            get { return (Link != null) ? Link.InterfaceName : _linkId; }
        }

        public override SharedProperties LinkedProperties
        {
            get { return (Link != null) ? Link : base.LinkedProperties; }
        }

        public override string LinkedMessage
        {
            get
            {
                if (Link != null)
                {
                    return string.Format("{0} is used to configure the DGPS464 radio '{1}'.\r\n\r\nClick OK to show its configuration.", InterfaceName, Link.Name.Value);
                }
                return base.LinkedMessage;
            }
        }

        public override bool AllowUserEdit
        {
            get 
            { 
                // Always false, since the radio is configured only through its link.
                return false;
            }
        }

        public override bool IsDisabled
        {
            // Off is the only disabled state; Old and New both count as enabled.
            get { return (Type == Dgps464RadioType.Off); }
        }

        public override NetworkDirection Direction
        {
            get { return (Link != null) ? Link.Direction : NetworkDirection.Undefined; }
        }
  
        public override bool Disable(out string message)
        {
            // Only an unlinked radio can be disabled; one that is already disabled returns true
            // without changes.
            if (Link == null)
            {
                message = string.Empty;

                if (!this.IsDisabled)
                {
                    Type = Dgps464RadioType.Off;
                    IOType = InterfaceType.Undefined;
                    // The port, cable id and description are cleared together with the type.
                    PortSetup.Value = new UndefinedPortSetup("none");
                    PortSetup.Value.IsNone = true;
                    CableID.Value = string.Empty;
                    Description.Value = string.Empty;

                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                message = "Not possible to disable a correction radio. This has to be done from a DGPS464 link.";
                return false;
            }
        }

        public override bool Enable(out string message)
        {
            // Enabling needs a link. An already enabled radio returns true unchanged; otherwise
            // the radio becomes New (Ethernet) with a UDP setup that uses a default remote
            // address.
            if (Link != null)
            {
                message = string.Empty;

                if (!IsDisabled)
                {
                    return true;
                }

                Type = Dgps464RadioType.New;
                PortSetup.Value = Dgps464UdpPortSetup.Create("192.168.1.30");
                IOType = InterfaceType.Ethernet;

                return true;
            }
            else
            {
                message = "Not possible to enable a correction radio. This has to be done from a DGPS464 link.";
                return false;
            }
        }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            bool result = base.Load(container, externals, out error);

            bool fetchResult = false;
            // Each getter writes its own success into fetchResult, replacing the previous value.
            _linkId = container.GetString("LinkId", string.Empty, out fetchResult);
            // A missing Type yields the default -1, which ParseRadioType turns into Off.
            Type = ParseRadioType(container.GetInteger("Type", -1, out fetchResult));
            // The address is parsed for the type just read, so Type must be set first. For
            // example, Type Old with a stored port name gives a serial setup, and Off gives an
            // undefined setup marked none.
            PortSetup.InitialValue = ParsePortSetupString(Type, container.GetString("Address", "none", out fetchResult));
            IOType = FindDgps464RadioInterfaceType(Type);

            // Succeeds only when the base load succeeded and the last fetch did too.
            return (result ? fetchResult : false);
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            bool returnValue = base.Save(container, externals);
            bool saveResult = false;

            // Name, address and link id come from the link. Without a link, the radio is written
            // as Off with the not-defined marker in all three string fields.
            if (Link != null)
            {
                saveResult = container.SetInteger("Type", RadioTypeToInteger(Type));
                saveResult &= container.SetString("Name", ValueToConfig(Link.Name.Value));
                saveResult &= container.SetString("Address", ValueToConfig(SimplifyPortSetup(Type, PortSetup.Value)));
                saveResult &= container.SetString("LinkId", Link.InterfaceName);
            }
            else
            {
                saveResult = container.SetInteger("Type", RadioTypeToInteger(Dgps464RadioType.Off));
                saveResult &= container.SetString("Name", NAVENGINE_NOT_DEFINED);
                saveResult &= container.SetString("Address", NAVENGINE_NOT_DEFINED);
                saveResult &= container.SetString("LinkId", NAVENGINE_NOT_DEFINED);
            }
            
            // If the base save fails, the whole save fails even when every field here was written.
            return (returnValue ? saveResult : false);
        }

        protected override bool AcceptEmpty(IStorageParameter parameter)
        {
            // Only the parameter named Enable, in any letter case, is accepted with an empty
            // value.
            return string.Equals(parameter.Identifier, "Enable", StringComparison.OrdinalIgnoreCase);
        }

        #region Utilities

        /// <summary>
        /// The reverse of RadioTypeFromInterfaceType for the two real types; Off and unknown values
        /// map to Undefined.
        /// </summary>
        public static InterfaceType FindDgps464RadioInterfaceType(Dgps464RadioType radioType)
        {
            switch (radioType)
            {
                case Dgps464RadioType.New:
                    return InterfaceType.Ethernet;
                case Dgps464RadioType.Old:
                    return InterfaceType.Serial;
                default:
                    return InterfaceType.Undefined;
            }
        }

        public static Dgps464RadioType RadioTypeFromInterfaceType(InterfaceType interfaceType)
        {
            switch (interfaceType)
            {
                case InterfaceType.Ethernet:
                    return Dgps464RadioType.New;
                case InterfaceType.Serial:
                    return Dgps464RadioType.Old;
                default:
                    return Dgps464RadioType.Off;
            }
        }

        private static PortSetup ParsePortSetupString(Dgps464RadioType radioType, string portSettings)
        {
            // Old radios get serial setups, and the stored physical port name is first mapped to a
            // logical name. This is the reverse of Dgps464SerialPortSetup.ToConfigString.
            InterfaceType kind = FindDgps464RadioInterfaceType(radioType);
            PortSetup result = null;

            if (kind == InterfaceType.Serial)
            {
                string logicalName = NavEngineInterfaceMapper.Instance.GetLogicalName(portSettings);
                result = Dgps464SerialPortSetup.Create(logicalName);
            }
            else if (kind == InterfaceType.Ethernet)
            {
                result = Dgps464UdpPortSetup.Create(portSettings);
            }

            // Both Create helpers always return an object, so this fallback covers Off radios; it
            // keeps the stored text and marks the setup as none.
            if (result == null)
            {
                result = new UndefinedPortSetup(portSettings);
                result.IsNone = true;
            }

            return result;
        }

        private static string SimplifyPortSetup(Dgps464RadioType radioType, PortSetup portSettings)
        {
            InterfaceType radioInterfaceType = FindDgps464RadioInterfaceType(radioType);

            // Serial and Ethernet both use the setup's own config string; Off radios and null
            // setups give an empty string.
            if (radioInterfaceType == InterfaceType.Serial)
            {
                if (portSettings != null)
                {
                    return portSettings.ToConfigString();
                }
            }
            else if (radioInterfaceType == InterfaceType.Ethernet)
            {
                if (portSettings != null)
                {
                    return portSettings.ToConfigString();
                }
            }

            return string.Empty;
        }

        private static Dgps464RadioType ParseRadioType(int type)
        {
            // Stored integers: 1 is Old, 2 is New, and anything else, including 0 and the -1
            // default, is Off.
            switch (type)
            {
                case 1:
                    return Dgps464RadioType.Old;
                case 2:
                    return Dgps464RadioType.New;
                default:
                    return Dgps464RadioType.Off;
            }
        }

        private static int RadioTypeToInteger(Dgps464RadioType type)
        {
            // The reverse of ParseRadioType. Off writes 0, so saving and then loading an Off radio
            // gives Off again.
            switch (type)
            {
                case Dgps464RadioType.Old:
                    return 1;
                case Dgps464RadioType.New:
                    return 2;
                case Dgps464RadioType.Off:
                default:
                    return 0;
            }
        }

        #endregion
    }
}
