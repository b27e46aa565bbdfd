/*
 * Keeps a textbox holding three coordinates (x y z), each an optional minus, digits and two
 * decimals, separated by single spaces. On each text change it finds the coordinate under the
 * caret and either pads it with zeros or adds a separating space. When the input no longer fits
 * the pattern, it restores the last accepted text. A space typed over selected padding jumps past
 * it instead of replacing it. UpdateConfigurationItem parses three finished coordinates into the
 * view object's Location, and SizeMask reuses the same editing for Size.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;

using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    public class PositionMask : BaseMask
    {
        #region Private

        /// <summary>
        /// Escaped so the separator is matched literally inside the patterns below.
        /// </summary>
        private static readonly string DECIMAL_SEPARATOR = Regex.Escape(((CultureInfo)ENFormat.FrameworkCulture).NumberFormat.NumberDecimalSeparator);
        /// <summary>
        /// Group 1 is the sign and integer digits, group 2 the optional separator with up to two
        /// decimals; either may be empty.
        /// </summary>
        private static readonly string _coordPattern = "^(-?\\d*)(" + DECIMAL_SEPARATOR + "?\\d{0,2})$";
        private static readonly string _strictCoordPattern = "^-?\\d*" + DECIMAL_SEPARATOR + "\\d{2}$";
        /// <summary>
        /// Three finished coordinates separated by one whitespace character each, captured in
        /// groups 1 to 3 as x, y and z.
        /// </summary>
        private static readonly string _completeCoord = "^(-?\\d+" + DECIMAL_SEPARATOR + "\\d{2})\\s(-?\\d+" + DECIMAL_SEPARATOR + "\\d{2})\\s(-?\\d+" + DECIMAL_SEPARATOR + "\\d{2})$";

        /// <summary>
        /// Last text accepted by OnTargetTextChanged; restored when an edit leaves no usable
        /// coordinate.
        /// </summary>
        private string _previousText;

        #endregion

        #region Public constructor

        /// <summary>
        /// Initializes a new mask handling input for a textbox containing position
        /// </summary>
        public PositionMask(TextBox target)
            : base(target)
        {
            // Selecting the initial text lets the first keystroke replace the whole value.
            Target.SelectAll();
            _previousText = Target.Text;
        }

        #endregion

        #region Overrides

        public override ItemChangeType ChangeType
        {
            get { return ItemChangeType.Position; }
        }

        protected static string CompleteRegexPattern
        {
            get { return _completeCoord; }
        }

        /// <summary>
        /// Allows to type over an old value
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTargetKeyDown(KeyEventArgs e)
        {
            // After "1" is padded to "1.00" with ".00" selected, a space would replace the
            // padding; moving the caret to the end of the selection keeps "1.00" and the space is
            // typed after it.
            if (e.KeyCode == Keys.Space && Target.SelectedText.Length > 0)
                Target.Select(Target.SelectionStart + Target.SelectionLength, 0);
        }

        /// <summary>
        /// Soft-validates, i.e. convert "3.1" to "3.10"
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTargetTextChanged(EventArgs e)
        {
            if (!IsEventsSupressed)
            {
                this.SupressEvents();

                int wordIndex = -1;
                int wordLength = -1;

                // wordIndex and wordLength locate the caret's coordinate within Target.Text, so
                // positions found in the word alone can be shifted back into the full text.
                string word = GetCandidate(out wordIndex, out wordLength);

                if (!string.IsNullOrEmpty(word))
                {
                    if (!Regex.IsMatch(word, _strictCoordPattern))
                    {
                        // Typing "1" gives "1.00" with ".00" selected; typing "." over that gives
                        // "1.", padded to "1.00" with "00" selected; typing "5" then gives "1.5",
                        // padded to "1.50".
                        Match match = Regex.Match(word, _coordPattern);
                        string decimals = match.Groups[2].Value;
                        int index = wordIndex + match.Groups[2].Index;

                        if (decimals.Length == 0)
                        {

                            Target.Text = Target.Text.Insert(index, CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator + "00");
                            Target.Select(index, 3);
                        }
                        else if (decimals.Length == 1)
                        {
                            Target.Text = Target.Text.Insert(index + 1, "00");
                            Target.Select(index + 1, 2);
                        }
                        else
                        {
                            Target.Text = Target.Text.Insert(index + 2, "0");
                            Target.Select(index + 2, 1);
                        }
                    }
                    else
                    {
                        // The coordinate is finished; if a character other than a space follows it
                        // directly, a space is inserted to start the next coordinate. At the very
                        // end of the text nothing is added, and the user's own space starts the
                        // next one.
                        int lengthAfterCoord = wordIndex + wordLength;
                        if ((Target.Text.Length < lengthAfterCoord) 
                            || (Target.Text.Length > lengthAfterCoord && Target.Text[lengthAfterCoord] != ' '))
                        {
                            Target.Text = Target.Text.Insert(lengthAfterCoord, " ");
                            Target.Select(lengthAfterCoord + 1, 0);  // put cursor after space
                        }
                    }

                    _previousText = Target.Text;
                }
                else
                {
                    // The candidate is empty when the text no longer fits three coordinates, as
                    // after typing a letter, or when the caret's coordinate is empty, as when the
                    // box is cleared; the previous text comes back with the caret one left of
                    // where it was.
                    int curPos = Target.SelectionStart == 0 ? 0 :
                      Target.SelectionStart - 1;

                    Target.Text = _previousText;
                    Target.Select(curPos, 0);
                }

            }
            // Runs even when this call was entered suppressed, so the nested TextChanged from
            // assigning Target.Text clears the flag; each branch above assigns Text at most once
            // and then only moves the selection.
            this.ResumeEvents();
        }

        /// <summary>
        /// Returns the coordinate the caret is in, with its start and length, or an empty string
        /// and -1 for both when the text does not match.
        /// </summary>
        private string GetCandidate(out int wordIndex, out int wordLength)
        {
            wordIndex = -1;
            wordLength = -1;

            string candidate = string.Empty;
                      
            string decimalCoord = "(-?\\d*" + DECIMAL_SEPARATOR + "?\\d{0,2})";

            // All three coordinates and the whitespace between them are optional, so partial input
            // such as "1.00 2", or an empty text, still matches.
            string currentCoordPattern = string.Format(CultureInfo.InvariantCulture,
                "^{0}\\s?{1}\\s?{2}$", decimalCoord, decimalCoord, decimalCoord);

            Match match = Regex.Match(Target.Text, currentCoordPattern);

            if (match.Success)
            {
                int curPos = Target.SelectionStart;

                // The caret belongs to a coordinate up to the start of the next one. For "1.00 2"
                // with the caret at 6, group 2 starts at 5 and group 3 at 6, so "2" at index 5 is
                // chosen.
                if (curPos <= match.Groups[2].Index)
                {
                    wordIndex = match.Groups[1].Index;
                    wordLength = match.Groups[1].Length;
                    candidate = match.Groups[1].Value;
                }
                else if (curPos <= match.Groups[3].Index)
                {
                    wordIndex = match.Groups[2].Index;
                    wordLength = match.Groups[2].Length;
                    candidate = match.Groups[2].Value;
                }
                else
                {
                    wordIndex = match.Groups[3].Index;
                    wordLength = match.Groups[3].Length;
                    candidate = match.Groups[3].Value;
                }
            }

            return candidate;
        }

        /// <summary>
        /// Validates that entry is exactly one position
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTargetValidating(CancelEventArgs e)
        {
            // Cancel stays true only if it was already true on entry and the text is not three
            // complete coordinates; a false Cancel stays false.
            e.Cancel = e.Cancel && !Regex.IsMatch(Target.Text, _completeCoord);
            base.OnTargetValidating(e);
        }


        protected override void UpdateConfigurationItem(IConfigurationViewObject item)
        {
            // Reached through FetchData on a clone of the item. Incomplete text leaves Location as
            // cloned, while "1.00 -2.50 3.00" gives the location (1, -2.5, 3).
            Regex regex = new Regex(_completeCoord);
            Match match = regex.Match(Target.Text);
            
            if (match.Success)
            {
                string x = match.Groups[1].Value;
                string y = match.Groups[2].Value;
                string z = match.Groups[3].Value;

                item.Location = new Taltezo.HmiLib.VesselShape.Common.PointF3D(
                                    float.Parse(x, CultureInfo.InvariantCulture),
                                    float.Parse(y, CultureInfo.InvariantCulture),
                                    float.Parse(z, CultureInfo.InvariantCulture));
            }

        }

        #endregion
    }
}
