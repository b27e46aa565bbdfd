using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    /// <summary>
    /// Denotes the statistics log settings
    /// </summary>
    public interface IStatisticsModel
    {
        /// <summary>
        /// Determines whether the statistics log should be enabled
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// The maximum length in seconds for each file
        /// </summary>
        int MaxFileLength { get; set; }

        /// <summary>
        /// The maximum length of the statistics history
        /// </summary>
        int MaxHistoryLength { get; set; }

        /// <summary>
        /// The time period in seconds, which entries in the statistics will be for
        /// </summary>
        int MaxPeriodLength { get; set; }

        /// <summary>
        /// Contains the motion interfaces
        /// </summary>
        IEnumerable<MotionInterface> MotionInterfaces { get; }

        /// <summary>
        /// Loads the statistics
        /// </summary>
        bool Load(IStorageContainer storageContainer);

        /// <summary>
        /// Loads the Motion interfaces
        /// </summary>
        bool LoadMotionInterfaces(IStorageContainer storageContainer);

        /// <summary>
        /// Saves the motion statistics data.
        /// </summary>
        /// <param name="storageContainer">The container to save data to</param>
        bool Save(IStorageContainer storageContainer);
        
        /// <summary>
        /// Saves the motion interfaces
        /// </summary>
        bool SaveMotionInterfaces(IStorageContainer storageContainer);
    }
}
