using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using System;
using System.Collections.Generic;
using static Taltezo.ClientConfiguration.Windowed.Controller.BaseController;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface
{
    /// <summary>
    /// Contract between the main controller and each subcontroller; the main controller drives the
    /// prepare, show, save, hide and shutdown calls.
    /// </summary>
    public interface ISubController
    {
        /// <summary>
        /// Raised by a subcontroller when it has changed the model, so that a LineFeed needs to be disconnected.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// Raised by a subcontroller when it demands to change the neame by the which the configuration should be loaded or
        /// stored from. Used by external configurations, like antenna configurations or commands and status I/F.
        /// </summary>
        event EventHandler<RequestLockEventArgs> RequestLock;

        /// <summary>
        /// Raised by a subcontroller when it demands to change the possibility for the VMS to accept an incoming ICD
        /// connection. Used by SensorSetup, to allow for a better user experience
        /// </summary>
        event EventHandler<RequestICDConnectionEventArgs> RequestICDConnection;

        /// <summary>
        /// Key of the subcontroller, as used when the subcontroller was registrered with the controller.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Specification of the product, as reported by Reload navigation data.
        /// </summary>
        TaltezoProduct Product { set; }

        /// <summary>
        /// Operating system to map for network data.
        /// </summary>
        EngineNetworkInterfaceMapper.EOS OperatingSystem { set; }

        /// <summary>
        /// Used to indicate that the subcontroller is aware that the Network Interface Mappings are valid: so that
        /// GeoxNetwork should be read from the mru hosting the mapper. Initially false.
        /// The LineFeedController sets this property when Mapping is complete.
        /// </summary>
        bool ValidNetworkInterfaceMapper { get; set; }

        /// <summary>
        /// True if the subcontroller has any UI elemlents that are invalid (red) or contains any other errors.
        /// Some controllers have fields that are locked to avoid unvalid configuration; thoose fields may not get removed
        /// unless the user corrects any bad values that might be lead to locked states.
        /// This information is collected prior to save of configuration to avoid writing wrong data.
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// Set by the main controller before loading, so geometry loads can tell whether the
        /// navigation engine runs on another machine.
        /// </summary>
        bool NavEngineIsRemote { get; set; }

        /// <summary>
        /// The registered writer is the channel for reporting errors to the status area of the main
        /// form.
        /// </summary>
        void RegisterErrorStatusWriter(ErrorStatusWriterDelegate writer);

        /// <summary>
        /// Reference to the main controller, to allow for queries about configuration status, like if any
        /// configuration data are dirty.
        /// </summary>
        IControllerQuery QueryInterface { get; set; }

        /// <summary>
        /// Prepare view for display.
        /// </summary>
        /// Read the newly read data from file and show them to the user.
        /// Clear any internal data structure before the display.
        /// <param name="storageContainer"> Low level configuration container of the VIM configuration data. </param>
        /// <param name="externals"> Low level configuration container for external configurations. </param>
        /// <param name="panels"> Dictionary, indexed by the controller identifier, with the name of the panels supported by the controller described by the identifier. </param>
        /// <returns> The main view of the subcontroller. Must not be null. </returns>
        CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels);

        /// <summary>
        /// Counterpart of PrepareForView: writes the view state back into the same containers. A
        /// false return means the data could not be written and the save should not go ahead.
        /// </summary>
        bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals);

        /// <summary>
        /// Informs the subcontroller about the main controller beeing shown.
        /// Any network checking should be done after this call is made
        /// </summary>
        void ShowView();

        /// <summary>
        /// Informs the sub controller that the main controller has hidden the main form.
        /// </summary>
        void HideView();

        /// <summary>
        /// Used to query the subcontroller weather it is ready for shutdown, i.e. NO unsaved data remains.
        /// </summary>
        /// <returns></returns>
        bool CanShutDown();

        /// <summary>
        /// Called after all subcontrolles have been queried if they can shut down.
        /// </summary>
        /// Destroy any views managed by this sub controller; we do not want the
        /// applicaton to linger after the main window has been closed.
        void ShutDown();
    }
}
