/*
 * Icon and button choices for message boxes, with several alias spellings.
 */
using System.Windows.Forms;

namespace Taltezo.UI.Forms
{
    public enum MessageIcons { Information, Warning, Stop, Question, None,
        /// <summary>
        /// Each alias shares its target's value, so one switch cannot list both names.
        /// </summary>
        Error = Stop, Info = Information, QuestionMark = Question, Questionmark = Question, WARNING = Warning };

    public enum MessageButtons { OK, YesNo, YesNoCancel, Ok = OK, YESNO = YesNo };
}
