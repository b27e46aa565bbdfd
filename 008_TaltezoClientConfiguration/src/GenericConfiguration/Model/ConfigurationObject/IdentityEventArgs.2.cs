/*
 * Event data that carries a single integer identifier, fixed at construction and exposed read-only
 * through Id.
 */
using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
    public class IdentityEventArgs : EventArgs
    {
        private int id;

        public IdentityEventArgs(int id)
        {
            this.id = id;
        }

        public int Id
        { 
            get { return this.id; }
        }
    }
}
