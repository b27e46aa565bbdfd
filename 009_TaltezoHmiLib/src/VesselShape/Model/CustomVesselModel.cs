using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Network;
using Taltezo.Services.Utils;
using Taltezo.UI.Forms;

namespace Taltezo.HmiLib.VesselShape.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Security;
    using System.Text.RegularExpressions;
    using HmiLib.VesselShape.Common;
    using HmiLib.VesselShape.Drawing;
    using HmiLib.VesselShape.Model.Vessel;
    using Models.DataEntities;

    /// <summary>
    /// Implementation of the model for the own vessel and other targets
    /// </summary>
    public class CustomVesselModel : ICustomVesselModel
    {
        /// <summary>
        /// The {0} placeholder takes TaltezoPathUtil.DataDrive and is followed directly by "user",
        /// so the drive value must carry its own trailing separator for the path to be valid.
        /// </summary>
        private const string OWN_VESSEL_IMAGE_DIRECTORY = "{0}user\\system\\cfg\\misc";
        private const string VESSELS_IMAGE_DIRECTORY = "{0}user\\targets";

        /// <summary>
        /// Cached shapes are stored flat in this folder as "&lt;target id&gt;.svi". LoadVessel
        /// reads them back and SaveVesselShapeToCache writes them.
        /// </summary>
        private readonly string VESSEL_CACHE_DIRECTORY = Path.Combine(TaltezoPathUtil.ApplicationDataPath, "VesselCache");

        private Dictionary<int, IEquipmentModelObject> _equipmentList;
        private IVesselModelObject _vessel;
        private ReferencePoint _referencePoint;

        /// <summary>
        /// Starts with no equipment and a read-only reference point named "Origin" at the default
        /// position. The reference point is only assigned here and never replaced.
        /// </summary>
        public CustomVesselModel()
        {
            _equipmentList = new Dictionary<int, IEquipmentModelObject>();
            _referencePoint = new ReadOnlyReferencePoint(PointF3D.Default, "Origin", RefPointOrientation.Default);
        }

        /// <summary>
        /// Gets or sets the vessel model object.
        /// </summary>
        /// <value>The vessel model object.</value>
        public IVesselModelObject Vessel
        {
            get
            {
                // Only this getter substitutes a default vessel object. LOA, Beam, Height and the
                // other pass-through properties read _vessel as it is.
                if (_vessel == null)
                {
                    _vessel = new DefaultVesselModelObject();
                }

                return _vessel;
            }

            set
            {
                _vessel = value;
            }
        }

        /// <summary>
        /// Gets length of vessel
        /// </summary>
        public float LOA
        {
            get
            {
                return _vessel.LOA;
            }

            set
            {
                // The setters write only when the value differs, so assigning an unchanged value
                // leaves the vessel object untouched.
                if (_vessel.LOA != value)
                {
                    _vessel.LOA = value;
                }
            }
        }

        /// <summary>
        /// Gets beam of vessel
        /// </summary>
        public float Beam
        {
            get
            {
                return _vessel.Beam;
            }

            set
            {
                if (_vessel.Beam != value)
                {
                    _vessel.Beam = value;
                }
            }
        }

        public float Height
        {
            get
            {
                return _vessel.Height;
            }

            set
            {
                if (_vessel.Height != value)
                {
                    _vessel.Height = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel model offset.
        /// </summary>
        /// <value>The vessel model offset.</value>
        public PointF3D VesselModelOffset
        {
            get
            {
                return _vessel.VesselModelOffset;
            }

            set
            {
                if (_vessel.VesselModelOffset != value)
                {
                    _vessel.VesselModelOffset = value;
                }
            }
        }

        /// <summary>
        /// Gets the reference point that is located on the vessel..
        /// </summary>
        public ReferencePoint ReferencePoint
        {
            get
            {
                return _referencePoint;
            }
        }

        /// <summary>
        /// Gets the vessel`s safety proximity limit
        /// </summary>
        public float ProximityLimit
        {
            get
            {
                return _vessel.ProximityLimit;
            }

            set
            {
                if (_vessel.ProximityLimit != value)
                {
                    _vessel.ProximityLimit = value;
                }
            }
        }

        /// <summary>
        /// Gets the equipment list
        /// </summary>
        public ICollection<IEquipmentModelObject> EquipmentList
        {
            get
            {
                // This is a live view of the dictionary, so it reflects later loads, which clear
                // and refill it.
                return _equipmentList.Values;
            }
        }

        /// <summary>
        /// Gets the vessel shape
        /// </summary>
        public IVesselShapeSpecification VesselShape
        {
            get
            {
                return _vessel.VesselSpecification;
            }

            set
            {
                _vessel.VesselSpecification = value;
            }
        }

        /// <summary>
        /// Gets the full path to where the own vessel illustration is located.
        /// </summary>
        private static string OwnVesselPath
        {
            get
            {
                // Built on every read from the current data drive. Formatting uses the framework
                // culture so it does not depend on the user's locale.
                return string.Format(ENFormat.FrameworkCulture, OWN_VESSEL_IMAGE_DIRECTORY, TaltezoPathUtil.DataDrive);
            }
        }

        /// <summary>
        /// Gets the full path to where other targets` illustrations are located.
        /// </summary>
        private static string OtherVesselsPath
        {
            get
            {
                return string.Format(ENFormat.FrameworkCulture, VESSELS_IMAGE_DIRECTORY, TaltezoPathUtil.DataDrive);
            }
        }

        /// <summary>
        /// Loads data objects for equipment into this vessel
        /// </summary>
        /// <param name="vesselContext">Context for own vessel</param>
        /// <param name="product">The product we are running on</param>
        /// <returns>True if it was possible to read data, false otherwise</returns>
        public bool LoadEquipmentObjects(ConfigContext vesselContext, TaltezoProduct product)
        {
            // VMS and HMS products name equipment contexts with a dot before the number
            // ("Equipment.3"). Other products use "Equipment3". Contexts that match neither
            // pattern are skipped without affecting the result.
            string equipmentPattern = TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) ? "^Equipment\\.\\d+$" : "^Equipment\\d+$";
            bool success = false;
            // The list is cleared before the null check, so a null context leaves the list empty
            // and returns false.
            _equipmentList.Clear();
            if (vesselContext != null)
            {
                IStorageContainer vesselStorage = ContextStorageContainer.Create(vesselContext);
                HmiLib.VesselShape.Common.Utility.ConfigContextCollection childs = new HmiLib.VesselShape.Common.Utility.ConfigContextCollection(vesselContext);
                IEquipmentModelObject currentEquipment = null;
                // From here the result stays true even if no child matches. It turns false if any
                // matching child has an unparsable type or fails to load, but the remaining
                // children are still processed.
                success = true;
                foreach (ConfigContext context in childs)
                {
                    if (Regex.IsMatch(context.Name, equipmentPattern))
                    {
                        ConfigParam typeParam = HmiLib.VesselShape.Common.Utility.ConfigWrapper.Instance.GetParamByName("Type", context);

                        try
                        {
                            // Enum.Parse throws ArgumentException for an unknown or empty type
                            // name, and the catch below counts that as a failure.
                            EquipmentType type = (EquipmentType)Enum.Parse(typeof(EquipmentType), typeParam.Value);
                            currentEquipment = EquipmentModelObjectFactory.CreateEquipment(type, context.Name);
                            // A null from the factory is skipped without marking the load as
                            // failed.
                            if (currentEquipment != null)
                            {
                                IStorageContainer contextStorage = vesselStorage.GetChildContainer(context.Name);

                                if (currentEquipment.Load(contextStorage, null))
                                {
                                    // When Ids are duplicated, the first equipment loaded is kept
                                    // and later ones are dropped silently.
                                    if (!_equipmentList.ContainsKey(currentEquipment.Id))
                                    {
                                        _equipmentList.Add(currentEquipment.Id, currentEquipment);
                                    }
                                }
                                else
                                {
                                    success = false;
                                }
                            }
                        }
                        catch (ArgumentException)
                        {
                            success = false;
                        }
                    }
                }
            }

            return success;
        }        

        /// <summary>
        /// Loads data objects for equipment into this vessel
        /// </summary>
        /// <param name="target">Target data entity</param>
        /// <param name="product">The product we are running on</param>
        /// <returns>True if it was possible to read data, false otherwise</returns>
        public bool LoadEquipmentObjects(ITarget target, TaltezoProduct product)
        {
            // Unlike the config overload, this starts as true, so a target with no equipment
            // reports success.
            bool success = true;
            IEquipmentModelObject currentEquipment = null;
            _equipmentList.Clear();

            foreach (Equipment equipment in target.Equipment)
            {
                try
                {
                    // Entries with an empty type are skipped and are not counted as failures.
                    if (!string.IsNullOrEmpty(equipment.Type))
                    {
                        EquipmentType type = (EquipmentType)Enum.Parse(typeof(EquipmentType), equipment.Type);
                        // The name uses the undotted form "Equipment" + identifier. For example,
                        // identifier 7 gives "Equipment7".
                        currentEquipment = EquipmentModelObjectFactory.CreateEquipment(type, "Equipment" + equipment.Identifier.ToString(ENFormat.FrameworkCulture));

                        if (currentEquipment != null)
                        {
                            UpdateEquipment(currentEquipment, equipment);

                            if (!_equipmentList.ContainsKey(currentEquipment.Id))
                            {
                                _equipmentList.Add(currentEquipment.Id, currentEquipment);
                            }
                        }
                    }
                }
                catch (ArgumentException)
                {
                    // An unparsable type marks failure, but the loop continues with the next
                    // entry.
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Loads vessel data into this model
        /// </summary>
        /// <param name="vesselConfigContext">Context for own vessel</param>
        /// <param name="ipAddress">The IP address to the correct product, zero length for localhost </param>
        /// <returns>True if it was possible to read data, false otherwise</returns>
        public bool LoadVessel(ConfigContext vesselConfigContext, string ipAddress)
        {
            bool success = false;
            // The vessel is replaced before loading. After a failed load the model holds the new,
            // partly loaded vessel, not the previous one.
            this.Vessel = new VesselModelObject(vesselConfigContext.Name);

            // The second argument is true when the address is not local, which marks the shape as
            // held on the remote product.
            if (this.Vessel.Load(ContextStorageContainer.Create(vesselConfigContext), !IPAddressUtil.IsLocalAddress(ipAddress)))
            {
                if (this.Vessel.IsVesselShapeCustomized)
                {
                    // The own-vessel shape is loaded without the cache and with CRC 0, so no
                    // checksum check is made.
                    string ownPath = this.Vessel.IsVesselShapeLocatedRemote ? ConvertToFtpPath(OwnVesselPath) : OwnVesselPath;
                    success = LoadCustomVesselShape(this.Vessel, false, 0, ipAddress, ownPath) == CustomVesselLoadResult.Success;
                }
                else
                {
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Loads vessel data into this model
        /// </summary>
        /// <param name="target">The target with vessel information</param>
        /// <param name="ipAddress">The IP address to the correct product, zero length for localhost </param>
        /// <returns>True if it was possible to read data, false otherwise</returns>
        public bool LoadVessel(ITarget target, string ipAddress)
        {
            bool success = false;
            // Target vessels are created with an empty name.
            this.Vessel = new VesselModelObject(string.Empty);
            UpdateVessel(this.Vessel, target, !IPAddressUtil.IsLocalAddress(ipAddress));

            if (this.Vessel.IsVesselShapeCustomized)
            {
                bool loadedFromCache = false;
                string path = string.Empty;

                // Only remote shapes are cached. The cache file is checked against
                // target.ShapeCrc, so a file with a different checksum falls through to a fresh
                // load.
                if (this.Vessel.IsVesselShapeLocatedRemote)
                {
                    path = Path.Combine(this.VESSEL_CACHE_DIRECTORY, target.ID.Id.ToString(ENFormat.FrameworkCulture) + ".svi");
                    if (File.Exists(path))
                    {
                        // Passing true makes LoadCustomVesselShape read the path as a local file
                        // even though the shape is remote.
                        CustomVesselLoadResult cacheResult = LoadCustomVesselShape(this.Vessel, true, target.ShapeCrc, ipAddress, path);
                        loadedFromCache = cacheResult == CustomVesselLoadResult.Success;
                        success = loadedFromCache;
                    }
                }

                if (!loadedFromCache)
                {
                    // Own-vessel targets use the own-vessel directory. Other targets use a
                    // per-target folder, e.g. id 42 gives "<OtherVesselsPath>\42\vesselshape.svi".
                    if (target is OwnVesselTarget)
                    {
                        if (this.Vessel.IsVesselShapeLocatedRemote)
                        {
                            path = ConvertToFtpPath(OwnVesselPath);
                        }
                        else
                        {
                            path = OwnVesselPath;
                        }
                    }
                    else
                    {
                        string directory = Path.Combine(OtherVesselsPath, target.ID.Id.ToString(ENFormat.FrameworkCulture));
                        path = Path.Combine(directory, "vesselshape.svi");

                        if (this.Vessel.IsVesselShapeLocatedRemote)
                        {
                            path = ConvertToFtpPath(path);
                        }
                    }

                    loadedFromCache = false;
                    // A fresh load passes CRC 0, so no checksum check is made.
                    success = LoadCustomVesselShape(this.Vessel, false, 0, ipAddress, path) == CustomVesselLoadResult.Success;
                }

                // Only a shape freshly fetched from remote is written to the cache. A cache hit is
                // not rewritten.
                if (success && !loadedFromCache && this.Vessel.IsVesselShapeLocatedRemote)
                {
                    this.SaveVesselShapeToCache(target.ID);
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Saves the vessel shape to a local cache for next use.
        /// </summary>
        /// <param name="targetId">The target identifier.</param>
        private void SaveVesselShapeToCache(ITargetId targetId)
        {
            // Failures to write the cache are swallowed. The shape already in memory stays loaded,
            // and the next load fetches it again.
            try
            {
                if (!Directory.Exists(this.VESSEL_CACHE_DIRECTORY))
                {
                    Directory.CreateDirectory(this.VESSEL_CACHE_DIRECTORY);
                }

                // Only text-based specifications are cached. Any other kind is left out of the
                // cache.
                TextBasedVesselShapeSpecification textSpecification = this.Vessel.VesselSpecification as TextBasedVesselShapeSpecification;

                if (textSpecification != null)
                {
                    string fileName = targetId.Id.ToString(ENFormat.FrameworkCulture) + ".svi";
                    string localPath = Path.Combine(this.VESSEL_CACHE_DIRECTORY, fileName);
                    bool success;

                    try
                    {
                        success = false;
                        // FileMode.Create overwrites any existing cache file for the same target.
                        using (FileStream stream = new FileStream(localPath, FileMode.Create, FileAccess.Write))
                        {
                            success = textSpecification.ExternalSource.Serialize(stream);
                        }

                        // A failed serialization removes the partial file, so a later load does
                        // not pick it up from the cache.
                        if (!success)
                        {
                            File.Delete(localPath);
                        }
                    }
                    catch
                    {
                        // Any exception while writing also removes the file. If the delete itself
                        // throws, only SecurityException and IOException are caught by the outer
                        // block.
                        File.Delete(localPath);
                    }
                }
            }
            catch (SecurityException)
            {
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Updates the equipment model object from an equipment data object
        /// </summary>
        /// <param name="equipment">The target model object</param>
        /// <param name="equipmentData">The source data object</param>
        private static void UpdateEquipment(IEquipmentModelObject equipment, Equipment equipmentData)
        {
            equipment.Name = equipmentData.Name;
            // Arm supplies the equipment location. Each component is narrowed to single precision.
            equipment.Location = new PointF3D(Convert.ToSingle(equipmentData.Arm.X), Convert.ToSingle(equipmentData.Arm.Y), Convert.ToSingle(equipmentData.Arm.Z));
            equipment.Size = new SizeF3D(Convert.ToSingle(equipmentData.Size.X), Convert.ToSingle(equipmentData.Size.Y), Convert.ToSingle(equipmentData.Size.Z));
            equipment.Direction = equipmentData.Orientation;
        }

        /// <summary>
        /// Updates the target model object from a target data object.
        /// </summary>
        /// <param name="vessel">The vessel model object to be updated.</param>
        /// <param name="target">The target data NS object to read vessel data from</param>
        /// <param name="remote">If set to <c>true</c> the data is fetched from a remote device.</param>
        private static void UpdateVessel(IVesselModelObject vessel, ITarget target, bool remote)
        {
            vessel.LOA = Convert.ToSingle(target.Length);
            vessel.Beam = Convert.ToSingle(target.Beam);

            // An invalid model offset falls back to PointF3D.Default rather than being copied.
            if (Cart.IsValid(target.ModelOffset))
            {
                vessel.VesselModelOffset = PointF3D.FromCart(target.ModelOffset);
            }
            else
            {
                vessel.VesselModelOffset = PointF3D.Default;
            }

            // Only RPlusTarget supplies height, proximity limit and a shape format. Other targets
            // get zero for both and the "Basic" format.
            if (target is RPlusTarget)
            {
                RPlusTarget rTarget = target as RPlusTarget;
                vessel.Height = Convert.ToSingle(rTarget.Height);
                vessel.ProximityLimit = rTarget.ProximityLimit;

                vessel.LoadSpecification(rTarget.Shape, rTarget.ShapeFormat, remote);
            }
            else
            {
                vessel.Height = 0;
                vessel.ProximityLimit = 0;

                vessel.LoadSpecification(target.Shape, "Basic", remote);
            }
        }

        /// <summary>
        /// Loads the custom vessel shape into a vessel.
        /// </summary>
        /// <param name="vessel">The vessel.</param>
        /// <param name="useLocalCache">If true a TMP cache is used. If hte vessel illustration is not locatet remote no TMP cache will be used.</param>
        /// <param name="expectedCrc">The expected CRC to validate a vessel shape.</param>
        /// <param name="ipAddress">The IP address to the correct product, zero length for localhost</param>
        /// <param name="filePath">The file path, which depends on where the vessel shape file is located.</param>
        /// <returns>An indication of the load result.</returns>
        private static CustomVesselLoadResult LoadCustomVesselShape(IVesselModelObject vessel, bool useLocalCache, ushort expectedCrc, string ipAddress, string filePath)
        {
            IExternalSource externalSource = null;
            // Shapes whose DrawingFormat is "IMAGE" (any case) are read as binary, and everything
            // else is read as text.
            bool bExecutable = IsVesselSpecificationBinary(vessel.VesselSpecification);

            // FTP is used only for remote shapes not read from the cache. With an empty address no
            // source is created, and the result is LoadError. Cache files and local shapes are
            // read from disk.
            if (!useLocalCache && vessel.IsVesselShapeLocatedRemote)
            {
                if (!string.IsNullOrEmpty(ipAddress))
                {
                    try
                    {
                        // The login is the host's appSettings VesselFtpUser and VesselFtpPassword;
                        // where the host sets none, the PU's navigator account.
                        externalSource = new FTPSource(ipAddress, ConfigurationManager.AppSettings["VesselFtpUser"] ?? "navigator", ConfigurationManager.AppSettings["VesselFtpPassword"] ?? "navigator", filePath, bExecutable, true);
                    }
                    catch (VesselSpecificationException ex)
                    {
                        // After showing the error box, loading continues with no source, which
                        // yields LoadError.
                        CaldeviaMessageBox.Show("Unable to load vessel illustration from server: " + ex.Message, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
                        externalSource = null;
                    }
                }
                else
                {
                    externalSource = null;
                }
            }
            else
            {
                try
                {
                    externalSource = new FileSource(filePath, bExecutable);
                }
                catch (FileNotFoundException ex)
                {
                    // A missing file shows an error box and continues with no source, which yields
                    // LoadError.
                    CaldeviaMessageBox.Show("Unable to load vessel illustration from disk: " + ex.Message, "Error loading vessel illustration", MessageButtons.OK, MessageIcons.Error);
                    externalSource = null;
                }
            }

            return LoadCustomVesselShapeFromExternalSource(vessel, expectedCrc, externalSource);
        }

        /// <summary>
        /// Loads the custom vessel shape into a vessel.
        /// </summary>
        /// <param name="vessel">The vessel.</param>
        /// <param name="expectedCrc">The expected CRC to validate a vessel shape.</param>
        /// <param name="externalSource">The source that is used to load the vessel shape.</param>
        /// <returns>An indication of the load result.</returns>
        private static CustomVesselLoadResult LoadCustomVesselShapeFromExternalSource(IVesselModelObject vessel, ushort expectedCrc, IExternalSource externalSource)
        {
            CustomVesselLoadResult result = CustomVesselLoadResult.LoadError;

            // A null source or a failed load leaves the result as LoadError.
            if (externalSource != null && vessel.LoadFromExternalSource(externalSource))
            {
                // An expected CRC of 0 disables the check. Callers pass 0 for fresh loads and
                // target.ShapeCrc for cache reads.
                if (expectedCrc > 0)
                {
                    try
                    {
                        using (IVesselShapeImplementation implementation = vessel.VesselSpecification.CreateImplementation())
                        {
                            // A shape whose checksum is 0 is accepted whatever CRC is expected.
                            if (implementation.CheckSum == 0 || implementation.CheckSum == expectedCrc)
                            {
                                result = CustomVesselLoadResult.Success;
                            }
                            else
                            {
                                result = CustomVesselLoadResult.CrcError;
                            }
                        }
                    }
                    catch (VesselSpecificationException)
                    {
                    }
                }
                else
                {
                    result = CustomVesselLoadResult.Success;
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether the vessel shape is kept in a binary format (.jpg)
        /// </summary>
        /// <param name="specification">The vessel specification.</param>
        /// <returns>True if the vessel illustration is a graphical file.</returns>
        private static bool IsVesselSpecificationBinary(IVesselShapeSpecification specification)
        {
            BasicCustomShapeSpecification customShape = specification as BasicCustomShapeSpecification;

            return customShape != null && string.Equals(customShape.DrawingFormat, "IMAGE", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts the local path format to an FTP compliant path format.
        /// </summary>
        /// <param name="localPath">The local path to be converted.</param>
        /// <returns>An FTP format of the path.</returns>
        private static string ConvertToFtpPath(string localPath)
        {
            // Null or empty input is returned unchanged.
            if (!string.IsNullOrEmpty(localPath))
            {
                if (Path.IsPathRooted(localPath))
                {
                    string rootPath = Path.GetPathRoot(localPath);
                    localPath = localPath.Substring(rootPath.Length);
                }

                localPath = localPath.Replace('\\', '/');

                // Adds a leading slash so the path starts from the server root, giving
                // "/user/targets/42/vesselshape.svi".
                if (localPath[0] != '/')
                {
                    localPath = "/" + localPath;
                }
            }

            return localPath;
        }

        /// <summary>
        /// Enumeration type for describing the result of an attempt to load a vessel shape.
        /// </summary>
        private enum CustomVesselLoadResult
        {
            /// <summary>
            /// Callers only compare against Success, so LoadError and CrcError are handled alike.
            /// </summary>
            LoadError = 0,
            CrcError,
            Success
        }
    }
}
