/*
 * Identifies an analog port by its channel string; two keys are equal only when both are
 * AnalogPortKey with the same channel, compared case-sensitively, and they hash by that channel.
 */
using System;

namespace Taltezo.HmiLib.Network
{
    public class AnalogPortKey : PortKey
    {
        public AnalogPortKey(String channel)
        {
            this.Channel = channel;
        }

        public String Channel 
        { 
            get; 
            private set; 
        }

        public override bool Equals(object obj)
        {
            AnalogPortKey key = obj as AnalogPortKey;
            return key != null && this.Channel == key.Channel;
        }

        public override int GetHashCode()
        {
            return this.Channel.GetHashCode();
        }
    }
}
