/*
 * Extends the NMEA client so that AIS traffic becomes assembled AIS messages raised through
 * NewMessageArrived. Sentences the base class does not claim are checked for ZDA, which sets AIS
 * time, and for VDL message 4, which sets it only when ZDA has been silent for over two seconds.
 * Apart from ZDA, they all go to an AisMessageStore keyed by the sender address, and an event
 * fires only when the store returns a message.
 */
using System;
using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;
using System.Runtime.CompilerServices;

namespace Taltezo.Services.Ais
{
    public class AisDataClient : NmeaDataClient, IAisDataSource
    {
        public event AisMessageHandler NewMessageArrived;

        public AisDataClient() : this("AisDataClient") { }

        public AisDataClient(string name)
            : base(name)
        {
            msgstore = new AisMessageStore();
        }


        ~AisDataClient()
        {
            Dispose(false);
        }

        private void RaiseNewMessageArrived(object sender, AisMessageEventArgs args)
        {
            if (NewMessageArrived != null)
                NewMessageArrived(sender, args);
        }

        private AisMessageStore msgstore;
        /// <summary>
        /// The GPSTime reading at the last ZDA; starting at MinValue makes the gap huge, so message
        /// 4 adjusts time until a ZDA arrives.
        /// </summary>
        private DateTime last_zda = DateTime.MinValue;

        protected override bool ProcessSpecificNmeaSentence(NmeaSentence sentence, System.Net.IPAddress address, int port)
        {
            // ALR, TXT and the proprietary sentences claimed by the base return true there, so
            // they never reach the AIS store.
            if (!base.ProcessSpecificNmeaSentence(sentence, address, port))
            {
                if (sentence.SentenceFormatter.Equals("ZDA"))
                {
                    AisTime.Instance.AdjustTime(new ZDA(sentence));
                    last_zda = GPSTime.UtcNow;
                    return true;
                }

                // The first four address bytes packed into an int in machine byte order, used as
                // the sender key for the store.
                int ipaddr = System.BitConverter.ToInt32(address.GetAddressBytes(), 0);

                // If this is a VDL message 4 (base station report) 
                // and no ZDA sentence message is received for 2.0 seconds 
                // AIS time is used for adjustment rather then the C# processes datetime 
                if (VdlMessage.VDLMsgId(sentence) == 4)
                {
                    var dt = GPSTime.UtcNow - last_zda;
                    // A ZDA at 10:00:00.0 and a message 4 at 10:00:01.5 give 1.5 seconds, so ZDA
                    // time stands; a message 4 at 10:00:02.5 gives 2.5 and adjusts the clock.
                    if (dt.TotalSeconds > 2.0)
                    {
                        AisTime.Instance.AdjustTime(new VdlMsg4(sentence));  // Use AIS time
                    }
                }

                // A null result raises no event and returns false.
                AisMessage ais_sentence = msgstore.AddToStore(sentence, ipaddr);
                if (ais_sentence != null)
                {
                    AisMessageEventArgs args = new AisMessageEventArgs(ais_sentence);
                    args.SourceIP = address.ToString();
                    args.Port = port;
                    RaiseNewMessageArrived(this, args);
                    return true;
                }

            }
            return false;

        }
    }
}
