/*
 * Drives a receiver over a PCAN adapter: it opens the bus, discovers devices, reads the receiver's
 * identity and versions, and sends firmware, radio and configuration files to it. Outgoing traffic
 * goes as NMEA 2000/J1939-style extended frames from m_uiAddress to the first entry of
 * lsNMEA2000DeviceList, and message IDs of 0x8000 or more are split across several frames.
 * rxReadTimer_Elapsed drains incoming frames every 5 ms, records address claims and CANopen nodes,
 * reassembles multiframe replies and stores parsed values in base-class fields.
 * rxStateTimer_Elapsed is a state machine on eReceiverStatus that sends the next query when its
 * timer expires (a timeout) or at once through startNextQuery when a reply arrives. FindReceiver
 * must run first, and StartUpgrade acts only once the machine has reached _Done.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using PribeTro.ReceiverInterface;
using PribeTro.RightARMProgramer;
using PribeTro.FileValidation;
using TalteDor.Properties;

namespace PribeTro.RxCANPort
{
    /// <summary>
    /// Implements RxInterface on top of ReceiverBase. Status strings, version strings, rxTimeout,
    /// rxStateTimer and raProgrammer are inherited and are filled in here as replies are decoded.
    /// </summary>
    public class ReceiverCANPort : ReceiverBase, RxInterface
    {

        /// <summary>
        /// Used as a blocking pause on the state-timer thread between two queries sent in the same
        /// state, so the receiver can answer the first one before the second arrives.
        /// </summary>
        private const int c_iThreadSleep = 500;                                                     //ms between commands

        /// <summary>
        /// Handler signature for subscribers that want every extended-ID frame after this class has
        /// handled it.
        /// </summary>
        public delegate void CANDataEventArgs(object sender, Peak.Can.Basic.TPCANMsg canMsg);
        /// <summary>
        /// Raised from rxReadTimer_Elapsed on the read timer's thread for each extended frame,
        /// including frames this class also parsed. Standard (CANopen) frames are never forwarded.
        /// </summary>
        public event CANDataEventArgs ExternalCANProcessor;

        /// <summary>
        /// 240 bytes per controller file packet. bSendNextFileTransferPacket sends it as 2 bytes in
        /// the header frame plus 34 frames of 7 bytes (2 + 34*7 = 240). It also sets the
        /// configuration-file chunk size in StartUpgrade and the RightARM chunk size.
        /// </summary>
        private const int c_iTransmitPacketLength      = 8 * 30;				//Receiver will accept a firmware update file in 8*n packets (where n>=1)
        /// <summary>
        /// 128 bytes per radio file packet: 2 bytes in the header frame plus 18 frames of 7 bytes
        /// (2 + 18*7 = 128).
        /// </summary>
        private const int c_iRadioTransmitPacketLength = 8 * 16;                //Receiver will accept a radio firmware update file in 8*n packets (where n>=1)

        /// <summary>
        /// Wrapper around the PCAN channel. A device type of 0 means no adapter is initialized, and
        /// bIsOpen, Disconnect and FindReceiver all test that.
        /// </summary>
        private GenericCANDevice rxCANport;

        /// <summary>
        /// True while the CANopen prompt in the _Searching state is on screen. Disconnect checks it
        /// so it does not tear down the port underneath the open dialog.
        /// </summary>
        private bool bUserPromptOpen;
        /// <summary>
        /// Set by Disconnect while the prompt is open. The _Searching branch reads it after the
        /// dialog closes and then finishes the disconnect itself.
        /// </summary>
        private bool bDisconnectAfterPrompt;
        /// <summary>
        /// This tool's own source address on the bus. Its low byte is the low byte of every
        /// outgoing extended ID, and incoming frames are matched against it. SelectSelfAddress
        /// picks it once a device has been found.
        /// </summary>
        private uint m_uiAddress;

        /// <summary>
        /// Returns the address chosen by SelectSelfAddress, or 0 before any selection or after
        /// Reinitialize.
        /// </summary>
        public uint GetMyCANAddress() { return m_uiAddress; }

        /// <summary>
        /// A locally tracked UART baud rate for the receiver, not read back from the device.
        /// SendBootMessage, CompletedRxUpgrade and SetRxBaudRate change it, and GetRxBaudRate
        /// reports it.
        /// </summary>
        private int iCAN_GNSS_UARTBaudRate;

        /// <summary>
        /// Polls the adapter every 5 ms. The handler turns this timer off while it drains the queue
        /// and turns it back on afterwards.
        /// </summary>
        private System.Timers.Timer rxReadTimer;
        /// <summary>
        /// Source addresses, as decimal strings, of devices whose address claim carried 0x91 in
        /// byte 5. Index 0 is the target of every addressed send, so sends need at least one entry.
        /// </summary>
        private System.Collections.Generic.List<string> lsNMEA2000DeviceList;
        /// <summary>
        /// Node IDs, as decimal strings, of every standard-ID frame seen. A non-empty list while no
        /// NMEA 2000 device is known sends the search down the CANopen path.
        /// </summary>
        private System.Collections.Generic.List<string> lsCANopenDeviceList;
        /// <summary>
        /// CANopen node whose SDO reply to the vendor-ID query matched 907. Zero means none has
        /// been found yet, and a non-zero value makes Disconnect and the _Searching state treat the
        /// receiver as being in CANopen mode.
        /// </summary>
        public uint uiHGNSSCANopenNodeID;
        /// <summary>
        /// Payload bytes collected for the multiframe reply currently being assembled. An empty
        /// list means the next multiframe frame is taken as a header frame.
        /// </summary>
        private System.Collections.Generic.List<byte> lbMultiFrameMessage;
        /// <summary>
        /// Payload length announced in the header frame (its length byte minus the two message-ID
        /// bytes). Reassembly is complete once the collected count reaches it.
        /// </summary>
        private int iMultiframe_ExpectedBytes;
        /// <summary>
        /// Little-endian 16-bit message ID taken from bytes 2 and 3 of the header frame. It selects
        /// the parser once the message is complete.
        /// </summary>
        private int iMultiFrame_MessageID;
        /// <summary>
        /// Set during a controller upgrade. A non-null value also marks which upgrade a 0x1C reply
        /// refers to, and the terminal states of the state machine set it back to null.
        /// </summary>
        private byte[] abControllerUpgradeFile;
        /// <summary>
        /// Copy of the radio upgrade image, with the same lifetime rules as the controller file.
        /// </summary>
        private byte[] abRadioUpgradeFile;
        /// <summary>
        /// Read position into whichever upgrade file is active. It is shared by both packet senders
        /// and reset to 0 before each transfer.
        /// </summary>
        private int iUpgradeFileIndex;
        /// <summary>
        /// Packets sent so far, used as the numerator of GetPercentComplete when RightARM is not
        /// active.
        /// </summary>
        private int iCurrentTxPacket;
        /// <summary>
        /// Counts timeouts in _CheckingController. At 10 the machine gives up with an error, and a
        /// finished controller transfer resets it.
        /// </summary>
        private int iControllerRetryCount;
        /// <summary>
        /// One counter shared by all four radio query states. After more than 5 timeouts summed
        /// across those states the radio queries are abandoned.
        /// </summary>
        private int iRadioRetryCount;
        /// <summary>
        /// Sequence number carried in bytes 4 and 5 of each file packet's header frame. It is
        /// incremented once per packet and only its low 16 bits are sent.
        /// </summary>
        private uint m_uiFileSequenceID;
        /// <summary>
        /// Single reusable transmit frame shared by almost every sender. Each method overwrites
        /// only the fields it sets, so any DATA byte a method does not assign keeps its value from
        /// the previous message.
        /// </summary>
        private Peak.Can.Basic.TPCANMsg canTxMsg;


        /// <summary>
        /// Builds the timers and lists once. Reinitialize then sets the resettable state, and
        /// Disconnect calls it again to return the object to its pristine state without new
        /// allocations.
        /// </summary>
        public ReceiverCANPort()
            : base()
        {
            rxCANport = new GenericCANDevice();

            lsNMEA2000DeviceList  = new System.Collections.Generic.List<string>();
            lsCANopenDeviceList   = new System.Collections.Generic.List<string>();
            lbMultiFrameMessage   = new System.Collections.Generic.List<byte>();

            // 2000 ms initial state interval. Most states replace this timer through
            // vResetStateTimer with their own interval.
            rxStateTimer          = new System.Timers.Timer(100 * 20);
            this.rxStateTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.rxStateTimer_Elapsed);

            // DATA is allocated with 8 bytes here because the senders index into it directly and
            // never reallocate it.
            canTxMsg              = new Peak.Can.Basic.TPCANMsg();
            canTxMsg.DATA         = new byte[8];

            // 5 ms poll interval. Reinitialize leaves it disabled, and FindReceiver starts it.
            rxReadTimer           = new System.Timers.Timer(5);
            this.rxReadTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.rxReadTimer_Elapsed);

            ResetRxTimeoutCount();

            raProgrammer          = new RightARM(this);
            // RightARM data chunks are 240 - 20 = 220 bytes, leaving room inside a 240-byte packet
            // for the framing that RightARM adds.
            raProgrammer.RABUFFER_CHUNK_SIZE = c_iTransmitPacketLength - 20;
            // Also turns both timers off and sets the state to _Idle, so nothing runs until
            // FindReceiver is called.
            Reinitialize();
        }


        /// <summary>
        /// Returns every per-connection field to its default. It does not touch the adapter, which
        /// Disconnect uninitializes before calling this.
        /// </summary>
        private void Reinitialize()
        {
            rxStateTimer.Enabled                = false;
            rxReadTimer.Enabled                 = false;
            eReceiverStatus                     = eReceiverPort_Status._Idle;

            sErrorString                        = "";
            sDebugString                        = "";
            sStatusString                       = "";
            sControllerName                     = "";
            sControllerVersion                  = "";
            sControllerBootVersion              = "";
            sReceiverAppName_InUse              = "";
            sReceiverAppName_Other              = "";
            sReceiverVersion                    = "";
            sReceiverVersion_Other              = "";
            sReceiverType                       = "";
            sMyPortDescription                  = "";

            m_uiAddress                         = 0;
            iControllerRetryCount               = 0;
            iRadioRetryCount                    = 0;
            m_uiFileSequenceID                  = 0;

            iReceiverAppSlot_InUse              = 0;
            bUserPromptOpen                     = false;
            bDisconnectAfterPrompt              = false;
            iMultiframe_ExpectedBytes           = 0;
            iMultiFrame_MessageID               = 0;
            iUpgradeFileIndex                   = 0;            

            iReceiverSubscriptions              = 0;
            iReceiverDowngrades                 = 0;
            // -1 means the system version has not been received. _CheckingSysver keeps querying
            // until a 0x20 reply overwrites it.
            iReceiverSysver                     = -1;

            // Changed to 19200 by SendBootMessage and back to 115200 by CompletedRxUpgrade.
            iCAN_GNSS_UARTBaudRate              = 115200;           //default

            lsNMEA2000DeviceList.Clear();
            lsCANopenDeviceList.Clear();

            // Zero here makes a later Disconnect skip the CANopen prompt logic.
            uiHGNSSCANopenNodeID = 0;

            InitializeRadioVariables();
            ClearUpgradeStrings();
        }


        /// <summary>
        /// Clears the radio identity fields. Each radio query state treats its own cleared value
        /// ("" or 0 or -1) as "not yet received", so calling this sends the radio checks round
        /// again.
        /// </summary>
        private void InitializeRadioVariables()
        {
            sUHFradioSerialNumber               = "";
            sUHFradioVersion                    = "";
            // 0 is the "unknown" marker tested by _CheckingRadioFrequency.
            dUHFradioFrequency                  = 0;
            iUHFradioMode                       = -1;                       //-1 is unknown
            iUHFradioAutoMode                   = 0;
        }


        /// <summary>
        /// Reports the adapter's bus bit rate, not the receiver's UART rate (see GetRxBaudRate).
        /// </summary>
        public int iGetCurrentBaudRate()
        {
            return rxCANport.BaudRate();
        }


        /// <summary>
        /// Open means the wrapper has a non-zero device type, which FindReceiver sets before
        /// initializing.
        /// </summary>
        public bool bIsOpen()
        {
            if (rxCANport.GetDeviceType() == 0)
                return false;

            return true;
        }


        /// <summary>
        /// Returns true only when an open adapter was actually closed. It returns false when the
        /// port was already closed and also when the close is deferred because the CANopen prompt
        /// is still open.
        /// </summary>
        public bool Disconnect()
        {
            if (rxCANport.GetDeviceType() != 0)
            {
                // These checks apply only when a CANopen receiver node was identified during the
                // search.
                if (uiHGNSSCANopenNodeID > 0)
                {
                    // The _Searching branch calls Disconnect again after the dialog closes, so the
                    // close happens then.
                    if(bUserPromptOpen)
                    {
                        bDisconnectAfterPrompt = true;
                        return false;
                    }

                    // Asked only if an NMEA 2000 device is also known, because WriteGenericMessage
                    // addresses lsNMEA2000DeviceList[0].
                    if (lsNMEA2000DeviceList.Count > 0 && MessageBox.Show(Resources.WasCANopen_ReturnQuestion, GetType().Assembly.GetName().Name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        byte[] bTemp = new byte[1];
                        bTemp[0] = 2;       //NMEA2000 bus mode
                        // canmode is the enum member after movingbase, value 0x30. The one data
                        // byte 2 goes in DATA[2] and the remaining payload bytes are zero-filled.
                        WriteGenericMessage(ReceiverCANPort.eProprietaryCANMessageIDs.canmode, bTemp, 0);
                    }
                }         

                // The adapter is released before the fields are reset, so no read tick can refill
                // the lists after Reinitialize clears them.
                rxCANport.Uninitialize();
                Reinitialize();
                return true;
            }
            return false;
        }


        /// <summary>
        /// Maps the current state to a user-facing string. All four radio query states share one
        /// text, and _Idle and every unlisted state give an empty string.
        /// </summary>
        public string GetReceiverStatusString()
        {
            switch (eReceiverStatus)
            {
                case eReceiverPort_Status._Searching:
                    return Resources.eReceiverPort_Status_Searching_CAN;
                case eReceiverPort_Status._CheckingReceiverType:
                    return Resources.eReceiverPort_Status_CheckingReceiverType_CAN;
                case eReceiverPort_Status._CheckingController:
                    return Resources.eReceiverPort_Status_CheckingController_CAN;
                case eReceiverPort_Status._ActivateControllerUpgrade:
                    return Resources.eReceiverPort_Status_ActivateControllerUpgrade_CAN;
                case eReceiverPort_Status._CheckingApplicationType:
                    return Resources.eReceiverPort_Status_CheckingApplicationType;
                case eReceiverPort_Status._ControllerTransferComplete:
                    return Resources.eReceiverPort_Status_ControllerTransferComplete_CAN;
                case eReceiverPort_Status._CheckingSysver:
                    return Resources.eReceiverPort_Status_CheckingSysver;
                case eReceiverPort_Status._CheckingApplicationVersion:
                    return Resources.eReceiverPort_Status_CheckingApplicationVersion;
                case eReceiverPort_Status._CheckingRadioVersion:
                case eReceiverPort_Status._CheckingRadioSerialNumber:
                case eReceiverPort_Status._CheckingRadioFrequency:
                case eReceiverPort_Status._CheckingRadioMode:
                    return Resources.eReceiverPort_Status_CheckingRadio;
                case eReceiverPort_Status._RadioPreparingToLoad:
                    // These three radio states use fixed English text rather than resources.
                    return "Preparing Radio for upgrade...";
                case eReceiverPort_Status._RadioTransferingFile:
                    return "Transfering radio upgrade file...";
                case eReceiverPort_Status._RadioPerformingUpgrade:
                    return "Executing radio upgrade...";
                case eReceiverPort_Status._Idle:
                default:
                    return "";
            }
        }


        /// <summary>
        /// Sends the CANopen NMT "start remote node" command (command byte 1) to node 0, which in
        /// NMT means every node on the bus.
        /// </summary>
        private void CANopen_SendAllNodesOperationalRequest()
        {
            //Send request to put all nodes into operational state
            canTxMsg.ID = 0x0;                         //NMT message
            // CANopen uses 11-bit IDs, so every CANopen sender switches the shared frame to
            // standard type.
            canTxMsg.MSGTYPE = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_STANDARD;
            canTxMsg.DATA[0] = 1;
            canTxMsg.DATA[1] = 0;                      //all nodes
            canTxMsg.LEN = 2;                          //num bytes

            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Sends one SDO upload (read) request to each node ID from 1 to 127, 127 frames in a
        /// burst. Nodes that answer appear in lsCANopenDeviceList through the standard-frame branch
        /// of the read handler.
        /// </summary>
        private void CANopen_SendNetworkScan()
        {
            //look for DORMETRA nodes within address range 1 through 127

            for (uint i = 1; i <= 127; i++)
            {
                // 0x600 + node is the CANopen SDO request ID. For node 5 this gives 0x605, and the
                // reply comes back on 0x585.
                canTxMsg.ID = 0x600 + i;            //SDO request
                canTxMsg.MSGTYPE = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_STANDARD;
                // 0x40 is the SDO initiate-upload command. Bytes 1-2 give the object index
                // little-endian (0x1000 here) and byte 3 the subindex 0.
                canTxMsg.DATA[0] = 0x40;
                canTxMsg.DATA[1] = 0;
                canTxMsg.DATA[2] = 0x10;
                canTxMsg.DATA[3] = 0;
                canTxMsg.DATA[4] = 0;
                canTxMsg.DATA[5] = 0;
                canTxMsg.DATA[6] = 0;
                canTxMsg.DATA[7] = 0;
                canTxMsg.LEN = 8;  //num bytes

                rxCANport.Write(ref canTxMsg);
            }

        }


        /// <summary>
        /// Asks one node for object 0x1018 subindex 1, the vendor ID in the CANopen identity
        /// object. The read handler compares the answer with 907 to choose uiHGNSSCANopenNodeID.
        /// </summary>
        private void CANopen_SendQuery_VendorID(uint uiNodeID)
        {
            canTxMsg.ID = 0x600 + uiNodeID;         //SDO request
            canTxMsg.MSGTYPE = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_STANDARD;
            canTxMsg.DATA[0] = 0x40;
            // Index 0x1018 is sent little-endian, so 0x18 then 0x10, and subindex 0x01 follows in
            // byte 3.
            canTxMsg.DATA[1] = 0x18;
            canTxMsg.DATA[2] = 0x10;
            canTxMsg.DATA[3] = 0x01;
            canTxMsg.DATA[4] = 0;
            canTxMsg.DATA[5] = 0;
            canTxMsg.DATA[6] = 0;
            canTxMsg.DATA[7] = 0;
            canTxMsg.LEN = 8;  //num bytes

            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Sends a 4-byte frame on 0x300 + node. The _Searching state sends it after the user
        /// confirms, then waits 5 s for the receiver to come back on NMEA 2000.
        /// </summary>
        private void CANopen_SetCANModeNMEA2000(uint uiNodeID)
        {
            // For node 5 the ID is 0x305. Only bytes 0-3 are sent because LEN is 4.
            canTxMsg.ID = 0x300 + uiNodeID;
            canTxMsg.MSGTYPE = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_STANDARD;
            canTxMsg.DATA[0] = 0x02;                //GenericCANMessages
            canTxMsg.DATA[1] = 0x48;                //H
            canTxMsg.DATA[2] = 0x45;                //E
            canTxMsg.DATA[3] = 0x4D;                //M
            canTxMsg.LEN = 4;  //num bytes

            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Broadcasts a J1939/NMEA 2000 request for address claims. Devices answer with claims that
        /// the read handler uses to fill lsNMEA2000DeviceList.
        /// </summary>
        private void WriteStandardBusQuery()
        {
            // Uses a local 3-byte frame instead of the shared canTxMsg, so this broadcast does not
            // disturb the shared buffer's contents.
            Peak.Can.Basic.TPCANMsg canTxMsg = new Peak.Can.Basic.TPCANMsg();
            canTxMsg.DATA               = new byte[3];

            // 0x18EAFF00 is priority 6, request PGN 0xEA00 to destination 0xFF (everyone), with
            // this tool's address as source. With m_uiAddress 3 the ID is 0x18EAFF03.
            canTxMsg.ID                 = 0x18EAFF00 + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE            = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.DATA[0]            = 0x00;
            // The requested PGN 0x00EE00 (address claim) is sent little-endian as 00 EE 00.
            canTxMsg.DATA[1]            = 0xEE;
            canTxMsg.DATA[2]            = 0x00;
            canTxMsg.LEN                = 3;  //num bytes

            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Opens a radio file transfer by announcing the image size to the receiver. The receiver's
        /// 0x1C reply with DATA[2] == 1 then moves the machine to _RadioTransferingFile. It does
        /// nothing if no radio image is loaded.
        /// </summary>
        private void WriteStartRadioFileTransferMessage(int iDeviceIndex)
        {
            if (abRadioUpgradeFile == null)
                return;

            // 0x18EF0000 + dest<<8 + src is priority 6 PGN 0xEF00 addressed to the device. With
            // device "128" and m_uiAddress 0 this gives 0x18EF8000.
            canTxMsg.ID                 = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE            = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            // Bytes 0-1 give message 0x001C with the 0x20 write flag in the high byte. DATA[2] 0
            // marks the start and 3 marks the end (see WriteEndRadioTransferMessage).
            canTxMsg.DATA[0]            = 0x1C;
            canTxMsg.DATA[1]            = 0x20;
            canTxMsg.DATA[2]            = 0;
            canTxMsg.DATA[3]            = 3;                                            //3 is for radio MCU
            // 32-bit length little-endian. A 70000-byte file (0x00011170) is sent as 70 11 01 00.
            // 4278190080 is 0xFF000000, the top-byte mask.
            canTxMsg.DATA[4]            = (byte)(abRadioUpgradeFile.Length & 255);      //file size
            canTxMsg.DATA[5]            = (byte)((abRadioUpgradeFile.Length & 0xFF00) >> 8);
            canTxMsg.DATA[6]            = (byte)((abRadioUpgradeFile.Length & 0xFF0000) >> 16);
            canTxMsg.DATA[7]            = (byte)((abRadioUpgradeFile.Length & 4278190080) >> 24);
            canTxMsg.LEN                = 8;

            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Closes a radio transfer. It has the same layout as the start message, with stage byte 3
        /// in DATA[2], and the receiver reports completion with a 0x1C reply carrying 3 and 3.
        /// </summary>
        private void WriteEndRadioTransferMessage(int iDeviceIndex)
        {
            if (abRadioUpgradeFile == null)
                return;

            canTxMsg.ID                 = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE            = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.DATA[0]            = 0x1C;
            canTxMsg.DATA[1]            = 0x20;
            // Stage 3 is the closing stage. The read handler treats a 0x1C reply with DATA[2] == 3
            // and DATA[3] == 3 as the radio being finished.
            canTxMsg.DATA[2]            = 0x03;
            canTxMsg.DATA[3]            = 3;                                            //3 is for radio MCU
            canTxMsg.DATA[4]            = (byte)(abRadioUpgradeFile.Length & 255);      //file size
            canTxMsg.DATA[5]            = (byte)((abRadioUpgradeFile.Length & 0xFF00) >> 8);
            canTxMsg.DATA[6]            = (byte)((abRadioUpgradeFile.Length & 0xFF0000) >> 16);
            canTxMsg.DATA[7]            = (byte)((abRadioUpgradeFile.Length & 4278190080) >> 24);
            canTxMsg.LEN                = 8;

            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Announces a controller file transfer to the receiver with the file length. The 0x1C
        /// reply decides whether _ControllerFileUpgrading begins or an error is raised.
        /// </summary>
        private void WriteStartFileTransferMessage(int iDeviceIndex)
        {
            if (abControllerUpgradeFile == null)
                return;

            canTxMsg.ID                 = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE            = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.DATA[0]            = 0x1C;
            canTxMsg.DATA[1]            = 0x20;
            canTxMsg.DATA[2]            = 0;
            // The MCU byte is the only difference from the radio start message.
            canTxMsg.DATA[3]            = 0;            //MCU 0 is for receiver
            canTxMsg.DATA[4]            = (byte)(abControllerUpgradeFile.Length & 255);      //file size
            canTxMsg.DATA[5]            = (byte)((abControllerUpgradeFile.Length & 0xFF00) >> 8);
            canTxMsg.DATA[6]            = (byte)((abControllerUpgradeFile.Length & 0xFF0000) >> 16);
            canTxMsg.DATA[7]            = (byte)((abControllerUpgradeFile.Length & 4278190080) >> 24);
            canTxMsg.LEN                = 8;
            
            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Sent from the _ControllerFileUpgrading state once bSendNextFileTransferPacket has no
        /// data left. The state then becomes _ControllerTransferComplete.
        /// </summary>
        private void WriteEndFileTransferMessage(int iDeviceIndex)
        {
            if (abControllerUpgradeFile == null)
                return;

            canTxMsg.ID = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.DATA[0] = 0x1C;
            canTxMsg.DATA[1] = 0x20;
            canTxMsg.DATA[2] = 0x03;
            canTxMsg.DATA[3] = 0;                                           //MCU 0 is for receiver
            canTxMsg.DATA[4] = (byte)(abControllerUpgradeFile.Length & 255);      //file size
            canTxMsg.DATA[5] = (byte)((abControllerUpgradeFile.Length & 0xFF00) >> 8);
            canTxMsg.DATA[6] = (byte)((abControllerUpgradeFile.Length & 0xFF0000) >> 16);
            canTxMsg.DATA[7] = (byte)((abControllerUpgradeFile.Length & 4278190080) >> 24);
            canTxMsg.LEN = 8;

            rxCANport.Write(ref canTxMsg);
        }


        /// <summary>
        /// Picks the lowest address from 0 upwards that no claimed device uses, so this tool does
        /// not share a source address with a device. With claims from "0", "1" and "5" it settles
        /// on 2.
        /// </summary>
        private void SelectSelfAddress()
        {
            //we don't want to use an address we already know
            m_uiAddress = 0;
            // After 254 steps without a free address the loop ends with m_uiAddress at 254,
            // whether or not that address is taken.
            for (int i = 0; i < 254; i++)          //arbitrary value
            {
                if (!lsNMEA2000DeviceList.Contains(m_uiAddress.ToString()))
                    break;

                m_uiAddress++;
            }
        }


        /// <summary>
        /// Sends a write (set) command. Short IDs fit in one 8-byte frame with up to 6 data bytes,
        /// and IDs of 0x8000 or more go through the multiframe sender with the write flag.
        /// </summary>
        public void WriteGenericMessage(eProprietaryCANMessageIDs eID, byte[] bData, int iDeviceIndex = 0)
        {
            canTxMsg.MSGTYPE = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;

            // 0x8000 separates single-frame IDs from multiframe ones. The enum keeps all
            // single-frame commands below it.
            if (eID < (ReceiverCANPort.eProprietaryCANMessageIDs)0x8000)
            {
                // Throws ArgumentOutOfRangeException if no NMEA 2000 device has been found,
                // because index 0 does not exist then.
                canTxMsg.ID         = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
                canTxMsg.DATA[0]    = (byte)((int)eID & 0x00FF);
                // 0x20 in the high ID byte flags a write. For canmode (0x30) the bytes are 30 20,
                // while a query for the same ID sends 30 00.
                canTxMsg.DATA[1]    = (byte)((((int)eID & 0xFF00) >> 8) | 0x20);

                // i keeps its value after the copy, so the zero-fill below starts just after the
                // last byte copied. A null bData leaves i at 0 and clears bytes 2-6.
                int i = 0;
                if(bData != null)
                    for( i = 0; i < bData.Length; i++ )
                        canTxMsg.DATA[2 + i] = bData[i];

                // Clears data bytes only up to index 6. DATA[7] is not written in this branch and
                // keeps whatever the shared frame held before.
                for (; i < 5; i++)
                    canTxMsg.DATA[2 + i] = 0;

                canTxMsg.LEN        = 8;

                rxCANport.Write(ref canTxMsg);
            }
            else
            {
                // For multiframe IDs the iDeviceIndex argument is not passed on, so
                // TransmitRawBytes always targets device 0. A null bData sends nothing, because
                // TransmitRawBytes swallows the exception from reading its length.
                TransmitRawBytes(bData, eID, true, 0);
            }

        }


        /// <summary>
        /// Sends a read request for a message ID. Short IDs go as a single frame with the write
        /// flag clear, and multiframe IDs go as a one-frame multiframe header whose payload is the
        /// requested ID.
        /// </summary>
        public void WriteGenericQueryMessage(eProprietaryCANMessageIDs eID, int iDeviceIndex = 0)
        {
            // The only exception caught is the ArgumentOutOfRangeException from an empty device
            // list, so queries made before any device is known are dropped without an error.
            try
            {
                canTxMsg.MSGTYPE            = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
                if (eID < (ReceiverCANPort.eProprietaryCANMessageIDs)0x8000)
                {
                    canTxMsg.ID                 = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
                    canTxMsg.DATA[0]            = (byte)((int)eID & 0x00FF);
                    canTxMsg.DATA[1]            = (byte)(((int)eID & 0xFF00) >> 8);
                    canTxMsg.DATA[2]            = 0;
                    canTxMsg.DATA[3]            = 0;
                }
                else
                {
                    // 0x19EF.... sets the J1939 data-page bit, giving PGN 0x1EF00. The read
                    // handler uses the same group to recognise multiframe replies.
                    canTxMsg.ID                 = 0x19EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
                    canTxMsg.DATA[0]            = 0x00;
                    // Byte 0 is the frame counter (0 for the first frame) and byte 1 the payload
                    // length. For version_name (0x8004) the frame is 00 02 04 80 00 00 00 00.
                    canTxMsg.DATA[1]            = 0x02;                                             //2 bytes for this message
                    canTxMsg.DATA[2]            = (byte)((int)eID & 0x00FF);
                    canTxMsg.DATA[3]            = (byte)(((int)eID & 0xFF00) >> 8);
                }

                // Bytes 4-7 are cleared on both paths, so no stale data from an earlier send
                // remains in the query.
                canTxMsg.DATA[4]                = 0;
                canTxMsg.DATA[5]                = 0;
                canTxMsg.DATA[6]                = 0;
                canTxMsg.DATA[7]                = 0;
                canTxMsg.LEN                    = 8;

                rxCANport.Write(ref canTxMsg);
            }
            catch (ArgumentOutOfRangeException)
            { }
        }


        /// <summary>
        /// Sends one 128-byte packet (or the remaining tail) of the radio image as a multiframe
        /// message with ID 0xA006, then advances the file position, packet count and sequence
        /// number. Returns false without sending once the whole file has gone, which the state
        /// machine takes as the end of the transfer.
        /// </summary>
        private bool bSendNextRadioFileTransferPacket(int iDeviceIndex)
        {
            //To 3 (XRF radio processor)

            if (abRadioUpgradeFile == null || iUpgradeFileIndex >= abRadioUpgradeFile.Length)
                return false;

            canTxMsg.MSGTYPE        = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.LEN            = 8;

            canTxMsg.ID             = 0x19EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            // c_iRadioTransmitPacketLength is 128, which fits in a byte. The byte type also limits
            // the trimmed tail below to 255.
            byte byDataBytesThisPackage     = (byte)c_iRadioTransmitPacketLength;
            byte byTransportProtocolCounter = 0;
            // With a 1000-byte file at index 896 only 104 bytes remain, so this packet carries 104
            // instead of 128.
            if (iUpgradeFileIndex + byDataBytesThisPackage > abRadioUpgradeFile.Length)      //make sure we don't go past the end of the file upgrade
                    byDataBytesThisPackage = (byte)(abRadioUpgradeFile.Length - iUpgradeFileIndex);

            canTxMsg.DATA[0]        = byTransportProtocolCounter++;             //we need to incriment this byte each packet we send
            // Length counts the two message-ID bytes as well, matching the "minus 2" applied on
            // reassembly. 128 data bytes give 130.
            canTxMsg.DATA[1]        = (byte)(byDataBytesThisPackage + 2);
            // Bytes 2-3 give message ID 0xA006 little-endian, the file-transfer-packet ID (0x8006)
            // with the 0x20 write flag set in its high byte.
            canTxMsg.DATA[2]        = 6;
            canTxMsg.DATA[3]        = 0xA0;

            //packet sequence number (this number does not rollover, unlike the transport protocol number)
            canTxMsg.DATA[4]        = (byte)(m_uiFileSequenceID & 0xFF);
            // Only the low 16 bits of m_uiFileSequenceID are sent, so sequence 300 goes as 2C 01.
            canTxMsg.DATA[5]        = (byte)((m_uiFileSequenceID & 0xFF00) >> 8);

            //prepare and send packet
            try
            {
                // The header frame has room for only 2 file bytes after the 6 header bytes. The
                // rest of the packet follows in 7-byte frames.
                for (int i = 0; i < 2; i++ )
                    canTxMsg.DATA[6 + i] = abRadioUpgradeFile[iUpgradeFileIndex++];
            }
            catch (IndexOutOfRangeException )
            { }
            rxCANport.Write(ref canTxMsg);


            //prepare and send 7 bytes per packet (always sending eight bytes per packet)
            for (int i = 0; i < (byDataBytesThisPackage - 2); i += 7)
            {
                // The loop sends ceil((n-2)/7) frames. For n = 128 that is 18 frames with counters
                // 1-18. For n = 104 it is 15 frames, and the last copy stops at the end of the
                // file through the caught exception.
                canTxMsg.DATA[0]        = byTransportProtocolCounter++;             //we need to incriment this byte each packet we send

                try
                {
                    for (int j = 0; j < 7; j++)
                        canTxMsg.DATA[1 + j] = abRadioUpgradeFile[iUpgradeFileIndex++];
                }
                catch (IndexOutOfRangeException)
                { }
                rxCANport.Write(ref canTxMsg);
            }

            // All three counters advance only after the whole packet has been written. The
            // receiver's 0xA006 reply then calls startNextQuery, which sends the next packet.
            iCurrentTxPacket++;
            m_uiFileSequenceID++;
            ResetRxTimeoutCount();                 //every time we send a packet we keep receiver from timing out
            return true;
        }


        /// <summary>
        /// Same framing as the radio sender, with 240-byte packets from the controller file. The
        /// _ControllerFileUpgrading state calls it once per acknowledgement or timeout.
        /// </summary>
        public bool bSendNextFileTransferPacket(int iDeviceIndex)
        {
            //To 0 (CAN receiver processor)

            if (abControllerUpgradeFile == null || iUpgradeFileIndex >= abControllerUpgradeFile.Length)
                return false;

            canTxMsg.MSGTYPE            = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.LEN                = 8;

            canTxMsg.ID                 = 0x19EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            // 240 fits in a byte, so the full-packet length byte is 242 (240 + 2).
            byte byDataBytesThisPackage     = (byte)c_iTransmitPacketLength;
            byte byTransportProtocolCounter = 0;
            if (iUpgradeFileIndex + byDataBytesThisPackage > abControllerUpgradeFile.Length)      //make sure we don't go past the end of the file upgrade
                byDataBytesThisPackage = (byte)(abControllerUpgradeFile.Length - iUpgradeFileIndex);

            canTxMsg.DATA[0]            = byTransportProtocolCounter++;             //we need to incriment this byte each packet we send
            canTxMsg.DATA[1]            = (byte)(byDataBytesThisPackage + 2);
            canTxMsg.DATA[2]            = 6;
            canTxMsg.DATA[3]            = 0xA0;

            //packet sequence number (this number does not rollover, unlike the transport protocol number)
            canTxMsg.DATA[4]            = (byte)(m_uiFileSequenceID & 0xFF);
            canTxMsg.DATA[5]            = (byte)((m_uiFileSequenceID & 0xFF00) >> 8);

            //prepare and send packet
            try
            {
                for (int i = 0; i < 2; i++)
                    canTxMsg.DATA[6 + i] = abControllerUpgradeFile[iUpgradeFileIndex++];
            }
            catch (IndexOutOfRangeException)
            { }
            rxCANport.Write(ref canTxMsg);


            //prepare and send 7 bytes per packet (always sending eight bytes per packet)
            for (int i = 0; i < (byDataBytesThisPackage - 2); i += 7)
            {
                canTxMsg.DATA[0] = byTransportProtocolCounter++;             //we need to incriment this byte each packet we send

                try
                {
                    for (int j = 0; j < 7; j++)
                        canTxMsg.DATA[1 + j] = abControllerUpgradeFile[iUpgradeFileIndex++];
                }
                catch (IndexOutOfRangeException)
                { }
                rxCANport.Write(ref canTxMsg);
            }

            iCurrentTxPacket++;
            m_uiFileSequenceID++;
            ResetRxTimeoutCount();                 //every time we send a packet we keep receiver from timing out
            return true;
        }


        /// <summary>
        /// Sends abData as one multiframe message: the header frame has the counter, length, 16-bit
        /// ID and 4 data bytes, and each following frame has the counter and 7 data bytes. For 10
        /// bytes the first frame carries 4, and a second frame carries 6 plus one zero pad.
        /// </summary>
        public void TransmitRawBytes(byte[] abData, eProprietaryCANMessageIDs eID,  bool bWrite = false, int iDeviceIndex = 0)
        {
            try
            {
                // Frame counter 0, 1, 2 ... A byte, so it would wrap after 256 frames.
                byte byPacketCounter       = 0;
                int iRawBytePosition       = 0;

                for (int i = 0; i < 8; i++)          //clear before sending data
                    canTxMsg.DATA[i] = 0;

                // Always addressed to lsNMEA2000DeviceList[iDeviceIndex]. An empty list throws
                // here, and the outer catch turns that into "send nothing".
                canTxMsg.ID                 = 0x19EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
                canTxMsg.MSGTYPE            = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
                canTxMsg.DATA[0]            = byPacketCounter++;
                // Cast to byte, so lengths above 255 are sent modulo 256. The configuration-file
                // path keeps chunks at 240 or fewer.
                canTxMsg.DATA[1]            = (byte)abData.Length;
                canTxMsg.DATA[2]            = (byte)((int)eID & 0x00FF);
                canTxMsg.DATA[3]            = (byte)(((int)eID & 0xFF00) >> 8);

                // Write flag, as in WriteGenericMessage. gnss_bootloader_message 0x8007 with the
                // flag becomes 0xA007.
                if (bWrite)
                    canTxMsg.DATA[3]        |= (byte)0x20;

                canTxMsg.LEN                = 8;


                //try/catch so we don't exceed bounds
                try
                {
                    // If abData has fewer than 4 bytes the copy stops at the first missing index
                    // and the rest of the frame stays zero, because it was cleared above.
                    canTxMsg.DATA[4]    = abData[iRawBytePosition++];
                    canTxMsg.DATA[5]    = abData[iRawBytePosition++];
                    canTxMsg.DATA[6]    = abData[iRawBytePosition++];
                    canTxMsg.DATA[7]    = abData[iRawBytePosition++];
                }
                catch (System.Exception)
                { }
                rxCANport.Write(ref canTxMsg);

                // Runs while the read position has not passed the end of the data. Each pass
                // clears the frame first, so a short last frame is zero-padded.
                while (iRawBytePosition <= abData.Length)
                {
                    for (int i = 0; i < 8; i++)          //clear before sending data
                        canTxMsg.DATA[i] = 0;

                    canTxMsg.DATA[0]                = byPacketCounter++;

                    //try/catch so we don't exceed bounds
                    try
                    {
                        canTxMsg.DATA[1]    = abData[iRawBytePosition++];
                        canTxMsg.DATA[2]    = abData[iRawBytePosition++];
                        canTxMsg.DATA[3]    = abData[iRawBytePosition++];
                        canTxMsg.DATA[4]    = abData[iRawBytePosition++];
                        canTxMsg.DATA[5]    = abData[iRawBytePosition++];
                        canTxMsg.DATA[6]    = abData[iRawBytePosition++];
                        canTxMsg.DATA[7]    = abData[iRawBytePosition++];
                    }
                    catch (System.Exception )
                    { }
                    rxCANport.Write(ref canTxMsg);
                }
            }
            catch (System.Exception )
            { }
        }


        /// <summary>
        /// Shortcut that sends bytes as gnss_bootloader_message_response (0xA007) without the write
        /// flag to device 0.
        /// </summary>
        public void TransmitRawBytes(byte[] abData)
        {
            TransmitRawBytes(abData, eProprietaryCANMessageIDs.gnss_bootloader_message_response, false, 0);
        }


        /// <summary>
        /// Encodes the string as ASCII before sending, so characters outside ASCII become '?'
        /// bytes.
        /// </summary>
        public void TransmitRawBytes(string sData)
        {
            TransmitRawBytes(Encoding.ASCII.GetBytes(sData));
        }


        /// <summary>
        /// ASCII form of the raw sender with a caller-chosen message ID and no write flag.
        /// </summary>
        public void TransmitRawBytes(string sData, ReceiverCANPort.eProprietaryCANMessageIDs eID)
        {
            TransmitRawBytes(Encoding.ASCII.GetBytes(sData), eID, false, 0);
        }


        /// <summary>
        /// Does anything only when no adapter is open. It initializes the adapter, starts the
        /// receive timeout and the 5 ms read poll, broadcasts an address-claim request and enters
        /// _Searching with a 2000 ms state timer. sPortName is used only in the failure message,
        /// and bAutoBaud is not read.
        /// </summary>
        public void FindReceiver(string sPortName, string sPortDescription, bool bAutoBaud, string sBaudRate)
        {
            if (rxCANport.GetDeviceType() == 0)
            {
                rxCANport.SetDeviceType(sPortDescription);
                rxCANport.SetSearchBaudRate(sBaudRate);
                // On failure the state becomes _Error and the timers are not started. rxTimeout is
                // disposed here as well as on the success path.
                if (rxCANport.Initialize() != (int)Peak.Can.Basic.TPCANStatus.PCAN_ERROR_OK)
                {
                    eReceiverStatus = eReceiverPort_Status._Error;
                    sErrorString    = Resources.FailedToInitialize + " " + sPortName;
                    rxTimeout.Dispose();
                    return;
                }

                // rxTimeout is replaced with a fresh 1000 ms timer rather than reset, so the
                // handler is attached once to the new instance. ResetRxTimeoutCount, from the base
                // class, restarts its count.
                rxTimeout.Dispose();
                rxTimeout           = new System.Timers.Timer(10*100);                      //rx port timeout time
                this.rxTimeout.Elapsed += new System.Timers.ElapsedEventHandler(this.rxTimeoutTimer_Elapsed);

                rxTimeout.Enabled   = true;
                ResetRxTimeoutCount();

                sMyPortDescription              = sPortDescription;

                rxReadTimer.Enabled             = true;

                // The first address-claim request goes out at once. The _Searching state repeats
                // it every tick until a device with 0x91 in its claim answers.
                WriteStandardBusQuery();

                eReceiverStatus = eReceiverPort_Status._Searching;
                // 20*100 = 2000 ms until the first state check.
                vResetStateTimer(20*100);
            }
        }


        //vResetStateTimer
        private void vResetStateTimer(int iInterval)
        {
            // Replaces the state timer with a new one of the given interval and starts it, which
            // also throws away any tick the old timer had pending. startNextQuery uses the same
            // replace pattern but leaves the new timer disabled.
            try
            {
                this.rxStateTimer.Dispose();
                rxStateTimer = new System.Timers.Timer(iInterval);
                this.rxStateTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.rxStateTimer_Elapsed);
                rxStateTimer.Enabled = true;
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }


        /// <summary>
        /// One step of the discovery and upgrade state machine. A non-null sender means the state
        /// timer expired (a timeout), and a null sender means startNextQuery called it because a
        /// reply arrived. Each case either repeats its query and re-arms a timer or moves to the
        /// next state.
        /// </summary>
        private void rxStateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            //this timer controls the flow of machine states for Rx finding and configuration
            //All calls to WriteGenericQueryMessage should be made from within this function
            switch (eReceiverStatus)
            {
                // Terminal states stop the state timer and the receive timeout and drop any
                // upgrade images. As a result a later 0x1C reply finds neither file and is
                // ignored.
                case eReceiverPort_Status._Idle:
                case eReceiverPort_Status._Done:
                case eReceiverPort_Status._Error:
                case eReceiverPort_Status._ReceiverNotFound:
                    rxStateTimer.Enabled        = false;
                    rxTimeout.Dispose();

                    if (abControllerUpgradeFile != null)
                        abControllerUpgradeFile = null;

                    if (abRadioUpgradeFile != null)
                        abRadioUpgradeFile      = null;
                    
                    return;
                // _Searching: until a device with 0x91 in its claim appears the claim request is
                // repeated. CANopen nodes seen meanwhile lead either to a vendor-ID probe or, once
                // a node is identified, to a prompt to switch it to NMEA 2000.
                case eReceiverPort_Status._Searching:
                    if (lsNMEA2000DeviceList.Count == 0)
                    {
                        WriteStandardBusQuery();

                        // The state timer is paused across this block because the vendor-ID burst
                        // and the modal prompt can take longer than the timer interval.
                        if(lsCANopenDeviceList.Count > 0)
                        {
                            rxStateTimer.Enabled    = false;

                            // First pass: every known node is asked for its vendor ID. A later
                            // tick, once the read handler has matched one, takes the prompt
                            // branch.
                            if (uiHGNSSCANopenNodeID == 0)
                            {
                                //find out who our DORMETRA CANopen node is by asking all nodes for their Motor PIC Vendor ID

                                foreach (String sNodeID in lsCANopenDeviceList)
                                {
                                    // The list holds decimal strings, so "5" here addresses SDO
                                    // request ID 0x605.
                                    uint uiNodeID = uint.Parse(sNodeID);
                                    CANopen_SendQuery_VendorID(uiNodeID);
                                }
                            }
                            else
                            {
                                //prompt to enable nmea2000 and let user know they need to cycle power
                                bool bTimerEnabled = rxTimeout.Enabled;
                                // The receive timeout is paused while the dialog waits for the
                                // user, and its previous enabled state is restored afterwards.
                                rxTimeout.Enabled       = false;
                                bUserPromptOpen         = true;

                                // Modal dialog on the timer thread. No further state ticks run
                                // while it is open because the state timer is disabled.
                                if (MessageBox.Show(Resources.FoundCANopenRx1 + " " + uiHGNSSCANopenNodeID.ToString()
                                        + "\r\n\r\n" + Resources.FoundCANopenRx2 + "\r\n\r\n" + Resources.FoundCANopenRx3 + "\r\n\r\n" + Resources.FoundCANopenRx4 + "\r\n\r\n",
                                    GetType().Assembly.GetName().Name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    // This runs only on "Yes". The lists are then cleared so the
                                    // search starts again on NMEA 2000.
                                    CANopen_SetCANModeNMEA2000(uiHGNSSCANopenNodeID);

                                    //give time for rx to cycle power and come up again in NMEA2000
                                    Thread.Sleep(5000);

                                    //Reset control and start looking for NMEA2000 devices
                                    lsCANopenDeviceList.Clear();
                                    // The 5 s sleep would otherwise count toward the receive
                                    // timeout.
                                    ResetRxTimeoutCount();
                                }
                                else
                                {
                                    // Declining leaves the receiver in CANopen mode, which this
                                    // class does not talk to, so discovery ends in _Error.
                                    sErrorString = Resources.CANopenReceiver;
                                    eReceiverStatus = eReceiverPort_Status._Error;
                                }

                                bUserPromptOpen = false;

                                // A Disconnect requested while the prompt was open is finished
                                // here. Clearing the node ID first stops Disconnect from deferring
                                // again.
                                if (bDisconnectAfterPrompt)
                                {
                                    uiHGNSSCANopenNodeID = 0;
                                    Disconnect();
                                    return;
                                }

                                // Only reached when no disconnect was requested.
                                rxTimeout.Enabled       = bTimerEnabled;
                            }

                            rxStateTimer.Enabled    = true;
                        }
                    }
                    else
                    {
                        // A device is known: this tool picks its own free address and asks the
                        // device for its software version (0x05).
                        eReceiverStatus         = eReceiverPort_Status._CheckingReceiverType;
                        // Must run before the query so the query already carries the new source
                        // address.
                        SelectSelfAddress();
                        // The 0x05 reply fills sControllerVersion and calls startNextQuery, so the
                        // next step runs without waiting out the 1000 ms timer.
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.version_num, 0);
                        vResetStateTimer(10 * 100);
                    }
                    break;
                // _CheckingReceiverType: waits for the 0x05 version reply, then asks for the
                // application slots (0x17) and the receiver type (0x21).
                case eReceiverPort_Status._CheckingReceiverType:

                    //query for app type if controller name found
                    if (sControllerVersion.Length > 0)
                    {
                        // The state changes before the queries are sent, so a quick 0x21 reply
                        // calling startNextQuery already finds _CheckingApplicationType.
                        eReceiverStatus = eReceiverPort_Status._CheckingApplicationType;
                        rxStateTimer.Enabled    = false;
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.app, 0);
                        // 500 ms pause between two queries. The state timer is disabled meanwhile,
                        // so no timeout tick runs during the sleeps.
                        System.Threading.Thread.Sleep(c_iThreadSleep);
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.rxtype, 0);
                        System.Threading.Thread.Sleep(c_iThreadSleep);
                    }
                    else
                    {
                        //send another query for major re-working situations
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.version_num, 0);
                    }
                    vResetStateTimer(10*100);
                    break;
                // _CheckingApplicationType: repeats the 0x17/0x21 queries until an in-use app name
                // has been stored, then asks for the extended job list (0x800A), which carries the
                // receiver version.
                case eReceiverPort_Status._CheckingApplicationType:            //we have some information on the reciever
                    // GetAppName never returns an empty string, so any 0x17 reply ends this wait,
                    // including one that maps to "Unknown".
                    if (sReceiverAppName_InUse.Length == 0)
                    {
                        rxStateTimer.Enabled = false;
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.app, 0);
                        System.Threading.Thread.Sleep(c_iThreadSleep);
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.rxtype, 0);
                        System.Threading.Thread.Sleep(c_iThreadSleep);
                    }
                    else
                    {
                        //start to ask for the version number
                        eReceiverStatus         = eReceiverPort_Status._CheckingApplicationVersion;
                        rxStateTimer.Enabled    = false;
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.extended_ji, 0);
                        System.Threading.Thread.Sleep(c_iThreadSleep);
                    }
                    vResetStateTimer(10*100);
                    break;
                case eReceiverPort_Status._CheckingApplicationVersion:
                    //we have only some information on the reciever
                    if ((sReceiverVersion.Length == 0) && (sReceiverAppName_InUse != GetAppName(0)))
                    {
                        // Re-queried until a version has been parsed, unless the in-use app is id
                        // 0 ("Unknown"). In that case no version is expected and the machine goes
                        // on to sysver.
                        rxStateTimer.Enabled = false;
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.extended_ji, 0);      //extended job list info
                        System.Threading.Thread.Sleep(c_iThreadSleep);
                    }
                    else
                    {
                        eReceiverStatus         = eReceiverPort_Status._CheckingSysver;
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.sysver, 0);
                    }
                    vResetStateTimer(10*100);
                    break;
                // _CheckingSysver: keeps asking until the 0x20 reply replaces -1. After that it
                // asks for the controller product name (0x8004).
                case eReceiverPort_Status._CheckingSysver:
                    if (iReceiverSysver == -1)
                    {
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.sysver, 0);      //sysver
                        vResetStateTimer(10*100);
                    }
                    else
                    {
                        eReceiverStatus         = eReceiverPort_Status._CheckingController;
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.version_name, 0);       //CM name
                        vResetStateTimer(10*100);
                    }
                    break;
                // _CheckingController: entered with a timer tick only when the name reply is late.
                // It retries with a 0x05 query and gives up after 10 timeouts. Entered with a null
                // sender it means a reply arrived, and the controller name decides whether the
                // radio checks follow.
                case eReceiverPort_Status._CheckingController:
                    // A timer tick here counts as a timeout. A reply arriving calls this handler
                    // with a null sender through startNextQuery.
                    if (sender != null)
                    {
                        if (++iControllerRetryCount >= 10)
                        {
                            eReceiverStatus = eReceiverPort_Status._Error;
                            sErrorString    = Resources.FailedToGetControllerInfo;
                        }
                        else
                        {
                            WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.version_num, 0);
                            vResetStateTimer(10 * 100);
                        }
                        return;
                    }

                    // Only controllers whose name starts with this prefix carry a radio. They go
                    // through the four radio query states, and any other controller ends discovery
                    // at _Done.
                    if (sControllerName.StartsWith("VA320"))
                    {
                        eReceiverStatus = eReceiverPort_Status._CheckingRadioVersion;
                        vResetStateTimer(100);
                    }
                    else
                    {
                        eReceiverStatus = eReceiverPort_Status._Done;
                    }
                    break;
                // _ActivateControllerUpgrade waits for the 0x1C reply to the start-of-transfer
                // message. If the 7500 ms timer from StartUpgrade expires first, the upgrade
                // fails.
                case eReceiverPort_Status._ActivateControllerUpgrade:
                    if (sender != null)
                    {
                        eReceiverStatus = eReceiverPort_Status._Error;
                        sErrorString    = Resources.FailedToStartDownload;
                    }
                    break;
                // _ControllerFileUpgrading sends one packet per pass. Passes come from each 0xA006
                // success reply (through startNextQuery) or from this 5000 ms timer when no reply
                // comes.
                case eReceiverPort_Status._ControllerFileUpgrading:
                    if (abControllerUpgradeFile == null)             //this likely means that we're trying to upgrade the loader and see this messages
                        return;

                    // The timer is re-armed before sending, so a missing acknowledgement still
                    // leads to another pass, and the next packet, after 5000 ms.
                    vResetStateTimer(50 * 100);          //8 chars at 19200 is a long time at 115200 baud standard transfers with no buffer time
                    if (!bSendNextFileTransferPacket(0))
                    {
                        // Forces the progress numerator to the total so GetPercentComplete shows
                        // 100% after the last packet.
                        iCurrentTxPacket = GetTotalUpgradeTransmitPackets();

                        WriteEndFileTransferMessage(0);
                        eReceiverStatus = eReceiverPort_Status._ControllerTransferComplete;
                    }
                    break;
                // Runs when the receiver re-announces itself after the transfer: a repeated
                // address claim calls startNextQuery in this state. Clearing sControllerVersion
                // and the retry count makes the controller checks start fresh.
                case eReceiverPort_Status._ControllerTransferComplete:

                    if (abControllerUpgradeFile == null)             //this likely means that we're trying to upgrade the loader and see this messages
                        return;

                    // The state moves to _CheckingController before the query, so the 0x05 reply's
                    // startNextQuery reaches the controller-name decision.
                    eReceiverStatus = eReceiverPort_Status._CheckingController;
                    WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.version_num, 0);
                    iControllerRetryCount = 0;
                    sControllerVersion = "";
                    ClearUpgradeStrings();
                    vResetStateTimer(10 * 100);
                    break;
                // Each pass sends the next radio packet. This branch does not re-arm the state
                // timer, so progress depends on 0xA006 replies calling startNextQuery.
                case eReceiverPort_Status._RadioTransferingFile:
                    if (abRadioUpgradeFile == null)             //this likely means that we're trying to upgrade the loader and see this messages
                        return;

                    // After the last packet the end message is sent. The radio fields are then
                    // cleared so that, once the receiver reports the radio done, the
                    // _CheckingRadio* states query everything again.
                    if (!bSendNextRadioFileTransferPacket(0))
                    {
                        iCurrentTxPacket = GetTotalUpgradeTransmitPackets();

                        WriteEndRadioTransferMessage(0);
                        eReceiverStatus = eReceiverPort_Status._RadioPerformingUpgrade;
                        InitializeRadioVariables();
                    }
                    break;
                // _CheckingRadioVersion: queries the radio version every 250 ms until the 0x8060
                // reply fills sUHFradioVersion. Once set, the next state follows 100 ms later.
                case eReceiverPort_Status._CheckingRadioVersion:
                    if (sUHFradioVersion == "")
                    {
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_VersionString);
                        vResetStateTimer(250);
                        // The query is sent and the timer re-armed before the retry check. Once
                        // the shared counter exceeds 5 the state jumps to _Done, and the next tick
                        // stops the timer.
                        if (++iRadioRetryCount > 5)
                        {
                            eReceiverStatus = eReceiverPort_Status._Done;       //just step away since we can't get the radio info
                            return;
                        }
                    }
                    else
                    {
                        eReceiverStatus = eReceiverPort_Status._CheckingRadioSerialNumber;
                        vResetStateTimer(100);
                    }
                    break;
                // _CheckingRadioSerialNumber: same pattern, waiting for the 0x8061 reply. Retries
                // already used by the version step count toward the same limit.
                case eReceiverPort_Status._CheckingRadioSerialNumber:
                    if (sUHFradioSerialNumber == "")
                    {
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_SerialNumber);
                        vResetStateTimer(250);
                        if (++iRadioRetryCount > 5)
                        {
                            eReceiverStatus = eReceiverPort_Status._Done;       //just step away since we can't get the radio info
                            return;
                        }
                    }
                    else
                    {
                        eReceiverStatus = eReceiverPort_Status._CheckingRadioFrequency;
                        vResetStateTimer(100);
                    }
                    break;
                // _CheckingRadioFrequency: same pattern, waiting for the 0x64 reply to set a
                // non-zero frequency.
                case eReceiverPort_Status._CheckingRadioFrequency:
                    // A radio that reports exactly 0 Hz cannot be told apart from "no reply" here.
                    if (dUHFradioFrequency == 0)
                    {
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Frequency);
                        vResetStateTimer(250);
                        if (++iRadioRetryCount > 5)
                        {
                            eReceiverStatus = eReceiverPort_Status._Done;       //just step away since we can't get the radio info
                            return;
                        }
                    }
                    else
                    {
                        eReceiverStatus = eReceiverPort_Status._CheckingRadioMode;
                        vResetStateTimer(100);
                    }
                    break;
                // _CheckingRadioMode: same pattern, waiting for the 0x62 reply to replace -1.
                case eReceiverPort_Status._CheckingRadioMode:
                    if (iUHFradioMode == -1)
                    {
                        WriteGenericQueryMessage(ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Mode);
                        vResetStateTimer(250);
                        if (++iRadioRetryCount > 5)
                        {
                            eReceiverStatus = eReceiverPort_Status._Done;       //just step away since we can't get the radio info
                            return;
                        }
                    }
                    else
                    {
                        // Success resets the shared radio retry counter. A later radio check after
                        // an upgrade then starts with its full allowance.
                        eReceiverStatus = eReceiverPort_Status._Done;           //radio query complete
                        iRadioRetryCount = 0;
                        vResetStateTimer(100);
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Adds one frame to lbMultiFrameMessage and returns true once the announced payload length
        /// is reached. A header frame with length byte 12 expects 10 bytes: it adds 4, the next
        /// frame adds 7, and at 11 collected bytes the method returns true. The caller clears the
        /// list after handling the message.
        /// </summary>
        private bool bPackMultiframeMessage(Peak.Can.Basic.TPCANMsg canMsg)
        {
            //"packs" messages into multiframe messages
            //returns true if a multipack message is complete and ready to process

            if (lbMultiFrameMessage.Count == 0)
            {
                lbMultiFrameMessage.Clear();
                // The length byte includes the two message-ID bytes, so 2 is subtracted.
                iMultiframe_ExpectedBytes = canMsg.DATA[1] - 2;
                // Little-endian ID: bytes 04 80 give 0x8004.
                iMultiFrame_MessageID = canMsg.DATA[2] + (canMsg.DATA[3] << 8);

                // The header frame carries 4 payload bytes after the counter, length and ID.
                lbMultiFrameMessage.Add(canMsg.DATA[4]);
                lbMultiFrameMessage.Add(canMsg.DATA[5]);
                lbMultiFrameMessage.Add(canMsg.DATA[6]);
                lbMultiFrameMessage.Add(canMsg.DATA[7]);
            }
            else
            {
                // Continuation frames carry 7 payload bytes after the frame counter. The counter
                // is not checked, so a lost frame shifts later bytes rather than being detected.
                lbMultiFrameMessage.Add(canMsg.DATA[1]);
                lbMultiFrameMessage.Add(canMsg.DATA[2]);
                lbMultiFrameMessage.Add(canMsg.DATA[3]);
                lbMultiFrameMessage.Add(canMsg.DATA[4]);
                lbMultiFrameMessage.Add(canMsg.DATA[5]);
                lbMultiFrameMessage.Add(canMsg.DATA[6]);
                lbMultiFrameMessage.Add(canMsg.DATA[7]);
            }

            // Whole frames are appended, so the list can end up longer than expected with padding
            // bytes at its end. The string parsers stop at non-printable bytes.
            if (lbMultiFrameMessage.Count >= iMultiframe_ExpectedBytes)
                return true;

            return false;
        }


        /// <summary>
        /// Thin wrapper with the same result as bPackMultiframeMessage. Like it, it changes the
        /// reassembly buffer on every call.
        /// </summary>
        private bool bCheckMultiFrameReply(Peak.Can.Basic.TPCANMsg canMsg)
        {
            //"packs" messages into multiframe messages
            //returns true if a multipack message is complete and ready to process

            if (bPackMultiframeMessage(canMsg))
                return true;

            return false;
        }


        /// <summary>
        /// Makes the state machine take its next step at once, in response to a reply, rather than
        /// waiting for the timer. It runs on the read timer's thread.
        /// </summary>
        private void startNextQuery()
        {
            rxStateTimer.Dispose();
            rxStateTimer = new System.Timers.Timer(5 * 100);      //responses to a query are should not take more than a few ms, we'll wait 500ms
            this.rxStateTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.rxStateTimer_Elapsed);
            // The replacement is left disabled. A state that wants a timeout re-arms it through
            // vResetStateTimer, and one that does not (such as _RadioTransferingFile) stays driven
            // by replies only.
            rxStateTimer.Enabled = false;
            // A null sender tells the state machine this call is a reply, not a timeout.
            rxStateTimer_Elapsed(null, null);
        }


        /// <summary>
        /// Drains every queued frame from the adapter. Extended frames are sorted by PGN and
        /// destination into address claims, multiframe replies and single-frame generic replies,
        /// and standard frames are treated as CANopen traffic. Parsed values go into the shared
        /// fields the state machine polls.
        /// </summary>
        private void rxReadTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Disabled while draining so a 5 ms tick cannot start a second drain on another thread
            // part-way through this one.
            rxReadTimer.Enabled = false;
            Peak.Can.Basic.TPCANMsg canMsg;
            int iStatus;
            do
            {
                // A non-OK status or LEN of 0 skips the frame. The do-while condition below
                // decides whether reading continues.
                iStatus = rxCANport.Read(out canMsg);
                if (iStatus == (int)Peak.Can.Basic.TPCANStatus.PCAN_ERROR_OK && canMsg.LEN > 0)
                {
                    if (canMsg.MSGTYPE == Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED)
                    {
                        // Masks bits 8-24 of the 29-bit ID: the data-page bit, PDU format and PDU
                        // specific (destination) byte. A frame with ID 0x18EE0380 gives 0xEE03, an
                        // address claim to address 3.
                        uint uiSource        = (canMsg.ID & 0x1FFFF00) >> 8;
    
                        // The low byte of the ID is the sender's address.
                        uint uiSourceAddress = canMsg.ID & 0xFF;

                        // Address claims either aimed at this tool or broadcast to 0xFF.
                        if (uiSource == 0xEE00 + m_uiAddress  ||  uiSource == 0xEEFF)
                        {
                            //all DORMETRA CAN devices use extended ID for NMEA addess claims

                            if (canMsg.DATA[5] == 145)     //device is a DORMETRA device (0x91)
                            {
                                // Addresses are stored as decimal strings, so a claim from 0x80 is
                                // stored as "128". The first claim from an address only registers
                                // the device. A repeated claim is read as the device announcing
                                // itself again.
                                if (!lsNMEA2000DeviceList.Contains(uiSourceAddress.ToString()))
                                    lsNMEA2000DeviceList.Add(uiSourceAddress.ToString());
                                else if (eReceiverStatus == eReceiverPort_Status._ControllerTransferComplete)
                                {
                                    // A repeated claim after a controller transfer moves the
                                    // machine to the post-upgrade controller checks.
                                    startNextQuery();
                                }
                                else if (eReceiverStatus == eReceiverPort_Status._RightARMactive && !raProgrammer.Active)
                                {
                                    // Once the RightARM programmer has finished, a repeated claim
                                    // sends discovery back to the receiver-type step so the new
                                    // firmware's details are read again.
                                    eReceiverStatus = eReceiverPort_Status._CheckingReceiverType;
                                    startNextQuery();
                                }
                            }
                        }
                        else if (uiSource == 0x1EF00 + m_uiAddress || uiSource == 0x1EFFF)
                        {
                            //multiframe reply

                            if (bPackMultiframeMessage(canMsg))
                            {
                                // Complete multiframe messages are dispatched on the ID from their
                                // header frame. Frames of an incomplete message only accumulate.
                                switch (iMultiFrame_MessageID)
                                {
                                    case 0x8004:            //controller product name
                                        // Encoding.ASCII turns bytes above 0x7F into '?', so
                                        // trailing 0xFF padding arrives as '?'. That is why '?' is
                                        // trimmed as well as (char)255.
                                        sControllerName = System.Text.Encoding.ASCII.GetString(lbMultiFrameMessage.ToArray());
                                        // This name is what StartUpgrade compares with the upgrade
                                        // file's family and what _CheckingController uses to
                                        // decide on the radio checks.
                                        sControllerName = sControllerName.TrimEnd((char)255, (char)63);   //63='?'
                                        startNextQuery();
                                        break;

                                    case 0x8006:            //file transfer packet
                                    case 0xA006:            //file transfer packet write response
                                        // Byte 4 of the frame that completed the message holds the
                                        // result. 0 lets startNextQuery send the next packet, and
                                        // 1, 2 and other values end the transfer with their own
                                        // error.
                                        if (canMsg.DATA[4] == 0)        //success
                                            startNextQuery();
                                        else if (canMsg.DATA[4] == 1)   //save data failure
                                        {
                                            eReceiverStatus = eReceiverPort_Status._Error;
                                            sErrorString = Resources.DataSaveError;
                                        }
                                        else if (canMsg.DATA[4] == 2)   //Sequence packet received out of sequence
                                        {
                                            eReceiverStatus = eReceiverPort_Status._Error;
                                            sErrorString = Resources.OutOfSequenceError;
                                        }
                                        else                            //undefined error
                                        {
                                            eReceiverStatus = eReceiverPort_Status._Error;
                                            sErrorString = Resources.UndefinedTransferError;
                                        }
                                        break;

                                    case 0x800A:            //extended job list info, receiver version
                                        // Extended job list reply: the version text starts 7 bytes
                                        // into the payload.
                                        using (BinaryReader brTempVert = new BinaryReader(new MemoryStream(lbMultiFrameMessage.ToArray(), false)))
                                        {
                                            // Skips the first 7 payload bytes.
                                            brTempVert.BaseStream.Seek(7, SeekOrigin.Begin);
                                            sReceiverVersion = "";
                                            try
                                            {
                                                // Reads printable characters from '!' to 'z' and
                                                // stops at the first other byte. PeekChar returns -1
                                                // at the end of the stream, which also stops the
                                                // loop.
                                                while (brTempVert.PeekChar() >= (int)'!' && brTempVert.PeekChar() <= (int)'z')
                                                    sReceiverVersion += brTempVert.ReadChar();
                                            }
                                            catch (System.Exception )
                                            { }
                                        }
                                        break;

                                    case 0xA007:            //GNSS bootloader message response
                                        // Only 4-byte replies are forwarded, and only while
                                        // RightARM programming is active. A reply whose last three
                                        // bytes are all 0xFF is dropped.
                                        if (lbMultiFrameMessage.Count != 4
                                            || (lbMultiFrameMessage[3] == 255 && lbMultiFrameMessage[2] == 255 && lbMultiFrameMessage[1] == 255)
                                            || eReceiverStatus != eReceiverPort_Status._RightARMactive)
                                            break;

                                        // Wraps the reply as a RightARM command frame so the
                                        // programmer can parse it with the same path it uses for
                                        // its own serial input.
                                        RightARM.Command rightARM_Reply = new RightARM.Command();

                                        rightARM_Reply.abData = new byte[1];

                                        rightARM_Reply.msgHeader.bStartChar = 2;
                                        rightARM_Reply.msgHeader.byDum = 0;
                                        rightARM_Reply.msgHeader.wDummy = 0;

                                        // Set to 17 before the checksum step, in which
                                        // raProgrammer builds the byte image.
                                        rightARM_Reply.msgHeader.wMsgSize = 17;

                                        rightARM_Reply.msgHeader.wMsgSeqNumber = 0;

                                        rightARM_Reply.cmdHeader.bId = lbMultiFrameMessage[0];
                                        rightARM_Reply.cmdHeader.bUndefine = lbMultiFrameMessage[1];
                                        rightARM_Reply.cmdHeader.wStatus = (ushort)(lbMultiFrameMessage[2] + (lbMultiFrameMessage[3] << 8));

                                        rightARM_Reply.abData[0] = 0x3;

                                        // The bytes are fed one at a time, as they would come from
                                        // a serial stream. The false argument is passed unchanged
                                        // to raProgrammer.Process.
                                        byte[] replyMessage = raProgrammer.computeChecksumAndGetBytes(rightARM_Reply);

                                        foreach (byte b in replyMessage)
                                            raProgrammer.Process(b, false);
                                        break;

                                    case 0x8060:            //Get UHF Radio Version response
                                        using (BinaryReader brTemp = new BinaryReader(new MemoryStream(lbMultiFrameMessage.ToArray(), false)))
                                        {
                                            // The radio version is stored with a fixed text
                                            // prefix, so it is never empty once this reply has
                                            // been parsed, and that ends the version retries.
                                            sUHFradioVersion = "P400 ";
                                            try
                                            {
                                                while (brTemp.PeekChar() >= (int)'!' && brTemp.PeekChar() <= (int)'z')
                                                    sUHFradioVersion += brTemp.ReadChar();
                                            }
                                            catch (System.Exception )
                                            { }
                                        }
                                        break;

                                    case 0x8061:            //Get UHF Radio SerialNumber response
                                        // Same printable-character scan as the version, with no
                                        // prefix. A reply that starts with a non-printable byte
                                        // leaves the serial empty, and the serial-number query is
                                        // then retried.
                                        using (BinaryReader brTemp2 = new BinaryReader(new MemoryStream(lbMultiFrameMessage.ToArray(), false)))
                                        {
                                            sUHFradioSerialNumber = "";
                                            try
                                            {
                                                while (brTemp2.PeekChar() >= (int)'!' && brTemp2.PeekChar() <= (int)'z')
                                                    sUHFradioSerialNumber += brTemp2.ReadChar();
                                            }
                                            catch (System.Exception )
                                            { }
                                        }
                                        break;
                                    default:
                                        break;
                                }

                                // Clearing the buffer makes the next multiframe frame count as a
                                // header. This happens for every completed message, including IDs
                                // with no parser.
                                lbMultiFrameMessage.Clear();
                            }

                        }
                        else if (uiSource == 0xEF00 + m_uiAddress || uiSource == 0xEFFF)         //generic reply
                        {
                            // Single-frame replies start with the 16-bit message ID little-endian.
                            // The write flag (0x20) is part of the high byte here, so flagged
                            // replies do not match these cases.
                            int iReplyMessageID = canMsg.DATA[0] + (canMsg.DATA[1] << 8);

                            switch (iReplyMessageID)
                            {
                                // Reset replies are accepted without action.
                                case 0x06:
                                    break;

                                case 0x05:              //receve s/w version, variant and boot version
                                    sControllerVersion      = (canMsg.DATA[2] + "." + canMsg.DATA[3] + "." + canMsg.DATA[4] + "." + canMsg.DATA[5]);
                                    sControllerBootVersion  = (canMsg.DATA[6] + "." + canMsg.DATA[7]);
                                    startNextQuery();
                                    break;

                                case 0x1C:
                                    // Which upgrade the reply belongs to follows from which image
                                    // is loaded. The controller image is checked first.
                                    if (abControllerUpgradeFile != null)    //controller file
                                    {
                                        // DATA[2] 1 accepts the transfer, and the first packet is
                                        // sent at once through startNextQuery. Any other value
                                        // ends the upgrade and appends the code to the error text.
                                        if (canMsg.DATA[2] == 1)
                                        {
                                            eReceiverStatus = eReceiverPort_Status._ControllerFileUpgrading;
                                            startNextQuery();
                                        }
                                        else
                                        {
                                            eReceiverStatus = eReceiverPort_Status._Error;
                                            sErrorString = Resources.FileTransferCouldNotTransfer + " " + canMsg.DATA[2];
                                        }
                                    }
                                    else if (abRadioUpgradeFile != null)    //radio file
                                    {
                                        // The radio uses the same accept code 1 and moves to
                                        // packet sending.
                                        if (canMsg.DATA[2] == 1)
                                        {
                                            eReceiverStatus = eReceiverPort_Status._RadioTransferingFile;
                                            startNextQuery();
                                        }
                                        else if (canMsg.DATA[2] == 3 && canMsg.DATA[3] == 3)   //radio is done
                                        {
                                            // A reply with 3 and 3 echoes the end-transfer
                                            // message. The radio fields are cleared so the four
                                            // _CheckingRadio* states read the upgraded radio from
                                            // scratch.
                                            ClearUpgradeStrings();
                                            InitializeRadioVariables();
                                            eReceiverStatus = eReceiverPort_Status._CheckingRadioVersion;
                                            startNextQuery();
                                        }
                                        else
                                        {
                                            eReceiverStatus = eReceiverPort_Status._Error;
                                            sErrorString = Resources.FileTransferCouldNotTransfer + " " + canMsg.DATA[2];
                                        }
                                    }
                                    break;
                                case 0x17:
                                    // Bytes 2 and 3 are app ids for the in-use and the other slot,
                                    // and byte 4 is the slot number in use. StartUpgrade uses
                                    // these when no slot is given.
                                    sReceiverAppName_InUse  = GetAppName(canMsg.DATA[2]);
                                    sReceiverAppName_Other  = GetAppName(canMsg.DATA[3]);
                                    iReceiverAppSlot_InUse  = canMsg.DATA[4];
                                    break;

                                case 0x21:
                                    // Four bytes taken as characters. Any zero byte makes the
                                    // whole type "Unknown".
                                    sReceiverType           = Convert.ToChar(canMsg.DATA[2]) + "" + Convert.ToChar(canMsg.DATA[3]) + "" + Convert.ToChar(canMsg.DATA[4]) + "" + Convert.ToChar(canMsg.DATA[5]);

                                    if (canMsg.DATA[2] == 0 || canMsg.DATA[3] == 0 || canMsg.DATA[4] == 0 || canMsg.DATA[5] == 0)
                                        sReceiverType       = "Unknown";
                                    startNextQuery();
                                    break;

                                case 0x1F:
                                    // Version as characters: '3' '0' 'A' FF FF FF gives "3.0A".
                                    // 0xFF marks an unused position in bytes 4-7.
                                    sReceiverVersion        = Convert.ToChar(canMsg.DATA[2]).ToString();
                                    sReceiverVersion       += "."; 
                                    sReceiverVersion       += Convert.ToChar(canMsg.DATA[3]).ToString();

                                    if (canMsg.DATA[4] != 255)
                                        sReceiverVersion    += Convert.ToChar(canMsg.DATA[4]).ToString();

                                    if (canMsg.DATA[5] != 255)
                                        sReceiverVersion    += Convert.ToChar(canMsg.DATA[5]).ToString();

                                    if (canMsg.DATA[6] != 255)
                                        sReceiverVersion    += Convert.ToChar(canMsg.DATA[6]).ToString();

                                    if (canMsg.DATA[7] != 255)
                                        sReceiverVersion    += Convert.ToChar(canMsg.DATA[7]).ToString();

                                    startNextQuery();
                                    break;

                                case 0x20:      //sysver
                                    // Any value from 0 to 255 ends the -1 wait in _CheckingSysver.
                                    // The value is later passed to the bootloader check in
                                    // StartUpgrade.
                                    iReceiverSysver = canMsg.DATA[2];

                                    startNextQuery();
                                    break;

                                //Any of these messages can be a 'NACK' message from the server, they should be checked for confirm ACK/NACK
                                case 0x18:
                                // Replies to these IDs are accepted without any ACK/NACK check.
                                case 0x19:
                                case 0x1A:
                                case 0x1B:
                                case 0x1D:
                                case 0x63:
                                    break;

                                case 0x1E:   //controllerboot message response
                        
                                    // A bootloader reply, handled only while RightARM programming
                                    // is active. It is wrapped and fed into the programmer exactly
                                    // like the multiframe 0xA007 reply, but taken from bytes 2-5
                                    // of this single frame.
                                    if (eReceiverStatus != eReceiverPort_Status._RightARMactive)
                                        break;

                                    // The frame layout matches the 0xA007 branch so the programmer
                                    // sees both kinds of reply the same way.
                                    RightARM.Command rightARM_Command = new RightARM.Command();

                                    rightARM_Command.abData = new byte[1];

                                    rightARM_Command.msgHeader.bStartChar = 2;
                                    rightARM_Command.msgHeader.byDum = 0;
                                    rightARM_Command.msgHeader.wDummy = 0;

                                    rightARM_Command.msgHeader.wMsgSize = 17;

                                    rightARM_Command.msgHeader.wMsgSeqNumber = 0;

                                    rightARM_Command.cmdHeader.bId = canMsg.DATA[2];
                                    rightARM_Command.cmdHeader.bUndefine = canMsg.DATA[3];
                                    rightARM_Command.cmdHeader.wStatus = (ushort)(canMsg.DATA[4] + (canMsg.DATA[5] << 8));

                                    rightARM_Command.abData[0] = 0x3;

                                    byte[] message = raProgrammer.computeChecksumAndGetBytes(rightARM_Command);

                                    foreach (byte b in message)
                                        raProgrammer.Process(b, false);

                                    break;
                                case 0x62:              //UHF radio mode response
                                    // Stores the mode and auto-mode bytes. Any mode value,
                                    // including 255, ends the -1 wait in _CheckingRadioMode.
                                    iUHFradioMode     = (int)canMsg.DATA[2];
                                    iUHFradioAutoMode = (int)canMsg.DATA[3];
                                    break;
                                case 0x64:              //UHF radio frequency response
                                    // Four bytes from index 2 in the machine's byte order
                                    // (little-endian on common PCs) give the frequency in Hz.
                                    long lFrequencyHz = BitConverter.ToInt32(canMsg.DATA, 2);
                                    // Converted to MHz: 450125000 Hz becomes 450.125.
                                    dUHFradioFrequency = (double)lFrequencyHz / 1000000.0;
                                    break;
                            }
                        }

                        // Subscribers see every extended frame after the internal handling,
                        // including claims, multiframe fragments and generic replies.
                        if (ExternalCANProcessor != null)
                            ExternalCANProcessor(this, canMsg);
                    }
                    else if (canMsg.MSGTYPE == Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_STANDARD)
                    {
                        // 0x180 has zero low 7 bits, so this is the low 7 bits of the ID. Both
                        // 0x185 and 0x585 give node 5.
                        uint uiNodeID         = (canMsg.ID - (uint)0x180) & 0x7F;
                        string sNodeID        = uiNodeID.ToString();

                        // Every standard frame adds its node, whatever its function code. A
                        // non-empty list is what starts the CANopen path in _Searching.
                        if(!lsCANopenDeviceList.Contains(sNodeID))
                            lsCANopenDeviceList.Add(sNodeID);

                        // Only SDO responses (0x580 + node) are checked for the vendor ID.
                        if( canMsg.ID == (uint)0x580 + uiNodeID  )
                        {
                            byte bySubIndex = canMsg.DATA[3];
                            // Subindex 1 of the identity object carries the vendor ID in bytes
                            // 4-7. A match records this node as the receiver to prompt about.
                            if (bySubIndex == 0x01 && BitConverter.ToUInt32( canMsg.DATA, 4) == 907)
                            {
                                uiHGNSSCANopenNodeID = uiNodeID;
                            }
                        }
                    }
                }

            } while (!Convert.ToBoolean(iStatus & rxCANport.ReadQueueEmpty()));

            // Polling resumes only after the drain loop ends, so the next tick starts 5 ms after
            // this drain has finished.
            rxReadTimer.Enabled = true;
        }


        /// <summary>
        /// Setting _Error makes the next state tick stop the state timer and drop any loaded
        /// upgrade image.
        /// </summary>
        public void AbortUpgrade()
        {
            eReceiverStatus = eReceiverPort_Status._Error;
            sErrorString    = Resources.UpgradeTerminated;
        }


        /// <summary>
        /// Checks the file, then starts one of four upgrade kinds: a controller transfer, a
        /// RightARM application load, a configuration upload or a radio transfer. iAppLocation 1 or
        /// 2 forces a slot, and other values choose one automatically. It does nothing unless
        /// discovery has reached _Done. bActivateLoader is not read.
        /// </summary>
        public void StartUpgrade(byte[] abUpgradeFile, int iAppLocation, bool bActivateLoader, bool bAllowAutobaud)
        {
            // Needs completed discovery, because the checks below rely on the controller name,
            // version, sysver and app slots read during it.
            if(eReceiverStatus == eReceiverPort_Status._Done)
            {
                // ValidateFile sets the fields read below (hardware target, software name and
                // version, app bases) as well as returning the type.
                FileValidator fileValidator = new FileValidator();
                FileValidator.filetype upgradeFileType = fileValidator.ValidateFile(abUpgradeFile);

                sStatusString = "";
                sErrorString = "";

                // A fresh 1000 ms receive timeout is armed for the upgrade, and the packet senders
                // keep resetting its count.
                rxTimeout.Dispose();
                rxTimeout = new System.Timers.Timer(10 * 100);                      //rx port timeout time
                this.rxTimeout.Elapsed += new System.Timers.ElapsedEventHandler(this.rxTimeoutTimer_Elapsed);
                rxTimeout.Enabled = true;
                ResetRxTimeoutCount();

                switch (upgradeFileType)
                {
                    case FileValidator.filetype._filetype_miniVector:
                    case FileValidator.filetype._filetype_vs331:
                    case FileValidator.filetype._filetype_VA320:
                        // Rejects the file when discovery left the name or version empty, or when
                        // the controller's name prefix belongs to a different family than the file
                        // type.
                        if (sControllerName == "" || sControllerVersion == "" || (sControllerName.StartsWith("MINI_VECTOR") && upgradeFileType != FileValidator.filetype._filetype_miniVector) || (sControllerName.StartsWith("VS331") && upgradeFileType != FileValidator.filetype._filetype_vs331) || (sControllerName.StartsWith("VA320") && upgradeFileType != FileValidator.filetype._filetype_VA320) )
                        {
                            eReceiverStatus = eReceiverPort_Status._Error;
                            sErrorString    = Resources.FileIsNotForThisReceiver;
                            return;
                        }

                        // The converted image is written into abControllerUpgradeFile. That field
                        // is what the packet sender, the progress count and the 0x1C reply handler
                        // read.
                        AddControllerFileMetaData(ref abControllerUpgradeFile, abUpgradeFile, fileValidator.sHardwareTarget, fileValidator.sSoftwareVersion);    //rx uses _MetaData.txt files for transfer, add one to end of old _Data.bin file

                        // The state is set before the start message goes out, so the 0x1C reply
                        // finds the state it expects. The 7500 ms timer limits the wait for that
                        // reply.
                        eReceiverStatus = eReceiverPort_Status._ActivateControllerUpgrade;
                        vResetStateTimer(10 * 750);
                        iUpgradeFileIndex = 0;
                        iCurrentTxPacket = 0;
                        m_uiFileSequenceID = 0;

                        // Progress reporting then counts this class's packets instead of the
                        // programmer's.
                        raProgrammer.Active = false;

                        // n2kcontrol with a null payload sends a zero-filled write. The 50 ms
                        // pause separates it from the start message.
                        WriteGenericMessage(ReceiverCANPort.eProprietaryCANMessageIDs.n2kcontrol, null, 0);
                        System.Threading.Thread.Sleep(50);
                        WriteStartFileTransferMessage(0);


                        // Recorded for the base class's upgrade status strings.
                        sControllerUpgradeVersion = fileValidator.sSoftwareVersion;

                        break;
                    case FileValidator.filetype._filetype_DRG2:
                    case FileValidator.filetype._filetype_MX31:
                    case FileValidator.filetype._filetype_OMAP:
                    case FileValidator.filetype._filetype_SITA:
                    case FileValidator.filetype._filetype_IMX6:
                        // The sysver read during discovery decides whether this family of file can
                        // be loaded.
                        bool bTemp = fileValidator.bCheckBootloader(iReceiverSysver, upgradeFileType);
                        if (bTemp)
                        {
                            bool bRecoveryMode = false;

                            // The defaults target slot 1: the application goes at base 1 and the
                            // other base is passed as the loader base. Slot 2 swaps both bases.
                            eProgType = RightARM.eRightARM_ProgramType.eApplication1;
                            uint uiAppBase = fileValidator.uiAppBase1;
                            uint uiLoaderBase = fileValidator.uiAppBase2;

                            // 1 and 2 are explicit slots. Anything else lets the code choose: the
                            // slot already holding an app with the same name is overwritten, and a
                            // new app goes to slot 1.
                            switch (iAppLocation)
                            {
                                case 1:
                                    break;
                                case 2:
                                    eProgType = RightARM.eRightARM_ProgramType.eApplication2;
                                    uiAppBase = fileValidator.uiAppBase2;
                                    uiLoaderBase = fileValidator.uiAppBase1;
                                    break;
                                default:
                                    // Same app as the one running: if slot 2 is in use, the load
                                    // goes to slot 2.
                                    if (sReceiverAppName_InUse == fileValidator.sSoftwareName)
                                    {
                                        if (iReceiverAppSlot_InUse == 1)
                                        {
                                            iAppLocation = 1;
                                        }
                                        else
                                        {
                                            iAppLocation = 2;
                                            eProgType = RightARM.eRightARM_ProgramType.eApplication2;
                                            uiAppBase = fileValidator.uiAppBase2;
                                            uiLoaderBase = fileValidator.uiAppBase1;
                                        }
                                    }
                                    else if (sReceiverAppName_Other == fileValidator.sSoftwareName)
                                    {
                                        // Same app as the idle slot: when slot 1 is in use the
                                        // load goes to slot 2, otherwise to slot 1.
                                        if (iReceiverAppSlot_InUse == 1)
                                        {
                                            iAppLocation = 2;
                                            eProgType = RightARM.eRightARM_ProgramType.eApplication2;
                                            uiAppBase = fileValidator.uiAppBase2;
                                            uiLoaderBase = fileValidator.uiAppBase1;
                                        }
                                        else
                                        {
                                            iAppLocation = 1;
                                        }
                                    }
                                    else
                                    {
                                        // An app not present in either slot goes to slot 1.
                                        iAppLocation = 1;
                                    }
                                    break;
                            }


                            // In this state the read handler forwards 0x1E and 0xA007 replies to
                            // raProgrammer, and a repeated address claim after programming
                            // restarts discovery.
                            eReceiverStatus = eReceiverPort_Status._RightARMactive;

                            // Whether the file goes into the slot in use decides which of the two
                            // upgrade strings shows it. For example "RTK 1.2 (App2)" lands in the
                            // "other" string while slot 1 is running.
                            if (iReceiverAppSlot_InUse == iAppLocation)
                                sReceiverUpgradeVersion     = fileValidator.sSoftwareName + " " + fileValidator.sSoftwareVersion + " (App" + iAppLocation + ")";
                            else
                                sReceiverOtherUpgradeVersion = fileValidator.sSoftwareName + " " + fileValidator.sSoftwareVersion + " (App" + iAppLocation + ")";

                            WriteGenericMessage(ReceiverCANPort.eProprietaryCANMessageIDs.n2kcontrol, null, 0);

                            // RightARM drives the load from here, sending through this port's
                            // raw-byte methods and reading the replies forwarded by the read
                            // handler.
                            raProgrammer.RightARMupgrade(abUpgradeFile, eProgType, uiAppBase, uiLoaderBase, fileValidator.GetSoftwareVersion(), upgradeFileType, bRecoveryMode, bAllowAutobaud);
                        }
                        else
                        {
                            eReceiverStatus = eReceiverPort_Status._Error;
                            sErrorString    = Resources.FileIsNotForThisReceiver;
                        }
                    break;
                    case FileValidator.filetype._filetype_ConfigFile:
                            // The upload is synchronous. Every chunk is written before this method
                            // returns, and the state goes from _TransmittingConfigurationFile
                            // straight to _Done.
                            eReceiverStatus = eReceiverPort_Status._TransmittingConfigurationFile;
                            int iTotalBytesSent = 0;
                            do
                            {
                                byte[] abPacket;

                                // Chunks of 240 bytes: a 500-byte file goes as 240, 240 and 20.
                                if ((abUpgradeFile.Length - iTotalBytesSent) < c_iTransmitPacketLength)
                                    abPacket = new byte[(abUpgradeFile.Length - iTotalBytesSent)];
                                else
                                    abPacket = new byte[c_iTransmitPacketLength];

                                for (int i = 0; i < abPacket.Length; i++)
                                {
                                    abPacket[i] = abUpgradeFile[i + iTotalBytesSent];
                                }
                                // gnss_generic_command (0xA008) with no write flag, to device 0.
                                TransmitRawBytes(abPacket, ReceiverCANPort.eProprietaryCANMessageIDs.gnss_generic_command);
                                iTotalBytesSent += abPacket.Length;
                            } while (iTotalBytesSent < abUpgradeFile.Length);

                            sStatusString = Resources.SentConfigToTheReceiver;
                            eReceiverStatus = eReceiverPort_Status._Done;
                        break;
                    case FileValidator.filetype._filetype_P400:
                        // Radio images are accepted only for controllers whose name has the
                        // radio-equipped prefix, the same test _CheckingController uses.
                        if (! sControllerName.StartsWith("VA320"))
                        {
                            eReceiverStatus = eReceiverPort_Status._Error;
                            sErrorString    = Resources.FileIsNotForThisReceiver;
                            return;
                        }
                        eReceiverStatus = eReceiverPort_Status._RadioPreparingToLoad;

                        // A private copy, so the caller's array can change without affecting the
                        // transfer. The non-null field is also what routes 0x1C replies to the
                        // radio branch.
                        abRadioUpgradeFile = new byte[abUpgradeFile.Length];
                        abUpgradeFile.CopyTo(abRadioUpgradeFile, 0);

                        // 30000 ms timer for the preparation phase. No state case handles
                        // _RadioPreparingToLoad, so progress waits for the receiver's 0x1C reply.
                        vResetStateTimer(300 * 100);
                        iUpgradeFileIndex = 0;
                        iCurrentTxPacket = 0;
                        m_uiFileSequenceID = 0;

                        // Progress reporting switches back to this class's packet counters.
                        raProgrammer.Active = false;

                        WriteGenericMessage(ReceiverCANPort.eProprietaryCANMessageIDs.n2kcontrol, null, 0);
                        System.Threading.Thread.Sleep(50);

                        // The size announcement. The receiver's 0x1C reply with code 1 starts
                        // packet sending.
                        WriteStartRadioFileTransferMessage(0);

                        sRadioUpgradeVersion = fileValidator.sSoftwareVersion;

                        break;
                    // File types with no branch here are rejected, and the next state tick
                    // releases the timers.
                    default:
                        sErrorString    = Resources.InvalidUpgradeFile;
                        eReceiverStatus = eReceiverPort_Status._Error;
                        break;
                }
            }
        }


        /// <summary>
        /// Sends an rxreset write carrying 3 and 1 in bytes 2-3 to device 0, then records 19200 as
        /// the receiver's UART rate.
        /// </summary>
        public void SendBootMessage()
        {
            int iDeviceIndex = 0;           

            ResetRxTimeoutCount();

            canTxMsg.ID          = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE     = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            // rxreset is 0x13, and 0x20 in the next byte flags it as a write.
            canTxMsg.DATA[0]     = (byte)eProprietaryCANMessageIDs.rxreset;
            canTxMsg.DATA[1]     = 0x20;
            canTxMsg.DATA[2]     = 3; // Better be MCU 3.
            canTxMsg.DATA[3]     = 1;
            canTxMsg.DATA[4]     = 0xFF;
            canTxMsg.DATA[5]     = 0xFF;
            canTxMsg.DATA[6]     = 0xFF;
            canTxMsg.DATA[7]     = 0xFF;
            canTxMsg.LEN         = 8;

            rxCANport.Write(ref canTxMsg);

            // Only the local record changes. No reply is awaited.
            iCAN_GNSS_UARTBaudRate = 19200;
        }


        /// <summary>
        /// Sends an rxreset write carrying 5 and 0 to device 0, records 115200 again, and clears
        /// the app details so the next discovery reads them again.
        /// </summary>
        public void CompletedRxUpgrade()
        {
            int iDeviceIndex = 0;

            //tell receiver to exit bootloader mode
            canTxMsg.ID          = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE     = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.DATA[0]     = (byte)eProprietaryCANMessageIDs.rxreset;
            canTxMsg.DATA[1]     = 0x20;
            // Stage 5, in contrast with the 3/1 pair that SendBootMessage sends.
            canTxMsg.DATA[2]     = 5;
            canTxMsg.DATA[3]     = 0;
            canTxMsg.DATA[4]     = 0xFF;
            canTxMsg.DATA[5]     = 0xFF;
            canTxMsg.DATA[6]     = 0xFF;
            canTxMsg.DATA[7]     = 0xFF;
            canTxMsg.LEN         = 8;

            rxCANport.Write(ref canTxMsg);

            iCAN_GNSS_UARTBaudRate = 115200;

            // Emptying these fields makes the _CheckingApplicationType and
            // _CheckingApplicationVersion steps query again when discovery re-runs.
            sReceiverVersion            = "";
            sReceiverAppName_InUse      = "";
            sReceiverAppName_Other      = "";
            iReceiverAppSlot_InUse      = 0;

            ClearUpgradeStrings();
        }


        /// <summary>
        /// Integer percentage of current over total, capped at 100. 17 of 40 packets gives
        /// 17*100/40 = 42, so "42%".
        /// </summary>
        public string GetPercentComplete()
        {
            string sPercent;
            try
            {
                // Total is the file length divided by the packet length with integer division, so
                // a 1000-byte controller file gives 4 while 5 packets are sent. The Math.Min cap
                // keeps the result at 100%.
                sPercent = Math.Min((GetCurrentUpgradeTransmitPacket() * 100 / GetTotalUpgradeTransmitPackets()), 100).ToString() + "%";
            }
            catch (DivideByZeroException)
            {
                // A total of 0 (no file loaded) shows as finished.
                sPercent = "100%";
            }

            return sPercent;
        }


        /// <summary>
        /// While RightARM is active its own transmit position is the progress value, and otherwise
        /// it is the packet counter of this class.
        /// </summary>
        public int GetCurrentUpgradeTransmitPacket()
        {
            if (raProgrammer.Active)
            {
                return raProgrammer.GetCurrentUpgradeTransmitLocation();
            }
            else
            {
                return iCurrentTxPacket;
            }
        }


        /// <summary>
        /// Prefers the programmer's total while it is active. Otherwise the controller image is
        /// used before the radio image, each divided by its own packet length.
        /// </summary>
        public int GetTotalUpgradeTransmitPackets()
        {
            if (raProgrammer.Active)
            {
                return raProgrammer.GetTotalUpgradeTransmitSize();

            }

            if (abControllerUpgradeFile != null)
                return (abControllerUpgradeFile.Length / c_iTransmitPacketLength);
            else if (abRadioUpgradeFile != null)
                return (abRadioUpgradeFile.Length / c_iRadioTransmitPacketLength);

            return 0;
        }


        /// <summary>
        /// While RightARM is active its debug text alone is shown if non-empty. Otherwise it is
        /// shown above this port's text, with three dashed lines between.
        /// </summary>
        public string GetDebugString()
        {
            if (raProgrammer.Active && raProgrammer.sDebugString.Length > 0 )
                return raProgrammer.sDebugString;
            else if(raProgrammer.sDebugString.Length > 0)
                return raProgrammer.sDebugString + "----------------------------\r\n----------------------------\r\n----------------------------\r\n" + sDebugString;
            else
                return sDebugString;
        }


        /// <summary>
        /// Returns the locally recorded rate, which changes only through the three setters in this
        /// class.
        /// </summary>
        public int GetRxBaudRate()
        {
            return iCAN_GNSS_UARTBaudRate;
        }


        /// <summary>
        /// Writes baud_porta (0x0C) to device 0 with the new rate in bytes 2-5 little-endian, then
        /// records the rate locally without waiting for confirmation.
        /// </summary>
        public void SetRxBaudRate(int iBaudRate)
        {
            int iDeviceIndex = 0;

            canTxMsg.ID         = 0x18EF0000 + (uint.Parse(lsNMEA2000DeviceList[iDeviceIndex]) << 8) + (m_uiAddress & 0xFF);
            canTxMsg.MSGTYPE    = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED;
            canTxMsg.DATA[0]    = (byte)eProprietaryCANMessageIDs.baud_porta;
            canTxMsg.DATA[1]    = 0x20;
            // 115200 is 0x0001C200, sent as 00 C2 01 00.
            canTxMsg.DATA[2]    = (byte)(iBaudRate & 0xFF);
            canTxMsg.DATA[3]    = (byte)((iBaudRate & 0xFF00) >> 8);
            canTxMsg.DATA[4]    = (byte)((iBaudRate & 0xFF0000) >> 16);
            canTxMsg.DATA[5]    = (byte)((iBaudRate & 4278190080) >> 24);
            canTxMsg.DATA[6]    = 1;


            canTxMsg.DATA[7]    = 0xFF;
            canTxMsg.LEN        = 8;

            rxCANport.Write(ref canTxMsg);

            // The recorded value is updated even if the receiver never applies it.
            iCAN_GNSS_UARTBaudRate = iBaudRate;
        }


        /// <summary>
        /// The two CAN bit rates offered for searching, as display strings.
        /// </summary>
        public System.Collections.Generic.List<string> GetValidAutoSearchRates()
        {
            System.Collections.Generic.List<string> lasRates = new System.Collections.Generic.List<string>();
            lasRates.Add("500kbps");
            lasRates.Add("250kbps");
            return lasRates;
        }


        /// <summary>
        /// Stores the flag in the base-class field. Since AutoSearchAvailable returns false,
        /// callers are not expected to rely on it for this port.
        /// </summary>
        public void SetAutoSearchStatus(bool bEnabled)
        {
            bAutoSearchEnabled = bEnabled;
        }


        /// <summary>
        /// Auto search is never offered on CAN.
        /// </summary>
        public bool AutoSearchAvailable()
        {
            return false;
        }


        /// <summary>
        /// Loader activation is not supported on this port, so the status reads false and the
        /// setter does nothing.
        /// </summary>
        public bool ActivateLoaderAvailable()
        {
            return false;
        }


        public bool GetActivateLoaderStatus()
        {
            return false;
        }


        public void SetActivateLoaderStatus(bool bEnabled)
        {}


        /// <summary>
        /// Turns the app id from a 0x17 reply into a display name. Id 0 and any id above 11 give
        /// "Unknown", which never matches a file's software name in StartUpgrade.
        /// </summary>
        private string GetAppName(byte bId)
        {
            //returns human readable app names
            switch (bId)
            {
                case 1:
                    return "WAASRTKB";
                case 2:
                    return "RTK";
                case 3:
                    return "OMNIHP";
                case 4:
                    return "SBASRTKB";
                case 5:
                    return "AUTODIFF";
                case 6:
                    return "ATTITUD2";
                case 7:
                    return "MFAATTGG";
                case 8:
                    return "MFAATT";
                case 9:
                    return "MFA";
                case 10:
                    return "ATTITGG";
                case 11:
                    return "NONE";
                case 0:                 //unused
                default:
                    return "Unknown";
            }
        }


        /// <summary>
        /// Message IDs carried in the first two payload bytes. Values below 0x8000 fit a single
        /// frame, values from 0x8000 use multiframe messages, and 0xA0xx values are 0x80xx values
        /// with the 0x20 write flag in the high byte.
        /// </summary>
        public enum eProprietaryCANMessageIDs { n2k_mcode = 0x01, n2k_pcode = 0x02, n2k_load = 0x03, n2k_cert = 0x04,
                                                version_num = 0x05, reset = 0x06, address = 0x07, diff = 0x08, diff_include = 0x09,
                                                modes = 0x0A, sbasprn = 0x0B, baud_porta = 0x0C, mask = 0x0D, tiltaid = 0x0E,
                                                tiltcal = 0x0F, hbias = 0x10, pbias = 0x11, gyroaid = 0x12, rxreset = 0x13,
                                                serialnum = 0x14, raim = 0x15, highmp = 0x16, app = 0x17, age = 0x18,
                                                stdevresid = 0x19, rd1 = 0x1A, subscription = 0x1B, file_transfer_details = 0x1C,
                                                jwconf_master_slave = 0x1D, gnss_bootloader_reply = 0x1E, appVersion = 0x1F,
                                                sysver = 0x20, rxtype = 0x21, msep = 0x22, csep = 0x23, error = 0x24,
                                                /// <summary>
                                                /// Members after n2kcontrol count up from 0x25
                                                /// without explicit values: jnp is 0x26, canmode 0x30
                                                /// and debug 0x35. Inserting a member here shifts
                                                /// every value after it.
                                                /// </summary>
                                                n2kcontrol = 0x25, jnp, smoothing, htau, hrtau, cogtau, spdtau, negtilt, flipboard,
                                                level, movingbase, canmode, heave, save, diagnostics, intlt, debug,

                                                UHFradio_reset_defaults = 0x60, UHFradio_RSSI = 0x61, UHFradio_Mode = 0x62, UHFradio_AutoModeInfo = 0x63, 
                                                UHFradio_Frequency = 0x64, UHFradio_AutoFrequencyInfo = 0x65, UHFradio_PowerControl = 0x66,
                                                UHFradio_rxbytecount = 0x67,
                        
                                                /// <summary>
                                                /// multi_frame_messages (0x8000) is the threshold
                                                /// that WriteGenericMessage and
                                                /// WriteGenericQueryMessage compare against.
                                                /// </summary>
                                                multi_frame_messages    = 0x8000, n2k_version = 0x8001, send_subscription = 0x8002, posoffset = 0x8003,
                                                version_name = 0x8004, authorization = 0x8005, file_transfer_packet = 0x8006, gnss_bootloader_message = 0x8007,
                                                /// <summary>
                                                /// These are the write-flagged forms the receiver
                                                /// uses for replies: 0x8006 | 0x2000 = 0xA006 and
                                                /// 0x8007 | 0x2000 = 0xA007.
                                                /// </summary>
                                                file_transfer_packet_write_response = 0xA006, gnss_bootloader_message_response = 0xA007,
                                                gnss_generic_command = 0xA008, gnss_raw_diff = 0x8009, extended_ji = 0x800A, n2k_model = 0x800B,
                                                UHFradio_VersionString = 0x8060, UHFradio_SerialNumber = 0x8061, UHFradio_FrequencyTable = 0x8062,
                                              }
    }

}
