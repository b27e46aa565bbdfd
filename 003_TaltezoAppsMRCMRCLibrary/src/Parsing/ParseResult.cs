/*
 * Collects the error and warning messages from one parse. HasErrors and HasWarnings test the list
 * counts, and the summaries join each list with newlines. The generic subclass adds a typed Data
 * result.
 */
using System;
using System.Collections.Generic;

namespace Taltezo.Apps.MRC.MRCLibrary.Parsing
{
    public class ParseResult
    {
        public ParseResult()
        {
            ErrorMessages = new List<string>();
            WarningMessages = new List<string>();
        }

        public bool HasErrors
        {
            get { return ErrorMessages.Count > 0; }
        }

        public bool HasWarnings
        {
            get { return WarningMessages.Count > 0; }
        }

        public string ErrorMessageSummary
        {
            get
            {
                // An empty list gives an empty string; errors "a" and "b" give "a", a newline,
                // then "b".
                return string.Join(Environment.NewLine, ErrorMessages);
            }
        }

        public string WarningMessageSummary
        {
            get { return string.Join(Environment.NewLine, WarningMessages); }
        }

        public List<string> ErrorMessages { get; set; }

        public List<string> WarningMessages { get; set; }
    }

    public class ParseResult<T> : ParseResult
    {
        public T Data { get; set; }
    }
}
