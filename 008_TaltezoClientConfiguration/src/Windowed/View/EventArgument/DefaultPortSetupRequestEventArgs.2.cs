using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
	/// <summary>
	/// When the view provided an empty portsetup (type IF_NONE), this class will be used to provide this event and the requested
	/// type, if special properties are needed.
	/// </summary>
	public class DefaultPortSetupRequestEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="interfaceType">The interface type. <see cref="InterfaceType">More information...</see></param>
		/// <param name="properties">The special properties <see cref="ISharedProperties">More information...</see></param>
		public DefaultPortSetupRequestEventArgs( InterfaceType interfaceType, ISharedProperties properties )
		{
			// Type and Properties are fixed at construction and read-only afterwards; only Setup
			// is writable, so a handler returns its answer by assigning Setup on this same
			// instance.
			this.Type = interfaceType;
			// Properties is stored as given and may be null; whoever builds the default setup has
			// to handle that case.
			this.Properties = properties;
		}

		/// <summary>
		/// What the minimum version of the interface should look like.
		/// </summary>
		public InterfaceType Type { get; private set; }

		/// <summary>
		/// Any properties of a particular interface, type dependent.
		/// </summary>
		public ISharedProperties Properties { get; private set; }

		/// <summary>
		/// The model is returning a standard port setup object of the requested interface type.
		/// </summary>
		public PortSetup Setup { get; set; }
	}
}
