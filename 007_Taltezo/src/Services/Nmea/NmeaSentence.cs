/*
 * Holds one NMEA text line as a single string and reads or edits its parts (start character,
 * address, talker, manufacturer, formatter, comma-separated fields, "*HH" checksum and CRLF
 * terminator) by index arithmetic on that string. SetBuffer loads text under one of three
 * treatments, and IsValidFormat, VerifyChecksum and IsValid judge it. The indexer and FieldCount
 * setters locate fields through StartOfField and FieldLength, then call TerminateSentence to put
 * back the terminator and recompute the checksum. The treatment and the long-sentence switch are
 * static, so every instance and every Parse call shares them.
 */
using System;
using System.Collections.Generic;

namespace Taltezo.Services.Nmea {
    public class NmeaSentence {

        /// <summary>
        /// Every parse looks for this pair, and HasChecksum expects the '*' exactly three
        /// characters before it, so a checksum must sit directly in front of the terminator.
        /// </summary>
        public const string TERMINATOR = "\r\n";
        public const string HEXCIPHERS = "0123456789ABCDEF";

        public enum SentenceTypes {
            Invalid,
            Conventional,
            Encapsulated,
            FixTermination
        }

        public enum AddressTypes {
            Invalid,
            Approved,
            Query,
            Proprietary
        }

        public enum NMEATreatment {
            None,               // do nothing with the buffer
            FixAutomatically,   // Fix any format problems automatically
            RequireOK,          // Accept only buffers with correct format
        }

        /// <summary>
        /// Static and true by default, so IsValidFormat does not apply its 82-character limit
        /// unless a caller turns this off for all instances.
        /// </summary>
        private static bool ignore_length_of_sentence = true;
        /// <summary>
        /// Default treatment used by Parse and the one-argument IsValidFormat; with RequireOK, a
        /// sentence whose checksum does not match is rejected.
        /// </summary>
        private static NMEATreatment treatment = NMEATreatment.RequireOK;

        /// <summary>
        /// Gets or sets the treatment of input sentences.
        /// </summary>
        public static NMEATreatment Treatment {
            get { return NmeaSentence.treatment; }
            set { NmeaSentence.treatment = value; }
        }

        public static bool AllowLongSentences {
            get { return ignore_length_of_sentence; }
            set { ignore_length_of_sentence = value; }
        }

        /// <summary>
        /// Raw text including start character, optional "*HH" and terminator; null means nothing is
        /// loaded. IsEncapsulated, the SentenceType getter, Clear and several setters index it
        /// directly, so they need a loaded buffer.
        /// </summary>
        private string sentence;



        public NmeaSentence() {}

        public NmeaSentence(string txt) {
            SetBuffer(txt);
        }

        public NmeaSentence(string txt, NMEATreatment tr) {
            SetBuffer(txt, tr);
        }

        /// <summary>
        /// Sets the static switch, so the choice also changes every other instance and later
        /// IsValidFormat and Parse calls.
        /// </summary>
        public NmeaSentence(string txt, NMEATreatment tr, bool nonconforming_length) {
            AllowLongSentences = nonconforming_length;
            SetBuffer(txt, tr);
        }

        /// <summary>
        /// Checks the format with the shared treatment, then loads with that same treatment; under
        /// RequireOK a line with a wrong checksum gives null.
        /// </summary>
        public static NmeaSentence Parse(string s) {
            if (IsValidFormat(s))
                return new NmeaSentence(s, treatment);
            else
                return null;
        }

        public override string ToString() {
            // TrimEnd with null strips trailing whitespace, which removes the CRLF terminator but
            // keeps any "*HH".
            return sentence != null ? sentence.TrimEnd(null) : "";
        }

        public string Sentence { get { return sentence == null ? "" : sentence; } }

        // For use by consumers
        public CommentBlock CommentBlock { get; set; }

