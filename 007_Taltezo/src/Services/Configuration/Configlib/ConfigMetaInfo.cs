/*
 * Wraps native meta info handles that describe the type and limits of configuration values, along
 * with the enum entries and struct fields attached to them. ConfigMetaInfo passes its handle to
 * native exports for type checks, bounds, length and decimal limits, list element types, enum
 * values, struct fields and a lock. ConfigMetaInfoEnumValue and ConfigMetaInfoStructField are
 * read-only views over the handles it returns. Unset optional numbers travel as -1 and unset
 * optional references as a zero handle. Property setters turn a false native result into a
 * ConfigException, while the Add and Lock methods return the bool to the caller.
 */
using System;
using System.Runtime.InteropServices;
using static Taltezo.Services.Configuration.Configlib.Config;

namespace Taltezo.Services.Configuration.Configlib
{
    public class ConfigMetaInfo : IEquatable<ConfigMetaInfo>
    {
        [DllImport("swlibDLL.dll")]
        private static extern Config.MetaInfoTypeId ConfiglibDLLMetaInfo_GetTypeId(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_IsContextType(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_IsParamType(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetName(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_SetMin(IntPtr pSelf, string min);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetMin(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_SetMax(IntPtr pSelf, string max);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetMax(IntPtr pSelf);
        
        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_SetMaxLength(IntPtr pSelf, int maxLength);

        [DllImport("swlibDLL.dll")]
        private static extern int ConfiglibDLLMetaInfo_GetMaxLength(IntPtr pSelf);
	
        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_SetListElementsMetaInfo(IntPtr pSelf, IntPtr pMetaInfo);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetListElementsMetaInfo(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_SetDecimals(IntPtr pSelf, int decimals);

        [DllImport("swlibDLL.dll")]
        private static extern int ConfiglibDLLMetaInfo_GetDecimals(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_SetStrictEnum(IntPtr pSelf, bool strictEnum);
        
        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_GetStrictEnum(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern int ConfiglibDLLMetaInfo_GetNumEnumValues(IntPtr pSelf);
        
        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_AddEnumValue(IntPtr pSelf, string value, string description);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetEnumValue(IntPtr pSelf, int index);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_AddStructField(IntPtr pSelf, string fieldName, IntPtr pFieldMetaInfo, string description);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetStructFieldByIndex(IntPtr pSelf, int index);

        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetStructFieldByName(IntPtr pSelf, string fieldName);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_Lock(IntPtr pSelf);

        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMetaInfo_IsLocked(IntPtr pSelf);
        
        [DllImport("swlibDLL.dll")]
        private static extern void ConfiglibDLLMetaInfo_SetDescription(IntPtr pSelf, string description);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfo_GetDescription(IntPtr pSelf);

        /// <summary>
        /// The only state of the wrapper; every native call passes it first, and nothing in this
        /// class frees it.
        /// </summary>
        private IntPtr _unmanagedHandle = IntPtr.Zero;

        /// <summary>
        /// Stores the handle without checking it, so a zero handle is passed on to every native
        /// call.
        /// </summary>
        public ConfigMetaInfo(IntPtr unmanagedHandle)
        {
            _unmanagedHandle = unmanagedHandle;
        }

        public IntPtr UnmanagedHandle
        {
            get
            {
                return _unmanagedHandle;
            }
        }

        public MetaInfoTypeId TypeId
        {
            get
            {
                // The enum is marshalled as its underlying integer type, so that type and the
                // width of the native return value must agree.
                return ConfiglibDLLMetaInfo_GetTypeId(_unmanagedHandle);
            }
        }

        public bool IsContextType
        {
            get
            {
                // IsContextType and IsParamType each make their own native call rather than being
                // derived from TypeId here.
                return ConfiglibDLLMetaInfo_IsContextType(_unmanagedHandle);
            }
        }

        public bool IsParamType
        {
            get
            {
                return ConfiglibDLLMetaInfo_IsParamType(_unmanagedHandle);
            }
        }

        public string Name
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfo_GetName(_unmanagedHandle);
                // Name has no setter and is read through the native call on every access.
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public string Min
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfo_GetMin(_unmanagedHandle);
                // A zero pointer means no minimum is available and becomes null; the bound is
                // handled as text, not as a number.
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
            set
            {
                // A false native result is raised as ConfigException rather than returned, unlike
                // AddEnumValue and Lock.
                if (!ConfiglibDLLMetaInfo_SetMin(_unmanagedHandle, value))
                {
                    throw new ConfigException();
                }
            }
        }

        public string Max
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfo_GetMax(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
            set
            {
                // Same rule as Min: a failed set throws instead of returning false.
                if (!ConfiglibDLLMetaInfo_SetMax(_unmanagedHandle, value))
                {
                    throw new ConfigException();
                }
            }
        }

        public int? MaxLength
        {
            get
            {
                // Any negative result counts as unset: -1 gives null, while 0 gives 0, so zero is
                // a real limit.
                int result = ConfiglibDLLMetaInfo_GetMaxLength(_unmanagedHandle);
                return (result >= 0) ? (int?)result : null;
            }
            set
            {
                // Null is sent as -1, the same value the getter maps back to null; a failed native
                // set throws ConfigException.
                if (!ConfiglibDLLMetaInfo_SetMaxLength(_unmanagedHandle, (value != null) ? value.Value : -1))
                {
                    throw new ConfigException();
                }
            }
        }

        public ConfigMetaInfo ListElementsMetaInfo
        {
            get
            {
                IntPtr resultMetaInfo = ConfiglibDLLMetaInfo_GetListElementsMetaInfo(_unmanagedHandle);
                // Each read wraps the returned handle in a new ConfigMetaInfo, which still
                // compares equal to other wrappers of the same handle.
                return (resultMetaInfo != IntPtr.Zero) ? new ConfigMetaInfo(resultMetaInfo) : null;
            }
            set
            {
                // Null travels as a zero handle; a false native result throws ConfigException.
                if (!ConfiglibDLLMetaInfo_SetListElementsMetaInfo(_unmanagedHandle, (value != null) ? value.UnmanagedHandle : IntPtr.Zero))
                {
                    throw new ConfigException();
                }
            }
        }

        public int? Decimals
        {
            get
            {
                int result = ConfiglibDLLMetaInfo_GetDecimals(_unmanagedHandle);
                // Uses the same -1 convention as MaxLength: a native result of 2 gives 2, and -1
                // gives null.
                return (result >= 0) ? (int?)result : null;
            }
            set
            {
                // Null becomes -1 before the call, mirroring the getter.
                if (!ConfiglibDLLMetaInfo_SetDecimals(_unmanagedHandle, (value != null) ? value.Value : -1))
                {
                    throw new ConfigException();
                }
            }
        }

        public bool? StrictEnum
        {
            get
            {
                // Only true comes through: a native true gives true and false gives null, so
                // callers never see false from this getter.
                bool result = ConfiglibDLLMetaInfo_GetStrictEnum(_unmanagedHandle);
                return (result == true) ? (bool?)result : null;
            }
            set
            {
                // Null is sent as false, so setting null and setting false reach the native side
                // in the same way, and either one then reads back as null.
                if (!ConfiglibDLLMetaInfo_SetStrictEnum(_unmanagedHandle, (value != null) ? value.Value : false))
                {
                    throw new ConfigException();
                }
            }
        }

        public int GetNumEnumValues()
        {
            return ConfiglibDLLMetaInfo_GetNumEnumValues(_unmanagedHandle);
        }
        
        /// <summary>
        /// Delegates with a null description, which is marshalled as a null string pointer.
        /// </summary>
        public bool AddEnumValue(string value)
        {
           return AddEnumValue(value, null);
        }

        public bool AddEnumValue(string value, string description)
        {
           // Returns the native result instead of throwing, so callers must check the bool to
           // detect a rejected value.
           return ConfiglibDLLMetaInfo_AddEnumValue(_unmanagedHandle, value, description);
        }

        public ConfigMetaInfoEnumValue GetEnumValue(int index)
        {
            IntPtr resultValue = ConfiglibDLLMetaInfo_GetEnumValue(_unmanagedHandle,index);
            // The index is passed on unchecked, and a zero pointer back yields null rather than an
            // exception.
            return (resultValue != IntPtr.Zero) ? new ConfigMetaInfoEnumValue(resultValue) : null;            
        }

        public bool AddStructField(string fieldName, ConfigMetaInfo fieldMetaInfo, string description)
        {
            // A null fieldMetaInfo is sent as a zero handle; as with AddEnumValue, failure is
            // reported only through the returned bool.
            return ConfiglibDLLMetaInfo_AddStructField(_unmanagedHandle, fieldName, (fieldMetaInfo != null) ? fieldMetaInfo.UnmanagedHandle : IntPtr.Zero, description);
        }
        
        public ConfigMetaInfoStructField GetStructFieldByIndex(int index)
        {
            IntPtr resultValue = ConfiglibDLLMetaInfo_GetStructFieldByIndex(_unmanagedHandle,index);
            // Each call builds a new ConfigMetaInfoStructField over the returned handle, or
            // returns null for a zero pointer.
            return (resultValue != IntPtr.Zero) ? new ConfigMetaInfoStructField(resultValue) : null;            
        }
        
        public ConfigMetaInfoStructField GetStructFieldByName(string fieldName)
        {
            // The name lookup happens in the native call; a zero pointer back gives null.
            IntPtr resultValue = ConfiglibDLLMetaInfo_GetStructFieldByName(_unmanagedHandle,fieldName);
            return (resultValue != IntPtr.Zero) ? new ConfigMetaInfoStructField(resultValue) : null;             
        }

        public bool Lock()
        {
            // Returns the native result unchanged; Locked reads the state back through a separate
            // native call.
            return ConfiglibDLLMetaInfo_Lock(_unmanagedHandle);
        }

        public bool Locked
        {
            get
            {
                // Reads the lock state from native code on every access; the wrapper caches no
                // value.
                return ConfiglibDLLMetaInfo_IsLocked(_unmanagedHandle);
            }
        }

        public string Description
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfo_GetDescription(_unmanagedHandle);
                // A zero pointer gives null here; the setter returns nothing, so a rejected
                // description is not reported.
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
            set
            {
                ConfiglibDLLMetaInfo_SetDescription(_unmanagedHandle, value);
            }
        }

        public bool Equals(ConfigMetaInfo other)
        {
            // Equality is by handle, since every getter that returns a ConfigMetaInfo creates a
            // new wrapper.
            return other != null && _unmanagedHandle == other._unmanagedHandle;
        }

        public override bool Equals(object obj)
        {
            // The is test is false for null, so Equals(null) returns false without a separate
            // check.
            return (obj is ConfigMetaInfo)
                   && (_unmanagedHandle == ((ConfigMetaInfo)obj)._unmanagedHandle);                   
        }

        public override int GetHashCode()
        {
            // IntPtr.GetHashCode works for handles of any size.
            return _unmanagedHandle.GetHashCode();
        }
    }
    #region Supporting classes
    /// <summary>
    /// Read-only view of one enum entry returned by GetEnumValue, exposing its value text and
    /// description.
    /// </summary>
    public class ConfigMetaInfoEnumValue : IEquatable<ConfigMetaInfoEnumValue>
    {
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfoEnumValue_GetValue(IntPtr self);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfoEnumValue_GetDescription(IntPtr self);

        /// <summary>
        /// Handle taken from GetEnumValue; nothing in this class frees it.
        /// </summary>
        private IntPtr _unmanagedHandle = IntPtr.Zero;

        public ConfigMetaInfoEnumValue(IntPtr unmanagedHandle)
        {
            _unmanagedHandle = unmanagedHandle;
        }

        public string Value
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfoEnumValue_GetValue(_unmanagedHandle);
                // A zero pointer gives null rather than an empty string.
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public string Description
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfoEnumValue_GetDescription(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public IntPtr UnmanagedHandle
        {
            get 
            { 
                return _unmanagedHandle; 
            }
        }


        public bool Equals(ConfigMetaInfoEnumValue other)
        {
            // Equal when both wrap the same handle, so two GetEnumValue calls compare equal if the
            // native side returns the same pointer for both.
            return other != null && _unmanagedHandle == other._unmanagedHandle;
        }

        public override bool Equals(object obj)
        {
            return (obj is ConfigMetaInfoEnumValue)
                   && (_unmanagedHandle == ((ConfigMetaInfoEnumValue)obj)._unmanagedHandle);                   
        }

        public override int GetHashCode()
        {
            // IntPtr.GetHashCode works for handles of any size.
            return _unmanagedHandle.GetHashCode();
        }
    }


    /// <summary>
    /// Read-only view of one struct field returned by GetStructFieldByIndex or
    /// GetStructFieldByName, giving its name, value text and description as managed strings or
    /// null.
    /// </summary>
    public class ConfigMetaInfoStructField : IEquatable<ConfigMetaInfoStructField>
    {
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfoStructField_GetName(IntPtr self);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfoStructField_GetValue(IntPtr self);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMetaInfoStructField_GetDescription(IntPtr self);

        /// <summary>
        /// Handle returned by the struct field lookups; nothing in this class frees it.
        /// </summary>
        private IntPtr _unmanagedHandle = IntPtr.Zero;

        public ConfigMetaInfoStructField(IntPtr unmanagedHandle)
        {
            _unmanagedHandle = unmanagedHandle;
        }

        public string Name
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfoStructField_GetName(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public string Value
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfoStructField_GetValue(_unmanagedHandle);
                // Value is exposed only as text and has no setter here.
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public string Description
        {
            get
            {
                IntPtr resultStr = ConfiglibDLLMetaInfoStructField_GetDescription(_unmanagedHandle);
                return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
            }
        }

        public IntPtr UnmanagedHandle
        {
            get 
            { 
                return _unmanagedHandle; 
            }
        }


        public bool Equals(ConfigMetaInfoStructField other)
        {
            // Compares handles, so wrappers from a lookup by index and a lookup by name are equal
            // when both lookups return the same pointer.
            return other != null && _unmanagedHandle == other._unmanagedHandle;
        }

        public override bool Equals(object obj)
        {
            return (obj is ConfigMetaInfoStructField)
                   && (_unmanagedHandle == ((ConfigMetaInfoStructField)obj)._unmanagedHandle);                   
        }

        public override int GetHashCode()
        {
            // IntPtr.GetHashCode works for handles of any size.
            return _unmanagedHandle.GetHashCode();
        }
    }
    #endregion
}
