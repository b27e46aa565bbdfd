using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// A contexual operation. That is an operation that will affect the sender and its propertites
    /// or its child nodes.
    /// For example:
    /// 
    ///  - Add camera ...
    ///  - Add host ...
    ///  
    ///  </summary>
    public class ConfigurationOperation
    {
        private string id; // "unique" consistent id
        private string displayName;
        private object sender; // the one that is invoked
        private EventHandler handler; // method invoked
        private EventArgs arguments;   // argument to invoked method

        /// <summary>
        /// All fields are set once here and never changed afterwards; handler and arguments are
        /// kept as given, including null.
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
                return this.displayName;
            }
        }

        /// <summary>
        /// Does nothing without a handler; otherwise passes the stored sender and arguments, so
        /// repeated calls repeat the same operation.
        /// </summary>
        public void Invoke()
        {
            if (handler != null)
            {
                handler(sender, arguments);
            }
        }

    }
}
