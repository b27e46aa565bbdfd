using System;

namespace Taltezo.Services.SBL
{
    /// <summary>
    /// This exception should be fired if some error occurs in communicating with middle-ware.
    /// </summary>
    public class SBLException : Exception
    {
        /// <summary>
        /// Only the return code is kept; no message or inner exception reaches the base class.
        /// </summary>
        public SBLException(SBLLibStructs.SBLSrvReturnCode retCode)
        {
            this.RetCode = retCode;
        }

        public SBLLibStructs.SBLSrvReturnCode RetCode { get; private set; }
    }
}
