using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// Represents the View of the diagnostic config control in MVP
    /// </summary>
    public class DiagnosticsConfigControlView : DiagnosticsConfigControl, IDiagnosticsConfigControlView, ICustomControl
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public DiagnosticsConfigControlView()
        {
            // Constructing the presenter wires it to this view; no field here keeps a reference to
            // it.
            DiagnosticsConfigControlPresenter presenter = new DiagnosticsConfigControlPresenter(this);
        }
        /// <summary>
        /// Dispose of the control
        /// </summary>
        /// <returns></returns>
        public DialogResult CloseControl()
        {
            // Closing disposes the control and always reports DialogResult.None.
            this.Dispose();
            return DialogResult.None;
        }
    }
}
