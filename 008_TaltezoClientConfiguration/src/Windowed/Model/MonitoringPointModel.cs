using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.Model.Vessel;

using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

using Taltezo.UI.Forms;

using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Utility;
using Taltezo.ClientConfiguration.Windowed.Controller;

namespace Taltezo.ClientConfiguration.Windowed.Model
{   
	/// <summary>
    /// MonitoringPoint model implementation, containing monitoring point as well as equipment and sensor model 
    /// objects.
	/// </summary>
    public class MonitoringPointModel : IMonitoringPointModel, IMonitoringPointEditorModel, IExternalEquipmentModelEvents
	{
        #region Declarations
        /// <summary>
        /// Keyed by Id; a second object with an Id already present is not added.
        /// </summary>
        private Dictionary<int, IEquipmentModelObject> _equipmentList;
        /// <summary>
        /// Monitoring points keyed by Id. A deleted point stays as a
        /// DeletedMonitoringPointModelObject placeholder, so lookups and MonitoringPointList can
        /// return placeholders.
        /// </summary>
        private Dictionary<int, IMonitoringPointModelObject> _monitoringPointList;
        /// <summary>
        /// Keyed by Id; LoadSensorStatus removes the motion sensors it finds disabled.
        /// </summary>
        private Dictionary<int, IEquipmentModelObject> _sensorList;
        private IVesselModelObject _vessel;
        private IEquipmentModelObject _navReferencePoint;
        private IEquipmentModelObject _firstMru;

        /// <summary>
        /// Drawing source for the vessel. It is passed with each "vessel.svm" request and given to
        /// LoadFromExternalSource even when null.
        /// </summary>
        private IExternalSource _externalSource;
        #endregion

        #region Constructor
        /// <summary>
        /// Vessel, NavigationReferencePoint and FirstMru stay null until their Load methods run.
        /// </summary>
        public MonitoringPointModel()
		{
            this._equipmentList = new Dictionary<int, IEquipmentModelObject>();
            this._monitoringPointList = new Dictionary<int, IMonitoringPointModelObject>();
            this._sensorList = new Dictionary<int, IEquipmentModelObject>();
        }
        #endregion

        #region IExternalEquipmentModelEvents Members
        /// <summary>
        /// The Prism registry has been asked for a single object, a string, based on the requested context. 
        /// </summary>
        public event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;

        public IVesselModelObject Vessel
        {
            get { return this._vessel; }
            set { this._vessel = value; }
        }

        public IEquipmentModelObject NavigationReferencePoint
        {
            get { return this._navReferencePoint; }
            set { this._navReferencePoint = value; }
        }

        public virtual IEquipmentModelObject FirstMru
        {
            get { return this._firstMru; }
            set { this._firstMru = value; }
        }

        public int MaxMonitoringPoints { get; private set; }

        /// <summary>
        /// Add a sensor to the list of sensors.
        /// </summary>
        /// <param name="sensor">The equipment to add as sensor</param>
        /// <returns>Validity of the addition operation</returns>
        public bool AddSensor(IEquipmentModelObject sensor)
        {
            // A duplicate Id returns false and keeps the sensor already stored.
            if (!this._sensorList.ContainsKey(sensor.Id))
            {
                this._sensorList.Add(sensor.Id, sensor);
                return true;
            }
            return false;
        }

