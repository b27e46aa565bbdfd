/*
 * A mask that keeps a text box in the form of a direction with one to three integer digits and
 * exactly two decimals, using the invariant decimal separator. On each text change it pads the
 * fraction and selects the padding, so further typing overwrites it. On validation it requires the
 * complete form.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    public class DirectionMask : BaseMask
    {
        /// <summary>
        /// Matches a partial entry: group 1 is the integer digits, and group 2 is an optional
        /// separator plus up to two digits. The strict _pattern accepts only the finished form,
        /// such as "123.45".
        /// </summary>
        private string _progressPattern = @"^(\d{1,3})(" + Regex.Escape(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) + "?\\d{0,2})$";
        private string _pattern = @"^\d{1,3}" + Regex.Escape(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) + @"\d{2}$";

        public DirectionMask(TextBox target) : base(target)
        {
        }

        public override ItemChangeType ChangeType
        {
            get { return ItemChangeType.Direction; }
        }

        protected override void OnTargetTextChanged(EventArgs e)
        {
            if (!IsEventsSupressed)
            {
                // Events are suppressed so that the Text assignments below do not re-enter this
                // handler.
                SupressEvents();
                Match match = Regex.Match(Target.Text, _progressPattern);
                string fraction = match.Groups[2].Value;
                int fractionStart = match.Groups[2].Index;
                // If there is no match, group 2 is empty with length 0, so none of the branches
                // runs. For example, "45" has an empty group 2 at index 2, so ".00" is inserted to
                // give "45.00" and those three characters are selected.
                if (match.Success && fraction.Length == 0)
                {
                    Target.Text = Target.Text.Insert(fractionStart, CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator + "00");
                    Target.Select(fractionStart, 3);
                }
                else if (fraction.Length == 1)
                {
                    // For example, "45." has group 2 ".", so "00" is appended to give "45.00" and
                    // the zeros are selected.
                    Target.Text = Target.Text.Insert(fractionStart + 1, "00");
                    Target.Select(fractionStart + 1, 2);
                }
                else if (fraction.Length == 2)
                {
                    // For example, "45.3" becomes "45.30", with the added zero selected.
                    Target.Text = Target.Text.Insert(fractionStart + 2, "0");
                    Target.Select(fractionStart + 2, 1);
                }

                ResumeEvents();
            }
        }

        protected override void OnTargetValidating(CancelEventArgs e)
        {
            // Validation is cancelled unless the whole text fits the strict form, so "45.3" and
            // "1000.00" are rejected.
            e.Cancel = !Regex.IsMatch(Target.Text, _pattern);
        }
    }
}
