/*
 * Disposable sub-view contract for a logging on/off switch, an option enable flag and a history
 * length in hours.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface ILoggingView: ISubView, IDisposable
	{
        bool LoggingEnabled { get; set; }
		bool LoggingOptionEnabled { get; set; }
		int LogHistoryHours { get; set; }
	}
}