        public bool AddEquipment(IEquipmentModelObject equipment)
        {
            if (!this._equipmentList.ContainsKey(equipment.Id))
            {
                this._equipmentList.Add(equipment.Id, equipment);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create a ReferencePointTranslator
        /// </summary>
        /// <param name="product">The product being configured</param>
        /// <returns>ReferencePointTranslator to use in object Translate operations</returns>
        public IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product)
        {
            // Stays null when the reference object the product needs has not been loaded.
            // LoadFirstMru or LoadNavReferencePoint must therefore run first.
            IReferencePointTranslator translator = null;

            // MRC products translate relative to the first MRU, not the navigation reference
            // point.
            if (TaltezoProductUtils.IsMrc(product))
            {
                if (!(null == this.FirstMru))
                {
                    translator = new NavEngineReferencePointTranslator(this.FirstMru.Location);
                }
            }
            else if (TaltezoProductUtils.IsVMM(product) || TaltezoProductUtils.IsHMS(product))
            {
                translator = this.CreateDefaultTranslator(product);
            }
            else
            {
                // Nav Reference Point as default
                if (!(null == this.NavigationReferencePoint))
                {
                    translator = new NavEngineReferencePointTranslator(this.NavigationReferencePoint.Location);
                }
            }

            return translator;
        }

        /// <summary>
        /// Create default translator
        /// </summary>
        /// <param name="product">The product being configured</param>
        /// <returns>ReferencePointTranslator to use in object Translate operations</returns>
        public IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product)
        {
            // The product is not used; each call returns a new instance.
            return new DefaultReferencePointTranslator();
        }

        /// <summary>
        /// Load Navigation Reference Point position
        /// </summary>
        /// <param name="storageContainer">The container where configuration should be saved</param>
        /// <param name="translator">Translator to be used in model objects</param>
        /// <param name="product">The product being configured</param>
        /// <returns>true if successful</returns>
        public bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // VMM and HMS have no navigation reference point. The method returns true and leaves
            // the property as it was, which may be null.
            if (!TaltezoProductUtils.IsVMM(product) && !TaltezoProductUtils.IsHMS(product))
            {
                if (TaltezoProductUtils.IsMrc(product))
                {
                    // For MRC a CG object fills this property, while CreateNrpTranslator uses
                    // FirstMru for MRC.
                    this.NavigationReferencePoint = new CGModelObject(storageContainer.Identifier);
                }
                else
                {
                    this.NavigationReferencePoint = new NavigationReferenceModelObject(storageContainer.Identifier);
                }

                return this.NavigationReferencePoint.Load(storageContainer, translator);
            }

            return true;
        }

