/*
 * Holds one motion interface's identity, its enabled state and whether its statistics are logged.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public class MotionInterface
    {
        public MotionInterface(string contextName, string interfaceName, bool enabled, bool logInterface)
        {
            this.ContextName = contextName;
            this.InterfaceName = interfaceName;
            this.Enabled = enabled;
            this.LogInterface = logInterface;
        }

        public string ContextName { get; private set; }

        public string InterfaceName { get; private set; }

        public bool Enabled { get; private set; }

        /// <summary>
        /// This is the only settable property, and SaveMotionInterfaces writes it back as
        /// LogStatistics.
        /// </summary>
        public bool LogInterface { get; set; }
    }
}
