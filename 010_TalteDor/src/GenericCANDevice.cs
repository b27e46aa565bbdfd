/*
 * Puts two CAN libraries, PCAN-Basic and Kvaser canlib, behind one object that uses TPCANMsg as
 * the message type for both. populateList probes both libraries and fills a list with channel
 * names, and SetDeviceType parses one of those names back into a device type and handle.
 * Initialize, Read, Write, ReadQueueEmpty and Uninitialize then switch on that shared type and use
 * the stored handle, so SetDeviceType must come first or they take the NOT_SETUP branch.
 * SetSearchBaudRate only affects probing and Initialize calls made after it, and Uninitialize
 * returns the object to NOT_SETUP. A nested class holds WMI connection helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Peak.Can.Basic;

using System.Management;			// Needed for Querying


using canlibCLSNET;

public class GenericCANDevice
{
    /// <summary>
    /// Chooses the library every public method dispatches to; with NOT_SETUP, Initialize and Write
    /// return 0, Read and ReadQueueEmpty return -1, and Uninitialize does nothing.
    /// </summary>
    public enum GenericCANDeviceType : UInt32
    {
        NOT_SETUP = 0,
        PCAN = 1,
        KVASER = 2,
    }

    GenericCANDeviceType m_iDeviceType;
    /// <summary>
    /// Either a PCAN-Basic channel handle or a Kvaser channel handle, depending on m_iDeviceType;
    /// both come from a list entry parsed by SetDeviceType.
    /// </summary>
    byte m_canHandle;

    /// <summary>
    /// The PCAN handles populatePCANDevices probes, in array order, so the list shows ISA, dongle,
    /// PCI, USB and PC-card channels in that sequence.
    /// </summary>
    byte[] m_HandlesArray;


    /// <summary>
    /// Used both when probing PCAN channels and by Initialize for either library; it stays 250K
    /// until SetSearchBaudRate selects another rate.
    /// </summary>
    TPCANBaudrate seachBaudrate = TPCANBaudrate.PCAN_BAUD_250K;

    public GenericCANDevice()
    {
        m_iDeviceType = GenericCANDeviceType.NOT_SETUP;
        m_canHandle = 0;

        m_HandlesArray = new byte[]{
            PCANBasic.PCAN_ISABUS1,
            PCANBasic.PCAN_ISABUS2,
	        PCANBasic.PCAN_ISABUS3,
	        PCANBasic.PCAN_ISABUS4,
	        PCANBasic.PCAN_ISABUS5,
	        PCANBasic.PCAN_ISABUS6,
	        PCANBasic.PCAN_ISABUS7,
            PCANBasic.PCAN_ISABUS8,

            PCANBasic.PCAN_DNGBUS1,
    
	        PCANBasic.PCAN_PCIBUS1,
	        PCANBasic.PCAN_PCIBUS2,
	        PCANBasic.PCAN_PCIBUS3,
	        PCANBasic.PCAN_PCIBUS4,
	        PCANBasic.PCAN_PCIBUS5,
	        PCANBasic.PCAN_PCIBUS6,
	        PCANBasic.PCAN_PCIBUS7,
	        PCANBasic.PCAN_PCIBUS8, 
            
	        PCANBasic.PCAN_USBBUS1,
	        PCANBasic.PCAN_USBBUS2,
	        PCANBasic.PCAN_USBBUS3,
	        PCANBasic.PCAN_USBBUS4,
	        PCANBasic.PCAN_USBBUS5,
            PCANBasic.PCAN_USBBUS6,
            PCANBasic.PCAN_USBBUS7,
            PCANBasic.PCAN_USBBUS8,

            PCANBasic.PCAN_PCCBUS1,
            PCANBasic.PCAN_PCCBUS2
        };
    }



    private void SetDeviceType(GenericCANDeviceType iDevType,byte handle)
    {
        m_iDeviceType = iDevType;
        m_canHandle = handle;
    }

    /// <summary>
    /// Reads the two characters after the first '(' as the handle, so an "(in use)" suffix does not
    /// interfere. Kvaser entries such as "Kvaser USB (03)" are parsed as decimal and give 3. PCAN
    /// entries such as "PCAN_USB 1 (51h)" are parsed as hex and give 0x51. A string that contains
    /// neither word leaves the current type and handle unchanged.
    /// </summary>
    public void SetDeviceType(string sDeviceIdentifier)
    {
        string handle;
        int pos;

        pos = sDeviceIdentifier.IndexOf('(');

        handle = sDeviceIdentifier.Substring(pos + 1, 2);
        if (sDeviceIdentifier.Contains("Kvaser"))
        {

            SetDeviceType(GenericCANDeviceType.KVASER, System.Convert.ToByte(handle, 10));

        }
        else if (sDeviceIdentifier.Contains("PCAN"))
        {
            SetDeviceType(GenericCANDeviceType.PCAN, System.Convert.ToByte(handle,16));
        }
    }


    #region Initialize CAN device

    /// <summary>
    /// Opens the stored PCAN channel at seachBaudrate and returns the TPCANStatus as an int.
    /// </summary>
    int InitializePCAN()
    {
        TPCANStatus stsResult;

        // Connects a selected PCAN-Basic channel
        //
        stsResult = PCANBasic.Initialize(m_canHandle, seachBaudrate, TPCANType.PCAN_TYPE_ISA, 100, 3);


        return (int)stsResult;
    }

    /// <summary>
    /// Applies the rate in bits per second from BaudRate with the same timing values (5, 2, 1, 3,
    /// 1) that populateKvaserDevices checks for. The result of canSetBusParams is not returned;
    /// only the canBusOn status is.
    /// </summary>
    int InitializeKvaser()
    {

        Canlib.canSetBusParams(m_canHandle, BaudRate(), 5, 2, 1, 3, 1);


        return (int)Canlib.canBusOn(m_canHandle);
    }

    /// <summary>
    /// Returns 0 without touching any hardware when no device type has been set.
    /// </summary>
    public int Initialize()
    {
        switch (m_iDeviceType)
        {
            case GenericCANDeviceType.PCAN:
                return InitializePCAN();
            case GenericCANDeviceType.KVASER:
                return InitializeKvaser();
            default:
            case GenericCANDeviceType.NOT_SETUP:
                break;
        }
        return 0;
    }

    /// <summary>
    /// Converts the stored enum to bits per second: the default PCAN_BAUD_250K gives 250000, and
    /// any rate without a case gives 0.
    /// </summary>
    public int BaudRate()
    {
         
        switch(seachBaudrate)
        {
            case TPCANBaudrate.PCAN_BAUD_1M:    return 1000000;
            case TPCANBaudrate.PCAN_BAUD_800K:  return 800000;
	        case TPCANBaudrate.PCAN_BAUD_500K:  return 500000;
            case TPCANBaudrate.PCAN_BAUD_250K:  return 250000;
            case TPCANBaudrate.PCAN_BAUD_125K:  return 125000;
            case TPCANBaudrate.PCAN_BAUD_100K:  return 100000;
            case TPCANBaudrate.PCAN_BAUD_95K:   return 95000;
            case TPCANBaudrate.PCAN_BAUD_83K:   return 83000;
            case TPCANBaudrate.PCAN_BAUD_50K:   return 50000;
            case TPCANBaudrate.PCAN_BAUD_47K:   return 47000;
            case TPCANBaudrate.PCAN_BAUD_33K:   return 33000;
	        case TPCANBaudrate.PCAN_BAUD_20K:   return 20000;
            case TPCANBaudrate.PCAN_BAUD_10K:   return 10000;
            case TPCANBaudrate.PCAN_BAUD_5K:    return 5000;
            default: break;
        }
        return 0;
    }

    /// <summary>
    /// Accepts a prefix such as "500K" or "500kbit" (upper-cased first) or the exact digits
    /// "500000". Anything else falls back to 250K: "125k" selects 125K, but "125 kbit" does not
    /// start with "125K" and ends up at 250K. A null argument throws at ToUpper.
    /// </summary>
    public void SetSearchBaudRate(string sBaudRate)
    {
        if (sBaudRate.ToUpper().StartsWith("1M") || sBaudRate == "1000000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_1M;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("800K") || sBaudRate == "800000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_800K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("500K") || sBaudRate == "500000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_500K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("250K") || sBaudRate == "250000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_250K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("125K") || sBaudRate == "125000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_125K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("100K") || sBaudRate == "100000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_100K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("95K") || sBaudRate == "95000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_95K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("83K") || sBaudRate == "83000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_83K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("50K") || sBaudRate == "50000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_50K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("47K") || sBaudRate == "47000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_47K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("33K") || sBaudRate == "33000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_33K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("20K") || sBaudRate == "20000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_20K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("10K") || sBaudRate == "10000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_10K;
            return;
        }
        else if (sBaudRate.ToUpper().StartsWith("5K") || sBaudRate == "5000")
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_5K;
            return;
        }
        else
        {
            seachBaudrate = TPCANBaudrate.PCAN_BAUD_250K;
        }
    }


    #endregion

    #region Uninitialize CAN device

    void UninitializePCAN()
    {
        PCANBasic.Uninitialize(m_canHandle);
        m_iDeviceType = GenericCANDeviceType.NOT_SETUP;
    }

    void UninitializeKvaser()
    {
        Canlib.canBusOff(m_canHandle);
        m_iDeviceType = GenericCANDeviceType.NOT_SETUP;                
    }

    /// <summary>
    /// Closes the channel through the matching library and resets the type to NOT_SETUP, so
    /// SetDeviceType must be called again before the next Initialize. m_canHandle keeps its old
    /// value.
    /// </summary>
    public void Uninitialize()
    {
        switch (m_iDeviceType)
        {
            default:
                return;
            case GenericCANDeviceType.PCAN:
                UninitializePCAN();
                return;
            case GenericCANDeviceType.KVASER:
                UninitializeKvaser();
                return;
            case GenericCANDeviceType.NOT_SETUP:
                return;
        }
    }

    #endregion

    #region WRITE Data

    /// <summary>
    /// TPCANMsg marshals DATA as exactly 8 bytes, so any other array length is copied into a
    /// zero-filled 8-byte buffer first. For example, a 3-byte DATA with LEN 3 is sent as those 3
    /// bytes followed by 5 zeros. DATA must not be null, and LEN must not exceed DATA.Length or 8.
    /// </summary>
    int WritePCAN(ref TPCANMsg MessageBuffer)
    {

        if (MessageBuffer.DATA.Length != 8)
        {
            TPCANMsg NewMessage;

            // We configure the Message. The ID,            
            // Length of the Data, Message Type      
            // and the data            
            NewMessage = new TPCANMsg();

            NewMessage.ID = MessageBuffer.ID;
            NewMessage.LEN = MessageBuffer.LEN;
            NewMessage.MSGTYPE = MessageBuffer.MSGTYPE;
            NewMessage.DATA = new byte[8];
            for (int i = 0; i < MessageBuffer.LEN; i++)
            {
                NewMessage.DATA[i] = MessageBuffer.DATA[i];
            }

            return (int)PCANBasic.Write(m_canHandle, ref NewMessage);
           
        }
        else
            return (int)PCANBasic.Write(m_canHandle, ref MessageBuffer);
    }

    /// <summary>
    /// MSGTYPE is not consulted: every frame is written with flag value 4, which is the value
    /// ReadKvaser maps to PCAN_MESSAGE_EXTENDED.
    /// </summary>
    int WriteKvaser(ref TPCANMsg MessageBuffer)
    {        
        return (int)Canlib.canWrite(m_canHandle, (int)MessageBuffer.ID, MessageBuffer.DATA,(int)MessageBuffer.LEN, 4);
    }

    public int Write(ref TPCANMsg MessageBuffer)
    {
        switch (m_iDeviceType)
        {
            case GenericCANDeviceType.PCAN:
                return WritePCAN(ref MessageBuffer);
            case GenericCANDeviceType.KVASER:
                return WriteKvaser(ref MessageBuffer);
            default:
            case GenericCANDeviceType.NOT_SETUP:
                return 0;
        }
    }

    #endregion

    #region Read Data

    int ReadPCAN(out TPCANMsg MessageBuffer)
    {
        return (int)PCANBasic.Read(m_canHandle, out MessageBuffer);
    }

    /// <summary>
    /// Builds a TPCANMsg from canRead's separate outputs into a fresh 8-byte DATA array; the
    /// timestamp is discarded.
    /// </summary>
    int ReadKvaser(out TPCANMsg MessageBuffer)
    {
        int error, id, dlc, flag;
        long time;
        
        MessageBuffer = new TPCANMsg();
        MessageBuffer.DATA = new byte[8];

        error = (int)Canlib.canRead(m_canHandle, out id, MessageBuffer.DATA, out dlc, out flag, out time);
        MessageBuffer.ID = (UInt32)id;
        MessageBuffer.LEN = (byte)dlc;

        // Only an exact flag value is matched, so a combined value such as 5 falls through to
        // PCAN_MESSAGE_STANDARD.
        switch (flag)
        {
            case 1:
                MessageBuffer.MSGTYPE = TPCANMessageType.PCAN_MESSAGE_RTR;
                break;
            case 4:
                MessageBuffer.MSGTYPE = TPCANMessageType.PCAN_MESSAGE_EXTENDED;
                break;
            default:
                MessageBuffer.MSGTYPE = TPCANMessageType.PCAN_MESSAGE_STANDARD;
                break;
        }
        
        return error;
    }
    /// <summary>
    /// With no device set, it returns -1 and an empty message whose DATA is null.
    /// </summary>
    public int Read(out TPCANMsg MessageBuffer)
    {
        switch (m_iDeviceType)
        {
            case GenericCANDeviceType.PCAN:
                return ReadPCAN(out MessageBuffer);
            case GenericCANDeviceType.KVASER:
                return ReadKvaser(out MessageBuffer);
            default:
            case GenericCANDeviceType.NOT_SETUP:
                MessageBuffer = new TPCANMsg();
                return -1;
        }
    }



    #endregion

    #region ReadQueueEmpty

    int ReadQueueEmptyPCAN()
    {
        return (int)TPCANStatus.PCAN_ERROR_QRCVEMPTY;
    }

    int ReadQueueEmptyKvaser()
    {
        return (int)Canlib.canStatus.canERR_NOMSG;
    }

    /// <summary>
    /// Returns the library's "no message waiting" code without querying hardware, so a caller can
    /// compare a Read result against it. With no device set, both this method and Read return -1,
    /// so the two values match.
    /// </summary>
    public int ReadQueueEmpty()
    {
        switch (m_iDeviceType)
        {
            case GenericCANDeviceType.PCAN:
                return ReadQueueEmptyPCAN();
            case GenericCANDeviceType.KVASER:
                return ReadQueueEmptyKvaser();
            default:
            case GenericCANDeviceType.NOT_SETUP:
                return -1;
        }
    } 
    #endregion

    public GenericCANDeviceType GetDeviceType()
    {
        return m_iDeviceType;
    }

    #region GetFormatedError


    /// <summary>
    /// Asks PCAN-Basic for the text in language 0 using a 256-character buffer. If that lookup
    /// fails, the code is shown in hex instead, for example error 32 appears as "(20)".
    /// </summary>
    string GetFormattedErrorPCAN(int error)
    {
        TPCANStatus stsReturn;
        StringBuilder strTemp;


        // Gets the text using the GetErrorText API function
        // If the function success, the translated error is returned. If it fails,
        // a text describing the current error is returned.
        //
        strTemp = new StringBuilder(256);
        stsReturn = PCANBasic.GetErrorText((TPCANStatus)error, 0, strTemp);
        if (stsReturn != TPCANStatus.PCAN_ERROR_OK)
            return string.Format("An error occurred. Error-code's text ({0:X}) couldn't be retrieved", error);
        else
            return strTemp.ToString();
    }

    /// <summary>
    /// Only PCAN codes are turned into text; Kvaser and unset devices always get the hex fallback
    /// message.
    /// </summary>
    public string GetFormatedError(int error)
    {
        switch (m_iDeviceType)
        {
            case GenericCANDeviceType.PCAN:
                return GetFormattedErrorPCAN(error);
            case GenericCANDeviceType.NOT_SETUP:
            case GenericCANDeviceType.KVASER:
            default:
                return string.Format("An error occurred. Error-code's text ({0:X}) couldn't be retrieved", error);
        }
    }

    #endregion


    #region Find Devices


    /// <summary>
    /// Clears the list and then appends PCAN entries followed by Kvaser entries. Each scan has its
    /// own try block, so an exception from one library does not stop the other, and entries added
    /// before that exception stay in the list.
    /// </summary>
    public void populateList(List<string> aStringList)
    {
        aStringList.Clear();

       
        try
        {
              populatePCANDevices(aStringList);         
        }
        catch (Exception)
        {
        }
        
        try
        {
            populateKvaserDevices(aStringList);
        }
        catch (Exception )
        {
        }

               	
    }



    /// <summary>
    /// Probes a channel by actually initializing it at seachBaudrate. A channel that is in use is
    /// listed with " (in use)" appended, while NODRIVER and any other unlisted status leave it out.
    /// Uninitialize is called whatever the status.
    /// </summary>
    void addEntryToChannelList(byte mHandle, List<string> aStringList)
    {
        TPCANStatus stsResult;
        
        stsResult = PCANBasic.Initialize(mHandle, seachBaudrate, TPCANType.PCAN_TYPE_ISA, 100, 3);


        switch (stsResult)
        {
            case TPCANStatus.PCAN_ERROR_HWINUSE:
            case TPCANStatus.PCAN_ERROR_NETINUSE:

                aStringList.Add(FormatPCANChannelName(mHandle) + " (in use)");

                break;
            case TPCANStatus.PCAN_ERROR_NODRIVER:
                break;
            case TPCANStatus.PCAN_ERROR_OK:

                aStringList.Add(FormatPCANChannelName(mHandle));
                break;
        }
        PCANBasic.Uninitialize(mHandle);
    }


    /// <summary>
    /// Handles numerically at or below PCAN_DNGBUS1 are probed directly. Higher handles are probed
    /// only when PCAN_CHANNEL_CONDITION can be read and reports the channel as available.
    /// </summary>
    void populatePCANDevices(List<string> aStringList)
    {
        UInt32 iBuffer;
        TPCANStatus stsResult;
        int i=0;


        for (i = 0; i < m_HandlesArray.Length; i++)
        {
            if ( m_HandlesArray[i] <= PCANBasic.PCAN_DNGBUS1)
            {
                addEntryToChannelList(m_HandlesArray[i], aStringList);
            }
            else
            {
                stsResult = PCANBasic.GetValue(m_HandlesArray[i], TPCANParameter.PCAN_CHANNEL_CONDITION, out iBuffer, sizeof(UInt32));
                if (stsResult == TPCANStatus.PCAN_ERROR_OK && iBuffer == PCANBasic.PCAN_CHANNEL_AVAILABLE)
                {
                    addEntryToChannelList(m_HandlesArray[i], aStringList);
                }
            }
        }
    }

    /// <summary>
    /// Tries at most 5 channels and stops at the first one that fails to open. The handle returned
    /// by canOpenChannel is kept apart from the loop counter, so each index is tried in turn.
    /// The handle is the number written into the entry, which InitializeKvaser later uses as
    /// m_canHandle.
    /// </summary>
    void populateKvaserDevices(List<string> aStringList)
    {

        Canlib.canInitializeLibrary();

        // Test up to 5 channels. Continue until there is an error, the loop will break.
        for (int ch = 0; ch < 5; ch++)
        {
            // First opens without asking for init access, so a channel another program already
            // configures can still be opened.
            int chOpen = Canlib.canOpenChannel(ch, Canlib.canOPEN_NO_INIT_ACCESS | Canlib.canOPEN_ACCEPT_VIRTUAL);

            if (chOpen < 0)
            {
                // Failed, return
                return;
            }

            
            // Divide Bus params into their pieces
            long  bitrate;
            int tseg1, tseg2, sjw, noSamp, syncMode;
            bool notProperlyInit = false;
        
            // The bitrate is read but not compared; only the timing fields are checked against the
            // values Initialize uses.
            Canlib.canGetBusParams(chOpen, out bitrate, out tseg1, out tseg2, out sjw, out noSamp, out syncMode);


            
            // If the timing differs, the channel is reopened requesting init access. If that open
            // fails, it is reopened without init access and marked notProperlyInit, so it is still
            // listed even though the bus parameters cannot be set. Only when that last open also
            // fails does the scan stop.
            if (tseg1 != 5 ||
 				tseg2 != 2 ||
    				sjw   != 1 || 
    				noSamp!= 3 ||
				    syncMode != 1)
            {

                Canlib.canClose(chOpen);

                chOpen = Canlib.canOpenChannel(ch, Canlib.canOPEN_REQUIRE_INIT_ACCESS | Canlib.canOPEN_ACCEPT_VIRTUAL);
                if (chOpen < 0)
                {
                    notProperlyInit = true;
                    chOpen = Canlib.canOpenChannel(ch, Canlib.canOPEN_NO_INIT_ACCESS | Canlib.canOPEN_ACCEPT_VIRTUAL);
                    if (chOpen < 0)
                    {
                        return;
                    }
                }
            }

            
            


            // Initialize channel attributes
            if (Canlib.canSetBusParams(chOpen, Canlib.canBITRATE_250K, 5, 2, 1, 3, 1) == Canlib.canStatus.canOK ||
                notProperlyInit)
            {
                // Reached when setting 250K succeeds (always 250K here, whatever seachBaudrate
                // holds) or when the channel lacks init access. A failed set on a channel that has
                // init access skips it, and the loop moves on to the next index.
                object processorType;
                string sType = "";
                

                Canlib.canGetChannelData(chOpen, Canlib.canCHANNELDATA_CARD_TYPE, out processorType);

                // Turns the card type into a short tag; a hardware type not listed gives an empty
                // tag, and that channel is not added.
                switch ((uint)processorType)
                {
                    case Canlib.canHWTYPE_ACQUISITOR:
                        sType = "ACQ";
                        break;
                    case Canlib.canHWTYPE_BLACKBIRD:
                        sType = "BBIRD";
                        break;
                    case Canlib.canHWTYPE_CANPARI:
                        sType = "PARI";
                        break;
                    case Canlib.canHWTYPE_EAGLE:
                        sType = "EAGLE";
                        break;
                    case Canlib.canHWTYPE_MEMORATOR_PRO:
                    case Canlib.canHWTYPE_MEMORATOR_LIGHT:
                        sType = "MEM";
                        break;
                    case Canlib.canHWTYPE_PC104_PLUS:
                        sType = "PC104";
                        break;
                    case Canlib.canHWTYPE_LAPCAN:
                        sType = "LAP";
                        break;
                    case Canlib.canHWTYPE_USBCAN:
                    case Canlib.canHWTYPE_USBCAN_II:
                        sType = "USB";
                        break;
                    case Canlib.canHWTYPE_PCCAN:
                        sType = "PC";
                        break;
                    case Canlib.canHWTYPE_PCICAN:
                    case Canlib.canHWTYPE_PCICAN_II:
                    case Canlib.canHWTYPE_PCICANX_II:
                        sType = "PCI";
                        break;
                    case Canlib.canHWTYPE_LEAF:
                        sType = "Leaf";
                        break;
                    case Canlib.canHWTYPE_USBCAN_PRO:
                        sType = "Pro";
                        break;
                    default:
                        sType = "";
                        break;
                }
 
                if (sType.Length > 0)
                {
                    // The handle is written as two decimal digits, for example 3 becomes "(03)",
                    // which SetDeviceType reads back in base 10.
                    aStringList.Add("Kvaser " + sType + " (" + chOpen.ToString("00") + ")");
                }
            }
     
        }
    }


    /// <summary>
    /// The upper nibble of the handle is the TPCANDevice and the lower nibble is the channel: 0x51
    /// gives device 5 (PCAN_USB), channel 1 and the text "PCAN_USB 1 (51h)".
    /// </summary>
    string FormatPCANChannelName(byte handle)
    {
        TPCANDevice devDevice;
        byte byChannel;

        // Gets the owner device and channel for a PCAN-Basic handle
        //
        devDevice = (TPCANDevice)(handle >> 4);
        byChannel = (byte)(handle & 0xF);

        // Constructs the PCAN-Basic Channel name and return it
        //
        return string.Format("{0} {1} ({2:X2}h)", devDevice, byChannel, handle);
    }

    #endregion



    #region Connection

    /// <summary>
    /// WMI helpers: one builds connection options that impersonate the caller with privileges
    /// enabled, the other returns a scope that is already connected.
    /// </summary>
    internal class ProcessConnection
    {

        public static ConnectionOptions ProcessConnectionOptions()
        {
            ConnectionOptions options = new ConnectionOptions();
            options.Impersonation = ImpersonationLevel.Impersonate;
            options.Authentication = AuthenticationLevel.Default;
            options.EnablePrivileges = true;
            return options;
        }

        /// <summary>
        /// Builds the path as two backslashes + machineName + path, so "." with @"\root\cimv2"
        /// gives @"\\.\root\cimv2". Connect runs before returning, so a connection failure surfaces
        /// here rather than in later queries.
        /// </summary>
        public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
        {
            ManagementScope connectScope = new ManagementScope();
            connectScope.Path = new ManagementPath(@"\\" + machineName + path);
            connectScope.Options = options;
            connectScope.Connect();
            return connectScope;
        }
    }

    #endregion

}
