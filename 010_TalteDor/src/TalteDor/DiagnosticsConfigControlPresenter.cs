/*
 * Keeps the diagnostics view it is given and the GPSDatabase singleton; it hooks no events and has
 * no other members.
 */
using System.Windows.Forms;
using CommonCode;
using SR;

namespace TalteDor
{
    public class DiagnosticsConfigControlPresenter
    {
        IDiagnosticsConfigControlView view;
        GPSDatabase db = GPSDatabase.Instance;

        public DiagnosticsConfigControlPresenter(IDiagnosticsConfigControlView View)
        {
            view = View;
        }
    }
}
