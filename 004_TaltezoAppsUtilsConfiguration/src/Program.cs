using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Taltezo.Apps.Utils.Configuration.Controller;
using Taltezo.Apps.Utils.Configuration.Model;
using Taltezo.Apps.Utils.Configuration.Model.Configuration;
using Taltezo.Apps.Utils.Configuration.View;
using Taltezo.Services.Configuration;

namespace Taltezo.Apps.Utils.Configuration
{
    /// <summary>
    /// The configuration utility: edits the configuration of a NavEngine through the screens of
    /// the ClientConfiguration library.
    /// </summary>
    public static class Program
    {
        public const string MappingFile = "ClientConfigurationMapping.xml";

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ConfigDb.SetConfigDb(new NavEngineConfigDb("Configuration"));
            var view = new MainForm();
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MappingFile));
            var controller = new ConfigurationController(view, model);
            Application.Run(view);
        }

        /// <summary>
        /// A setting of the exe.config's appSettings (the NavEngine's address and ports).
        /// </summary>
        public static string Settings(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
