/*
 * Keeps the launch pad view that it is given at construction, and does nothing else with it.
 */
using System.Windows.Forms;
using System.Resources;
using CustomControls;
using TalteDor;
using SR;

namespace TalteDor
{
    class LaunchPadControlPresenter
    {
        ILaunchPadControlView view;

        public LaunchPadControlPresenter(ILaunchPadControlView View)
        {
            view = View;
        }
    }
}