        public void SetApprovedAddress(string talker, string sentenceformatter) {
            // Formatters found inside this string, such as VDM or ABM, get the '!' start
            // character; all others get '$'. Setting the type first gives a null buffer its start
            // character before the talker and formatter are written.
            if ("ABMBBMVDOVDM".IndexOf(sentenceformatter) != -1)
                SentenceType = SentenceTypes.Encapsulated;
            else
                SentenceType = SentenceTypes.Conventional;
            Talker = talker;
            SentenceFormatter = sentenceformatter;
        }

        public void SetQueryAddress(string requestingTalker, string addressedTalker) {
            // Query addresses are laid out as requesting talker at indexes 1-2, addressed talker
            // at 3-4 and 'Q' at 5, which is what AddressType checks.
            SentenceType = SentenceTypes.Conventional;
            SetRequestingTalker(requestingTalker);
            SetAddressedTalker(addressedTalker);
        }

        public void SetProprietaryAddress(string manufacturer, string propriertaryCmd) {
            SentenceType = SentenceTypes.Conventional;
            Manufacturer = manufacturer;
            // An empty command leaves the current formatter; otherwise it is written after the 'P'
            // and the three-letter maker.
            if (propriertaryCmd.Length > 0)
                SentenceFormatter = propriertaryCmd;
        }

        public bool IsEncapsulated { get { return sentence[0] == '!'; } }

        public bool IsProprietary { get { return AddressType == AddressTypes.Proprietary; } }

        public bool IsProprietaryFrom(string manufacturer) {
            if (this.IsProprietary)
                return this.Manufacturer.Equals(manufacturer, StringComparison.InvariantCultureIgnoreCase);
            else
                return false;
        }

        /// <summary>
        /// Gets or sets the sentence type.
        /// </summary>
        /// <remarks>
        /// If set to an invalid value, '?' will be used as prefix.
        /// </remarks>
        public SentenceTypes SentenceType {
            // Derived only from the first character, so FixTermination is never returned.
            get {
                if (sentence[0] == '!') return SentenceTypes.Encapsulated;
                if (sentence[0] == '$') return SentenceTypes.Conventional;
                return SentenceTypes.Invalid;
            }
            // Only the first character is replaced; the checksum loop starts at index 1, so
            // swapping '$' and '!' leaves an existing checksum correct. A null buffer becomes just
            // the prefix.
            set {
                string prefix = "$";

                switch (value) {
                    case SentenceTypes.Conventional:
                        prefix = "$";
                        break;
                    case SentenceTypes.Encapsulated:
                        prefix = "!";
                        break;
                    case SentenceTypes.FixTermination:
                        prefix = "$";
                        break;
                    default:
                        prefix = "?";
                        break;
                }
                
                if (sentence == null)
                    sentence = prefix;
                else {
                    sentence = sentence.Remove(0, 1);
                    sentence = sentence.Insert(0, prefix);
                }
            }
        }

        /// <summary>
        /// Get the address type of this sentence.
        /// </summary>
        public AddressTypes AddressType {
            get {
                if (sentence != null) {
                    // 'P' right after the start character marks a proprietary address; otherwise a
                    // 'Q' at index 5, as in "$GPECQ,...", marks a query.
                    if (sentence[1] == 'P') return AddressTypes.Proprietary;
                    else if (sentence.Length > 5 && sentence[5] == 'Q') return AddressTypes.Query;
                    else return AddressTypes.Approved;
                }
                return AddressTypes.Invalid;
            }
        }

        /// <summary>
        /// Gets the address of this sentence.
        /// </summary>
        /// <remarks>
        /// The address of every NMEA sentence is everything up to the first comma.
        /// This includes talker and sentence formatter which is a bit odd, but it's standard.
        /// It also includes talker and sentence address for queries, which is even odder, but also standard.
        /// </remarks>
        public string Address {
            get {
                if (sentence != null) {
                    // Everything between the start character and the first comma, e.g. "GPGGA" for
                    // "$GPGGA,1*hh\r\n"; with no comma the rest of the string is returned,
                    // terminator included.
                    int e = sentence.IndexOf(",");
                    if (e > 0)
                        return sentence.Substring(1, e - 1);
                    else
                        return sentence.Substring(1);
                }
                return "";
            }
        }

