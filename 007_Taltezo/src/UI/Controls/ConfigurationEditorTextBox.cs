using System;
using System.Drawing;
using System.Windows.Forms;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Rich text box for configuration text. While it can be edited, every change colours the
	/// lines: comments (starting with '#' or ';') in CommentColor, section headers ("[name]") in
	/// KeywordColor and the name before '=' of a parameter line in ParameterColor.
	/// </summary>
	public class ConfigurationEditorTextBox : RichTextBox
	{
		private bool colouring;

		public Color CommentColor { get; set; } = Color.Green;

		public Color KeywordColor { get; set; } = Color.Blue;

		public Color ParameterColor { get; set; } = Color.Red;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (!ReadOnly && !colouring)
			{
				Colour();
			}
		}

		private void Colour()
		{
			colouring = true;
			int selectionStart = SelectionStart;
			int selectionLength = SelectionLength;
			int start = 0;
			foreach (string line in Lines)
			{
				string text = line.TrimStart();
				int indent = line.Length - text.Length;
				Select(start, line.Length);
				SelectionColor = ForeColor;
				if (text.StartsWith("#") || text.StartsWith(";"))
				{
					SelectionColor = CommentColor;
				}
				else if (text.StartsWith("[") && text.TrimEnd().EndsWith("]"))
				{
					SelectionColor = KeywordColor;
				}
				else if (text.IndexOf('=') > 0)
				{
					Select(start + indent, text.IndexOf('='));
					SelectionColor = ParameterColor;
				}
				start += line.Length + 1;
			}
			Select(selectionStart, selectionLength);
			colouring = false;
		}
	}
}
