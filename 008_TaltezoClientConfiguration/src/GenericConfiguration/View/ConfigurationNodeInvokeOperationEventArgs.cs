/*
 * Event data that carries the identifier of an operation to invoke on a configuration node; the
 * identifier is fixed at construction.
 */
using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.View {
    public class ConfigurationNodeInvokeOperationEventArgs : EventArgs {
        private string operationId;

        public ConfigurationNodeInvokeOperationEventArgs(string operationId) {
            this.operationId = operationId;
        }

        public string OperationId {
            get { return operationId; }
        }
    }
}
