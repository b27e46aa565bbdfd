/*
 * Event arguments that carry one integer id, fixed in the constructor and exposed through a
 * read-only property.
 */
using System;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject
{
    public class IdentityEventArgs
        : EventArgs
    {
        private int id;


        public IdentityEventArgs(int id)
        {
            this.id = id;
        }

        public int Id
        {
            get { return id; }
        }
    }
}
