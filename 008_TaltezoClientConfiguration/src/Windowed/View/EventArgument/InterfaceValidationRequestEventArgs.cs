/*
 * Asks whether one shared interface is valid; the interface is fixed, and the verdict and
 * explanation come back through settable properties.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class InterfaceValidationRequestEventArgs : EventArgs
    {
        private readonly ISharedProperties _interface;
        /// <summary>
        /// These start false and null, so if nothing sets them the interface reads as invalid with
        /// no message.
        /// </summary>
        private bool _validationResult;
        private string _validationMessage;

        public InterfaceValidationRequestEventArgs(ISharedProperties currentInterface)
        {
            _interface = currentInterface;
        }

        public ISharedProperties Interface
        {
            get { return _interface; }
        }

        public bool ValidationResult
        {
            get { return _validationResult; }
            set { _validationResult = value; }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            set { _validationMessage = value; }
        }
    }
}
