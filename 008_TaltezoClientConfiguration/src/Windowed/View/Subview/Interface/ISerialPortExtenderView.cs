/*
 * Describes the serial port extender subview. Address and extender type are DirtyValue holders,
 * and the type list comes from a write-only table. Events ask the caller to validate the address,
 * show a configuration dialog or start the add/remove ports application.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface ISerialPortExtenderView : ISubView, IDisposable
	{
		event EventHandler<ValidationEventArgs<string>> ValidatingAddress;
		event EventHandler ShowConfigurationDialogRequest;
		event EventHandler StartAddRemovePortsApplicationRequest;

		DirtyValue<string> Address { get; }
		IDictionary<SerialPortExtenderType, string> ExtenderTypeDataSource { set; }
		DirtyValue<SerialPortExtenderType> ExtenderType { get; }
		Boolean AddRemovePortButtonVisible { get; set; }
		Boolean ExtenderTypeVisible { get; set; }
		Form MainForm { get; }

		/// <summary>
		/// Receives the Uri to open, so the caller, not the view, decides the target.
		/// </summary>
		void ShowConfigurationDialog(Uri url);
	}
}
