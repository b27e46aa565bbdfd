/*
 * Sets its own background and both panels to the theme window colour in the constructor and again
 * on each SystemColoursChanged event, and removes that handler in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// The background always follows the theme. Assigned BackColor values are discarded, so colours
	/// come only from CaldeviaColours.
	/// </summary>
	public class CaldeviaSplitContainer : System.Windows.Forms.SplitContainer
	{
		public CaldeviaSplitContainer()
		{
			// Writes go through base.BackColor because the overriding setter below ignores every
			// value.
			base.BackColor = CaldeviaColours.WindowBackground;
			Panel1.BackColor = CaldeviaColours.WindowBackground;
			Panel2.BackColor = CaldeviaColours.WindowBackground;

			CaldeviaColours.SystemColoursChanged += new EventHandler(OnSystemColoursChanged);
		}

		private void OnSystemColoursChanged(object sender, EventArgs e)
		{
			base.BackColor = CaldeviaColours.WindowBackground;
			Panel1.BackColor = CaldeviaColours.WindowBackground;
			Panel2.BackColor = CaldeviaColours.WindowBackground;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				CaldeviaColours.SystemColoursChanged -= new EventHandler(OnSystemColoursChanged);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hidden from the property grid, since values set there would have no effect.
		/// </summary>
		[Browsable(false)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
			}
		}
	}
}
