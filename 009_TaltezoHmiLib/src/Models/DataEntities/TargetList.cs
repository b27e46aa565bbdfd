/*
 * Keeps the own vessel apart from a list of other targets, of which at most one is selected, and
 * raises an event for each addition, removal and change of selection. The own vessel is set once
 * by the constructor and is not put into the list by this class, so Count and enumeration cover
 * only what Add accepted. Removing the selected target clears the selection first, so
 * SelectedTargetChanged with a null target is raised before TargetRemoved.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// The own vessel and the other targets; one of them may be selected.
    /// </summary>
    public class TargetList : IEnumerable<ITarget>
    {
        private readonly List<ITarget> _targets = new List<ITarget>();
        private ITarget _selectedTarget;

        public event EventHandler<TargetEventArgs> SelectedTargetChanged;
        public event EventHandler<TargetEventArgs> TargetAdded;
        public event EventHandler<TargetEventArgs> TargetRemoved;

        public TargetList(OwnVesselTarget ownVessel)
        {
            OwnVessel = ownVessel;
        }

        public OwnVesselTarget OwnVessel { get; private set; }

        public int Count
        {
            get { return _targets.Count; }
        }

        /// <summary>
        /// The selected target, or null (the own vessel itself); only a listed target can be selected.
        /// </summary>
        public ITarget SelectedTarget
        {
            get { return _selectedTarget; }
            set
            {
                // A target that is not listed is ignored without an event, and the old selection
                // stays; null always passes and means no selection.
                if (value != null && !_targets.Contains(value))
                    return;
                // Setting the same instance again raises nothing.
                if (!ReferenceEquals(_selectedTarget, value))
                {
                    _selectedTarget = value;
                    if (SelectedTargetChanged != null)
                        SelectedTargetChanged(this, new TargetEventArgs(value));
                }
            }
        }

        public bool Add(ITarget target)
        {
            // Duplicates are judged by Equals, not by reference, so an equal but distinct instance
            // is refused.
            if (target == null || _targets.Exists(t => t.Equals(target)))
                return false;
            _targets.Add(target);
            if (TargetAdded != null)
                TargetAdded(this, new TargetEventArgs(target));
            return true;
        }

        public bool Remove(ITarget target)
        {
            // List.Remove matches the first listed item by Equals, while the selection check below
            // compares by reference.
            if (!_targets.Remove(target))
                return false;
            if (ReferenceEquals(_selectedTarget, target))
                SelectedTarget = null;
            if (TargetRemoved != null)
                TargetRemoved(this, new TargetEventArgs(target));
            return true;
        }

        public IEnumerator<ITarget> GetEnumerator()
        {
            return _targets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
