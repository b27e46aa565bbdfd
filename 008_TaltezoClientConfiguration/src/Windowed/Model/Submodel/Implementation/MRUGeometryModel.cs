/*
 * Collects a vessel's motion sensors into a dictionary keyed by sensor Id: MRUs, and for VMM
 * products also Seapath units. Sensors are loaded from and saved to storage containers in a layout
 * that depends on the product. VMM and HMS products keep each sensor in its own child container of
 * the geometry container, matched by identifier prefix; other MRU-capable products keep a single
 * MRU in the geometry container's parent. For saving, a sensor is found again by matching its
 * context name to the container identifier. A second dictionary holds MRU type properties keyed by
 * the ID stored in each MRU container; LoadMRUType and SaveMRUType need sensors loaded first,
 * because they use the first sensor's Id as the default ID.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation {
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

    /// <summary>
    /// This class is used to edit MRU geometry.
    /// Supported MRU-types:
    /// 
    /// * MRUInteg(standard), MRU(standard), IntEgnite, MRU5(HTC), HTC(VMM), IMU 
    ///    MRU
    /// * Seapath
    ///
    /// Example of device hierarchi:
    /// referencePoint(4)
    ///       |
    ///      mru X
    /// </summary>
    public class MRUGeometryModel : BaseVesselModel, IMRUGeometryModel {

        /// <summary>
        /// Only sensors that loaded successfully and are not disabled are added here.
        /// </summary>
        private Dictionary< int, IEquipmentSensorModelObject > _mruList = new Dictionary< int, IEquipmentSensorModelObject >();
        /// <summary>
        /// Filled only by LoadMRUType, keyed by the ID read from each MRU container.
        /// </summary>
        private Dictionary< int, MruProperties > _mruTypeList = new Dictionary< int, MruProperties >();  // Stores the mru types for each mru
            
        /// <summary>
        /// Initializes a new instance of the MRUGeometryModel.
        /// </summary>
        /// <param name="p">A TaltezoProduct</param>
        public MRUGeometryModel( TaltezoProduct p ) : base( p ) { }

        /// <summary>
        /// Exposes the live dictionary, so callers can change the sensor set directly.
        /// </summary>
        public Dictionary<int, IEquipmentSensorModelObject> MRUList {
            get { return _mruList; }
        }

        public override IEquipmentModelObject FirstMru {
            // Whichever sensor the dictionary enumerates first, or null when none has been loaded.
            get { return _mruList.Values.FirstOrDefault(); }
		}
		
		/// <summary>
		/// Always succeeds without loading anything; sensors come from LoadMRUGeometry.
		/// </summary>
		public override Boolean LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator) {
			return true; // Not used when using this interface
		}

		public override void Clear() {
			base.Clear();
			// The MRU type dictionary is not cleared here.
			_mruList.Clear();
		}

        /// <summary>
        /// <see cref="IMRUGeometryModel.LoadMRUGeometry"/>
        /// </summary>
        public Boolean LoadMRUGeometry( IStorageContainer geomContainer, AngleUnit angleUnit, IReferencePointTranslator translator, TaltezoProduct product ) {
            // Nothing is cleared before loading, so sensors already in the list stay unless a new
            // sensor with the same Id replaces them.
            if( TaltezoProductUtils.IsVMM( product ) || TaltezoProductUtils.IsHMS( product )) {
                foreach( IStorageContainer container in geomContainer.ChildContainers ) {
                    // MRU
                    if( container.Identifier.StartsWith( "mru", StringComparison.OrdinalIgnoreCase )) {
                        if( !SupportsMru( product )) {
                            continue;
                        }
                        MRUModelObject mru = new MRUModelObject( container.Identifier, angleUnit, true );
                        if( !LoadSensor( mru, container, translator )) {
                            // The first sensor that fails stops the load, and sensors added before
                            // it stay in the list.
                            return false;
                        }
                    }
                    // Seapath
                    else if( container.Identifier.StartsWith( "seapath", StringComparison.OrdinalIgnoreCase ) && TaltezoProductUtils.IsVMM( product )) {
                        // Seapath units are loaded only for VMM products; an HMS product skips
                        // these containers.
                        SeapathModelObject seapath = new SeapathModelObject( container.Identifier );
                        if( !LoadSensor( seapath, container, translator )) {
                            return false;
                        }
                    }
                }
            }
            // MRC/MCU/AD(DBX)/MPdK1
            else if( SupportsMru( product )) {
                // For these products the single MRU lives in the geometry container's parent,
                // whose identifier is passed to the sensor. Products that are none of these load
                // nothing and still return true.
                IStorageContainer geomPParent = geomContainer.Parent;
                MRUModelObject mru = new MRUModelObject( geomPParent.Identifier, angleUnit );
                if( !LoadSensor( mru, geomPParent, translator )) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Load a sensor/mru.
        /// </summary>
        /// <param name="sensor">The sesnor.</param>
        /// <param name="subContainer">The subcontainer holding the sensor.</param>
        /// <param name="translator">The translator to be used.</param>
        /// <returns>True if the load was successfull.</returns>
        private Boolean LoadSensor( IEquipmentSensorModelObject sensor, IStorageContainer subContainer, IReferencePointTranslator translator ) {
            Boolean ok = true;
            // A failed Load makes the whole call fail, while a disabled sensor counts as success
            // but is not stored.
            if( sensor.Load( subContainer, translator )) {
                if( !sensor.IsDisabled ) {
                    // On an Id clash an existing MRU is replaced by the new sensor, but an
                    // existing Seapath entry is kept and the call fails. Example: loading an MRU
                    // with Id 3 after a Seapath with Id 3 returns false, and the MRU is not added.
                    if( _mruList.ContainsKey( sensor.Id )) {
                        if( _mruList[ sensor.Id ] is MRUModelObject ) {
                            _mruList.Remove( sensor.Id );
                        }
                        else {
                            ok = false;
                        }
                    }
                    if( ok ) {
                        _mruList.Add( sensor.Id, sensor );
                    }
                }
            }
            else {
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// <see cref="IMRUGeometryModel.SaveMRUGeometry(IStorageContainer, IReferencePointTranslator, TaltezoProduct)"/>
        /// </summary>
        public Boolean SaveMRUGeometry( IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product ) {
            // A null container fails; otherwise containers whose sensor is not found are skipped
            // and still count as success.
            if( container != null ) {
                // Only VMM and HMS walk the child containers here. Every other product that supports an
                // MRU writes one sensor to the parent container.
                if( TaltezoProductUtils.IsVMM( product ) || TaltezoProductUtils.IsHMS( product )) {
                    foreach( IStorageContainer sC in container.ChildContainers ) {
                        // MRUs
                        if( sC.Identifier.StartsWith( "mru", StringComparison.OrdinalIgnoreCase )) {
                            if( !SupportsMru( product )) {
                                continue;
                            }
                            IEquipmentModelObject sensor = SensorByContextName( sC.Identifier );
                            // The first failed save stops the walk and returns false; containers
                            // handled earlier keep what was written to them.
                            if( sensor != null && !sensor.Save( sC, translator )) {
                                return false;
                            }
                        }
                        // Seapath
                        else if( sC.Identifier.StartsWith( "seapath", StringComparison.OrdinalIgnoreCase ) && TaltezoProductUtils.IsVMM( product )) {
                            IEquipmentModelObject sensor = SensorByContextName( sC.Identifier );
                            if( sensor != null && !sensor.Save( sC, translator )) {
                                return false;
                            }
                        }
                    }
                }
                // MRC/MCU
                else if( SupportsMru( product )) {
                    // Mirrors the load path: the single MRU is looked up by the parent's
                    // identifier and written back to the parent.
                    IStorageContainer geomContainerParent = container.Parent;
                    IEquipmentModelObject sensor = SensorByContextName( geomContainerParent.Identifier );
                    if( sensor != null && !sensor.Save( geomContainerParent, translator )) {
                        return false;
                    }
                }
            }
            else {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds a sensor/mru model indexed by it's context name.
        /// </summary>
        /// <param name="contextName">The context name to be used.</param>
        /// <returns>A IEquipmentModelSensor is found, null otherwise.</returns>
        private IEquipmentSensorModelObject SensorByContextName( String contextName ) {
            // Context names are compared ignoring case, and the first match wins.
            return MRUList.Values.FirstOrDefault( candidate => String.Equals( candidate.ContextName, contextName, StringComparison.OrdinalIgnoreCase ));
        }

        /// <summary>
        /// <see cref="IMRUGeometryModel.SaveMRUGeometry(int, string, PointF3D, SizeF3D, EulerAngles, float)"/>
        /// </summary>
        public void SaveMRUGeometry( int id, String name, PointF3D location, SizeF3D size, EulerAngles mountingAngle, Single direction ) {
            // The id must already be a key in the list, because the dictionary indexer throws for
            // an unknown id.
            _mruList[ id ].Name     = name;
            _mruList[ id ].Location = location;
            _mruList[ id ].Size     = size;
            // Only MRU objects carry a mounting angle; for a Seapath the angle argument is
            // dropped.
            if( _mruList[ id ] is MRUModelObject ) {
                (( MRUModelObject )_mruList[ id ]).MountingAngle = mountingAngle;
            }
            _mruList[ id ].Direction = direction;
        }

        /// <summary>
        /// <see cref="IMRUGeometryModel.MRUTypeList"/>
        /// </summary>
        public Dictionary<int, MruProperties> MRUTypeList {
            get { return _mruTypeList; }
        }

        /// <summary>
        /// <see cref="IMRUGeometryModel.SaveMRUType"/>
        /// </summary>
        public void SaveMRUType( IStorageContainer storageContainer ) {
            // The default ID below comes from the first sensor, so this must run after a geometry
            // load that stored at least one sensor.
            if( _mruList.Count == 0 ) {
                throw new Exception( "_mruList is empty. This indicates a software error, not a configuration problem!" );
            }
            foreach( IStorageContainer subCont in storageContainer.ChildContainers ) {
                if( subCont.Identifier.StartsWith( "MRU", StringComparison.OrdinalIgnoreCase )) {
                    MruProperties properties = null;
                    Boolean getIdOk = false;
                    // Containers without an ID fall back to the first sensor's Id; the read
                    // success flag is not checked.
                    Int32 objectId = subCont.GetInteger( "ID", _mruList.Values.First().Id, out getIdOk );
                    // Containers whose ID has no loaded type properties are left unchanged.
                    if( _mruTypeList.ContainsKey( objectId )) {
                        properties = _mruTypeList[ objectId ];
                        properties.Save( subCont, null ); // No translator used
                    }
                }
            }
        }
        /// <summary>
        /// <see cref="IMRUGeometryModel.LoadMRUType"/>
        /// </summary>
        public Boolean LoadMRUType( IStorageContainer container ) {
            // Without loaded sensors there is no default ID, so the method returns false without
            // reading anything.
            if( _mruList.Count > 0 ) {
                Boolean ok = false;
                foreach( IStorageContainer subCont in container.ChildContainers ) {
                    if( subCont.Identifier.StartsWith( "MRU", StringComparison.OrdinalIgnoreCase )) {
                        Boolean getIdOk = false;
                        Int32 objectId = subCont.GetInteger( "ID", _mruList.Values.First().Id, out getIdOk );
                        MruProperties properties = new MruProperties();
                        String errors = "";
                        // Any errors reported by Load are discarded, and the properties are stored
                        // whatever they contain.
                        properties.Load( subCont, null, out errors ); // No translator used
                        // A later container with the same ID replaces the earlier entry. For
                        // example, two MRU containers that both lack an ID both map to the first
                        // sensor's Id, and the second one wins.
                        if( !_mruTypeList.ContainsKey( objectId )) {
                            _mruTypeList.Add( objectId, properties );
                        }
                        else {
                            _mruTypeList[ objectId ] = properties;
                        }
                        // Becomes true once at least one container whose identifier starts with
                        // MRU has been read.
                        ok = true;
                    }
                }
                return ok;
            }
            return false;
        }

        /// <summary>
        /// <see cref="IMRUGeometryModel.SensorById"/>
        /// </summary>
        public IEquipmentSensorModelObject SensorById( Int32 identifier ) {
            // Returns null rather than throwing for an unknown identifier.
            return _mruList.ContainsKey( identifier ) ? _mruList[ identifier ] : null;
        }

        /// <summary>
        /// <see cref="IMRUGeometryModel.CalculateArmToReferencePoint"/>
        /// </summary>
        public PointF3D CalculateArmToReferencePoint( PointF3D location ) {
            // Subtracts the reference point from the given location; with no reference point set,
            // the result is PointF3D.Empty.
            return NavReferencePoint == null ? PointF3D.Empty : ( location - NavReferencePoint.Location );
        }

        /// <summary>
        /// <see cref="IMRUGeometryModel.CalculateMruArmToReferencePoint"/>
        /// </summary>
        public PointF3D CalculateMruArmToReferencePoint() {
            IEquipmentModelObject mruObject = FirstMru;
            // The operands are in the opposite order to CalculateArmToReferencePoint: reference
            // point minus the first sensor's location. Empty is returned when either the sensor or
            // the reference point is absent.
            return mruObject != null && NavReferencePoint != null ? NavReferencePoint.Location - mruObject.Location : PointF3D.Empty;
        }

        /// <summary>
        /// Converts an IMU type to its numeric string.
        /// </summary>
        [Obsolete( "Use 'Taltezo.HmiLib.VesselShape.Common.ImuTypeHelper' instead", true )]
        public static String IMUTypeToString( Taltezo.HmiLib.VesselShape.Common.IMUType type ) {
            // Maps MRU5 to 1, MRU5P to 8 and MRU5V to 9, and every other type to an empty string.
            // The Obsolete attribute is marked as an error, so any call to this method fails to
            // compile.
            switch( type ) {
                case HmiLib.VesselShape.Common.IMUType.MRU5:
                    return "1";
                case HmiLib.VesselShape.Common.IMUType.MRU5V:
                    return "9";
                case HmiLib.VesselShape.Common.IMUType.MRU5P:
                    return "8";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Converts an IMU type to a friendly string.
        /// </summary>
        [Obsolete( "Use 'Taltezo.HmiLib.VesselShape.Common.ImuTypeHelper' instead", true )]
        public static String IMUTypeToFriendlyString( Taltezo.HmiLib.VesselShape.Common.IMUType type ) {
            // Gives display names for the same three types, with Unknown for any other; calls to
            // it are also compile errors.
            switch( type ) {
                case HmiLib.VesselShape.Common.IMUType.MRU5:
                    return "MRU 5";
                case HmiLib.VesselShape.Common.IMUType.MRU5V:
                    return "MRU 5.V";
                case HmiLib.VesselShape.Common.IMUType.MRU5P:
                    return "MRU 5+";
                default:
                    return "Unknown";
            }
        }
        /// <summary>
        /// Parses an IMU type from a numeric or named string.
        /// </summary>
        [Obsolete( "Use 'Taltezo.HmiLib.VesselShape.Common.ImuTypeHelper' instead", true )]
        public static HmiLib.VesselShape.Common.IMUType ParseIMUType( String s ) {
            // First, try and parse it as an integer
            int i;
            // Integers are parsed with the culture from ENFormat, and the codes 1, 8 and 9 are
            // checked first.
            if( Int32.TryParse( s, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out i ))
            {
                switch( i )
                {
                    case ( int )9:
                        return Taltezo.HmiLib.VesselShape.Common.IMUType.MRU5V;
                    case ( int )8:
                        return Taltezo.HmiLib.VesselShape.Common.IMUType.MRU5P;
                    case ( int )1:
                        return Taltezo.HmiLib.VesselShape.Common.IMUType.MRU5;
                    // Duplicate case labels do not compile, so these enum values differ
                    // numerically from 1, 8 and 9. A raw enum number is therefore also accepted
                    // and cast straight back, and any other number yields type 0.
                    case ( int )Taltezo.HmiLib.VesselShape.Common.IMUType.MRU5:
                    case ( int )Taltezo.HmiLib.VesselShape.Common.IMUType.Hipap:
                    case ( int )HmiLib.VesselShape.Common.IMUType.MRU5R:
                    case ( int )HmiLib.VesselShape.Common.IMUType.MRU5P:
                    case ( int )HmiLib.VesselShape.Common.IMUType.MRU5V:
                        return ( Taltezo.HmiLib.VesselShape.Common.IMUType )i;
                    default:
                    {
                        return ( Taltezo.HmiLib.VesselShape.Common.IMUType )0; // No type
						}
                }
            }
            // Else, search for type across the different strings (old and new)
            foreach( HmiLib.VesselShape.Common.IMUType type in Enum.GetValues( typeof( HmiLib.VesselShape.Common.IMUType )))
            {
                // Text that is not an integer is matched, ignoring case, against each enum name
                // and then its old-style friendly string. The first match in enum order is
                // returned, and no match gives type 0.
                if( s.Equals(type.ToString(), StringComparison.OrdinalIgnoreCase )) {
                    return type;
                }
                if( s.Equals(ImuTypeHelper.ImuTypeToFriendlyStringOldStyle(type), StringComparison.OrdinalIgnoreCase )) {
                    return type;
                }
            }
            return ( Taltezo.HmiLib.VesselShape.Common.IMUType )0; // If nothing is found, return no type
        }

        private static Boolean SupportsMru( TaltezoProduct product ) {
            // True for VMM, HMS, MRC and any product that supports an IMU; this decides whether
            // MRU containers are loaded or saved at all.
            return TaltezoProductUtils.IsVMM( product ) || TaltezoProductUtils.IsHMS( product ) || TaltezoProductUtils.SupportsIMU( product ) || TaltezoProductUtils.IsMrc( product );
        }
    }
}
