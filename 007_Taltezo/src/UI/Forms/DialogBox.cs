using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Forms
{
	/// <summary>
	/// Base of the framework's dialogs: a borderless form with a themed title bar that moves the
	/// dialog when dragged, a close button at its right (cbClose) and a status bar whose grip
	/// resizes the dialog when it is Sizable. Content starts below TitleBarHeight.
	/// </summary>
	public class DialogBox : Form
	{
		public const int TitleBarHeight = 40;

		protected CaldeviaButton cbClose;
		private CaldeviaDialogStatusBar statusBar;
		private string title = string.Empty;
		private bool sizable = true;
		private Point dragStart = Point.Empty;

		public DialogBox()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.KeyPreview = true;
			this.BackColor = CaldeviaColours.GetColour(CaldeviaColourTypes.DialogBackground);

			cbClose = new CaldeviaButton();
			cbClose.Name = "cbClose";
			cbClose.Text = "X";
			cbClose.FontType = CaldeviaFontTypes.Medium;
			cbClose.Size = new Size(30, 30);
			cbClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cbClose.Location = new Point(ClientSize.Width - cbClose.Width - 5, 5);
			cbClose.TabStop = false;
			cbClose.Click += OnCloseButtonClick;
			this.Controls.Add(cbClose);

			statusBar = new CaldeviaDialogStatusBar();
			statusBar.Dock = DockStyle.Bottom;
			statusBar.Height = 16;
			statusBar.DrawEdge = false;
			statusBar.BackgroundColour = CaldeviaColourTypes.DarkBackground;
			this.Controls.Add(statusBar);
		}

		/// <summary>
		/// Text shown in the title bar.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("")]
		public string Title
		{
			get { return title; }
			set
			{
				title = value ?? string.Empty;
				Invalidate(new Rectangle(0, 0, Width, TitleBarHeight));
			}
		}

		[Category("Appearance")]
		[DefaultValue(true)]
		public bool ShowStatusBar
		{
			get { return statusBar.Visible; }
			set { statusBar.Visible = value; }
		}

		[Category("Appearance")]
		[DefaultValue(true)]
		public bool ShowCloseButton
		{
			get { return cbClose.Visible; }
			set { cbClose.Visible = value; }
		}

		/// <summary>
		/// Whether the status bar shows the grip that resizes the dialog.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool Sizable
		{
			get { return sizable; }
			set
			{
				sizable = value;
				statusBar.ShowSizer = value;
			}
		}

		private void OnCloseButtonClick(object sender, EventArgs e)
		{
			if (this.Modal)
			{
				this.DialogResult = DialogResult.Cancel;
			}
			else
			{
				this.Close();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape && ShowCloseButton && !e.Handled)
			{
				cbClose.PerformClick();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle bar = new Rectangle(0, 0, ClientSize.Width, TitleBarHeight);
			DrawingUtils.FillGradient(e.Graphics, bar);
			e.Graphics.DrawLine(CaldeviaPens.DarkDarkLine, 0, TitleBarHeight - 1, ClientSize.Width, TitleBarHeight - 1);
			Rectangle text = new Rectangle(10, 0, (cbClose.Visible ? cbClose.Left : ClientSize.Width) - 10, TitleBarHeight);
			TextRenderer.DrawText(e.Graphics, title, CaldeviaFonts.GetFont(CaldeviaFontTypes.Medium), text, CaldeviaColours.ControlText,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			e.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && e.Y < TitleBarHeight)
			{
				dragStart = e.Location;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragStart != Point.Empty && e.Button == MouseButtons.Left)
			{
				Location = new Point(Left + e.X - dragStart.X, Top + e.Y - dragStart.Y);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragStart = Point.Empty;
		}
	}
}
