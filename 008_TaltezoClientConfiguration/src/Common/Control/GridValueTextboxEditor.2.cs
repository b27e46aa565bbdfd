/*
 * A single-line text box used as an in-grid value editor. When it loses focus, WinForms validation
 * runs the mask's value validator on the data the mask fetches from the view object. A failing
 * check cancels the focus change and shows the validator's message through the error provider.
 * Once validation passes, the error is cleared, the callback receives the text and view object,
 * and MaskValidated is raised. Each collaborator is optional: with no mask there is no validation,
 * with no error provider no icon, and with no callback no notification.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common.View.Mask;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.Control
{
    public class GridValueTextboxEditor : TextBox, IGridValueEditor
    {
        public event EventHandler MaskValidated;

        private BaseMask _mask;
        private EditorSuccess _callback;
        private IConfigurationViewObject _viewObject;
        private ErrorProvider _errorProvider;
        /// <summary>
        /// Revert point for Escape: only the first non-empty text assigned is kept, so setting Text
        /// to "12" and then "15" leaves "12" here.
        /// </summary>
        private string _originalText;

        public GridValueTextboxEditor()
        {
            Multiline = false;
            AcceptsReturn = true;
        }

        public BaseMask Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public EditorSuccess Callback
        {
            set { _callback = value; }
        }

        public IConfigurationViewObject ViewObject
        {
            protected get { return _viewObject; }
            set { _viewObject = value; }
        }

        public ErrorProvider ErrorProvider
        {
            set { _errorProvider = value; }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // A null or empty first assignment leaves the slot open, so the next non-empty
                // value becomes the revert point.
                if (string.IsNullOrEmpty(_originalText))
                {
                    _originalText = value;
                }
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (Mask != null && Mask.ValueValidator != null)
            {
                string message = string.Empty;
                IConfigurationViewObject valueToValidate = Mask.FetchData(ViewObject);
                // A true result from the validator cancels validation, and it is OR'd with any
                // cancel already set, so an earlier cancellation is never undone. The validator
                // checks the view object fetched by the mask, not Text itself.
                e.Cancel = e.Cancel | Mask.ValueValidator(valueToValidate, Mask.ChangeType, out message);
                if (e.Cancel && _errorProvider != null)
                {
                    _errorProvider.SetIconAlignment(this, ErrorIconAlignment.MiddleRight);
                    _errorProvider.SetError(this, message);
                }
            }
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            if (_errorProvider != null)
            {
                // WinForms raises Validated only when Validating was not cancelled, so this clears
                // any message left by a failed attempt.
                _errorProvider.SetError(this, string.Empty);
            }
            if (_callback != null)
            {
                _callback(Text, ViewObject);
            }
            OnMaskValidated(e);
        }

        protected virtual void OnMaskValidated(EventArgs e)
        {
            if (MaskValidated != null)
            {
                MaskValidated(this, e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Return)
            {
                // Moving focus to the parent makes this box lose focus, which runs validation; if
                // validation cancels, focus stays here.
                Parent.Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Restores the revert text before leaving, so validation and the callback see the
                // original value; Handled stops further processing of the key.
                Text = _originalText;
                Parent.Focus();
                e.Handled = true;
            }
        }
    }
}
