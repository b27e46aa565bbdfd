using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.Services.Utils;
using Taltezo.Services.AppFramework;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.Apps.Utils.Configuration.Model;
using Taltezo.UI.Controls.MenuPanel;
using Taltezo.Apps.Utils.Configuration.View.EventArgument;

namespace Taltezo.Apps.Utils.Configuration.View
{
    /// <summary>
    /// MVC View
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Apply button pressed
        /// </summary>
        event EventHandler ApplyRequested;

        /// <summary>
        /// Reload configuration from pu button pressed
        /// </summary>
        event EventHandler ReloadFromPuRequested;

        /// <summary>
        /// Connect/disconnect button pressed
        /// </summary>
        event EventHandler<ConnectionRequestEventArgs> ConnectionChangeRequest;

        /// <summary>
        /// User is requesting connection data (username/password) to connect
        /// </summary>
        event EventHandler<ConnectionDataRequestEventArgs> ConnectionDataRequest;

        /// <summary>
        /// Preview difference button to build changes tree
        /// </summary>
        event EventHandler<BuildDifferenceTreeEventArgs> BuildPreviewChangesRequested;

        /// <summary>
        /// Preview changes requested
        /// </summary>
        event EventHandler PreviewChangesRequested;

        /// <summary>
        /// Form closing event
        /// </summary>
        event EventHandler<FormClosingEventArgs> FormClosing;

        /// <summary>
        /// The form handle has been created
        /// </summary>
        event EventHandler HandleCreated;

        /// <summary>
        /// Connection button visible property
        /// </summary>
        bool DisplayConnectButton { set; }

        /// <summary>
        /// Save button enabled
        /// </summary>
        bool ApplyButtonEnabled { set; }

        /// <summary>
        /// Revert button enabled
        /// </summary>
        bool RevertButtonEnabled { set; }

        /// <summary>
        /// Difference report button enabled
        /// </summary>
        bool PreviewButtonEnabled { set; }

        /// <summary>
        /// Set the status bar message on the main form
        /// </summary>
        string StatusBarMessage { set; }

        /// <summary>
        /// Set the status bar message on the main form
        /// This display an red indicator
        /// </summary>
        string ErrorStatusBarMessage { set; }

        /// <summary>
        /// Configuration source name
        /// </summary>
        string ConfigurationSource { set; }

        /// <summary>
        /// Configuration source modified time
        /// </summary>
        DateTime ConfigurationTime { set; }

        /// <summary>
        /// The product
        /// </summary>
        TaltezoProduct Product { get; set; }

        /// <summary>
        /// Menupanel
        /// </summary>
        IMenuPanelAccessor MenuPanel { set; }

        /// <summary>
        /// READ Only form
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Install form menus
        /// </summary>
        void CreateMenus(IMenuBuilder menuBuilder);

        /// <summary>
        /// Displays recorded difference to configuration.
        /// If withAcceptance is true a dialog with accept/reject button is shown.
        /// The method returns true if user has accepted else false or if no changes.
        /// </summary>
        /// <param name="comment">Comment, change to reflect difference</param>
        bool DisplayChangesPreview(bool withAcceptance, ICollection<StorageChangeDescriptor> changes, out string comment);

        /// <summary>
        /// Displays a simple accept revert confirmation dialog
        /// </summary>
        bool DisplaySimpleAcceptance();
    }
}
