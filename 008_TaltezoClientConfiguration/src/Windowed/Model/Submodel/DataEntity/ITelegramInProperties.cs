/*
 * Adds input telegram settings: timeout, interval, priority and checksum, each dirty-tracked, plus
 * a plain PriorityAvailable flag.
 */
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public interface ITelegramInProperties : ISharedProperties
    {
        DirtyValue<int> Timeout { get; }

        DirtyValue<double> ExtInterval { get; }

        DirtyValue<int> Priority { get; }

        bool PriorityAvailable { get; }

        DirtyValue<bool> CheckSumRequired { get; }
    }
}
