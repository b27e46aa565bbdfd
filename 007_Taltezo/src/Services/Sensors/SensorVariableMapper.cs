/*
 * Translates between sensor types, MRU5Variables values, numeric variable ids and the shared
 * motion variable registry. Every variable lookup goes through MotionSensorVariables.Instance, so
 * callers get the same shared variable objects. The two switch methods convert between
 * MRU5Variables and SensorVariableID in opposite directions, and any value they do not list
 * becomes Off. The statistic-type helpers return the read-only list stored on the variable, which
 * is null for the entry created without statistics.
 */
using System.Collections.Generic;

using Taltezo.Services.MRU;
using Taltezo.Services.Statistics;

#pragma warning disable 1591

namespace Taltezo.Services.Sensors
{
    public static class SensorVariableMapper
    {
        /// <summary>
        /// Mru and Seapath share the same motion variables, and any other sensor type gets an empty
        /// list. For motion sensors the result is the registry's live Values view.
        /// </summary>
        public static ICollection<ISensorVariable> GetVariables(SensorType sensorType)
        {
            ICollection<ISensorVariable> variables = new List<ISensorVariable>(0);

            switch (sensorType)
            {
                case SensorType.Mru:
                case SensorType.Seapath:
                    variables = MotionSensorVariables.Instance.AllVariables;
                    break;
            }
            return variables;
        }
        /// <summary>
        /// Get a list with the available statistic types for the corresponding sensor variable
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        public static ICollection<StatisticType> GetStatisticTypes(ISensorVariable variable)
        {
            // A null variable yields null rather than an empty collection; otherwise only its Id
            // is used, so the registry's entry for that Id decides the result.
            ICollection<StatisticType> statisticTypes = null;
            if (variable != null)
            {
                statisticTypes = GetStatisticTypes(variable.Id);
            }
            return statisticTypes;
        }
        /// <summary>
        /// Get a list with the available statistic types for the corresponding variable ID
        /// </summary>
        /// <param name="variableID"></param>
        /// <returns></returns>
        public static ICollection<StatisticType> GetStatisticTypes(ushort variableID)
        {
            ICollection<StatisticType> statisticTypes;
            // Unknown ids resolve to the fallback entry, so this returns that entry's
            // StatisticTypes, and the entry registered with null statistics gives null. The cast
            // succeeds for every registry entry because each is built as a SensorVariable.
            SensorVariable variable = MotionSensorVariables.Instance.GetVariableByID(variableID) as SensorVariable;
            statisticTypes = variable.StatisticTypes;
            return statisticTypes;
        }

        public static ISensorVariable GetVariable(ushort variableID)
        {
            return MotionSensorVariables.Instance.GetVariableByID(variableID);
        }


        /// <summary>
        /// Get the sensor variable ID corresponding to the variable type.
        /// </summary>
        /// <param name="variableType"></param>
        /// <returns></returns>
        public static ushort GetVariableID(MRU5Variables variableType)
        {
            // Types with no case here, such as MRU5Variables.Off, keep the Off id.
            SensorVariableID id = SensorVariableID.Off;
            switch (variableType)
            {
                case MRU5Variables.Roll: id = SensorVariableID.Roll; break;
                case MRU5Variables.Pitch: id = SensorVariableID.Pitch; break;
                case MRU5Variables.VelAngR: id = SensorVariableID.AngVelRoll; break;
                case MRU5Variables.VelAngP: id = SensorVariableID.AngVelPitch; break;
                case MRU5Variables.VelAngY: id = SensorVariableID.AngVelYaw; break;
                case MRU5Variables.AccAngR: id = SensorVariableID.AngAccRoll; break;
                case MRU5Variables.AccAngP: id = SensorVariableID.AngAccPitch; break;
                case MRU5Variables.AccAngY: id = SensorVariableID.AngAccYaw; break;
                case MRU5Variables.AccMonF: id = SensorVariableID.SurgeAcc; break;
                case MRU5Variables.AccMonS: id = SensorVariableID.SwayAcc; break;
                case MRU5Variables.AccMonD: id = SensorVariableID.HeaveAcc; break;
                case MRU5Variables.VelMonF: id = SensorVariableID.SurgeVel; break;
                case MRU5Variables.VelMonS: id = SensorVariableID.SwayVel; break;
                case MRU5Variables.VelMonD: id = SensorVariableID.HeaveVel; break;
                case MRU5Variables.PosMonF: id = SensorVariableID.SurgePos; break;
                case MRU5Variables.PosMonS: id = SensorVariableID.SwayPos; break;
                case MRU5Variables.PosMonD: id = SensorVariableID.HeavePos; break;
            }

            return (ushort)id;
        }

