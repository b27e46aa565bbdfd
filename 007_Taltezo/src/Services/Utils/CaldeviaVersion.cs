using System;

namespace Taltezo.Services.Utils
{
	/// <summary>
	/// A product version such as "3.2.1" or "3.2.1.456", read from text. A default or unreadable
	/// version is not valid.
	/// </summary>
	public class CaldeviaVersion
	{
		private readonly Version _version;

		public CaldeviaVersion() { }

		/// <summary>Reads the first dotted number in the text, e.g. "Version 3.2.1 (beta)".</summary>
		public CaldeviaVersion(string text)
		{
			if (String.IsNullOrEmpty(text)) return;
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(text, @"\d+(\.\d+){1,3}");
			if (m.Success) Version.TryParse(m.Value, out _version);
		}

		public static CaldeviaVersion Parse(string text)
		{
			return new CaldeviaVersion(text);
		}

		public bool IsValid { get { return _version != null; } }

		public Version Version { get { return _version; } }

		public override string ToString()
		{
			return _version != null ? _version.ToString() : "n/a";
		}
	}
}
