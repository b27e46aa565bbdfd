/*
 * Placeholder location for an empty slot: disabled and therefore invalid, named Not configured,
 * with a caller-given index and an empty context name.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    internal class UnconfiguredLocationModelObject : LocationModelObject
    {
        public UnconfiguredLocationModelObject(uint locationIndex) : base(string.Empty)
        {
            Enabled = false;
            Name = "Not configured";
            Index = locationIndex;
        }
    }
}