        /// <summary>
        /// Example: VelAngR maps to SensorVariableID.AngVelRoll, whose numeric id then selects the
        /// AngVelRoll variable in the registry.
        /// </summary>
        public static ISensorVariable GetVariable(MRU5Variables variableType)
        {
            return MotionSensorVariables.Instance.GetVariableByID(SensorVariableMapper.GetVariableID(variableType));
        }

        /// <summary>
        /// This reverses GetVariableID, except that InclAng and InclDir also map to Roll, so a
        /// round trip can change the id: GetVariableID(GetVariableType(InclAng)) gives the Roll id.
        /// Ids with no case return MRU5Variables.Off.
        /// </summary>
        public static MRU5Variables GetVariableType(ushort variableID)
        {
            MRU5Variables type = MRU5Variables.Off;

            // The cast succeeds even for ids with no named enum member; such values match no case
            // and give Off.
            SensorVariableID variable = (SensorVariableID) variableID;
            switch (variable)
            {
                case SensorVariableID.Roll:
                case SensorVariableID.InclAng:
                case SensorVariableID.InclDir:
                    type = MRU5Variables.Roll;
                    break;
                case SensorVariableID.Pitch:
                    type = MRU5Variables.Pitch;
                    break;
                case SensorVariableID.AngVelRoll:
                    type = MRU5Variables.VelAngR;
                    break;
                case SensorVariableID.AngVelPitch:
                    type = MRU5Variables.VelAngP;
                    break;
                case SensorVariableID.AngVelYaw:
                    type = MRU5Variables.VelAngY;
                    break;
                case SensorVariableID.AngAccRoll:
                    type = MRU5Variables.AccAngR;
                    break;
                case SensorVariableID.AngAccPitch:
                    type = MRU5Variables.AccAngP;
                    break;
                case SensorVariableID.AngAccYaw:
                    type = MRU5Variables.AccAngY;
                    break;
                case SensorVariableID.SurgeAcc:
                    type = MRU5Variables.AccMonF;
                    break;
                case SensorVariableID.SwayAcc:
                    type = MRU5Variables.AccMonS;
                    break;
                case SensorVariableID.HeaveAcc:
                    type = MRU5Variables.AccMonD;
                    break;
                case SensorVariableID.SurgeVel:
                    type = MRU5Variables.VelMonF;
                    break;
                case SensorVariableID.SwayVel:
                    type = MRU5Variables.VelMonS;
                    break;
                case SensorVariableID.HeaveVel:
                    type = MRU5Variables.VelMonD;
                    break;
                case SensorVariableID.SurgePos:
                    type = MRU5Variables.PosMonF;
                    break;
                case SensorVariableID.SwayPos:
                    type = MRU5Variables.PosMonS;
                    break;
                case SensorVariableID.HeavePos:
                    type = MRU5Variables.PosMonD;
                    break;
            }

            return type;
        }

        public static MRU5Variables GetVariableType(ISensorVariable variable)
        {
            // Null and ISensorVariable implementations other than SensorVariable give Off without
            // their id being consulted.
            MRU5Variables variableType = MRU5Variables.Off;
            SensorVariable sensorVariable = variable as SensorVariable;
            if (sensorVariable != null)
            {
                variableType = GetVariableType(sensorVariable.Id);
            }

            return variableType;
        }
    }
}

#pragma warning restore 1591
