/*
 * Base for text-box input masks: it attaches to a WinForms TextBox's key, text and validating
 * events and routes each to an overridable protected method. Derived masks report their change
 * type, may be checked by a pluggable validator delegate, and copy their value into a clone of a
 * view object through FetchData. A suppress flag is offered for derived classes to set and read
 * around their own edits; this base class never reads it.
 */
using System;
using Taltezo.HmiLib.VesselShape.View;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    public abstract class BaseMask
    {
        /// <summary>
        /// This delegate validates the item that is about to change based on the ItemChangeType and the current ViewObject.
        /// </summary>
        /// <param name="viewObject">The item that is about to change</param>
        /// <param name="changeType">The type of change that is about to occur</param>
        /// <param name="message">The validation error message if the method returns false, otherwise null</param>
        /// <returns>true if the <code>viewObject</code> is valid</returns>
        public delegate bool ItemValueValidator(IConfigurationViewObject viewObject, ItemChangeType changeType, out string message);

        /// <summary>
        /// Stays null when the constructor gets a null target, and then no events are attached.
        /// </summary>
        protected TextBox _target;
        private bool _supressEvents;
        private ItemValueValidator _validator;

        protected BaseMask(TextBox target)
        {
            if (target != null)
            {
                _target = target;
                target.KeyDown += OnTargetKeyDown;
                target.KeyUp += OnTargetKeyUp;
                target.TextChanged += OnTargetTextChanged;
                target.Validating += OnTargetValidating;
            }
        }

        public abstract ItemChangeType ChangeType { get; }

        /// <summary>
        /// Null until assigned; virtual so a derived mask can supply or wrap its own validator.
        /// </summary>
        public virtual ItemValueValidator ValueValidator
        {
            get
            {
                return _validator;
            }
            set
            {
                _validator = value;
            }
        }

        protected TextBox Target
        {
            get
            {
                return _target;
            }
        }

        /// <summary>
        /// Only sets the flag; derived handlers must check IsEventsSupressed themselves for it to
        /// have any effect.
        /// </summary>
        protected void SupressEvents()
        {
            _supressEvents = true;
        }

        protected void ResumeEvents()
        {
            _supressEvents = false;
        }

        protected bool IsEventsSupressed
        {
            get
            {
                return _supressEvents;
            }
        }

        /// <summary>
        /// Works on a clone so the caller's item is left unchanged; a null item fails at the Clone
        /// call.
        /// </summary>
        public IConfigurationViewObject FetchData(IConfigurationViewObject item)
        {
            IConfigurationViewObject clone = (IConfigurationViewObject)item.Clone();
            UpdateConfigurationItem(clone);
            return clone;
        }

        /// <summary>
        /// Default does nothing, so FetchData then returns an unchanged copy.
        /// </summary>
        protected virtual void UpdateConfigurationItem(IConfigurationViewObject item)
        {
        }

        /// <summary>
        /// These private handlers drop the sender and forward to the protected virtuals, so derived
        /// masks react by overriding instead of subscribing.
        /// </summary>
        private void OnTargetValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OnTargetValidating(e);
        }

        private void OnTargetTextChanged(object sender, EventArgs e)
        {
            OnTargetTextChanged(e);
        }

        private void OnTargetKeyDown(object sender, KeyEventArgs e)
        {
            OnTargetKeyDown(e);
        }

        private void OnTargetKeyUp(object sender, KeyEventArgs e)
        {
            OnTargetKeyUp(e);
        }

        protected virtual void OnTargetValidating(System.ComponentModel.CancelEventArgs e)
        {
        }

        protected virtual void OnTargetTextChanged(EventArgs e)
        {
        }

        protected virtual void OnTargetKeyDown(KeyEventArgs e)
        {
           
        }

        protected virtual void OnTargetKeyUp(KeyEventArgs e)
        {
           
        }
    }
}
