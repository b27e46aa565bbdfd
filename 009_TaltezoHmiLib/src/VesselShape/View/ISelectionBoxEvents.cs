/*
 * Declares the enter and leave events for selection box handles, each carrying
 * SelectionBoxEventArgs.
 */
using System;

namespace Taltezo.HmiLib.VesselShape.View {
	public interface ISelectionBoxEvents {
		event EventHandler<SelectionBoxEventArgs> SelectionHandleEnter;
		event EventHandler<SelectionBoxEventArgs> SelectionHandleLeave;
	}
}
