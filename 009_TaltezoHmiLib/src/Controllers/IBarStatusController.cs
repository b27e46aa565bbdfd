/*
 * Contract for a bar-status controller that receives its view and model through write-only
 * properties and offers Clear, HeartBeat and a link-button click event.
 */
using System;
using Taltezo.HmiLib.Models;
using Taltezo.HmiLib.Views.StatusView;

namespace Taltezo.HmiLib.Controllers
{
    /// <summary>
    /// Interface for IBarStatusController
    /// </summary>
    public interface IBarStatusController
    {
        event EventHandler<LinkButtonEventArgs> LinkButtonClicked;
        IBarStatusView View { set; }
        IBarStatusModel Model { set; }
        void Clear();
        void HeartBeat();
    }
}
