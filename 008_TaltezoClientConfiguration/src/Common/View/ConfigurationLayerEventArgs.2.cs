/*
 * Carries a single value of type T as event data; it is set once in the constructor and read back
 * through Item.
 */
using System;
using Taltezo.ClientConfiguration.GenericConfiguration.Model;
using Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject;

namespace Taltezo.ClientConfiguration.Common.View {
	public class ConfigurationLayerEventArgs<T> : EventArgs {

		T _item;

		public ConfigurationLayerEventArgs(T item) {
			_item = item;
		}

		public T Item {
			get {
				return _item;
			}
		}
	}
}
