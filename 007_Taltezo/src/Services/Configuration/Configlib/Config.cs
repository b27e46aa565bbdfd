using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Configuration.Configlib
{
    /// <summary>
    /// The configuration store of a NavEngine, a tree of contexts and parameters, over the native
    /// configuration library. Init opens the store, Save stores what was changed, Close drops the
    /// tree with whatever was not saved. A context or parameter argument that is null means the root.
    /// </summary>
    public class Config
    {
        public enum ConfigMode
        {
            Headless
        }

        /// <summary>
        /// Error codes of the native configuration library.
        /// </summary>
        public enum ErrorCode
        {
            NoError = 0,
            NotInitialized,
            AlreadyInit,
            ParamAttrIssue,
            Connection,
            InvalidServer,
            DataTransfer,
            ContextExists,
            NoSuchContext,
            UnknownError,
            TimedOut,
            Communication,
            ParamWrongType,
            ParamErroneousValue,
            IllegalAction
        }

        /// <summary>
        /// Type of a value described by a meta info, as the native configuration library numbers it.
        /// </summary>
        public enum MetaInfoTypeId
        {
            UNDEFINED = 0,
            BOOL = 1,
            INTEGER = 2,
            DOUBLE = 3,
            STRING = 4,
            ENUM = 5,
            LIST = 6,
            STRUCT = 7,
            CONTEXT = 8
        }

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_Open(string file);

        [DllImport("swlibDLL.dll")]
        private static extern void ConfiglibDLLConfig_Close();

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLConfig_Save(string file);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_GetRootContext();

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_GetContextByName(string name, IntPtr parent);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_GetContextByIndex(int index, IntPtr parent);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_GetParamByName(string name, IntPtr context);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_GetParamByIndex(int index, IntPtr context);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_AddContext(string name, IntPtr parent, IntPtr metaInfo);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_AddParam(string name, string value, IntPtr context, IntPtr metaInfo);

        [DllImport("swlibDLL.dll")]
        private static extern ErrorCode ConfiglibDLLConfig_SetParam(IntPtr param, string value);

        [DllImport("swlibDLL.dll")]
        private static extern ErrorCode ConfiglibDLLConfig_SetParamByName(string name, string value, IntPtr context);

        [DllImport("swlibDLL.dll")]
        private static extern ErrorCode ConfiglibDLLConfig_DeleteContext(IntPtr context);

        public Config(ConfigMode mode, Picd protocol)
        {
        }

        /// <summary>
        /// Opens the store of the NavEngine at the given connection (the stand-in library keeps it in
        /// the file that SWLIB_CONFIG_FILE names).
        /// </summary>
        public bool Init(PicdConnectionInfo connection)
        {
            return connection != null && ConfiglibDLLConfig_Open(null) != IntPtr.Zero;
        }

        public void Close()
        {
            ConfiglibDLLConfig_Close();
        }

        public bool Save()
        {
            return ConfiglibDLLConfig_Save(null);
        }

        public ConfigContext RootContext
        {
            get { return ToContext(ConfiglibDLLConfig_GetRootContext()); }
        }

        public ConfigContext GetContextByName(string name, ConfigContext parent)
        {
            return ToContext(ConfiglibDLLConfig_GetContextByName(name, HandleOf(parent)));
        }

        public ConfigContext GetContextByIndex(int index, ConfigContext parent)
        {
            return ToContext(ConfiglibDLLConfig_GetContextByIndex(index, HandleOf(parent)));
        }

        public ConfigParam GetParamByName(string name, ConfigContext context)
        {
            return ToParam(ConfiglibDLLConfig_GetParamByName(name, HandleOf(context)));
        }

        public ConfigParam GetParamByIndex(int index, ConfigContext context)
        {
            return ToParam(ConfiglibDLLConfig_GetParamByIndex(index, HandleOf(context)));
        }

        /// <summary>
        /// Returns null where the parent already holds a context of that name.
        /// </summary>
        public ConfigContext AddContext(string name, ConfigContext parent, ConfigMetaInfo metaInfo = null)
        {
            return ToContext(ConfiglibDLLConfig_AddContext(name, HandleOf(parent), metaInfo != null ? metaInfo.UnmanagedHandle : IntPtr.Zero));
        }

        /// <summary>
        /// Returns null where the context already holds a parameter of that name, or the value does
        /// not fit the meta info.
        /// </summary>
        public ConfigParam AddParam(string name, string value, ConfigContext context, ConfigMetaInfo metaInfo = null)
        {
            return ToParam(ConfiglibDLLConfig_AddParam(name, value, HandleOf(context), metaInfo != null ? metaInfo.UnmanagedHandle : IntPtr.Zero));
        }

        public bool SetParam(ConfigParam param, string value)
        {
            return ConfiglibDLLConfig_SetParam(param != null ? param.UnmanagedHandle : IntPtr.Zero, value) == ErrorCode.NoError;
        }

        public bool SetParamByName(string name, string value, ConfigContext context)
        {
            return ConfiglibDLLConfig_SetParamByName(name, value, HandleOf(context)) == ErrorCode.NoError;
        }

        public bool DeleteContext(ConfigContext context)
        {
            return ConfiglibDLLConfig_DeleteContext(context != null ? context.UnmanagedHandle : IntPtr.Zero) == ErrorCode.NoError;
        }

        private static IntPtr HandleOf(ConfigContext context)
        {
            return context != null ? context.UnmanagedHandle : IntPtr.Zero;
        }

        private static ConfigContext ToContext(IntPtr handle)
        {
            return handle != IntPtr.Zero ? new ConfigContext(handle) : null;
        }

        private static ConfigParam ToParam(IntPtr handle)
        {
            return handle != IntPtr.Zero ? new ConfigParam(handle) : null;
        }
    }
}
