/*
 * A single-line text box for editing grid values. When focus leaves, it checks the input through
 * the attached mask's validator and shows any error beside the box. On success it clears the
 * error, passes the text and view object to the callback, and then raises MaskValidated. Escape
 * puts back the first text that was assigned.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common.View.Mask;

namespace Taltezo.ClientConfiguration.Common.Control
{
    public class GridValueTextboxEditor : TextBox, IGridValueEditor
    {
        public event EventHandler MaskValidated;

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

        public Taltezo.HmiLib.VesselShape.View.IConfigurationViewObject ViewObject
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

                // The original text is captured only while it is still empty, so the first
                // non-empty assignment sticks and Escape's own assignment back never replaces it.
                if (String.IsNullOrEmpty(_originalText))
                {
                    _originalText = value;
                }
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            if (Mask != null && Mask.ValueValidator != null)
            {
                string error = String.Empty;

                Taltezo.HmiLib.VesselShape.View.IConfigurationViewObject view = Mask.FetchData(ViewObject);
                // The |= keeps a cancel already set by base handlers or subscribers; a validator
                // returning true rejects the value and keeps focus from leaving the box.
                e.Cancel |= Mask.ValueValidator(view, Mask.ChangeType, out error);

                if (e.Cancel && _errorProvider != null)
                {
                    _errorProvider.SetIconAlignment(this, ErrorIconAlignment.MiddleRight);
                    _errorProvider.SetError(this, error);
                }
            }
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            if (_errorProvider != null)
            {
                _errorProvider.SetError(this, String.Empty);
            }

            if (_callback != null)
            {
                // This runs only after Validating was not cancelled, so the callback only ever
                // receives text that passed the mask check.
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
                // Moving focus to the parent triggers Validating and Validated, so Return commits
                // the edit through the mask check.
                Parent.Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Restoring the first text before leaving means that, if it validates, the
                // callback receives the unedited value.
                Text = _originalText;
                Parent.Focus();
                e.Handled = true;
            }
        }

        private BaseMask _mask;
        private EditorSuccess _callback;        
        private Taltezo.HmiLib.VesselShape.View.IConfigurationViewObject _viewObject;
        private ErrorProvider _errorProvider;
        private string _originalText;
    }
}
