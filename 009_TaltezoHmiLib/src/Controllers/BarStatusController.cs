/*
 * Connects a bar status model to a bar status view. Assigning Model or View first unhooks the
 * handlers from the previous object and then hooks them to the new one, so either can be swapped
 * or set to null at any time. Model events drive the view: update and removal events carry link
 * collections whose entries are addressed by interface id, while the two timeout events each make
 * one view-wide call. HeartBeat pushes the model's whole current set again, and the view's button
 * clicks are re-raised with the controller as sender.
 */
using System;
using Taltezo.HmiLib.Models;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.Models.DataEventArgs;
using Taltezo.HmiLib.Views.StatusView;

namespace Taltezo.HmiLib.Controllers
{
    /// <summary>
    /// Feeds the correction link bars from the link model: updated links are set on their bars,
    /// removed ones taken off; a data timeout marks every bar invalid and a status timeout marks
    /// the links timed out. A link button click is passed on.
    /// </summary>
    public class BarStatusController : IBarStatusController
    {
        private IBarStatusView _view;
        private IBarStatusModel _model;

        public event EventHandler<LinkButtonEventArgs> LinkButtonClicked;

        public IBarStatusView View
        {
            // Detaching from the old view first stops a replaced view's clicks from still reaching
            // this controller; assigning null only detaches.
            set
            {
                if (_view != null)
                    _view.ButtonClicked -= OnButtonClicked;
                _view = value;
                if (_view != null)
                    _view.ButtonClicked += OnButtonClicked;
            }
        }

        public IBarStatusModel Model
        {
            // The old model is unhooked from all four events before the swap, so a replaced model
            // can no longer change the bars; null leaves the controller with no model.
            set
            {
                if (_model != null)
                {
                    _model.BarStatusDataUpdated -= OnDataUpdated;
                    _model.BarStatusDataRemoved -= OnDataRemoved;
                    _model.BarStatusDataTimeout -= OnDataTimeout;
                    _model.BarStatusLinkTimeout -= OnLinkTimeout;
                }
                _model = value;
                if (_model != null)
                {
                    _model.BarStatusDataUpdated += OnDataUpdated;
                    _model.BarStatusDataRemoved += OnDataRemoved;
                    _model.BarStatusDataTimeout += OnDataTimeout;
                    _model.BarStatusLinkTimeout += OnLinkTimeout;
                }
            }
        }

        public void Clear()
        {
            if (_view != null)
                _view.ClearStatusBarView();
        }

        /// <summary>
        /// Sets every link the model holds on the view again.
        /// </summary>
        public void HeartBeat()
        {
            // Does nothing unless both view and model are set. Each link is set under its key's
            // interface id, the same id OnDataRemoved uses to take a bar off.
            if (_view != null && _model != null)
            {
                foreach (LinkInfo link in _model.CurrentDataSet)
                    _view.SetItem(link.Key.InterfaceID, link);
            }
        }

        private void OnDataUpdated(object sender, BarStatusEventArgs e)
        {
            if (_view != null)
            {
                foreach (LinkInfo link in e.LinkInfoCollection)
                    _view.SetItem(link.Key.InterfaceID, link);
            }
        }

        private void OnDataRemoved(object sender, BarStatusEventArgs e)
        {
            if (_view != null)
            {
                foreach (LinkInfo link in e.LinkInfoCollection)
                    _view.RemoveStatusBarItem(link.Key.InterfaceID);
            }
        }

        private void OnDataTimeout(object sender, EventArgs e)
        {
            if (_view != null)
                _view.SetLinkInvalidData();
        }

        private void OnLinkTimeout(object sender, EventArgs e)
        {
            if (_view != null)
                _view.SetLinkStatus(LinkStatus.TimeOut);
        }

        /// <summary>
        /// The view's sender is replaced by this controller, and the event args pass through
        /// unchanged.
        /// </summary>
        private void OnButtonClicked(object sender, LinkButtonEventArgs e)
        {
            if (LinkButtonClicked != null)
                LinkButtonClicked(this, e);
        }
    }
}
