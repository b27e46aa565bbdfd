using System;
using System.Collections.ObjectModel;
using Taltezo.HmiLib.Models.DataEntities;

namespace Taltezo.HmiLib.Views.StatusView {
	/// <summary>
	/// Interface describing the UI of the status bar window. Contains methods to manipulate the items and the appearance of the window.
	/// </summary>
	public interface IBarStatusView {
    event EventHandler<LinkButtonEventArgs> ButtonClicked;
		/// <summary>
		/// Holds the concrete BarStatusItem type, not IBarStatusItem; the collection cannot be
		/// modified through this property.
		/// </summary>
		ReadOnlyCollection<BarStatusItem> Items { get; }
		void RemoveStatusBarItem(int id);
		void ClearStatusBarView();
    /// <summary>
    /// Reports the outcome as a bool, unlike RemoveStatusBarItem, which returns nothing.
    /// </summary>
    bool SetItem(int id, LinkInfo linkInfo);
    void SetLinkStatus(LinkStatus status);
    void SetLinkInvalidData();
	}
}
