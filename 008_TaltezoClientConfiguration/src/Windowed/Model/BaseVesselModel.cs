/*
 * Holds an editable vessel configuration in memory: the vessel geometry, monitoring points,
 * sensors and equipment, each collection kept in a dictionary keyed by the object's Id. The Load
 * methods walk the child containers of a storage container. They pick a model object by identifier
 * prefix or by a stored Type value, load it through a reference-point translator and add it to the
 * matching dictionary. Deleting equipment swaps the entry for a DeletedEquipmentModelObject
 * wrapper, and the Add methods let a new object take over an Id held by such a wrapper. Vessel
 * shape files are found and written through PrismObjectRequestEvent, whose handlers answer by
 * filling the event args' Data. CreateNrpTranslator reads FirstMru or NavReferencePoint, so those
 * must be loaded before it can return a translator for products that need them.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;

	using Taltezo.ClientConfiguration.VesselConfiguration.Model;
	using Taltezo.ClientConfiguration.Windowed.Controller;
	using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
	using Taltezo.HmiLib.VesselShape.Common;
	using Taltezo.HmiLib.VesselShape.Drawing;
	using Taltezo.HmiLib.VesselShape.Model;
	using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
	using Taltezo.HmiLib.VesselShape.Model.Vessel;
	using Taltezo.Services.i18n;
	using Taltezo.Services.Utils;
	using Taltezo.UI.Forms;



	/// <summary>
	/// Abstract base for both model interfaces. Subclasses reach the sensor and equipment
	/// dictionaries through protected properties and may override NavReferencePoint, FirstMru,
	/// LoadSensors, LoadFirstMru and Clear.
	/// </summary>
	public abstract class BaseVesselModel : IBaseVesselModel, IVesselEditorModel {

		/// <summary>
		/// Stays null until the Vessel getter or LoadVesselGeometry creates a model, and becomes
		/// null again after Clear.
		/// </summary>
		private IVesselModelObject _vesselModel;
		private IEquipmentModelObject _navigationReferencePoint;
		private IEquipmentModelObject _firstMru;
		/// <summary>
		/// Keyed by monitoring point Id; a DeletedMonitoringPointModelObject entry may be replaced
		/// by AddNewMonitoringPoint.
		/// </summary>
		private Dictionary<int, IMonitoringPointModelObject> _monitoringPointList;
		private IDictionary<int, IEquipmentModelObject> _sensors;
		/// <summary>
		/// After DeleteEquipment this may hold DeletedEquipmentModelObject wrappers, so
		/// EquipmentList and EquipmentById can return them.
		/// </summary>
		private Dictionary<int, IEquipmentModelObject> _equipment;
		/// <summary>
		/// Source of the vessel shape file, set by LoadVesselGeometry, by the VesselShape setter
		/// from the handler's reply, or directly through VesselShapeSource.
		/// </summary>
		private IExternalSource _externalSource;

		/// <summary>
		/// Only the dictionaries are created here; the vessel model, reference points and shape
		/// source stay null until loaded or assigned.
		/// </summary>
		public BaseVesselModel(TaltezoProduct product) {
			this.Product = product;
			_monitoringPointList = new Dictionary<int, IMonitoringPointModelObject>();
			_sensors = new Dictionary<int, IEquipmentModelObject>();
			_equipment = new Dictionary<int, IEquipmentModelObject>();
		}

		public TaltezoProduct Product { get; protected set; }

		/// <summary>
		/// Works as a request channel: a handler reads the key given to the args, such as
		/// "vessel.svm" or "MiscDirectory", and writes its answer into Data, which the raiser reads
		/// back after the call returns.
		/// </summary>
		public event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;

		#region IVesselEditorModel Members

		/// <summary>
		/// While no vessel model exists, reads return 0 and writes are dropped; unlike the Vessel
		/// getter these properties never create one.
		/// </summary>
		public float LOA {
			get { return _vesselModel != null ? _vesselModel.LOA : 0; } 
			set { if(_vesselModel != null) { _vesselModel.LOA = value; } }
		}

		public float Beam {
			get { return _vesselModel != null ? _vesselModel.Beam : 0; } 
			set { if(_vesselModel != null) { _vesselModel.Beam = value; } }
		}

		public float Height {
			get { return _vesselModel != null ? _vesselModel.Height : 0; }
			set { if (_vesselModel != null) { _vesselModel.Height = value; } }
		}

		public PointF3D VesselModelOffset {
			get { return _vesselModel != null ? _vesselModel.VesselModelOffset : PointF3D.Default; }
			set { if(_vesselModel != null) { _vesselModel.VesselModelOffset = value; } }
		}

		public ushort VesselModelChecksum {
			get { return _vesselModel != null ? _vesselModel.VesselModelChecksum : (ushort)0; }
			set { if (_vesselModel != null) { _vesselModel.VesselModelChecksum = value; } }
		}

		/// <summary>
		/// Builds a new read-only origin point on each read; it does not depend on any loaded data.
		/// </summary>
		public ReferencePoint ReferencePoint {
			get {
				return new ReadOnlyReferencePoint(PointF3D.Default, "Origin", RefPointOrientation.Default);
			}
		}

		/// <summary>
		/// These are live views of the dictionary values, so later Add and Delete calls show up in
		/// them, and changing a dictionary while enumerating its view throws
		/// InvalidOperationException.
		/// </summary>
		public ICollection<IMonitoringPointModelObject> MonitoringPointList {
			get { return _monitoringPointList.Values; }
		}

		public ICollection<IEquipmentModelObject> SensorList {
			get { return _sensors.Values; }
		}

		public ICollection<IEquipmentModelObject> EquipmentList {
			get { return _equipment.Values; }
		}

		/// <summary>
		/// The getter creates a DefaultVesselModelObject on first use, so it never returns null;
		/// setting null just makes the next read create a fresh default.
		/// </summary>
		public IVesselModelObject Vessel {
			get {
				if(_vesselModel == null) {
					_vesselModel = new DefaultVesselModelObject();
				}
				return _vesselModel;
			}
			set { _vesselModel = value; }
		}

		public virtual IEquipmentModelObject NavReferencePoint {
			get { return _navigationReferencePoint; }
			set { _navigationReferencePoint = value; }
		}

		public virtual IEquipmentModelObject FirstMru {
			get { return _firstMru; }
			set { _firstMru = value; }
		}

		public IVesselShapeSpecification VesselShape {
			get {
				if (Vessel != null) {
					return Vessel.VesselSpecification;
				}
				return null;
			}
			// Stores the shape, then, if a handler is subscribed, asks it to write or delete
			// "vessel.svm". Image- and text-based shapes send their ExternalSource with Write
			// access; any other value, null included, sends a Delete request with null Data.
			set {
				Vessel.VesselSpecification = value;
				if (PrismObjectRequestEvent != null) {
					PrismObjectEventArgs eventArgs = new PrismObjectEventArgs("vessel.svm", _externalSource);
					eventArgs.AccessMode = PrismObjectEventArgs.Access.Write;
					if (value is ImageBasedVesselShapeSpecification) {
						eventArgs.Data = (value as ImageBasedVesselShapeSpecification).ExternalSource;
					}
					else if (value is TextBasedVesselShapeSpecification) {
						eventArgs.Data = (value as TextBasedVesselShapeSpecification).ExternalSource;
					}
					else {
						eventArgs.AccessMode = PrismObjectEventArgs.Access.Delete;
						eventArgs.Data = null;
					}
					eventArgs.Updated = true;
					PrismObjectRequestEvent(this, eventArgs);
					// Takes whatever Data the handler left in the args, so a handler can replace
					// the source, and a Delete leaves this null.
					_externalSource = eventArgs.Data as IExternalSource;
				}
			}
		}

		/// <summary>
		/// Returns the external source of the loaded vessel shape. This is used normally in the save
		/// when pushing the updates to the remote location.
		/// </summary>
		public IExternalSource VesselShapeSource {
			get { return _externalSource; }
			set { _externalSource = value; }
		}

		/// <summary>
		/// Set only by LoadEquipment: 1 for HMS products, otherwise the number of children named
		/// like "Equipment3", counting those marked for deletion.
		/// </summary>
		public int MaxEquipmentCount { get; private set; }

		protected IDictionary<int, IEquipmentModelObject> EquipmentDictionary { 
			get { return _equipment; } 
		}

		protected IDictionary<int, IEquipmentModelObject> SensorDictionary { get { return _sensors; } }

		/// <summary>
		/// Loads the monitoring points from the source
		/// </summary>
		/// <param name="container">The source</param>
		public bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product) {
			bool success = true;
			foreach(IStorageContainer childContainer in container.ChildContainers) {
				if(!childContainer.MarkedForDeletion) {
					IMonitoringPointModelObject monitoringPoint = Windowed.Model.Utility.MonitoringPointModelFactory.Instance.NewMonitoringPoint(product, childContainer.Identifier);
					if(monitoringPoint.Load(childContainer, translator, new Dictionary<string, ISensorModelObject>(), false)) {
						if(monitoringPoint.IsValid) {
							AddNewMonitoringPoint(monitoringPoint);
						}
					} else {
						success = false;
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Chooses the sensor type by case-insensitive identifier prefix, first match wins, in the
		/// order mru, gnss, seapath, nidaq, interrogator, motion. For example "MRU2" gives an
		/// MRUModelObject and "Motion1" a MotionSensorModelObject, while "nidaq0" and unknown
		/// prefixes give nothing. The first failed Load returns false at once, keeping the sensors
		/// already added. Disabled sensors are not stored, and a second sensor with an existing Id
		/// makes Dictionary.Add throw.
		/// </summary>
		public virtual bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator) {
			foreach(IStorageContainer childContainer in container.ChildContainers) {
				IEquipmentModelObject sensor = null;
				if(!BaseVesselModel.FilterSensor(childContainer.Identifier, "mru")) {
					sensor = new MRUModelObject(childContainer.Identifier);
				}
				else if (!BaseVesselModel.FilterSensor(childContainer.Identifier, "gnss")) {
					sensor = new GnssAntennaModelObject(childContainer.Identifier);
					(sensor as GnssAntennaModelObject).SupportsSecondaryAntenna = TaltezoProductUtils.SupportsDualReceivers(this.Product);
				}
				else if (!BaseVesselModel.FilterSensor(childContainer.Identifier, "seapath")) {
					sensor = new SeapathModelObject(childContainer.Identifier);
				}
				else if (!BaseVesselModel.FilterSensor(childContainer.Identifier, "nidaq")) {
					// Matching nidaq explicitly leaves sensor null so these containers are skipped
					// without reaching the later prefixes.
					sensor = null;
				}
				else if (!BaseVesselModel.FilterSensor(childContainer.Identifier, "interrogator")) {
					sensor = new InterrogatorModelObject(childContainer.Identifier);
				}
				else if (!BaseVesselModel.FilterSensor(childContainer.Identifier, "motion")) {
					sensor = new MotionSensorModelObject(childContainer.Identifier);
				}
				if (sensor != null) {
					if(sensor.Load(childContainer, translator)) {
						if(!sensor.IsDisabled) {
							_sensors.Add(sensor.Id, sensor);
						}
					} else {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Meant to run after LoadSensors, since only motion sensors already in _sensors are
		/// updated, each from the child container named by its ContextName. If any such container
		/// is missing, the method returns false before removing anything.
		/// </summary>
		public bool LoadSensorStatus(IStorageContainer container) {
			bool success = true;
			var disabledMRUList = new List<int>();
			foreach(IEquipmentModelObject sensor in _sensors.Values) {
				MotionSensorModelObject motionSensor = sensor as MotionSensorModelObject;
				if(motionSensor != null) {
					var motionContainer = container.GetChildContainer(motionSensor.ContextName);
					if(motionContainer != null) {
						bool succ = false;
						// Missing keys default to Enable 1 and PortSetup "NONE". A sensor is
						// enabled only when Enable is 1 and PortSetup does not contain "none" in
						// any case, so Enable 1 with "COM3" enables it and Enable 1 with "None"
						// disables it.
						int enable = motionContainer.GetInteger("Enable", 1, out succ);
						success &= succ;
						var portSetup = motionContainer.GetString("PortSetup", "NONE", out succ);
						success &= succ;
						motionSensor.UpdateStatus(enable == 1 && !portSetup.ToLowerInvariant().Contains("none"));
						if(motionSensor.IsDisabled) {
							disabledMRUList.Add(motionSensor.Id);
						}
					}
					else {
						return false;
					}
				}
			}

			// Disabled sensors are removed after the loop because removing while enumerating
			// _sensors.Values would throw.
			foreach(int mru in disabledMRUList) {
				_sensors.Remove(mru);
			}

			return success;
		}

		/// <summary>
		/// Inverted test: returns false when the candidate starts with the filter, ordinal and
		/// ignoring case, so FilterSensor("GNSS1", "gnss") is false and means a match.
		/// </summary>
		protected static bool FilterSensor(string candidate, string filter) {
			bool filtered = true;
			if(candidate.StartsWith(filter, StringComparison.OrdinalIgnoreCase)) {
				filtered = false;
			}
			return filtered;
		}

		/// <summary>
		/// A null container returns true and leaves MaxEquipmentCount unchanged.
		/// </summary>
		public bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product) {
			bool returnValue = true;
			// Matches "Equipment" followed only by digits: "Equipment12" passes, "Equipment" and
			// "Equipment3a" do not.
			string EQUIPMENT_PATTERN = @"^Equipment\d+$";
			if(container != null) {
				IEquipmentModelObject equipment = null;
				if(TaltezoProductUtils.IsHMS(product)) {
					this.MaxEquipmentCount = 1;
				}
				else {
					this.MaxEquipmentCount = container.ChildContainers.Count(childContainer => Regex.IsMatch(childContainer.Identifier, EQUIPMENT_PATTERN));
				}

				foreach(IStorageContainer childContainer in container.ChildContainers) {
					if(!childContainer.MarkedForDeletion) {
						if(!Regex.IsMatch(childContainer.Identifier, EQUIPMENT_PATTERN)) {
							continue;
						}
						string typeString = childContainer.GetString("Type");
						try {
							// Enum.Parse is case-sensitive and also accepts numeric strings. An
							// unknown or missing Type throws an ArgumentException subclass, caught
							// below, so that container is skipped without changing the result.
							EquipmentType equipmentType = (EquipmentType)Enum.Parse(typeof(EquipmentType), typeString);
							equipment = EquipmentModelObjectFactory.CreateEquipment(equipmentType, childContainer.Identifier);
							if(equipment != null) {
								if(equipment.Load(childContainer, translator)) {
									// The &= keeps loading after a duplicate Id but makes the
									// overall result false.
									returnValue &= this.AddNewEquipment(equipment);
								} else {
									returnValue = false;
								}
							}
						}
						catch(ArgumentException) { }
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Loads the navigation reference point from the source
		/// </summary>
		/// <param name="storageContainer">The source</param>
		public bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product) {
			if(
				!TaltezoProductUtils.IsVMS(product) &&
				!TaltezoProductUtils.IsHMS(product) &&
				!TaltezoProductUtils.IsRadius(product)
				) {
				if(TaltezoProductUtils.IsMrc(product)) {
					CGModelObject cg = new CGModelObject(storageContainer.Identifier);
					NavReferencePoint = cg;
					return cg.Load(storageContainer, translator);
				}
				else {
					NavigationReferenceModelObject navRef = new NavigationReferenceModelObject(storageContainer.Identifier);
					NavReferencePoint = navRef;
					return navRef.Load(storageContainer, translator);
				}
			}
			return true;
		}

		/// <summary>
		/// Assigned before Load, so FirstMru is set even if loading fails; the cast selects the
		/// IConfigurationModelObject Load overload.
		/// </summary>
		public virtual bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator) {
			this.FirstMru = new MRUModelObject(storageContainer.Identifier, AngleUnit.Degrees, true);
			return ((IConfigurationModelObject)this.FirstMru).Load(storageContainer, translator);
		}

		/// <summary>
		/// Connect to a vessel shape attached as a IVesselShapeSpecification
		/// </summary>
		/// <param name="container">The source</param>
		/// <param name="product">The product</param>
		/// <param name="navEngineIsRemote">True if it's a HMMR device</param>
		public bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote) {
			// Load the obligatory information about allowed scope and the scripting reference to the custom shape file (if any).
			bool success = false;
			// The old vessel is replaced first, so a failed load still leaves the new, partly
			// loaded object in place.
			this.Vessel = new VesselModelObject(container.Identifier);
			if(this.Vessel.Load(container, navEngineIsRemote)) {
				if(this.Vessel.IsVesselShapeCustomized) {
					string errorMessage;
					// The shape counts as binary only for a custom shape whose DrawingFormat is
					// "IMAGE".
					bool isBinary = IsVesselSpecificationBinary(this.Vessel.VesselSpecification);
					// The out argument overwrites _externalSource, and on failure it becomes null.
					if(LoadVesselCustomShape(product, isBinary, this.Vessel.IsVesselShapeLocatedRemote, out this._externalSource, out errorMessage)) {
						success = this.Vessel.LoadFromExternalSource(_externalSource);
					}
					else {
						CaldeviaMessageBox.Show(errorMessage, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Warning);
						success = false;
					}

				} else {
					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// With no handler subscribed it returns false with a null source and an empty message. It
		/// first asks for an existing "vessel.svm" source and succeeds at once if one is returned.
		/// Otherwise it builds an FTPSource for remote shapes or a FileSource for local ones, then
		/// sends it back with Write access so the handler can keep it. Only
		/// VesselSpecificationException and FileNotFoundException become error messages; other
		/// exceptions pass to the caller.
		/// </summary>
		public bool LoadVesselCustomShape(TaltezoProduct product, bool isBinary, bool isRemote, out IExternalSource source, out string errorMessage) {
			bool success = false;
			source = null;
			errorMessage = string.Empty;
			if(this.PrismObjectRequestEvent != null) {
				PrismObjectEventArgs eventArgs = new PrismObjectEventArgs("vessel.svm", source);
				this.PrismObjectRequestEvent(this, eventArgs);
				source = eventArgs.Data as IExternalSource;

				if(source == null) {
					if(isRemote) {
						string ipConnection = string.Empty;
						string miscDirectory = string.Empty;
						string username = string.Empty;
						string password = string.Empty;

						// Each setting is requested with its own args; a reply that is not a
						// string reads as null.
						PrismObjectEventArgs eventArgs2 = new PrismObjectEventArgs("IPConnection", string.Empty);
						this.PrismObjectRequestEvent(this, eventArgs2);
						ipConnection = eventArgs2.Data as string;
						eventArgs2 = new PrismObjectEventArgs("MiscDirectory", string.Empty);
						this.PrismObjectRequestEvent(this, eventArgs2);
						miscDirectory = eventArgs2.Data as string;
						eventArgs2 = new PrismObjectEventArgs("Username", string.Empty);
						this.PrismObjectRequestEvent(this, eventArgs2);
						username = eventArgs2.Data as string;
						eventArgs2 = new PrismObjectEventArgs("Password", string.Empty);
						this.PrismObjectRequestEvent(this, eventArgs2);
						password = eventArgs2.Data as string;
						if(!string.IsNullOrEmpty(ipConnection)) {
							try {
								// The FTP host is the text before the first colon; a value
								// without a colon is the host itself.
								string ftpAddress = ipConnection.IndexOf(":") < 0 ? ipConnection : ipConnection.Substring(0, ipConnection.IndexOf(":"));
								bool isVessel = !TaltezoProductUtils.IsMrc(product);
								source = new FTPSource(ftpAddress, username, password, miscDirectory, isBinary, isVessel);
								// Reuses the first args so the handler gets the "vessel.svm" key
								// together with the new source and Write access.
								eventArgs.Data = source;
								eventArgs.AccessMode = PrismObjectEventArgs.Access.Write;
								this.PrismObjectRequestEvent(this, eventArgs);
								success = true;
							}
							catch(VesselSpecificationException spec) {
								errorMessage = "Unable to load vessel illustration from server: " + spec.Message;
								source = null;
							}
						}
						else {
							errorMessage = "Unable to load vessel illustration. Source is marked as remote, but no FTP address is specified.";
							source = null;
						}

					}
					else {
						try {
							string miscDirectory;
							PrismObjectEventArgs eventArgsMisc = new PrismObjectEventArgs("MiscDirectory", string.Empty);
							this.PrismObjectRequestEvent(this, eventArgsMisc);
							miscDirectory = eventArgsMisc.Data as string;
							// The file is always named vessel.svm inside the directory the handler
							// supplies.
							source = new FileSource(Path.Combine(miscDirectory, "vessel.svm"), isBinary);
							eventArgs.Data = source;
							eventArgs.AccessMode = PrismObjectEventArgs.Access.Write;
							this.PrismObjectRequestEvent(this, eventArgs);
							success = true;
						}
						catch(FileNotFoundException ex) {
							errorMessage = "Unable to load vessel illustration from disk: " + ex.Message;
							source = null;
						}
					}
				}
				else {
					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// MRC products translate from the first MRU's location, VMS and HMS use the default
		/// translator, and all others use the navigation reference point. The result is null while
		/// the needed point is not yet loaded.
		/// </summary>
		public IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product) {
			IReferencePointTranslator translator = null;
			if(TaltezoProductUtils.IsMrc(product)) {
				if(this.FirstMru != null) {
					translator = new NavEngineReferencePointTranslator(this.FirstMru.Location);
				}
			}
			else if(TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product)) {
				translator = CreateDefaultTranslator(product);
			}
			else if(this.NavReferencePoint != null) {

				translator = new NavEngineReferencePointTranslator(this.NavReferencePoint.Location);
			}
			return translator;
		}

		public IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product) {
			IReferencePointTranslator translator;
			translator = new DefaultReferencePointTranslator();
			return translator;
		}
		/// <summary>
		/// Get an equipment based on its ID
		/// </summary>
		/// <param name="id">The ID</param>
		/// <returns>The equipment if found, null otherwise</returns>
		public IEquipmentModelObject EquipmentById(int id) {
			IEquipmentModelObject equipment = null;
			_equipment.TryGetValue(id, out equipment);
			return equipment;
		}

		/// <summary>
		/// Add a new sensor to the current list of sensors
		/// </summary>
		/// <param name="sensor">The sensor to add</param>
		public bool AddNewSensor(IEquipmentModelObject sensor) {
			bool success = true;
			if(_sensors.ContainsKey(sensor.Id)) {
				if(_sensors[sensor.Id] is DeletedEquipmentModelObject) {
					_sensors.Remove(sensor.Id);
				} else {
					// This should not happen because the Equipment factory provides incremental IDs is all (tries to fill the gaps as well)
					success = false;
				}
			}
			if(success) {
				_sensors.Add(sensor.Id, sensor);
			}
			return success;
		}

		/// <summary>
		/// Add a new equipment to the current list of equipments
		/// </summary>
		/// <param name="equipment">The equipment to add</param>
		public bool AddNewEquipment(IEquipmentModelObject equipment) {
			bool success = true;
			if(_equipment.ContainsKey(equipment.Id)) {
				if(_equipment[equipment.Id] is DeletedEquipmentModelObject) {
					_equipment.Remove(equipment.Id);
				} else {
					// This should not happen because the Equipment factory provides incremental IDs is all (tries to fill the gaps as well)
					success = false;
				}
			}
			if(success) {
				_equipment.Add(equipment.Id, equipment);
			}
			return success;
		}

		/// <summary>
		/// Create an equipment an add it to the list of the loaded vessel model
		/// </summary>
		/// <param name="id">The ID</param>
		/// <param name="type">The equipment type</param>
		/// <param name="location">The physical location</param>
		/// <param name="size">The dimensions</param>
		/// <param name="direction">The direction</param>
		/// <param name="name">The name</param>
		public bool AddNewEquipment(TaltezoProduct product, int id, EquipmentType type, PointF3D location, SizeF3D size, float direction, string name) {
			bool success = true;
			IEquipmentModelObject equipment = null;
			equipment = EquipmentModelObjectFactory.CreateEquipment(type, CreateEquipmentName(product, id));
			success = (equipment != null);
			if(success) {
				equipment.Location = location;
				equipment.Size = size;
				equipment.Direction = direction;
				equipment.Name = name;
				success = this.AddNewEquipment(equipment);
			}
			return success;
		}

		/// <summary>
		/// Overwrites location, size, direction and name on whatever entry holds the Id; returns
		/// false only for an unknown Id.
		/// </summary>
		public bool UpdateEquipment(int id, PointF3D location, SizeF3D size, float direction, string name) {
			if(_equipment.ContainsKey(id)) {
				IEquipmentModelObject equipment = _equipment[id];
				equipment.Location = location;
				equipment.Size = size;
				equipment.Direction = direction;
				equipment.Name = name;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Delete an sensor
		/// </summary>
		/// <param name="id">The ID of the sensor to delete</param>
		public bool DeleteSensor(int id) {
			if(_sensors.ContainsKey(id)) {
				IEquipmentModelObject equipment = _sensors[id];
				new DeletedEquipmentModelObject(equipment);
				_sensors.Remove(id);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Delete an equipment
		/// </summary>
		/// <param name="id">The ID of the equipment to delete</param>
		public bool DeleteEquipment(int id) {
			if(_equipment.ContainsKey(id)) {
				IEquipmentModelObject equipment = _equipment[id];
				// The wrapper keeps the original object, so the deleted item stays visible through
				// EquipmentList and EquipmentById.
				IEquipmentModelObject deleted = new DeletedEquipmentModelObject(equipment);

				// Moves the deleted reference from the normal location to the back of the list, this is done because
				// we want to avoid _equipment to be equal to DeletedModels before saving is performed
				_equipment.Remove(id);
				_equipment.Add(id, deleted);
				return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Also clears the shared IdentificationFactory instance; after this the Vessel getter
		/// creates a new default model.
		/// </summary>
		public virtual void Clear() {
			this._monitoringPointList.Clear();
			this._sensors.Clear();
			this._equipment.Clear();
			this._navigationReferencePoint = null;
			this._vesselModel = null;
			IdentificationFactory.Instance.Clear();
		}

		/// <summary>
		/// Replaces a deleted placeholder with the same Id; a live point with that Id is kept and
		/// false is returned.
		/// </summary>
		private bool AddNewMonitoringPoint(IMonitoringPointModelObject monitoringPoint) {
			if(this._monitoringPointList.ContainsKey(monitoringPoint.Id) && this._monitoringPointList[monitoringPoint.Id] is DeletedMonitoringPointModelObject) {
				this._monitoringPointList.Remove(monitoringPoint.Id);
			}
			if(!this._monitoringPointList.ContainsKey(monitoringPoint.Id)) {
				this._monitoringPointList.Add(monitoringPoint.Id, monitoringPoint);
				return true;
			}
			return false;
		}

		private static string CreateEquipmentName(TaltezoProduct product, int id) {
			// Formats with ENFormat.FrameworkCulture so the number part does not change with the
			// user's culture, for example 12 gives "Equipment12".
			string name = string.Format("Equipment{0}", id.ToString(ENFormat.FrameworkCulture));
			return name;
		}


		/// <summary>
		/// Null or any type other than BasicCustomShapeSpecification gives false; the "IMAGE" check
		/// ignores case.
		/// </summary>
		internal static bool IsVesselSpecificationBinary(IVesselShapeSpecification specification) {
			BasicCustomShapeSpecification customShape = specification as BasicCustomShapeSpecification;
			return customShape != null && String.Equals(customShape.DrawingFormat, "IMAGE", StringComparison.OrdinalIgnoreCase);
		}

		protected static void DeleteStorageContainer(IStorageContainer container) {
			BaseVesselModel.MarkStorageContainer(container, true);
		}

		protected static void UndeleteStorageContainer(IStorageContainer container) {
			BaseVesselModel.MarkStorageContainer(container, false);
		}

		/// <summary>
		/// Children are marked before their parent, so the whole subtree gets the same flag, which
		/// LoadMonitoringPoints and LoadEquipment then use to skip marked containers.
		/// </summary>
		private static void MarkStorageContainer(IStorageContainer container, bool delete) {
			foreach(IStorageContainer children in container.ChildContainers) {
				MarkStorageContainer(children, delete);
			}
			container.MarkedForDeletion = delete;
		}
	}
}
