/*
 * Describes a tree of named storage containers, each with an identifier, a parent, child
 * containers and a collection of typed parameters. Parameter values are read and written by
 * identifier through getter and setter pairs for string, double, float, int and bool. Children are
 * looked up, added or deleted either by identifier or by reference.
 */
using System.Collections.Generic;

namespace Taltezo.HmiLib.VesselShape.Model {
	public interface IStorageContainer {
		string Identifier { get; }
		IStorageContainer Parent { get; }
		ICollection<IStorageContainer> ChildContainers { get; }
		ICollection<IStorageParameter> Parameters { get; }
		bool HasChanged { get; }
		bool MarkedForDeletion { get; set; }	

		// Parameter operations
		bool AddParameter(IStorageParameter parameter);
		/// <summary>
		/// Each typed getter has two forms. One returns the value directly. The other takes a
		/// fallback value and reports through an out flag whether the read succeeded.
		/// </summary>
		string GetString(string identifier);
		string GetString(string identifier, string defaultValue, out bool success);
		bool SetString(string identifier, string value);

		double GetDouble(string identifier);
		double GetDouble(string identifier, double defaultValue, out bool bResult);
		bool SetDouble(string identifier, double value);

		float GetFloat(string identifier);
		float GetFloat(string identifier, float defaultValue, out bool bResult);
		bool SetFloat(string identifier, float value);

		int GetInteger(string identifier);
		int GetInteger(string identifier, int defaultValue, out bool success);
		bool SetInteger(string identifier, int value);

		bool GetBoolean(string identifier);
		bool GetBoolean(string identifier, bool defaultValue, out bool bResult);
		bool SetBoolean(string identifier, bool value);

		IStorageParameter GetParameter(string identifier);
		bool ContainsParameter(string identifier);

		// Child container operations
		IStorageContainer FindDescendant(string identifier);
		void AddChildContainer(IStorageContainer childContainer);
		IStorageContainer GetChildContainer(string identifier);
		IStorageContainer GetChildContainer(string identifier, bool create);
		bool DeleteChildContainer(string identifier);
		bool DeleteChildContainer(IStorageContainer subContainer);
	}
}
