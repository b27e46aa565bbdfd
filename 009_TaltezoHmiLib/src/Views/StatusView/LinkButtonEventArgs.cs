/*
 * Event data that carries the link type of the link button that raised the event.
 */
using System;
using Taltezo.HmiLib.Models.DataEntities;

namespace Taltezo.HmiLib.Views.StatusView
{
    public class LinkButtonEventArgs : EventArgs
    {
        private LinkTypes _linkType;

        /// <summary>
        /// Being private, this constructor forces callers to supply a link type.
        /// </summary>
        private LinkButtonEventArgs()
        {
        }

        public LinkButtonEventArgs(LinkTypes linkType)
        {
            _linkType = linkType;
        }

        public LinkTypes LinkType
        {
            get { return _linkType; }
        }
    }
}
