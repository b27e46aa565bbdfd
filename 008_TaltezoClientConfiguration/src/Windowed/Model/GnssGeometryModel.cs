/*
 * Loads GNSS antenna geometry from storage containers into one of three antenna model objects
 * (plain, heading-link or DARPS) and records an antenna type string. It also reads the baseline
 * and height-difference standard deviations together with their dotted parameter paths. These
 * accuracies can be sent to a server over an ICD transaction as SETPARAM commands followed by
 * USEPARAM. The load methods set the antenna object and the parameter paths, so they must run
 * before the save and accuracy methods. SupportSecondaryAntenna must be set before the plain load
 * to take effect.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
    using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.DARPS;
    using Taltezo.ClientConfiguration.VesselConfiguration.Model;
    using Taltezo.HmiLib.ICD.Commands;
    using Taltezo.HmiLib.VesselShape.Common;
    using Taltezo.HmiLib.VesselShape.Model;
    using Taltezo.HmiLib.VesselShape.Model.Vessel;
    using Taltezo.Services.Utils;
    using Taltezo.Services.i18n;

    public class GnssGeometryModel : BaseVesselModel, IGnssGeometryModel
    {
        public GnssGeometryModel(TaltezoProduct p)
            : base(p)
        {

        }

        public string AntennaType
        {
            get
            {
                return _antennaType;
            }
        }

        public GnssAntennaModelObject GnssAntenna
        {
            get
            {
                return _gnssAntenna;
            }
        }

        /// <summary>
        /// Only the plain LoadGnssSensor reads this, when it creates the antenna.
        /// </summary>
        public bool SupportSecondaryAntenna { get; set; }

        public bool LoadGnssHeadingLinkSensor(IStorageContainer primaryAntennaContainer, IStorageContainer secondaryAntennaContainer, IReferencePointTranslator translator)
        {
            // If either container is null, the method returns false, keeps the previous antenna,
            // and still sets the type to HeadingLink.
            bool ok = false;
            if (primaryAntennaContainer != null && secondaryAntennaContainer != null)
            {
                HeadingLinkGnssAntennaModelObject headingLinkAntenna = new HeadingLinkGnssAntennaModelObject("Antenna 1");
                _gnssAntenna = headingLinkAntenna;
                // Geometry comes from the primary container's Geometry child, while the whole
                // secondary container is passed as is.
                ok = headingLinkAntenna.Load(primaryAntennaContainer.GetChildContainer("Geometry"), secondaryAntennaContainer, translator);
                // Using &= runs the offset load even after a failed geometry load, but any failure
                // makes the result false.
                ok &= LoadSecondaryAntennaOffsets(secondaryAntennaContainer);
            }

            _antennaType = "HeadingLink";

            return ok;
        }

        public bool LoadGnssSensorWithBaselineAccuracy(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IReferencePointTranslator translator)
        {
            bool ok = false;
            // The antenna type is read only when the geometry load succeeds, because the overload
            // joins the two with &&.
            ok = LoadGnssSensor(storageContainer, externals, translator);

            IStorageContainer geoContainer = storageContainer.GetChildContainer("Geometry");
            if (geoContainer == null)
            {
                // A missing Geometry child returns false even when the sensor itself loaded.
                return false;
            }
            ok &= LoadSecondaryAntennaOffsets(geoContainer);

            return ok;
        }

        public bool LoadGnssSensor(IStorageContainer storageContainer, IReferencePointTranslator translator)
        {
            // A new plain antenna always replaces any earlier one, and the type becomes N/A.
            _antennaType = "N/A";
            _gnssAntenna = new GnssAntennaModelObject("GNSS");
            _gnssAntenna.SupportsSecondaryAntenna = SupportSecondaryAntenna;
            return _gnssAntenna.Load(storageContainer, translator);
        }

        /// <summary>
        /// Writes only to the out parameter and leaves the model's fields unchanged. It uses a
        /// DummyReferencePointTranslator rather than the caller's translator.
        /// </summary>
        private static bool LoadGnssSensor(IStorageContainer storageContainer, out IEquipmentModelObject antenna)
        {
            antenna = new GnssAntennaModelObject("GNSS");
            return antenna.Load(storageContainer, new DummyReferencePointTranslator());
        }

        public bool LoadGnssSensor(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals,
                IReferencePointTranslator translator)
        {
            return LoadGnssSensor(storageContainer, translator) && LoadAntennaType(externals);
        }

        public bool LoadDarpsGnssSensor(IStorageContainer primaryAntennaContainer, IStorageContainer secondaryAntennaContainer,
                                        IStorageContainer darpsContainer, IReferencePointTranslator translator)
        {
            // Same pattern as the heading-link loader: the DARPS container is passed as well, and
            // the type is set to DARPS even when a container is missing.
            bool ok = false;
            if (primaryAntennaContainer != null && secondaryAntennaContainer != null)
            {
                DarpsGnssAntennaModelObject darpsAntenna = new DarpsGnssAntennaModelObject("GNSS");
                _gnssAntenna = darpsAntenna;
                ok = darpsAntenna.Load(primaryAntennaContainer.GetChildContainer("Geometry"),
                                       secondaryAntennaContainer,
                                       darpsContainer,
                                       translator);
                ok &= LoadSecondaryAntennaOffsets(secondaryAntennaContainer);
            }

            _antennaType = "DARPS";
            return ok;
        }

        public bool SaveHeadingLinkGnssSensor(IStorageContainer primaryAntennaContainer, IStorageContainer secondaryAntennaContainer, IReferencePointTranslator translator)
        {
            bool ok = false;
            if (primaryAntennaContainer != null && secondaryAntennaContainer != null)
            {
                // Saving only happens when the current antenna is a heading-link antenna;
                // otherwise the result is false.
                HeadingLinkGnssAntennaModelObject antenna1 = GnssAntenna as HeadingLinkGnssAntennaModelObject;
                if (antenna1 != null)
                {
                    ok = antenna1.Save(primaryAntennaContainer.GetChildContainer("Geometry"), secondaryAntennaContainer, translator);
                }
            }
            return ok;
        }

        public bool SaveAntennaType(IDictionary<string, IStorageContainer> externals, string antennaType)
        {
            bool ok = false;
            // Only the GnssReceiver key is written, while LoadAntennaType looks for GnssRec1
            // first.
            if (externals.ContainsKey("GnssReceiver"))
            {
                IStorageContainer gnssContainer = externals["GnssReceiver"];

                ok = gnssContainer.SetString("Antenna", antennaType);
            }
            else
            {
                ok = false;
            }

            return ok;
        }

        public bool CustomSaveAccuracies(string serverAddress, ushort serverPort, double baselineLengthAccuracy, double heightDiffAccuracy)
        {
            bool ok = false;
            // The antenna must have been loaded first, because its secondary antenna list is read
            // here. With no secondary antennas, nothing is sent.
            if (_gnssAntenna.SecondaryAntennas.Count > 0)
            {
                ICDConnectState gnssContext = TaltezoICD.BeginTransaction(serverAddress, (int)serverPort);
                if (gnssContext != null)
                {
                    if (gnssContext.Connected)
                    {
                        // Each command is sent only if the one before it succeeded. Values are
                        // formatted to three decimals, so 0.0304 is sent as "0.030". The parameter
                        // paths come from the offset loaders.
                        ok = IcdResultOk(TaltezoICD.SendGeneral("SETPARAM", new string[] { _baselineAccuracyPath, ENFormat.DoubleToString(baselineLengthAccuracy, "0.000") }, gnssContext, 1000));
                        if (ok)
                        {
                            ok = IcdResultOk(TaltezoICD.SendGeneral("SETPARAM", new string[] { _heightDiffAccuracyPath, ENFormat.DoubleToString(heightDiffAccuracy, "0.000") }, gnssContext, 1000));
                        }
                        if (ok)
                        {
                            ok = IcdResultOk(TaltezoICD.SendGeneral("USEPARAM", "1", gnssContext, 1000));
                        }
                        // The transaction is ended only when the context is connected.
                        TaltezoICD.EndTransaction(gnssContext);
                    }
                }
            }
            return ok;
        }

        public PointF3D CalculateMruArmToGnss(IDictionary<string, IStorageContainer> externals)
        {
            if (!externals.ContainsKey("GNSS"))
            {
                return PointF3D.Empty;
            }

            IEquipmentModelObject gnss;
            // A fresh antenna is loaded from the GNSS container, and its location is returned, or
            // Empty if loading fails.
            PointF3D localPos = LoadGnssSensor(externals["GNSS"], out gnss) ? gnss.Location : PointF3D.Empty;
            return localPos;
        }

        /// <summary>
        /// Sends the accuracies last loaded, which are 0.03 when the stored values are missing.
        /// Unlike the custom save, it does not check for secondary antennas.
        /// </summary>
        public bool CustomResetAccuracies(string serverAddress, ushort serverPort)
        {
            bool ok = false;
            ICDConnectState gnssContext = TaltezoICD.BeginTransaction(serverAddress, (int)serverPort);
            if (gnssContext != null)
            {
                if (gnssContext.Connected)
                {
                    ok = IcdResultOk(TaltezoICD.SendGeneral("SETPARAM", new string[] { _baselineAccuracyPath, ENFormat.DoubleToString(_baselineAccuracy, "0.000") }, gnssContext, 1000));
                    if (ok)
                    {
                        ok = IcdResultOk(TaltezoICD.SendGeneral("SETPARAM", new string[] { _heightDiffAccuracyPath, ENFormat.DoubleToString(_heightDiffAccuracy, "0.000") }, gnssContext, 1000));
                    }
                    if (ok)
                    {
                        ok = IcdResultOk(TaltezoICD.SendGeneral("USEPARAM", "1", gnssContext, 1000));
                    }
                    TaltezoICD.EndTransaction(gnssContext);
                }
            }
            return ok;
        }

        private bool LoadSecondaryAntennaOffsets(IStorageContainer storageContainer)
        {
            bool ok = false;
            // A null container gives false and leaves the accuracies and paths unchanged.
            if (storageContainer != null)
            {
                ok = LoadBaselineAntennaAccuracy(storageContainer);
                ok &= LoadHeightDiffAccuracy(storageContainer);

                _baselinePath = FindContextPath(storageContainer) + ".Baseline";
            }
            return ok;
        }

        private bool LoadAntennaType(IDictionary<string, IStorageContainer> externals)
        {
            return LoadAntennaType(externals, 1);
        }

        private bool LoadAntennaType(IDictionary<string, IStorageContainer> externals, int receiverID)
        {
            bool ok = false;

            // With receiver 1 the key is "GnssRec1"; if it is absent, the generic "GnssReceiver"
            // key is used instead.
            string key = string.Format("GnssRec{0}", receiverID);
            if (externals.ContainsKey(key))
            {
                IStorageContainer gnssContainer = externals[key];
                _antennaType = gnssContainer.GetString("Antenna", string.Empty, out ok);
            }
            else if (externals.ContainsKey("GnssReceiver"))
            {
                IStorageContainer gnssContainer = externals["GnssReceiver"];
                _antennaType = gnssContainer.GetString("Antenna", string.Empty, out ok);
            }
            else
            {
                ok = false;
            }

            return ok;
        }

        private bool LoadBaselineAntennaAccuracy(IStorageContainer storageContainer)
        {
            bool ok = false;
            // Falls back to 0.03 when the value is not read, and returns the out flag from
            // GetDouble.
            _baselineAccuracy = storageContainer.GetDouble("BaselineSd", 0.03, out ok);
            _baselineAccuracyPath = FindContextPath(storageContainer) + ".BaselineSd";
            return ok;
        }

        private bool LoadHeightDiffAccuracy(IStorageContainer storageContainer)
        {
            bool ok = false;
            // Same as the baseline read, with the HeightDiffSd parameter.
            _heightDiffAccuracy = storageContainer.GetDouble("HeightDiffSd", 0.03, out ok);
            _heightDiffAccuracyPath = FindContextPath(storageContainer) + ".HeightDiffSd";
            return ok;
        }

        /// <summary>
        /// Walks up the parent chain and puts each identifier in front. For example, Geometry under
        /// Gnss1 under Root gives "Root.Gnss1.Geometry". The starting container must not be null,
        /// because the loop runs at least once.
        /// </summary>
        private static string FindContextPath(IStorageContainer current)
        {
            string path = String.Empty;
            do
            {
                // Because the test is on the text built so far, an empty identifier at the bottom
                // makes the next identifier start without a leading dot.
                if (String.IsNullOrEmpty(path))
                {
                    path = current.Identifier;
                }
                else
                {
                    path = current.Identifier + "." + path;
                }
                current = current.Parent;
            } while (current != null);

            return path;
        }

        private static bool IcdResultOk(string result)
        {
            // A reply counts as success when it is non-empty and does not contain "INVALID".
            return !String.IsNullOrEmpty(result) && !result.Contains("INVALID");
        }

        private GnssAntennaModelObject _gnssAntenna;
        private string _antennaType;
        /// <summary>
        /// These are the accuracies last loaded, which CustomResetAccuracies sends back to the
        /// server.
        /// </summary>
        private double _baselineAccuracy;
        private double _heightDiffAccuracy;
        private string _baselinePath;
        private string _baselineAccuracyPath;
        private string _heightDiffAccuracyPath;
    }
}
