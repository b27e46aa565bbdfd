/*
 * Presenter that, when constructed, puts the running assembly's version string into the view's
 * version label.
 */
using System;

namespace TalteDor
{
    public class AboutControlPresenter
    {
        private IAboutControlView view;
        private CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;

        public AboutControlPresenter(IAboutControlView View)
        {
            view = View;
            view.labelPMVersion_Text = this.GetType().Assembly.GetName().Version.ToString();
        }
    }
}
