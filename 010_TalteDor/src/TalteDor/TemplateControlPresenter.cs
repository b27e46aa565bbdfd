/*
 * Stores the view given to the constructor and the GPSDatabase.Instance object, with no other
 * behavior yet.
 */
using CommonCode;
using System.Windows.Forms;

namespace TalteDor
{
    public class TemplateControlPresenter
    {
        private ITemplateControlView view;
        private GPSDatabase db = GPSDatabase.Instance;

        public TemplateControlPresenter(ITemplateControlView View)
        {
            view = View;
        }
    }
}
