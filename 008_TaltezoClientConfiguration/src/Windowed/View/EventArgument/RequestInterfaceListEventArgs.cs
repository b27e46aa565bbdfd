/*
 * Collects shared interface properties into a list; it is created empty, so an unfilled request
 * returns no items rather than null, while the setter can replace the list.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class RequestInterfaceListEventArgs : EventArgs
    {
        private List<SharedProperties> _interfaceList;

        public RequestInterfaceListEventArgs()
        {
            _interfaceList = new List<SharedProperties>();
        }

        public List<SharedProperties> InterfaceList
        {
            get { return _interfaceList; }
            set { _interfaceList = value; }
        }
    }

}
