/*
 * Holds motion-sensor geometry and per-sensor type properties for a vessel, keyed by sensor Id.
 * LoadMRUGeometry reads storage containers into _mruList through LoadSensor, and SaveMRUGeometry
 * writes the entries back, matched by context name. For VMS products each child container whose
 * identifier starts with "mru" or "seapath" is a sensor; other MRU-capable products use the parent
 * container as the single sensor. LoadMRUType and SaveMRUType move MruProperties in and out of
 * _mruTypeList. Both throw when no geometry has been loaded, so geometry must be loaded first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// This class is the public model of the MRU geometry
    /// </summary>
    public class MRUGeometryModel : BaseVesselModel, IMRUGeometryModel
    {
        #region Member Variables

        /// <summary>
        /// Loaded, non-disabled sensors keyed by Id; Clear empties it.
        /// </summary>
        private Dictionary<int, IEquipmentSensorModelObject> _mruList = new Dictionary<int, IEquipmentSensorModelObject>();
        /// <summary>
        /// Type properties keyed by sensor Id, filled by LoadMRUType; Clear leaves this dictionary
        /// as it is.
        /// </summary>
        private Dictionary<int, MruProperties> _mruTypeList = new Dictionary<int, MruProperties>();

        #endregion Member Variables

        /// <summary>
        /// Initializes a new instance of the MRUGeometryModel.
        /// </summary>
        /// <param name="p">A TaltezoProduct</param>
        public MRUGeometryModel( TaltezoProduct p ) : base( p ) { }

        #region IMRUGeometryModel Members

        /// <summary>Gets the MRU list.</summary>
        /// <value>The MRU list.</value>
        public Dictionary<int, IEquipmentSensorModelObject> MRUList
        {
            get
            {
                // Returns the live dictionary, so changes made by callers affect this model.
                return _mruList;
            }
        }

        /// <summary>Gets the first MRU.</summary>
        /// <value>The first MRU.</value>
        public override IEquipmentModelObject FirstMru
        {
            get
            {
                // Null when the list is empty. Otherwise it is the first entry in Dictionary
                // enumeration order, which is not guaranteed to be the lowest Id.
                return _mruList.Values.FirstOrDefault();
            }
        }

        /// <summary>Loads the first MRU.</summary>
        /// <param name="storageContainer">The storage container.</param>
        /// <param name="translator">The translator.</param>
        /// <returns><c>true</c> if ok; otherwise <c>false</c>.</returns>
        public override bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator)
        {
            // Returns true without reading anything; sensors are loaded through LoadMRUGeometry.
            return true;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            // Clears the base state first, then the sensor list.
            base.Clear();
            _mruList.Clear();
        }

        public bool LoadMRUGeometry(IStorageContainer geomContainer, AngleUnit angleUnit, IReferencePointTranslator translator, TaltezoProduct product)
        {
            if (TaltezoProductUtils.IsVMS(product))
            {
                foreach (var container in geomContainer.ChildContainers)
                {
                    if (container.Identifier.StartsWith("mru", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!SupportsMru(product))
                        {
                            continue;
                        }
                        // The container identifier becomes the sensor's context name, which later
                        // lets SaveMRUGeometry find the sensor.
                        var sensor = new MRUModelObject(container.Identifier, angleUnit);
                        if (!LoadSensor(sensor, container, translator))
                        {
                            // Stops at the first failure; sensors added before that stay in the
                            // list.
                            return false;
                        }
                    }
                    else if(container.Identifier.StartsWith("seapath", StringComparison.OrdinalIgnoreCase) && TaltezoProductUtils.IsVMS(product))
                    {
                        var sensor = new SeapathModelObject(container.Identifier);
                        if (!LoadSensor(sensor, container, translator))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (SupportsMru(product))
            {
                // We use the parent for ID and name
                var geom = geomContainer.Parent;

                // Non-VMS products get at most one sensor, built from the parent container.
                var sensor = new MRUModelObject(geom.Identifier, angleUnit);
                if (!LoadSensor(sensor, geom, translator))
                {
                    return false;
                }
            }
            // Also true when the product supports no MRU and nothing was loaded.
            return true;
        }

        private bool LoadSensor(IEquipmentSensorModelObject sensor, IStorageContainer subContainer, IReferencePointTranslator translator)
        {
            var success = true;
            // A failed Load returns false. A sensor that loads but is disabled is skipped and
            // still counts as success.
            if (sensor.Load(subContainer, translator))
            {
                if (!sensor.IsDisabled)
                {
                    // On a duplicate Id, an existing MRUModelObject is replaced by the new sensor,
                    // so the later container wins. Any other kind of existing entry, such as a
                    // seapath, is kept and false is returned.
                    if (_mruList.ContainsKey(sensor.Id))
                    {
                        if (_mruList[sensor.Id] is MRUModelObject)
                        {
                            _mruList.Remove(sensor.Id);
                        }
                        else // This will probably not happen, but in case..
                        {
                            success = false;
                        }
                    }
                    
                    if (success)
                    {
                        _mruList.Add(sensor.Id, sensor);
                    }
                }
            }
            else
            {
                success = false;
            }
            return success;
        }
        
        public bool SaveMRUGeometry(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // A null container makes the save fail without touching anything.
            if (container != null)
            {
                if(TaltezoProductUtils.IsVMS(product))
                {
                    foreach (var child in container.ChildContainers)
                    {
                        if (child.Identifier.StartsWith("mru", StringComparison.OrdinalIgnoreCase))
                        {
                            // This container also stores mrus for both HMS and MRC so if not supported, continue
                            if (!SupportsMru(product))
                            {
                                continue;
                            }
                            // A container with no matching sensor is skipped silently; only a
                            // failing Save returns false.
                            var sensor = SensorByContextName(child.Identifier);
                            if (sensor != null && !sensor.Save(child, translator))
                            {
                                return false;
                            }
                        }
                        else if (child.Identifier.StartsWith("seapath", StringComparison.OrdinalIgnoreCase) && TaltezoProductUtils.IsVMS(product))
                        {
                            var sensor = SensorByContextName(child.Identifier);
                            if (sensor != null && !sensor.Save(child, translator))
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (SupportsMru(product))
                {
                    // Mirrors the load path: the parent container holds the single sensor.
                    var geom = container.Parent;

                    var sensor = SensorByContextName(geom.Identifier);
                    if (sensor != null && !sensor.Save(geom, translator))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        private IEquipmentSensorModelObject SensorByContextName(string contextName)
        {
            // The match ignores case; if several sensors share a context name, the first in
            // enumeration order is used.
            return MRUList.Values.FirstOrDefault(candidate => 
                string.Equals(candidate.ContextName, contextName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Updates only the in-memory entry. The id must already exist, or the dictionary indexer
        /// throws KeyNotFoundException. MountingAngle is applied only to MRUModelObject entries.
        /// </summary>
        public void SaveMRUGeometry(int id, string name, PointF3D location,
            SizeF3D size, EulerAngles mountingAngle, float direction)
        {
            _mruList[id].Name = name;
            _mruList[id].Location = location;
            _mruList[id].Size = size;
            if (_mruList[id] is MRUModelObject)
            {
                ((MRUModelObject) _mruList[id]).MountingAngle = mountingAngle;
            }
            _mruList[id].Direction = direction;
        }

        /// <summary>
        /// Gets the type of the MRU list.
        /// </summary>
        /// <value>The MRU type list.</value>
        public Dictionary<int, MruProperties> MRUTypeList
        {
            get
            {
                return _mruTypeList;
            }
        }

        /// <summary>
        /// Saves the type of the MRU.
        /// </summary>
        /// <param name="storageContainer">The storage container.</param>
        public void SaveMRUType(IStorageContainer storageContainer)
        {
            // A plain Exception is thrown here because the Id fallback below needs at least one
            // sensor.
            if (_mruList.Count == 0)
            {
                throw new Exception("_mruList is empty. This indicates a software error, not a configuration problem!");
            }
            foreach (IStorageContainer container in storageContainer.ChildContainers)
            {
                if (container.Identifier.StartsWith("MRU", StringComparison.OrdinalIgnoreCase))
                {
                    MruProperties mruProperties = null;

                    bool b = false;
                    // A missing "ID" value falls back to the first sensor's Id; the success flag
                    // is not checked.
                    int id = container.GetInteger("ID",_mruList.Values.First().Id,out b);

                    // Properties are written only for Ids that LoadMRUType has already stored.
                    if(_mruTypeList.ContainsKey(id))
                    {
                        mruProperties = _mruTypeList[id];
                        mruProperties.Save(container, null);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Loads the type of the MRU.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns><c>true</c> if loaded , <c>false</c> otherwise</returns>
        public bool LoadMRUType(IStorageContainer container)
        {
            if (_mruList.Count == 0)
            {
                throw new Exception("_mruList is empty. This indicates a software error, not a configuration problem!");
            }

            // True when at least one child identifier starts with "MRU", whether or not its
            // properties loaded cleanly.
            var loadedMru = false;

            foreach (IStorageContainer childContainer in container.ChildContainers)
            {
                if (childContainer.Identifier.StartsWith("MRU", StringComparison.OrdinalIgnoreCase))
                {
                    bool b = false;
                    int id = childContainer.GetInteger("ID", _mruList.Values.First().Id, out b);

                    var properties = new MruProperties();
                    var message = "";
                    // The Load result and message are not checked; the properties are stored
                    // either way.
                    properties.Load(childContainer, null, out message);
                    // Adds the entry or replaces it, so the last container with a given Id wins.
                    if (!_mruTypeList.ContainsKey(id))
                    {
                        _mruTypeList.Add(id, properties);
                    }
                    else
                    {
                        _mruTypeList[id] = properties;
                    }
                    loadedMru = true;
                }
            }
            return loadedMru;
        }

        public IEquipmentSensorModelObject SensorById(int identifier)
        {
            // Returns null for an unknown Id instead of throwing.
            if (_mruList.ContainsKey(identifier))
            {
                return _mruList[identifier];
            }
            return null;
        }

        public PointF3D CalculateArmToReferencePoint(PointF3D location)
        {
            // Location minus the navigation reference point's location; Empty when there is no
            // reference point.
            if (NavReferencePoint != null)
            {
                return (location - NavReferencePoint.Location);
            }
            return PointF3D.Empty;
        }

        public PointF3D CalculateMruArmToReferencePoint()
        {
            var mru = FirstMru;
            // The subtraction runs the other way from CalculateArmToReferencePoint: reference
            // point minus the first MRU's location. Empty when there is no MRU or no reference
            // point.
            if (mru != null && NavReferencePoint != null)
            {
                return (NavReferencePoint.Location - mru.Location);
            }
            return PointF3D.Empty;
        }

        #endregion IMRUGeometryModel Members

        #region Utils

        /// <summary>
        /// Converts an IMUType to an invariant string.
        /// </summary>
        /// <param name="type">The IMUType.</param>
        /// <returns>An invariant string.</returns>
        public static string IMUTypeToString(IMUType type)
        {
            // Writes the enum's underlying integer, not its name, formatted with the framework
            // culture.
            return Convert.ToInt32(type).ToString(ENFormat.FrameworkCulture);
        }

        /// <summary>
        /// Converts an IMUType to a friendly string.
        /// </summary>
        /// <param name="type">The IMUType.</param>
        /// <returns>a friendly string.</returns>
        public static string IMUTypeToFriendlyString(IMUType type)
        {
            // Only the two MRU types have friendly names; every other value, including Unknown,
            // maps to "Unknown".
            switch (type)
            {
                case IMUType.MRU_5P:
                    return "MRU 5+";
                case IMUType.MRU_5:
                    return "MRU 5";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Parses an IMUType from a string.
        /// </summary>
        /// <param name="s">The string.</param>
        /// <returns>a representation of <paramref name="s"/>.</returns>
        public static IMUType ParseIMUType(string s)
        {
            int intValue;
            // Integer text is tried first, and any integer is cast even if no enum member has that
            // value. Example: "7" yields (IMUType)7.
            if (int.TryParse(s, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out intValue))
            {
                return (IMUType)intValue;
            }

            // Otherwise the enum name or the friendly name is matched, ignoring case. Example:
            // "mru 5+" yields MRU_5P.
            foreach (var type in Enum.GetValues(typeof(IMUType)))
            {
                if (s.Equals(type.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return (IMUType)type;
                }
                else if (s.Equals(IMUTypeToFriendlyString((IMUType)type), StringComparison.OrdinalIgnoreCase))
                {
                    return (IMUType)type;
                }
            }
            
            // Text matching neither form yields Unknown.
            return IMUType.Unknown;
        }

        #endregion Utils

        #region Support functions

        private static bool SupportsMru(TaltezoProduct product)
        {
            // True if any one of the four product checks passes, so every VMS product counts as
            // supporting MRU.
            return TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) ||
                TaltezoProductUtils.SupportsIMU(product) || TaltezoProductUtils.IsMrc(product);
        }

        #endregion Support functions
    }
}
