using System;
using System.Windows.Forms;

namespace TalteDor
{
    static class Program
    {
        /// <summary>
        /// Starts the main window without the version check, which would reach for the maker's
        /// update server.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainFormView(false));
        }
    }
}
