/*
 * Holds the state that every receiver port shares, together with the read-only accessors the
 * screens call. A derived port fills the protected identity, version, upgrade and radio fields,
 * and the Get methods return them, several as strings. The timeout count grows each time
 * rxTimeoutTimer_Elapsed runs and drops to zero on ResetRxTimeoutCount. Each tick also raises
 * Timeout, and subscribers can read the count through GetRxTimeoutCount.
 */
using System;
using PribeTro.ReceiverInterface;

namespace PribeTro
{
    /// <summary>
    /// State shared by every receiver port: discovery status, the identity strings the port fills
    /// in, the upgrade strings, the UHF radio details, and the state and timeout timers. The timers
    /// are made here so a derived port may dispose and replace them at any time.
    /// </summary>
    public abstract class ReceiverBase
    {
        protected eReceiverPort_Status eReceiverStatus = eReceiverPort_Status._Idle;

        protected string sErrorString = "";
        protected string sDebugString = "";
        protected string sStatusString = "";
        protected string sControllerName = "";
        protected string sControllerVersion = "";
        protected string sControllerBootVersion = "";
        protected string sControllerUpgradeVersion = "";
        protected string sReceiverAppName_InUse = "";
        protected string sReceiverAppName_Other = "";
        protected string sReceiverVersion = "";
        protected string sReceiverVersion_Other = "";
        protected string sReceiverType = "";
        protected string sReceiverUpgradeVersion = "";
        protected string sReceiverOtherUpgradeVersion = "";
        protected string sRadioUpgradeVersion = "";
        protected string sMyPortDescription = "";
        protected int iReceiverAppSlot_InUse;
        protected int iReceiverSubscriptions;
        protected int iReceiverDowngrades;
        /// <summary>
        /// The value -1 marks a sysver not read yet, and GetReceiverSysver then returns "-1".
        /// </summary>
        protected int iReceiverSysver = -1;
        protected string sUHFradioSerialNumber = "";
        protected string sUHFradioVersion = "";
        protected double dUHFradioFrequency;
        /// <summary>
        /// The value -1 marks an unknown radio mode; GetUHFradioModeString turns any negative value
        /// into "Unknown".
        /// </summary>
        protected int iUHFradioMode = -1;
        protected int iUHFradioAutoMode;
        protected bool bAutoSearchEnabled;
        protected RightARMProgramer.RightARM.eRightARM_ProgramType eProgType;
        protected RightARMProgramer.RightARM raProgrammer;

        protected System.Timers.Timer rxStateTimer;
        protected System.Timers.Timer rxTimeout;
        /// <summary>Seconds counted by rxTimeout since the last reset.</summary>
        private double dRxTimeoutCount;

        public event TimeoutEventHandler Timeout;

        protected ReceiverBase()
        {
            // Both timers tick every second once started, but neither is started here and no
            // Elapsed handler is attached in this constructor.
            rxStateTimer = new System.Timers.Timer(1000);
            rxTimeout = new System.Timers.Timer(1000);
        }

        /// <summary>Counts the seconds without traffic and tells the subscribers at each tick.</summary>
        protected void rxTimeoutTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Adds the sender's interval in seconds, so the count stays in seconds if the interval
            // changes: a 500 ms timer adds 0.5 per tick. The sender must be a System.Timers.Timer,
            // or the cast throws.
            dRxTimeoutCount += ((System.Timers.Timer)sender).Interval / 1000.0;
            if (Timeout != null)
                Timeout(this, EventArgs.Empty);
        }

        public void ResetRxTimeoutCount()
        {
            dRxTimeoutCount = 0;
        }

        public double GetRxTimeoutCount()
        {
            return dRxTimeoutCount;
        }

        protected void ClearUpgradeStrings()
        {
            sControllerUpgradeVersion = "";
            sReceiverUpgradeVersion = "";
            sReceiverOtherUpgradeVersion = "";
            sRadioUpgradeVersion = "";
        }

        /// <summary>
        /// Builds the file the controller takes: the old data file followed by a metadata text
        /// naming the hardware target, the software version and the data length.
        /// </summary>
        protected void AddControllerFileMetaData(ref byte[] abOutput, byte[] abData, string sHardwareTarget, string sSoftwareVersion)
        {
            // Length counts only the data, not the metadata. For 1000 data bytes, target X and
            // version 1.0, the text is 52 bytes and the output is 1052.
            byte[] meta = System.Text.Encoding.ASCII.GetBytes("HardwareTarget=" + sHardwareTarget + "\r\nSoftwareVersion=" + sSoftwareVersion
                + "\r\nLength=" + abData.Length + "\r\n");
            // A new array replaces the caller's through ref; the data comes first, followed
            // unchanged by the metadata text.
            abOutput = new byte[abData.Length + meta.Length];
            Array.Copy(abData, abOutput, abData.Length);
            Array.Copy(meta, 0, abOutput, abData.Length, meta.Length);
        }

        public eReceiverPort_Status GetReceiverStatus() { return eReceiverStatus; }
        public string GetErrorString() { return sErrorString; }
        public string GetControllerName() { return sControllerName; }
        public string GetControllerVersion() { return sControllerVersion; }
        public string GetControllerBootVersion() { return sControllerBootVersion; }
        public string GetControllerUpgradeVersion() { return sControllerUpgradeVersion; }
        public string GetReceiverAppName_InUse() { return sReceiverAppName_InUse; }
        public string GetReceiverAppName_Other() { return sReceiverAppName_Other; }
        public string GetReceiverSlot_InUse() { return iReceiverAppSlot_InUse.ToString(); }
        /// <summary>
        /// There are two slots: slot 1 in use makes the other slot 2, and any other value,
        /// including the unset 0, makes it 1.
        /// </summary>
        public string GetReceiverSlot_Other() { return (iReceiverAppSlot_InUse == 1 ? 2 : 1).ToString(); }
        public string GetReceiverVersion() { return sReceiverVersion; }
        public string GetReceiverVersion_Other() { return sReceiverVersion_Other; }
        public string GetReceiverSysver() { return iReceiverSysver.ToString(); }
        public string GetReceiverSubscriptions() { return iReceiverSubscriptions.ToString(); }
        public string GetReceiverType() { return sReceiverType; }
        public string GetReceiverDescription() { return sMyPortDescription; }
        public string GetReceiverUpgradeVersion() { return sReceiverUpgradeVersion; }
        public string GetReceiverOtherUpgradeVersion() { return sReceiverOtherUpgradeVersion; }
        public string GetReceiverSysverUpgradeVersion() { return sReceiverUpgradeVersion; }
        public string GetRadioUpgradeVersion() { return sRadioUpgradeVersion; }
        public bool GetAutoSearchStatus() { return bAutoSearchEnabled; }
        public string GetUHFradioVersion() { return sUHFradioVersion; }
        public string GetUHFradioSerialNumber() { return sUHFradioSerialNumber; }
        public double GetUHFradioFrequency() { return dUHFradioFrequency; }
        public int GetUHFradioMode() { return iUHFradioMode; }

        public string GetUHFradioModeString()
        {
            if (iUHFradioMode < 0)
                return "Unknown";
            // Puts AUTO, in front of the mode when auto mode is on: mode 3 gives "AUTO,3", or just
            // "3" otherwise.
            return (iUHFradioAutoMode != 0 ? "AUTO," : "") + iUHFradioMode.ToString();
        }
    }
}
