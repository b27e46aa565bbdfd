using System;
using System.Windows;
using System.Threading;
using System.Timers;
using System.IO;
using System.Collections.Generic;

namespace CommonCode
{
    /// <summary>
    /// A class for communicating with the receiver over CAN
    /// </summary>
    public class GPSCANPort : ISerialStream, IProcessor
    {
        /// <summary>
        /// Delay in milliseconds with two uses: the poll step while waiting for a reply, and the
        /// pause after a write before its follow-up query. With the default five loops a query
        /// gives up after six of these steps, about 1.2 s.
        /// </summary>
        private const int c_iThreadSleep = 200;

        /// <summary>
        /// Shared singleton. The CAN callback fills it with decoded values, and WriteLine reads
        /// them back when it echoes replies to the terminal.
        /// </summary>
        private GPSDatabase db = GPSDatabase.Instance;

        /// <summary>
        /// Set on the CAN callback thread whenever a proprietary reply arrives, and polled by the
        /// sending thread; volatile so the waiting loop sees the write. The reply's ID is never
        /// compared with the query, so any proprietary reply ends the wait.
        /// </summary>
        private volatile bool bGotResponse = false;

        /// <summary>
        /// Serialises the send-and-wait calls so only one thread waits on bGotResponse at a time.
        /// </summary>
        private readonly object responseLock = new object();

        /// <summary>
        /// Connection parameters that SetConnection stores and Open hands to FindReceiver; if Open
        /// runs without a prior SetConnection, these empty defaults are used.
        /// </summary>
        private string sPortName = "";
        private string sPortDescriptor = "";
        private string sBaudRate = "";

        /// <summary>
        /// Handler that owns the CAN link. Every send goes through it, and it calls
        /// CANdataProcessor for each received frame.
        /// </summary>
        private PribeTro.RxCANPort.ReceiverCANPort rxCANport = null;
        /// <summary>
        /// Guards lbMultiFrameMessage and the two header fields beside it. The two pack methods
        /// acquire it; they release it themselves, or leave that to ClearMultiFrameAndReleaseMutex.
        /// </summary>
        private System.Threading.Mutex msgMutex;

        /// <summary>
        /// Drives the periodic status poll. The handler disables it on entry and re-enables it at
        /// the end, so ticks never overlap even though a poll lasts longer than the interval.
        /// </summary>
        private System.Timers.Timer rxPolledStatusTimer = null;
        /// <summary>
        /// One-shot timer started by the MINIV,TRAFFIC command. Its handler turns it off and runs
        /// iTrafficCount passes of QueryAllSettings.
        /// </summary>
        private System.Timers.Timer rxTrafficGenerator = null;
        /// <summary>
        /// Number of QueryAllSettings passes the traffic generator runs. It comes from the last
        /// field of MINIV,TRAFFIC and falls back to 1 when that field does not parse.
        /// </summary>
        private int iTrafficCount = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public GPSCANPort()
        {
            /* create an instance of the receiver CAN port handler */
            rxCANport = new PribeTro.RxCANPort.ReceiverCANPort();

            /* for building a multiframe message */
            lbMultiFrameMessage = new List<byte>();

            /* mutex to lock multiframe building */
            msgMutex = new Mutex();

            /* instruct the CAN port handler to use a callback to provide received CAN messages */
            rxCANport.ExternalCANProcessor += CANdataProcessor;

            /* create the handler for the received polling timer */
            rxPolledStatusTimer = new System.Timers.Timer(1000);
            // The constructor builds the handler, the multi-frame buffer and its mutex, then
            // subscribes CANdataProcessor. Both one-second timers are created stopped; they start
            // only from OnQuerySettings and from the MINIV,TRAFFIC command.
            rxPolledStatusTimer.Elapsed += rxPolledStatusTimer_Elapsed;


            /* traffic generator */
            rxTrafficGenerator = new System.Timers.Timer(1000);
            // The traffic handler runs on a thread-pool thread and blocks for the whole sequence.
            // One pass is 36 queries, or 41 with the VA320 flag, each waiting up to 1.2 s, so it
            // turns the timer off first to avoid being fired again meanwhile.
            rxTrafficGenerator.Elapsed += rxTrafficGenerator_Elapsed;
        }


        /// <summary>
        /// Handler for traffic generator timer
        /// </summary>
        private void rxTrafficGenerator_Elapsed(object sender, ElapsedEventArgs e)
        {
            /* stop the traffic generator timer */
            rxTrafficGenerator.Enabled = false;

            /* query all value, 'x' times */
            QueryAllSettings(iTrafficCount);
        }


        /// <summary>
        /// Handler for received polling timer
        /// </summary>
        private void rxPolledStatusTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            /* stop the polled timer */
            rxPolledStatusTimer.Enabled = false;


            /* query some of the receiver quasi-real-time data */
            if (rxCANport.bIsOpen() == true)
            {
                // Each status query has its own IsOpen check, because the port can be closed from
                // another thread between steps. A closed port here returns without re-enabling the
                // timer, so polling stays off until OnQuerySettings starts it again.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.rd1);
                // Half-second gap after each status query, so one full poll takes at least 1.5 s
                // plus reply waits, on top of the 1 s timer interval.
                Thread.Sleep(500);
            }
            else
                return;

            if (rxCANport.bIsOpen() == true)
            {
                // The reply is decoded by CANdataProcessor straight into the database, where the
                // terminal echo and other readers pick it up.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.csep);
                Thread.Sleep(500);
            }
            else
                return;

            if (rxCANport.bIsOpen() == true)
            {
                // Refreshing diff keeps DiffSource and DiffType current in the database between
                // user commands.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.diff);
                Thread.Sleep(500);
            }
            else
                return;

            /* request radio RSSI */
            if (db.VA320 && rxCANport.bIsOpen() == true)
            {
                // Radio queries run only when db.VA320 is set. Unlike the three checks above, a
                // closed port here just skips this block and still reaches the timer restart
                // below.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_RSSI);
                // RSSI and byte count go out back to back without the half-second gap between
                // them, though each still waits for its own reply.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_rxbytecount);

                Thread.Sleep(500);
            }

            /* restart the polled timer */
            rxPolledStatusTimer.Enabled = true;
        }


        /// <summary>
        /// Call a property change event to notify when a property has changed
        /// </summary>
        private void OnPropertyChanged(String PropertyName, String Value)
        {
            // Raise the event
            if (PropertyChanged != null)
            {
                // Passes the property name with its new string value. Only the Status1 and Status2
                // setters call this, after checking that the value actually changed.
                PropertyChanged(this, PropertyName, Value);
            }
        }

        /// <summary>
        /// Call a property change event to notify that the search has been cancelled
        /// </summary>
        private void OnSearchCancelled()
        {
            // Raise the event
            if (SearchCancelled != null)
            {
                // Handlers run before Close, so they see the port in the state it had when the
                // search was cancelled.
                SearchCancelled(this, new EventArgs());
            }

            // Close stops the search loop in Open, turns off status output and polling, and
            // disconnects the handler. Open's error path and its timeout path both end here.
            Close();
        }

