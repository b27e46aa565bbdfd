using Taltezo.Services.GeoLib;
using Taltezo.HmiLib.Utils;
using System;
using Taltezo.Services.Conversion;
using Taltezo.HmiLib.Models.NavEngine;
using Cart = Taltezo.Services.GeoLib.Cart;
using System.Linq;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Implementation of the ROV target. This one can have static
    /// dimensions to save cpu time.
    /// </summary>
    public class RovTarget : Target
    {
        #region Private fields

        /// <summary>
        /// Set by OverrideName. Once set, UpdateFromVessel no longer replaces Name with the vehicle
        /// code.
        /// </summary>
        private bool _nameOverridden;

        /// <summary>
        /// Static, so the limit is shared by every RovTarget. It caps the horizontal length of
        /// Combined and Offset relative reports and defaults to 1000.
        /// </summary>
        private static double _maxDistance = 1000;
        #endregion

        /// <summary>
        /// Constructs a new target of the given kind.
        /// </summary>
        public RovTarget(ITargetId id)
            : base(id, TargetSource.HMI)
        {
            
        }

        /// <summary>
        /// Gets or sets the current reference point ID
        /// </summary>
        public static int ReferencePointId { get; set; }

        /// <summary>
        /// Gets or sets the maximum distance possible.
        /// </summary>
        public static double MaxDistance
        {
            get { return _maxDistance; }
            set
            {
                // A NaN value is ignored and the previous limit is kept. Any other value,
                // including a negative one, is accepted.
                if (!double.IsNaN(value))
                {
                    _maxDistance = value;
                }
            }
        }

        /// <summary>
        /// Updates the target from a vessel report.
        /// </summary>
        /// <param name="ownVessel">My vessel.</param>
        /// <param name="vessel">The reported vessel.</param>
        /// <returns><c>true</c> if the position was updated.</returns>
        public bool UpdateFromVessel(OwnVesselTarget ownVessel, RovVessel vessel)
        {
            // True only when a position was computed. Name, shape, attitude, dimensions and
            // timeout are updated either way.
            bool _updated = false;

            if (!_nameOverridden)
            {
                this.Name = vessel.VehicleCode;
            }

            // Any vehicle type other than Rov is drawn as a transducer.
            switch (vessel.VehicleType)
            {
                case RovVesselType.Rov:
                    this.Shape = SymbolShape.Rov;
                    break;

                case RovVesselType.Transponder:
                default:
                    this.Shape = SymbolShape.Transponder;
                    break;
            }
            
            // Ok if we have a position report in North/East/Down axis
            if (((ownVessel != null) && Geog.IsValid(ownVessel.Position)))
            {   // We have a position, but it can be an relative position
                Geog position = null;
                if (vessel.IsPositionRelative)
                {   // If we have a relative position, we have to figure out what the offset is.
                    // There are three possibilities:
                    // 1 - RovTransducerSource.Master : Use the offset from the master transducer on the Osaka (same as the old squid)
                    // 2 - RovTransducerSource.Combined: Use the reference point of the osaka, and add the vessel report as a relative vector
                    // 3 - RovTransducerSource.Offset: Use the refpoint as combined, but add the vessel report offset to the reference point rather
                    //      than transducer position
                    // _maxDistance is used to verify that the distance is not to big 
                    
                    if (vessel.Source == RovTransducerSource.Master)
                    {
                        Equipment entity = null;
                        // Picks the first HiPAP equipment (type compared ignoring case) whose name
                        // contains "Master" (compared case-sensitively).
                        foreach (Equipment item in ownVessel.Equipment.Where(candidate => String.Equals(candidate.Type, "HiPAP", StringComparison.OrdinalIgnoreCase)))
                        {
                            if (item.Name.Contains("Master"))
                            {
                                entity = item;
                                break;
                            }
                        }

                        // If we did not have a transducer with a key Master, there is no use in continuing
                        if (entity != null)
                        {
                            // Arm is relative to reference point, and it is always >= 0. Thus negative value should
                            // be handled by the HiPAP?
                            Cart transducerarm_ned = CalculateArmFromReferencePoint(entity.Arm, ownVessel);
                            // The transducer arm and the reported offset are added in NED and then
                            // placed about the own vessel's position using its heading.
                            Cart positiontransponder_arm_ned = transducerarm_ned + vessel.Position;
                            position = ownVessel.Position.Transform(positiontransponder_arm_ned, ownVessel.Heading);
                            _updated = true;
                        }
                        else
                        {
                            // Without a master transducer an empty Geog is still passed to
                            // SetPosition, and the method returns false.
                            position = new Geog();
                            _updated = false;
                        }
                    }
                    // RovTransducerSource.Combined or RovTransducerSource.Offset
                    else if (vessel.Source == RovTransducerSource.Combined || vessel.Source == RovTransducerSource.Offset)
                    {   // Combined and offset are calculation taken from OsakaTransducer, and RovTransducer classes.
                        
                        Cart reference = FindReferencePoint(ownVessel);

                        if (Cart.IsValid(reference))
                        {   // Calculate the reference arm (in the horizontal plane)
                            // If we could not find the reference point, then  it does not make any sense to use this
                            // service.
                            if (vessel.Position.Vector2D <= _maxDistance)
                            {
                                // The reference must be taken from the reference point defined in the configuration, and not
                                // from the HiPAP
                                Cart reference_ned = CalculateArmFromReferencePoint(reference, ownVessel);

                                // Build the position from reference arm in NED, with the vessel position. 
                                Cart positiontransponder_arm_ned = reference_ned + vessel.Position;
                                position = ownVessel.Position.Transform(positiontransponder_arm_ned, ownVessel.Heading);

                                if (position != null)
                                {
                                    // The transformed altitude is replaced by the reported Down
                                    // value.
                                    position.Altitude = vessel.Position.Down;
                                    _updated = true;
                                }
                                else
                                {
                                    _updated = false;
                                }
                            }
                            else
                            {
                                _updated = false;
                            }
                        }
                        // If we do not have a hipap reference-point, we don't know where to place this guy properly,
                        // so we just simply trust that his reported position is correct and is relative to the heading.
                        else
                        {
                            // The reported offset is placed about the own vessel's position using
                            // its heading, with no arm applied.
                            position = ownVessel.Position.Transform(vessel.Position, ownVessel.Heading);
                            if (position != null)
                            {
                                position.Altitude = vessel.Position.Down;
                                _updated = true;
                            }
                            else
                            {
                                _updated = false;
                            }
                        }
                    }
                    else
                    {
                        position = new Geog();
                        _updated = false;
                    }
                }
                else
                {   // Just to create a 3d position
                    // An absolute report is read as UTM northing and easting in the own vessel's
                    // zone, with Down as altitude.
                    position = new Geog(new UTM(vessel.Position.North, vessel.Position.East, ownVessel.Position.UTMZone()));
                    position.Altitude = vessel.Position.Down;
                    _updated = true;
                }
                // The report time is converted to GPS time for the position.
                SetPosition(position, Taltezo.Services.Conversion.GPSTime.DateTimeToGpsTime(vessel.TimeTag));
            }
            // Attitude is applied even when the own vessel has no valid position.
            this.Roll = vessel.Roll;
            this.Pitch = vessel.Pitch;

            SetHeading(vessel.Heading, AttitudeData.SensorType.Remote);

            this.EPE = double.NaN;
            this.EPERelative = double.NaN;
            this.HasTimedOut = vessel.HasTimedOut;

            // Dimensions are forced to zero on every update.
            this.Length = 0f;
            this.Beam = 0f;
            this.Height = 0f;

            return _updated;
        }

        /// <summary>
        /// Clones the target
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            RovTarget t = new RovTarget(ID);
            t.CopyFrom(this);
            return t;
        }

        /// <summary>
        /// Allows for overriding the target name - thus allowing for distinguising ROV from transponder.
        /// </summary>
        /// <param name="name">The name.</param>
        public void OverrideName(string name)
        {
            // Only a name that differs, ignoring case, sets the override flag. Passing the current
            // name leaves the vehicle code in control.
            if (!string.Equals(Name, name, StringComparison.OrdinalIgnoreCase))
            {
                this.Name = name;
                _nameOverridden = true;
            }
        }

        /// <summary>
        /// Calculates the arm defined in NED coordinate system (Master Transducer), for the 
        /// HiPAP (HiPAP Master as default) to present the vehicle local from vector cordinates
        /// </summary>
        /// <param name="arm">The local NED coordinates relative some reference point.</param>
        /// <returns>NED coordinates to the reference point from part a of the vector.</returns>
        private static Cart CalculateArmFromReferencePoint(Cart arm, OwnVesselTarget ownVessel)
        {
            // Returns Cart.Zero when there is no selected reference point or no arm.
            MonitoringPoint reference_point = ownVessel.SelectedReferencePoint;
            if ((reference_point == null) || (arm == null))
            {
                return Cart.Zero;
            }

            if (arm.Equals(reference_point.Location))
            {   // This must be terminated to avoid division by zero, and return works better than null
                return Cart.Zero;
            }

            return CalculateArmFromPoint(arm, reference_point);
        }

        /// <summary>
        /// Calculates the arm from point.
        /// </summary>
        /// <param name="arm">The arm.</param>
        /// <param name="ref_point">The ref_point.</param>
        /// <returns></returns>
        private static Cart CalculateArmFromPoint(Cart arm, MonitoringPoint ref_point)
        {
            // Component-wise difference. For example, an arm of (5, 2, 1) with the reference at
            // (1, 1, 0) gives (4, 1, 1).
            return new Cart(
                arm.X - ref_point.Location.X,
                arm.Y - ref_point.Location.Y,
                arm.Z - ref_point.Location.Z);
        }

        /// <summary>
        /// Finds the reference point.
        /// </summary>
        /// <returns></returns>
        private static Cart FindReferencePoint(OwnVesselTarget ownVessel)
        {
            // Looked up by the static ReferencePointId, and the first match wins.
            MonitoringPoint reference = ownVessel.MonitoringPoints.FirstOrDefault(candidate => (int)candidate.ID == RovTarget.ReferencePointId);

            if (reference != null)
            {
                return reference.Location;
            }
            else
            {
                // Returns Cart.Empty when no point has that ID, distinct from the Cart.Zero
                // returned by the arm calculation.
                return Cart.Empty;
            }
        }
    }
}
