/*
 * Records one storage change (old value, new value and change kind), set by the constructor; only
 * subclasses can reassign them.
 */
namespace Taltezo.HmiLib.VesselShape.Model {
	public class StorageChange {
		public StorageChange(object oldValue, object newValue, StorageChangeType changeType) {
			OldValue = oldValue;
			NewValue = newValue;
			ChangeType = changeType;
		}
		public object OldValue { get; protected set; }
		public object NewValue { get; protected set; }
		public StorageChangeType ChangeType { get; protected set; }
	}
}
