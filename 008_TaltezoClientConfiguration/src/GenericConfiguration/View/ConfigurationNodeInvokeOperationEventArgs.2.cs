/*
 * Carries the identifier of an operation to invoke on a configuration node as event data; it is
 * fixed at construction and can only be read afterwards.
 */
using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
	public class ConfigurationNodeInvokeOperationEventArgs : EventArgs
	{
		private string operationId; 

		public ConfigurationNodeInvokeOperationEventArgs(string operationId)
		{
			this.operationId = operationId;
		}

		public string OperationId
		{
			get { return operationId; }
		}

	}
}
