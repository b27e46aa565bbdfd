/*
 * Contract for configuring observation variables against sensors and locations. Sensors load from
 * a storage container and a status container, and locations load from storage alone. Measurements
 * are replaced through UpdateMeasurements, created with NewObservationVariable or removed with
 * DeleteObservationVariable. MaxMeasurements is read-only, and CheckForErrors hands back its
 * message through an out parameter.
 */
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IMeasurementsModel
    {
        IEnumerable<SensorModelObject> Sensors { get; }
        IEnumerable<LocationModelObject> Locations { get; }
        IEnumerable<IObservationVariableModelObject> Measurements { get; }
        ISensorRules SensorRules { get; }
        int MaxMeasurements { get; }
        int StatisticsWindow { get; set; }

        bool UpdateMeasurements(IEnumerable<IObservationVariableModelObject> updatedMeasurements);
        bool LoadSensors(IStorageContainer storageContainer, IStorageContainer statusContainer);
        bool LoadLocations(IStorageContainer storageContainer);
        bool Load(IStorageContainer storageContainer);
        bool Save(IStorageContainer storageContainer);
        bool CheckForErrors(out string message);
        IObservationVariableModelObject NewObservationVariable();
        void DeleteObservationVariable(IObservationVariableModelObject observation);
    }
}
