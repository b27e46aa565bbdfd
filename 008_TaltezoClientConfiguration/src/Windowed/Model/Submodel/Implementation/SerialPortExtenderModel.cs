using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
  public class SerialPortExtenderModel : ISerialPortExtenderModel
  {
    #region ISerialPortExtenderModel Members

    public string Address
    {
      get;
      set;
    }

    public SerialPortExtenderType Type
    {
      get;
      set;
    }

    public bool Load(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem)
    {
      // Initialize to a failed operation
      bool retVal = false;

      if (container != null)
      {
        // Get address from container
        bool ok;
        Address = container.GetString("IpAddress", "0.0.0.0", out ok);

        // Get type from container, only for two operating systems
        bool typeOk;
        // The Type key is used only for the Linux and GNSS operating systems. Any other system
        // always gets Disabled, and the type counts as read.
        if (operatingSystem == EngineNetworkInterfaceMapper.EOS.Linux || operatingSystem == EngineNetworkInterfaceMapper.EOS.GNSS)
        {
          Type = ParseSerialPortExtenderType(container.GetInteger("Type", 0, out typeOk));
        }
        else
        {
          Type = SerialPortExtenderType.Disabled;
          typeOk = true;
        }
        retVal = ok && typeOk;

      }
      return retVal;
    }

    public bool Save(IStorageContainer container, EngineNetworkInterfaceMapper.EOS operatingSystem)
    {
      // Init to a failed operation
      bool retVal = false;
      if (container != null)
      {
        // The address is written for every operating system but the type only for Linux and GNSS,
        // matching Load.
        retVal = container.SetString("IpAddress", Address);
        if (operatingSystem == EngineNetworkInterfaceMapper.EOS.Linux || operatingSystem == EngineNetworkInterfaceMapper.EOS.GNSS)
        {
          retVal &= container.SetInteger("Type", SerialPortExtenderTypeToInt(Type));
        }
      }
      return retVal;
    }
    #endregion

    #region Utility methods

    /// <summary>
    /// Display text. Any value not matched above shows as Disabled.
    /// </summary>
    public static String SerialPortExtenderTypeToString(SerialPortExtenderType candidate)
    {
      switch (candidate)
      {
        case SerialPortExtenderType.MoxaNPort:
          return "Moxa NPort";
        case SerialPortExtenderType.Disabled:
        default:
          return "Disabled";
      }
    }

    /// <summary>
    /// Only a stored 1 selects the extender type. 0 and any other value read as Disabled, so an
    /// unknown stored value is saved back as 0.
    /// </summary>
    static SerialPortExtenderType ParseSerialPortExtenderType(int candidate)
    {
      switch (candidate)
      {
        case (1):
          return SerialPortExtenderType.MoxaNPort;
        case (0):
        default:
          return SerialPortExtenderType.Disabled;
      }
    }

    static int SerialPortExtenderTypeToInt(SerialPortExtenderType candidate)
    {
      switch (candidate)
      {
        case SerialPortExtenderType.MoxaNPort:
          return 1;
        case SerialPortExtenderType.Disabled:
        default:
          return 0;
      }
    }
    #endregion
  }
}
