using System;
using System.IO;
using System.Reflection;

namespace Taltezo.Services.NetFramework
{
    /// <summary>
    /// Creates an instance of a class named in a configuration file, from an assembly given by
    /// name (e.g. "Taltezo") or by file path.
    /// </summary>
    public class AssemblyLoader
    {
        private readonly string assemblyName;
        private readonly string className;

        public AssemblyLoader(string assemblyName, string className)
        {
            this.assemblyName = assemblyName;
            this.className = className;
        }

        /// <summary>
        /// Loads the assembly and creates the class with its parameterless constructor; throws
        /// when either cannot be found.
        /// </summary>
        public object GetInstance()
        {
            Assembly assembly = File.Exists(assemblyName) ? Assembly.LoadFrom(assemblyName) : Assembly.Load(assemblyName);
            Type type = assembly.GetType(className, true);
            return Activator.CreateInstance(type);
        }
    }
}