        public string Talker {
            get {
                // Proprietary sentences report "P" and queries report an empty talker; approved
                // sentences report the two characters after the start character.
                if (sentence == null) return "";
                else if (AddressType == AddressTypes.Proprietary) return sentence[1].ToString();
                else if (AddressType == AddressTypes.Query) return "";
                else return sentence.Substring(1,2);
            }
            set {
                // Values shorter than two characters are ignored, and only the first two,
                // upper-cased, are written.
                if (value == null || value.Length < 2)
                    return;

                string tlk = value.ToUpper().Substring(0, 2);

                if (sentence == null)
                    sentence = "$" + value.ToUpper();

                if (this[0].StartsWith("P"))
                    return;

                // Chosen by current address length: an empty or three-letter address (formatter
                // only, e.g. "GGA" becomes "GPGGA") gets the talker inserted, two- and five-letter
                // addresses have their first two characters replaced, and any other length is
                // replaced whole through the indexer.
                switch (this[0].Length) {
                    case 0:
                        // empty destination address
                        sentence = sentence.Insert(1, tlk);
                        break;
                    case 2:
                        // two-letter destination address
                        sentence = sentence.Remove(1, 2);
                        sentence = sentence.Insert(1, tlk);
                        break;
                    case 3:
                        // three-letter destination address
                        sentence = sentence.Insert(1, tlk);
                        break;
                    case 5:
                        // five-letter destination address
                        sentence = sentence.Remove(1, 2);
                        sentence = sentence.Insert(1, tlk);
                        break;
                    default:
                        // change entire destination address
                        this[0] = tlk;
                        break;
                }
            }
        }

        public string Manufacturer {
            get {
                // Returns indexes 2-4, the three letters after the 'P'; anything not proprietary
                // yields "".
                if (sentence == null || sentence.Length < 5 || sentence[1] != 'P') return "";
                return sentence.Substring(2, 3);
            }
            set {
                if (sentence == null)
                    sentence = "$";
                // Padding with '-' to five characters guarantees the Remove and Insert below have
                // room.
                if (sentence.Length < 5)
                    sentence = sentence.PadRight(5, '-');
                // Only three-letter values are applied; character 1 is forced to 'P' and
                // characters 2-4 are replaced by the upper-cased maker.
                if (value.Length == 3) {
                    if (sentence.Length < 2)
                        sentence = "$P" + value.ToUpper();
                    else {
                        if (sentence[1] != 'P') {
                            sentence = sentence.Remove(1, 1);
                            sentence = sentence.Insert(1, "P");
                        }
                        string snt2 = sentence.Remove(2, 3);
                        sentence = snt2.Insert(2, value.ToUpper());
                    }
                }
            }
        }

        public string SentenceFormatter {
            get {
                // Proprietary formatters start after "P" plus the three-letter maker (address
                // index 4), others after the two-letter talker (index 2); e.g. "GPGGA" gives
                // "GGA". Addresses too short for that give "".
                if (this.Address == null || this.Address.Length < (this.IsProprietary ? 4 : 5))
                    return "";
                else
                    return this.Address.Substring(this.IsProprietary ? 4 : 2);
            }
            set {
                if (sentence == null)
                    sentence = "$";

                // A working copy of the address is padded with '-' so a new formatter can be
                // spliced in; e.g. "$GP,1" set to "GGA" pads to "GP---", builds "GPGGA" and yields
                // "$GPGGA,1". Terminator and checksum are not updated here.
                string adr = this.Address;
                if (adr == null || adr.Length < (IsProprietary ? 4 : 5))
                    adr = adr.PadRight(IsProprietary ? 4 : 5, '-');

                string fmt = adr.Substring(IsProprietary ? 4 : 2, IsProprietary ? adr.Length-4 : 3);
                if (!fmt.Equals(value)) {
                    adr = adr.Substring(0, IsProprietary ? 4 : 2);
                    // Approved addresses take exactly the first three characters of the value, so
                    // it must have at least three; proprietary ones take the whole value.
                    adr += IsProprietary ? value : value.Substring(0, 3);
                    sentence = sentence.Remove(1, Address.Length);
                    sentence = sentence.Insert(1, adr);
                }
                
            }
        }

