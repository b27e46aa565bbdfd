/*
 * Reads and writes the two logging settings on a storage container; the model holds them between
 * Load and Save.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// Logging set-up, stored in the logging context as the parameters <c>LoggingEnabled</c> and
    /// <c>LogHistoryHours</c>.
    /// </summary>
    public class LoggingModel : ILoggingModel
    {
        public bool LoggingEnabled { get; set; }

        public int LogHistoryHours { get; set; }

        public bool Load(IStorageContainer storageContainer)
        {
            bool enabledRead, hoursRead;
            LoggingEnabled = storageContainer.GetBoolean("LoggingEnabled", false, out enabledRead);
            LogHistoryHours = storageContainer.GetInteger("LogHistoryHours", 0, out hoursRead);
            // Both reads always run; Load succeeds only when both flags report a read.
            return enabledRead && hoursRead;
        }

        public bool Save(IStorageContainer storageContainer)
        {
            bool saved = storageContainer.SetBoolean("LoggingEnabled", LoggingEnabled);
            // SetInteger is evaluated before && saved, so both writes always happen; the result is
            // true only if both succeed.
            return storageContainer.SetInteger("LogHistoryHours", LogHistoryHours) && saved;
        }
    }
}
