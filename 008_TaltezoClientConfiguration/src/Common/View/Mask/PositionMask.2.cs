/*
 * PositionMask turns a single TextBox into an editor for three space-separated numbers, each with
 * two decimals, and writes the parsed numbers into a configuration item's Location. On every text
 * change, GetCandidate splits the text into up to three words and picks the one under the caret.
 * OnTargetTextChanged then pads that word to two decimals, or appends a separating space once it
 * is complete. If the text stops fitting the pattern, it restores the last accepted text.
 * Validation and UpdateConfigurationItem both rely on the stricter complete pattern, which
 * SizeMask reuses.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    public class PositionMask : BaseMask
    {
        #region Class members
        /// <summary>
        /// Escaped so that a separator such as "." is matched literally when it is concatenated
        /// into the patterns below.
        /// </summary>
        private static readonly string DECIMAL_SEPARATOR = Regex.Escape(ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator);
        /// <summary>
        /// Splits one word into an integer part (group 1) and an optional separator with up to two
        /// decimals (group 2). Because group 1 is greedy, group 2 is non-empty only when the
        /// separator is present.
        /// </summary>
        private static readonly string _coordPattern = "^(-?\\d*)(" + DECIMAL_SEPARATOR + "?\\d{0,2})$";
        /// <summary>
        /// A word counts as finished only when it has the separator and exactly two decimals, for
        /// example "12.50" when the separator is ".".
        /// </summary>
        private static readonly string _strictCoordPattern = "^-?\\d*" + DECIMAL_SEPARATOR + "\\d{2}$";
        /// <summary>
        /// Accepts the whole text only as three finished numbers separated by single whitespace
        /// characters, such as "1.00 -2.50 3.00". Groups 1 to 3 carry the three values.
        /// </summary>
        private static readonly string _completeCoord = "^(-?\\d+" + DECIMAL_SEPARATOR + "\\d{2})\\s(-?\\d+" + DECIMAL_SEPARATOR + "\\d{2})\\s(-?\\d+" + DECIMAL_SEPARATOR + "\\d{2})$";
        #endregion

        #region Instance variables
        /// <summary>
        /// This is the last text accepted by OnTargetTextChanged. Input that no longer fits the
        /// pattern is rolled back to it.
        /// </summary>
        private string _previousText = null;
        #endregion

        #region Constructors
        public PositionMask(TextBox target) : base(target) 
        {
            // Selecting everything lets the first keystroke replace the existing value. The
            // starting text becomes the fallback for a rollback.
            Target.SelectAll();
            _previousText = Target.Text;
        }
        #endregion

        #region Overrides
        public override ItemChangeType ChangeType
        {
            get { return ItemChangeType.LocationChange; }
        }

        /// <summary>
        /// Exposes the complete pattern to subclasses, so that SizeMask parses text with the same
        /// rules as this mask.
        /// </summary>
        protected static string CompleteRegexPattern { get { return _completeCoord; } }

        protected override void OnTargetKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // The padding that the text handler inserts is left selected. Collapsing the caret
                // to the end of that selection makes the typed space follow the digits instead of
                // overwriting them.
                if (Target.SelectedText.Length > 0)
                {
                    Target.Select(Target.SelectionStart + Target.SelectionLength, 0);
                }
            }
        }

        protected override void OnTargetTextChanged(EventArgs e)
        {
            if (!IsEventsSupressed)
            {
                // Keeps further handling off while this method rewrites Target.Text and the
                // selection.
                SupressEvents();

                int wordIndex;
                int wordLength;
                // An empty candidate means the text matches no three-word layout, or the caret
                // sits in an empty word.
                string candidate = GetCandidate(out wordIndex, out wordLength);

                if (!string.IsNullOrEmpty(candidate))
                {
                    if (!Regex.IsMatch(candidate, _strictCoordPattern))
                    {

                        // The candidate was captured by the same sub-pattern, so this match
                        // succeeds. Group 2's offset plus wordIndex gives its position in the full
                        // text.
                        Match completeMatch = Regex.Match(candidate, _coordPattern);
                        string decimalPart = completeMatch.Groups[2].Value;
                        int decimalPartIndex = wordIndex + completeMatch.Groups[2].Index;

                        // Example, with "." as separator: "12" gives an empty group 2 at index 2.
                        // Inserting ".00" at index 2 gives "12.00", and selecting (2,3) lets
                        // further typing overwrite the padding. "12." pads "00" at index 3, and
                        // "12.5" pads "0" at index 4.
                        if (decimalPart.Length == 0)
                        {
                            Target.Text = Target.Text.Insert(decimalPartIndex,
                                CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator + "00");
                            Target.Select(decimalPartIndex, 3);
                        }
                        else if (decimalPart.Length == 1)
                        {
                            Target.Text = Target.Text.Insert(decimalPartIndex + 1, "00");
                            Target.Select(decimalPartIndex + 1, 2);
                        }
                        else // length is 2
                        {
                            Target.Text = Target.Text.Insert(decimalPartIndex + 2, "0");
                            Target.Select(decimalPartIndex + 2, 1);
                        }

                    }
                    else //check for space and insert if not
                    {
                        // The index just past the finished word. A space is inserted only when
                        // another non-space character follows directly, so a word at the end of
                        // the text gets no trailing space.
                        int nextCoordPartIndex = wordIndex + wordLength;
                        if (Target.Text.Length < nextCoordPartIndex ||
                            (Target.Text.Length > nextCoordPartIndex && Target.Text[nextCoordPartIndex] != ' '))
                        {
                            Target.Text = Target.Text.Insert(nextCoordPartIndex, " ");
                            Target.Select(nextCoordPartIndex + 1, 0);
                        }
                    }

                    _previousText = Target.Text;
                }
                else
                {
                    // The rejected keystroke is undone by restoring the previous text, and the
                    // caret moves back one position, to where the input was typed.
                    int selectionStart = Target.SelectionStart == 0 ? 0 : Target.SelectionStart - 1;
                    Target.Text = _previousText;
                    Target.Select(selectionStart, 0);
                }


            }

            ResumeEvents();

        }

        /// <summary>
        /// Matches the text as up to three coordinate words with optional single whitespace between
        /// them. It returns the word that holds the caret. On no match it returns an empty string,
        /// and both outputs stay at -1.
        /// </summary>
        private string GetCandidate(out int wordIndex, out int wordLength)
        {
            wordIndex = -1;
            wordLength = -1;
            string candidate = string.Empty;

            //check that the string can be parsed as a double
            string coordRegEx = "(-?\\d*" + DECIMAL_SEPARATOR + "?\\d{0,2})";
            string regEx = string.Format(
                CultureInfo.InvariantCulture,
                @"^{0}\s?{1}\s?{2}$",
                coordRegEx, coordRegEx, coordRegEx);
            Match match = Regex.Match(Target.Text, regEx);
            if (match.Success)
            {
                int selectionStart = Target.SelectionStart;
                // Example: in "1.00 2.00 3", group 2 starts at 5 and group 3 at 10. A caret at 6
                // is past group 2's start but not past group 3's start, so "2.00" is returned with
                // index 5 and length 4.
                if (selectionStart <= match.Groups[2].Index)
                {
                    wordIndex = match.Groups[1].Index;
                    wordLength = match.Groups[1].Length;
                    candidate = match.Groups[1].Value;
                }
                else if (selectionStart <= match.Groups[3].Index)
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

        protected override void OnTargetValidating(System.ComponentModel.CancelEventArgs e)
        {
            // A pending cancel is kept only while the text is not a complete three-number value. A
            // complete value clears any cancel requested earlier in the chain.
            e.Cancel = e.Cancel && !Regex.IsMatch(Target.Text, _completeCoord);
            base.OnTargetValidating(e);
        }

        /// <summary>
        /// The three groups are parsed with the invariant culture into a PointF3D. Text that does
        /// not match leaves item.Location untouched.
        /// </summary>
        protected override void UpdateConfigurationItem(IConfigurationViewObject item)
        {
            Regex regex = new Regex(_completeCoord);
            Match match = regex.Match(Target.Text);
            if (match.Success)
            {
                string n = match.Groups[1].Value;
                string e = match.Groups[2].Value;
                string d = match.Groups[3].Value;
                item.Location = new PointF3D(Single.Parse(n, CultureInfo.InvariantCulture), Single.Parse(e, CultureInfo.InvariantCulture), Single.Parse(d, CultureInfo.InvariantCulture));
            }
        }
        #endregion
    }
}