        /// <summary>
        /// Checks the format under the shared treatment, then address length (proprietary at least
        /// four characters, others at most five), then the checksum when one is present.
        /// </summary>
        public virtual bool IsValid {
            get {
                if (this.sentence == null || !IsValidFormat(this.sentence))
                    return false;
                if (this.Address[0] == 'P' && this.Address.Length < 4)
                    return false;
                if (this.Address[0] != 'P' && this.Address.Length > 5)
                    return false;
                else
                    return !HasChecksum(this.sentence) || VerifyChecksum(this.sentence);
            }
        }

        /// <summary>
        /// A sentence without "*HH" counts as correct. The comparison is case-sensitive against
        /// upper-case hex, so a lower-case checksum such as "*4a" does not match "4A".
        /// </summary>
        static public bool VerifyChecksum(string sentence)
        {
            if (HasChecksum(sentence)) {
                string s = CalcCheckSum(sentence);
                string checksum = sentence.Substring(sentence.Length - TERMINATOR.Length - 2, 2);
                return s.Equals(checksum);
            }
            return true;
        }

        public void Clear() {
            // Keeps the start character and address and replaces all field contents with
            // FieldCount-1 commas; FixAutomatically then adds terminator and a fresh checksum,
            // e.g. "$GPGGA,1,2*hh\r\n" becomes "$GPGGA,,*HH\r\n".
            this.SetBuffer(this.sentence[0] + this.Address + new String(',', this.FieldCount - 1), NMEATreatment.FixAutomatically);
        }

        public string this[int n] {
            get {
                // Indexes past the last field give null; a negative index throws below.
                if (n >= this.FieldCount)
                    return null;
                int s = StartOfField(n);
                if (s < 0 || n < 0)
                    throw new ArgumentOutOfRangeException("n", n, string.Format("The NMEA message has only {0} fields!", FieldCount));

                // if n == 0 we need the address minus the dollar sign
                if (n == 0)
                    // simply return content of address
                    return Address;
                else {
                    // scrape off the field
                    int l = FieldLength(n);
                    // The last field's length already excludes "*HH" and the terminator, so only
                    // its content is returned.
                    if (l == 0)
                        return "";
                    else
                        return sentence.Substring(s, l);
                }
            }
            set {
                int s = StartOfField(n);
                int l = 0;
                string val = value;

                if (s < 0 || n < 0)
                    throw new ArgumentOutOfRangeException("n", n, string.Format("The NMEA message has only {0} fields!", FieldCount));

                if (string.IsNullOrEmpty(val))
                    val = "";

                // A comma would create an extra field and shift every later index, so it is
                // refused.
                if (val.Contains(","))
                    throw new ArgumentException("The argument contains an invalid character - \",\"", "NMEA sentence separator");

                l = FieldLength(n);
                // Field zero's length counts the start character, which stays in place.
                if (n == 0) {
                    s = 1;
                    --l;
                }
                if (l > 0)
                    this.sentence = this.sentence.Remove(s, l);
                this.sentence = this.sentence.Insert(s, val);
                // The checksum is recomputed only if the sentence already had one; e.g. setting
                // field 1 of "$GPGGA,1*hh\r\n" to "5" gives "$GPGGA,5*HH" with the new value's
                // checksum.
                TerminateSentence(HasChecksum(this.sentence));
            }
        }

