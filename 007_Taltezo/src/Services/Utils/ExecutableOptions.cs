/*
 * Holds the launch settings for one external tool: which executable to run, its arguments, its
 * working directory and whether the navigation engine must be quit first. The constructor resolves
 * a relative-looking startup directory to a full path. When parameter constructors are supplied,
 * each "{n}" placeholder in the argument string is replaced on every read of Parameters by the
 * result of the n-th constructor, called with the tool's application type.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using Taltezo.Services.i18n;
using Taltezo.Services.AppFramework;

namespace Taltezo.Services.Utils
{
    public class ExecutableOptions
    {
        /// <summary>
        /// Each callback receives the tool's application type and returns the text that replaces
        /// one "{n}" placeholder.
        /// </summary>
        public delegate string ParametersConstructor(ToolsAppType applicationType);

        private ToolsAppType _appType;

        private SystemMode _systemMode;

        private string exe, param;

        private IList<ParametersConstructor> paramConstructors;

        private string startupDir;

        private bool shouldQuitEngine, linuxEngineOnly, createNewInstance;

        public ExecutableOptions(ToolsAppType appType, SystemMode systemMode, string executable, string parameters, string startupDirectory, bool quitNavEngine, bool linuxEngineOnly, bool newInstance)
        {
            this._appType = appType;
            this._systemMode = systemMode;
            exe = executable;
            startupDir = startupDirectory;
            // A null startupDirectory throws here. Any path containing "." is resolved against the
            // application path when that directory exists, and otherwise falls back to the current
            // working directory.
            if (startupDir.Contains("."))
            {
                if (Directory.Exists(TaltezoPathUtil.ApplicationPath))
                    startupDir = Path.GetFullPath(Path.Combine(TaltezoPathUtil.ApplicationPath, startupDir));
                else
                    startupDir = Path.GetFullPath(Path.Combine(TaltezoPathUtil.ApplicationPath, Environment.CurrentDirectory));
            }
            shouldQuitEngine = quitNavEngine;
            this.linuxEngineOnly = linuxEngineOnly;
            param = parameters;
            createNewInstance = newInstance;
            // Null makes Parameters return the raw string with any placeholders left untouched.
            paramConstructors = null;
        }


        public ExecutableOptions(ToolsAppType appType, SystemMode systemMode, string executable, string parameters, IList<ParametersConstructor> parametersConstructors, string startupDirectory, bool quitNavEngine, bool linuxEngineOnly, bool newInstance)
            : this(appType, systemMode, executable, parameters, startupDirectory, quitNavEngine, linuxEngineOnly, newInstance)
        {
            // The chained constructor has already run and set paramConstructors to null, so this
            // assignment must come after it.
            paramConstructors = parametersConstructors;
        }


        public ToolsAppType AppType
        {
            get
            {
                return _appType;
            }
        }


        public SystemMode SystemMode
        {
            get
            {
                return _systemMode;
            }
        }


        public string Executable
        {
            get
            {
                return exe;
            }
        }


        public bool LinuxNavEngineOnly
        {
            get
            {
                return linuxEngineOnly;
            }
        }


        public string Parameters
        {
            get
            {
                if (paramConstructors != null)
                {
                    string paramValue = param;
                    // The match indexes refer to the original string, and the list must contain an
                    // entry for every n that appears in it.
                    MatchCollection matches = Regex.Matches(param, @"{(\d+)}");
                    int idx = 0;
                    foreach (Match match in matches)
                    {
                        int parameterId = int.Parse(match.Groups[1].Value, ENFormat.FrameworkCulture);
                        // idx holds the total length change made so far. For "{0} {1}" with a
                        // first result "ab", "{0}" (length 3) becomes "ab" and idx becomes 1, so
                        // "{1}", found at original index 4, is removed at index 3.
                        paramValue = paramValue.Remove(match.Groups[0].Index - idx, match.Groups[0].Length);
                        // The constructor runs on every read, so the result can differ between
                        // reads.
                        string parameter = paramConstructors[parameterId](AppType);
                        paramValue = paramValue.Insert(match.Groups[0].Index - idx, parameter);
                        idx += match.Groups[0].Length - parameter.Length;
                    }
                    return paramValue;
                }
                else
                    return param;
            }
        }


        public string StartupDirectory
        {
            get
            {
                return startupDir;
            }
        }


        public bool ShouldQuitNavEngine
        {
            get
            {
                return shouldQuitEngine;
            }
        }


        public bool CreateNewInstance
        {
            get
            {
                return createNewInstance;
            }
        }
    }
}
