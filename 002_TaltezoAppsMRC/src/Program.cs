using System;
using System.IO;
using System.Windows.Forms;
using Taltezo.Apps.MRC.Controller;
using Taltezo.Apps.MRC.View;

namespace Taltezo.Apps.MRC
{
    internal static class Program
    {
        /// <summary>
        /// The MRC tool: configures and monitors an MRU, or one of the demos. The default
        /// configurations and demo folders lie beside the program, and are opened relative to it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var form = new MainForm();
            using (new MainController(form, MrcSettings.FromAppConfig()))
            {
                Application.Run(form);
            }
        }
    }
}