        /// <summary>
        /// Gets or sets the amount of fields in this sentence.
        /// </summary>
        /// <remarks>
        /// The getter counts the amount of fields and returns them.
        /// The setter grows or shrinks the sentence object to contain the argument supplied in the amount of fields.
        /// Values below 1 are ignored, so the address of the sentence is never removed.
        /// </remarks>
        public int FieldCount {
            get {
                if (this.sentence != null) {
                    // Fields are counted as commas plus one, so a bare address is one field and an
                    // empty buffer reports 0.
                    int fieldCount = 1;
                    for (int i = 0; i < this.sentence.Length; i++)
                        if (this.sentence[i] == ',') fieldCount++;
                    return fieldCount;
                } else
                    return 0;
            }
            set {
                if (sentence == null)
                    sentence = "$";

                // Values of 0 or less are ignored, so field 0, the address, is never removed.
                if (value > 0) {
                    int to_insert = 0;            // how many fields to insert
                    int field_counter = FieldCount;    // the number of fields in the sentence object
                    int tail_start_position = 0;    // the position in this.sentence where the last separator is found

                    // if there are more fields than we want, drop fields from the end
                    if (value < this.FieldCount) {
                        // Removes the last field together with the comma in front of it until the
                        // count fits.
                        while (field_counter > value) {
                            int lastFieldStartsAt = StartOfField(field_counter - 1);
                            int lastFieldLength = FieldLength(field_counter - 1);
                            sentence = sentence.Remove(lastFieldStartsAt-1, lastFieldLength + 1);
                            --field_counter;
                        }
                    }

                    // if we want more fields than we currently have, insert the missing ones
                    else if (value > this.FieldCount) {
                        // New commas go right after the last field's content, so they land in
                        // front of any "*HH" and terminator; e.g. "$GPGGA,1*hh\r\n" grown to 3
                        // fields gives "$GPGGA,1,,*HH\r\n".
                        tail_start_position = StartOfField(field_counter-1);
                        tail_start_position += FieldLength(field_counter-1);
                        to_insert = tail_start_position;
                        while (field_counter < value) {
                            if (to_insert == sentence.Length) {
                                sentence += ",";
                                ++to_insert;
                                ++field_counter;
                            }
                            else {
                                if (field_counter == 1)
                                    to_insert = FieldLength(0);
                                
                                sentence = sentence.Insert(to_insert, ",");
                                ++to_insert;
                                ++field_counter;
                            }
                        }
                    }

                    // Always writes a checksum, even when the sentence had none before.
                    TerminateSentence();
                }
            }
        }

        /// <summary>
        /// Assigns a sentence to this object.
        /// </summary>
        /// If SetBuffer fails, this object will be left in an invalid state (null).
        /// <param name="txt">The string to use as buffer content.</param>
        /// <returns>Number of characters used from txt. Zero if txt does not match the required NMEA format.</returns>
        public int SetBuffer(string txt) {
            return this.SetBuffer(txt, NMEATreatment.RequireOK);
        }

        /// <summary>
        /// Only text up to and including the first terminator is kept, and i counts those
        /// characters. RequireOK checks format without the checksum, then checks the checksum
        /// separately and leaves the buffer null on a mismatch. FixAutomatically rejects inputs of
        /// five characters or fewer and otherwise adds terminator and checksum; None stores the
        /// text unchecked. In the last two, text without a terminator returns -1 from IndexOf.
        /// </summary>
        public int SetBuffer(string txt, NMEATreatment tr) {
            int i = 0;
            this.sentence = null;

            switch (tr) {
                case NMEATreatment.RequireOK:
                    if (IsValidFormat(txt, NMEATreatment.None)) {
                        i = txt.IndexOf(NmeaSentence.TERMINATOR, 0) + NmeaSentence.TERMINATOR.Length;
                        if (HasChecksum(txt.Substring(0, i))) {
                            if (VerifyChecksum(txt.Substring(0, i)))
                                this.sentence = txt.Substring(0, i);
                        }
                        else
                            this.sentence = txt.Substring(0, i);
                    }
                    break;
                case NMEATreatment.FixAutomatically:
                    if (txt.Length > 5) {
                        i = txt.IndexOf(NmeaSentence.TERMINATOR, 0);
                        if (i > 0) {
                            i += NmeaSentence.TERMINATOR.Length;
                            this.sentence = txt.Substring(0, i);
                        }
                        else
                            this.sentence = txt;
                        this.TerminateSentence(true);
                    }
                    break;
                case NMEATreatment.None:
                    i = txt.IndexOf(NmeaSentence.TERMINATOR, 0);
                    if (i > 0) {
                        i += NmeaSentence.TERMINATOR.Length;
                        this.sentence = txt.Substring(0, i);
                    }
                    else
                        this.sentence = txt;
                    break;
            }

            return i;
        }

