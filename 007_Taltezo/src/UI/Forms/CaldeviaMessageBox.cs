/*
 * Builds a dialog from the text, caption, buttons and icon and sizes it around them; Show then
 * runs it modally through CaldeviaApplication.ShowDialog and disposes it. Answers picks the
 * DialogResult for each button and IconImage picks the picture. The constructor lays out the icon,
 * the measured text and a right-to-left row of buttons, then derives the client width from the
 * text width and the button count.
 */
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Properties;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Forms
{
	/// <summary>
	/// The framework's message box: a dialog with an icon, the text and one button per answer.
	/// Show returns the DialogResult of the button pressed (Cancel when closed otherwise).
	/// </summary>
	public class CaldeviaMessageBox : DialogBox
	{
		private const int Gap = 12;
		private const int ButtonWidth = 80;
		private const int ButtonHeight = 30;

		private PictureBox icon;
		private CaldeviaLabel message;
		private FlowLayoutPanel buttonPanel;

		public CaldeviaMessageBox(string text, string caption, MessageButtons buttons, MessageIcons icons)
		{
			this.Title = caption;
			this.ShowStatusBar = false;
			this.Sizable = false;
			// A Yes/No box has no Cancel answer, so it shows no close button.
			this.ShowCloseButton = buttons != MessageButtons.YesNo;

			Image image = IconImage(icons);
			icon = new PictureBox();
			icon.SizeMode = PictureBoxSizeMode.StretchImage;
			icon.Size = new Size(48, 48);
			icon.Location = new Point(Gap, TitleBarHeight + Gap);
			icon.Image = image == null ? null : CaldeviaImages.GetImage(image);
			icon.Visible = image != null;
			this.Controls.Add(icon);

			int textLeft = image == null ? Gap : icon.Right + Gap;
			message = new CaldeviaLabel();
			message.Name = "message";
			message.TextAlign = ContentAlignment.MiddleLeft;
			message.Text = text ?? string.Empty;
			// The text wraps at 500 pixels wide, and the label is made at least as tall as the
			// 48-pixel icon box.
			Size textSize = TextRenderer.MeasureText(message.Text, CaldeviaFonts.GetFont(message.FontType), new Size(500, 2000), TextFormatFlags.WordBreak);
			message.Location = new Point(textLeft, TitleBarHeight + Gap);
			message.Size = new Size(textSize.Width + 4, System.Math.Max(textSize.Height + 4, icon.Height));
			this.Controls.Add(message);

			buttonPanel = new FlowLayoutPanel();
			buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			buttonPanel.BackColor = Color.Transparent;
			foreach (DialogResult answer in Answers(buttons))
			{
				CaldeviaButton button = new CaldeviaButton();
				button.Name = answer.ToString();
				button.Text = answer.ToString();
				button.DialogResult = answer;
				button.Size = new Size(ButtonWidth, ButtonHeight);
				buttonPanel.Controls.Add(button);
				// With OK, the single button is both the cancel button and, below, the accept
				// button.
				if (answer == DialogResult.Cancel || answer == DialogResult.No || buttons == MessageButtons.OK)
				{
					this.CancelButton = button;
				}
			}
			// The row flows right to left, so the last answer in the array sits leftmost and
			// becomes the accept button: Yes, or OK.
			this.AcceptButton = (IButtonControl)buttonPanel.Controls[buttonPanel.Controls.Count - 1];

			// Example: three buttons need 3 × 86 + 24 = 282 pixels. One OK button needs 110, which
			// the 280 minimum below raises to 280 unless the text is wider.
			int width = System.Math.Max(message.Right + Gap, buttonPanel.Controls.Count * (ButtonWidth + 6) + 2 * Gap);
			width = System.Math.Max(width, 280);
			buttonPanel.Size = new Size(width - 2 * Gap, ButtonHeight + 6);
			buttonPanel.Location = new Point(Gap, message.Bottom + Gap);
			this.Controls.Add(buttonPanel);
			this.ClientSize = new Size(width, buttonPanel.Bottom + Gap);
		}

		private static DialogResult[] Answers(MessageButtons buttons)
		{
			switch (buttons)
			{
				case MessageButtons.YesNo:
					// Laid out right to left, so No is on the right and Yes on the left.
					return new[] { DialogResult.No, DialogResult.Yes };
				case MessageButtons.YesNoCancel:
					return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
				default:
					return new[] { DialogResult.OK };
			}
		}

		private static Image IconImage(MessageIcons icons)
		{
			switch (icons)
			{
				case MessageIcons.Information:
					return Resources.MsgBox_Info;
				case MessageIcons.Warning:
					return Resources.MsgBox_Warning;
				case MessageIcons.Stop:
					return Resources.MsgBox_Stop;
				case MessageIcons.Question:
					return Resources.MsgBox_Question;
				default:
					// Without a picture the icon is hidden and the text starts at the left gap.
					return null;
			}
		}

		public static DialogResult Show(string text)
		{
			return Show(text, string.Empty);
		}

		public static DialogResult Show(string text, string caption)
		{
			return Show(text, caption, MessageButtons.OK, MessageIcons.None);
		}

		public static DialogResult Show(string text, string caption, MessageButtons buttons, MessageIcons icons)
		{
			// The using block disposes the box once the modal call has returned its result.
			using (CaldeviaMessageBox box = new CaldeviaMessageBox(text, caption, buttons, icons))
			{
				return CaldeviaApplication.ShowDialog(box);
			}
		}
	}
}
