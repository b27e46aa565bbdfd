/*
 * Contract for the bar-status model. It holds the current set of link infos, takes link updates
 * one item at a time, and raises events for updates, removals, data timeout and link timeout.
 */
using System;
using System.Collections.ObjectModel;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.Models.DataEventArgs;
namespace Taltezo.HmiLib.Models
{
    /// <summary>
    /// Interface for IBarStatusModel
    /// </summary>
    public interface IBarStatusModel
    {
        ReadOnlyCollection<LinkInfo> CurrentDataSet { get; }
        event EventHandler<BarStatusEventArgs> BarStatusDataUpdated;
        event EventHandler<BarStatusEventArgs> BarStatusDataRemoved;
        event EventHandler BarStatusDataTimeout;
        event EventHandler BarStatusLinkTimeout;
        void BeginUpdateLinkItems();
        void EndUpdateLinkItems();
        /// <summary>
        /// Each call supplies one link's id, name, device counts, signal age with its maximum, type
        /// and status.
        /// </summary>
        void UpdateLinkItem(int id, string name, int deviceCount, int activeDeviceCount, 
            double signalAge, double maxSignalAge, LinkTypes type, LinkStatus status);
    }
}