        public int Length {
            get {
                if (this.sentence != null)
                    return this.sentence.Length;
                // -1 marks an empty object, unlike Sentence, which returns "" in that case.
                return -1;
            }
        }

        /// <summary>
        /// Returns the index of the first character of field n, or -1 when there are fewer than n
        /// commas; field 0 starts at the start character. For "$GPGGA,1,2": n=1 gives 7, n=2 gives
        /// 9 and n=3 gives -1. The first search starts on the comma itself, and each step moves one
        /// past the comma it found.
        /// </summary>
        protected int StartOfField(int n) {
            int fc = -1;
            if (n == 0 || this.sentence == null)
                fc = 0;
            else {
                int i = 0;

                fc = this.sentence.IndexOf(",");
                while (i < n && fc > 0) {
                    fc = this.sentence.IndexOf(',', fc, this.sentence.Length - fc);
                    if (fc >= 0) {
                        ++fc;
                        ++i;
                    }
                }
            }
            return fc;
        }

        /// <summary>
        /// Fields other than the last end one before the next comma. The last field runs to the end
        /// minus the terminator and minus three for any '*' after index 0; for "$GPGGA,1,2*4F\r\n",
        /// field 2 gives 15-9-2-3 = 1.
        /// </summary>
        protected int FieldLength(int n) {
            int fc = -1;
            int start = StartOfField(n);
            int nextfieldstarts = StartOfField(n + 1);
            if (nextfieldstarts == -1) {
                if (this.sentence.Length > start) {
                    fc = this.sentence.Length - start;
                    if (this.sentence.EndsWith(TERMINATOR))
                        fc -= TERMINATOR.Length;
                    if (this.sentence.LastIndexOf('*', this.sentence.Length-1) > 0)
                        fc -= 3;
                }
                else
                    fc = 0;
            }
            else
                fc = nextfieldstarts - start - 1;
            return fc;
        }

        public static bool IsValidFormat(string sentence) {
            return IsValidFormat(sentence, treatment);
        }

        /// <summary>
        /// Needs '!' or '$' first and a terminator beyond index 5 (proprietary) or 6, so
        /// "$GPGGA\r\n" with its terminator at 6 fails while "$GPGGA,\r\n" passes. Length up to the
        /// terminator is capped at 82 unless long sentences are allowed, and the checksum is judged
        /// only under RequireOK.
        /// </summary>
        public static bool IsValidFormat(string sentence, NMEATreatment tr) {
            if (!string.IsNullOrEmpty(sentence) && sentence.Length > 1)
                if (sentence.StartsWith("!") || sentence.StartsWith("$")) {
                    int i = sentence.IndexOf(NmeaSentence.TERMINATOR, 0);
                    if (i > (sentence[1] == 'P' ? 5 : 6)) {
                        i += NmeaSentence.TERMINATOR.Length;
                        if (i <= 82 || NmeaSentence.ignore_length_of_sentence)
                            return !(tr == NMEATreatment.RequireOK && HasChecksum(sentence) && !VerifyChecksum(sentence));
                    }
                }
            return false;
        }

