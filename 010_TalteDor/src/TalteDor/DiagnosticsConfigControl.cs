using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The diagnostics screen; it holds no settings of its own (the receiver's diagnostics output
    /// is switched from the terminal with MINIV,DIAGNOSTICS,YES/NO).
    /// </summary>
    public class DiagnosticsConfigControl : UserControl
    {
        protected Label labelTitle;

        public DiagnosticsConfigControl()
        {
            labelTitle = new Label { Text = "Diagnostics", AutoSize = true, Dock = DockStyle.Top };
            Controls.Add(labelTitle);
            Size = new System.Drawing.Size(640, 480);
        }
    }

    /// <summary>The diagnostics view as its presenter sees it.</summary>
    public interface IDiagnosticsConfigControlView
    {
    }
}
