/*
 * Event data that carries a read-only collection of link infos. The collection is set once in the
 * constructor and exposed through a getter-only property.
 */
using System;
using System.Collections.ObjectModel;
using Taltezo.HmiLib.Models.DataEntities;

namespace Taltezo.HmiLib.Models.DataEventArgs
{
    public class BarStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, and the getter returns whatever the caller passed,
        /// null included.
        /// </summary>
        ReadOnlyCollection<LinkInfo> _linkInfoCollection;

        /// <summary>
        /// LinkInfo event args
        /// </summary>
        public BarStatusEventArgs(ReadOnlyCollection<LinkInfo> linkInfoCollection)
        {
            _linkInfoCollection = linkInfoCollection;
        }

        /// <summary>
        /// ReadOnlyCollection<LinkInfo>
        /// </summary>
        public ReadOnlyCollection<LinkInfo> LinkInfoCollection
        {
            get
            {
                return _linkInfoCollection;
            }
        }
    }
}
