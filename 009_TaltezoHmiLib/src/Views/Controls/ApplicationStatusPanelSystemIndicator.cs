/*
 * Tracks which state from a fixed list of system states is current. ApplicationStatusPanel reads
 * CurrentStateDescription to colour and label its system bar, and the base class refreshes that
 * panel when CurrentState moves to another valid index.
 */
namespace Taltezo.HmiLib.Views.Controls
{
    using System.Collections.Generic;

    public class ApplicationStatusPanelSystemIndicator : BaseApplicationStatusPanelIndicator
    {
        private List<IApplicationStatusPanelSystemState> _legalStates;

        public ApplicationStatusPanelSystemIndicator(IApplicationStatusPanelSystemState[] legalStates)
        {
            // The array is copied into a list, and a null array throws.
            _legalStates = new List<IApplicationStatusPanelSystemState>(legalStates);
        }

        public override int StatesCount
        {
            get 
            {
                return _legalStates.Count;
            }
        }

        public ICollection<IApplicationStatusPanelSystemState> States
        {
            get 
            {
                return _legalStates;
            }
        }

        public IApplicationStatusPanelSystemState CurrentStateDescription
        {
            get 
            {
                return _legalStates[this.CurrentState];
            }
        }
    }
}
