using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Controls;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface
{
    /// <summary>
    /// Interface for subcontrollers.
    /// </summary>
	public interface ISubController
	{
        /// <summary>
        /// Gets the identifier of this subcontroller.
        /// </summary>
        /// <returns>A string value containing the source file name of this implementation of <see cref="ISubController"/>.</returns>
		string Identifier
		{
			// Read-only. Its contract says it returns the source file name of the implementing
			// class. Renaming that file therefore changes the identifier seen by anyone who keys
			// on it.
			get;
		}
        #region Valid for all derivers

        /// <summary>
        /// Specify the product this subcontroller is operating with.
        /// </summary>
        TaltezoProduct Product
        {
            // Set-only: the subcontroller cannot hand the product back, so a caller that needs the
            // value later must keep its own copy.
            set;
        }

        /// <summary>
        /// Specify the operative system this subcontroller is operating with. 
        /// </summary>
        EngineNetworkInterfaceMapper.EOS OperatingSystem
        {
            // Also set-only. The value is the EOS type nested in EngineNetworkInterfaceMapper, not
            // a framework operating-system type.
            set;
        }
        #endregion

        #region Valid for the Configuration Subcontroller
        /// <summary>
        /// Validation of the structure of the network interface mapper.
        /// </summary>
        bool ValidNetworkInterfaceMapper
        {
            // The region marks this for the configuration subcontroller only. It is still part of
            // every implementation, so other subcontrollers must supply both accessors as well.
            get;
            set;
        }

        /// <summary>
        /// Sets or Gets the engine mode
        /// </summary>
        bool NavEngineIsRemote
        {
            // Same scoping as above. It is declared for the configuration subcontroller but must
            // be implemented by all subcontrollers, with both get and set.
            get;
            set;
        }
        #endregion

        #region Used by the Subcontroller

        /// <summary>
        /// Notification event from the underlaying controller indicating that something has changed and a save may be appropriate.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// Provide a interface from the subcontroller to drive the query from the MVC
        /// </summary>
        IControllerQuery QueryInterface
        {
            // Gives the subcontroller a way to ask the owning controller whether the configuration
            // has changed since the last write. It has to be assigned before the subcontroller
            // reads IsConfigurationDirty through it.
            get;
            set;
        }

        /// <summary>
        /// Event raised to signal that the configuration must be locked to avoid modification from other configurator subtabs.
        /// </summary>
        event EventHandler<RequestLockEventArgs> RequestLock;

        /// <summary>
        /// Event raised to signal that the ICD-connection needs to update/adapt.
        /// </summary>
        event EventHandler<RequestICDConnectionEventArgs> RequestICDConnection;
        #endregion


        /// <summary>
        /// Function to prepare it for the View phase, i.e. put all relevant data here.
        /// </summary>
        /// <param name="storageContainer">The storage container to prepare from</param>
        /// <param name="externals">The external containers to include in the preparation</param>
        /// <param name="panels">Panel specifications to be used in the creation of the views</param>
        /// <returns>A <see cref="T:Taltezo.UI.Controls.CaldeviaUserControl"/> containing the the view of this particular subcontroller.</returns>
		CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels);

        /// <summary>
        /// Function to write what this particular subcontroller has made into the storage container.
        /// </summary>
        /// <param name="storageContainer">The storage container to store the results</param>
        /// <param name="externals">The external containers to include in the preparation</param>
        /// <param name="reason">Differentiate the prepare by the use, i.e. between preview and all other</param>
        /// <returns>True if sufficient actions have been taken to have a valid configuration to proceed with; false otherwise.</returns>
        bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason);

        /// <summary>
        /// ShowView
        /// </summary>
        void ShowView();
        
        /// <summary>
        /// Hide the view of this particular subcontroller.
        /// </summary>
        void HideView();

        #region Termination
        /// <summary>
        /// Has the underlaying sub controller any veto to this.
        /// </summary>
        /// <returns>Always true</returns>
        /// <remarks>
        /// The veto is only given for the derived class.
        /// </remarks>
        bool CanShutDown();

        /// <summary>
        /// Ends the derived class
        /// </summary>
        void ShutDown();

        #endregion

        /// <summary>
        /// Datasource for warning/error messages for this particular subcontroller
        /// </summary>
        /// <param name="writer">the writer, i.e. the visual part of this subcontroller</param>
        void RegisterErrorStatusWriter(BaseController.ErrorStatusWriterDelegate writer);

        /// <summary>
        /// Function to verify if the particular changes made in the subcontroller requires 
        /// a restart of the PU.
        /// </summary>
        /// <param name="message">Data source: Message to use in confirming dialog prior to establishing</param>
        /// <param name="caption">Data source: Message to use in confirming dialog prior to establishing the change</param>
        /// <returns>true if a restart is necessary to activate the new necessary</returns>
        bool RequiresPuRestart(out string message, out string caption);


        /// <summary>
        /// Function to verify that no errors are requested.
        /// </summary>
        /// <param name="message">The message</param>
        /// <returns>Always false</returns>
        bool CheckForErrors(out string message);

	}
}
