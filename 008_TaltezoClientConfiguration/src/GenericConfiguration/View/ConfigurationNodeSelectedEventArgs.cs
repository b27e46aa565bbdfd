/*
 * Event args carrying one node id, fixed at construction and read through Id; the add-request args
 * reuse this id to hold the parent's id.
 */
using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
    public class ConfigurationNodeSelectedEventArgs : EventArgs
    {
        private string id;
        public ConfigurationNodeSelectedEventArgs(string id)
        {
            this.id = id;
        }
        public string Id
        {
            get
            {
                return id;
            }
        }
    }
}
