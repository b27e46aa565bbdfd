using System.Windows.Forms;

namespace Taltezo.UI.Forms
{
    /// <summary>
    /// Lets a settings control switch the host form's Apply, OK and Cancel buttons on or off.
    /// </summary>
    interface ISystemSettingsControl
    {
        /// <summary>
        /// Corresponding to the apply button in the host form
        /// </summary>
        bool ApplyButtonEnabled { get; set; }

        /// <summary>
        /// Corresponding to the Ok button in the host form
        /// </summary>
        bool OkButtonEnabled { get; set; }

        /// <summary>
        /// Corresponding to the cancel button in the host form
        /// </summary>
        bool CancelButtonEnabled { get; set; }
    }
}
