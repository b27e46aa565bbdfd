namespace Taltezo.HmiLib.Views.Controls
{
    /// <summary>
    /// Represents an allowed indicator on the application status panel.
    /// </summary>
    public class ApplicationStatusPanelIndicator : BaseApplicationStatusPanelIndicator
    {
        private IApplicationStatusPanelState[] _legalStates;
        private string _label;

        /// <summary>
        /// Initializes a new instance of the ApplicationStatusPanelIndicator class.
        /// </summary>
        /// <param name="label">Label of this indicator.</param>
        /// <param name="legalStates">Array of legal states for this indicator.</param>
        public ApplicationStatusPanelIndicator(string label, IApplicationStatusPanelState[] legalStates)
        {
            _label = label;
            _legalStates = legalStates;
        }

        /// <summary>
        /// Gets the number of allowed states for this indicator.
        /// </summary>
        public override int StatesCount
        {
            get
            {
                // The array given to the constructor is held by reference, so changing it changes
                // the state count and the descriptions.
                return _legalStates.Length;
            }
        }

        /// <summary>
        /// Gets the label for this indicator.
        /// </summary>
        public string Label
        {
            get
            {
                return _label;
            }
        }

        /// <summary>
        /// Gets an array of all states supported by this indicator.
        /// </summary>
        public IApplicationStatusPanelState[] States
        {
            get
            {
                return _legalStates;
            }
        }

        /// <summary>
        /// Gets the current state object for this indicator.
        /// </summary>
        public IApplicationStatusPanelState CurrentStateDescription
        {
            get
            {
                // Indexed by CurrentState, which the base class keeps within 0 to StatesCount
                // minus 1. An empty array still throws here.
                return _legalStates[this.CurrentState];
            }
        }
    }
}