        /// <summary>
        /// Load the first MRU described in Equipment.
        /// </summary>
        /// <param name="storageContainer">The container where configuration should be saved</param>
        /// <param name="translator">Translator to be used in model objects</param>
        /// <returns>true if successful</returns>
        public virtual bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator)
        {
            // Replaces any earlier MRU, even when the Load below fails.
            this.FirstMru = new MRUModelObject(storageContainer.Identifier, AngleUnit.Degrees, true);
            return this.FirstMru.Load(storageContainer, translator);
        }

        /// <summary>
        /// Load vessel geometry. That is the equipment and monitoring points attached to the vessel
        /// </summary>
        /// <param name="container">The container where configuration should be loaded from</param>
        /// <param name="product">The product being configured</param>
        public bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote)
        {
            bool result = false;

            // Any earlier vessel is replaced before loading, so after a failed Load the Vessel
            // property holds the unloaded object.
            this.Vessel = new VesselModelObject(container.Identifier);
            if (this.Vessel.Load(container, navEngineIsRemote))
            {
                // Retrieve VesselShape model object.
                // We need the LOA and Beam value in order to make sure the shape is big enough to suit our needs
                if (null != this.PrismObjectRequestEvent)
                {
                    if (this.Vessel.IsVesselShapeCustomized)
                    {
                        // Worked out once before the request because both the FTP and the file
                        // source need it.
                        bool isVesselSpecificationBinary = IsVesselSpecificationBinary(this.Vessel.VesselSpecification);

                        // The Vessel Shape Specification can be loaded from a local file, on the current filesystem
                        // or remotely from a server.
                        PrismObjectEventArgs e = new PrismObjectEventArgs("vessel.svm", this._externalSource);
                        // Read request: a listener may return an existing source in e.Data.
                        // Anything that is not an IExternalSource is treated as none.
                        this.PrismObjectRequestEvent(this, e);
                        this._externalSource = e.Data as IExternalSource;
                        if (null == this._externalSource)
                        {
                            // Each remote setting is requested separately. A missing or non-string
                            // answer becomes null.
                            if (this.Vessel.IsVesselShapeLocatedRemote)
                            {
                                // Create a new IExternalSource implementation using data entered into the
                                // Platform Setup GUI
                                string ip = null;
                                string directory = null;
                                string username = null;
                                string password = null;
                                PrismObjectEventArgs ip_arg = new PrismObjectEventArgs("IPConnection", string.Empty);
                                this.PrismObjectRequestEvent(this, ip_arg);
                                ip = ip_arg.Data as string;
                                PrismObjectEventArgs dir_arg = new PrismObjectEventArgs("MiscDirectory", string.Empty);
                                this.PrismObjectRequestEvent(this, dir_arg);
                                directory = dir_arg.Data as string;
                                PrismObjectEventArgs usr_arg = new PrismObjectEventArgs("Username", string.Empty);
                                this.PrismObjectRequestEvent(this, usr_arg);
                                username = usr_arg.Data as string;
                                PrismObjectEventArgs pwd_arg = new PrismObjectEventArgs("Password", string.Empty);
                                this.PrismObjectRequestEvent(this, pwd_arg);
                                password = pwd_arg.Data as string;

                                // Pattern match the ip adress string
                                if (!string.IsNullOrEmpty(ip))
                                {
                                    try
                                    {
                                        // Only the host part before the first ':' is used, so
                                        // "host:21" becomes "host" and any port is dropped.
                                        int portSeparator = ip.IndexOf(":");
                                        string vesselServer = portSeparator >= 0 ? ip.Substring(0, portSeparator) : ip;
                                        // Lower-case file names are supported for every product
                                        // except MRC.
                                        bool supportLowerCase = !Taltezo.Services.Utils.TaltezoProductUtils.IsMrc(product);

                                        this._externalSource = new FTPSource(vesselServer, username, password,
                                                                                    directory, isVesselSpecificationBinary, supportLowerCase);

                                        // Notify listeners about the vessel shape
                                        e.Data = this._externalSource;
                                        // The same event args are sent again with Write access so
                                        // listeners can store the new source. A later read request
                                        // can then return it, and the source is not built again.
                                        e.AccessMode = PrismObjectEventArgs.Access.Write;
                                        this.PrismObjectRequestEvent(this, e);

                                        result = true;
                                    }
                                    catch (VesselSpecificationException vesselEx)
                                    {
                                        // Only VesselSpecificationException is caught here; any
                                        // other exception leaves LoadVesselGeometry. The message
                                        // box is modal on the calling thread.
                                        CaldeviaMessageBox.Show("Unable to load vessel illustration from server: " + vesselEx.Message,
                                                   "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);

                                        this._externalSource = null;
                                    }
                                }
                                else
                                {
                                    // Remote specification configured, but no remote address entered..?
                                    this._externalSource = null;
                                }
                            }
                            else
                            {
                                try
                                {
                                    // The local drawing is "vessel.svm" inside MiscDirectory. A
                                    // null directory makes Path.Combine throw
                                    // ArgumentNullException, which the FileNotFoundException
                                    // handler does not catch.
                                    PrismObjectEventArgs dir_arg = new PrismObjectEventArgs("MiscDirectory", string.Empty);
                                    this.PrismObjectRequestEvent(this, dir_arg);
                                    string directory = dir_arg.Data as string;
                                    this._externalSource =
                                        new FileSource(Path.Combine(directory, "vessel.svm"),
                                                        isVesselSpecificationBinary);

                                    // Notify listeners about the vessel shape
                                    e.Data = this._externalSource;
                                    // Write access hands the new file source to listeners so a
                                    // later read request can return it.
                                    e.AccessMode = PrismObjectEventArgs.Access.Write;
                                    this.PrismObjectRequestEvent(this, e);

                                    result = true;
                                }
                                catch (FileNotFoundException localEx)
                                {
                                    CaldeviaMessageBox.Show("Unable to load vessel illustration from disk: " + localEx.Message,
                                                               "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
                                    this._externalSource = null;
                                }
                            }
                        }
                        else
                        {
                            // A listener already supplied the source, so none is created.
                            result = true;
                        }
                    }
                }

                // This runs whenever the vessel itself loaded, even with no listener attached or
                // with a non-customized shape. In those cases _externalSource may be null or still
                // hold the source from an earlier call.
                result = this.Vessel.LoadFromExternalSource(this._externalSource);
            }
            return result;
        }

        /// <summary>
        /// Load monitoring point(s)
        /// </summary>
        /// <param name="container">The container where configuration should be loaded from</param>
        /// <param name="translator">Translator to be used in model objects</param>
        /// <param name="product">The product being configured</param>
        public bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            bool useLocalDefaultValue = false;
            // False is passed as the default value. The same variable then receives the success
            // flag.
            this.IsStatisticsDisabled = container.GetBoolean("DisableStatistics", useLocalDefaultValue, out useLocalDefaultValue);
            // Counts every child container. For example, 8 children with 2 marked for deletion
            // give 8.
            this.MaxMonitoringPoints = container.ChildContainers.Count;
            bool result = true;
            IMonitoringPointModelObject monitoringPoint;
            // All persisted containers
            foreach (IStorageContainer pcontainer in container.ChildContainers)
            {
                // Containers marked for deletion are skipped here but still counted in
                // MaxMonitoringPoints.
                if (!pcontainer.MarkedForDeletion)
                {
                    // Create a monitoring point based on identifier
                    monitoringPoint = MonitoringPointModelFactory.Instance.NewMonitoringPoint(product, pcontainer.Identifier);
                    // A failed Load sets result to false, but the loop goes on so the remaining
                    // points still load. A point that loads but is not valid is dropped without
                    // affecting result.
                    if (monitoringPoint.Load(pcontainer, translator))
                    { 
                        if (monitoringPoint.IsValid)
                        {
                            // Add monitoring point
                            this.AddNewMonitoringPoint(monitoringPoint);
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Save monitoring point(s)
        /// </summary>
        /// <param name="container">The container where configuration should be saved</param>
        /// <param name="translator">Translator to be used in model objects</param>
        /// <param name="product">The product being configured</param>
        public bool SaveMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product )
        {
            IMonitoringPointModelObject monitoringPoint;

            // A null container saves nothing and reports success.
            if (null != container)
            {
                foreach (IStorageContainer pcontainer in container.ChildContainers)
                {
                    // Containers are matched to points by ContextName, ignoring case. Containers
                    // with no matching point are left untouched.
                    monitoringPoint = this.MonitoringPointByContainerName(pcontainer.Identifier);

                    // The container is undeleted before saving so that a container earlier marked
                    // for deletion is written back.
                    if (null != monitoringPoint)
                    {
                        // Mark the container as OK when saving
                        UndeleteStorageContainer(pcontainer);

                        // Save monitoring point
                        if (!monitoringPoint.Save(pcontainer, translator))
                        {
                            // Stops at the first failed save. Containers already saved keep their
                            // new contents, and later ones are not saved.
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public virtual bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator,
                                        TaltezoProduct product)
        {
            IEquipmentModelObject equipment;
            bool success;

            foreach (IStorageContainer econtainer in container.ChildContainers)
            {
                // Reset on every pass so an identifier matching no prefix adds nothing.
                equipment = null;

                // FilterSensor returns false on a match, so each test means "identifier starts
                // with". Prefixes are tried in order and case-insensitively, and the first match
                // wins; "Mru2" becomes an MRU.
                if (!FilterSensor(econtainer.Identifier, "mru"))
                {
                    // The third MRU constructor argument is true only for VMM and HMS. MRUs here
                    // use radians, while LoadFirstMru uses degrees.
                    success = (TaltezoProductUtils.IsVMM(product) || TaltezoProductUtils.IsHMS(product));

                    equipment = new MRUModelObject(econtainer.Identifier, AngleUnit.Radians, success);
                }
                else if (!FilterSensor(econtainer.Identifier, "gnss"))
                {
                    // GNSS containers are ignored for products without GNSS support.
                    if (TaltezoProductUtils.SupportsGnss(product))
                    {
                        equipment = new GnssAntennaModelObject(econtainer.Identifier);
                        (equipment as GnssAntennaModelObject).SupportsSecondaryAntenna = TaltezoProductUtils.SupportsDualReceivers(product);
                    }
                }
                else if (!FilterSensor(econtainer.Identifier, "seapath"))
                {
                    equipment = new SeapathModelObject(econtainer.Identifier);
                }
                else if (!FilterSensor(econtainer.Identifier, "motion"))
                {
                    equipment = new MotionSensorModelObject(econtainer.Identifier);
                }

                if (null != equipment)
                {
                    // A failed Load aborts with false and keeps the sensors added so far. A sensor
                    // that loads but is disabled is not added.
                    if (equipment.Load(econtainer, translator))
                    {
                        if (!equipment.IsDisabled)
                        {
                            this.AddSensor(equipment);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public bool LoadSensorStatus(IStorageContainer container)
        {
            bool result = true;
            List<int> disabledSensors = new List<int>();
            MotionSensorModelObject motionSensor;
            IStorageContainer sensorSettings;
            bool success;
            int enable;
            string port;
            bool load;

            // We need the dynamic settings, here (i.e. Enable and Port)
            foreach (var sensor in this._sensorList.Values)
            {
                // Only motion sensors have a dynamic status; all other sensors are left as they
                // are.
                motionSensor = sensor as MotionSensorModelObject;
                if (null != motionSensor)
                {
                    // Settings are looked up by the sensor's ContextName. A missing child
                    // container returns false at once, before any removal, so sensors already
                    // found disabled stay in the sensor list.
                    sensorSettings = container.GetChildContainer(motionSensor.ContextName);
                    if (!(null == sensorSettings))
                    {
                        success = false;
                        // Enable defaults to 1 and PortSetup to "NONE". A failed read clears
                        // result, but the status is still updated from the values returned.
                        enable = sensorSettings.GetInteger("Enable", 1, out success);
                        result &= success;
                        port = sensorSettings.GetString("PortSetup", "NONE", out success);
                        result &= success;

                        // A sensor counts as enabled only when Enable is exactly 1 and PortSetup
                        // does not contain "none" in any case. For example, Enable 1 with "COM3"
                        // is enabled, Enable 1 with "None" is disabled, and Enable 2 with "COM3"
                        // is disabled.
                        motionSensor.UpdateStatus(1 == enable && !port.ToLowerInvariant().Contains("none"));
                        if (motionSensor.IsDisabled)
                        {
                            disabledSensors.Add(motionSensor.Id);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // Removals are collected first and applied after the loop because removing from a
            // Dictionary while enumerating its Values throws InvalidOperationException.
            foreach (int id in disabledSensors)
            {
                this._sensorList.Remove(id);
            }

            return result;
        }

        public bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // Matches only "Equipment" followed by digits, with exact case. "Equipment12" matches;
            // "equipment1" and "Equipment1a" do not.
            string pattern = "^Equipment\\d+$";
            IEquipmentModelObject equipment;
            string typeName;
            EquipmentType itemType;
            bool success;

            // A null container loads nothing and still reports success.
            if (null != container)
            {
                equipment = null;
                foreach (IStorageContainer econtainer in container.ChildContainers)
                {
                    if (!econtainer.MarkedForDeletion)
                    {
                        if (Regex.IsMatch(econtainer.Identifier, pattern))
                        {
                            typeName = econtainer.GetString("Type");
                            try
                            {
                                // Enum.Parse is case-sensitive and also accepts a numeric string.
                                // A null or unknown type throws ArgumentException
                                // (ArgumentNullException derives from it), and the item is
                                // skipped. An ArgumentException thrown inside CreateEquipment or
                                // Load is skipped the same way.
                                itemType = (EquipmentType)Enum.Parse(typeof(EquipmentType), typeName);
                                equipment = EquipmentModelObjectFactory.CreateEquipment(itemType, econtainer.Identifier);
                                // Types the factory does not build come back as null and are
                                // skipped.
                                if (null != equipment)
                                {
                                    if (equipment.Load(econtainer, translator))
                                    {
                                        this.AddEquipment(equipment);
                                    }
                                    else
                                    {
                                        // The first failed Load returns false. Equipment added
                                        // before it stays in the list.
                                        return false;
                                    }
                                }
                            }
                            catch (ArgumentException)
                            {
                                // Let's ignore that item, shall we?
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// LOA - Length Overall. Obtained from the IVesselModelObject, interface, but
        /// required from the IMonitoringPointEditorModel.
        /// </summary>
        public float LOA
        {
            get 
            {
                // Returns 0 when no vessel is loaded; the same holds for Beam and Height.
                if (!(null == this._vessel))
                {
                    return this._vessel.LOA;
                }

                return 0.0f;
            }
        }

        /// <summary>
        /// Beam. Obtained from the IVesselModelObject, interface, but
        /// required from the IMonitoringPointEditorModel.
        /// </summary>
        public float Beam
        {
            get 
            {
                if (!(null == this._vessel))
                {
                    return this._vessel.Beam;
                }

                return 0.0f;
            }
        }

        /// <summary>
        /// Height. Obtained from the IVesselModelObject, interface, but required from the IMonitoringPointEditorModel.
        /// </summary>
        public float Height
        {
            get 
            {
                if (!(null == this._vessel))
                {
                    return this._vessel.Height;
                }

                return 0.0f;
            }
        }

        /// <summary>
        /// Get the offset of a loaded model.
        /// </summary>
        public PointF3D VesselModelOffset
        {
            get
            {
                if (!(null == this._vessel))
                {
                    return this._vessel.VesselModelOffset;
                }

                // Returns PointF3D.Default when no vessel is loaded.
                return PointF3D.Default;
            }
        }

        /// <summary>
        /// Get the absolute reference point position.
        /// </summary>
        public ReferencePoint ReferencePoint
        {
            // A new origin with default orientation on every get, independent of the loaded data.
            get { return new ReadOnlyReferencePoint(PointF3D.Default, "Origin", RefPointOrientation.Default); }
        }

        /// <summary>
        /// If true, CPU statistics status messages are disabled.
        /// </summary>
        public bool IsStatisticsDisabled { get; protected set; }

        /// <summary>
        /// Get all IMonitoringPointModelObjects in the list.
        /// </summary>
        /// <value>The monitoring point list.</value>
        public ICollection<IMonitoringPointModelObject> MonitoringPointList
        {
            // A live view of the dictionary values, including deletion placeholders. Changing the
            // model while enumerating it throws InvalidOperationException.
            get { return this._monitoringPointList.Values; }
        }
        
        public ICollection<IEquipmentModelObject> EquipmentList
        {
            get { return this._equipmentList.Values; }
        }

        public ICollection<IEquipmentModelObject> SensorList
        {
            get { return this._sensorList.Values; }
        }

        public IVesselShapeSpecification VesselShape
        {
            get { return this._vessel.VesselSpecification; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Return the IMonitoringPointModelOobject, according to the input ID.
        /// </summary>
        /// <param name="id">
        /// ID of the monitoring point.
        /// </param>
        public IMonitoringPointModelObject MonitoringPointById(int id)
        {
            IMonitoringPointModelObject result = null;
    
            // Returns null for an unknown Id; may return a deletion placeholder.
            this._monitoringPointList.TryGetValue(id, out result);

            return result;
        }

        public IEquipmentModelObject EquipmentById(int id)
        {
            IEquipmentModelObject result = null;

            this._equipmentList.TryGetValue(id, out result);

            return result;
        }

        public IEquipmentModelObject SensorByID(int id)
        {
            IEquipmentModelObject result = null;

            this._sensorList.TryGetValue(id, out result);

            return result;
        }

        public bool AddNewMonitoringPoint(IMonitoringPointModelObject monitoringPoint)
        {
            // A deletion placeholder with the same Id gives way to the new point. A live point
            // with that Id is kept, and false is returned.
            if (this._monitoringPointList.ContainsKey(monitoringPoint.Id) &&
                this._monitoringPointList[monitoringPoint.Id] is DeletedMonitoringPointModelObject)
            {
                this._monitoringPointList.Remove(monitoringPoint.Id);
            }

            if (!this._monitoringPointList.ContainsKey(monitoringPoint.Id))
            {
                this._monitoringPointList.Add(monitoringPoint.Id, monitoringPoint);
                return true;
            }

            return false;
        }

        public bool AddNewMonitoringPoint(int id, PointF3D location, string name)
        {
            // Always throws, because the identifier depends on the product.
            throw new NotSupportedException("Use MonitoringPointModel:AddNewMonitoringPoint with 5 parameters instead");
        }

        /// <summary>
        /// Add a new monitoring point
        /// </summary>
        /// <param name="id">ID of new monitoring point</param>
        /// <param name="location">Coordinates of new monitoring point</param>
        /// <param name="name">Name of new monitoring point</param>
        /// <param name="product">The product being configured</param>
        /// <returns>Whether the point was added successfully or not.</returns>
        public bool AddNewMonitoringPoint(int id, PointF3D location, string name, TaltezoProduct product)
        {
            IMonitoringPointModelObject mpModel = null;

            // MRC points are built directly from the identifier; other products go through the
            // factory.
            if (TaltezoProductUtils.IsMrc(product))
            {
                string identifier = CreateIdentifier(id, product);
                mpModel = new MrcMonitoringPointModelObject(identifier);
            }
            else
            {
                mpModel = CreateNewMonitoringPoint(id, product);
            }

            mpModel.Location = location;
            mpModel.Name = name;

            // A deletion placeholder with this Id is replaced. If a live point holds the Id,
            // Dictionary.Add throws ArgumentException instead of returning false.
            if (this._monitoringPointList.ContainsKey(id) &&
                this._monitoringPointList[id] is DeletedMonitoringPointModelObject)
            {
                this._monitoringPointList.Remove(id);
            }

            this._monitoringPointList.Add(id, mpModel);

            return true;
        }

        public bool UpdateMonitoringPoint(int id, PointF3D location, string name)
        {
            // Always throws; the overload that takes a product does the update.
            throw new NotSupportedException("Use MonitoringPointModel:AddNewMonitoringPoint with 4 parameters instead");
        }

        /// <summary>
        /// Update a monitoring point
        /// </summary>
        public bool UpdateMonitoringPoint(int id, PointF3D location, string name, TaltezoProduct product)
        {
            // An unknown Id returns false and creates nothing.
            if (this._monitoringPointList.ContainsKey(id))
            {
                IMonitoringPointModelObject mpModel = null;
                // The placeholder is replaced by a fresh factory object with the same ContextName,
                // so the point saves back into its original container. Only location and name are
                // set on it.
                if (this._monitoringPointList[id] is DeletedMonitoringPointModelObject)
                {
                    IMonitoringPointModelObject deletedMonitoringPoint = this._monitoringPointList[id];
                    this._monitoringPointList.Remove(id);

                    mpModel = MonitoringPointModelFactory.Instance.NewMonitoringPoint(product,
                                                            deletedMonitoringPoint.ContextName);
                    this._monitoringPointList.Add(id, mpModel);
                }
                else
                {
                    mpModel = this._monitoringPointList[id];
                }

                mpModel.Location = location;
                mpModel.Name = name;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Delete a monitoring point.
        /// </summary>
        public bool DeleteMonitoringPoint(int id)
        {
            // An unknown Id returns false.
            if (this._monitoringPointList.ContainsKey(id))
            {
                // The configuration store doesn't support deleting single monitoring points.. Yet..
                IMonitoringPointModelObject monitoringPoint = this._monitoringPointList[id];
                // The point is replaced rather than removed, so its Id stays taken until
                // AddNewMonitoringPoint or UpdateMonitoringPoint swaps out the placeholder.
                IMonitoringPointModelObject nullInstance = new DeletedMonitoringPointModelObject(monitoringPoint);
                this._monitoringPointList.Remove(id);

                // When adding a new monitoring point at this location, the storage container needs to
                // be marked properly so that its contents are overwritten entirely.
                this._monitoringPointList.Add(id, nullInstance);
                return true;
            }

            return false;
        }

        public void Clear()
        {
            // Vessel, reference objects, the drawing source and MaxMonitoringPoints are kept.
            // IdentificationFactory.Instance is shared, so its Clear affects every user of it.
            this._monitoringPointList.Clear();
            this._equipmentList.Clear();
            this._sensorList.Clear();
            IdentificationFactory.Instance.Clear();
        }
        #endregion

        #region IMonitoringPointModelObjectEvents Members
        /// <summary>
        /// Convenient for notification before doing the actual definition change... 
        /// allows view to capture current state before change
        /// </summary>
        public event EventHandler<VesselDefinitionEventArgs> VesselDefinitionChanged;

        /// <summary>
        /// LOA, beam or height value have been changed.
        /// </summary>
        public event EventHandler<VesselShapeChangedEventArgs> VesselShapeChanged;

        public event EventHandler<ConfigurationItemEventArgs<IEquipmentModelObject>> EquipmentChanged;
        public event EventHandler<ConfigurationItemEventArgs<IEquipmentModelObject>> EquipmentAdded;
        public event EventHandler<ItemIdEventArgs> EquipmentDeleted;
        #endregion

        #region Private methods
        /// <summary>
        /// Check whether or not the vessel outline has been defined through a (binary) image file or an ISC shape file.
        /// </summary>
        /// <param name="specification">The IVesselShapeSpecification that should be tested.</param>
        /// <returns>true if the offered vessel geometry was described using an image file, false in any other case.</returns>
        private static bool IsVesselSpecificationBinary(IVesselShapeSpecification specification)
        {
            // Without the specification getting explicit knowledge of any underlying implementation subclasses, we
            // can only test for strings to tell whether or not a binary image format is being used. We know that
            // ISC is used when no image format, and no shapes are present. 
            bool result = false;
            BasicCustomShapeSpecification candidateSpecification = specification as BasicCustomShapeSpecification;

            if (!(null == candidateSpecification))
            {
                // "IMAGE" is compared ignoring case. Any other format, or any other specification
                // type, counts as non-binary.
                result = string.Equals(candidateSpecification.DrawingFormat, "IMAGE",
                                    StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }

        private static bool FilterSensor(string candidate, string filter)
        {
            bool result = true;
            // Returns false on a match. An empty filter matches every candidate.
            if (candidate.StartsWith(filter, StringComparison.OrdinalIgnoreCase))
            {
                result = false;
            }

            return result;
        }

        private IMonitoringPointModelObject MonitoringPointByContainerName(string name)
        {
            // All persisted containers
            return this._monitoringPointList.Values.FirstOrDefault(candidate => string.Equals(candidate.ContextName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static string CreateIdentifier(int monitoringPointID, TaltezoProduct product)
        {
            if (TaltezoProductUtils.IsVMM(product) || TaltezoProductUtils.IsHMS(product))
            {
                // Id 3 becomes "Location3" for VMM and HMS and "Mp3" for other products.
                return "Location" + monitoringPointID.ToString(ENFormat.FrameworkCulture);
            }
            return "Mp" + monitoringPointID.ToString(ENFormat.FrameworkCulture);
        }

        private static IMonitoringPointModelObject CreateNewMonitoringPoint(int monitoringPointID, TaltezoProduct product)
        {
            string identifier = CreateIdentifier(monitoringPointID, product);
            return MonitoringPointModelFactory.Instance.NewMonitoringPoint(product, identifier);
        }

        /// <summary>
        /// Recursively ensure that this container, and any subcontainers hanging off it, are marked for deletion.
        /// </summary>
        /// <param name="container">
        /// The IStorageContainer that is to be cleaned up.
        /// </param>
        protected static void DeleteStorageContainer(IStorageContainer container)
        {
            // Children are marked before their parent. Recursion goes as deep as the container
            // nesting.
            foreach (IStorageContainer child in container.ChildContainers)
            {
                DeleteStorageContainer(child);
            }
            container.MarkedForDeletion = true;
        }

        /// <summary>
        /// Ensure that this container is not marked for deletion.
        /// </summary>
        /// <param name="container">
        /// The IStorageContainer that is to be revived.
        /// </param>
        protected static void UndeleteStorageContainer(IStorageContainer container)
        {
            // Only this container is revived; its children keep their deletion flag.
            container.MarkedForDeletion = false;
        }

        #endregion
    }
}
