/*
 * Holds the monitoring identifiers, monitoring point and vessel shape for one configured unit
 * whose custom vessel drawing is kept on the remote unit and moved over FTP. Load reads IDOwn,
 * IDSelected and MonitoringPoint, then rebuilds Vessel through LoadVesselGeometry, which fetches a
 * custom shape only when the stored UseVesselModel flag is 1. Values that do not come from storage
 * are asked of subscribers through PrismObjectRequestEvent, one key at a time: a cached shape
 * source, the FTP address, the user and the password. Fetched or assigned shapes are written back
 * under the key "remoteVessel.svm". The flag _hasVesselShapeChanged links the VesselShape setter,
 * the fetch and Save, so Save uploads only a shape assigned since the last fetch or successful
 * upload. The equipment, sensor and monitoring-point members of the base interface return empty,
 * null, zero, true or false without touching storage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.FtpUtilities;
using Taltezo.Services.Utils;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class RPlusModel : IRPlusModel
    {
        /// <summary>
        /// Folder on the remote unit that holds vessel drawings. The file name is RemoteIdentifier
        /// plus ".svm", so identifier 7 gives REMOTE_TARGET_DIRECTORY + "/7.svm" for both download
        /// and upload.
        /// </summary>
        private const string REMOTE_TARGET_DIRECTORY = "/opt/taltezo/nav/targets";
        /// <summary>
        /// Backs Vessel. It is null before loading and after Clear; then the geometry properties
        /// below fall back to zero or default values, and the Vessel getter creates a
        /// DefaultVesselModelObject.
        /// </summary>
        IVesselModelObject _vesselModel;
        /// <summary>
        /// Set by the VesselShape setter and cleared after a fetch from the remote unit or a
        /// successful upload. SaveVesselShape transfers nothing while it is false.
        /// </summary>
        bool _hasVesselShapeChanged;

        /// <summary>
        /// Vessel object installed by LoadVesselGeometry. Its geometry is fixed at zero and ignores
        /// writes, and every validation passes. Only the shape specification, the checksum and the
        /// customized flag carry state.
        /// </summary>
        private class RPlusVesselModelObject : IVesselModelObject
        {
            IVesselShapeSpecification _specification;
            /// <summary>
            /// Mirrors the UseVesselModel storage flag. Save refreshes it from the specification
            /// before writing, so it can lag behind a newly assigned specification until then.
            /// </summary>
            bool _isVesselShapeCustomized;
            
            public string Data
            {
                get
                {
                    return "remote";
                }
            }

            public bool IsVesselShapeLocatedRemote
            {
                get 
                { 
                    // Always true, so LoadVesselGeometry passes isRemote = true to
                    // LoadVesselCustomShape.
                    return true;
                }
            }

            public bool IsVesselShapeCustomized
            {
                get { return _isVesselShapeCustomized; }
            }

            public float LOA
            {
                get
                {
                    // Length, beam and height always read 0 and their setters discard values. The
                    // outer model's LOA, Beam and Height therefore also read 0 once this object is
                    // in place.
                    return 0;
                }
                set
                {
                }
            }
            public float Beam
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public float Height
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }
            public PointF3D VesselModelOffset
            {
                get
                {
                    return PointF3D.Default;
                }
                set
                {
                }
            }

            /// <summary>
            /// The only geometry value that keeps what is set. The outer VesselModelChecksum passes
            /// through to it.
            /// </summary>
            public ushort VesselModelChecksum { get; set; }

            public float ProximityLimit 
            {
                get
                {
                    return 0;
                }
                set
                {
                    
                }
            }

            public IVesselShapeSpecification VesselSpecification
            {
                get { return _specification; }
                set { _specification = value; }
            }

            /// <summary>
            /// The R+ vessel is drawn from its basic shape until the custom shape is read from the
            /// remote unit.
            /// </summary>
            public void LoadSpecification(UI.Drawing.SymbolShape shapeType, string shapeFormat, bool shapeRemote)
            {
                _specification = new HmiLib.VesselShape.Drawing.BasicVesselShapeSpecification(shapeType);
            }

            public bool ValidateLoa(float newLoa, out string errorMessage)
            {
                errorMessage = string.Empty;
                return true;
            }

            public bool ValidateBeam(float newBeam, out string errorMessage)
            {
                errorMessage = string.Empty;
                return true;
            }

            public bool ValidateHeight(float newHeight, out string errorMessage)
            {
                errorMessage = string.Empty;
                return true;
            }

            public bool Load(IStorageContainer container, bool loadRemote)
            {
                if (container != null)
                {
                    // Every load starts from the basic mooring-tug shape. A custom shape replaces
                    // it later only through LoadFromExternalSource.
                    _specification = new HmiLib.VesselShape.Drawing.BasicVesselShapeSpecification(UI.Drawing.SymbolShape.MooringTug);
                    bool success;
                    // Only the value 1 counts as customized; the default 0 means not customized.
                    // The returned success is that of this one read.
                    _isVesselShapeCustomized = container.GetInteger("UseVesselModel", 0, out success) == 1;
                    return success;
                }
                return false;
            }

            public bool LoadFromExternalSource(IExternalSource externalSource)
            {
                if (externalSource == null)
                {
                    // A null source falls back to the basic shape and clears the customized flag.
                    // Both branches report success.
                    _specification = new HmiLib.VesselShape.Drawing.BasicVesselShapeSpecification(UI.Drawing.SymbolShape.MooringTug);
                    _isVesselShapeCustomized = false;
                    
                }
                else
                {
                    // The text-based specification wraps the external source, which
                    // SaveVesselShape later reads back through its Stream.
                    _specification = new HmiLib.VesselShape.Drawing.TextBasedVesselShapeSpecification(UI.Drawing.SymbolShape.MooringTug, externalSource);
                    _isVesselShapeCustomized = true;
                }
                return true;
            }

            public bool Save(IStorageContainer container, bool storeRemote)
            {
                if (container != null)
                {
                    // Takes the flag from the current specification, so a shape assigned through
                    // the outer VesselShape setter is reflected here. The outer Save runs this
                    // before SaveVesselShape reads IsVesselShapeCustomized.
                    _isVesselShapeCustomized = _specification.UsesCustomVesselModel;
                    return container.SetInteger("UseVesselModel", _isVesselShapeCustomized ? 1 : 0);
                }
                return false;
            }
        }

        #region IRPlusModel Members

        public ushort LocalIdentifier
        {
            get;
            set;
        }

        public ushort RemoteIdentifier
        {
            get;
            set;
        }

        public string MonitoringPoint
        {
            get;
            set;
        }
        
        public bool Load(IStorageContainer storageContainer)
        {
            if (storageContainer == null)
            {
                return false;
            }
            // Each read reports its own success, and all three must succeed for Load to return
            // true. The result of LoadVesselGeometry is not part of the returned value.
            bool idOwnSuccess = false; 
            bool idSelectedSuccess = false; 
            
            bool monPointSuccess = false;

            // get monitoring identifiers
            LocalIdentifier = Convert.ToUInt16(storageContainer.GetInteger("IDOwn", 0, out idOwnSuccess));
            // Convert.ToUInt16 throws an OverflowException for stored values outside 0 to 65535.
            // RemoteIdentifier must be set before the vessel geometry is loaded, because the
            // remote file name is built from it.
            RemoteIdentifier = Convert.ToUInt16(storageContainer.GetInteger("IDSelected", 0, out idSelectedSuccess));

            // get monitoring point
            MonitoringPoint = storageContainer.GetString("MonitoringPoint", string.Empty, out monPointSuccess);

            // get vessel shape
            LoadVesselGeometry(storageContainer, TaltezoProduct.SR_R_Plus, true);
            
            return idOwnSuccess && idSelectedSuccess && monPointSuccess;
        }

        public bool Save(IStorageContainer storageContainer, bool saveVesselShape)
        {
            if (storageContainer == null)
            {
                return false;
            }

            // Writes the UseVesselModel flag first, and if that fails nothing else is written.
            // This call also refreshes IsVesselShapeCustomized, which SaveVesselShape reads
            // further down.
            if (!Vessel.Save(storageContainer, true))
            {
                return false;
            }

            bool success;

            // set monitoring identifiers
            success = storageContainer.SetInteger("IDOwn", LocalIdentifier);
            // The && chain stops at the first failed write, so the remaining keys and the upload
            // are skipped once any write fails.
            success = success && storageContainer.SetInteger("IDSelected", RemoteIdentifier);

            // set monitoring point
            success = success && storageContainer.SetString("MonitoringPoint", MonitoringPoint);
            
            // store vessel shape
            if (saveVesselShape)
            {
                // Uploads only when requested and only when the shape changed since the last
                // successful upload or fetch from the NavEngine.
                success = success && SaveVesselShape();
            }

            return success;
        }

        /// <summary>
        /// Private delegate behind the explicit event, so this class can raise it directly. A null
        /// value means there is no subscriber.
        /// </summary>
        event EventHandler<PrismObjectEventArgs> _PrismObjectRequestEvent;
        public event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent
        {
            add
            {
                _PrismObjectRequestEvent += value;
            }
            remove
            {
                _PrismObjectRequestEvent -= value;
            }
        }

        #endregion

        #region IBaseVesselModel Members

        public ReferencePoint ReferencePoint
        {
            // A new read-only origin point is built on every read, so nothing set on it is kept.
            get { return new ReadOnlyReferencePoint(PointF3D.Default, "Origin", RefPointOrientation.Default); }
        }

        public ICollection<IMonitoringPointModelObject> MonitoringPointList
        {
            // This list and SensorList below are new and empty on every read, so items added to
            // them are not kept.
            get { return new List<IMonitoringPointModelObject>(0); }
        }

        public ICollection<IEquipmentModelObject> SensorList
        {
            get { return new List<IEquipmentModelObject>(0); }
        }

        public int MaxEquipmentCount
        {
            get { return 0; }
        }

        public bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            // The loading steps of the base interface report success without reading the
            // container, since this model keeps none of these items.
            return true;
        }

        public bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator)
        {
            return true;
        }

        public bool LoadSensorStatus(IStorageContainer container)
        {
            return true;
        }

        public bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            return true;
        }

        public bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product)
        {
            return true;
        }

        public bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator)
        {
            return true;
        }

        public bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote)
        {
            bool success = false;
            // Always replaces the current vessel with a fresh object, discarding any shape
            // assigned earlier.
            Vessel = new RPlusVesselModelObject();

            // If the flag read fails, success stays false and the custom shape is skipped. The new
            // object still keeps its basic mooring-tug shape.
            if (Vessel.Load(container, navEngineIsRemote))
            {
                
                if (Vessel.IsVesselShapeCustomized)
                {
                    string errorMessage;
                    IExternalSource source;

                    // The binary flag is taken from the basic shape just set by Vessel.Load.
                    if (LoadVesselCustomShape(product, BaseVesselModel.IsVesselSpecificationBinary(Vessel.VesselSpecification), Vessel.IsVesselShapeLocatedRemote, out source, out errorMessage))
                    {
                        success = Vessel.LoadFromExternalSource(source);
                    }
                    else
                    {
                        // Failures are shown to the user here and also returned as false. When
                        // there is no event subscriber the shown message is empty.
                        CaldeviaMessageBox.Show(errorMessage, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
                        success = false;
                    }
                }
                else // Use default shapes, no loading required
                {
                    success = true;
                }
            }
            return success;
        }

        public bool LoadVesselCustomShape(TaltezoProduct product, bool isBinary, bool isRemote, out IExternalSource source, out string errorMessage)
        {
            bool success = false;
            source = null;
            errorMessage = string.Empty;
            
            // Without any subscriber nothing is requested, and the method returns false with an
            // empty error message.
            if (_PrismObjectRequestEvent != null)
            {
                // check if data was already loaded from user
                PrismObjectEventArgs eventArgs = new PrismObjectEventArgs("remoteVessel.svm", source);
                // First asks whether a source is already held under "remoteVessel.svm". If a
                // subscriber supplies one, it is used as is and no download happens.
                _PrismObjectRequestEvent(this, eventArgs);

                source = eventArgs.Data as IExternalSource;

                if (source == null)
                {
                    // Locate connection by identifier
                    string ftpAddress = string.Empty;
                    // For example, RemoteIdentifier 12 gives REMOTE_TARGET_DIRECTORY + "/12.svm".
                    string path = REMOTE_TARGET_DIRECTORY + "/" + RemoteIdentifier + ".svm";
                    string ftpUser = string.Empty;
                    string ftpPassword = string.Empty;

                    // Address, user and password are requested one key at a time. A Data value
                    // that is not a string becomes null, and a null or empty address leads to the
                    // error branch below.
                    eventArgs = new PrismObjectEventArgs("IPConnection", string.Empty);
                    _PrismObjectRequestEvent(this, eventArgs);
                    ftpAddress = eventArgs.Data as string;

                    eventArgs = new PrismObjectEventArgs("Username", string.Empty);
                    _PrismObjectRequestEvent(this, eventArgs);
                    ftpUser = eventArgs.Data as string;

                    eventArgs = new PrismObjectEventArgs("Password", string.Empty);
                    _PrismObjectRequestEvent(this, eventArgs);
                    ftpPassword = eventArgs.Data as string;

                    if (!string.IsNullOrEmpty(ftpAddress))
                    {
                        //Source file is local, contained within the SR/R+ config file. Must fetch it from IP for editing
                        try
                        {
                            // Only the part before the first ':' is used as the host, so
                            // "host:21" gives "host"; an address without ':' is the host itself.
                            string target = ftpAddress.IndexOf(":") < 0 ? ftpAddress : ftpAddress.Substring(0, ftpAddress.IndexOf(":"));
                            // The remote path and the binary flag decide what FTPSource reads. A
                            // VesselSpecificationException from this call becomes an error message
                            // below; other exceptions are not caught here.
                            source = new FTPSource(target, ftpUser, ftpPassword, path, isBinary, true);
                            // The NavEngine's own drawing is not marked for upload.
                            _hasVesselShapeChanged = false;

                            // Hands the fetched source back to the subscribers under the cache key
                            // with write access, so the first request of a later call can find it.
                            eventArgs = new PrismObjectEventArgs("remoteVessel.svm", source);
                            eventArgs.AccessMode = PrismObjectEventArgs.Access.Write;
                            _PrismObjectRequestEvent(this, eventArgs);
                            success = true;
                        }
                        catch (VesselSpecificationException ex)
                        {
                            errorMessage = "Unable to load vessel illustration from server: " + ex.Message;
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
                    // A source supplied by a subscriber counts as success without touching the
                    // network or the change flag.
                    success = true;
                }
            }
            return success;
        }

        public IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product)
        {
            // Both translator factories return the default translator, whatever product is passed.
            return new Controller.DefaultReferencePointTranslator();
        }

        public IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product)
        {
            return new Controller.DefaultReferencePointTranslator();
        }

        // Vessel geometry

        public float LOA
        {
            get
            {
                // Reads through to the held vessel object. After LoadVesselGeometry that is the
                // nested vessel object, which yields 0.
                if (_vesselModel != null)
                {
                    return _vesselModel.LOA;
                }
                return 0;
            }
            // SR-R+ uses OsrData.Loa and OsrData.Beam to set Loa and Boa, so implementing get/set for LOA/Beam will break legacy code.
            set { }
        }

        public float Beam
        {
            get
            {
                if (_vesselModel != null)
                {
                    return _vesselModel.Beam;
                }
                return 0;
            }
            set { }
        }

        public float Height
        {
            get
            {
                if (_vesselModel != null)
                {
                    return _vesselModel.Height;
                }
                return 0;
            }
            set { }
        }

        public PointF3D VesselModelOffset
        {
            get
            {
                if (_vesselModel != null)
                {
                    return _vesselModel.VesselModelOffset;
                }
                return PointF3D.Default;
            }
            set { }
        }

        public ushort VesselModelChecksum
        {
            // The checksum is the only value passed through in both directions. Without a vessel
            // object, the getter reads 0 and the setter drops the value.
            get
            {
                if (_vesselModel != null)
                {
                    return _vesselModel.VesselModelChecksum;
                }
                return 0;
            }
            set
            {
                if (_vesselModel != null)
                {
                    _vesselModel.VesselModelChecksum = value;
                }
            }
        }

        //Should never be called
        public ICollection<IEquipmentModelObject> EquipmentList
        {
            get
            {
                return new List<IEquipmentModelObject>();
            }
        }

        public IVesselModelObject Vessel
        {
            get
            {
                // Creates a default vessel object on demand so callers never get null, including
                // after Clear.
                if (_vesselModel == null)
                {
                    _vesselModel = new DefaultVesselModelObject();
                }
                return _vesselModel;
            }
            set
            {
                _vesselModel = value;
            }
        }

        public IEquipmentModelObject NavReferencePoint
        {
            get
            {
                // Reads null and ignores writes; there is no navigation reference point in this
                // model.
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The R+ vessel carries no MRU or other equipment: nothing is found, added, changed or deleted.
        /// </summary>
        public IEquipmentModelObject FirstMru
        {
            get { return null; }
            set { }
        }

        public IEquipmentModelObject EquipmentById(int id)
        {
            return null;
        }

        public bool AddNewEquipment(IEquipmentModelObject equipment)
        {
            return false;
        }

        public bool AddNewEquipment(TaltezoProduct product, int id, EquipmentType type, PointF3D location, SizeF3D size, float direction, string name)
        {
            return false;
        }

        public bool UpdateEquipment(int id, PointF3D location, SizeF3D size, float direction, string name)
        {
            return false;
        }

        public bool DeleteEquipment(int id)
        {
            return false;
        }

        public IVesselShapeSpecification VesselShape
        {
            get
            {
                return Vessel.VesselSpecification;
            }
            set
            {
                // Assigning any shape, even the same one again, marks it for upload on the next
                // Save called with saveVesselShape.
                Vessel.VesselSpecification = value;
                _hasVesselShapeChanged = true;

                if (_PrismObjectRequestEvent != null)
                {
                    // A custom shape's external source is published under "remoteVessel.svm", so a
                    // later LoadVesselCustomShape finds it instead of downloading. A basic shape
                    // publishes null in its place.
                    if (Vessel.VesselSpecification.UsesCustomVesselModel)
                    {
                        IExternalSource externalSource = (Vessel.VesselSpecification as HmiLib.VesselShape.Drawing.TextBasedVesselShapeSpecification).ExternalSource;
                        PrismObjectEventArgs eventArgs = new PrismObjectEventArgs("remoteVessel.svm", externalSource);
                        eventArgs.AccessMode = PrismObjectEventArgs.Access.Write;
                        _PrismObjectRequestEvent(this, eventArgs);
                    }
                    else //Remove vessel shape data if not wanted
                    {
                        PrismObjectEventArgs eventArgs = new PrismObjectEventArgs("remoteVessel.svm", null);
                        eventArgs.AccessMode = PrismObjectEventArgs.Access.Write;
                        _PrismObjectRequestEvent(this, eventArgs);
                    }
                }
            }
        }

        #endregion

        public void Clear()
        {
            // Only the vessel object is dropped. The identifiers, the monitoring point and the
            // change flag keep their values.
            _vesselModel = null;
        }

        /// <summary>
        /// Returns true without any transfer when nothing changed, the shape is not customised or
        /// it was fetched from the NavEngine (an FTPSource).
        /// Returns false when no FTP address is available. Needs a PrismObjectRequestEvent
        /// subscriber, because the event is raised without a null check.
        /// </summary>
        private bool SaveVesselShape()
        {
            if (_hasVesselShapeChanged)
            {
                if (Vessel.IsVesselShapeCustomized && !((Vessel.VesselSpecification as HmiLib.VesselShape.Drawing.TextBasedVesselShapeSpecification).ExternalSource is FTPSource))
                {
                    Stream stream = (Vessel.VesselSpecification as HmiLib.VesselShape.Drawing.TextBasedVesselShapeSpecification).ExternalSource.Stream;
                    // Rewinds the stream so the upload sends the whole drawing, even if the stream
                    // was read before.
                    stream.Position = 0;
                    string path = REMOTE_TARGET_DIRECTORY + "/" + RemoteIdentifier + ".svm";

                    bool isBinary = BaseVesselModel.IsVesselSpecificationBinary(Vessel.VesselSpecification);

                    string ftpAddress = string.Empty;
                    string ftpUser = string.Empty;
                    string ftpPassword = string.Empty;

                    PrismObjectEventArgs eventArgs = new PrismObjectEventArgs("IPConnection", string.Empty);
                    _PrismObjectRequestEvent(this, eventArgs);
                    ftpAddress = eventArgs.Data as string;

                    eventArgs = new PrismObjectEventArgs("Username", string.Empty);
                    _PrismObjectRequestEvent(this, eventArgs);
                    ftpUser = eventArgs.Data as string;

                    eventArgs = new PrismObjectEventArgs("Password", string.Empty);
                    _PrismObjectRequestEvent(this, eventArgs);
                    ftpPassword = eventArgs.Data as string;

                    if (!string.IsNullOrEmpty(ftpAddress))
                    {
                        // Strips the port part the same way as the fetch path in
                        // LoadVesselCustomShape.
                        string target = ftpAddress.IndexOf(":") < 0 ? ftpAddress : ftpAddress.Substring(0, ftpAddress.IndexOf(":"));

                        FtpBackgroundWorkerResult result = FtpBackgroundWorkerResult.UnknownError;

                        using (FtpUploadWorker fileTransfer = new FtpUploadWorker(target, path, stream, ftpUser, ftpPassword, "Storing vessel image on server", true, isBinary))
                        {
                            // Runs the upload on the calling thread and waits for it to finish
                            // before reading FtpResult.
                            fileTransfer.RunWorkerSynchronous();
                            result = fileTransfer.FtpResult;
                        }
                        // A failed upload keeps the change flag set, so the next Save with
                        // saveVesselShape tries again. A successful upload clears it.
                        _hasVesselShapeChanged = result != FtpBackgroundWorkerResult.Success;
                        return result == FtpBackgroundWorkerResult.Success;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }
    }
}