        /// <summary>
        /// Paired with SetAddressedTalker in SetQueryAddress: from "$" this pads to "$--" and
        /// writes "$AB", then the addressed talker pads to "$AB---" and gives "$ABCDQ". Talkers
        /// that are not two letters are ignored.
        /// </summary>
        protected void SetRequestingTalker(string talker) {
            if (this.sentence.Length < 6)
                this.sentence = this.sentence.PadRight(3, '-');
            if (talker.Length == 2) {
                string snt2 = this.sentence.Remove(1, 2);
                this.sentence = snt2.Insert(1, talker.ToUpper());
                if (this.sentence.Length > 6 && this.sentence[5] != 'Q') {
                    snt2 = this.sentence.Remove(5, 1);
                    this.sentence = snt2.Insert(5, "Q");
                }
            }
        }

        protected void SetAddressedTalker(string talker) {
            if (this.sentence.Length < 6)
                this.sentence = this.sentence.PadRight(6, '-');
            if (talker.Length == 2) {
                string snt2 = this.sentence.Remove(3, 2);
                this.sentence = snt2.Insert(3, talker.ToUpper());
                if (this.sentence[5] != 'Q') {
                    snt2 = this.sentence.Remove(5, 1);
                    this.sentence = snt2.Insert(5, "Q");
                }
            }
        }		
		
        /// <summary>
        /// True only when the string starts with '!' or '$', contains a terminator at index 3 or
        /// later, and has '*' three characters before its last two characters, which must be the
        /// terminator.
        /// </summary>
        protected static bool HasChecksum(string sentence) {
            if (sentence[0] != '!' && sentence[0] != '$')
                return false;
            if (sentence.IndexOf(TERMINATOR) < 3)
                return false;
            if (sentence[sentence.Length - TERMINATOR.Length - 3] == '*')
                return true;
            return false;
        }
        
        /// <summary>
        /// XOR of every character after the start character, stopping before "*HH" and the
        /// terminator, written as two upper-case hex digits; e.g. 'G' (0x47) XOR 'P' (0x50) is
        /// 0x17, "17". Strings of six characters or fewer give "".
        /// </summary>
        protected static string CalcCheckSum(string sentence) {
            if (sentence.Length > 6) {
                byte checksum = 0;
                int cslen = sentence.Length;
                // Don't count trailer:
                if (sentence.EndsWith(TERMINATOR))
                    cslen -= TERMINATOR.Length;
                // Don't count checksum field (if one exists):
                if (HasChecksum(sentence)) {
                    cslen -= 3;
                }
                for (int i = 1; i < cslen; i++)
                    checksum ^= (byte)sentence[i];
                return checksum.ToString("X2");
            }
            return "";
        }

        protected void TerminateSentence() {
            this.TerminateSentence(true);
        }

        /// <summary>
        /// A checksum is written when asked for or already present; a three-character rv means
        /// CalcCheckSum produced two digits.
        /// </summary>
        protected void TerminateSentence(bool addChecksum) {
            string rv;

            if (!this.sentence.EndsWith(TERMINATOR))
                this.sentence += TERMINATOR;
            if (addChecksum || HasChecksum(this.sentence))
                rv = "*" + NmeaSentence.CalcCheckSum(this.sentence);
            else
                rv = "";
            if (rv.Length == 3) {
                int l = this.FieldCount;
                // The end of the last field's content, which FieldLength measures without the old
                // "*HH", so an old checksum is replaced in place and a new one goes in front of
                // the terminator.
                int pos = this.StartOfField(l-1) + this.FieldLength(l-1);
                if (HasChecksum(this.sentence))
                    this.sentence = this.sentence.Remove(pos, 3);
                this.sentence = this.sentence.Insert(pos, rv);
            }
            if (!this.sentence.EndsWith(TERMINATOR))
                this.sentence += TERMINATOR;
        }
    }

}
