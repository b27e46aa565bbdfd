using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

namespace Taltezo.UI.Controls
{
	[ToolboxBitmap(typeof(CaldeviaNumericUpDown))]
	public class CaldeviaOptionPage : UserControl
	{
		protected override void WndProc(ref Message m)
		{
			// watch for the paint message - this allows us to force the correct color scheme
			// on the objects in the form. 
			const int WM_PAINT = 0x0F;
			switch (m.Msg)
			{
				case WM_PAINT:
					// The colour is compared before it is assigned, so BackColor is set only when
					// it differs, which avoids repeated redraws on every paint.
					if (this.BackColor != CaldeviaColours.WindowBackground)
						this.BackColor = CaldeviaColours.WindowBackground;
					break;
			}
			// The message is always passed on to the base, so normal painting still happens after
			// the colour has been corrected.
			base.WndProc(ref m);
		}

        public virtual void OpenPage()
        { }

        public virtual void CancelPage()
        { }

		internal ISystemSettingsControl SystemSettingsControl { get; set; }

		public virtual string PageTitle
		{
			get { return "Option Page"; }
		}
	}
}
