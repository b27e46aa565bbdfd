/*
 * Wraps a native message handle as an indexed list of string fields. Callers read the count, read
 * or overwrite a field by index, append fields or clear them all, and each call passes the stored
 * handle to the matching native export. Strings that are read come back as managed strings, and a
 * zero pointer becomes null.
 */
using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Configuration.Configlib
{
    public class ConfigMessage
    {

        [DllImport("swlibDLL.dll")]
        private static extern int ConfiglibDLLMessage_GetNumFields(IntPtr pSelf);
        
        [DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLMessage_GetField(IntPtr pSelf, int index);
        
        [DllImport("swlibDLL.dll")]
        private static extern bool ConfiglibDLLMessage_SetField(IntPtr pSelf, int index, string value);
        
        [DllImport("swlibDLL.dll")]
        private static extern void ConfiglibDLLMessage_ClearAllFields(IntPtr pSelf);
        
        [DllImport("swlibDLL.dll")]
        private static extern void ConfiglibDLLMessage_AddField(IntPtr pSelf, string value);
        

        /// <summary>
        /// The only state, passed as the first argument of every native call; nothing in this class
        /// frees it.
        /// </summary>
        private IntPtr _unmanagedHandle = IntPtr.Zero;

        public ConfigMessage(IntPtr unmanagedHandle)
        {
            _unmanagedHandle = unmanagedHandle;
        }
        
        public int NumFields
        {
            get
            {
                return ConfiglibDLLMessage_GetNumFields(_unmanagedHandle);
            }
        }
        
        public string GetField(int index)
        {
            IntPtr resultStr = ConfiglibDLLMessage_GetField(_unmanagedHandle, index);
            // The index goes to the native call unchecked, and a zero pointer back becomes null
            // rather than an empty string.
            return (resultStr != IntPtr.Zero) ? Marshal.PtrToStringAnsi(resultStr) : null;
        }
        
        public bool SetField(int index, string value)
        {
            return ConfiglibDLLMessage_SetField(_unmanagedHandle, index, value);
        }
        
        public void ClearAllFields()
        {
            ConfiglibDLLMessage_ClearAllFields(_unmanagedHandle);
        }

        public void AddField(string value)
        {
            ConfiglibDLLMessage_AddField(_unmanagedHandle, value);
        }

        public IntPtr UnmanagedHandle
        {
            get 
            { 
                return _unmanagedHandle; 
}
        }
    }
}
