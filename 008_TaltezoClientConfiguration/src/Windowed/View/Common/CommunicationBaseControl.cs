/*
 * Raises ConfigurationChanged and HeightChanged to subscribers unless a nesting counter has
 * suppressed them, so derived controls can update themselves without echoing events; also wraps
 * any object in a new BindingSource.
 */
using System;
using System.Windows.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    public class CommunicationBaseControl : CaldeviaUserControl
    {
        #region Variables

        /// <summary>
        /// Nesting depth of SuspendEvents calls; each needs a matching ResumeEvents, e.g. after two
        /// suspends, events fire again only after two resumes.
        /// </summary>
        private int _disableEventCounter;

        #endregion

        #region Events

        public event EventHandler ConfigurationChanged;
        public event EventHandler HeightChanged;

        protected bool EventsSuspended
        {
            get { return (_disableEventCounter > 0); }
        }

        protected void OnConfigurationChanged(EventArgs e)
        {
            if (!EventsSuspended && ConfigurationChanged != null)
            {
                ConfigurationChanged(this, e);
            }
        }

        protected void OnHeightChanged(EventArgs e)
        {
            if (!EventsSuspended && HeightChanged != null)
            {
                HeightChanged(this, e);
            }
        }

        #endregion

        #region Methods

        protected void SuspendEvents()
        {
            _disableEventCounter++;
        }

        protected void ResumeEvents()
        {
            // Stops at zero so an extra ResumeEvents cannot make the counter negative.
            if (_disableEventCounter > 0)
            {
                _disableEventCounter--;
            }
        }

        protected static BindingSource DataSourceFromObject(Object source)
        {
            BindingSource retVal = new BindingSource();
            retVal.DataSource = source;
            return retVal;
        }

        #endregion
    }
}
