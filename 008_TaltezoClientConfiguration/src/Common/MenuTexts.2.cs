/*
 * Holds the caption and tooltip text for each configuration menu command, kept as pairs of an ID
 * and a tooltip.
 */
namespace Taltezo.ClientConfiguration.Common
{
    public static class MenuTexts
    {
        public const string CONNECT_MENU_ID = "&Connect";
        public const string CONNECT_MENU_TOOLTIP = "Connect to a Taltezo unit to configure";

        public const string SEND_TO_MENU_ID = "&Send";
        public const string SEND_TO_MENU_TOOLTIP = "Send the current configuration set to the connected unit";

        /// <summary>
        /// The ampersand sits before 'a' here, so in Windows Forms this caption's access key
        /// differs from the 'S' already used by Send.
        /// </summary>
        public const string SAVE_TO_MENU_ID = "S&ave";
        public const string SAVE_TO_MENU_TOOLTIP = "Save the current configuration set to file for backup";

        public const string APPLY_MENU_ID = "&Apply";
        /// <summary>
        /// Apply is described as Send plus a time-tagged backup save.
        /// </summary>
        public const string APPLY_MENU_TOOLTIP = "Sends the current configuration set to the connected PU and saves it to time tagged file for backup";

        public const string REVERT_MENU_ID = "&Revert";
        public const string REVERT_MENU_TOOLTIP = "Reject all changes made since last retreived configuration (from file or unit)";

        public const string PREVIEW_MENU_ID = "&Preview";
        public const string PREVIEW_MENU_TOOLTIP = "Preview the changes";
    }
}
