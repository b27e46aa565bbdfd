/*
 * A text box that filters each typed character from 33 to 255 by testing that single character
 * alone against a regular expression, optionally turning commas into periods first. Enter can also
 * be made to act as Tab.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Taltezo.UI.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// A Modified Textbox that can limit input based on a supplied Regex pattern
    /// </summary>
    public class CaldeviaLimitedTextBox : CaldeviaTextBox
    {
        /// <summary>
        /// The working Regex
        /// </summary>
        private Regex _regex = new Regex(@"^[.]$");

        public CaldeviaLimitedTextBox()
        {
            ReplaceComma = true;
        }

        [Description("The Regex pattern to use when allowing input from user."),
        DefaultValue(@"^[.]$")]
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
                // A null or empty pattern turns filtering off, and the getter then returns an
                // empty string; an unchanged pattern is not recompiled.
                if (string.IsNullOrEmpty(value))
                {
                    _regex = null;
                }
                else if (!string.Equals(RegexPattern, value))
                {
                    _regex = new Regex(value);
                }
            }
        }

        [DefaultValue(true)]
        [Description("Indicates if comma should be replaced by period.")]
        public bool ReplaceComma { get; set; }

        [DefaultValue(false)]
        [Description("Indicates if enter should work as tab.")]
        public bool EnterAsTab { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (EnterAsTab && e.KeyChar == '\r')
            {
                // Enter is swallowed and a Tab keystroke is sent instead, so focus moves to the
                // next control.
                e.Handled = true;
                SendKeys.Send("{TAB}");
            }
            else if (_regex != null && e.KeyChar >= 33 && e.KeyChar <= 255)
            {
                // Only characters 33 to 255 are filtered; space, Backspace and other control
                // characters, and anything above 255, pass through.
                if (ReplaceComma && e.KeyChar == ',')
                {
                    // Replaced before matching, so the pattern sees '.'; with the default ^[.]$ a
                    // typed comma is accepted as a period.
                    e.KeyChar = '.';
                }

                // Matched against one character only, so patterns describe allowed characters
                // rather than whole values.
                e.Handled = !_regex.IsMatch(new string(e.KeyChar, 1));
                // Filtered characters skip base.OnKeyPress, so the base handling and KeyPress
                // subscribers do not see them.
                return;
            }

            base.OnKeyPress(e); 
        }
    }
}