        /// <summary>
        /// Call a property change event to notify that the search has started
        /// </summary>
        private void OnSearchStarted()
        {
            // Raise the event
            if (SearchStarted != null)
            {
                SearchStarted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Call a property change event to notify that the port has successfully connected to a receiver
        /// </summary>
        private void OnConnected()
        {
            // Raise the event
            Status1 = "Connected";

            // Status1 is set first, so PropertyChanged subscribers see "Connected" before any
            // Connected handler runs.
            if (Connected != null)
            {
                Connected(this, new EventArgs());
            }
        }

        /// <summary>
        /// Call a property change event to notify that the port has disconnected from a receiver
        /// </summary>
        private void OnDisconnected()
        {
            // Raise the event
            if (Disconnected != null)
            {
                // Close does not call this method, so disconnecting through Close raises no
                // Disconnected event.
                Disconnected(this, new EventArgs());
            }
        }

        #region Get/Set Connection Type for this port
        /// <summary>
        /// Connection type for this port
        /// </summary>
        public int ConnectionType { get; set; }

        #endregion

        /// <summary>
        /// Send a query to the receiver over CAN, and wait for a matching response. If a response is not recevied, then timeout
        /// </summary>
        /// <param name="eID">the message to query</param>
        /// <param name="iLoops">number of waits before timing out</param>
        /// <returns>true if it worked</returns>
        private bool bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs eID, int iLoops = 5)
        {
            // The lock stops one caller's clear-send-wait sequence from interleaving with
            // another's, since the single bGotResponse flag cannot tell replies apart.
            // WriteRawString takes the same lock.
            lock (responseLock)
            {
            /* start by assuming we did NOT get a response message */
            bGotResponse = false;

            /* re-run with 0 on loop counter to start */
            rxCANport.WriteGenericQueryMessage(eID, 0);

            /* wait for a response, or timeout */
            do
            {
                // The sleep comes before the check, so even an immediate reply costs at least one
                // 200 ms step.
                Thread.Sleep(c_iThreadSleep);

                // Post-decrement means the loop gives up one step after iLoops. With iLoops = 5 it
                // checks 5, 4, 3, 2, 1, 0 and returns false after six sleeps, about 1.2 s; the 30
                // used for $JSAVE allows about 6.2 s. A value of 0 or less still waits one step.
                if (iLoops-- <= 0)
                    return false;       /* no response in time - stop and return fail */
            } while (bGotResponse == false);

            // True only means that some proprietary reply arrived in time, not necessarily the one
            // queried. The callers shown ignore the result and read the database either way.
            return true;
            }
        }

        /// <summary>
        /// Query the receiver over CAN for all settings. Data will be updated in db
        /// </summary>
        /// <returns></returns>
        public void QueryAllSettings(int iCount = 1)
        {
            // Each pass sends 36 queries in a fixed order, plus five radio queries when db.VA320
            // is set. A silent receiver costs roughly 43 s per pass. An iCount of 0 or less sends
            // nothing.
            for (int i = 0; i < iCount; i++)
            {
                // Failed queries are neither retried nor reported. Since only the CAN callback
                // writes these fields, the database keeps its previous value for that setting.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.age);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.authorization);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.diff_include);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.gyroaid);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.diff);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.hbias);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.highmp);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.mask);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.modes);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.msep);
                // These N2K identity queries cover the five values that $JN2KSETUP,RESET re-reads,
                // plus model and version.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_cert);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_load);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_mcode);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_pcode);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_model);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.address);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_version);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.pbias);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.posoffset);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.raim);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.sbasprn);
                // The $JI command re-sends serialnum and extended_ji, then prints SerialNumber,
                // FleetNumber, HardwareVersion, ProductionDateCode, InUseAppFWVersion and
                // DSPVersion from the database.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.serialnum);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.subscription);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.tiltaid);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.baud_porta);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.jnp);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.smoothing);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.htau);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.hrtau);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.cogtau);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.spdtau);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.negtilt);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.flipboard);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.level);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.movingbase);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.extended_ji);


                /* query UHF stuff if receiver has a VA320 inside */
                if (db.VA320 == true)
                {
                    // The VA320 flag is checked on every pass, so a change during a multi-pass run
                    // takes effect on the next pass.
                    bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_VersionString);
                    bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_SerialNumber);
                    bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Frequency);
                    bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Mode);
                    bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_rxbytecount);
                }

                // Progress lines start from the second pass and use the zero-based pass index. A
                // count of 3 prints TRAFFIC,1 and TRAFFIC,2; a single pass prints nothing.
                if (i > 0)
                {
                    UpdateTerminal("$>MINIV,TRAFFIC," + i.ToString());
                }
            }
        }

        #region Processore Member
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Stop"></param>
        public void OnQuerySettings(ref Boolean Stop)
        {
            /* query everything once */
            QueryAllSettings(1);

            /* enable the output of receiver status document */
            byte[] outBytes = new byte[6];
            // A six-byte payload with byte 4 set to 1 turns the heave output on. Close sends the
            // same message with all six bytes zero to turn it off.
            outBytes[4] = 1;
            // The write is not followed by a wait, so no reply is required before the next message
            // goes out.
            rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.heave, outBytes);

            /* enable the output of intelliLite status document */
            outBytes[0] = 1;
            // outBytes is reused without clearing, so the intlt message goes out with both byte 0
            // and byte 4 set to 1. Only after both writes is the polled status timer started,
            // which begins the rd1/csep/diff cycle.
            rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.intlt, outBytes);

            /* start polled status timer */
            rxPolledStatusTimer.Enabled = true;
        }

        /// <summary>
        /// Call an event when new serial data comes in
        /// </summary>
        private void OnNewSerialDataReceived(byte[] inBytes, int size)
        {
            /* send the data out to any event handlers */
            if (NewSerialDataReceived != null)
                NewSerialDataReceived(this, inBytes, size);
        }


        /// <summary>
        /// This is a special string write that takes the string. Sends it out generically 
        /// and waits for the receiver to respond wiht a matching ACK/NAK
        /// In this way, new AgI asciiXML files can be supported
        /// </summary>
        /// <param name="str"></param>
        private void WriteRawStringWithQuery(string str, PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs mode)
        {
            // The raw write waits for a reply, then the query clears the flag and waits again. A
            // silent receiver therefore costs about 2.4 s here.
            WriteRawString(str);
            bSendQueryAndWaitForResponse(mode);
        }



        /// <summary>
        /// This is a special string write that takes the string. Sends it out generically 
        /// and waits for the receiver to respond wiht a matching ACK/NAK
        /// In this way, new AgI asciiXML files can be supported
        /// </summary>
        /// <returns>Returns true if the receiver reponded with a matching ACK</returns>
        private bool WriteRawString(string str)
        {
            // This takes the same lock as bSendQueryAndWaitForResponse, so raw writes and queries
            // never overlap their waits. The text goes out over the generic command ID with "\r\n"
            // appended.
            lock (responseLock)
            {
            /* start by assuming we did NOT get a response message */
            bGotResponse = false;

            /* re-run with 0 on loop counter to start */
            rxCANport.TransmitRawBytes(str + "\r\n", PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.gnss_generic_command);

            /* wait for a response, or timeout */
            int iTimeout = 5;
            // Same timing as a default query: up to six 200 ms steps, about 1.2 s, before
            // returning false.
            do
            {
                Thread.Sleep(c_iThreadSleep);

                if (iTimeout-- <= 0)
                    return false;       //no response in time - stop and return fail
            } while (bGotResponse == false);

            // WriteLine ignores this result everywhere it calls it, so the terminal shows the same
            // lines whether or not the receiver replied.
            return true;
            }
        }



        /// <summary>
        /// Write an extra string to the ASCII protocol terminal output
        /// </summary>
        private void UpdateTerminal(string str)
        {
            // The verbose setting is saved, forced on for this write, then restored. These lines
            // therefore always reach the terminal without changing the user's setting.
            bool bOldState = db.VerboseTerminalEnabled;
            db.VerboseTerminalEnabled = true;       //force it on
            db.AddToTerminalData(str + "\r\n");
            db.VerboseTerminalEnabled = bOldState;
        }

        /// <summary>
        /// General serial port send function
        /// </summary>
        /// <param name="str"></param>
        public void WriteLine(string str)
        {
            /* force upper case */
            str = str.ToUpper();

            /* these JRTK commands are deprecated - they are ignored */
            if (str == "$JRTK,1,OTHER")     /* send to either port A or port B */
                return;                     /* ignore it */

            // Every branch returns, so only the first match runs. Order matters wherever one
            // command is a prefix of another: $JDIFF,INCLUDE must precede $JDIFF, the listed
            // $JBIN/$JASC messages must precede the general $JASC/$JBIN branch, and every specific
            // command must precede the final raw pass-through. The $JRTK forms match exactly after
            // uppercasing, so any extra field sends them on to the generic write at the end.
            if (str == "$JRTK,1")           /* send to port A */
                return;                     /* ignore it */

            if (str == "$JRTK,6")           /* send to port A */
                return;                     /* ignore it */

            if (str == "$JRTK,18")          /* messages over port C input */
                return;                     /* ignore it */

            /* for OMS we don't want to do anything */
            if (str == "$JOMS")
                return;


            /* external receiver doesn't know how to parse these, so GPSCANPort decodes instead */
            if (str.StartsWith("$JSHOW"))
            {
                // Any command starting with $JSHOW is dropped; nothing is sent and nothing is
                // echoed.
                return;                  /* ignore them but we already captured the values into our database earlier */
            }


            /* <-- FW: 5.30 --> */
            if (str.StartsWith("$JRTCM3,INCLUDE"))
            {
                // Passed through as raw text and logged. No follow-up query is sent, so no
                // database value is refreshed for it.
                WriteRawString(str);
                UpdateTerminal("Generic CAN write: " + str);
                return;
            }


            /* <-- FW: 4.03 --> */
            if (str.StartsWith("$JNMEA,GGAALLGNSS"))
            {
                // Same raw pass-through and log line as the branch above.
                WriteRawString(str);
                UpdateTerminal("Generic CAN write: " + str);
                return;
            }

            /* <-- FW: 4.03 --> */
            if (str.StartsWith("$JLIM,PDOP"))
            {
                // Same raw pass-through; the PDOP limit is not queried back.
                WriteRawString(str);
                UpdateTerminal("Generic CAN write: " + str);
                return;
            }

            /* <-- FW: 4.02 --> */
            if (str.StartsWith("$JDIFFX,GNSSOUT"))
            {
                // Same raw pass-through for the GNSS output setting.
                WriteRawString(str);
                UpdateTerminal("Generic CAN write: " + str);
                return;
            }


            /* <-- FW: 3.02 --> */
            if (str.StartsWith("$JSAVE"))
            {
                // Save gets a 30-loop wait, about 6.2 s, instead of the default 5. "Save Complete"
                // is printed even when that wait times out.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.save, 30);
                UpdateTerminal("Save Complete");
                return;
            }


            /* <-- FW: 2.23 --> PGN 65280 */
            if (str.StartsWith("$JWCONFIG,12") || str.StartsWith("$JWCONF,12"))
            {
                // The comma count decides the form. "$JWCONFIG,12" (two parts) queries the
                // master/slave state, "$JWCONFIG,12,1" (three parts) sends the last value as one
                // byte, and any other count does nothing.
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 2)
                {
                    /* query for master/slave status */
                    bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.jwconf_master_slave);

                    return;
                }

                if (SubSentence.Length == 3)
                {
                    byte[] outBytes = new byte[1];

                    // byte.Parse throws on non-numeric text or values above 255. Nothing here
                    // catches it, so the exception reaches WriteLine's caller.
                    outBytes[0] = byte.Parse(SubSentence[2]);
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.jwconf_master_slave, outBytes);
                    return;
                }

                return;
            }


            // These output-message commands are forwarded only when they name PORTA or PORTB. Any
            // other port, such as PORTC, is dropped without a terminal line.
            if (str.StartsWith("$JBIN,1,") ||
                 str.StartsWith("$JBIN,99,") ||
                 str.StartsWith("$JBIN,100,") ||
                 str.StartsWith("$JBIN,69,") ||
                 str.StartsWith("$JASC,GPGST,") ||
                 str.StartsWith("$JASC,GPGSA,") ||
                 str.StartsWith("$JASC,D1,") ||
                 str.StartsWith("$JASC,GPZDA,") ||
                 str.StartsWith("$JASC,GPGNS,") ||
                 str.StartsWith("$JBIN,89,") ||
                 str.StartsWith("$JASC,GPHPR,") ||
                 str.StartsWith("$JASC,GPROT,") ||
                 str.StartsWith("$JASC,GPHEV,") ||
                 str.StartsWith("$JASC,PSAT,RTKSTAT,"))

            {
                if (str.Contains("PORTA") || str.Contains("PORTB"))
                {
                    WriteRawString(str);

                    UpdateTerminal("Generic CAN write: " + str);
                    return;
                }

                return;
            }


            // Remaining $JASC and $JBIN commands follow the same PORTA/PORTB rule, except for the
            // X message handled just below.
            if (str.StartsWith("$JASC,") || str.StartsWith("$JBIN,"))
            {
                //catch "X" messages
                if (str.StartsWith("$JASC,X,"))
                {
                    // X messages also pass for PORTC. They are cut to their first nine characters,
                    // so "$JASC,X,1,PORTC" becomes "$JASC,X,1" plus a line break, and
                    // WriteRawString then appends a second "\r\n".
                    if (str.Contains("PORTC") || str.Contains("PORTB"))
                    {
                        //strip off terminator in the string and re-add a newline
                        str = str.Substring(0, 9) + "\r\n";
                        WriteRawString(str);

                        UpdateTerminal("Debug X messages: " + str);
                        return;
                    }
                }

                // X messages that name neither PORTC nor PORTB fall through to this general check,
                // which still forwards PORTA.
                if (str.Contains("PORTA") || str.Contains("PORTB"))
                {
                    WriteRawString(str);

                    UpdateTerminal("Generic CAN write: " + str);
                    return;
                }

                return;
            }


            /* <-- FW: 2.15 --> - APP */
            if (str.StartsWith("$JAPP"))
            {
                // "$JAPP,O..." switches to the other application slot. The third byte carries the
                // slot not in use, 2 when slot 1 is active and 1 otherwise, based on the last
                // value the database received.
                if (str.Contains("$JAPP,O"))
                {
                    byte[] outBytes = new byte[3];

                    outBytes[0] = 0;
                    outBytes[1] = 0;

                    if (db.iInUseApplicationNumber == 1)
                        outBytes[2] = 2;
                    else
                        outBytes[2] = 1;

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.app, outBytes);
                    // Short pause after the switch, before the app query is sent.
                    Thread.Sleep(c_iThreadSleep);
                }

                /* must query in use, then other */
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.app);


                UpdateTerminal(str);
                // The echo lists in-use name, other name, in-use number, and the other number
                // derived the same way as the switch byte. After a switch it shows whatever the
                // app query managed to refresh.
                UpdateTerminal("$>JAPP," + db.InUseApplicationName + "," + db.OtherApplicationName + "," +
                                                        db.iInUseApplicationNumber.ToString() + "," + (db.iInUseApplicationNumber == 1 ? "2" : "1"));
                return;
            }


            /* JI */
            if (str.StartsWith("$JI"))
            {
                // Both queries run before printing, so the identity line uses the freshest values
                // the receiver returned within the waits.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.serialnum);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.extended_ji);


                UpdateTerminal(str);
                // The ",," followed by "," leaves two empty fields between the production date
                // code and the firmware version.
                UpdateTerminal("$>JI," + db.SerialNumber + "," + db.FleetNumber + "," + db.HardwareVersion + "," + db.ProductionDateCode + ",," +
                                "," + db.InUseAppFWVersion + "," + db.DSPVersion);
                return;
            }


            /* JT */
            if (str.StartsWith("$JT"))
            {
                // The echo shows whatever ReceiverEngine holds after the query; if no reply
                // arrived, that is the previous value.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.rxtype);


                UpdateTerminal(str);
                UpdateTerminal("$>JT," + db.ReceiverEngine);
                return;
            }

            /* JSYSVER */
            if (str.StartsWith("$JSYSVER"))
            {
                // Same pattern for the system version string held in db.Sysver.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.sysver);

                UpdateTerminal(str);
                UpdateTerminal("$>JSYSVER," + db.Sysver);
                return;
            }


            /* N2K Commands */
            #region N2K commands
            if (str.Contains("$JN2KSETUP,MCODE"))
            {
                // The N2K commands use Contains rather than StartsWith, so text before
                // "$JN2KSETUP" still matches. With three fields, the third is parsed as a 32-bit
                // integer and sent as four bytes in machine byte order; "…,MCODE,275" sends 13 01
                // 00 00 on little-endian hardware.
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 3)
                {
                    // Int32.Parse throws on non-numeric text, and the exception propagates out of
                    // WriteLine.
                    int i = Int32.Parse(SubSentence[2]);
                    byte[] b = BitConverter.GetBytes(i);

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_mcode, b);
                    // The pause lets the set land before the query. With only two fields the
                    // command is a pure query and this block is skipped.
                    Thread.Sleep(c_iThreadSleep);
                }

                // The query runs in both the set form and the query form. The echo then prints
                // db.sN2Kmcode as updated by the reply.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_mcode);

                UpdateTerminal(str);
                UpdateTerminal("$>JN2KSETUP,MCODE," + db.sN2Kmcode);
                return;
            }

            if (str.Contains("$JN2KSETUP,PCODE"))
            {
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 3)
                {
                    // The product code is parsed as a 16-bit value and sent as two bytes. Values
                    // outside -32768..32767 make Int16.Parse throw.
                    short u = Int16.Parse(SubSentence[2]);
                    byte[] b = BitConverter.GetBytes(u);

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_pcode, b);
                    Thread.Sleep(c_iThreadSleep);
                }
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_pcode);

                UpdateTerminal(str);
                UpdateTerminal("$>JN2KSETUP,PCODE," + db.sN2Kpcode);
                return;
            }

            if (str.Contains("$JN2KSETUP,LOAD"))
            {
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 3)
                {
                    //load priority must be two bytes for the N2K command
                    short u = byte.Parse(SubSentence[2]);
                    // byte.Parse limits the value to 0..255 before it is widened to short, so the
                    // payload is that byte followed by a zero: a load of 3 sends 03 00.
                    byte[] b = BitConverter.GetBytes(u);

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_load, b);
                    Thread.Sleep(c_iThreadSleep);
                }

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_load);

                UpdateTerminal(str);
                UpdateTerminal("$>JN2KSETUP,LOAD," + db.sN2Kload);
                return;
            }

            if (str.Contains("$JN2KSETUP,CERT"))
            {
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 3)
                {
                    //value must be two bytes for the N2K command
                    short u = byte.Parse(SubSentence[2]);
                    // Cert uses the same widening to a two-byte payload, with the high byte always
                    // zero.
                    byte[] b = BitConverter.GetBytes(u);

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_cert, b);
                    Thread.Sleep(c_iThreadSleep);
                }

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_cert);

                UpdateTerminal(str);
                UpdateTerminal("$>JN2KSETUP,CERT," + db.sN2Kcert);
                return;
            }

            if (str.Contains("$JN2KSETUP,ADDRESS"))
            {
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 3)
                {
                    // Address uses the same widening as well, so 35 sends 23 00.
                    short u = byte.Parse(SubSentence[2]);
                    byte[] b = BitConverter.GetBytes(u);

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.address, b);
                    Thread.Sleep(c_iThreadSleep);
                }

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.address);

                UpdateTerminal(str);
                UpdateTerminal("$>JN2KSETUP,ADDRESS," + db.sN2Kaddress);
                return;
            }

            if (str.Contains("$JN2KSETUP,VERSION"))
            {
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 3)
                {
                    // The version text is sent as the ASCII bytes of the third field. WriteLine
                    // uppercased the whole command first, so lowercase letters arrive uppercased.
                    // A comma inside the text creates extra fields, and the set is then skipped.
                    byte[] b = System.Text.Encoding.ASCII.GetBytes(SubSentence[2]);

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_version, b);
                    Thread.Sleep(c_iThreadSleep);
                }

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_version);

                UpdateTerminal(str);
                UpdateTerminal("$>JN2KSETUP,VERSION," + db.sN2Kversion);
                return;
            }

            if (str.Contains("$JN2KSETUP,MODEL"))
            {
                string[] SubSentence = str.Split(Convert.ToChar(","));

                if (SubSentence.Length == 3)
                {
                    // Model text follows the same rules, including uppercasing and the three-field
                    // requirement.
                    byte[] b = System.Text.Encoding.ASCII.GetBytes(SubSentence[2]);
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_model, b);
                    Thread.Sleep(c_iThreadSleep);
                }

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_model);

                UpdateTerminal(str);
                UpdateTerminal("$>JN2KSETUP,MODEL," + db.sN2Kmodel);
                return;
            }

            if (str.Contains("$JVERSION"))
            {
                // Both version queries run before db.ControlVersion is printed. The multi-frame
                // 0x8004 case and the single-frame 0x0005 case each overwrite it in their own
                // format.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.version_num);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.version_name);

                UpdateTerminal(str);
                UpdateTerminal("$>JVERSION," + db.ControlVersion);
                return;
            }

            // Sends a one-byte reset payload of 1, waits a fixed five seconds, then re-reads the
            // five N2K identity values. The final OK line is printed whatever those queries
            // return.
            if (str.Contains("$JN2KSETUP,RESET"))
            {
                byte[] b = new byte[1];
                b[0] = 1;
                rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.reset, b);

                UpdateTerminal(str);

                Thread.Sleep(5000);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.address);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_cert);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_load);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_pcode);
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.n2k_mcode);


                UpdateTerminal("$>JN2KSETUP,RESET,OK");
                return;
            }
            #endregion N2K commands


            /* JDIFF,INCLUDE */
            if (str.StartsWith("$JDIFF,INCLUDE") || str.StartsWith("$JDIFFX,INCLUDE") || str.StartsWith("$JDIFF,EXCLUDE") || str.StartsWith("$JDIFFX,EXCLUDE"))
            {
                // INCLUDE and EXCLUDE for both $JDIFF and $JDIFFX go out as raw text, and the
                // refreshed include flags print through db.GetDiffIncludeString. This branch must
                // stay ahead of the plain $JDIFF branch, which would otherwise take them.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.diff_include);


                UpdateTerminal(str);
                UpdateTerminal("$>JDIFF,INCLUDE" + db.GetDiffIncludeString());
                return;
            }


            /* JDIFF */
            if (str.StartsWith("$JDIFF"))
            {
                // Any other $JDIFF or $JDIFFX command lands here. The echoed source and type
                // strings are the ones the 0x008 case of CANdataProcessor sets.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.diff);


                UpdateTerminal(str);
                UpdateTerminal("$>JDIFF," + db.DataRxConfig.DiffSource + "," + db.DataRxConfig.DiffType);
                return;
            }


            /* JMODE */
            if (str.StartsWith("$JMODE"))
            {
                // Any command starting with $JMODE is sent raw. It is echoed as $>JMODES plus
                // db.GetModesString, whose flags the 0x000A case fills from a bitmask.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.modes);

                UpdateTerminal(str);
                UpdateTerminal("$>JMODES" + db.GetModesString());
                return;
            }


            /* JSBASPRN */
            if (str.StartsWith("$JWAASPRN") || str.StartsWith("$JSBASPRN") || str.StartsWith("$JGEO"))
            {
                // The three SBAS PRN spellings share one query. The echoed list is built by the
                // 0x000B case, for example "131,135,AUTO".
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.sbasprn);


                UpdateTerminal(str);
                UpdateTerminal("$>JSBASPRN," + db.DataRxConfig.SBASPRNS);
                return;
            }


            /* JBAUD */
            if (str.StartsWith("$JBAUD"))
            {
                // Only PORTA baud commands are handled. Anything else prints an error line and
                // sends nothing to the receiver.
                if (str.Contains("PORTA"))
                {
                    WriteRawString(str);
                    Thread.Sleep(c_iThreadSleep);

                    bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.baud_porta);


                    UpdateTerminal(str);
                    // The printed baud is the 32-bit value the 0x000C case reads from data bytes
                    // 2..5.
                    UpdateTerminal("$>JBAUD," + db.DataConfigPortA.iBaudRate.ToString() + ",PORTA");
                    return;
                }
                else
                {
                    UpdateTerminal(str);
                    UpdateTerminal("$> Invalid JBAUD command");
                    return;
                }
            }


            /* JMASK */
            if (str.StartsWith("$JMASK"))
            {
                // The mask angle echo is the raw byte stored by the 0x000D case.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.mask);


                UpdateTerminal(str);
                UpdateTerminal("$>JMASK," + db.DataRxConfig.iMaskAngle.ToString());
                return;
            }


            /* JATT,TILTAID */
            if (str.StartsWith("$JATT,TILTAID"))
            {
                // The echo prints YES only when the receiver reported 1 in its reply byte.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.tiltaid);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,TILTAID," + db.DataVectorConfig.TiltAid);
                return;
            }


            /* JATT,TILTCAL */
            if (str.StartsWith("$JATT,TILTCAL"))
            {
                // TILTCAL is a one-byte trigger with no follow-up query. OK is printed at once,
                // without waiting for any reply.
                byte[] outBytes = new byte[1];
                outBytes[0] = 1;

                rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.tiltcal, outBytes);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,TILTCAL,OK");
                return;
            }


            /* JATT,HBIAS */
            if (str.StartsWith("$JATT,HBIAS"))
            {
                // HBIAS echoes a signed 32-bit raw value divided by 1000, so raw 1500 prints 1.5.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.hbias);

                UpdateTerminal(str);
                UpdateTerminal("$>JATT,HBIAS," + db.DataVectorConfig.HBias);
                return;
            }


            /* JATT,PBIAS */
            if (str.StartsWith("$JATT,PBIAS"))
            {
                // PBIAS arrives as a 16-bit raw value, also divided by 1000, so raw -250 prints
                // -0.25.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.pbias);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,PBIAS," + db.DataVectorConfig.PBias);
                return;
            }


            /* JATT,GYROAID */
            if (str.StartsWith("$JATT,GYROAID"))
            {
                // GYROAID follows the same YES/NO rule as tilt aid.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.gyroaid);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,GYROAID," + db.DataVectorConfig.GyroAid);
                return;
            }


            /* JRESET or JBOOT */
            if (str.StartsWith("$JRESET") || str.StartsWith("$JBOOT"))
            {
                // The command goes out both ways: first as raw text, then as a binary reset
                // message with payload 05 00. Nothing is echoed and no query follows.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                byte[] outBytes = new byte[2];
                outBytes[0] = 5;
                outBytes[1] = 0;

                rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.reset, outBytes);
                return;
            }


            /* JRAIM */
            if (str.StartsWith("$JRAIM"))
            {
                // Three values are echoed. The first is a plain integer; the other two are 16-bit
                // raw values divided by 1000, so raw 10 prints 0.01.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.raim);


                UpdateTerminal(str);
                UpdateTerminal("$>JRAIM," + db.DataVectorConfig.RAIMHPR + "," + db.DataVectorConfig.RAIMProbHPR + "," + db.DataVectorConfig.RAIMProbFalse);
                return;
            }


            /* JATT,HIGHMP */
            if (str.StartsWith("$JATT,HIGHMP"))
            {
                // HIGHMP prints YES only for a reply byte of 1.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.highmp);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,HIGHMP," + db.DataVectorConfig.HIGHMP);
                return;
            }


            /* JAGE */
            if (str.StartsWith("$JAGE"))
            {
                // The differential age limit is echoed as the 16-bit value from the 0x0018 case.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.age);


                UpdateTerminal(str);
                UpdateTerminal("$>JAGE," + db.DataRxConfig.MaxDiffAge);
                return;
            }


            /* JATT,MSEP */
            if (str.StartsWith("$JATT,MSEP"))
            {
                // MSEP is a 32-bit raw value in thousandths, so 2000 prints 2.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.msep);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,MSEP," + db.DataVectorConfig.MSEP);
                return;
            }


            /* JATT,CSEP */
            if (str.StartsWith("$JATT,CSEP"))
            {
                // CSEP uses the same thousandths scaling as MSEP.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.csep);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,CSEP," + db.DataVectorConfig.CSEP);
                return;
            }


            /* JK */
            if (str.StartsWith("$JK"))
            {
                // Any command starting with $JK lands here. The echo prints RxSubscriptionValue in
                // uppercase hex, so 19 prints 13.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.subscription);


                UpdateTerminal(str);
                UpdateTerminal("$>JK," + db.RxSubscriptionValue.ToString("X"));
                return;
            }


            /* JPOSOFFSET */
            if (str.Contains("$JPOSOFFSET"))
            {
                // $JPOSOFFSET is swallowed without sending or echoing anything. It uses Contains,
                // so it matches anywhere in the string.
                return;
            }


            /* JNP */
            if (str.StartsWith("$JNP"))
            {
                // The echo prints the decimal-places count taken from data byte 2 of the reply.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.jnp);


                UpdateTerminal(str);
                UpdateTerminal("$>JNP," + db.DataRxConfig.Decimals);
                return;
            }


            /* JSMOOTH */
            if (str.StartsWith("$JSMOOTH"))
            {
                // The smoothing time is echoed as the 16-bit raw value, with no scaling.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.smoothing);


                UpdateTerminal(str);
                UpdateTerminal("$>JSMOOTH," + db.DataRxConfig.SmoothingTime);
                return;
            }


            /* JATT,HTAU */
            if (str.StartsWith("$JATT,HTAU"))
            {
                // All four TAU settings share one pattern: raw write, pause, query, then an echo
                // of a 16-bit raw value divided by 10, so raw 25 prints 2.5.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.htau);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,HTAU," + db.DataVectorConfig.HTAU);
                return;
            }


            /* JATT,HRTAU */
            if (str.StartsWith("$JATT,HRTAU"))
            {
                // Same pattern for HRTAU.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.hrtau);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,HRTAU," + db.DataVectorConfig.HRTAU);
                return;
            }


            /* JATT,COGTAU */
            if (str.StartsWith("$JATT,COGTAU"))
            {
                // Same pattern for COGTAU.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.cogtau);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,COGTAU," + db.DataVectorConfig.COGTAU);
                return;
            }


            /* JATT,SPDTAU */
            if (str.StartsWith("$JATT,SPDTAU"))
            {
                // Same pattern for SPDTAU.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.spdtau);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,SPDTAU," + db.DataVectorConfig.SPDTAU);
                return;
            }


            /* JATT,NEGTILT */
            if (str.StartsWith("$JATT,NEGTILT"))
            {
                // NEGTILT, FLIPBRD and LEVEL print YES only when the reply byte is 1.
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.negtilt);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,NEGTILT," + db.DataVectorConfig.NegativeTilt);
                return;
            }


            /* JATT,FLIPBRD */
            if (str.StartsWith("$JATT,FLIPBRD"))
            {
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.flipboard);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,FLIPBRD," + db.DataVectorConfig.FlipBoard);
                return;
            }


            /* JATT,LEVEL */
            if (str.StartsWith("$JATT,LEVEL"))
            {
                WriteRawString(str);
                Thread.Sleep(c_iThreadSleep);

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.level);


                UpdateTerminal(str);
                UpdateTerminal("$>JATT,LEVEL," + db.DataVectorConfig.Level);
                return;
            }


            /* JCANOPENSETUP,ACTIVE CANOpen parameter changes.  Show WARNING that unit will disconnect */
            #region CANOpen setup
            if (str.Contains("$JCANOPENSETUP,ACTIVE"))
            {
                /* if we're changing to CANopen, must show warning to user that we'll bounce the communications connection as it tries to revert back to CAN230 wiring */
                if (str.Contains(",1"))
                {
                    // Mode byte 1 selects CANopen. Afterwards only the polled status timer is
                    // stopped; Close is not called, so the handler stays connected until the user
                    // disconnects.
                    byte[] outBytes = new byte[1];
                    outBytes[0] = 1;
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.canmode, outBytes);

                    UpdateTerminal("$>JCANOPENSETUP,ACTIVE,1");
                    UpdateTerminal("CAN mode changed to CANopen. You can disconnect from the receiver now.");

                    rxPolledStatusTimer.Enabled = false;

                    return;
                }

                /* if we're changing to CANopen, must show warning to user that we'll bounce the communications connection as it tries to revert back to CAN230 wiring */
                if (str.Contains(",2"))
                {
                    // Mode byte 2 is the same switch with auto-start; again only the polling timer
                    // is stopped.
                    byte[] outBytes = new byte[1];
                    outBytes[0] = 2;
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.canmode, outBytes);

                    UpdateTerminal("$>JCANOPENSETUP,ACTIVE,2");
                    UpdateTerminal("CAN mode changed to CANopen with auto-start. You can disconnect from the receiver now.");

                    rxPolledStatusTimer.Enabled = false;

                    return;
                }


                /* if we're changing to N2K, must show warning to user that we'll bounce the communications connection as it tries to revert back to CANopen wiring */
                if (str.Contains(",0"))
                {
                    // Byte 0 returns to NMEA2000. Polling keeps running, and the stored CANopen
                    // node ID is reset to 0, which suppresses the reminder printed by the query
                    // form below.
                    byte[] outBytes = new byte[1];
                    outBytes[0] = 0;
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.canmode, outBytes);

                    UpdateTerminal("$>JCANOPENSETUP,ACTIVE,0");
                    UpdateTerminal("CAN mode changed to NMEA2000.");

                    rxCANport.uiHGNSSCANopenNodeID = 0;
                    return;
                }


                /* query mode */
                UpdateTerminal("$>JCANOPENSETUP,ACTIVE,0");
                // The query form always prints ACTIVE,0. A nonzero node ID recorded by the handler
                // adds a reminder line. With a zero node ID the method simply ends, because
                // everything that follows is an else-if of this branch and the generic write is
                // not reached.
                if (rxCANport.uiHGNSSCANopenNodeID != 0)
                {
                    UpdateTerminal("This receiver was initially found at CANopen nodeID " + rxCANport.uiHGNSSCANopenNodeID.ToString() + ". You will be prompted to change back to CANopen mode when you disconenct.");
                    return;
                }
            }
            #endregion

            /* MINIV,DIAGNOSTICS */
            #region Diagnostics
            else if (str.Contains("MINIV,DIAGNOSTICS"))
            {
                // Diagnostics on and off are one-byte switches. Text with neither ,YES nor ,NO
                // leaves the chain without sending or printing anything.
                if (str.Contains(",YES"))
                {
                    byte[] outBytes = new byte[1];
                    outBytes[0] = 1;

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.diagnostics, outBytes);

                    UpdateTerminal("$>MINIV,DIAGNOSTICS,YES");
                    return;
                }

                if (str.Contains(",NO"))
                {
                    byte[] outBytes = new byte[1];
                    outBytes[0] = 0;

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.diagnostics, outBytes);

                    UpdateTerminal("$>MINIV,DIAGNOSTICS,NO");
                    return;
                }

            }
            #endregion

            /* MINIV,TESTPAGE */
            else if (str.Contains("MINIV,TESTPAGE"))
            {
                // The choice is stored in the registry handler singleton so it persists. With
                // neither option the branch just reports the stored value.
                if (str.Contains(",YES"))
                {
                    /* save the test page state in the registry for the next time */
                    PM3.PocketMaxRegistryHandler.Instance.miniVTestPage = true;
                }
                else if (str.Contains(",NO"))
                {
                    /* save the test page state in the registry for the next time */
                    PM3.PocketMaxRegistryHandler.Instance.miniVTestPage = false;
                }

                UpdateTerminal("$>MINIV,TESTPAGE," + (PM3.PocketMaxRegistryHandler.Instance.miniVTestPage ? "YES" : "NO"));
                return;
            }

            /* MINIV,TRAFFIC */
            else if (str.Contains("MINIV,TRAFFIC,"))
            {
                // The traffic count is the text after the last comma. MINIV,TRAFFIC,10 runs ten
                // QueryAllSettings passes about a second later; non-numeric text falls back to 1;
                // zero or negative counts parse but run no pass.
                try
                {
                    /* extract traffic count from command */
                    string sLastField = str.Substring(str.LastIndexOf(',') + 1);

                    /* if number is 1, then traffic is 1 off, 10 yields every 10th, etc. */
                    iTrafficCount = int.Parse(sLastField);
                }
                catch (Exception)
                {
                    /* fall back to a single pass */
                    iTrafficCount = 1;
                }

                /* turn on the timer */
                rxTrafficGenerator.Enabled = true;


                // The echo confirms the count actually used, including the fallback of 1.
                UpdateTerminal("$>MINIV,TRAFFIC," + iTrafficCount.ToString());
                return;
            }



            /* JRADIO */
            #region JRADIO,MODE, JRADIO,FREQUENCY
            else if (str.Contains("$JRADIO,MODE"))
            {
                // The last field is tried as a number first; a non-number goes to the named
                // options in the catch block.
                string sLastField = str.Substring(str.LastIndexOf(',') + 1);

                try
                {
                    /* assume the value is numeric */
                    byte[] outBytes = new byte[3];
                    // A numeric mode goes out as three bytes with only the first one set. The cast
                    // to byte keeps only the low eight bits of the parsed int.
                    outBytes[0] = (byte)int.Parse(sLastField);
                    outBytes[1] = 0;
                    outBytes[2] = 0;
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Mode, outBytes);
                }
                catch (Exception)
                {
                    /* strip a trailing \r\n before matching the option names */
                    sLastField = sLastField.TrimEnd("\r\n".ToCharArray());

                    // A bare "$JRADIO,MODE" leaves "MODE" as the last field. It is skipped, so the
                    // command acts as a pure query.
                    if (sLastField != "MODE") /* can happen on intermittent reads */
                    {
                        byte[] outBytes = new byte[3];
                        outBytes[0] = 0;
                        outBytes[1] = 0;
                        outBytes[2] = 0;

                        // Names map to mode numbers 0 to 12; AUTO sends mode 0 with the second
                        // byte set to 1. A name that matches none of them still sends the all-zero
                        // payload, the same bytes as PC1.
                        try
                        {

                            /* special conversions for non-numbers */
                            if (sLastField == "PC1")
                                outBytes[0] = 0;
                            else if (sLastField == "PC2")
                                outBytes[0] = 1;
                            else if (sLastField == "PC3")
                                outBytes[0] = 2;
                            else if (sLastField == "PC4")
                                outBytes[0] = 3;
                            else if (sLastField == "PC5")
                                outBytes[0] = 4;
                            else if (sLastField == "PC6")
                                outBytes[0] = 5;
                            else if (sLastField == "TRIMTALK1")
                                outBytes[0] = 6;
                            else if (sLastField == "TRIMTALK2")
                                outBytes[0] = 7;
                            else if (sLastField == "SATEL1")
                                outBytes[0] = 8;
                            else if (sLastField == "SATEL2")
                                outBytes[0] = 9;
                            else if (sLastField == "SATEL3")
                                outBytes[0] = 10;
                            else if (sLastField == "SATEL4")
                                outBytes[0] = 11;
                            else if (sLastField == "HGNSS")
                                outBytes[0] = 12;
                            else if (sLastField == "AUTO")
                            {
                                outBytes[0] = 0;
                                outBytes[1] = 1;
                            }


                            rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Mode, outBytes);
                        }
                        catch (Exception)
                        {
                            /* must not be an unrecognized string option, just ignore it */
                        }
                    }
                }

                // The query runs for every form, including failed parses. The echo then shows
                // db.sUHFRadioMode as refreshed by the 0x0062 reply.
                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Mode);


                UpdateTerminal("$>JRADIO,MODE," + db.sUHFRadioMode);
                return;
            }
            else if (str.Contains("$JRADIO,FREQUENCY"))
            {
                try
                {
                    /* get string following comman, convert to int */
                    string sLastField = str.Substring(str.LastIndexOf(',') + 1);
                    // Megahertz text is scaled to hertz and sent little-endian in the first four
                    // of five bytes: "450.5" gives 450500000 = 0x1ADA15A0, sent as A0 15 DA 1A 00.
                    // On a parse failure the empty catch skips the set and only the query follows.
                    int iFrequency = (int)(double.Parse(sLastField) * 1000000);

                    byte[] outBytes = new byte[5];

                    outBytes[0] = (byte)((iFrequency & 0xFF));
                    outBytes[1] = (byte)((iFrequency & 0xFF00) >> 8);
                    outBytes[2] = (byte)((iFrequency & 0xFF0000) >> 16);
                    outBytes[3] = (byte)((iFrequency & 0xFF000000) >> 24);
                    outBytes[4] = 0;

                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Frequency, outBytes);
                }
                catch (Exception)
                {
                }

                bSendQueryAndWaitForResponse(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.UHFradio_Frequency);

                // The frequency is echoed with six decimals from db.dUHFRadioFrequency, which the
                // 0x0064 case fills.
                UpdateTerminal("$>JRADIO,FREQUENCY," + db.dUHFRadioFrequency.ToString("0.000000"));
                return;
            }
            #endregion

            /* debug output */
            #region $H200,ON, $H200,OFF
            else if (str.Contains("$H200,ON"))
            {
                // $H200,ON and $H200,OFF switch the debug output with a one-byte 1 or 0, and no
                // query follows.
                byte[] outBytes = new byte[1];

                outBytes[0] = 1;
                rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.debug, outBytes);
                UpdateTerminal("$>H200,ON");
                return;
            }

            else if (str.Contains("$H200,OFF"))
            {
                byte[] outBytes = new byte[1];

                outBytes[0] = 0;
                rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.debug, outBytes);
                UpdateTerminal("$>H200,OFF");
                return;
            }
            #endregion debug 

            else
            {
                /* otherwise, just send the generic command and let the receiver figure it out */
                WriteRawString(str);
                // Anything unmatched is forwarded raw. OK is printed whether or not the receiver
                // replied within the wait.
                UpdateTerminal("Generic CAN write: " + str);
                UpdateTerminal("OK");
                return;
            }
        }
        #endregion


        /// <summary>
        /// A generic function for MINIV application to write some byte data out to the receiver. This is used for updating a PowerPC
        /// </summary>
        public void WriteBytes(byte[] inbytes, int size)
        {
            // The whole array goes out over the generic command ID; size is used only in the log
            // line. The 200 ms pause follows every call.
            rxCANport.TransmitRawBytes(inbytes, PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.gnss_generic_command, false);
            System.Threading.Thread.Sleep(c_iThreadSleep);

            UpdateTerminal("Generic CAN WriteBytes " + size.ToString());
        }


        #region ISerialStreamMember
        /// <summary>
        /// 
        /// </summary>
        public void Open()
        {
            // Open blocks its caller. It starts the search, then polls the handler every 100 ms
            // until the handler reports done or error, StopReadingPortData turns true, or about 60
            // s pass.
            StopReadingPortData = false;

            Status1 = "";
            Status2 = "";

            // 600 steps of 100 ms. The post-decrement check fires on the 601st step, about 60.1 s.
            int iTimeout = 600;

            /* Find a receiver on the CAN port. Will return when a matching receiver is found, or will timeout */
            rxCANport.FindReceiver(sPortName, sPortDescriptor, false, sBaudRate);
            do
            {
                // Any status other than _Done and _Error keeps the loop going and only refreshes
                // the Status1 text.
                PribeTro.ReceiverInterface.eReceiverPort_Status eRcvrCANPortStatus = rxCANport.GetReceiverStatus();

                switch (eRcvrCANPortStatus)
                {
                    /* finished without error */
                    case PribeTro.ReceiverInterface.eReceiverPort_Status._Done:

                        /* grab rest of data from the receiver */
                        Status2 = "Querying Receiver Settings...";
                        // Settings are queried before Connected is raised, so subscribers see a
                        // filled database. Against a silent receiver this step alone takes about
                        // 43 s or more.
                        OnQuerySettings(ref StopReadingPortData);

                        /* indicate connected */
                        OnConnected();
                        return;

                    /* Quit with an error */
                    case PribeTro.ReceiverInterface.eReceiverPort_Status._Error:
                        // OnSearchCancelled raises SearchCancelled, then calls Close.
                        OnSearchCancelled();
                        return;
                }

                /* Update receiver status text */
                Status1 = rxCANport.GetReceiverStatusString();

                // Status1 may be assigned the same text every step; its setter raises an event
                // only when the text changes.
                Thread.Sleep(100);

                /* handle overall timeout */
                if (iTimeout-- == 0)
                {
                    // The timeout takes the same cancel path as an error. If Close ends the loop
                    // from another thread instead, no event is raised.
                    OnSearchCancelled();
                    return;
                }
            } while (StopReadingPortData == false);
        }

        /// <summary>
        /// 
        /// </summary>	
        public void Close()
        {
            // The stop flag is set first so that a search still polling in Open ends.
            StopReadingPortData = true;

            /* force-off the heave and interlite timers before disconnecting */
            if (rxCANport.bIsOpen() == true)
            {
                try
                {
                    /* disable output of receiver status document */
                    byte[] outBytes = new byte[6];
                    // A six-byte all-zero payload turns off both outputs that OnQuerySettings
                    // enabled. Write failures are swallowed so the disconnect still happens.
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.heave, outBytes);

                    /* disable output of intelliLite status document */
                    rxCANport.WriteGenericMessage(PribeTro.RxCANPort.ReceiverCANPort.eProprietaryCANMessageIDs.intlt, outBytes);
                }
                catch (Exception)
                {
                }
            }

            // Only the polled status timer is stopped here; the traffic generator is left as it
            // is.
            rxPolledStatusTimer.Enabled = false;

            // Disconnecting the handler ends the callbacks into CANdataProcessor.
            rxCANport.Disconnect();
        }

        /// <summary>
        /// 
        /// </summary>
        public void ResetConnectionTimer()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean IsOpen
        {
            get
            {
                // Reports the handler's state directly; no open flag is cached in this class.
                return rxCANport.bIsOpen();
            }
        }

        /// <summary>
        /// Usually used by the bootloader to disable connection timeout errors in the monitor.
        /// </summary>
        public Boolean IgnoreTimeout
        {
            get
            {
                // Always true, and assignments are ignored, so callers cannot re-enable timeout
                // checking for this port.
                return true;
            }
            set
            {
            }
        }



        /// <summary>
        /// 
        /// </summary>
        public void SetConnection(string sPortName_, string sPortDescription_, string sBaudRate_)
        {
            // Only stores the values; nothing is sent until Open runs.
            sPortName = sPortName_;
            sPortDescriptor = sPortDescription_;
            sBaudRate = sBaudRate_;
        }




        /// <summary>
        /// Occurs when the Search is cancelled.
        /// </summary>
        public event EventHandler SearchCancelled;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler SearchStarted;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// 
        /// </summary>
        public event StringChangedEventArgs PropertyChanged;
        #endregion

        #region IProcessors Members

        /// <summary>
        /// 
        /// </summary>
        public event NMEADataEventArgs NewASCIIData;

        /// <summary>
        /// 
        /// </summary>
        public event BinaryDataEventArgs NewBinaryData;

        /// <summary>
        /// 
        /// </summary>
        public event CorrectionDataEventArgs NewCorrectionsData;

        /// <summary>
        /// 
        /// </summary>
        public void ClearSerialBuffer()
        { }

        /// <summary>
        /// 
        /// </summary>
        public event QuerySettingsEventArgs QuerySettings;

        /// <summary>
        /// 
        /// </summary>
        public event NewSerialDataEventArgs NewSerialDataReceived;

        /// <summary>
        /// 
        /// </summary>
        public TimeSpan TimeSinceDataReceived
        {
            get
            {
                //Serial stream with only generated data, so most recent time always!
                TimeSpan ConstSpan = new TimeSpan(0, 0, 1);
                // Returns a constant one-second span whatever the traffic, so callers cannot use
                // it to detect a silent receiver.
                return ConstSpan;
            }
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        private bool StopReadingPortData = false;

        #region Status Display Variables
        /// <summary>
        /// 
        /// </summary>
        private String _Status1 = "";
        public String Status1
        {
            get
            {
                return _Status1;
            }
            set
            {
                // Raises PropertyChanged only when the text actually changes, so Open can assign
                // the same status every 100 ms without flooding subscribers.
                if (_Status1 != value)
                {
                    _Status1 = value;
                    OnPropertyChanged("Status1", value);
                }
            }
        }

        private String _Status2 = "";
        public String Status2
        {
            get
            {
                return _Status2;
            }
            set
            {
                // Same change check as Status1.
                if (_Status2 != value)
                {
                    _Status2 = value;
                    OnPropertyChanged("Status2", value);
                }
            }
        }
        #endregion Status Display Variables

        #region N2K/J1939 parsing
        /// <summary>
        /// One buffer is shared by N2K and proprietary multi-frame reassembly, so only one message
        /// can be in progress at a time; msgMutex guards it.
        /// </summary>
        private List<byte> lbMultiFrameMessage;
        /// <summary>
        /// Payload length read from the first frame. Reassembly completes once the buffer holds at
        /// least this many bytes. Clearing the buffer does not reset this value.
        /// </summary>
        int iMultiframe_ExpectedBytes;
        /// <summary>
        /// For N2K messages this holds the first frame's CAN ID. For proprietary messages it holds
        /// the 16-bit ID from data bytes 2 and 3, which CANdataProcessor switches on.
        /// </summary>
        int iMultiFrame_MessageID;

        /// <summary>
        /// Converts radians to degrees: π/2 gives 90.
        /// </summary>
        private double RAD2DEG(double dValue)
        {
            return dValue / (2 * Math.PI) * 360.0;
        }




        private Boolean bPackMultiframeN2KMessage(Peak.Can.Basic.TPCANMsg canMsg)
        {
            // Takes msgMutex on entry. Every false return releases it here, but on a true return
            // it stays held and the caller must finish with ClearMultiFrameAndReleaseMutex. A
            // frame whose data byte 0 has a low nibble of 0 starts a message: byte 1 is the total
            // length and bytes 2..7 are the first six payload bytes.
            msgMutex.WaitOne();

            if (lbMultiFrameMessage.Count == 0)
            {
                lbMultiFrameMessage.Clear();

                // While the buffer is empty, frames whose low nibble is not 0 are dropped, so
                // reassembly only ever starts at a first frame.
                if ((canMsg.DATA[0] & 0x0F) == 0)
                {
                    iMultiframe_ExpectedBytes = canMsg.DATA[1];
                    iMultiFrame_MessageID = (int)canMsg.ID;

                    lbMultiFrameMessage.Add(canMsg.DATA[2]);
                    lbMultiFrameMessage.Add(canMsg.DATA[3]);
                    lbMultiFrameMessage.Add(canMsg.DATA[4]);
                    lbMultiFrameMessage.Add(canMsg.DATA[5]);
                    lbMultiFrameMessage.Add(canMsg.DATA[6]);
                    lbMultiFrameMessage.Add(canMsg.DATA[7]);
                }
                else
                {
                    // ignore non-first-frames until we get the header
                }
            }
            else
            {
                // Each continuation frame adds seven bytes, data bytes 1..7, in arrival order; its
                // low nibble is not checked. A 43-byte message completes after the first frame
                // plus six more, 6 + 6 × 7 = 48 bytes, the last five being padding.
                lbMultiFrameMessage.Add(canMsg.DATA[1]);
                lbMultiFrameMessage.Add(canMsg.DATA[2]);
                lbMultiFrameMessage.Add(canMsg.DATA[3]);
                lbMultiFrameMessage.Add(canMsg.DATA[4]);
                lbMultiFrameMessage.Add(canMsg.DATA[5]);
                lbMultiFrameMessage.Add(canMsg.DATA[6]);
                lbMultiFrameMessage.Add(canMsg.DATA[7]);

                /* we must be building a frame for the same messageID or there's a problem - drop everything */
                if (iMultiFrame_MessageID != canMsg.ID)
                {
                    // A continuation frame with a different CAN ID discards the whole partial
                    // message, including the seven bytes just added.
                    lbMultiFrameMessage.Clear();

                    iMultiFrame_MessageID = 0;
                    msgMutex.ReleaseMutex();

                    return false;
                }
            }

            /* if we previously found a header, and we got all the subsequent bytes, then we need to stop this, and process the message */
            if (lbMultiFrameMessage.Count >= iMultiframe_ExpectedBytes)
            {
                // An empty buffer at this point means a non-first frame was just dropped while the
                // stored length was 0 or less. Nothing is complete, so the mutex is released.
                if (lbMultiFrameMessage.Count == 0)
                {
                    msgMutex.ReleaseMutex();
                    return false;
                }
                else
                    return true;
            }

            /* otherwise haven't received everything yet */
            msgMutex.ReleaseMutex();
            return false;
        }






        private Boolean bPackMultiframeProprietaryMessage(Peak.Can.Basic.TPCANMsg canMsg)
        {
            // Same mutex ownership as the N2K packer. A proprietary first frame carries a length
            // in data byte 1, from which 2 is subtracted, and four payload bytes in bytes 4..7.
            // Byte 1 = 20 gives 18 expected bytes, reached after 4 + 7 + 7, that is three frames.
            msgMutex.WaitOne();

            // No first-frame check is made here: any frame of this format that arrives while the
            // buffer is empty is treated as the header.
            if (lbMultiFrameMessage.Count == 0)
            {
                lbMultiFrameMessage.Clear();

                iMultiframe_ExpectedBytes = canMsg.DATA[1] - 2; /* .Net in 2.0 doesn't store 0x0200, which is 2 - it stores 2 and adjust the opDataBlock[] accordingly */
                // The ID is built low byte first, so data bytes 0x04 and 0x80 give 0x8004.
                iMultiFrame_MessageID = canMsg.DATA[2] + (canMsg.DATA[3] << 8);

                lbMultiFrameMessage.Add(canMsg.DATA[4]);
                lbMultiFrameMessage.Add(canMsg.DATA[5]);
                lbMultiFrameMessage.Add(canMsg.DATA[6]);
                lbMultiFrameMessage.Add(canMsg.DATA[7]);
            }
            else
            {
                // Continuations are appended without an ID check, unlike the N2K packer.
                lbMultiFrameMessage.Add(canMsg.DATA[1]);
                lbMultiFrameMessage.Add(canMsg.DATA[2]);
                lbMultiFrameMessage.Add(canMsg.DATA[3]);
                lbMultiFrameMessage.Add(canMsg.DATA[4]);
                lbMultiFrameMessage.Add(canMsg.DATA[5]);
                lbMultiFrameMessage.Add(canMsg.DATA[6]);
                lbMultiFrameMessage.Add(canMsg.DATA[7]);
            }

            /* if we previously found a header, and we got all the subsequent bytes, then we need to stop this, and process the message */
            if (lbMultiFrameMessage.Count >= iMultiframe_ExpectedBytes)
            {
                // Returns with msgMutex still held; the caller releases it through
                // ClearMultiFrameAndReleaseMutex after decoding.
                return true;
            }

            /* otherwise haven't received everything yet */
            msgMutex.ReleaseMutex();
            return false;
        }






        private void ClearMultiFrameAndReleaseMutex()
        {
            // Empties the shared buffer even when this thread does not own the mutex. Because of
            // that, every caller also discards any multi-frame message still being assembled.
            lbMultiFrameMessage.Clear();

            try
            {
                // Most callers handle single-frame messages and never took the mutex. ReleaseMutex
                // then throws because the thread is not the owner, and the empty catch absorbs it.
                msgMutex.ReleaseMutex();
            }
            catch (Exception)
            {
            }
        }






        private void SetTimeAndDate(ushort uDate, uint uTime)
        {
            /* data not valid - clear the time and date */
            if (uTime == uint.MaxValue)
            {
                // A time of all ones marks invalid data. The date fields, time string, GPS week
                // and time of week are then all cleared together.
                db.iUTCYear = 0;
                db.iUTCMonth = 0;
                db.iUTCDay = 0;
                db.sTimeString = "";
                db.GPSWeek = 0;
                db.GPSTimeOfWeek = 0.0;
                return;
            }

            // uDate counts days since the Unix epoch and uTime counts 0.0001 s units. uDate = 2
            // with uTime = 450000000 gives 45000 s, so 12:30:00 on the third day after the epoch.
            DateTime dtFromReceiver = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            double dAddDatesInSeconds = uDate * 86400.0;        /* 86400 = seconds in a day */
            dtFromReceiver = dtFromReceiver.AddSeconds(dAddDatesInSeconds);

            dAddDatesInSeconds = uTime / 10000.0;             /* 10000 = units in time is 0.0001 */
            dtFromReceiver = dtFromReceiver.AddSeconds(dAddDatesInSeconds);
            db.iUTCYear = dtFromReceiver.Year;
            db.iUTCMonth = dtFromReceiver.Month;
            db.iUTCDay = dtFromReceiver.Day;

            // The fraction is the millisecond count formatted with at least two digits: 12:30:00.5
            // prints "123000.500", and 5 ms prints "123000.05".
            db.sTimeString = dtFromReceiver.Hour.ToString("00") + dtFromReceiver.Minute.ToString("00") + dtFromReceiver.Second.ToString("00") +
                                "." + dtFromReceiver.Millisecond.ToString("00");


            // Reference point for GPS week counting. The subtraction ignores DateTimeKind.
            DateTime GPSTOW0WeekZero = new DateTime(1980, 1, 6, 0, 0, 0);

            // The week is whole days since that point divided by 7. Time of week is the leftover
            // days times 86400, plus hours, minutes and whole seconds, with fractions dropped. Ten
            // days and 1 h 0 m 5 s after week zero give week 1 and 3 × 86400 + 3605 = 262805 s.
            db.GPSWeek = dtFromReceiver.Subtract(GPSTOW0WeekZero).Days / 7;
            db.GPSTimeOfWeek = ((dtFromReceiver.Subtract(GPSTOW0WeekZero).Days) % 7 * 86400) + (dtFromReceiver.Subtract(GPSTOW0WeekZero).Hours * 3600) +
                                    (dtFromReceiver.Subtract(GPSTOW0WeekZero).Minutes * 60) + (dtFromReceiver.Subtract(GPSTOW0WeekZero).Seconds);
        }



        /// <summary>
        /// This function is called every time a CAN message arrives.
        /// It fills in values into the database for global access.
        /// </summary>
        private void CANdataProcessor(Object sender, Peak.Can.Basic.TPCANMsg canMsg)
        {
            // Runs on the handler's callback for every received frame. Any exception anywhere
            // below, such as a buffer too short for an offset read, is logged to the terminal and
            // resets the multi-frame state.
            try
            {
                // An ID of 0x09F80502 masks to 0x01F80500 and shifts to 0x1F805, which selects the
                // GNSS position branch below.
                UInt32 uiMessageFormat = (canMsg.ID & 0x01FFFF00) >> 8;     /* bits 8-24 = parameter group number */



                /* Filter out messages from us (the application). Either N2K or proprietary */
                if (uiMessageFormat == 0xEE00 + rxCANport.GetMyCANAddress() || uiMessageFormat == 0xEEFF)   //EE = ISO Address Claimed message 
                {
                    // Frames in this group, addressed to this application's CAN address or to
                    // global 0xFF, are not decoded; they only reset the multi-frame state.
                    ClearMultiFrameAndReleaseMutex();
                }
                else
                {
                    /* Multiframe proprietary messages */
                    if (uiMessageFormat == 0x1EF00 + rxCANport.GetMyCANAddress() || uiMessageFormat == 0x1EFFF)   //Proprietary message, export TEXT from receiver
                    {
                        // Multi-frame proprietary replies are addressed to this application or to
                        // global 0xFF. Only a completed message sets bGotResponse, so a waiting
                        // query keeps waiting through the partial frames.
                        if (bPackMultiframeProprietaryMessage(canMsg) == true)
                        {
                            bGotResponse = true;

                            // Dispatch uses the 16-bit ID from the first frame. IDs not listed
                            // still set the response flag but store nothing.
                            switch (iMultiFrame_MessageID)
                            {
                                case 0x8004:   //rd1 - combined program and core
                                    // This case and the two radio cases read their values from
                                    // getters on rxCANport, not from the reassembled bytes.
                                    db.ControlVersion = rxCANport.GetControllerName() + "," + rxCANport.GetControllerVersion() + "," + rxCANport.GetControllerBootVersion();
                                    break;

                                /* query N2K version */
                                case 0x8001:
                                    byte[] opDataBlock2 = lbMultiFrameMessage.ToArray();
                                    // The payload is decoded as UTF-8 and trailing NUL padding is
                                    // trimmed: bytes '1', '.', '2', 0, 0 give "1.2".
                                    db.sN2Kversion = System.Text.Encoding.UTF8.GetString(opDataBlock2).TrimEnd("\0".ToCharArray());
                                    break;

                                /* query N2K model */
                                case 0x800B:
                                    byte[] opDataBlock5 = lbMultiFrameMessage.ToArray();
                                    db.sN2Kmodel = System.Text.Encoding.UTF8.GetString(opDataBlock5).TrimEnd("\0".ToCharArray());
                                    break;

                                case 0x8061:
                                    db.sUHFRadioSerialNumber = rxCANport.GetUHFradioSerialNumber();
                                    break;

                                case 0x8060:
                                    db.sUHFRadioVersion = rxCANport.GetUHFradioVersion();
                                    break;

                                case 0x800A:

                                    /* Put data into BinaryReader class to parse */
                                    using (BinaryReader mStream = new BinaryReader(new MemoryStream(lbMultiFrameMessage.ToArray(), false)))
                                    {
                                        // Fixed layout: one byte of fleet number, one byte of
                                        // hardware version, a little-endian 32-bit production
                                        // code, and one byte of DSP version, followed by the
                                        // firmware text.
                                        db.FleetNumber = mStream.ReadByte().ToString();
                                        db.HardwareVersion = mStream.ReadByte().ToString();
                                        db.ProductionDateCode = mStream.ReadUInt32().ToString();
                                        db.DSPVersion = mStream.ReadByte().ToString();

                                        db.InUseAppFWVersion = "";

                                        try
                                        {
                                            // Firmware characters are read while they lie between
                                            // '!' (0x21) and 'z' (0x7A), so the first space, NUL
                                            // or byte above 'z' ends the text. PeekChar returns -1
                                            // at the end of the data, which also stops the loop.
                                            // Decoding errors are swallowed, keeping what was read
                                            // so far.
                                            while (mStream.PeekChar() >= 0x21 && mStream.PeekChar() <= 0x7A)
                                            {
                                                db.InUseAppFWVersion += mStream.ReadChar().ToString();
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    break;
                            }

                            // Releases the mutex that the packer left held on its true return.
                            ClearMultiFrameAndReleaseMutex();
                        }
                    }

                    /* Export a non-multiframe proprietary message from Receiver */
                    if (uiMessageFormat == 0xEF00 + rxCANport.GetMyCANAddress() || uiMessageFormat == 0xEFFF)    //EF = proprietary, export STRING from receiver
                    {
                        // Single-frame proprietary replies carry a little-endian 16-bit parameter
                        // number in data bytes 0..1, with the value starting at byte 2. Bytes
                        // 0x0C, 0x00 select 0x000C, the baud rate case.
                        UInt16 uiAddress16 = (UInt16)((canMsg.DATA[1] << 8) + canMsg.DATA[0]);

                        // Every single-frame proprietary reply sets the flag, before its value is
                        // decoded and whatever parameter it carries.
                        bGotResponse = true;

                        switch (uiAddress16)
                        {
                            case 0x0005:
                                db.ControlVersion = rxCANport.GetControllerName() + ", " + rxCANport.GetControllerVersion();
                                db.bValidJVersion = true;
                                break;

                            case 0x0017:
                                // Int32.Parse throws if the handler's slot text is not a number.
                                // The outer catch then logs it, with bGotResponse already set.
                                db.iInUseApplicationNumber = Int32.Parse(rxCANport.GetReceiverSlot_InUse());
                                db.InUseApplicationName = rxCANport.GetReceiverAppName_InUse();
                                db.OtherApplicationName = rxCANport.GetReceiverAppName_Other();
                                db.bValidJAPP = true;
                                break;

                            case 0x021:
                                db.ReceiverEngine = rxCANport.GetReceiverType();
                                db.bValidJT = true;
                                break;

                            case 0x001F:
                                db.InUseAppFWVersion = rxCANport.GetReceiverVersion();
                                db.bValidJI = true;
                                break;

                            case 0x0020:
                                db.Sysver = rxCANport.GetReceiverSysver();
                                break;

                            case 0x0064:
                                db.dUHFRadioFrequency = rxCANport.GetUHFradioFrequency();
                                break;

                            case 0x0062:
                                db.sUHFRadioMode = rxCANport.GetUHFradioModeString();
                                break;

                            case 0x0061:
                                // RSSI is stored as the negated byte, so 87 gives -87, and a raw 0
                                // is stored as -255. Temperature is byte 3 minus 55, so 80 gives
                                // 25.
                                db.iUHFRadioRSSI = -1 * canMsg.DATA[2];

                                if (db.iUHFRadioRSSI == 0)
                                    db.iUHFRadioRSSI = -255;

                                db.iTemperature = canMsg.DATA[3] - 55;
                                break;

                            case 0x0067:
                                // The byte count is a 32-bit value from bytes 2..5, read in
                                // machine byte order.
                                db.iUHFRadioRxByteCount = BitConverter.ToInt32(canMsg.DATA, 2);
                                break;

                            case 0x001D:
                                // A zero in byte 2 sets MasterSNR true; any other value sets it
                                // false.
                                if (canMsg.DATA[2] == 0)
                                {
                                    db.DataVectorConfig.MasterSNR = true;
                                }
                                else
                                {
                                    db.DataVectorConfig.MasterSNR = false;
                                }

                                break;

                            #region N2K Parameters
                            case 0x0001:
                                // mcode is a 32-bit value from bytes 2..5 and pcode a 16-bit value
                                // from bytes 2..3. Load, cert and address are single bytes from
                                // byte 2. Each is stored as decimal text.
                                db.sN2Kmcode = (BitConverter.ToInt32(canMsg.DATA, 2)).ToString();
                                break;

                            case 0x0002:
                                db.sN2Kpcode = (BitConverter.ToInt16(canMsg.DATA, 2)).ToString();
                                break;

                            case 0x0003:
                                db.sN2Kload = (canMsg.DATA[2]).ToString();
                                break;

                            case 0x004:
                                db.sN2Kcert = (canMsg.DATA[2]).ToString();
                                break;

                            case 0x0007:
                                db.sN2Kaddress = (canMsg.DATA[2]).ToString();
                                break;
                            #endregion N2K Parameters


                            #region  Configuration stuff
                            case 0x008:
                                // Byte 2 selects the differential source and byte 3 the correction
                                // type. Values beyond the listed cases give "Unknown", and type 0
                                // also reads "Unknown".
                                switch ((int)(canMsg.DATA[2]))
                                {
                                    case 0: db.DataRxConfig.DiffSource = "PORTA"; break;
                                    case 1: db.DataRxConfig.DiffSource = "PORTB"; break;
                                    case 2: db.DataRxConfig.DiffSource = "BEACON"; break;
                                    case 3: db.DataRxConfig.DiffSource = "SBAS"; break;
                                    case 4: db.DataRxConfig.DiffSource = "RTK"; break;
                                    case 5: db.DataRxConfig.DiffSource = "LBAND"; break;
                                    case 6: db.DataRxConfig.DiffSource = "X"; break;
                                    case 7: db.DataRxConfig.DiffSource = "NONE"; break;

                                    default:
                                        {
                                            db.DataRxConfig.DiffSource = "Unknown";
                                            break;
                                        }
                                }

                                switch ((int)(canMsg.DATA[3]))
                                {
                                    case 0: db.DataRxConfig.DiffType = "Unknown"; break;
                                    case 1: db.DataRxConfig.DiffType = "NONE"; break;
                                    case 2: db.DataRxConfig.DiffType = "CMR"; break;
                                    case 3: db.DataRxConfig.DiffType = "DFX"; break;
                                    case 4: db.DataRxConfig.DiffType = "EDIF"; break;
                                    case 5: db.DataRxConfig.DiffType = "OMNIHP"; break;
                                    case 6: db.DataRxConfig.DiffType = "OMNIVBS"; break;
                                    case 7: db.DataRxConfig.DiffType = "ROX"; break;
                                    case 8: db.DataRxConfig.DiffType = "RTCM2"; break;
                                    case 9: db.DataRxConfig.DiffType = "RTCM3"; break;
                                    case 10: db.DataRxConfig.DiffType = "SBAS"; break;

                                    default:
                                        {
                                            db.DataRxConfig.DiffType = "Unknown";
                                            break;
                                        }
                                }

                                break;

                            case 0x009:		/* DIFF INCLUDE */
                                // Receiving this case at all records that the receiver supports
                                // diff include, before the flags are read.
                                db.RxKnowsJDIFFInclude = true;

                                // Each of the nine low bits sets one include flag. 0x0081 sets
                                // IncludeSBAS and IncludeRTCM3 and clears the other seven; bits
                                // above 0x0100 are ignored.
                                UInt16 uiIncludeFlags = BitConverter.ToUInt16(canMsg.DATA, 2);
                                if ((uiIncludeFlags & 0x0001) == 0x0001)
                                    db.DataRxConfig.IncludeSBAS = true;
                                else
                                    db.DataRxConfig.IncludeSBAS = false;

                                if ((uiIncludeFlags & 0x0002) == 0x0002)
                                    db.DataRxConfig.IncludeOmniVBS = true;
                                else
                                    db.DataRxConfig.IncludeOmniVBS = false;

                                if ((uiIncludeFlags & 0x0004) == 0x0004)
                                    db.DataRxConfig.IncludeOmniHP = true;
                                else
                                    db.DataRxConfig.IncludeOmniHP = false;

                                if ((uiIncludeFlags & 0x0008) == 0x0008)
                                    db.DataRxConfig.IncludeRTCM2 = true;
                                else
                                    db.DataRxConfig.IncludeRTCM2 = false;

                                if ((uiIncludeFlags & 0x0010) == 0x0010)
                                    db.DataRxConfig.IncludeEDIF = true;
                                else
                                    db.DataRxConfig.IncludeEDIF = false;

                                if ((uiIncludeFlags & 0x0020) == 0x0020)
                                    db.DataRxConfig.IncludeDFX = true;
                                else
                                    db.DataRxConfig.IncludeDFX = false;

                                if ((uiIncludeFlags & 0x0040) == 0x0040)
                                    db.DataRxConfig.IncludeCMR = true;
                                else
                                    db.DataRxConfig.IncludeCMR = false;

                                if ((uiIncludeFlags & 0x0080) == 0x0080)
                                    db.DataRxConfig.IncludeRTCM3 = true;
                                else
                                    db.DataRxConfig.IncludeRTCM3 = false;

                                if ((uiIncludeFlags & 0x0100) == 0x0100)
                                    db.DataRxConfig.IncludeROX = true;
                                else
                                    db.DataRxConfig.IncludeROX = false;
                                break;

                            case 0x000A:   /* MODES */
                                // Thirteen bits of the 32-bit mode word each become a YES/NO
                                // string. 0x0011 gives BaseMode and GPSOnlyMode YES and the other
                                // eleven NO.
                                Int32 iModeStatus = BitConverter.ToInt32(canMsg.DATA, 2);

                                if ((iModeStatus & 0x0001) == 0x0001)
                                    db.DataRxConfig.BaseMode = "YES";
                                else
                                    db.DataRxConfig.BaseMode = "NO";

                                if ((iModeStatus & 0x0002) == 0x0002)
                                    db.DataRxConfig.FixedLocationMode = "YES";
                                else
                                    db.DataRxConfig.FixedLocationMode = "NO";

                                if ((iModeStatus & 0x0004) == 0x0004)
                                    db.DataRxConfig.ForestMode = "YES";
                                else
                                    db.DataRxConfig.ForestMode = "NO";

                                if ((iModeStatus & 0x0008) == 0x0008)
                                    db.DataRxConfig.GlofixMode = "YES";
                                else
                                    db.DataRxConfig.GlofixMode = "NO";

                                if ((iModeStatus & 0x0010) == 0x0010)
                                    db.DataRxConfig.GPSOnlyMode = "YES";
                                else
                                    db.DataRxConfig.GPSOnlyMode = "NO";

                                if ((iModeStatus & 0x0020) == 0x0020)
                                    db.DataRxConfig.L1OnlyMode = "YES";
                                else
                                    db.DataRxConfig.L1OnlyMode = "NO";

                                if ((iModeStatus & 0x0040) == 0x0040)
                                    db.DataRxConfig.MixedMode = "YES";
                                else
                                    db.DataRxConfig.MixedMode = "NO";

                                if ((iModeStatus & 0x0080) == 0x0080)
                                    db.DataRxConfig.NullNMEAMode = "YES";
                                else
                                    db.DataRxConfig.NullNMEAMode = "NO";

                                if ((iModeStatus & 0x0100) == 0x0100)
                                    db.DataRxConfig.SBASNoRTKMode = "YES";
                                else
                                    db.DataRxConfig.SBASNoRTKMode = "NO";

                                if ((iModeStatus & 0x0200) == 0x0200)
                                    db.DataRxConfig.SBASRMode = "YES";
                                else
                                    db.DataRxConfig.SBASRMode = "NO";

                                if ((iModeStatus & 0x0400) == 0x0400)
                                    db.DataRxConfig.SuretrackMode = "YES";
                                else
                                    db.DataRxConfig.SuretrackMode = "NO";

                                if ((iModeStatus & 0x0800) == 0x0800)
                                    db.DataRxConfig.TimekeepMode = "YES";
                                else
                                    db.DataRxConfig.TimekeepMode = "NO";

                                if ((iModeStatus & 0x1000) == 0x1000)
                                    db.DataRxConfig.TunnelMode = "YES";
                                else
                                    db.DataRxConfig.TunnelMode = "NO";


                                break;

                            case 0x000B:
                                /* Note that these 2 SBAS commands are combined in the receiver and sent out both over a CAN frame */
                                db.DataRxConfig.SBASPRNS = canMsg.DATA[2].ToString() + "," + canMsg.DATA[3].ToString();

                                // A third PRN is appended only when byte 4 is nonzero. Byte 5
                                // equal to 1 appends AUTO and sets bSBAS_AutoMode, so bytes 131,
                                // 135, 0, 1 give "131,135,AUTO".
                                if (canMsg.DATA[4] != 0)
                                    db.DataRxConfig.SBASPRNS += "," + canMsg.DATA[4].ToString();

                                if (canMsg.DATA[5] == 1)
                                {
                                    db.bSBAS_AutoMode = true;
                                    db.DataRxConfig.SBASPRNS += ",AUTO";
                                }
                                else
                                    db.bSBAS_AutoMode = false;
                                break;

                            case 0x000C:   /* baud rate */
                                db.DataConfigPortA.iBaudRate = BitConverter.ToInt32(canMsg.DATA, 2);
                                break;

                            case 0x000D:  /* JMASK */
                                // The mask angle is the raw byte, 0..255, with no scaling.
                                db.DataRxConfig.iMaskAngle = canMsg.DATA[2];
                                break;

                            case 0x000E:  /* JATT TILTAID */
                                // Only a 1 reads YES; every other byte value is NO. The bValid
                                // flag set alongside records that the receiver has reported this
                                // setting.
                                db.DataVectorConfig.TiltAid = (canMsg.DATA[2] == 1 ? "YES" : "NO");
                                db.bValidTiltaid = true;  /* set global that we know the tilt aid status */
                                break;

                            case 0x0010:  /* JATT HBIAS */
                                // HBIAS is a signed 32-bit value in thousandths: raw 1500 gives
                                // "1.5" and raw -2000 gives "-2".
                                db.DataVectorConfig.HBias = ((double)BitConverter.ToInt32(canMsg.DATA, 2) / 1000.0).ToString();
                                break;

                            case 0x0011:  /* JATT PBIAS */
                                // PBIAS is only 16 bits, so the stored range is -32.768 to 32.767.
                                db.DataVectorConfig.PBias = ((double)BitConverter.ToInt16(canMsg.DATA, 2) / 1000.0).ToString();
                                break;

                            case 0x0012:  /* JATT GYROAID */
                                db.DataVectorConfig.GyroAid = (canMsg.DATA[2] == 1 ? "YES" : "NO");
                                break;

                            case 0x0014:  /* J or PSN */
                                // The serial number is stored as the signed 32-bit value from
                                // bytes 2..5.
                                db.SerialNumber = BitConverter.ToInt32(canMsg.DATA, 2);
                                break;

                            case 0x0015:   /* JRAIM */
                                // RAIM packs three 16-bit values at bytes 2, 4 and 6. The second
                                // and third are divided by 1000, so raw 10 gives 0.01.
                                db.DataVectorConfig.RAIMHPR = (BitConverter.ToInt16(canMsg.DATA, 2)).ToString();   //one fault at a time (mean time between fault)
                                db.DataVectorConfig.RAIMProbHPR = ((double)BitConverter.ToInt16(canMsg.DATA, 4) / 1000.0).ToString();    //Probability of True Fault
                                db.DataVectorConfig.RAIMProbFalse = ((double)BitConverter.ToInt16(canMsg.DATA, 6) / 1000.0).ToString();   //Probability of False Alarm
                                db.bValidRAIM = true;
                                break;

                            case 0x0016:
                                db.DataVectorConfig.HIGHMP = (canMsg.DATA[2] == 1 ? "YES" : "NO");
                                db.bValidHighMP = true;
                                break;

                            case 0x0018:
                                // The maximum differential age is the 16-bit value from bytes
                                // 2..3, stored as decimal text.
                                db.DataRxConfig.MaxDiffAge = BitConverter.ToInt16(canMsg.DATA, 2).ToString();
                                break;

                            case 0x0019:
                                // Residual standard deviation is a 32-bit value in thousandths,
                                // and byte 6 gives NavMode. PGN 129542 below writes
                                // StdDevResiduals in hundredths, so whichever message arrived last
                                // wins.
                                db.StdDevResiduals = (float)((double)BitConverter.ToInt32(canMsg.DATA, 2) / 1000);
                                db.NavMode = canMsg.DATA[6];
                                break;

                            case 0x001A:  /* J*PSR,SIDLOCKS */
                                {
                                    // Bytes 5 and 6 are stored as status codes; bytes 2 and 3 are
                                    // doubled, so 12 is stored as 24.
                                    db.iDSPStatus = canMsg.DATA[5];
                                    db.iARMStatus = canMsg.DATA[6];
                                    db.iSBAS_PRN1_BER = canMsg.DATA[2] * 2;
                                    db.iSBAS_PRN2_BER = canMsg.DATA[3] * 2;
                                }
                                break;

                            case 0x001B:  /* K */
                                // The subscription is a signed 16-bit value; the $JK echo prints
                                // it in hex.
                                db.RxSubscriptionValue = BitConverter.ToInt16(canMsg.DATA, 2);
                                db.bValidJK = true;
                                break;

                            case 0x0022:    /* JATT MSEP */
                                // MSEP and CSEP are 32-bit values in thousandths.
                                db.DataVectorConfig.MSEP = ((double)BitConverter.ToInt32(canMsg.DATA, 2) / 1000.0).ToString();
                                db.bValidMSEP = true;
                                break;

                            case 0x0023:    /* JATT CSEP */
                                db.DataVectorConfig.CSEP = ((double)BitConverter.ToInt32(canMsg.DATA, 2) / 1000.0).ToString();
                                db.bValidCSEP = true;
                                break;

                            case 0x0026:    /* JNP */
                                // The decimal count is data byte 2, stored as text.
                                db.DataRxConfig.Decimals = ((Int32) (canMsg.DATA[2])).ToString();
                                db.bValidJNP = true;
                                break;

                            case 0x0027:    /* JSMOOTH */
                                // The smoothing time is the 16-bit value from bytes 2..3,
                                // unscaled.
                                db.DataRxConfig.SmoothingTime = BitConverter.ToInt16(canMsg.DATA, 2).ToString();
                                break;

                            case 0x0028:    /* JATT,HTAU */
                                // Time constants are 16-bit values in tenths: raw 25 gives "2.5".
                                db.DataVectorConfig.HTAU = ((float)BitConverter.ToInt16(canMsg.DATA, 2) / 10.0f).ToString();
                                break;

                            case 0x0029:    /* JATT,HRTAU */
                                db.DataVectorConfig.HRTAU = ((float)BitConverter.ToInt16(canMsg.DATA, 2) / 10.0f).ToString();
                                break;

                            case 0x002A:    /* JATT,COGTAU */
                                db.DataVectorConfig.COGTAU = ((float)BitConverter.ToInt16(canMsg.DATA, 2) / 10.0f).ToString();
                                break;

                            case 0x002B:    /* JATT,SPDTAU */
                                db.DataVectorConfig.SPDTAU = ((float)BitConverter.ToInt16(canMsg.DATA, 2) / 10.0f).ToString();
                                break;

                            case 0x002C:    /* JATT,NEGTILT */
                                db.DataVectorConfig.NegativeTilt = (canMsg.DATA[2] == 1 ? "YES" : "NO");
                                db.bValidNegativeTilt = true;
                                break;

                            case 0x002D:    /* JATT,FLIPBRD */
                                db.DataVectorConfig.FlipBoard = (canMsg.DATA[2] == 1 ? "YES" : "NO");
                                db.bValidFlipBoard = true;
                                break;

                            case 0x002E:    /* JATT,LEVEL */
                                db.DataVectorConfig.Level = (canMsg.DATA[2] == 1 ? "YES" : "NO");
                                db.bValidLevel = true;
                                break;

                            case 0x002F:    /* not currently used */
                                break;

                            case 0x0030:    /* not currently used */
                                break;

                            case 0x0031:    /* JATT HEAVE */
                                #region JATT HEAVE
                                // int.MaxValue marks a missing heave value, in which case the
                                // previous dHeave is kept. Otherwise the raw value is divided by
                                // 1000, so 250 gives 0.25.
                                if( BitConverter.ToInt32(canMsg.DATA, 2) != int.MaxValue)
                                {
                                    db.DataVectorConfig.dHeave = (double)BitConverter.ToInt32( canMsg.DATA, 2) / 1000.0;  /* units in mm */
                                }
                                break;
                                #endregion

                            case 0x0032:  /* not currently used */
                                break;

                            case 0x0033:  /* JSHOW ITLT */
                                {
                                    // Values come from bytes 3..7 unless byte 4 is 255, in which
                                    // case temperature and both gyro counters are set to 0. The
                                    // accumulation is a 24-bit little-endian value, so bytes 0x10,
                                    // 0x27, 0x00 give 10000.
                                    if (canMsg.DATA[4] != 255)   //temperature data complete: 255 indicates ready 254 indicates busy (waiting for more information) 0 is UNLOCK
                                    {
                                        db.iTemperature = canMsg.DATA[3];
                                        db.iRawGyroCount = canMsg.DATA[4];

                                        db.iRawGyroAccumulation = canMsg.DATA[5] + (canMsg.DATA[6] << 8) + (canMsg.DATA[7] << 16);
                                    }
                                    else
                                    {
                                        db.iTemperature = 0;
                                        db.iRawGyroCount = 0;
                                        db.iRawGyroAccumulation = 0;
                                    }
                                }
                                break;

                            case 0x0034:  /* JSHOW TILTCAL */
                                // The tilts are read from bytes 3..4 and 5..6, not from byte 2, as
                                // 16-bit hundredths: raw -150 gives -1.5.
                                db.fRawXTilt = (float)BitConverter.ToInt16(canMsg.DATA, 3) / 100.0f;  //battery backed up DAC pitch
                                db.fRawYTilt = (float)BitConverter.ToInt16(canMsg.DATA, 5) / 100.0f; //battery backed up DAC roll
                                break;

                            case 0x0063:   /* not currently used */
                                break;

                            #endregion
                        }

                        // Clears the buffer and attempts a release, so any multi-frame message
                        // still being assembled is dropped whenever a single-frame reply arrives.
                        ClearMultiFrameAndReleaseMutex();
                    }


                    //PGN 129025: Position (Not Used)
                    if (uiMessageFormat == 0x1F801)
                    {
                        // PGN 129025 is not decoded; like the other unused PGNs below, it only
                        // resets the multi-frame state.
                        ClearMultiFrameAndReleaseMutex();
                    }

                    //PGN 129026: COG & SOG
                    if (uiMessageFormat == 0x1F802)
                    {
                            /* COG = Actual vehicle heading over ground */
                            if (BitConverter.ToUInt16(canMsg.DATA, 2) == 0xFFFF)
                            {
                                // 0xFFFF in the COG field marks no data, and then both COG and
                                // speed are zeroed.
                                db.fCOG = 0.0f;
                                db.fSpeed = 0.0f;
                            }
                            else
                            {
                                // COG is in 0.0001 rad and speed in hundredths: raw COG 15708
                                // gives about 90.0 degrees, raw speed 250 gives 2.5. Unlike the
                                // other single-frame PGNs, this one clears shared state only when
                                // the buffer is already empty, so a position message being
                                // assembled survives COG/SOG frames arriving between its frames.
                                db.fCOG = (float)RAD2DEG((double)BitConverter.ToUInt16(canMsg.DATA, 2) / 10000);
                                db.fSpeed = (float)((double)BitConverter.ToUInt16(canMsg.DATA, 4) / 100);
                            }

                            /* keep any partly built multiframe message */
                            if (lbMultiFrameMessage.Count == 0)
                                ClearMultiFrameAndReleaseMutex();
                    }


                    //PGN 129029: GNSS Position Data
                    if (uiMessageFormat == 0x1F805)
                    {
                        // Position data spans several frames. This branch acts only once the
                        // packer reports a complete payload, and it holds msgMutex until the clear
                        // at its end.
                        if (bPackMultiframeN2KMessage(canMsg) == true)
                        {
                            // With db.VA320 set, NewBinaryData is raised before this message's
                            // fields are decoded below.
                            if (db.VA320 == true)
                            {
                            /* trigger "new data" only on this long message, which wraps up everything */
                            if (NewBinaryData != null)
                                NewBinaryData(this, null);
                            }
                           
                            // Payload offsets: date at 1, time at 3, latitude at 7, longitude at
                            // 15, height at 23, method nibble in byte 31, satellite count in 33,
                            // HDOP at 34, PDOP at 36, age at 38, station count at 42, first
                            // station entry from 43. Each ToArray call makes a fresh copy of the
                            // buffer.
                            SetTimeAndDate(BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 1), BitConverter.ToUInt32(lbMultiFrameMessage.ToArray(), 3));



                            /* Receiver reports invalid Lat/Long as bitfield 0x0_xxxxxxxF - make sure we get it right - intel x86 & big endian <-> little endian issues here */
                            if (BitConverter.ToInt64(lbMultiFrameMessage.ToArray(), 7) == 0x7FFFFFFFFFFFFFFF)
                            {
                                // Only the latitude field is tested for the no-data marker. When
                                // it matches, position, ARM status, diff mode and satellite count
                                // are reset, while the approximate position strings keep their old
                                // text.
                                db.Latitude = 0.0;
                                db.Longitude = 0.0;
                                db.Height = 0;

                                db.iARMStatus = 0;
                                db.DataRxConfig.DiffMode = "NO";
                                db.DataRxConfig.UsedL1Sats = "0";
                            }
                            else
                            {
                                // Latitude and longitude are divided by 1e16 and height by 1e6; a
                                // raw latitude of 500000000000000000 gives 50.0.
                                db.Latitude = (double)BitConverter.ToInt64(lbMultiFrameMessage.ToArray(), 7) / 1.0E16;
                                db.Longitude = (double)BitConverter.ToInt64(lbMultiFrameMessage.ToArray(), 15) / 1.0E16;
                                db.Height = (float)((double)BitConverter.ToInt64(lbMultiFrameMessage.ToArray(), 23) / 1.0E6);


                                db.DataRxConfig.ApproximateLatitude = db.Latitude.ToString("0.00");
                                db.DataRxConfig.ApproximateLongitude = db.Longitude.ToString("0.00");

                                // The high nibble of byte 31 picks the fix method. Values 0, 1, 2,
                                // 4 and 5 set ARM status and DiffMode; any other value leaves both
                                // unchanged.
                                switch ((byte)((lbMultiFrameMessage[31] & 0xF0) >> 4))
                                {
                                    case 0: db.iARMStatus = 0; db.DataRxConfig.DiffMode = "NO"; break;  /* Invalid */
                                    case 1: db.iARMStatus = 21; db.DataRxConfig.DiffMode = "AUT"; break; /* Differential corrections */
                                    case 2: db.iARMStatus = 23; db.DataRxConfig.DiffMode = "DIF"; break;
                                    case 4: db.iARMStatus = 31; db.DataRxConfig.DiffMode = "FIX"; break;
                                    case 5: db.iARMStatus = 31; db.DataRxConfig.DiffMode = "FLT"; break;
                                }

                                db.DataRxConfig.UsedL1Sats = (lbMultiFrameMessage[33]).ToString();
                            }


                            // 0x7FFF marks a missing DOP, which is stored as 0. Otherwise the
                            // value is in hundredths, so 150 gives 1.5.
                            if (BitConverter.ToInt16(lbMultiFrameMessage.ToArray(), 34) == 0x7fff)
                            {
                                db.HDOP = 0.0f;
                            }
                            else
                            {
                                db.HDOP = BitConverter.ToInt16(lbMultiFrameMessage.ToArray(), 34) / 100.0f;
                            }

                            if (BitConverter.ToInt16(lbMultiFrameMessage.ToArray(), 36) == 0x7fff)
                            {
                                db.PDOP = 0.0f;
                            }
                            else
                            {
                                db.PDOP = BitConverter.ToInt16(lbMultiFrameMessage.ToArray(), 36) / 100.0f;
                            }

                            Int32 tempage = BitConverter.ToInt32(lbMultiFrameMessage.ToArray(), 38);    /* age of diff in 0.01 second */


                            // With at least one reference station, the station ID is byte 44
                            // shifted left four bits plus the high nibble of byte 43, so 0x01 and
                            // 0x50 give 21, and AgeOfDiff is the raw 16-bit value at 45. With no
                            // station both are 0. A payload too short for these offsets throws
                            // into the outer catch.
                            if (lbMultiFrameMessage[42] >= 1) /* One or more reference stations */
                            {
                                db.ReferenceStationID = (lbMultiFrameMessage[44] << 4) + ((lbMultiFrameMessage[43] & 0xF0) >> 4);
                                db.AgeOfDiff = BitConverter.ToInt16(lbMultiFrameMessage.ToArray(), 45);
                            }
                            else
                            {
                                db.AgeOfDiff = 0;
                                db.ReferenceStationID = 0;
                            }

                           ClearMultiFrameAndReleaseMutex();
                        }
                    }

                    //PGN 127250: Heading
                    if (uiMessageFormat == 0x1F112)
                    {
                            // 0xFFFF in bytes 1..2 marks the heading invalid. Otherwise byte 0
                            // equal to 0xFF marks it as not from GPS, and any other value as from
                            // GPS.
                            if (BitConverter.ToUInt16(canMsg.DATA, 1) == 0xFFFF)
                            {
                                db.DataVectorConfig.ValidHeading = false;
                                db.DataVectorConfig.fHeading = 0.0f;
                            }
                            else
                            {
                                db.DataVectorConfig.ValidHeading = true;
                                if (canMsg.DATA[0] == 0xff)
                                    db.DataVectorConfig.HeadingFromGPS = false;
                                else
                                    db.DataVectorConfig.HeadingFromGPS = true;

                                // The heading is an unsigned 0.0001 rad value: raw 31416 gives
                                // about 180.0 degrees.
                                db.DataVectorConfig.fHeading = (float)RAD2DEG((double)BitConverter.ToUInt16(canMsg.DATA, 1) / 10000);

                                //Always display positive values
                                if (db.DataVectorConfig.fHeading < 0.0f)
                                {
                                    db.DataVectorConfig.fHeading += 360.0f;
                                }
                            }
                            ClearMultiFrameAndReleaseMutex();

                    }

                    //PGN 127251: Rate Of Turn
                    if (uiMessageFormat == 0x1F113)
                    {
                        // 0x7FFFFFFF marks no rate of turn. Dividing the raw value by 32,000,000
                        // gives rad/s, and dividing by 0.0002908882..., one degree per minute in
                        // rad/s, gives degrees per minute: raw 9308 gives about 1.0.
                        if (BitConverter.ToInt32(canMsg.DATA, 1) == 0x7fffffff)
                        {
                            db.DataVectorConfig.fROT = 0.0f;
                        }
                        else
                        {
                            db.DataVectorConfig.fROT = (float)((double)BitConverter.ToInt32(canMsg.DATA, 1) / 32000000.0 / 0.0002908882086657216);  /* rad/s to degrees per minute */
                        }

                        ClearMultiFrameAndReleaseMutex();
                    }

                    //PGN 129540 : Sat In View
                    if (uiMessageFormat == 0x1FA04)
                    {
                        // Once complete, the whole satellites-in-view payload is handed to
                        // db.ParseCAN129540.
                        if (bPackMultiframeN2KMessage(canMsg) == true)
                        {
                            db.ParseCAN129540(lbMultiFrameMessage.ToArray());
                            ClearMultiFrameAndReleaseMutex();
                        }
                    }

                    //PGN 129542 - Pseudorange Error Statistics
                    if (uiMessageFormat == 0x1FA06)
                    {
                        if (bPackMultiframeN2KMessage(canMsg) == true)
                        {
                            // Each field is an unsigned 16-bit value where 0xFFFF means missing
                            // and is stored as 0. Residuals and sigmas are hundredths, so 250
                            // gives 2.5; the ellipse azimuth is 0.0001 rad converted to degrees.
                            if (BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 1) != 0xFFFF)
                            {
                                db.StdDevResiduals = (float)BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 1) / 100;
                            }
                            else
                            {
                                db.StdDevResiduals = 0.0f;
                            }

                            if (BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 3) != 0xFFFF)
                            {
                                db.fErrorEllipseSigmaA = (float)BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 3) / 100;
                            }
                            else
                            {
                                db.fErrorEllipseSigmaA = 0.0f;
                            }

                            if (BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 5) != 0xFFFF)
                            {
                                db.fErrorEllipseSigmaB = (float)BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 5) / 100;
                            }
                            else
                            {
                                db.fErrorEllipseSigmaB = 0.0f;
                            }

                            if (BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 7) != 0xFFFF)
                            {
                                db.fErrorEllipseAzimuth = (float)RAD2DEG((double)BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 7) / 10000);
                            }
                            else
                            {
                                db.fErrorEllipseAzimuth = 0.0f;
                            }


                            if (BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 9) != 0xFFFF)
                            {
                                db.sigmaLatitude = (float)BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 9) / 100;
                            }
                            else
                            {
                                db.sigmaLatitude = 0.0f;
                            }

                            if (BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 11) != 0xFFFF)
                            {
                                db.sigmaLongitude = (float)BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 11) / 100;
                            }
                            else
                            {
                                db.sigmaLongitude = 0.0f;
                            }

                            if (BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 13) != 0xFFFF)
                            {
                                db.sigmaAltitude = (float)BitConverter.ToUInt16(lbMultiFrameMessage.ToArray(), 13) / 100;
                            }
                            else
                            {
                                db.sigmaAltitude = 0.0f;
                            }
        
                            ClearMultiFrameAndReleaseMutex();
                        }
                    }

                    //PGN 129539 : GNSS DOP
                    if (uiMessageFormat == 0x1FA03)
                    {
                        // HDOP at byte 2 and VDOP at byte 4 use the same 0x7FFF marker and
                        // hundredths as the position message. HDOP from either PGN overwrites the
                        // other.
                        if (BitConverter.ToUInt16(canMsg.DATA, 2) == 0x7FFF)
                        {
                            db.HDOP = (float)0;
                        }
                        else
                        {
                            db.HDOP = BitConverter.ToInt16(canMsg.DATA, 2) / 100.0f;
                        }

                        if (BitConverter.ToUInt16(canMsg.DATA, 4) == 0x7FFF)
                        {
                            db.VDOP = (float)0;
                        }
                        else
                        {
                            db.VDOP = BitConverter.ToInt16(canMsg.DATA, 4) / 100.0f;
                        }

                        ClearMultiFrameAndReleaseMutex();
                    }

                    //PGN 127257 : Attitude
                    if (uiMessageFormat == 0x1F119)
                    {
                        // Pitch at bytes 3..4 and roll at 5..6 are signed 0.0001 rad values
                        // converted to degrees, with 0x7FFF marking missing: raw -1745 gives about
                        // -10.0.
                        if (BitConverter.ToUInt16(canMsg.DATA, 3) == 0x7FFF)
                        {
                            db.DataVectorConfig.dPitch = 0.0;
                        }
                        else
                        {
                            db.DataVectorConfig.dPitch = (RAD2DEG(BitConverter.ToInt16(canMsg.DATA, 3) / 10000.0));
                        }

                        if (BitConverter.ToUInt16(canMsg.DATA, 5) == 0x7FFF)
                        {
                            db.DataVectorConfig.dRoll = 0.0;
                        }
                        else
                        {
                            db.DataVectorConfig.dRoll = (RAD2DEG(BitConverter.ToInt16(canMsg.DATA, 5) / 10000.0));
                        }

                        ClearMultiFrameAndReleaseMutex();
                    }

                    //PGN 127258 ;Magnetic Variation
                    if (uiMessageFormat == 0x1F11A)
                    {
                        /* Database doesn't store mag variation */
                        ClearMultiFrameAndReleaseMutex();
                    }

                    //PGN 129027 - Position Delta High Precision Rapid Update (Not Used)
                    if (uiMessageFormat == 0x1F803)
                    {
                        // Not decoded; only resets the multi-frame state.
                        ClearMultiFrameAndReleaseMutex();
                    }

                    //PGN 129028 - GNSS Position Delta Datagram (Not Used)
                    if (uiMessageFormat == 0x1F804)
                    {
                        ClearMultiFrameAndReleaseMutex();
                    }


                    //PGN 126992 - System Time
                    if (uiMessageFormat == 0x1F010)
                    {
                        // System time has the date at bytes 2..3 and the time at 4..7. It is
                        // single-frame and raises NewBinaryData on every frame, whatever the VA320
                        // flag.
                        SetTimeAndDate(BitConverter.ToUInt16(canMsg.DATA, 2), BitConverter.ToUInt32(canMsg.DATA, 4));

                        /* trigger 'new data' since GPS stats don't arrive over CAN here */
                        if (NewBinaryData != null)
                        {
                            NewBinaryData(this, null);
                        }
 
                        ClearMultiFrameAndReleaseMutex();
                    }


                    //PGN 129033 - Time & Date
                    if (uiMessageFormat == 0x1F809)
                    {
                        // Time & Date puts the date at bytes 0..1 and the time at 2..5, two bytes
                        // earlier than the system-time PGN.
                        SetTimeAndDate(BitConverter.ToUInt16(canMsg.DATA, 0), BitConverter.ToUInt32(canMsg.DATA, 2));                       
                        ClearMultiFrameAndReleaseMutex();
                    }
                }
            }

            catch (Exception Exc)
            {
                // Parse failures, including Int32.Parse and short-buffer reads, are reported on
                // the terminal. The clear then empties the buffer and, if this thread still holds
                // msgMutex from a packer's true return, releases it so later frames can acquire
                // it.
                UpdateTerminal("Exception! " + Exc.Message + "\r\n");

                /* make sure CANopen does not deadlock on messages */
                ClearMultiFrameAndReleaseMutex();
            }
        }

        #endregion N2K/J1939 parsing
    }
}
