/*
 * Provides a small Windows Forms control for choosing the sign of each of three axes, X, Y and Z,
 * through six toggle buttons and a drawn axis diagram. Each button's Click handler sets one
 * Orientation property, then calls Invalidate. The property setter stores the value, syncs the
 * button pair through SwitchButtons and raises the matching changed event. OnResize lays the
 * buttons around the edges and computes the shared _coordinateRectangle. OnPaint and the
 * button-centring helpers read that rectangle, so it must be recomputed before the buttons are
 * placed.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Common.Controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using Taltezo.HmiLib.VesselShape.Common;
	using Taltezo.UI.Controls;
	using Taltezo.UI.Drawing;

	/// <summary>
	/// Holds one AxisOrientation per axis, and all three start as Postive.
	/// </summary>
	internal class AxisOrientationControl : CaldeviaUserControl
	{
		public event EventHandler OrientationXChanged;

		public event EventHandler OrientationYChanged;

		public event EventHandler OrientationZChanged;

		private AxisOrientation _orientationX;

		private AxisOrientation _orientationY;

		private AxisOrientation _orientationZ;

		private CaldeviaButton _negativeAxisX;

		private CaldeviaButton _positiveAxisX;

		private CaldeviaButton _negativeAxisY;

		private CaldeviaButton _positiveAxisY;

		private CaldeviaButton _negativeAxisZ;

		private CaldeviaButton _positiveAxisZ;

		/// <summary>
		/// Inner area in which OnPaint draws the axes; it stays empty until OnResize runs.
		/// </summary>
		private RectangleF _coordinateRectangle;

		/// <summary>
		/// Each positive button starts Pushed so that the buttons match the Postive starting
		/// values. All six buttons are added as child controls, and OnResize later sizes and places
		/// them.
		/// </summary>
		public AxisOrientationControl()
			: base()
		{
			this._negativeAxisX = new CaldeviaButton();
			this._negativeAxisX.Name = "negativeAxisX";
			this._negativeAxisX.Text = "-X";
			this._negativeAxisX.Font = CaldeviaFonts.SmallFont;
			this._negativeAxisX.Click += new EventHandler(OnNegativeAxisXButtonClick);

			this._positiveAxisX = new CaldeviaButton();
			this._positiveAxisX.Name = "positiveAxisX";
			this._positiveAxisX.Text = "+X";
			this._positiveAxisX.Font = CaldeviaFonts.SmallFont;
			this._positiveAxisX.Pushed = true;
			this._positiveAxisX.Click += new EventHandler(OnPositiveAxisXButtonClick);

			this._negativeAxisY = new CaldeviaButton();
			this._negativeAxisY.Name = "negativeAxisY";
			this._negativeAxisY.Text = "-Y";
			this._negativeAxisY.Font = CaldeviaFonts.SmallFont;
			this._negativeAxisY.Click += new EventHandler(OnNegativeAxisYButtonClick);

			this._positiveAxisY = new CaldeviaButton();
			this._positiveAxisY.Name = "positiveAxisY";
			this._positiveAxisY.Text = "+Y";
			this._positiveAxisY.Font = CaldeviaFonts.SmallFont;
			this._positiveAxisY.Pushed = true;
			this._positiveAxisY.Click += new EventHandler(OnPositiveAxisYButtonClick);

			this._negativeAxisZ = new CaldeviaButton();
			this._negativeAxisZ.Name = "negativeAxisZ";
			this._negativeAxisZ.Text = "-Z";
			this._negativeAxisZ.Font = CaldeviaFonts.SmallFont;
			this._negativeAxisZ.Click += new EventHandler(OnNegativeAxisZButtonClick);

			this._positiveAxisZ = new CaldeviaButton();
			this._positiveAxisZ.Name = "positiveAxisZ";
			this._positiveAxisZ.Text = "+Z";
			this._positiveAxisZ.Font = CaldeviaFonts.SmallFont;
			this._positiveAxisZ.Pushed = true;
			this._positiveAxisZ.Click += new EventHandler(OnPositiveAxisZButtonClick);

			this.Controls.Add(this._negativeAxisX);
			this.Controls.Add(this._positiveAxisX);
			this.Controls.Add(this._negativeAxisY);
			this.Controls.Add(this._positiveAxisY);
			this.Controls.Add(this._negativeAxisZ);
			this.Controls.Add(this._positiveAxisZ);

			this._coordinateRectangle = RectangleF.Empty;
			this._orientationX = AxisOrientation.Postive;
			this._orientationY = AxisOrientation.Postive;
			this._orientationZ = AxisOrientation.Postive;
		}

		public AxisOrientation OrientationX
		{
			get { return this._orientationX; }
			// Does nothing when the value is unchanged, so the event fires only on a real change.
			// The event comes last so that handlers see the new value and the updated buttons.
			// Only the click handlers call Invalidate, so setting this property from other code
			// does not request a repaint here.
			set
			{
				if (this._orientationX != value)
				{
					this._orientationX = value;
					SwitchButtons(value, "X", this._positiveAxisX, this._negativeAxisX);
					this.OnOrientationXChanged(EventArgs.Empty);
				}
			}
		}

		public AxisOrientation OrientationY
		{
			get { return this._orientationY; }
			set
			{
				if (this._orientationY != value)
				{
					this._orientationY = value;
					SwitchButtons(value, "Y", this._positiveAxisY, this._negativeAxisY);
					this.OnOrientationYChanged(EventArgs.Empty);
				}
			}
		}

		public AxisOrientation OrientationZ
		{
			get { return this._orientationZ; }
			set
			{
				if (this._orientationZ != value)
				{
					this._orientationZ = value;
					SwitchButtons(value, "Z", this._positiveAxisZ, this._negativeAxisZ);
					this.OnOrientationZChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Draws each axis as two lines from the rectangle's centre: a 5-pixel arrow toward the
		/// selected direction and a 2-pixel dotted line toward the other one. X is horizontal, Z is
		/// vertical with Postive pointing up, and Y is a diagonal with Postive toward the top-right
		/// corner. While the rectangle is empty, every line is drawn with zero length at the
		/// origin.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			using (Pen linePen = new Pen(CaldeviaColours.DarkDarkLine))
			{
				linePen.Width = 5f;
				linePen.EndCap = LineCap.ArrowAnchor;
				// The dotted pen takes the arrow pen's colour, so both halves of an axis match.
				using (Pen activeNegativeLine = new Pen(linePen.Color, 2f))
				{
					activeNegativeLine.DashStyle = DashStyle.Dot;

					PointF center = new PointF(this._coordinateRectangle.Left + this._coordinateRectangle.Width / 2,
						this._coordinateRectangle.Top + this._coordinateRectangle.Height / 2);

					if (OrientationX == AxisOrientation.Postive)
					{
						e.Graphics.DrawLine(linePen, center.X, center.Y, this._coordinateRectangle.Right, this._coordinateRectangle.Top + this._coordinateRectangle.Height / 2);
						e.Graphics.DrawLine(activeNegativeLine, center.X, center.Y, this._coordinateRectangle.Left, this._coordinateRectangle.Top + this._coordinateRectangle.Height / 2);
					}
					else
					{
						e.Graphics.DrawLine(linePen, center.X, center.Y, this._coordinateRectangle.Left, this._coordinateRectangle.Top + this._coordinateRectangle.Height / 2);
						e.Graphics.DrawLine(activeNegativeLine, center.X, center.Y, this._coordinateRectangle.Right, this._coordinateRectangle.Top + this._coordinateRectangle.Height / 2);
					}

					if (OrientationY == AxisOrientation.Postive)
					{
						e.Graphics.DrawLine(linePen, center.X, center.Y, this._coordinateRectangle.Right, this._coordinateRectangle.Top);
						e.Graphics.DrawLine(activeNegativeLine, center.X, center.Y, this._coordinateRectangle.Left, this._coordinateRectangle.Bottom);
					}
					else
					{
						e.Graphics.DrawLine(linePen, center.X, center.Y, this._coordinateRectangle.Left, this._coordinateRectangle.Bottom);
						e.Graphics.DrawLine(activeNegativeLine, center.X, center.Y, this._coordinateRectangle.Right, this._coordinateRectangle.Top);
					}

					if (OrientationZ == AxisOrientation.Postive)
					{
						e.Graphics.DrawLine(linePen, center.X, center.Y, this._coordinateRectangle.Left + this._coordinateRectangle.Width / 2, this._coordinateRectangle.Top);
						e.Graphics.DrawLine(activeNegativeLine, center.X, center.Y, this._coordinateRectangle.Left + this._coordinateRectangle.Width / 2, this._coordinateRectangle.Bottom);
					}
					else
					{
						e.Graphics.DrawLine(linePen, center.X, center.Y, this._coordinateRectangle.Left + this._coordinateRectangle.Width / 2, this._coordinateRectangle.Bottom);
						e.Graphics.DrawLine(activeNegativeLine, center.X, center.Y, this._coordinateRectangle.Left + this._coordinateRectangle.Width / 2, this._coordinateRectangle.Top);
					}
				}
			}
		}

		/// <summary>
		/// Each button is 10% of the client width and height. For a 200x100 client, the buttons are
		/// 20x10. The 199x99 rectangle shrinks by 22 on each side horizontally and by 12 on each
		/// side vertically, giving X=22, Y=12, width 155 and height 75.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			Size remainingButtonsSize = new Size((int)Math.Round(this.ClientSize.Width * 0.1),
				(int)Math.Round(this.ClientSize.Height * 0.1));

			int leftButtonsOffset = 2;

			// The width and height are one less than the client size so that the right and bottom
			// edges stay inside the last drawable pixel.
			this._coordinateRectangle = new RectangleF(this.ClientRectangle.X,
				this.ClientRectangle.Y, this.ClientSize.Width - 1, this.ClientSize.Height - 1);

			// The rectangle must be set before the buttons below are placed, because
			// MidXButtonPosition and MidYButtonPosition read it.
			this._coordinateRectangle.Inflate(-(remainingButtonsSize.Width + leftButtonsOffset),
				-remainingButtonsSize.Height - leftButtonsOffset);

			// Places -X at the left middle, +X at the right middle, -Y at the bottom-left, +Y at
			// the top-right, -Z at the bottom centre and +Z at the top centre. Each button sits
			// next to the end of its drawn line.
			this._negativeAxisX.Size = remainingButtonsSize;
			this._negativeAxisX.Location = new Point(0, MidYButtonPosition(this._negativeAxisX));

			this._positiveAxisX.Size = remainingButtonsSize;
			this._positiveAxisX.Location = new Point(this.ClientRectangle.Right - 1 - (this._positiveAxisX.Width), MidYButtonPosition(this._positiveAxisX));

			this._negativeAxisY.Size = remainingButtonsSize;
			this._negativeAxisY.Location = new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1 - this._negativeAxisY.Height);

			this._positiveAxisY.Size = remainingButtonsSize;
			this._positiveAxisY.Location = new Point(this.ClientRectangle.Right - 1 - this._positiveAxisY.Width, this.ClientRectangle.Top);

			this._negativeAxisZ.Size = remainingButtonsSize;
			this._negativeAxisZ.Location = new Point(MidXButtonPosition(this._negativeAxisZ), (this.ClientRectangle.Bottom - 1 - this._negativeAxisZ.Height));

			this._positiveAxisZ.Size = remainingButtonsSize;
			this._positiveAxisZ.Location = new Point(MidXButtonPosition(this._positiveAxisZ), (this.ClientRectangle.Top));
			base.OnResize(e);
		}

		/// <summary>
		/// Centres a button on the drawing area's vertical midline. With Left 22, width 155 and a
		/// button 20 wide: 22 + 77.5 - 10 = 89.5, which Math.Round's default to-even rounding makes
		/// 90.
		/// </summary>
		private int MidXButtonPosition(CaldeviaButton button)
		{
			return (int)Math.Round(this._coordinateRectangle.Left + this._coordinateRectangle.Width / 2.0 - button.Width / 2.0);
		}

		/// <summary>
		/// Centres a button on the drawing area's horizontal midline, using the same arithmetic as
		/// MidXButtonPosition on the vertical values.
		/// </summary>
		private int MidYButtonPosition(CaldeviaButton button)
		{
			return (int)Math.Round(this._coordinateRectangle.Top + this._coordinateRectangle.Height / 2.0 - button.Height / 2.0);
		}

		/// <summary>
		/// Acts only when the axis is not already negative; a repeated click on the pushed button
		/// changes nothing and causes no repaint.
		/// </summary>
		private void OnNegativeAxisXButtonClick(object sender, EventArgs e)
		{
			if (OrientationX == AxisOrientation.Postive)
			{
				OrientationX = AxisOrientation.Negative;
				Invalidate();
			}
		}

		private void OnPositiveAxisXButtonClick(object sender, EventArgs e)
		{
			if (OrientationX == AxisOrientation.Negative)
			{
				OrientationX = AxisOrientation.Postive;
				Invalidate();
			}
		}

		private void OnNegativeAxisYButtonClick(object sender, EventArgs e)
		{
			if (OrientationY == AxisOrientation.Postive)
			{
				OrientationY = AxisOrientation.Negative;
				Invalidate();
			}
		}

		private void OnPositiveAxisYButtonClick(object sender, EventArgs e)
		{
			if (OrientationY == AxisOrientation.Negative)
			{
				OrientationY = AxisOrientation.Postive;
				Invalidate();
			}
		}

		private void OnNegativeAxisZButtonClick(object sender, EventArgs e)
		{
			if (OrientationZ == AxisOrientation.Postive)
			{
				OrientationZ = AxisOrientation.Negative;
				Invalidate();
			}
		}

		private void OnPositiveAxisZButtonClick(object sender, EventArgs e)
		{
			if (OrientationZ == AxisOrientation.Negative)
			{
				OrientationZ = AxisOrientation.Postive;
				Invalidate();
			}
		}

		/// <summary>
		/// Marks the button for the chosen direction as Pushed and releases the other one, keeping
		/// exactly one button of the pair pushed. The button Text values are also rewritten on
		/// every call.
		/// </summary>
		private void SwitchButtons(AxisOrientation orientation, string axisLabel, CaldeviaButton positiveButton, CaldeviaButton negativeButton)
		{
			if (orientation == AxisOrientation.Postive)
			{
				negativeButton.Pushed = false;
				negativeButton.Text = "-" + axisLabel;
				positiveButton.Pushed = true;
				positiveButton.Text = "+" + axisLabel;
			}
			else
			{
				positiveButton.Pushed = false;
				positiveButton.Text = "-" + axisLabel;
				negativeButton.Pushed = true;
				negativeButton.Text = "+" + axisLabel;
			}
		}

		/// <summary>
		/// Raises OrientationXChanged with this control as sender; when nobody has subscribed, the
		/// null check skips the call.
		/// </summary>
		private void OnOrientationXChanged(EventArgs e)
		{
			if (OrientationXChanged != null)
			{
				OrientationXChanged(this, e);
			}
		}

		private void OnOrientationYChanged(EventArgs e)
		{
			if (OrientationYChanged != null)
			{
				OrientationYChanged(this, e);
			}
		}

		private void OnOrientationZChanged(EventArgs e)
		{
			if (OrientationZChanged != null)
			{
				OrientationZChanged(this, e);
			}
		}
	}
}
