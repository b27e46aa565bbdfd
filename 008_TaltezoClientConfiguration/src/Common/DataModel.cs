/*
 * Collects the outcome of an operation as a success flag plus a list of typed messages. Callers
 * create one response, add errors as checks fail, and merge the responses of sub-steps with
 * AddErrors.
 */
using System.Collections.Generic;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common
{
    public class OperationMessage
    {
        public OperationResponseType OperationResponseType { get; set; }
        public string Message { get; set; }
    }

    public class OperationResponse
    {
        public OperationResponse()
        {
            // Starts as success. Only the Add methods clear it, and nothing sets it back to true.
            IsSuccess = true;
            Messages = new List<OperationMessage>();
        }
        public bool IsSuccess { get; private set; }
        public List<OperationMessage> Messages { get; set; }
        public void AddError(string message)
        {
            IsSuccess = false;
            Messages.Add(new OperationMessage()
                {
                    Message = message,
                    OperationResponseType = OperationResponseType.Error
                });
        }

        public void AddErrors(List<OperationMessage> messages)
        {
            IsSuccess = false;
            Messages.AddRange(messages);
        }
    }
}
