/*
 * A simulation on/off switch paired with an integer interval.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public interface ISimulation
    {
        int SimulationInterval { get; set; }

        bool Simulate { get; set; }
    }
}
