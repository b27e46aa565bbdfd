/*
 * Holds one system state whose label text and background colour type are fixed at construction.
 * ApplicationStatusPanel reads them through LabelText and BackgroundColour to caption and fill its
 * system status bar.
 */
namespace Taltezo.HmiLib.Views.Controls
{
    using Taltezo.UI.Drawing;

    public class DefaultApplicationStatusPanelSystemState : IApplicationStatusPanelSystemState
    {
        private string _labelText;
        private CaldeviaColourTypes _backgroundColour;

        public DefaultApplicationStatusPanelSystemState(string labelText, CaldeviaColourTypes backgroundColour)
        {
            _labelText = labelText;
            _backgroundColour = backgroundColour;
        }

        public string LabelText
        {
            get 
            {
                return _labelText;
            }
        }

        public CaldeviaColourTypes BackgroundColour
        {
            get 
            {
                return _backgroundColour;
            }
        }
    }
}
