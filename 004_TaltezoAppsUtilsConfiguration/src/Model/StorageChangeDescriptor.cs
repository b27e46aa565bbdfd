using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.Apps.Utils.Configuration.Model
{
    /// <summary>
    /// One recorded change of a configuration parameter: where it lies (the page path and the
    /// parameter) and the change that saving it into the configuration made.
    /// </summary>
    public class StorageChangeDescriptor
    {
        public StorageChangeDescriptor(string path, string parameter, StorageChange change)
        {
            Path = path;
            Parameter = parameter;
            Change = change;
        }

        public string Path { get; private set; }

        public string Parameter { get; private set; }

        public StorageChange Change { get; private set; }
    }
}
