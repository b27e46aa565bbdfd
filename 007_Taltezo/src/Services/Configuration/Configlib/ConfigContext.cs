/*
 * Wraps a native configuration context handle so managed code can read its name, read and set its
 * description, move up to its parent, and attach or read meta info. Each member passes the stored
 * handle to a matching native export. Returned string pointers become managed strings, returned
 * object pointers become new wrappers, and a zero pointer becomes null. Because a new wrapper is
 * built on each call, equality and hashing compare handles rather than object references.
 */
using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Configuration.Configlib
{
    public class ConfigContext : IEquatable<ConfigContext>
    {
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLContext_GetName(IntPtr self);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLContext_GetDescription(IntPtr self);
    
        [DllImport("swlibDLL.dll")]
        private static extern void ConfiglibDLLContext_SetDescription(IntPtr self, string description);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLContext_GetParent(IntPtr self);
        
        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLContext_SetMetaInfo(IntPtr pSelf, IntPtr metaInfo);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLContext_GetMetaInfo(IntPtr pSelf);

        /// <summary>
        /// The only state; every native call passes it as the first argument, and nothing in this
        /// class frees it.
        /// </summary>
        private IntPtr _unmanagedHandle = IntPtr.Zero;
        
        /// <summary>
        /// Takes the handle as given without checking it, so a zero handle is passed on to each
        /// native call.
        /// </summary>
        public ConfigContext(IntPtr unmanagedHandle)
        {
            _unmanagedHandle = unmanagedHandle;
        }

        public string Name
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLContext_GetName(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public string Description
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLContext_GetDescription(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
            set
            {
                ConfiglibDLLContext_SetDescription(_unmanagedHandle, value);
            }
        }

        public ConfigContext Parent
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLContext_GetParent(_unmanagedHandle);
                // Builds a new wrapper on each read, so two reads give distinct objects that still
                // compare equal through Equals; a zero pointer yields null.
                return resultStr != IntPtr.Zero ? new ConfigContext(resultStr) : null;   
            }
        }

        public bool SetMetaInfo(ConfigMetaInfo metaInfo)
        {
            // A null argument is sent as a zero handle, and the native return value is handed back
            // unchanged rather than thrown.
            IntPtr metaInfoHandle = (metaInfo != null)
                                    ? metaInfo.UnmanagedHandle
                                    : IntPtr.Zero;

            return ConfiglibDLLContext_SetMetaInfo(_unmanagedHandle, metaInfoHandle);
        }
        
        public ConfigMetaInfo MetaInfo
        {
            get
            {
                IntPtr metaInfHandle = ConfiglibDLLContext_GetMetaInfo(_unmanagedHandle);
                return (metaInfHandle != IntPtr.Zero)
                        ? new ConfigMetaInfo(metaInfHandle)
                        : null;
            }
        }

        public IntPtr UnmanagedHandle
        {
            get 
            { 
                return _unmanagedHandle; 
            }
        }


        public bool Equals(ConfigContext other)
        {
            // Two wrappers are equal exactly when they hold the same native handle, which matches
            // the new objects that Parent and MetaInfo create on each read.
            return other != null && _unmanagedHandle == other._unmanagedHandle;
        }

        public override bool Equals(object obj)
        {
            return (obj is ConfigContext)
                   && (_unmanagedHandle == ((ConfigContext)obj)._unmanagedHandle);                   
        }

        public override int GetHashCode()
        {
            // The hash follows the native handle, matching Equals.
            return _unmanagedHandle.GetHashCode();
        }
    }
}
