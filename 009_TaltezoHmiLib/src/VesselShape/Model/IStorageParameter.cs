using System;

namespace Taltezo.HmiLib.VesselShape.Model {
	public interface IStorageParameter {
		string Identifier { get; }
		string Description { get; }
		Type Type { get; }
		object Value { get; set; }
		IStorageParameterValidator Validator { get; }
		/// <summary>
		/// This is provided as a reference to the parameter to monitor its result during save/load
		/// </summary>
		StorageChange Change { get; set; }
  }
	/// <summary>
	/// None is first, so a default StorageChangeType means no change.
	/// </summary>
	public enum StorageChangeType {
		None, Add, Delete, Change
	}
}
