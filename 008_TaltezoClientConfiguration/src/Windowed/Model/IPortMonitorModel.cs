/*
 * Holds one TCP port setting that is read from and written to a storage container.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface IPortMonitorModel
    {
        ushort TcpPort { get; set; }

        bool Load(IStorageContainer container);

        bool Save(IStorageContainer container);
    }
}
