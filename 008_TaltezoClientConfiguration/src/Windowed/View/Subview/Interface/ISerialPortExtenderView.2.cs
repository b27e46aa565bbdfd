/*
 * Disposable sub-view contract for a serial port extender's address and type. It raises events to
 * validate the address, to ask for a configuration dialog and to start an add/remove-ports
 * application.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface ISerialPortExtenderView: ISubView, IDisposable
	{
		/// <summary>
		/// Raised with the address string so that a subscriber can judge it through
		/// ValidationEventArgs.
		/// </summary>
		event EventHandler<ValidationEventArgs<string>> ValidatingAddress;
        event EventHandler ShowConfigurationDialogRequest;

		event EventHandler StartAddRemovePortsApplicationRequest;

        string Address { get; set; }
        IDictionary<SerialPortExtenderType, string> ExtenderTypeDataSource {  set; }
        SerialPortExtenderType ExtenderType { get; set; }
        bool AddRemovePortButtonVisible { get; set; }
        bool ExtenderTypeVisible { get; set;}
		Form MainForm { get; }

		/// <summary>
		/// Opens the configuration dialog for the given Uri.
		/// </summary>
		void ShowConfigurationDialog(Uri url);
	}
}
