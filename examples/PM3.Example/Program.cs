using System;
using System.Windows.Forms;

namespace PM3.Example
{
    /// <summary>Shows the "Base - Setup" panel of PM3.BaseControl in a window of its size.</summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            var control = new BaseControl();
            var form = new Form { Text = "PM3 BaseControl", ClientSize = control.Size };
            form.Controls.Add(control);
            Application.Run(form);
        }
    }
}
