/*
 * A TCP port setting, held to 0–65535 by its ushort type, with Load and Save on a storage
 * container.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface ICommandIfModel
    {
        ushort TcpPort { get; set; }
        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
    }
}
