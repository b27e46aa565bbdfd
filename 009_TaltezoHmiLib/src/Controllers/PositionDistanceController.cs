/*
 * Keeps a PositionDistance view showing either the own vessel's position or the distance and
 * bearing from the own vessel to the selected target. The view is recomputed whenever the target
 * list reports a change. Assigning Targets subscribes shared handler delegates to the list, the
 * own vessel and every target. The handlers narrow each event to the selected target or own vessel
 * before calling UpdatePositionDistance, which picks one of four ways to get distance and bearing.
 * The choice depends on whether the selected target is an RPlusTarget and whether steel-to-steel
 * distance is on. The class is also the view's animator, forwarding Animate to a list of
 * registered controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.HmiLib.Models.DataEventArgs;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.Views;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Calculations;
using Taltezo.UI.Controls;

namespace Taltezo.HmiLib.Controllers
{
    public class PositionDistanceController : ICaldeviaAnimator
    {
        /// <summary>
        /// Receives every computed value; the constructor also registers this controller as its
        /// Animator.
        /// </summary>
        private PositionDistance view;
        /// <summary>
        /// Shared by the list's selected-target event and each target's selected reference and
        /// monitoring point events, since all of them only need a full recomputation.
        /// </summary>
        private EventHandler<TargetEventArgs> rpchanged_handler;
        private EventHandler<MonitoringPointEventArgs> mpchanged_handler;
        /// <summary>
        /// Attached to position and heading events; target_Changed drops senders that are neither
        /// the selected target nor the own vessel.
        /// </summary>
        private EventHandler targetchanged_handler;
        private TargetList targets;
        private bool showSteelToSteelDistance;
        /// <summary>
        /// Controls driven by Animate; AddAnimation keeps the entries non-null and unique.
        /// </summary>
        private List<ICaldeviaAnimate> animatedControls;

        public PositionDistanceController(PositionDistance view)
        {
            this.view = view;
            this.view.Animator = this;
            animatedControls = new List<ICaldeviaAnimate>();
            // Handlers are created once so the same delegate instances are added in Targets and
            // TargetAdded and removed in TargetRemoved.
            rpchanged_handler = new EventHandler<TargetEventArgs>(target_SelectedRpOrMpChanged);
            targetchanged_handler = new EventHandler(target_Changed);
            mpchanged_handler = new EventHandler<MonitoringPointEventArgs>(target_MonitoringPointsChanged);
        }

        /// <summary>
        /// Only read when TargetCalc.CalcDTandBT is called, which receives it as an argument; the
        /// relative and steel-to-steel paths ignore it.
        /// </summary>
        public double DTLowLimit
        { get; set; }

        public TargetList Targets
        {
            get
            {
                return targets;
            }
            set
            {
                // The field is stored even when the new list or its own vessel is null, but
                // subscriptions and the first update happen only when both are present.
                targets = value;
                if (targets != null && targets.OwnVessel != null)
                {
                    targets.SelectedTargetChanged +=rpchanged_handler;
                    targets.OwnVessel.PositionChanged +=targetchanged_handler;
                    targets.OwnVessel.HeadingChanged +=targetchanged_handler;
                    if (targets.OwnVessel != null)
                    {
                        targets.OwnVessel.SelectedMonitoringPointChanged +=rpchanged_handler;
                        targets.OwnVessel.SelectedReferencePointChanged +=rpchanged_handler;
                    }
                    // Targets added or removed later are wired or unwired through these handlers,
                    // which also attach the monitoring point added and removed events that the
                    // loops below do not.
                    targets.TargetAdded += new EventHandler<TargetEventArgs>(targets_TargetAdded);
                    targets.TargetRemoved += new EventHandler<TargetEventArgs>(targets_TargetRemoved);

                    // Only Target instances expose selected point events, so this loop filters by
                    // type, while the next loop covers every ITarget for position and heading.
                    foreach (Target t in targets.OfType<Target>())
                    {
                        t.SelectedMonitoringPointChanged +=rpchanged_handler;
                        t.SelectedReferencePointChanged +=rpchanged_handler;
                    }

                    foreach (ITarget t in targets)
                    {
                        t.HeadingChanged +=targetchanged_handler;
                        t.PositionChanged +=targetchanged_handler;
                    }

                    // Fills the view at once instead of waiting for the first change event.
                    UpdatePositionDistance();
                }
            }
        }

        public bool ShowETE
        {
            get
            {
                return view.ShowETE;
            }
            set
            {
                view.ShowETE = value;
            }
        }

        public bool ShowSteelToSteelDistance
        {
            get
            {
                return showSteelToSteelDistance;
            }
            set
            {
                // Recomputes only on an actual change, since this flag decides between proximity
                // data and computed distance.
                if (showSteelToSteelDistance != value)
                {
                    showSteelToSteelDistance = value;
                    view.ShowSteelToSteel = value;
                    UpdatePositionDistance();
                }
            }
        }

        /// <summary>
        /// Passed to TargetCalc.CalcDTandBT; only read on the paths where steel-to-steel distance
        /// is off.
        /// </summary>
        public bool TrueBearingDTBT { get; set; }


        public void Animate()
        {
            if (animatedControls != null && animatedControls.Count > 0)
            {
                foreach (var animatedControl in animatedControls)
                {
                    animatedControl.Animate();
                }
            }
        }

        public void AddAnimation(ICaldeviaAnimate control)
        {
            if (control != null && !animatedControls.Contains(control))
            {
                animatedControls.Add(control);
            }
        }

        public void RemoveAnimation(ICaldeviaAnimate control)
        {
            if (control != null && animatedControls.Contains(control))
            {
                // The control gets a final ForceDisplay call before it leaves the list and stops
                // receiving Animate.
                control.ForceDisplay();
                animatedControls.Remove(control);
            }
        }

        #region Public Methods

        public void UpdateETE(double ete)
        {
            view.ETE = ete;
        }

        public void UpdatePosition(string monitoringPointName, Geog position, bool positionLost)
        {
            if (Targets == null) //reported positions by dapl had no reference to target
            {
                view.MonitoringPointName = monitoringPointName;
                view.UpdatePosition(position, positionLost);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void UpdatePositionDistance()
        {
            // With no list or no own vessel there is nothing to measure from, so the view keeps
            // its last values.
            if (Targets == null || Targets.OwnVessel == null)
                return;

            // Defaults for paths that do not set them: an empty name when nothing supplies one,
            // NaN for distance and bearing.
            string monitoringPointName = "";
            double distance = double.NaN;
            double bearing = double.NaN;
            view.ShowPosition = Targets.SelectedTarget == null;
            // With no selected target the view gets the own vessel's point position and Lost flag,
            // plus the name of its selected monitoring point if one exists; distance and bearing
            // are not sent.
            if (Targets.SelectedTarget == null)
            {
                view.ShowPosition = true;
                view.UpdatePosition(Targets.OwnVessel.GetPositionOfPoint(), Targets.OwnVessel.Lost);
                if (Targets.OwnVessel.SelectedMonitoringPoint != null)
                {
                    monitoringPointName = Targets.OwnVessel.SelectedMonitoringPoint.Name;
                }
            }
            else 
            {
                RPlusTarget rp = Targets.SelectedTarget as RPlusTarget;
                if (rp != null)
                {
                    if (ShowSteelToSteelDistance)
                    {
                        // A zero, negative or NaN proximity distance together with an own-vessel
                        // conflict is shown as -1.0. For example, ProximityDistance 0 with
                        // ProximityConflictOwn true gives -1.0, while 0 without a conflict is
                        // passed on as 0.
                        if ((rp.ProximityDistance <= 0 || double.IsNaN(rp.ProximityDistance)) && rp.ProximityConflictOwn)
                            distance = -1.0;
                        else
                            distance = rp.ProximityDistance;
                        bearing = rp.ProximityBearing;
                        monitoringPointName = "Own vessel to " + Targets.SelectedTarget.Name;
                    }
                    else
                    {
                        // The relative calculation is tried first; when it returns false, the
                        // general calculation fills distance, bearing and the name instead.
                        if (!TargetCalc.CalcRelDTandBT(Targets.OwnVessel, rp,out distance,out bearing,out monitoringPointName))
                        {
                            TargetCalc.CalcDTandBT(Targets.OwnVessel, Targets.SelectedTarget, DTLowLimit, TrueBearingDTBT, out distance, out bearing, out monitoringPointName);
                        }
                    }
                }
                else 
                {
                    // Targets other than RPlusTarget carry no proximity data, so steel-to-steel
                    // mode shows NaN distance and bearing with only the vessel-to-target label.
                    if (ShowSteelToSteelDistance)
                    {
                        distance = double.NaN;
                        bearing = double.NaN;
                        monitoringPointName = "Own vessel to " + Targets.SelectedTarget.Name;
                    }
                    else
                    {
                        TargetCalc.CalcDTandBT(Targets.OwnVessel, Targets.SelectedTarget, DTLowLimit, TrueBearingDTBT, out distance, out bearing, out monitoringPointName);
                    }
                }
                view.SetDTandBT(distance, bearing);
            }
            
            // Reached on every path, so a stale name is always replaced, with an empty string when
            // no path set one.
            view.MonitoringPointName = monitoringPointName;
        }

        #endregion Private Methods

        #region EventHandlers

        /// <summary>
        /// Undoes what targets_TargetAdded attached, so a removed target no longer triggers
        /// recomputation.
        /// </summary>
        private void targets_TargetRemoved(object sender, TargetEventArgs e)
        {
            e.Target.PositionChanged -= this.targetchanged_handler;
            e.Target.HeadingChanged -= this.targetchanged_handler;
            if (e.Target is Target)
            {
                ((Target)e.Target).SelectedReferencePointChanged -= rpchanged_handler;
                ((Target)e.Target).SelectedMonitoringPointChanged -= rpchanged_handler;
                ((Target)e.Target).MonitoringPointAdded -= mpchanged_handler;
                ((Target)e.Target).MonitoringPointRemoved -= mpchanged_handler;
            }
        }

        private void targets_TargetAdded(object sender, TargetEventArgs e)
        {
            e.Target.HeadingChanged += this.targetchanged_handler;
            e.Target.PositionChanged += this.targetchanged_handler;
            if (e.Target is Target)
            {
                ((Target)e.Target).SelectedMonitoringPointChanged += rpchanged_handler;
                ((Target)e.Target).SelectedReferencePointChanged += rpchanged_handler;
                ((Target)e.Target).MonitoringPointAdded += mpchanged_handler;
                ((Target)e.Target).MonitoringPointRemoved += mpchanged_handler;
            }
        }

        void target_SelectedRpOrMpChanged(object sender, TargetEventArgs e)
        {
            UpdatePositionDistance();
        }

        void target_MonitoringPointsChanged(object sender, MonitoringPointEventArgs args)
        {
            // Changes to a monitoring point list matter only for the selected target.
            if (targets != null && args.Target == targets.SelectedTarget)
            {
                UpdatePositionDistance();
            }
        }

        void target_Changed(object sender, EventArgs e)
        {
            // Senders that are not ITarget, and events arriving while no list is set, are ignored.
            ITarget target = sender as ITarget;

            if (target != null && targets != null)
            {
                if (target == targets.SelectedTarget || target == targets.OwnVessel)
                {
                    UpdatePositionDistance();
                }
            }
        }

        #endregion EventHandlers
    }
}
