/*
 * Plain settable holder that pairs a sensor priority index with an interface name and a
 * description.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class SensorPriorityProperty
    {
        public int SensorPriorityIndex { get; set; }
        public string InterfaceName { get; set; }
        public string Description { get; set; }
    }
}
