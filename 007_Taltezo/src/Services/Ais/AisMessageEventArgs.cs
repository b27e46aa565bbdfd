/*
 * Event arguments that carry one received AisMessage, fixed at construction, plus a source IP
 * string and a port that are set afterwards.
 */
using System;

namespace Taltezo.Services.Ais
{
    public class AisMessageEventArgs : EventArgs
    {
        private AisMessage message;
        private string sourceip;
        

        public AisMessageEventArgs(AisMessage msg)
        {
            message=msg;
        }

        public AisMessage Message
        {
            get {return message;}
        }

        public string SourceIP
        {
            get {return sourceip;}
            set { sourceip=value; }
        }

        public int Port { get; set; }

    }

}
