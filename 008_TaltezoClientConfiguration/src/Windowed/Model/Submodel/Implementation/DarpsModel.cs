/*
 * Holds the settings of one DARPS unit for a configuration window and moves them to and from
 * IStorageContainer objects as integer keys. Load and Save cover the unit's own values, while the
 * anchor-point and bridge-wing methods work on their own containers under other keys.
 * LoadMonitoringPoints fills a lookup of monitoring point ids to names, which CheckForErrors uses
 * to validate the selection. Every load and save method returns false on a null container and
 * otherwise reports whether all of its reads or writes succeeded.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class DarpsModel : IDarpsModel
    {
        #region Members

        private Dictionary<int, string> _monitoringPoints;
        /// <summary>
        /// Kept as int but exposed as ushort through Identifier, so a stored value above 65535
        /// makes the getter throw OverflowException.
        /// </summary>
        private int _identifier;
        private int _selectedMonitoringPoint;
        private int _anchorPoint1;
        private int _anchorPoint2;
        private int _darpsNumber;
        private bool _enableBridgeWingDisplay;
        private MonitorOrientation _antennaLocation;

        #endregion

        #region Constructors

        public DarpsModel()
            : base()
        {
            // The class only clears this dictionary and never replaces it, so a reference taken
            // from MonitoringPoints stays current after later loads.
            _monitoringPoints = new Dictionary<int, string>();
        }

        #endregion

        #region Properties

        #region IDarpsModel

        public IDictionary<int, string> MonitoringPoints
        {
            get { return _monitoringPoints; }
        }

        public int SelectedMonitoringPoint
        {
            get { return _selectedMonitoringPoint; }
            set { _selectedMonitoringPoint = value; }
        }

        public int AnchorPoint1
        {
            get { return _anchorPoint1; }
            set { _anchorPoint1 = value; }
        }

        public int AnchorPoint2
        {
            get { return _anchorPoint2; }
            set { _anchorPoint2 = value; }
        }

        /// <summary>
        /// The setter widens the ushort to int, and the getter narrows it back.
        /// </summary>
        public ushort Identifier
        {
            get { return Convert.ToUInt16(_identifier); }
            set { _identifier = value; }
        }

        public int DarpsNumber
        {
            get { return _darpsNumber; }
            set { _darpsNumber = value; }
        }

        public bool EnableBridgeWingDisplay
        {
            get { return _enableBridgeWingDisplay; }
            set { _enableBridgeWingDisplay = value; }
        }

        public MonitorOrientation AntennaLocation
        {
            get { return _antennaLocation; }
            set { _antennaLocation = value; }
        }

        #endregion

        #endregion

        #region Methods

        public bool LoadMonitoringPoints(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                // Entries from an earlier load are discarded before reading, including when a
                // child container then fails.
                _monitoringPoints.Clear();

                MonitoringPointModelObject mpObject;
                foreach (IStorageContainer mpContainer in storageContainer.ChildContainers)
                {
                    mpObject = new MonitoringPointModelObject(mpContainer.Identifier);
                    // A child whose load fails ends the whole method with false, leaving only the
                    // points read before it in the dictionary.
                    if (mpObject.Load(mpContainer, null, new Dictionary<string, ISensorModelObject>(), false))
                    {
                        // Points that load but are not valid are skipped without failing the load.
                        if (mpObject.IsValid)
                        {
                            // Add throws ArgumentException if two children report the same Id.
                            _monitoringPoints.Add(mpObject.Id, mpObject.Name);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }   

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool LoadBridgeWingDisplay(HmiLib.VesselShape.Model.IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                bool enableWingDisplayOk = false;
                int enableWingDisplay = storageContainer.GetInteger(
                    "Enabled", 0, out enableWingDisplayOk);

                // The property keeps its previous value when the read fails, and any non-zero
                // stored value counts as enabled.
                if (enableWingDisplayOk)
                {
                    EnableBridgeWingDisplay = (enableWingDisplay == 0 ? false : true);
                }

                return enableWingDisplayOk;
            }

            return false;
        }

        public bool LoadAnchorPoints(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                bool anchor1Ok = false;
                bool anchor2Ok = false;
                int anchor = 0;

                anchor = storageContainer.GetInteger(
                    "MonitoringPoint1", 0, out anchor1Ok);
                // Each anchor is assigned only if its own read succeeded, so one failed read
                // leaves that anchor unchanged but still returns false.
                if (anchor1Ok)
                {
                    AnchorPoint1 = anchor;
                }

                anchor = storageContainer.GetInteger(
                    "MonitoringPoint2", 0, out anchor2Ok);
                if (anchor2Ok)
                {
                    AnchorPoint2 = anchor;
                }

                return (anchor1Ok && anchor2Ok);
            }

            return false;
        }

        public bool Load(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                bool ownIdOk = false;
                bool selectedMonitoringPointOk = false;
                bool darpsNumberOk = false;
                bool locationOk = false;

                // Unlike LoadAnchorPoints, every value here is assigned whether or not its read
                // succeeded. A stored id outside 0 to 65535 makes Convert.ToUInt16 throw
                // OverflowException instead of returning false.
                Identifier = Convert.ToUInt16(
                    storageContainer.GetInteger("OwnDarpsID", 0, out ownIdOk));

                SelectedMonitoringPoint = storageContainer.GetInteger(
                    "MonitoringPoint", 0, out selectedMonitoringPointOk);

                DarpsNumber = storageContainer.GetInteger(
                    "Number", 1, out darpsNumberOk);

                int antennaLocationInt = 
                    storageContainer.GetInteger("Location", 0, out locationOk);
                // Only 0 maps to Starboard. Any other number, for example 2, becomes Port.
                AntennaLocation = (antennaLocationInt == 0 ? 
                    MonitorOrientation.Starboard : MonitorOrientation.Port);
                
                return (ownIdOk && selectedMonitoringPointOk &&
                    darpsNumberOk && locationOk);
            }
            else
            {
                return false;
            }
        }

        public bool SaveAnchorPoints(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                bool saved = storageContainer.SetInteger(
                    "MonitoringPoint1", AnchorPoint1);
                // The &= operator does not short-circuit, so the second anchor is written even
                // when the first write fails.
                saved &= storageContainer.SetInteger(
                    "MonitoringPoint2", AnchorPoint2);
                
                return saved;
            }

            return false;
        }

        public bool SaveBridgeWingDisplay(HmiLib.VesselShape.Model.IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                bool saved = storageContainer.SetInteger("Enabled",
                    (EnableBridgeWingDisplay ? 1 : 0));
                return saved;
            }

            return false;
        }

        public bool Save(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                bool saved = storageContainer.SetInteger(
                    "OwnDarpsID", Convert.ToInt32(Identifier));
                saved &= storageContainer.SetInteger(
                    "MonitoringPoint", SelectedMonitoringPoint);
                // The results of these two writes are not combined into saved, so they do not
                // affect the return value.
                storageContainer.SetInteger("AnchorPoint1", AnchorPoint1);
                storageContainer.SetInteger("AnchorPoint2", AnchorPoint2);
                saved &= storageContainer.SetInteger("Number", DarpsNumber);
                // Mirrors the mapping in Load: Starboard is written as 0 and Port as 1.
                saved &= storageContainer.SetInteger("Location", 
                    (AntennaLocation == MonitorOrientation.Starboard ? 0 : 1));
                
                return saved;
            }

            return false;
        }

        /// <summary>
        /// Returns true when a problem is found, and message gives the first failed check in the
        /// order written. For example, with two monitoring points loaded, SelectedMonitoringPoint 3
        /// and AnchorPoint2 0, the result is true with the anchor-point message. If all checks
        /// pass, it returns false with an empty message.
        /// </summary>
        public bool CheckForErrors(out string message)
        {
            if (Identifier < 0)
            {
                message = "Identifier is invalid";
                return true;
            }
            // Fails when no monitoring points are loaded or the selection is zero or negative. The
            // selected id is not looked up in the dictionary.
            if (_monitoringPoints.Count == 0 || SelectedMonitoringPoint <= 0)
            {
                message = "Selected monitoring point is invalid";
                return true;
            }
            if (AnchorPoint1 <= 0 || AnchorPoint2 <= 0)
            {
                message = "At least one anchor point has to be defined";
                return true;
            }
            message = string.Empty;
            return false;
        }

        #endregion
    }
}
