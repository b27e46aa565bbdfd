/*
 * Holds a vessel's configuration: sensors, equipment and monitoring points in three dictionaries
 * keyed by Id, plus the vessel geometry, the navigation reference point and the first MRU. Data
 * comes in from storage containers. LoadSensors fills sensors and equipment, and
 * LoadMonitoringPoints then resolves each point's sensor through a name lookup built from the
 * sensor dictionary, so that order matters. The product passed to most methods decides the
 * translator, the identifier format, the point limit and which model objects are created. Deleting
 * a point leaves a DeletedMonitoringPointModelObject placeholder, which SaveMonitoringPoints turns
 * into a deletion mark on its storage container for IsVMS products. LoadVesselGeometry gets image
 * sources and connection settings from PrismObjectRequestEvent subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Taltezo.ClientConfiguration.Windowed.Controller;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// Event (model) element in charge of managing the vessel settings (all as in flatfile :-P)
    /// </summary>
    public class MonitoringPointModel : IMonitoringPointModel, ClientConfiguration.MonitoringPointConfiguration.Model.IMonitoringPointEditorModel, IExternalEquipmentModelEvents
    {
        /// <summary>
        /// Event triggered to inform that a new prism object has been made available. Observers
        /// can subscribes to this event to be updated or updating other objects.
        /// </summary>
        public event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;

        /// <summary>
        /// Equipment keyed by its Id. AddEquipment keeps the first object stored for an Id and
        /// ignores later objects with the same Id.
        /// </summary>
        private Dictionary<int, IEquipmentModelObject> _equipmentList;

        /// <summary>
        /// Monitoring points keyed by Id. An entry may be a DeletedMonitoringPointModelObject
        /// placeholder, which MonitoringPointList and MonitoringPointById still return and which
        /// the add methods may replace.
        /// </summary>
        private Dictionary<int, IMonitoringPointModelObject> _monitoringPointList;

        /// <summary>
        /// Sensors keyed by Id. LoadMonitoringPoints indexes these same objects a second time, by
        /// name.
        /// </summary>
        private Dictionary<int, ISensorModelObject> _sensorList;

        /// <summary>
        /// Null until LoadVesselGeometry runs. While it is null the dimension properties fall back
        /// to 0 or PointF3D.Default.
        /// </summary>
        private IVesselModelObject _vessel;

        private IEquipmentModelObject _navReferencePoint;

        /// <summary>
        /// Set by LoadFirstMru. For IsMrc products CreateNrpTranslator uses its Location, and it
        /// returns no translator while this is still null.
        /// </summary>
        private IEquipmentModelObject _firstMru;

        /// <summary>
        /// Image source for a customised vessel shape. It is kept between calls, offered to
        /// subscribers in the "Vessel.Img" request, and passed to the vessel's
        /// LoadFromExternalSource.
        /// </summary>
        private IExternalSource _externalSource;

        /// <summary>
        ///
        /// </summary>
        public MonitoringPointModel()
        {
            _equipmentList = new Dictionary<int, IEquipmentModelObject>();

            _monitoringPointList = new Dictionary<int, IMonitoringPointModelObject>();

            _sensorList = new Dictionary<int, ISensorModelObject>();

            // Starting limit, kept until LoadMonitoringPoints sets one for the product.
            MaxMonitoringPoints = 2;
        }

        /// <summary>
        /// Get the Vessel instance
        /// </summary>
        public IVesselModelObject Vessel
        {
            get { return _vessel; }
            set { _vessel = value; }
        }

        /// <summary>
        /// Get and Set the NavReferencePoint.
        /// </summary>
        public IEquipmentModelObject NavigationReferencePoint
        {
            get { return _navReferencePoint; }
            set { _navReferencePoint = value; }
        }

        /// <summary>
        /// Get and Set the FirstMru.
        /// </summary>
        public virtual IEquipmentModelObject FirstMru
        {
            get { return _firstMru; }
            set { _firstMru = value; }
        }

        /// <summary>
        /// The maixmum number of monitoringpoints supported by the product.
        /// </summary>
        public int MaxMonitoringPoints { get; private set; }

        /// <summary>
        /// Add sensor. Must be imported before equipment.
        /// </summary>
        /// <param name="sensor"></param>
        public bool AddSensor(ISensorModelObject sensor)
        {
            // A duplicate Id is rejected and the sensor already stored is kept; the bool tells the
            // caller which case happened. sensor must be non-null because its Id is read.
            if (!_sensorList.ContainsKey(sensor.Id))
            {
                _sensorList.Add(sensor.Id, sensor);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Add Equipment
        /// </summary>
        /// <param name="equipment"></param>
        public bool AddEquipment(IEquipmentModelObject equipment)
        {
            // A duplicate Id is rejected and the stored equipment is kept, so a second load of the
            // same container adds nothing.
            if (!_equipmentList.ContainsKey(equipment.Id))
            {
                _equipmentList.Add(equipment.Id, equipment);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Constructs a <see cref="IReferencePointTranslator"/> for configuration data to and from MB/Seafuser. The
        /// base implementation returns a <see cref="NavEngineReferencePointTranslator"/>.
        /// </summary>
        /// <returns></returns>
        public IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product)
        {
            // Stays null for an IsMrc product with no FirstMru, and for other products with no
            // NavigationReferencePoint, so callers must handle a null result.
            IReferencePointTranslator translator = null;

            // For IsMrc products the translator is anchored at the first MRU's location, so
            // LoadFirstMru must have run before this call.
            if (TaltezoProductUtils.IsMrc(product))
            {
                // If the vessel specification file NO longer has any MRUs then set the NRP to the CG
                // Note that the CG needs to be found after the IMU is loaded.
                if(FirstMru != null)
                {
                    translator = new NavEngineReferencePointTranslator(FirstMru.Location);
                }

            }
            else if (TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product))
            {
                // IsVMS and IsHMS products use the default translator and are not anchored at any
                // reference point.
                translator = CreateDefaultTranslator(product);
            }
            else
            {
                // Any other product is anchored at the navigation reference point, and only if
                // that point has already been set.
                if (NavigationReferencePoint!=null)
                {
                    translator = new NavEngineReferencePointTranslator(NavigationReferencePoint.Location);
                }
            }

            return translator;
        }

        /// <summary>
        ///
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product)
        {
            // product is not used; every call returns a new DefaultReferencePointTranslator.
            return new DefaultReferencePointTranslator();
        }

        /// <summary>
        /// Loads the navigation reference point.
        /// </summary>
        /// <param name="storageContainer"></param>
        /// <param name="translator"></param>
        public bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // IsVMS and IsHMS products have no navigation reference point here. The method reports
            // success and leaves the property unchanged.
            if (!TaltezoProductUtils.IsVMS(product) && !TaltezoProductUtils.IsHMS(product))
            {
                if (TaltezoProductUtils.IsMrc(product))
                {
                    // IsMrc products use a CGModelObject in this role, built from the container
                    // identifier.
                    NavigationReferencePoint = new CGModelObject(storageContainer.Identifier);
                }
                else
                {
                    NavigationReferencePoint = new NavigationReferenceModelObject(storageContainer.Identifier);
                }
                // Returns the object's own Load result. The property keeps the new object even
                // when loading fails.
                return NavigationReferencePoint.Load(storageContainer, translator);
            }
            return true;
        }

        /// <summary>
        /// Loads the first MRU.
        /// </summary>
        /// <param name="translator"></param>
        public virtual bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator)
        {
            // A new MRUModelObject with angles in degrees replaces any previous one before it
            // loads. The property stays set even if Load then returns false.
            FirstMru = new MRUModelObject(storageContainer.Identifier, AngleUnit.Degrees, true);

            return FirstMru.Load(storageContainer , translator);
        }

        /// <summary>
        /// Load the vessel characteristics
        /// </summary>
        /// <returns></returns>
        public bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote)
        {
            // Stays false when the basic vessel settings fail to load.
            bool retval = false;
            // Every call replaces the previous vessel with a new object built from the container
            // identifier.
            _vessel = new VesselModelObject(container.Identifier);
            // The image source is resolved only after the basic vessel settings load successfully.
            if(_vessel.Load(container, navEngineIsRemote))
            {
                // Image resolution needs both a customised shape and at least one subscriber,
                // because every value below comes from subscribers answering requests.
                if (PrismObjectRequestEvent != null && _vessel.IsVesselShapeCustomized)
                {
                    // An "IMAGE" drawing format makes the file or server source read binary data;
                    // see IsVesselSpecificationBinary.
                    bool isBinary = IsVesselSpecificationBinary(_vessel.VesselSpecification);
                    // First the current source, which may be null, is offered under "Vessel.Img"
                    // so that a subscriber can supply an existing one.
                    PrismObjectEventArgs imagePrismObject = new PrismObjectEventArgs ("Vessel.Img", _externalSource);

                    PrismObjectRequestEvent(this, imagePrismObject);
                    // Whatever the subscribers leave in Data replaces the field. Anything that is
                    // not an IExternalSource becomes null and leads to a new source being built.
                    _externalSource = imagePrismObject.Data as IExternalSource;

                    if (_externalSource == null)
                    {
                        // A remote shape is read through connection settings from the subscribers;
                        // otherwise a local file in the misc directory is used.
                        if (_vessel.IsVesselShapeLocatedRemote)
                        {
                            string uri = string.Empty;
                            string miscDirectory = string.Empty;
                            string username = string.Empty;
                            string password = string.Empty;

                            // Each setting is fetched by its own request under its own key. A
                            // reply that is missing or not a string leaves that local null.
                            PrismObjectEventArgs uriPrismObject = new PrismObjectEventArgs ("IPConnection", string.Empty);
                            PrismObjectRequestEvent(this, uriPrismObject);
                            uri = uriPrismObject.Data as string;

                            PrismObjectEventArgs miscDirPrismObject = new PrismObjectEventArgs ("MiscDirectory", string.Empty);
                            PrismObjectRequestEvent(this, miscDirPrismObject);
                            miscDirectory = miscDirPrismObject.Data as string;

                            PrismObjectEventArgs usernamePrismObject = new PrismObjectEventArgs ("Username", string.Empty);
                            PrismObjectRequestEvent(this, usernamePrismObject);
                            username = usernamePrismObject.Data as string;

                            PrismObjectEventArgs passwordPrismObject = new PrismObjectEventArgs ("Password", string.Empty);
                            PrismObjectRequestEvent(this, passwordPrismObject);
                            password = passwordPrismObject.Data as string;

                            // Without a connection string no remote source is built, and the field
                            // is set to null before the vessel loads from it.
                            if (string.IsNullOrEmpty (uri) == false)
                            {
                                try
                                {
                                    string address = uri.IndexOf (":") < 0 ? uri : uri.Substring (0, uri.IndexOf (":"));

                                    // The flag is true for every product except IsMrc products.
                                    bool isSeafuserFileSystem = TaltezoProductUtils.IsMrc(product) == false;

                                    _externalSource = new FTPSource (address, username, password, miscDirectory, isBinary, isSeafuserFileSystem);

                                    // The same args object goes back with Write access, still
                                    // under the "Vessel.Img" key, so that subscribers can keep the
                                    // newly built source.
                                    imagePrismObject.Data = _externalSource;
                                    imagePrismObject.AccessMode = PrismObjectEventArgs.Access.Write;

                                    PrismObjectRequestEvent (this, imagePrismObject);

                                    // This success value is overwritten by the
                                    // LoadFromExternalSource result below.
                                    retval = true;
                                }
                                catch (VesselSpecificationException ex)
                                {
                                    // Only VesselSpecificationException is caught here. The user
                                    // gets a message box and the source is reset to null.
                                    CaldeviaMessageBox.Show ("Unable to load vessel illustration from server: " + ex.Message, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
                                    _externalSource = null;
                                }
                            }
                            else
                            {
                                _externalSource = null;
                            }
                        }
                        else
                        {
                            try
                            {
                                // A local shape is read from the file "vessel.img" in the
                                // directory that subscribers supply.
                                var miscDirectoryPrismObject = new PrismObjectEventArgs ("MiscDirectory", string.Empty);

                                PrismObjectRequestEvent (this, miscDirectoryPrismObject);

                                var miscDirectory = miscDirectoryPrismObject.Data as string;
                                string filename = Path.Combine (miscDirectory, "vessel.img");

                                // The binary flag chosen from the drawing format also applies to
                                // the local file source.
                                _externalSource = new FileSource (filename, isBinary);
                                imagePrismObject.Data = _externalSource;
                                imagePrismObject.AccessMode = PrismObjectEventArgs.Access.Write;

                                // The new source is handed back with Write access, the same way as
                                // in the remote branch.
                                PrismObjectRequestEvent (this, imagePrismObject);
                                retval = true;
                            }
                            catch (System.IO.FileNotFoundException ex)
                            {
                                // Only a missing file is caught. The user is told and the source
                                // is reset to null.
                                CaldeviaMessageBox.Show ("Unable to load vessel illustration from disk: " + ex.Message, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
                                _externalSource = null;
                            }
                        }
                    }
                    else
                    {
                        // A subscriber already supplied a source, so no new one is built.
                        retval = true;
                    }
                }

                // Runs whenever the vessel settings loaded, whether or not the shape is
                // customised. Its result is what the method returns, whatever retval was set to
                // above, and the source passed in may be null.
                retval = _vessel.LoadFromExternalSource(_externalSource);
            }

            return retval;
        }

        /// <summary>
        /// Load the Monitoringpoints
        /// </summary>
        /// <returns></returns>
        public bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // Out target for the storage getters below.
            var saveIsSuccessfull = false;

            // Stored on the model. Its inverse is passed to each point's Load call below.
            IsStatisticsDisabled = container.GetBoolean("DisableStatistics", false, out saveIsSuccessfull);

            // We need to know about the sensors before we can add monitoring points
            System.Collections.Generic.Dictionary<string, ISensorModelObject> sensorByName = new Dictionary<string, ISensorModelObject>(_sensorList.Count);
            // The name lookup holds only sensors already loaded, so LoadSensors must run first.
            // Two sensors with the same Name make Dictionary.Add throw ArgumentException.
            foreach(ISensorModelObject sensor in _sensorList.Values)
            {
                sensorByName.Add(sensor.Name, sensor);
            }

            // How many MonitoringPoints are we allowed to have?
            if(TaltezoProductUtils.IsSeapath(product) || TaltezoProductUtils.IsDPS(product))
            {
                // The product sets the limit: 8 for IsSeapath or IsDPS, the stored "NumberOfMP"
                // value (with 20 passed as the fallback argument) for IsVMS, and 2 for IsMrc and
                // IsHMS. Any other product keeps the current value.
                MaxMonitoringPoints = 8;
            }
            else if(TaltezoProductUtils.IsVMS(product))
            {
                MaxMonitoringPoints = container.GetInteger("NumberOfMP", 20, out saveIsSuccessfull);
            }
            else if (TaltezoProductUtils.IsMrc(product))
            {
                MaxMonitoringPoints = 2;
            }
            else if (TaltezoProductUtils.IsHMS(product))
            {
                MaxMonitoringPoints = 2;
            }

            // One failed point load makes the method return false, but the loop goes on so that
            // the other points still load.
            var retval = true;
            // Get the available monitoring points
            foreach(IStorageContainer childContainer in container.ChildContainers)
            {
                // Containers marked for deletion are skipped, so points deleted in a save but not
                // yet purged are not read back.
                if (childContainer.MarkedForDeletion==false)
                {
                    IMonitoringPointModelObject monitoringPoint = null;
                    if (TaltezoProductUtils.IsMrc(product))
                    {
                        // IsMrc products get their own point type; all other products use
                        // MonitoringPointModelObject.
                        monitoringPoint = new ClientConfiguration.MonitoringPointConfiguration.Model.MrcMonitoringPointModelObject(childContainer.Identifier);
                    }
                    else
                    {
                        monitoringPoint = new MonitoringPointModelObject (childContainer.Identifier);
                    }

                    if (TaltezoProductUtils.IsVMS(product))
                    {
                        // IsVMS points get an attachment object before Load runs, built around the
                        // point itself.
                        monitoringPoint.AddAttachment (new Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS.MonitoringPointAttachmentModelObject (monitoringPoint));
                    }

                    if (monitoringPoint.Load(childContainer, translator, sensorByName, (IsStatisticsDisabled == false) ) == true)
                    {
                        // A loaded point is kept only if IsValid, except for IsVMS and IsHMS
                        // products, which keep every loaded point. AddNewMonitoringPoint also
                        // drops a point whose Id is already held by a live point.
                        if (TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) || monitoringPoint.IsValid)
                        {
                            AddNewMonitoringPoint (monitoringPoint);
                        }
                    }
                    else
                    {
                        retval = false;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Save the monitoring points
        /// </summary>
        /// <returns></returns>
        public bool SaveMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // A null container saves nothing and reports success.
            if (container != null)
            {
                // Ids handled in the first pass, so the second pass does not write them again.
                var savedMonitoringPoints = new List<int>();

                foreach(var childContainer in container.ChildContainers)
                {
                    // See if there is a MP that corrsponds to the child container
                    // Monitoringoint with a given container name
                    var mp = MonitoringPointByContainerName (childContainer.Identifier);
                    // For IsVMS products a placeholder's container and all its descendants are
                    // marked for deletion instead of saved, and its Id counts as handled.
                    if (TaltezoProductUtils.IsVMS(product) && mp is DeletedMonitoringPointModelObject)
                    {
                        // Remove from container storage
                        DeleteStorageContainer (childContainer);
                        // Child containers with no matching point fall through both branches and
                        // are left untouched.
                        savedMonitoringPoints.Add (mp.Id);
                    }
                    else if (mp != null)
                    {
                        // Undelete if the container was deleted and reinstated
                        UndeleteStorageContainer (childContainer);

                        // Clearing the mark on the whole subtree first lets a point that was
                        // deleted and then re-added keep its container.
                        var success = mp.Save (childContainer, translator);

                        if (success == false)
                        {
                            // Returns on the first failure, so the points after it are not saved.
                            return false;
                        }

                        savedMonitoringPoints.Add (mp.Id);
                    }
                }

                // Saving other monitoring points in a new storageContainer, represented with the same group (folder) as the last monitoringpoint
                if(ShouldCreateNewStorageContainer(product))
                {
                    // Go through the monitoringPoints that have not been saved yet
                    foreach (IMonitoringPointModelObject mp2 in _monitoringPointList.Values)
                    {
                        // Only IsVMS products reach this pass. Each point without a container gets
                        // a child named after its ContextName, through GetChildContainer with
                        // true. For other products such points are not written.
                        if (savedMonitoringPoints.Contains(mp2.Id) == false)
                        {
                            var newChildContainer = container.GetChildContainer(mp2.ContextName, true);
                            var success = mp2.Save (newChildContainer, translator);

                            if (success == false)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Load the sensors
        /// </summary>
        /// <returns></returns>
        public bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // Starts true. It is set false on the first object that fails to load, and the loop
            // stops there; objects already added stay in the model.
            var saveIsSuccessful = true;

            foreach(var childContainer in container.ChildContainers)
            {
                // It is likely that the container just have one child
                // Store the sensor model object that corresponds to childContainer.Identifier?
                IEquipmentModelObject currentEI = null;

                // FilterSensor returns false when the identifier starts with the prefix, ignoring
                // case, so each negated test means "begins with". "mru" is tested first, so "MRU1"
                // takes this branch.
                if (!FilterSensor(childContainer.Identifier, "mru"))
                {
                    var mruSensorModelObject = new MruSensorModelObject(childContainer.Identifier);

                    // A disabled sensor loads but is not added. A failed load ends the whole
                    // method with false.
                    if(mruSensorModelObject.Load (childContainer, translator))
                    {
                        if (mruSensorModelObject.IsDisabled == false)
                        {
                            this.AddSensor(mruSensorModelObject);
                        }
                    }
                    else
                    {
                        saveIsSuccessful = false;
                        break;
                    }

                    // Every mru container also yields an MRUModelObject equipment object, loaded
                    // below from the same container.
                    currentEI = new MRUModelObject(childContainer.Identifier);
                }
                else if (!FilterSensor(childContainer.Identifier, "gnss"))
                {
                    // A gnss container yields equipment only for IsSeapath, Is4D and Is5D
                    // products, and never a sensor. For other products it is ignored.
                    if (TaltezoProductUtils.IsSeapath(product) ||
                        TaltezoProductUtils.Is4D(product) ||
                        TaltezoProductUtils.Is5D(product))
                    {
                        currentEI = new GnssAntennaModelObject(childContainer.Identifier);
                    }
                }
                else if (!FilterSensor(childContainer.Identifier, "seapath"))
                {
                    // Same pattern as the mru branch: a sensor object first, then a
                    // SeapathModelObject equipment object from the same container.
                    var seapathSensorModelObject = new SeapathSensorModelObject(childContainer.Identifier);

                    if(seapathSensorModelObject.Load (childContainer, translator))
                    {
                        if (seapathSensorModelObject.IsDisabled == false)
                        {
                            this.AddSensor(seapathSensorModelObject);
                        }
                    }
                    else
                    {
                        saveIsSuccessful = false;
                        break;
                    }

                    currentEI = new SeapathModelObject(childContainer.Identifier);
                }

                // Containers matching none of the three prefixes leave currentEI null and are
                // ignored.
                if (currentEI != null)
                {
                    // Disabled equipment is skipped. A failed load ends the method with false.
                    if(currentEI.Load (childContainer, translator))
                    {
                        if (currentEI.IsDisabled == false)
                        {
                            this.AddEquipment(currentEI);
                        }
                    }
                    else
                    {
                        saveIsSuccessful = false;
                        break;
                    }
                }
            }

            return saveIsSuccessful;
        }

        /// <summary>
        /// Loads Equipment
        /// </summary>
        /// <param name="container"></param>
        /// <param name="translator"></param>
        /// <param name="product"></param>
        /// <returns></returns>
        public bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // A child identifier must be "Equipment" followed by digits: with a dot for IsVMS and
            // IsHMS ("Equipment.3") and without one for other products ("Equipment3"). The anchors
            // reject "Equipment3a".
            var equipmentRegex = TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) ? @"^Equipment\.\d+$" : @"^Equipment\d+$";

            if (container != null)
            {
                IEquipmentModelObject eqObj = null;
                foreach(var child in container.ChildContainers)
                {
                    // Children marked for deletion are skipped, as in LoadMonitoringPoints.
                    if (child.MarkedForDeletion==false && Regex.IsMatch(child.Identifier,equipmentRegex))
                    {
                        // The "Type" string must name an EquipmentType member.
                        var eqType = child.GetString("Type");
                        try
                        {
                            // Enum.Parse is case-sensitive here. It throws ArgumentException for
                            // an unknown or empty name, and ArgumentNullException, a subclass, for
                            // null. Both are caught below, so that child is skipped.
                            var equipmentType = (EquipmentType)Enum.Parse(typeof(EquipmentType), eqType);
                            eqObj = EquipmentModelObjectFactory.CreateEquipment(equipmentType, child.Identifier);

                            // The factory may return null for a type it does not build; that child
                            // is skipped.
                            if (eqObj != null)
                            {
                                // A failed load returns false at once, and equipment added so far
                                // stays in the model.
                                if (eqObj.Load(child, translator))
                                {
                                    this.AddEquipment(eqObj);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        catch(ArgumentException)
                        {
                            // Do nothing - the key does not exist in the enumerator "EquipmentType"
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Overall length
        /// </summary>
        public float LOA
        {
            get
            {
                // Like Beam and Height, returns 0 until a vessel exists.
                if (_vessel != null)
                {
                    return _vessel.LOA;
                }
                return 0;
            }
        }

        /// <summary>
        /// Overall width
        /// </summary>
        public float Beam
        {
            get
            {
                if (_vessel != null)
                {
                    return _vessel.Beam;
                }
                return 0;
            }
        }

        /// <summary>
        /// Overall height
        /// </summary>
        public float Height
        {
            get
            {
                if (_vessel != null)
                {
                    return _vessel.Height;
                }
                return 0;
            }
        }

        /// <summary>
        /// Vessel model Offset
        /// </summary>
        public PointF3D VesselModelOffset
        {
            get
            {
                if (_vessel != null)
                {
                    return _vessel.VesselModelOffset;
                }

                // Returns the default point until a vessel exists.
                return PointF3D.Default;
            }
        }

        /// <summary>
        /// The illustrations reference point
        /// </summary>
        public ReferencePoint ReferencePoint
        {
            get
            {
                // Every read builds a new read-only point at the default position, named "Origin".
                // It does not depend on the loaded vessel.
                return new ReadOnlyReferencePoint (PointF3D.Default, "Origin", RefPointOrientation.Default);
            }
        }

        /// <summary>
        /// Is statistics disabled
        /// </summary>
        public bool IsStatisticsDisabled { get; protected set; }

        /// <summary>
        /// Get a list of MonitotingPoints
        /// </summary>
        public ICollection<IMonitoringPointModelObject> MonitoringPointList
        {
            get
            {
                // Dictionary.Values is a live view, so callers see later adds and deletes,
                // including deletion placeholders.
                return _monitoringPointList.Values;
            }
        }

        /// <summary>
        /// Get a list of DPS equipment (main usefulness is "GetLocationByName"
        /// </summary>
        public ICollection<IEquipmentModelObject> EquipmentList
        {
            get
            {
                // Live view of all equipment, including items added by LoadSensors and by
                // LoadEquipment.
                return _equipmentList.Values;
            }
        }

        /// <summary>
        /// Get a list of all sensors
        /// </summary>
        public ICollection<ISensorModelObject> SensorList
        {
            get
            {
                // Live view holding only sensors that were loaded and not disabled.
                return _sensorList.Values;
            }
        }

        /// <summary>
        /// Get the vessel shape specification
        /// </summary>
        public IVesselShapeSpecification VesselShape
        {
            // Unlike the dimension properties this has no null fallback, so LoadVesselGeometry
            // must have run first.
            get { return _vessel.VesselSpecification; }
        }

        /// <summary>
        /// Given an id, returns a MonitoringPoint
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IMonitoringPointModelObject MonitoringPointById(int id)
        {
            IMonitoringPointModelObject mp = null;

            // Returns null for an unknown Id, and returns a deletion placeholder as it is.
            if (_monitoringPointList.TryGetValue(id, out mp))
            {
                return mp;
            }
            return null;
        }

        /// <summary>
        /// Given an id, returns a Specific Equipment
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IEquipmentModelObject EquipmentById(int id)
        {
            IEquipmentModelObject ei = null;

            // Returns null for an unknown Id.
            if (_equipmentList.TryGetValue(id, out ei))
            {
                return ei;
            }
            return null;
        }

        /// <summary>
        /// Given an id, returns a specific Sensor
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ISensorModelObject SensorByID(int id)
        {
            ISensorModelObject sensor = null;

            // Returns null for an unknown Id; disabled sensors are never stored, so they are not
            // found.
            if (_sensorList.TryGetValue(id, out sensor))
            {
                return sensor;
            }

            return null;
        }

        /// <summary>
        /// Adds a new monitoring point
        /// </summary>
        public bool AddNewMonitoringPoint(IMonitoringPointModelObject monitoringPoint)
        {
            // A placeholder with the same Id is removed first so the new point can take its slot.
            // A live point with that Id blocks the add and the result is false.
            if (_monitoringPointList.ContainsKey(monitoringPoint.Id) && _monitoringPointList[monitoringPoint.Id] is DeletedMonitoringPointModelObject)
            {
                _monitoringPointList.Remove (monitoringPoint.Id);
            }

            if (_monitoringPointList.ContainsKey(monitoringPoint.Id) == false)
            {
                _monitoringPointList.Add(monitoringPoint.Id, monitoringPoint);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Add a new Monitoring Point
        /// </summary>
        /// <param name="id"></param>
        /// <param name="location"></param>
        /// <param name="name"></param>
        /// <param name="sensor"></param>
        /// <returns></returns>
        public bool AddNewMonitoringPoint(int id, PointF3D location, string name, ISensorModelObject sensor)
        {
            // Always throws. Callers must use the overload that takes the product.
            throw new NotSupportedException("Use MonitoringPointModel:AddNewMonitoringPoint with 5 parameters instead");
        }

        /// <summary>
        /// Add a new Monitoring Point
        /// </summary>
        /// <param name="id"></param>
        /// <param name="location"></param>
        /// <param name="name"></param>
        /// <param name="sensor"></param>
        /// <returns></returns>
        public bool AddNewMonitoringPoint(int id, PointF3D location, string name, ISensorModelObject sensor,TaltezoProduct product)
        {
            // The identifier comes from id and product: id 4 gives "MP.4" for IsVMS and IsHMS
            // products and "Mp4" otherwise, matching what LoadMonitoringPoints sees as container
            // names.
            string identifier = CreateIdentifier(id, product);

            IMonitoringPointModelObject mp = null;
            if (TaltezoProductUtils.IsMrc(product))
            {
                mp = new ClientConfiguration.MonitoringPointConfiguration.Model.MrcMonitoringPointModelObject(identifier);
            }
            else
            {
                mp = new MonitoringPointModelObject(identifier);
            }
            mp.Location = location;
            mp.Name = name;
            mp.Sensor = sensor;

            // Only a placeholder is replaced. If a live point already has this id, Dictionary.Add
            // throws ArgumentException, so this overload never returns false.
            if (_monitoringPointList.ContainsKey(id) && _monitoringPointList[id] is DeletedMonitoringPointModelObject)
            {
                _monitoringPointList.Remove (id);
            }

            _monitoringPointList.Add(id, mp);

            return true;
        }

        /// <summary>
        /// Update a given MonitoringPoint
        /// </summary>
        /// <param name="id"></param>
        /// <param name="location"></param>
        /// <param name="name"></param>
        /// <param name="sensor"></param>
        public bool UpdateMonitoringPoint(int id, PointF3D location, string name, ISensorModelObject sensor)
        {
            // Changes the stored object in place, placeholders included, and returns false for an
            // unknown id.
            if (_monitoringPointList.ContainsKey(id))
            {
                IMonitoringPointModelObject mp = _monitoringPointList[id];

                mp.Location = location;

                mp.Name = name;

                mp.Sensor = sensor;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Delete Monitoring Point with id
        /// </summary>
        public bool DeleteMonitoringPoint(int id)
        {
            if (_monitoringPointList.ContainsKey(id))
            {
                // The placeholder wraps the original point and keeps the same Id key, so
                // SaveMonitoringPoints can still match it to its container. Deleting an already
                // deleted point wraps the placeholder again.
                var originalMp = _monitoringPointList[id];

                // Replace the existing MonitoringPointModelObject with a DeletedMonitoringPointModelObject
                var deletedMp = new DeletedMonitoringPointModelObject (originalMp);

                // Remove followed by Add replaces the entry under the same key.
                _monitoringPointList.Remove(id);

                _monitoringPointList.Add(id, deletedMp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clean out the model.
        /// </summary>
        public void Clear()
        {
            // The vessel, navigation reference point and first MRU are not reset.
            _monitoringPointList.Clear();
            _equipmentList.Clear();
            _sensorList.Clear();
            // Also resets the shared IdentificationFactory singleton, which affects every user of
            // that instance.
            IdentificationFactory.Instance.Clear();
        }

        #region VesselChanged Events

        /// <summary>
        ///
        /// </summary>
        public event EventHandler<VesselDefinitionEventArgs> VesselDefinitionChanged;

        /// <summary>
        ///
        /// </summary>
        public event EventHandler<VesselShapeChangedEventArgs> VesselShapeChanged;

        /// <summary>
        ///
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<IEquipmentModelObject>> EquipmentChanged;

        /// <summary>
        ///
        /// </summary>
        public event EventHandler<ConfigurationItemEventArgs<IEquipmentModelObject>> EquipmentAdded;

        /// <summary>
        ///
        /// </summary>
        public event EventHandler<ItemIdEventArgs> EquipmentDeleted;

        #endregion

        private static bool IsVesselSpecificationBinary(Taltezo.HmiLib.VesselShape.Common.IVesselShapeSpecification specification)
        {
            var isBinary = false;

            // Only a BasicCustomShapeSpecification whose DrawingFormat is "IMAGE", in any case,
            // counts as binary. Any other type, or null, gives false.
            var format = (specification as BasicCustomShapeSpecification);
            if (format != null && string.Equals(format.DrawingFormat, "IMAGE", StringComparison.OrdinalIgnoreCase))
            {
                isBinary = true;
            }
            return isBinary;
        }

        private static bool FilterSensor(string candidate, string filter)
        {
            // true means the candidate is filtered out. For example FilterSensor("GNSS2", "gnss")
            // returns false, because the prefix matches.
            var result = true;
            if (candidate.StartsWith(filter, StringComparison.OrdinalIgnoreCase))
            {
                result = false;
            }
            return result;
        }

        private IMonitoringPointModelObject MonitoringPointByContainerName(string name)
        {
            // Finds the first point whose ContextName equals the container identifier, ignoring
            // case, or returns null if none does. Each call scans the whole list, placeholders
            // included.
            return _monitoringPointList.Values.FirstOrDefault(candidate => string.Equals(candidate.ContextName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static string CreateIdentifier(int monitoringPointID,TaltezoProduct product)
        {
            // The number is formatted with ENFormat.FrameworkCulture, so the identifier does not
            // depend on the user's culture settings.
            if (TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product))
            {
                return "MP." + monitoringPointID.ToString(ENFormat.FrameworkCulture);
            }
            else
            {
                return "Mp" + monitoringPointID.ToString(ENFormat.FrameworkCulture);
            }
        }

        /// <summary>
        /// The current rule for new storage containers defers to the product.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        private static bool ShouldCreateNewStorageContainer(TaltezoProduct product)
        {
            // Only IsVMS products write points that do not yet have a storage container.
            return TaltezoProductUtils.IsVMS(product);
        }

        /// <summary>
        /// Deletes the monitoring point container (and storage in the client) and all of its children.
        /// </summary>
        /// <param name="container"></param>
        protected static void DeleteStorageContainer(IStorageContainer container)
        {
            // Marks the container and its whole subtree through the recursive helper.
            MarkStorageContainer (container, true);
        }

        /// <summary>
        /// Undeletes the monitoringpoint container (and storage in the client) and all of its children.
        /// </summary>
        /// <param name="container"></param>
        protected static void UndeleteStorageContainer(IStorageContainer container)
        {
            // Clears the mark on the container and its whole subtree.
            MarkStorageContainer (container, false);
        }

        /// <summary>
        /// Marks the container (and storage in the client) and all of its children for deletion.
        /// </summary>
        /// <param name="container"></param>
        private static void MarkStorageContainer(IStorageContainer container, bool delete)
        {
            // Children are handled first, then the container itself, so every descendant ends up
            // with the same flag.
            foreach (var childContainer in container.ChildContainers)
            {
                MarkStorageContainer (childContainer, delete);
            }

            container.MarkedForDeletion = delete;
        }
    }
}
