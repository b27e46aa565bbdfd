using System.Text;
using System.Windows.Forms;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Text of a menu shortcut, as shown at the right of a menu item, e.g. "Ctrl+Shift+F2".
	/// </summary>
	public static class Shortcuts
	{
		public static string KeysToString(Keys keys)
		{
			StringBuilder text = new StringBuilder();
			if ((keys & Keys.Control) != 0)
			{
				text.Append("Ctrl+");
			}
			if ((keys & Keys.Shift) != 0)
			{
				text.Append("Shift+");
			}
			if ((keys & Keys.Alt) != 0)
			{
				text.Append("Alt+");
			}
			Keys key = keys & Keys.KeyCode;
			if (key >= Keys.D0 && key <= Keys.D9)
			{
				text.Append((char)('0' + (key - Keys.D0)));
			}
			else
			{
				text.Append(key.ToString());
			}
			return text.ToString();
		}
	}
}
