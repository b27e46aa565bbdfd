/*
 * Contract for a replaceable collection of Seatrack mappings, read from and written to one storage
 * container.
 */
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ISeatrackModel
    {
        ICollection<SeatrackMapping> SeatrackMappings { get; set; }
        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
    }
}
