/*
 * Adds lookup, update, save and load of motion sensors to the base vessel model, using the base
 * class's SensorDictionary keyed by sensor Id. LoadSensors builds a MotionSensorModelObject for
 * each child container for which FilterSensor with "motion" returns false, and adds it once it
 * loads. SaveSensors writes each entry of SensorList into the child container named by its
 * ContextName.
 */
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class SensorsGeometryModel : BaseVesselModel, ISensorsGeometryModel
    {
        public SensorsGeometryModel(TaltezoProduct p)
            : base(p)
        {
            
        }

        #region ISensorGeometryModel Members

        public IEquipmentModelObject SensorById(int identifier)
        {
            if(SensorDictionary.ContainsKey(identifier))
            {
                return SensorDictionary[identifier];
            }

            return null;
        }

        public bool UpdateSensor(int id, PointF3D location, string name)
        {
            // Only the location and name change. An unknown id returns false and changes nothing.
            if (SensorDictionary.ContainsKey(id))
            {
                IEquipmentModelObject sensor = SensorDictionary[id];
                sensor.Location = location;
                sensor.Name = name;
                return true;
            } 

            return false;
        }

        public bool SaveSensors(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null)
            {
                foreach (IEquipmentModelObject sensor in SensorList)
                {
                    // The child is fetched with false as the second argument. A sensor whose
                    // container comes back null is skipped and does not count as a failure.
                    IStorageContainer sensorContainer = container.GetChildContainer(sensor.ContextName, false);
                    if(sensorContainer != null)
                    {
                        // The container is undeleted before the sensor writes into it.
                        UndeleteStorageContainer(sensorContainer);
                        if (!sensor.Save(sensorContainer, translator))
                        {
                            // Stops at the first failed save; sensors saved before it stay
                            // written.
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        public override bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator)
        {
            foreach (IStorageContainer sensorContainer in container.ChildContainers)
            {
                IEquipmentModelObject entity = null;
                // Only children for which FilterSensor returns false with "motion" become sensors;
                // all other children are ignored.
                if (!FilterSensor(sensorContainer.Identifier, "motion"))
                {
                    entity = new MotionSensorModelObject(sensorContainer.Identifier);
                }

                if (entity != null)
                {
                    if (entity.Load(sensorContainer, translator))
                    {
                        // A sensor is added only after a successful load. A failed load returns
                        // false at once, leaving the sensors loaded before it in the dictionary.
                        SensorDictionary.Add(entity.Id, entity);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
