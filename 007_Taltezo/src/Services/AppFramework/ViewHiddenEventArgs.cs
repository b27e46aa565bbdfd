/*
 * Event data that carries the view component which was hidden, exposed through the read-only View
 * property.
 */
namespace Taltezo.Services.AppFramework
{
using System;

using Taltezo.UI.Views;

//----------------------------------------------------------------------

public class ViewHiddenEventArgs : EventArgs
{
	public ViewHiddenEventArgs(ComponentBase view)
	{
		View = view;
	}

	public ComponentBase View { get; private set; }
} // ViewHiddenEventArgs
} // Taltezo.Services.AppFramework
