/*
 * Holds one numbering level of a list template and converts it between RTF and an in-memory form.
 * ReadRtf walks the tokens of a listlevel group. It stores numbering type, start value, alignment,
 * follow character and indents, and hands character and paragraph formatting to a private
 * paragraph whose single string carries the number's look. The leveltext and levelnumbers groups
 * are read through ParseLevelNumbers, and the level text is turned from its length-prefixed form
 * with control-character placeholders into a "%n" pattern. EscapeText reverses that when WriteRtf
 * emits the group again, and RtfListText.FormatText builds visible numbers from LevelText, StartAt
 * and ListType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using C1.Util;

namespace C1.Word.Objects
{
    /// <summary>
    /// Represents a level number of a list.
    /// </summary>
    public class RtfListLevel : RtfObject
    {
        /// <summary>
        /// Set from the levelold control word: true only when its value is 1.
        /// </summary>
        private bool _bOld;
        /// <summary>
        /// Level text in "%n" form, for example "%1.%2."; null reads as an empty string through
        /// LevelText.
        /// </summary>
        private string _sLevelText;
        /// <summary>
        /// Placeholder numbers kept as one char per number; LevelNumbers converts between this
        /// string and an int array.
        /// </summary>
        private string _sLevelNumbers;
        /// <summary>
        /// Created in Init with exactly one RtfString at index 0; LevelString depends on that
        /// layout.
        /// </summary>
        private RtfParagraph _paragraph;
        private int _iLevel;
        private int _iStartAt;
        /// <summary>
        /// Indent and space are held in points: ReadRtf divides the RTF twip values by 20.
        /// </summary>
        private float _fLevelIndent;
        private float _fLevelSpace;

        private RtfListType _listType;
        private RtfListLevelChar _levelChar;
        private RtfHorizontalAlignment _horizontalAlignment;

        internal RtfListLevel(RtfListTemplate owner)
            : base(owner)
        {
            Init();
        }

        /// <summary>
        /// Builds the level paragraph with its one string and sets the type to arabic numerals; it
        /// runs on construction and from Reset and touches no other field, so StartAt, indents and
        /// level text keep their values across a Reset.
        /// </summary>
        private void Init()
        {
            _paragraph = new RtfParagraph(this);
            _paragraph.Add(new RtfString(_paragraph));
            ListType = RtfListType.ArabicNumeral;
        }

        /// <summary>
        /// (ilvl) Level of the list (0 <= x <= 8).
        /// </summary>
        public int Level
        {
            get { return _iLevel; }
            internal set { _iLevel = value; }
        }

        /// <summary>
        /// Number to start at for this level.
        /// </summary>
        public int StartAt
        {
            get { return _iStartAt; }
            set { _iStartAt = value; }
        }

        /// <summary>
        /// Level indent.
        /// </summary>
        public float LevelIndent
        {
            get { return _fLevelIndent; }
            set { _fLevelIndent = value; }
        }

        /// <summary>
        /// Level separtion.
        /// </summary>
        public float LevelSpace
        {
            get { return _fLevelSpace; }
            set { _fLevelSpace = value; }
        }

        /// <summary>
        /// Level text like (%1.%2.%3.).
        /// </summary>
        /// <remarks>
        /// Numbering placeholders:
        ///     %1 - level 1 numbering, %2 - level 2 numbering, etc...
        ///     %% - literal %
        ///     \%num - escape % character for paragraph %num
        /// </remarks>
        public string LevelText
        {
            get
            {
                if (_sLevelText == null)
                {
                    return string.Empty;
                }

                return _sLevelText;
            }
            set { _sLevelText = value; }
        }

        /// <summary>
        /// Level numbers.
        /// </summary>
        /// <remarks>
        /// List of Unicode numbers containig numbers to replace in LevelText.
        /// </remarks>
        public int[] LevelNumbers
        {
            get
            {
                // Each character becomes its code as an int, so a stored single char with code 1
                // yields { 1 }; null or empty storage gives an empty array.
                string sNumbers = _sLevelNumbers != null ? _sLevelNumbers : string.Empty;
                int[] numbers = new int[sNumbers.Length];
                for (int i = 0; i < sNumbers.Length; i++)
                {
                    numbers[i] = (int) sNumbers[i];
                }

                return numbers;
            }
            set
            {
                // Clearing first means a null or empty array leaves the field null rather than
                // empty; each int is stored as one char.
                _sLevelNumbers = null;
                if (value != null)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < value.Length; i++)
                    {
                        sb.Append((char) value[i]);
                    }
                    if (sb.Length > 0)
                    {
                        _sLevelNumbers = sb.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Type of list.
        /// </summary>
        public RtfListType ListType
        {
            get { return _listType; }
            set { _listType = value; }
        }

        /// <summary>
        /// Specifies the character that follows the number.
        /// </summary>
        public RtfListLevelChar LevelChar
        {
            get { return _levelChar; }
            set { _levelChar = value; }
        }

        /// <summary>
        /// Horizontal alignment of the number in the space allotted to it.
        /// </summary>
        public RtfHorizontalAlignment Alignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }

        internal RtfParagraph LevelParagraph
        {
            get { return _paragraph; }
        }

        internal RtfString LevelString
        {
            get { return _paragraph.Content[0] as RtfString; }
        }

        /// <summary>
        /// Collects the text of the group that is open on entry and returns it with trailing
        /// semicolons removed. Unicode characters come from u values, and the plain-text fallback
        /// "?" that follows such a character is dropped. Used for both the leveltext and
        /// levelnumbers groups.
        /// </summary>
        private string ParseLevelNumbers(RtfReader parser)
        {
            bool bIsUnicode = false;
            int level = parser.Depth;
            StringBuilder sb = new StringBuilder();
            while (parser.ReadNextElement(false, false))
            {
                switch (parser.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        RtfDocumentSection.SkipUnknown(parser);
                        break;

                    case RtfTokenKind.ValuedControlWord:

                        ValuedControlWordToken numberToken = (ValuedControlWordToken)parser.CurrentElement;
                        string numberTokenName = parser.CurrentControlWord;
                        switch (numberTokenName)
                        {
                            case "leveltemplateid":
                                // ignoring  leveltemplateid, see spec for information.
                                break;

                            case "uc":
                                // The flag stays set until the next text token; u values seen
                                // while it is clear are not added.
                                bIsUnicode = true;
                                break;

                            case "u":
                                if (bIsUnicode)
                                {
                                    int iChar = numberToken.Value;
                                    if (iChar < 0)
                                    {
                                        // RTF writes code points above 32767 as negative 16-bit
                                        // values; adding 0x10000 restores them, so -1 becomes
                                        // 65535.
                                        iChar = 0x10000 + iChar;
                                    }

                                    // Only codes above 0xFF are appended from u; lower codes are
                                    // not added by this branch.
                                    if (iChar > 0xFF)
                                    {
                                        sb.Append((char)iChar);
                                    }
                                }
                                break;

                            default:
                                // intentionally ignoring any other token here: 
                                // see specification for understanding why.
                                RtfDocumentSection.SkipUnknown(parser);
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:

                        GroupToken newGroupStart = (GroupToken)parser.CurrentElement;
                        // A closed group token seen once the depth is below the starting depth
                        // marks the end of this group, so the collected text is returned there.
                        if (level > parser.Depth && newGroupStart.Closed)
                        {
                            return sb.ToString().TrimEnd(';');
                        }

                        C1WordDocument.Assert(level <= parser.Depth);
                        break;

                    case RtfTokenKind.Text:

                        // A "?" right after a Unicode character is its fallback and is skipped;
                        // any text token clears the Unicode flag.
                        if (!bIsUnicode || parser.CurrentText != "?")
                        {
                            sb.Append(parser.CurrentText);
                        }
                        bIsUnicode = false;
                        break;

                    case RtfTokenKind.IgnorableGroup:

                        GroupToken newGroupEnd = (GroupToken)parser.CurrentElement;
                        if (level > parser.Depth && newGroupEnd.Closed)
                        {
                            return sb.ToString().TrimEnd(';');
                        }
                        C1WordDocument.Assert(level <= parser.Depth);
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    case RtfTokenKind.Semicolon:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(parser);
                        break;
                }
            }

            // Running out of input before the group closes still returns what was gathered.
            return sb.ToString().TrimEnd(';');
        }

        /// <summary>
        /// Consumes tokens until the listlevel group closes, mapping each recognized control word
        /// onto a property. Unrecognized words go through SkipUnknown, and several known words are
        /// read but not stored.
        /// </summary>
        internal override void ReadRtf(RtfReader parser)
        {
            int level = parser.Depth;
            while (parser.ReadNextElement(false, false))
            {
                switch (parser.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:

                        string objTokenName = parser.CurrentControlWord;

                        switch (objTokenName)
                        {
                            case "lvltentative":
                                // Ignore
                                break;

                            case "levelpicturenosize":
                                // Ignore
                                break;

                            case "jclisttab":
                                // Ignore
                                break;

                            // Only a non-empty result replaces the stored numbers, so an empty
                            // levelnumbers group keeps the value set by leveltext.
                            case "levelnumbers":
                                string numbers = ParseLevelNumbers(parser);
                                if (numbers.Length > 0)
                                {
                                    _sLevelNumbers = numbers;
                                }
                                break;

                            case "leveltext":
                                string text = ParseLevelNumbers(parser);
                                // The first character holds the length of the rest:
                                // "\x04\x00.\x01." has length 5 and prefix 4, so it passes and
                                // becomes "%1.%2.". Text whose prefix does not match is dropped
                                // and the previous level text stays.
                                if (text.Length > 0 && text.Length - 1 == text[0])
                                {
                                    _sLevelText = ParseText(text.Substring(1));
                                    // Whenever leveltext is accepted, the level numbers become a
                                    // single char with code 1.
                                    _sLevelNumbers = string.Format("{0}", (char) 1);
                                }
                                break;

                            default:
                                RtfDocumentSection.SkipUnknown(parser);
                                break;
                        }
                        break;

                    case RtfTokenKind.ValuedControlWord:

                        ValuedControlWordToken cw = (ValuedControlWordToken) parser.CurrentElement;
                        string cwName = parser.CurrentControlWord;

                        switch (cwName)
                        {
                            case "levelpicture":
                                // Ignore level picture index. Anyway it's not supported.
                                break;

                            case "levelprev":
                                // Ignore level prev. Anyway it's not supported.
                                break;

                            case "levelprevspace":
                                // Ignore level prev space. Anyway it's not supported.
                                break;

                            case "levelnorestart":
                                // Ignore level no restart. Anyway it's not supported.
                                break;

                            case "levellegal":
                                // Ignore level legal. Anyway it's not supported.
                                break;

                            case "levelstartat":
                                StartAt = cw.Value;
                                break;

                            case "levelnfc":
                            case "levelnfcn":
                                // The nfc value is cast straight to the enum, so RTF numbering
                                // codes must line up with RtfListType values; alignment below is
                                // handled the same way.
                                ListType = (RtfListType) cw.Value;
                                break;

                            case "leveljcn":
                            case "leveljc":
                                Alignment = (RtfHorizontalAlignment) cw.Value;
                                break;

                            case "levelold":
                                _bOld = cw.Value == 1;
                                break;

                            case "levelindent":
                                // Twips to points: 360 becomes 18.
                                LevelIndent = (float) cw.Value / 20.0f;
                                break;

                            case "levelspace":
                                LevelSpace = (float) cw.Value / 20.0f;
                                break;

                            case "levelfollow":
                                LevelChar = (RtfListLevelChar) cw.Value;
                                break;

                            case "fs":
                            case "strike":
                            case "b":
                            case "f":
                            case "i":

                                // Font-affecting words are applied to the level string first and,
                                // when accepted, its formatting is refreshed from the string's
                                // current font.
                                if (LevelString.TryApplyControlWord(parser))
                                {
                                    LevelString.ApplyFormatting(parser, LevelString.Font);
                                }
                                break;

                            case "highlight":
                            case "expndtw":
                            case "cf":
                            case "lang":

                                // Color, spacing and language words only change the string's
                                // attributes; no font refresh follows.
                                LevelString.TryApplyControlWord(parser);
                                break;

                            case "fi":
                            case "li":
                            case "lin":

                                // First-line and left indents belong to the paragraph, not the
                                // string, and WriteRtf writes them back from there.
                                LevelParagraph.ReadControlWord(parser);
                                break;

                            default:

                                RtfDocumentSection.SkipUnknown(parser);
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:

                        GroupToken newGroupStart = (GroupToken)parser.CurrentElement;
                        // Same end rule as ParseLevelNumbers: return once a closed group appears
                        // below the starting depth.
                        if (level > parser.Depth && newGroupStart.Closed)
                        {
                            return;
                        }

                        C1WordDocument.Assert(level <= parser.Depth);
                        break;

                    case RtfTokenKind.IgnorableGroup:

                        GroupToken newGroupEnd = (GroupToken)parser.CurrentElement;
                        if (level > parser.Depth && newGroupEnd.Closed)
                        {
                            return;
                        }
                        C1WordDocument.Assert(level <= parser.Depth);
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    case RtfTokenKind.Text:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(parser);
                        break;
                }
            }
        }

        /// <summary>
        /// Emits one listlevel group in this order: numbering, alignment, follow character, start
        /// and spacing; then the leveltext and levelnumbers subgroups; then the number's font and
        /// colors; and last the paragraph indents.
        /// </summary>
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteGroupStart();
            writer.WriteControlWord("listlevel");
            // The same value goes out under both the nfc and nfcn names, and likewise under jc and
            // jcn.
            writer.WriteControlWordValue("levelnfc", (int)ListType);
            writer.WriteControlWordValue("levelnfcn", (int)ListType);
            writer.WriteControlWordValue("leveljc", (int)Alignment);
            writer.WriteControlWordValue("leveljcn", (int)Alignment);
            writer.WriteControlWordValue("levelfollow", (int)LevelChar);
            writer.WriteControlWordValue("levelstartat", StartAt);
            writer.WriteControlWordValue("levelspace", (float) LevelSpace);
            writer.WriteControlWordValue("levelindent", (float) LevelIndent);

            RtfListTemplate owner = Owner as RtfListTemplate;

            writer.WriteGroupStart();
            writer.WriteControlWord("leveltext");
            if (owner != null)
            {
                // The template id is written only when the owner is a list template.
                writer.WriteControlWordValue("leveltemplateid", owner.TemplateId);
            }

            if (!string.IsNullOrEmpty(_sLevelText))
            {
                string txt = EscapeText(_sLevelText);
                // The text is preceded by one character whose code is the escaped length: "%1.%2."
                // escapes to "\x00.\x01.", so the prefix has code 4, matching the check in
                // ReadRtf.
                writer.WriteText(new string((char) txt.Length, 1), false, false);
                writer.WriteText(txt, true, false);
            }
            writer.WriteSemicolon();
            writer.WriteGroupEnd();

            // Bullet, enclosed-circle, full-width-bullet and none types get no levelnumbers group.
            switch (ListType)
            {
                case RtfListType.Bullet:
                case RtfListType.EnclosedCircle:
                case RtfListType.FullWidthBullet:
                case RtfListType.None:
                    break;

                default:

                    writer.WriteGroupStart();
                    writer.WriteControlWord("levelnumbers");
                    if (!string.IsNullOrEmpty(_sLevelNumbers))
                    {
                        writer.WriteText(_sLevelNumbers, true, false);
                    }
                    else
                    {
                        // With no stored numbers, a single char with code 1 is written.
                        writer.WriteText(new string((char)1, 1), true, false);
                    }
                    writer.WriteSemicolon();
                    writer.WriteGroupEnd();
                    break;
            }

            // Font properties are written only when they differ from the document default; color
            // attributes are always written.
            if (!Document.DefaultFont.Equals(LevelString.Font))
            {
                LevelString.WriteFontProperties(writer);
            }
            LevelString.WriteColorAttributes(writer, true);

            writer.WriteEmptyText();

            // li and lin both receive the paragraph's left indent.
            float iIndent = LevelParagraph.LeftIndent;
            writer.WriteControlWordValue("fi", LevelParagraph.FirstLineIndent);
            writer.WriteControlWordValue("li", iIndent);
            writer.WriteControlWordValue("lin", iIndent);
            writer.WriteGroupEnd();
        }

        internal override void ReadXml(XmlReader reader)
        {

        }

        internal override void WriteXml(XmlWriter writer)
        {
            // Writes only an empty annotation element; no level data goes into XML.
            const string wordMLNamespace = "http://schemas.microsoft.com/office/word/2003/wordml";
            writer.WriteStartElement("aml", "annotation", wordMLNamespace);
            writer.WriteEndElement();
        }

        internal override void ReadText(TextReader reader)
        {
        }

        internal override void WriteText(TextWriter writer)
        {
        }

        internal override void Reset()
        {
            // The base state is reset first, then Init builds a fresh level paragraph, discarding
            // any formatting read earlier.
            base.Reset();
            Init();
        }
        internal override void RegisterColors(C1WordDocument document)
        {
            base.RegisterColors(document);
            // Passes color registration on to the level paragraph, which holds the number's
            // formatting.
            if (_paragraph != null)
            {
                _paragraph.RegisterColors(document);
            }
        }

        /// <summary>
        /// Reverses ParseText: each "%n" becomes the character with code n-1, so "%1.%2." becomes
        /// "\x00.\x01."; a '%' not followed by digits is copied unchanged.
        /// </summary>
        private static string EscapeText(string text)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '%')
                {
                    StringBuilder builder = new StringBuilder();
                    while(i + 1 < text.Length && Char.IsDigit(text[i + 1]))
                    {
                        i++;
                        builder.Append(text[i]);
                    }

                    if (builder.Length > 0)
                    {
                        int value = int.Parse(builder.ToString());
                        sb.Append((char)(value - 1));
                        continue;
                    }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Works like EscapeText but also returns the placeholder numbers in order, so "%1.%3"
        /// yields { 1, 3 }.
        /// </summary>
        private static string ParseText(string text, out int[] numbers)
        {
            List<int> data = new List<int>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '%')
                {
                    StringBuilder builder = new StringBuilder();
                    while(i + 1 < text.Length && Char.IsDigit(text[i + 1]))
                    {
                        i++;
                        builder.Append(text[i]);
                    }

                    if (builder.Length > 0)
                    {
                        int value = int.Parse(builder.ToString());
                        sb.Append((char) ((value - 1)));
                        data.Add(value);
                        continue;
                    }
                }
                sb.Append(text[i]);
            }

            numbers = data.ToArray();
            return sb.ToString();
        }

        /// <summary>
        /// Turns each character below a space into "%" plus its code plus 1, so code 0 becomes "%1"
        /// and code 1 becomes "%2"; other characters are copied.
        /// </summary>
        private static string ParseText(string sText)
        {
            StringBuilder sbBuilder = new StringBuilder();
            string text = sText;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c < ' ')
                {
                    sbBuilder.AppendFormat("%{0}", 1 + c);
                }
                else
                {
                    sbBuilder.Append(c);
                }
            }

            return sbBuilder.ToString();
        }
    }
}
