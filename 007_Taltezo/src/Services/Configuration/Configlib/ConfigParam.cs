/*
 * Wraps a native configuration parameter handle and gives access to its owning context, name,
 * value, description and meta info. The value can be read as raw text or through separate integer,
 * double and bool native getters, and managed code does no conversion on any of them. Linked
 * objects come back as new ConfigContext or ConfigMetaInfo wrappers, or as null for a zero
 * pointer, which is why equality compares handles.
 */
using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Configuration.Configlib
{
    public class ConfigParam : IEquatable<ConfigParam>
    {

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLParam_GetContext(IntPtr self);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLParam_GetName(IntPtr self);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLParam_GetValue(IntPtr self);

        [DllImport("swlibDLL.dll")]
        private static extern int ConfiglibDLLParam_GetValueInteger(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern double ConfiglibDLLParam_GetValueDecimal(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLParam_GetValueBool(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLParam_GetDescription(IntPtr self);
    
        [DllImport("swlibDLL.dll")]
        private static extern void ConfiglibDLLParam_SetDescription(IntPtr self, string description);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLParam_SetMetaInfo(IntPtr pSelf, IntPtr metaInfo);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLParam_GetMetaInfo(IntPtr pSelf);

        /// <summary>
        /// The only state; it is passed first to every native call and is never freed by this
        /// class.
        /// </summary>
        private IntPtr _unmanagedHandle = IntPtr.Zero;

        /// <summary>
        /// Accepts any handle, including zero, without checking it.
        /// </summary>
        public ConfigParam(IntPtr unmanagedHandle)
        {
            _unmanagedHandle = unmanagedHandle;
        }
        
        public ConfigContext Context
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLParam_GetContext(_unmanagedHandle);
                // Each read creates a new ConfigContext, so compare results with Equals, which
                // matches on the handle, rather than by reference.
                return (resultStr != IntPtr.Zero) ? new ConfigContext(resultStr) : null;
            }
            
        }

        public string Name
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLParam_GetName(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public string Value
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLParam_GetValue(_unmanagedHandle);
                // Raw text of the value; a zero pointer gives null rather than an empty string.
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }

        }

        public int ValueInteger
        {
            get
            {
                // The integer, decimal and bool getters each call their own native export, so
                // Value is not parsed here and these getters have no null case.
                return ConfiglibDLLParam_GetValueInteger(_unmanagedHandle);
            }
        }

        public double ValueDecimal
        {
            get
            {
                // Returned as a double, not a System.Decimal.
                return ConfiglibDLLParam_GetValueDecimal(_unmanagedHandle);
            }
        }

        public bool ValueBool
        {
            get
            {
                return ConfiglibDLLParam_GetValueBool(_unmanagedHandle);
            }
        }

        public string Description
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLParam_GetDescription(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
            set
            {
                // Passed on without a result, so the setter cannot report a rejected description.
                ConfiglibDLLParam_SetDescription(_unmanagedHandle, value);
            }
        }

        public bool SetMetaInfo(ConfigMetaInfo metaInfo)
        {
            // Null is sent as a zero handle, and the native bool is returned to the caller rather
            // than thrown.
            IntPtr metaInfoHandle = (metaInfo != null)
                                    ? metaInfo.UnmanagedHandle
                                    : IntPtr.Zero;
                                    
            return ConfiglibDLLParam_SetMetaInfo(_unmanagedHandle, metaInfoHandle);
        }
        
        public ConfigMetaInfo MetaInfo
        {
            get
            {
                IntPtr metaInfHandle = ConfiglibDLLParam_GetMetaInfo(_unmanagedHandle);
                // A new ConfigMetaInfo wraps each non-zero handle, so repeated reads are equal by
                // Equals but not by reference.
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


        public bool Equals(ConfigParam other)
        {
            // Equal when both wrap the same handle; Equals(object) gives the same answer and
            // returns false for null because of the is test.
            return other != null && _unmanagedHandle == other._unmanagedHandle;
        }

        public override bool Equals(object obj)
        {
            return (obj is ConfigParam)
                   && (_unmanagedHandle == ((ConfigParam)obj)._unmanagedHandle);                   
        }

        public override int GetHashCode()
        {
            // Hashes the full handle value, so 64-bit handles above the 32-bit range work too.
            return _unmanagedHandle.GetHashCode();
        }
    }
}
