using Taltezo.UI.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// CaldeviaLimitedTextBox is a textbox that will only allow input values that is satisfying a Regex-string that can be given as input.
    /// </summary>
    public class CaldeviaLimitedTextBox : CaldeviaTextBox
    {
        /// <summary>
        /// The default pattern accepts only a single period. Because of this, each typed key that
        /// is filtered must be a period.
        /// </summary>
        private Regex _regex = new Regex(@"^[.]$");

        /// <summary>
        /// Initializes a new instance of the <see cref="CaldeviaLimitedTextBox"/> class.
        /// </summary>
        public CaldeviaLimitedTextBox()
        {
            // Set to true to match the DefaultValue attribute on ReplaceComma.
            ReplaceComma = true;
        }

        /// <summary>
        /// Gets or sets the regex pattern.
        /// </summary>
        /// <value>The regex pattern.</value>
        [Description("The Regex pattern to use when allowing input from user.")]
        [DefaultValue("^[.]$")]
        public string RegexPattern
        {
            get
            {
                if (_regex == null)
                {
                    return string.Empty;
                }
                return _regex.ToString();
            }
            set
            {
                // A null or empty pattern turns filtering off. The getter then returns an empty
                // string.
                if (string.IsNullOrEmpty(value))
                {
                    _regex = null;
                    return;
                }
                // If the pattern text is unchanged, the existing Regex is kept. An invalid pattern
                // throws from the Regex constructor.
                if (!RegexPattern.Equals(value))
                {
                    _regex = new Regex(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether comma should be replaced by period.
        /// </summary>
        /// <value><c>true</c> if replace comma; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        [Description("Indicates if comma should be replaced by period.")]
        public bool ReplaceComma
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether enter should work as tab.
        /// </summary>
        /// <value><c>true</c> if enter should work as tab; otherwise, <c>false</c>.</value>
        [Description("Indicates if enter should work as tab.")]
        [DefaultValue(false)]
        public bool EnterAsTab
        {
            get;
            set;
        }

        [SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods")]
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Enter is consumed and sent on as a Tab keystroke, which moves focus instead of
            // putting a newline in the box.
            if (EnterAsTab && e.KeyChar == '\r')
            {
                e.Handled = true;
                // The doubled braces give the SendKeys string "{TAB}".
                SendKeys.Send(String.Format("{{{0}}}", "TAB"));
            }
            else if (_regex != null && e.KeyChar >= 33 && e.KeyChar <= 255)
            {
                if (ReplaceComma && e.KeyChar == ',')
                {
                    // The comma is replaced before matching, so the pattern sees a period.
                    e.KeyChar = '.';
                }
                // Only the single typed character is tested, not the resulting text, so the
                // pattern must describe one character. The return skips the base handler.
                e.Handled = !_regex.IsMatch(new String(e.KeyChar, 1));
                return;
            }
            base.OnKeyPress(e);
        }
    }
}
