using System;
using System.Collections.Generic;
using System.Drawing;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View {
    /// <summary>
    /// Interface all configuration sub views need to support in 
    /// order to fit into the MainDropDownView layout.
    /// </summary>
    public interface ISubView {
        /// <summary>
        /// Raised when one of the sub views control values are changed.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// Shows the view
        /// </summary>
        void ShowView();
        
        /// <summary>
        /// Hides the view.
        /// </summary>
        void HideView();
        
        /// <summary>
        /// Gets or sets the Taltezo product. This must be set for the sub view to be able to supply it
        /// with the necessary information in order to correctly filter out controls that the product
        /// does not support.
        /// </summary>
        TaltezoProduct Product { set; }

        /// <summary>
        /// Sets the properties of a control with the specified name
        /// </summary>
        /// <param name="controlName">name of the control to update</param>
        /// <param name="location">location of the control to update</param>
        /// <param name="visible">visible state of the control to update</param>
        void SetControlProperties(string controlName, Point location, bool visible);

        /// <summary>
        /// Initializes the view with the provided specifications
        /// </summary>
        /// <param name="panels">the panel specifications to use when initializing the view</param>
        void InitializeView(IDictionary<string, ConfigurationPanelSpecification> panels);
    }
}
