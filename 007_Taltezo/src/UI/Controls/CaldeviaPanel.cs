/*
 * Provides a panel that paints its own background in a colour chosen from the palette types, with
 * an optional one-pixel line down its right edge. Setting BackgroundColour updates BackColor, and
 * OnPaintBackground clears the panel to the same colour before drawing the edge.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	[ToolboxBitmap(typeof(CaldeviaPanel))]
	public class CaldeviaPanel : Panel
    {
		private CaldeviaColourTypes _backColour;
		private bool _drawEdge = true;

	    public CaldeviaPanel()
		{
		    _backColour = CaldeviaColourTypes.WindowBackground;
			this.BackColor = CaldeviaColours.GetColour(_backColour);
			// ResizeRedraw repaints the whole panel when it is resized, so the edge line moves to
			// the new right edge instead of leaving stale lines behind.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		[Description("Shows/hides line on the right side")]
		[DefaultValue(true)]
		[Browsable(true)]
		[Category("Apperance")]
		public bool DrawEdge
		{
			get
			{
				return _drawEdge;
			}
			set
			{
				if (this._drawEdge != value)
				{
					this._drawEdge = value;
					this.Refresh();
				}
			}
		}

		[Category("Apperance")]
		[Description("Background colour for panel")]
		[DefaultValue(CaldeviaColourTypes.WindowBackground)]
		public CaldeviaColourTypes BackgroundColour
		{
			get
			{
				return _backColour;
			}
			set
			{
				if (_backColour != value)
				{
					_backColour = value;
					this.BackColor = CaldeviaColours.GetColour(_backColour);
				}
			}
		}
		#region Overrides
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.Clear(CaldeviaColours.GetColour(this.BackgroundColour));

			if (this.DrawEdge)
				e.Graphics.DrawLine(CaldeviaPens.DarkBackground, this.ClientRectangle.Width - 1, 0, this.ClientRectangle.Width - 1, this.Height);
		}

		#endregion
	}
}
