/*
 * Holds one vessel's configuration in memory: the vessel geometry object, a navigation reference
 * point, a first MRU, and three dictionaries keyed by object Id for monitoring points, sensors and
 * equipment. The Load methods walk the child containers of a storage container and create a typed
 * model object for each. Each object loads itself through an IReferencePointTranslator and is then
 * added to its dictionary. CreateNrpTranslator builds that translator from FirstMru or
 * NavReferencePoint and returns null until the one it needs is set. The vessel image source and
 * connection settings are read and written by raising PrismObjectRequestEvent, whose handler
 * answers through the event args' Data. Deleted equipment and monitoring points stay in the
 * dictionaries as Deleted* wrapper objects, and the add methods treat such a wrapper as a free
 * slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public abstract class BaseVesselModel : IBaseVesselModel, IVesselEditorModel
    {
        #region Protected members

        /// <summary>
        /// Backing field for Vessel. It is null until it is assigned or until the Vessel getter
        /// creates a default. While it is null, the dimension and offset properties return 0 or the
        /// default point and ignore writes.
        /// </summary>
        private IVesselModelObject _vesselModel;
        private IEquipmentModelObject _navigationReferencePoint;
        private IEquipmentModelObject _firstMru;
        /// <summary>
        /// Keyed by each point's Id. An entry may be a DeletedMonitoringPointModelObject, and
        /// AddNewMonitoringPoint is allowed to replace it.
        /// </summary>
        private Dictionary<int, IMonitoringPointModelObject> _monitoringPointList;
        /// <summary>
        /// Only LoadSensors adds to this, and only sensors that are not disabled. Entries are never
        /// removed except by Clear.
        /// </summary>
        private IDictionary<int, IEquipmentModelObject> _sensors;
        /// <summary>
        /// DeleteEquipment does not remove entries; it swaps in a DeletedEquipmentModelObject
        /// wrapper. EquipmentList and EquipmentById therefore still see deleted items.
        /// </summary>
        private Dictionary<int, IEquipmentModelObject> _equipment;
        /// <summary>
        /// Source of the vessel illustration. It is filled through the out parameter in
        /// LoadVesselGeometry, from the handler's reply in the VesselShape setter, or directly
        /// through VesselShapeSource.
        /// </summary>
        private IExternalSource _externalSource;

        #endregion

        #region Events

        /// <summary>
        /// Raised synchronously with a named request. Callers read args.Data back after the raise
        /// returns, so a handler supplies a value by setting Data on the same args object.
        /// </summary>
        public event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the BaseVesselModel class
        /// </summary>
        public BaseVesselModel()
        {
            // Created up front so that the list properties and the add methods work before any
            // load has run.
            _monitoringPointList = new Dictionary<int, IMonitoringPointModelObject>();
            _sensors = new Dictionary<int, IEquipmentModelObject>();
            _equipment = new Dictionary<int, IEquipmentModelObject>();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets/sets the length overall in meters disgregarding true length of mesh model of vessel
        /// </summary>
        /// 
        public float LOA
        {
            get
            {
                // Reads the field, not the Vessel property, so asking for LOA with no vessel
                // returns 0 and does not create a default vessel.
                if (_vesselModel != null)
                {
                    return _vesselModel.LOA;
                }

                return 0;
            }
            set
            {
                if (_vesselModel != null)
                {
                    // When no vessel exists the value is silently dropped. Assign Vessel or load
                    // the geometry first.
                    _vesselModel.LOA = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the beam in meters disgregarding true length of mesh model of vessel
        /// </summary>
        public float Beam
        {
            get
            {
                // Same rule as LOA: returns 0 without creating a default vessel.
                if (_vesselModel != null)
                {
                    return _vesselModel.Beam;
                }

                return 0;
            }
            set
            {
                if (_vesselModel != null)
                {
                    // Dropped silently when no vessel exists.
                    _vesselModel.Beam = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the height in meters disgregarding true length of mesh model of vessel
        /// </summary>
        public float Height
        {
            get
            {
                // Returns 0 with no vessel and does not create one.
                if (_vesselModel != null)
                {
                    return _vesselModel.Height;
                }

                return 0;
            }
            set
            {
                if (_vesselModel != null)
                {
                    // Dropped silently when no vessel exists.
                    _vesselModel.Height = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the vessel model offset
        /// </summary>
        public PointF3D VesselModelOffset
        {
            get
            {
                if (_vesselModel != null)
                {
                    // Returns PointF3D.Default when no vessel exists, again without creating one.
                    return _vesselModel.VesselModelOffset;
                }

                return PointF3D.Default;
            }
            set
            {
                if (_vesselModel != null)
                {
                    // Dropped silently when no vessel exists.
                    _vesselModel.VesselModelOffset = value;
                }
            }
        }

        public ReferencePoint ReferencePoint
        {
            // Builds a new read-only point on every read, with the default position and
            // orientation and the name "Origin". Callers never share an instance and cannot move
            // the origin.
            get { return new ReadOnlyReferencePoint(PointF3D.Default, "Origin", RefPointOrientation.Default); }
        }

        /// <summary>
        /// Gets the monitoring points
        /// </summary>
        public ICollection<IMonitoringPointModelObject> MonitoringPointList
        {
            get
            {
                // Returns the dictionary's live value view, including deleted wrappers. It
                // reflects later adds and removals, and calling Add on it throws
                // NotSupportedException.
                return _monitoringPointList.Values;
            }
        }

        /// <summary>
        /// Gets the sensors
        /// </summary>
        public ICollection<IEquipmentModelObject> SensorList
        {
            get
            {
                // Live view of the loaded sensors; it only changes through LoadSensors or Clear.
                return _sensors.Values;
            }
        }

        /// <summary>
        /// Gets the equipment
        /// </summary>
        public ICollection<IEquipmentModelObject> EquipmentList
        {
            get
            {
                // Live view of the equipment, including DeletedEquipmentModelObject wrappers.
                return _equipment.Values;
            }
        }

        /// <summary>
        /// Gets/sets the vessel model object
        /// </summary>
        public IVesselModelObject Vessel
        {
            get
            {
                if (_vesselModel == null)
                {
                    // Lazy default, so Vessel never returns null. After Clear, or after the setter
                    // is given null, the next read makes a fresh DefaultVesselModelObject.
                    _vesselModel = new DefaultVesselModelObject();
                }

                return _vesselModel;
            }
            set
            {
                _vesselModel = value;
            }
        }

        /// <summary>
        /// Gets/sets the vessel navigation reference point
        /// </summary>
        public virtual IEquipmentModelObject NavReferencePoint
        {
            get
            {
                return _navigationReferencePoint;
            }
            set
            {
                _navigationReferencePoint = value;
            }
        }

        /// <summary>
        /// Gets/sets the vessel first MRU point
        /// </summary>
        public virtual IEquipmentModelObject FirstMru
        {
            get
            {
                return _firstMru;
            }
            set
            {
                _firstMru = value;
            }
        }

        /// <summary>
        /// Gets/sets the vessel shape specification
        /// </summary>
        public IVesselShapeSpecification VesselShape
        {
            get
            {
                // Goes through Vessel, so reading the shape creates a default vessel when none
                // exists.
                return Vessel.VesselSpecification;
            }
            set
            {
                // The specification is stored before any event is raised, so it changes even when
                // no handler is attached. In that case _externalSource keeps its old value.
                Vessel.VesselSpecification = value;

                if (PrismObjectRequestEvent != null)
                {
                    // The request starts from the currently stored source under the name
                    // "Vessel.Img" and is turned into a write.
                    PrismObjectEventArgs args = new PrismObjectEventArgs("Vessel.Img", _externalSource);
                    args.AccessMode = PrismObjectEventArgs.Access.Write;

                    // http://stackoverflow.com/questions/3417570/pattern-matching-in-c-sharp
                    //
                    if (value is ImageBasedVesselShapeSpecification)
                    {
                        // Image-based and text-based specifications ask the handler to store their
                        // own external source.
                        args.Data = ((ImageBasedVesselShapeSpecification) value).ExternalSource;
                    }
                    else if (value is TextBasedVesselShapeSpecification)
                    {
                        args.Data = ((TextBasedVesselShapeSpecification) value).ExternalSource;
                    }
                    else
                    {
                        // Any other specification, including null, turns the request into a delete
                        // with no data.
                        args.AccessMode = PrismObjectEventArgs.Access.Delete;
                        args.Data = null;
                    }

                    args.Updated = true;
                    // Updated is set before raising, so the handler receives the request already
                    // marked as changed.
                    PrismObjectRequestEvent(this, args);
                    // Whatever the handler leaves in Data becomes the stored source. A delete
                    // therefore clears it unless the handler puts something back, and a value that
                    // is not an IExternalSource also gives null.
                    _externalSource = args.Data as IExternalSource;
                }
            }
        }

        /// <summary>
        /// Gets/sets the vessel external source
        /// </summary>
        public IExternalSource VesselShapeSource
        {
            get { return _externalSource; }
            set { _externalSource = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads monitoring points
        /// </summary>
        /// <param name="container">the container</param>
        /// <param name="translator">the translator</param>
        /// <param name="product">the product</param>
        /// <returns>true if all monitoring points were loaded</returns>
        public bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // A failing child clears this flag, but the loop goes on, so later points still load.
            bool loaded = true;

            // One empty definition map is shared by every point loaded in this call and passed to
            // each Load.
            IDictionary<string, ISensorModelObject> sensorDefinitions = new Dictionary<string, ISensorModelObject>(0);

            foreach (IStorageContainer childContainer in container.ChildContainers)
            {
                // Children marked for deletion are skipped entirely. They are neither loaded nor
                // counted as failures.
                if (!childContainer.MarkedForDeletion)
                {
                    IMonitoringPointModelObject monitoringPoint = new MonitoringPointModelObject(childContainer.Identifier);

                    if (monitoringPoint.Load(childContainer, translator, sensorDefinitions, true))
                    {
                        // Monitoring point are only reported imported if it's valid. In VMS/HMS deleted monitoring points don't
                        // have a valid type attached.
                        //                      
                        if (TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) || monitoringPoint.IsValid)
                        {
                            // When TaltezoProductUtils.IsVMS or IsHMS holds, every point that
                            // loads is added, even one that is not valid. Otherwise only points
                            // with IsValid are added. A rejected point, or one whose Id is already
                            // live, is dropped without clearing the result.
                            AddNewMonitoringPoint(monitoringPoint);
                        }
                    }
                    else
                    {
                        // Only a failed Load marks the call as failed.
                        loaded = false;
                    }
                }
            }

            return loaded;
        }

        /// <summary>
        /// LoadSensors
        /// </summary>
        /// <param name="container">the container</param>
        /// <param name="translator">the translator</param>
        /// <returns>true if all sensors loaded</returns>
        public bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator)
        {
            // Unlike the other loaders, this does not check MarkedForDeletion.
            foreach (IStorageContainer childContainer in container.ChildContainers)
            {
                IEquipmentModelObject modelObject = null;

                // FilterSensor returns false on a match, so each negated test means "the
                // identifier starts with this prefix", ignoring case. "MRU1" and "mru.2" both
                // become MRU objects. Because the tests run in order, the first matching prefix
                // decides.
                if (!FilterSensor(childContainer.Identifier, "mru"))
                {
                    modelObject = new MRUModelObject(childContainer.Identifier);
                }
                else if (!FilterSensor(childContainer.Identifier, "gnss"))
                {
                    modelObject = new GnssAntennaModelObject(childContainer.Identifier);
                }
                else if (!FilterSensor(childContainer.Identifier, "seapath"))
                {
                    modelObject = new SeapathModelObject(childContainer.Identifier);
                }
                else if (!FilterSensor(childContainer.Identifier, "nidaq"))
                {
                    // These have to be in drawn from a definition
                    //
                    modelObject = null;
                }

                // Identifiers starting with "nidaq", or with no known prefix, leave modelObject
                // null and are skipped without failing.
                if (modelObject != null)
                {
                    if (modelObject.Load(childContainer, translator))
                    {
                        if (!modelObject.IsDisabled)
                        {
                            // A disabled sensor is loaded but not kept. Dictionary.Add throws
                            // ArgumentException if two kept sensors share an Id, including sensors
                            // left from an earlier call.
                            _sensors.Add(modelObject.Id, modelObject);
                        }
                    }
                    else
                    {
                        // The first failed sensor stops the walk at once. Sensors already added in
                        // this call stay in _sensors.
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when candidate does not start with filter (ignoring case), meaning the
        /// candidate is filtered out. A null candidate throws.
        /// </summary>
        private static bool FilterSensor(string candidate, string filter)
        {
            bool filteredOut = true;

            if (candidate.StartsWith(filter, StringComparison.OrdinalIgnoreCase))
            {
                filteredOut = false;
            }

            return filteredOut;
        }

        /// <summary>
        /// Loads additional equipment
        /// </summary>
        /// <param name="container">the container</param>
        /// <param name="translator">the translator</param>
        /// <param name="product">the product</param>
        /// <returns>true if additional equipment loaded</returns>
        public bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            bool loaded = true;

            // The pattern is anchored and case-sensitive, and it mirrors CreateEquipmentName.
            // IsVMS or IsHMS products expect names like "Equipment.3", others names like
            // "Equipment3". A name such as "Equipment3a" or "equipment3" is skipped without
            // failing.
            string regex = TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) ? "^Equipment\\.\\d+$" : "^Equipment\\d+$";

            // A null container returns true with nothing loaded.
            if (container != null)
            {
                IEquipmentModelObject modelObject = null;

                foreach (IStorageContainer childContainer in container.ChildContainers)
                {
                    if (!childContainer.MarkedForDeletion)
                    {
                        if (Regex.IsMatch(childContainer.Identifier, regex))
                        {
                            // The equipment kind is stored as the name of an EquipmentType member.
                            string type = childContainer.GetString("Type");

                            try
                            {
                                // Enum.Parse is case-sensitive here. An unknown or empty name
                                // throws ArgumentException, and a null name throws
                                // ArgumentNullException, which derives from it. Both are caught
                                // below.
                                EquipmentType internType = (EquipmentType)Enum.Parse(typeof(EquipmentType), type);

                                // The factory may return null. Such a child is skipped and leaves
                                // the result unchanged.
                                modelObject = EquipmentModelObjectFactory.CreateEquipment(internType, childContainer.Identifier);

                                if (modelObject != null)
                                {
                                    if (modelObject.Load(childContainer, translator))
                                    {
                                        // AddNewEquipment returns false when a live item already
                                        // holds the Id. The &= keeps any earlier failure.
                                        loaded &= AddNewEquipment(modelObject);
                                    }
                                    else
                                    {
                                        loaded = false;
                                    }
                                }
                            }
                            catch (ArgumentException)
                            {
                                // Any ArgumentException raised inside the try marks failure, and
                                // the loop moves on to the next child.
                                loaded = false;
                            }
                        }
                    }
                }
            }

            return loaded;
        }

        /// <summary>
        /// Loads the navigation reference point
        /// </summary>
        /// <param name="storageContainer">the container</param>
        /// <param name="translator">the translator</param>
        /// <param name="product">the product</param>
        /// <returns>true if, and only if the navigation reference point was loaded</returns>
        public bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // For IsVMS or IsHMS products nothing is loaded and true is returned, so
            // NavReferencePoint keeps its previous value (null after Clear).
            if (!TaltezoProductUtils.IsVMS(product) && !TaltezoProductUtils.IsHMS(product))
            {
                if (TaltezoProductUtils.IsMrc(product))
                {
                    // IsMrc products use a CG object as the reference point. It is assigned
                    // through the virtual property before Load, so it stays set even when Load
                    // fails.
                    CGModelObject cgModelObject = new CGModelObject(storageContainer.Identifier);
                    NavReferencePoint = cgModelObject;

                    return cgModelObject.Load(storageContainer, translator);
                }
                else
                {
                    // Other products get a NavigationReferenceModelObject. It is also assigned
                    // before loading, so a failed load still leaves it in place.
                    NavigationReferenceModelObject navRefObject = new NavigationReferenceModelObject(storageContainer.Identifier);
                    NavReferencePoint = navRefObject;

                    return navRefObject.Load(storageContainer, translator);
                }
            }

            return true;
        }

        /// <summary>
        /// Loads the first MRU
        /// </summary>
        /// <param name="storageContainer">the container</param>
        /// <param name="translator">the translator</param>
        /// <returns>true if, and only if the first MRU was loaded</returns>
        public virtual bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator)
        {
            // Created with radian angles and assigned through the virtual property before loading,
            // so a failed Load still leaves FirstMru set. CreateNrpTranslator reads its Location
            // for IsMrc products.
            FirstMru = new MRUModelObject(storageContainer.Identifier, AngleUnit.Radian, true);
            return FirstMru.Load(storageContainer, translator);
        }

        /// <summary>
        /// Loads the vessel from geometry
        /// </summary>
        /// <param name="container">the container</param>
        /// <param name="product">the product</param>
        /// <param name="navEngineIsRemote">is the navigation engine remote</param>
        /// <returns>true if, and only if the vessel from geometry was loaded</returns>
        public bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote)
        {
            bool result = false;

            // Replaces any existing vessel before loading. A failed load therefore leaves a new,
            // partly loaded object rather than the old one.
            Vessel = new VesselModelObject(container.Identifier);

            // When the vessel's own Load fails, the result is false and the shape source is not
            // touched.
            if (Vessel.Load(container, navEngineIsRemote))
            {
                if (Vessel.IsVesselShapeCustomized)
                {
                    string errorMessage;

                    // The binary flag is true only for a BasicCustomShapeSpecification whose
                    // DrawingFormat is "IMAGE". The out argument writes _externalSource directly,
                    // so a failure sets it to null.
                    if (LoadVesselCustomShape(product, IsVesselSpecificationBinary(Vessel.VesselSpecification), Vessel.IsVesselShapeLocatedRemote, out _externalSource, out errorMessage))
                    {
                        // Success here depends on the vessel actually reading its shape from the
                        // source that was obtained.
                        result = Vessel.LoadFromExternalSource(_externalSource);
                    }
                    else
                    {
                        // The failure is reported to the user through a message box from this
                        // method, as well as by returning false.
                        CaldeviaMessageBox.Show(errorMessage, "Error loading vessel illustration", MessageButtons.Ok, MessageIcons.Error);
                        result = false;
                    }
                }
                else
                {
                    // Default
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads custom vessel shape
        /// </summary>
        /// <param name="product">the product</param>
        /// <param name="isBinary">is binary</param>
        /// <param name="isRemote">is remote</param>
        /// <param name="source">the source</param>
        /// <param name="errorMessage">error message if the vessel shape source could not be loaded</param>
        /// <returns>true if, and only if the custom vessel shape was loaded</returns>
        public bool LoadVesselCustomShape(TaltezoProduct product, bool isBinary, bool isRemote, out IExternalSource source, out string errorMessage)
        {
            // Both out values are set first so every path returns them defined. With no subscriber
            // the method returns false with an empty error message.
            bool result = false;

            source = null;
            errorMessage = string.Empty;

            if (PrismObjectRequestEvent != null)
            {
                // First asks the handler for an existing "Vessel.Img" object. Only when none comes
                // back is a new source built.
                PrismObjectEventArgs args = new PrismObjectEventArgs("Vessel.Img", source);
                PrismObjectRequestEvent(this, args);

                source = args.Data as IExternalSource;

                if (source == null)
                {
                    // A remote source needs four settings. Each is requested by its own raise, and
                    // each reads as null if the handler returns a non-string.
                    if (isRemote)
                    {
                        string ipConnection = string.Empty;
                        string miscDirectory = string.Empty;
                        string username = string.Empty;
                        string password = string.Empty;

                        // IPConnection
                        //
                        PrismObjectEventArgs settingArgs = new PrismObjectEventArgs("IPConnection", string.Empty);
                        PrismObjectRequestEvent(this, settingArgs);

                        ipConnection = settingArgs.Data as string;

                        // MiscDirectory
                        //
                        settingArgs = new PrismObjectEventArgs("MiscDirectory", string.Empty);
                        PrismObjectRequestEvent(this, settingArgs);

                        miscDirectory = settingArgs.Data as string;

                        // Username
                        //
                        settingArgs = new PrismObjectEventArgs("Username", string.Empty);
                        PrismObjectRequestEvent(this, settingArgs);

                        username = settingArgs.Data as string;

                        // Password
                        //
                        settingArgs = new PrismObjectEventArgs("Password", string.Empty);
                        PrismObjectRequestEvent(this, settingArgs);

                        password = settingArgs.Data as string;

                        // An empty connection setting cannot yield an address, so it fails with a
                        // message instead of throwing.
                        if (!string.IsNullOrEmpty(ipConnection))
                        {
                            try
                            {
                                int portSeparator = ipConnection.IndexOf(":");
                                // Any port part is dropped: "server:21" gives "server". Without a
                                // colon the whole string is used.
                                string ftpAddress = portSeparator >= 0 ? ipConnection.Substring(0, portSeparator) : ipConnection;
                                // Passive mode is used for every product except IsMrc ones.
                                bool passive = !TaltezoProductUtils.IsMrc(product);
                                source = new FTPSource(ftpAddress, username, password, miscDirectory, isBinary, passive);
                                args.Data = source;
                                args.AccessMode = PrismObjectEventArgs.Access.Write;
                                // The new source is written back under "Vessel.Img", so the next
                                // request for it returns this object and skips the rebuild.
                                PrismObjectRequestEvent(this, args);
                                // Success means the source was created and stored, not that its
                                // content was read. Only VesselSpecificationException is caught
                                // below; other exception types reach the caller.
                                result = true;
                            }
                            catch (VesselSpecificationException exception)
                            {
                                // The exception text is appended to the message that the caller
                                // shows to the user.
                                errorMessage = "Unable to load vessel illustration from server: " + exception.Message;
                                source = null;
                            }
                        }
                        else
                        {
                            errorMessage = "Unable to load vessel illustration. Source is marked as remote, but no FTP address is specified.";
                            source = null;
                        }
                    }
                    else
                    {
                        try
                        {
                            PrismObjectEventArgs argsMisc = new PrismObjectEventArgs("MiscDirectory", string.Empty);
                            PrismObjectRequestEvent(this, argsMisc);

                            // The local file is always named "vessel.img" in the directory from
                            // the MiscDirectory setting.
                            string miscDirectory = argsMisc.Data as string;

                            source = new FileSource(Path.Combine(miscDirectory, "vessel.img"), isBinary);
                            args.Data = source;
                            args.AccessMode = PrismObjectEventArgs.Access.Write;
                            // Stored back through the handler in the same way as the remote
                            // source.
                            PrismObjectRequestEvent(this, args);
                            result = true;
                        }
                        catch (FileNotFoundException exception)
                        {
                            // Only FileNotFoundException is turned into an error message; any
                            // other exception propagates.
                            errorMessage = "Unable to load vessel illustration from disk: " + exception.Message;
                            source = null;
                        }
                    }
                }
                else
                {
                    // A source the handler already holds counts as success without checking
                    // isRemote or isBinary.
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates NRP translator for a given product
        /// </summary>
        /// <param name="product">the product</param>
        /// <returns>the NRP translator</returns>
        public IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product)
        {
            // Stays null when the point a product needs has not been loaded.
            IReferencePointTranslator translator = null;

            if (TaltezoProductUtils.IsMrc(product))
            {
                if (FirstMru != null)
                {
                    // IsMrc products translate relative to the first MRU's location, so
                    // LoadFirstMru must run first.
                    translator = new NavEngineReferencePointTranslator(FirstMru.Location);
                }
            }
            else if (TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product))
            {
                // IsVMS and IsHMS products need no reference point and get the default translator.
                translator = CreateDefaultTranslator(product);
            }
            else
            {
                if (NavReferencePoint != null)
                {
                    // Other products translate relative to the navigation reference point, so
                    // LoadNavReferencePoint must run first.
                    translator = new NavEngineReferencePointTranslator(NavReferencePoint.Location);
                }
            }

            return translator;
        }

        /// <summary>
        /// Creates the default translator
        /// </summary>
        /// <param name="product">The product</param>
        /// <returns>The default translator</returns>
        public IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product)
        {
            // The product is not used, and a new translator is returned on every call.
            return new DefaultReferencePointTranslator();
        }

        /// <summary>
        /// Gets the equipment with given identifier
        /// </summary>
        /// <param name="id">the identifier</param>
        /// <returns>the equipment</returns>
        public IEquipmentModelObject EquipmentById(int id)
        {
            IEquipmentModelObject equipment = null;

            // Returns null for an unknown Id. A deleted item returns its
            // DeletedEquipmentModelObject wrapper, not null.
            _equipment.TryGetValue(id, out equipment);

            return equipment;
        }

        /// <summary>
        /// Adds a new equipment to vessel
        /// </summary>
        /// <param name="equipment">the equipment to add</param>
        /// <returns>true if, and only if the equipment was added</returns>
        public bool AddNewEquipment(IEquipmentModelObject equipment)
        {
            bool result = true;

            // A null equipment throws when its Id is read.
            if (_equipment.ContainsKey(equipment.Id))
            {
                // A deleted wrapper frees its slot. After DeleteEquipment(3), adding a new item
                // with Id 3 replaces the wrapper. If a live item holds Id 3, the method returns
                // false and nothing changes.
                if (_equipment[equipment.Id] is DeletedEquipmentModelObject)
                {
                    _equipment.Remove(equipment.Id);
                }
                else
                {
                    result = false;
                }
            }

            if (result)
            {
                _equipment.Add(equipment.Id, equipment);
            }

            return result;
        }

        /// <summary>
        /// Adds a new equipment to vessel
        /// </summary>
        /// <param name="product">the product</param>
        /// <param name="id">the ID</param>
        /// <param name="type">the type</param>
        /// <param name="location">the location</param>
        /// <param name="size">the size</param>
        /// <param name="direction">the direction</param>
        /// <param name="name">the name</param>
        /// <returns>true if, and only if the equipment was added</returns>
        public bool AddNewEquipment(TaltezoProduct product, int id, EquipmentType type, PointF3D location, SizeF3D size, float direction, string name)
        {
            bool result = true;

            IEquipmentModelObject equipment = null;

            // The name comes from the product and id: id 7 gives "Equipment.7" for IsVMS or IsHMS
            // products and "Equipment7" otherwise. The dictionary key is whatever Id the created
            // object reports.
            equipment = EquipmentModelObjectFactory.CreateEquipment(type, CreateEquipmentName(product, id));

            // An unsupported type makes the factory return null, and the method returns false.
            result = (equipment != null);

            if (result)
            {
                // The properties are set before insertion. If insertion fails, the new object is
                // discarded and the existing entry keeps its values.
                equipment.Location = location;
                equipment.Size = size;
                equipment.Direction = direction;
                equipment.Name = name;

                result = AddNewEquipment(equipment);
            }

            return result;
        }

        /// <summary>
        /// Updates the equipment with a given ID
        /// </summary>
        /// <param name="id">the ID</param>
        /// <param name="location">the location</param>
        /// <param name="size">the size</param>
        /// <param name="direction">the direction</param>
        /// <param name="name">the name</param>
        /// <returns>true if, and only if the equipment was updated</returns>
        public bool UpdateEquipment(int id, PointF3D location, SizeF3D size, float direction, string name)
        {
            if (_equipment.ContainsKey(id))
            {
                // Any entry under this Id receives the values, including a
                // DeletedEquipmentModelObject wrapper.
                IEquipmentModelObject equipmentToUpdate = _equipment[id];

                equipmentToUpdate.Location = location;
                equipmentToUpdate.Size = size;
                equipmentToUpdate.Direction = direction;
                equipmentToUpdate.Name = name;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes equipment
        /// </summary>
        /// <param name="id">the identifier</param>
        /// <returns>true if, and only if the equipment was deleted</returns>
        public bool DeleteEquipment(int id)
        {
            if (_equipment.ContainsKey(id))
            {
                IEquipmentModelObject equipmentToBeDeleted = _equipment[id];
                // The item is wrapped rather than removed, so its Id stays in the dictionary and
                // lookups still find it. AddNewEquipment may later reuse the slot. Deleting the
                // same Id twice wraps the wrapper.
                IEquipmentModelObject equipmentDecorator = new DeletedEquipmentModelObject(equipmentToBeDeleted);

                _equipment.Remove(id);
                // Removing and then adding under the same key leaves the wrapper as the only entry
                // for that Id.
                _equipment.Add(id, equipmentDecorator);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the vessel model
        /// </summary>
        public virtual void Clear()
        {
            // FirstMru and the vessel shape source are not reset here and keep their values.
            _monitoringPointList.Clear();
            _sensors.Clear();
            _equipment.Clear();
            _navigationReferencePoint = null;
            _vesselModel = null;
            // Also clears the shared IdentificationFactory.Instance, which affects every other
            // user of it.
            IdentificationFactory.Instance.Clear();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds the monitoring point if not exists
        /// </summary>
        /// <param name="monitoringPoint">the monitoring point</param>
        /// <returns>true if, and only if the monitoring point was added</returns>
        private bool AddNewMonitoringPoint(IMonitoringPointModelObject monitoringPoint)
        {
            if (_monitoringPointList.ContainsKey(monitoringPoint.Id))
            {
                // A deleted wrapper is removed first so that the second check below lets the new
                // point take its Id.
                if (_monitoringPointList[monitoringPoint.Id] is DeletedMonitoringPointModelObject)
                {
                    _monitoringPointList.Remove(monitoringPoint.Id);
                }
            }
            
            if (!_monitoringPointList.ContainsKey(monitoringPoint.Id))
            {
                _monitoringPointList.Add(monitoringPoint.Id, monitoringPoint);

                return true;
            }

            // A live point already holds this Id; it is kept and the new one is not added.
            return false;
        }

        #endregion

        #region Private static members

        private static string CreateEquipmentName(TaltezoProduct product, int id)
        {
            // Matches the pattern used in LoadEquipment, so names created here are found when the
            // configuration is loaded again.
            string name = TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) ? "Equipment." : "Equipment";

            // Formatted with a fixed culture instead of the current one, so the digits match the
            // load pattern.
            return name + id.ToString(ENFormat.FrameworkCulture);
        }

        private static bool IsVesselSpecificationBinary(IVesselShapeSpecification specification)
        {
            BasicCustomShapeSpecification basicCustomShape = specification as BasicCustomShapeSpecification;

            // Null or any other specification type gives false. The format comparison ignores
            // case, so "image" also counts.
            return basicCustomShape != null && string.Equals(basicCustomShape.DrawingFormat, "IMAGE", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Marks the container for deletion
        /// </summary>
        /// <param name="container">the container</param>
        protected static void DeleteStorageContainer(IStorageContainer container)
        {
            // LoadMonitoringPoints and LoadEquipment skip containers marked this way.
            MarkStorageContainer(container, true);
        }

        /// <summary>
        /// Removes the deletion mark from the container
        /// </summary>
        /// <param name="container">the container</param>
        protected static void UndeleteStorageContainer(IStorageContainer container)
        {
            // Clears the mark on the whole subtree, including children that were marked separately
            // before.
            MarkStorageContainer(container, false);
        }

        /// <summary>
        /// Sets or removes the deletion mark on the container and its children
        /// </summary>
        /// <param name="container">the container</param>
        /// <param name="delete">true to mark for deletion</param>
        private static void MarkStorageContainer(IStorageContainer container, bool delete)
        {
            foreach (IStorageContainer child in container.ChildContainers)
            {
                // Children are handled before their parent. Every descendant gets the same flag,
                // and the recursion goes as deep as the container tree.
                MarkStorageContainer(child, delete);
            }

            container.MarkedForDeletion = delete;
        }

        #endregion
    }
}
