/*
 * Contract for statistics settings: an enable flag, int limits for file, history and period
 * length, and a read-only sequence of motion interfaces. The general settings and the motion
 * interfaces each have their own Load and Save methods.
 */
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IStatisticsModel
    {
        bool Enabled { get; set; }
        int MaxFileLength { get; set; }
        int MaxHistoryLength { get; set; }
        int MaxPeriodLength { get; set; }
        IEnumerable<MotionInterface> MotionInterfaces { get; }
        bool Load(IStorageContainer storageContainer);
        bool LoadMotionInterfaces(IStorageContainer storageContainer);
        bool Save(IStorageContainer storageContainer);
        bool SaveMotionInterfaces(IStorageContainer storageContainer);
    }
}
