/*
 * Packages a handler with the sender and arguments it will be called with, plus an identifier and
 * a display name. This lets a command be listed by name and later run through Invoke.
 */
using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    public class ConfigurationOperation
    {
        private string id;
        private string displayName;
        private object sender;
        private EventHandler handler;
        private EventArgs arguments;
        
        /// <summary>
        /// Nothing is checked here; any argument may be null.
        /// </summary>
        public ConfigurationOperation(string id, string displayName, object sender, EventHandler handler, EventArgs arguments)
        {
            this.id = id;
            this.displayName = displayName;
            this.sender = sender;
            this.handler = handler;
            this.arguments = arguments;
        }

        public string Id
        {
            get 
            { 
                return id; 
            }
        }

        public string DisplayName
        {
            get 
            { 
                return displayName;
            }
        }

        public void Invoke()
        {
            // With no handler, Invoke does nothing.
            if(handler != null)
            {
                handler(sender, arguments);
            }
        }

    }
}
