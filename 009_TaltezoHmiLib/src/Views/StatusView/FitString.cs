/*
 * Splits a line of text at a pixel width into the part that fits and the remainder, returned
 * together as a FitStringResult. FitStringToSpace measures one space-separated word at a time with
 * Graphics.MeasureString. When chopping is allowed, ChopWord puts the longest prefix of the
 * overflowing word into the fitted part and leaves the rest to start the unfitted part.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Text;

namespace Taltezo.HmiLib.Views.StatusView {
    public class FitStringResult {
        private string _fittedString;
        private string _unFittedString;

        public FitStringResult(string fittedString, string unFittedString) {
            _fittedString = fittedString;
            _unFittedString = unFittedString;
        }

        public string FittedString {
            get { return _fittedString; }
            set { _fittedString = value; }
        }

        public string UnFittedString {
            get { return _unFittedString; }
            set { _unFittedString = value; }
        }

    }

    /// <summary>
    /// Utility class for fitting as much text as possible into a given width 
    /// </summary>
    public static class FitString {
        /// <summary>
        /// The line is split only on single spaces, so consecutive spaces produce empty words.
        /// </summary>
        private static readonly char[] _splitChar = new char[] { ' ' };

        public static FitStringResult FitStringToSpace(Graphics g, Font font, string line, float space, bool chopWords) {
            string[] words = line.Split(_splitChar);
            float widthSum = 0;
            int counter = 0;
            StringBuilder fittedSb = new StringBuilder();
            StringBuilder unFittedSb = new StringBuilder();
            bool addSpace = false;
            string word = string.Empty;

            // If space is zero or negative the loop never runs and the whole line goes to the
            // unfitted part.
            while (widthSum < space && counter < words.Length) {
                if (counter != words.Length - 1) {
                    addSpace = true;
                }
                else {
                    addSpace = false;
                }

                // Every word except the last is measured with its trailing space, so the
                // separator's width counts toward the total.
                word = addSpace ? words[counter] + " " : words[counter];
                SizeF currentSize = g.MeasureString(word, font);
                widthSum += currentSize.Width;
                // The comparison is strict, so a word that reaches the width exactly is not
                // fitted. For "alpha beta gamma", where "alpha beta " fits but "gamma" does not,
                // the fitted part is "alpha beta " and the unfitted part is "gamma".
                if (widthSum < space) {
                    fittedSb.Append(word);
                    counter++;
                }
                else if (chopWords) {
                    // widthSum already includes the overflowing word, so the loop still ends after
                    // this branch. Whatever was not chopped stays at words[counter], and counter
                    // is not advanced, so it becomes the start of the unfitted part.
                    float tempSum = widthSum - currentSize.Width; // the width before the last "word" added				
                    float availableSpace = space - tempSum; // the space left to fill with "word"				
                    string choppedStart = ChopWord(g, font, word, availableSpace);
                    if (!String.IsNullOrEmpty(choppedStart)) {
                        string choppedEnd = word.Substring(choppedStart.Length);
                        fittedSb.Append(choppedStart);
                        words[counter] = choppedEnd;
                    }
                }
            }

            // The remaining words are rejoined with a single space between them and none after the
            // last.
            if (counter < words.Length) {
                for (int i = counter; i < words.Length; i++) {
                    if (i != words.Length - 1) {
                        addSpace = true;
                    }
                    else {
                        addSpace = false;
                    }

                    word = addSpace ? words[i] + " " : words[i];
                    unFittedSb.Append(word);
                }
            }

            return new FitStringResult(fittedSb.ToString(), unFittedSb.ToString());
        }

        /// <summary>
        /// Grows a prefix one character at a time and returns it just before the measured width
        /// first exceeds space. If the first character is already too wide, it returns an empty
        /// string; if the whole text fits, it returns the text unchanged.
        /// </summary>
        private static string ChopWord(Graphics g, Font font, string text, float space) {
            StringBuilder sb = new StringBuilder(text.Length);

            for (int i = 0; i < text.Length; i++) {
                string t = sb.ToString() + text[i];
                SizeF s = g.MeasureString(t, font);

                if (s.Width > space) {
                    return sb.ToString();
                }

                sb.Append(text[i]);
            }

            return text;
        }
    }
}
