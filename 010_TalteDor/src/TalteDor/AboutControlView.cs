/*
 * An about-box control that exposes its version label's text through the view interface and passes
 * itself to a presenter when it is constructed.
 */
using System.Windows.Forms;

using CommonCode;

namespace TalteDor
{
    public class AboutControlView : AboutControl,IAboutControlView,ICustomControl
    {
        public string labelPMVersion_Text
        {
            get
            {
                return this.labelPMVersion.Text;
            }
            set
            {
                this.labelPMVersion.Text = value;
            }
        }

        #region Ctor

        public AboutControlView()
        {
            IAboutControlView view = this;
            // The presenter is kept only in a local variable, so this class holds no reference to
            // it.
            AboutControlPresenter aboutControlPresenter = new AboutControlPresenter(view);
        }

        #endregion

        #region ICustomControl members
        /// <summary>
        /// Disposing here also closes the control, and the result is always None, so callers get no
        /// dialog outcome from it.
        /// </summary>
        public DialogResult CloseControl()
        {
            Dispose();
            return DialogResult.None;
        }
        #endregion


    }
}
