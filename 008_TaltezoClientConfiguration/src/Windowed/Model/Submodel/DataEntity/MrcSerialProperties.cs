using System.Collections.Generic;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
  /// <summary>
  /// An MRC serial interface (COM port): the protocol, interval, token and variables of MrcProperties
  /// over an MRC serial port set-up.
  /// </summary>
  public class MrcSerialProperties : MrcProperties
  {
    /// <summary>
    /// Load reports failure when the port setup is not a serial setup, even if the base load
    /// succeeded.
    /// </summary>
    public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
    {
      if (!base.Load(container, externals, out error))
        return false;

      MrcSerialPortSetup serialPortSetup = PortSetup.Value as MrcSerialPortSetup;
      if (serialPortSetup == null)
        return false;

      // "com2" is shown as "Serial #2".
      string portName = serialPortSetup.SerialPortKey.PortName;
      InterfaceName = "Serial #" + (portName.Length > 3 ? portName.Substring(3) : portName);
      IOType = InterfaceType.Serial;
      return true;
    }
  }
}
