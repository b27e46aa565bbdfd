/*
 * Keeps a rotation textbox in the form of one to three digits, the invariant '.' and two decimals.
 * Each text change pads a partly typed value with zeros and selects the padding, so the next
 * keystrokes type over it. Validation keeps the focus in the box until the text is complete.
 * UpdateConfigurationItem is not overridden, so FetchData returns the clone with no field changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    public class DirectionMask : BaseMask
    {
        #region Public constructor

        /// <summary>
        /// Initializes a new input mask for a textbox containing rotation
        /// </summary>
        public DirectionMask(TextBox target) : 
            base(target) { }

        #endregion

        #region Overrides

        public override ItemChangeType ChangeType
        {
            get { return ItemChangeType.Orientation; }
        }

        /// <summary>
        /// Soft-validates, i.e. convert "3.1" to "3.10"
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTargetTextChanged(EventArgs e)
        {
            if (!IsEventsSupressed)
            {
                // Assigning Target.Text below raises TextChanged again; the flag makes that nested
                // call skip its work until ResumeEvents clears it.
                this.SupressEvents();

                Match match = Regex.Match(Target.Text, _progressPattern);
                // Group 2 holds the separator together with its decimals, so its length picks the
                // case: "12" gives an empty group at index 2 and becomes "12.00" with ".00"
                // selected, "12." becomes "12.00" with "00" selected, and "12.3" becomes "12.30"
                // with the last "0" selected.
                string decimals = match.Groups[2].Value;
                int index = match.Groups[2].Index;

                if (match.Success && decimals.Length == 0)
                {
                    Target.Text = Target.Text.Insert(index, CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator + "00");
                    Target.Select(index, 3);
                }
                else if (decimals.Length == 1)
                {
                    Target.Text = Target.Text.Insert(index + 1, "00");
                    Target.Select(index + 1, 2);
                }
                else if (decimals.Length == 2)
                {
                    Target.Text = Target.Text.Insert(index + 2, "0");
                    Target.Select(index + 2, 1);
                }

                this.ResumeEvents();
            }
        }

        protected override void OnTargetValidating(CancelEventArgs e)
        {
            // Cancelling keeps the focus in the textbox while the text is not 1-3 digits, '.' and
            // exactly two decimals, so "45.5" is refused and "45.50" accepted.
            e.Cancel = !Regex.IsMatch(Target.Text, _pattern);
        }

        #endregion

        #region Private implementation

        /// <summary>
        /// Matches a value still being typed, with the separator and decimals optional; both
        /// patterns use the invariant separator.
        /// </summary>
        private string _progressPattern = "^(\\d{1,3})(" + Regex.Escape(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) + "?\\d{0,2})$";
        private string _pattern = "^\\d{1,3}" + Regex.Escape(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) + "\\d{2}$";

        #endregion
    }
}
