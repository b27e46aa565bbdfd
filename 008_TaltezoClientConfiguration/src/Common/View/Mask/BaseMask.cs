using System;
using System.ComponentModel;
using Taltezo.HmiLib.VesselShape.View;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    /// <summary>
    /// Base class for input masks operating on a textbox
    /// </summary>
    public abstract class BaseMask
    {
        protected TextBox _target;
        private bool _supressEvents = false;
        private ItemValueValidator _validator = null;

        /// <summary>
        /// ChangeType this Mask operates on
        /// </summary>
        public abstract ItemChangeType ChangeType { get; }

        protected BaseMask(TextBox target)
        {
            // With a null target, no handlers are attached and Target stays null. Any override
            // that touches Target would then fail.
            if (target != null)
            {
                _target = target;
                // Each TextBox event goes to a private handler, which forwards it to the matching
                // protected virtual method.
                target.KeyDown += new KeyEventHandler(OnTargetKeyDown);
                target.KeyUp += new KeyEventHandler(OnTargetKeyUp);
                target.TextChanged += new System.EventHandler(OnTargetTextChanged);
                target.Validating += new System.ComponentModel.CancelEventHandler(OnTargetValidating);
            }
        }

        /// <summary>
        /// Gets or sets the validator method.
        /// </summary>
        public virtual ItemValueValidator ValueValidator
        {
            get { return _validator; }
            set { _validator = value; }
        }

        /// <summary>
        /// The <see cref="Target"/> of the mask is the textbox it operates on 
        /// </summary>
        protected TextBox Target
        {
            get { return _target; }
        }

        #region Convenience methods
        /// <summary>
        /// Beware, supresses Target's events! Must call ResumeEvents()
        /// </summary>
        protected void SupressEvents()
        {
            // Derived masks set this flag before writing Target.Text. Their own TextChanged
            // override then ignores the event that their write raises, instead of reformatting
            // recursively.
            _supressEvents = true;
        }

        /// <summary>
        /// Beware, supressed events must be resumed before sending it to a control
        /// </summary>
        protected void ResumeEvents()
        {
            _supressEvents = false;
        }

        /// <summary>
        /// True if <see cref="Target"/>'s events are supressed
        /// </summary>
        protected bool IsEventsSupressed
        {
            get { return _supressEvents; }
        }

        #endregion

        /// <summary>
        /// Clones the item and sets its value from user input
        /// </summary>
        /// <param name="item"></param>
        /// <returns>A new configuration item</returns>
        public IConfigurationViewObject FetchData(IConfigurationViewObject item)
        {
            // The item must implement ICloneable, or this cast throws InvalidCastException. Only
            // the clone is changed, and the caller's item is left as it was.
            IConfigurationViewObject newItem = (IConfigurationViewObject)((ICloneable)item).Clone();
            // Overrides leave the clone untouched when the text is not a complete value. In that
            // case the returned object equals the original.
            this.UpdateConfigurationItem(newItem);
            return newItem;
        }

        #region Event redircting methods
        // Mask should not use explicit interface impl.

        private void OnTargetValidating(object sender, CancelEventArgs e)
        {
            // Forwards to the protected virtual overload of the same name. The overloads differ
            // only by parameter list.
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
        #endregion

        #region Default virtual methods (empty body)

        /// <summary>
        /// Do not handle TextBoxText herein!  Reupdates ViewObject from a valid UI representation.
        /// </summary>
        protected virtual void UpdateConfigurationItem(IConfigurationViewObject item)
        {
        }

        /// <summary>
        /// Implementing folk should prohibit bad user input and normalize.  E.g.
        /// "12.-23" => "12.00 -23.00"; "14. 23.03" no good! ('.' is not modifiable)
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTargetValidating(CancelEventArgs e)
        { }

        /// <summary>
        /// Use when a position might be a decimal or use ("12 3.1" => "12.00 3.10")
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTargetTextChanged(EventArgs e)
        { }

        /// <summary>
        /// Use when events must be intercepted before OnTargetTextChanged.  pi^2 => 3.14.15 - prohibit ^
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTargetKeyDown(KeyEventArgs e)
        { }

        /// <summary>
        /// Possibly use to soft-validate user input on the fly.  Never use to prohibit delimitor ("12.31" => "12,31")
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTargetKeyUp(KeyEventArgs e)
        { }

        #endregion

        /// <summary>
        /// Describes a validation method which validates a IConfigurationViewModel change
        /// </summary>
        /// <param name="viewObject">The changed view object</param>
        /// <param name="changeType">The kind of change</param>
        /// <param name="message">Can be null</param>
        /// <returns>true or false</returns>
        public delegate bool ItemValueValidator(IConfigurationViewObject viewObject, ItemChangeType changeType, out string message);
    }
}
