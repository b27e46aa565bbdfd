namespace TalteDor.Properties {
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx: the window icon, the launch pad
    /// background and the receiver port's status and error texts.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("TalteDor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Icon PribeTro {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("PribeTro", resourceCulture); }
        }

        internal static System.Drawing.Bitmap TalteDor_Computer_Background {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TalteDor_Computer_Background", resourceCulture); }
        }

        internal static string FailedToInitialize {
            get { return ResourceManager.GetString("FailedToInitialize", resourceCulture); }
        }

        internal static string FoundCANopenRx1 {
            get { return ResourceManager.GetString("FoundCANopenRx1", resourceCulture); }
        }

        internal static string FoundCANopenRx2 {
            get { return ResourceManager.GetString("FoundCANopenRx2", resourceCulture); }
        }

        internal static string FoundCANopenRx3 {
            get { return ResourceManager.GetString("FoundCANopenRx3", resourceCulture); }
        }

        internal static string FoundCANopenRx4 {
            get { return ResourceManager.GetString("FoundCANopenRx4", resourceCulture); }
        }

        internal static string CANopenReceiver {
            get { return ResourceManager.GetString("CANopenReceiver", resourceCulture); }
        }

        internal static string WasCANopen_ReturnQuestion {
            get { return ResourceManager.GetString("WasCANopen_ReturnQuestion", resourceCulture); }
        }

        internal static string eReceiverPort_Status_Searching_CAN {
            get { return ResourceManager.GetString("eReceiverPort_Status_Searching_CAN", resourceCulture); }
        }

        internal static string eReceiverPort_Status_CheckingReceiverType_CAN {
            get { return ResourceManager.GetString("eReceiverPort_Status_CheckingReceiverType_CAN", resourceCulture); }
        }

        internal static string eReceiverPort_Status_CheckingController_CAN {
            get { return ResourceManager.GetString("eReceiverPort_Status_CheckingController_CAN", resourceCulture); }
        }

        internal static string eReceiverPort_Status_ActivateControllerUpgrade_CAN {
            get { return ResourceManager.GetString("eReceiverPort_Status_ActivateControllerUpgrade_CAN", resourceCulture); }
        }

        internal static string eReceiverPort_Status_CheckingApplicationType {
            get { return ResourceManager.GetString("eReceiverPort_Status_CheckingApplicationType", resourceCulture); }
        }

        internal static string eReceiverPort_Status_ControllerTransferComplete_CAN {
            get { return ResourceManager.GetString("eReceiverPort_Status_ControllerTransferComplete_CAN", resourceCulture); }
        }

        internal static string eReceiverPort_Status_CheckingSysver {
            get { return ResourceManager.GetString("eReceiverPort_Status_CheckingSysver", resourceCulture); }
        }

        internal static string eReceiverPort_Status_CheckingApplicationVersion {
            get { return ResourceManager.GetString("eReceiverPort_Status_CheckingApplicationVersion", resourceCulture); }
        }

        internal static string eReceiverPort_Status_CheckingRadio {
            get { return ResourceManager.GetString("eReceiverPort_Status_CheckingRadio", resourceCulture); }
        }

        internal static string FailedToGetControllerInfo {
            get { return ResourceManager.GetString("FailedToGetControllerInfo", resourceCulture); }
        }

        internal static string FailedToStartDownload {
            get { return ResourceManager.GetString("FailedToStartDownload", resourceCulture); }
        }

        internal static string DataSaveError {
            get { return ResourceManager.GetString("DataSaveError", resourceCulture); }
        }

        internal static string OutOfSequenceError {
            get { return ResourceManager.GetString("OutOfSequenceError", resourceCulture); }
        }

        internal static string UndefinedTransferError {
            get { return ResourceManager.GetString("UndefinedTransferError", resourceCulture); }
        }

        internal static string FileTransferCouldNotTransfer {
            get { return ResourceManager.GetString("FileTransferCouldNotTransfer", resourceCulture); }
        }

        internal static string FileIsNotForThisReceiver {
            get { return ResourceManager.GetString("FileIsNotForThisReceiver", resourceCulture); }
        }

        internal static string InvalidUpgradeFile {
            get { return ResourceManager.GetString("InvalidUpgradeFile", resourceCulture); }
        }

        internal static string UpgradeTerminated {
            get { return ResourceManager.GetString("UpgradeTerminated", resourceCulture); }
        }

        internal static string SentConfigToTheReceiver {
            get { return ResourceManager.GetString("SentConfigToTheReceiver", resourceCulture); }
        }

        internal static string P400_UpgradeVersion {
            get { return ResourceManager.GetString("P400_UpgradeVersion", resourceCulture); }
        }

    }
}
