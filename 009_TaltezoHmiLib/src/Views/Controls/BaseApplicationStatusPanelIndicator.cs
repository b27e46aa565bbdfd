namespace Taltezo.HmiLib.Views.Controls
{
    /// <summary>
    /// Base class for representation of a label on panel.
    /// </summary>
    public abstract class BaseApplicationStatusPanelIndicator
    {
        /// <summary>
        /// Every indicator starts in state 0, so a states array must contain at least one entry
        /// before CurrentStateDescription is read.
        /// </summary>
        private int _currentState = 0;

        private ApplicationStatusPanel _parent;

        /// <summary>
        /// Gets total number of legal states for this indicator.
        /// </summary>
        public abstract int StatesCount
        {
            get;
        }

        /// <summary>
        /// Gets or sets current state of this indicator.
        /// </summary>
        public int CurrentState
        {
            get
            {
                return _currentState;
            }

            set
            {
                // Values out of range and unchanged values are ignored silently, so a repaint
                // happens only on a valid change.
                if (value >= 0 && value < this.StatesCount && _currentState != value)
                {
                    _currentState = value;
                    if (_parent != null)
                    {
                        _parent.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Binds this indicator to the give parent.
        /// </summary>
        /// <param name="parent">The parent panel to which this indicator should be attached.</param>
        public void Attach(ApplicationStatusPanel parent)
        {
            // A null parent leaves any earlier binding in place. Re-attaching replaces the
            // binding, so only the last panel is refreshed.
            if (parent != null)
            {
                _parent = parent;
            }
        }
    }
}
