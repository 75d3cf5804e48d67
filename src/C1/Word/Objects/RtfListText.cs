/*
 * Represents the number or bullet text in front of a list paragraph and computes it from the
 * document's list table. Each instance carries a list id and level, seeded from and written back
 * to values shared on the document, so an item created after another continues the same list by
 * default. ComputeNumbers walks the content around its paragraph up to this instance, counting
 * earlier items of the same list and type. FormatText then fills the level's "%n" pattern with
 * those counts. GetPrefix and RebuildContent turn the result into formatted strings, and WriteRtf
 * and WriteText output the prefix followed by a tab.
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
    /// Represents a list text.
    /// </summary>
    public class RtfListText : RtfParagraph, IParagraphContent, IContent
    {
        private string _text;
        /// <summary>
        /// None means the type is not yet resolved; ListType retries resolution while it is None.
        /// </summary>
        private RtfListType _listType = RtfListType.None;
        /// <summary>
        /// -1 means unset; WriteRtf skips ls and ilvl when they are negative.
        /// </summary>
        private int _ilvl = -1;
        private int _ls = -1;

        internal RtfListText(RtfObject owner) 
            : base(owner)
        {
            // Copies the current list id and level kept on the document, so consecutive items
            // default to the same list and level.
            if (owner != null)
            {
                _ilvl = owner.Document._rtfListLevel;
                _ls = owner.Document._rtfListId;
            }
        }

        /// <summary>
        /// Gets or sets list id.
        /// </summary>
        /// <value>List id.</value>
        public int ListId
        {
            get { return _ls; }
            set 
            {
                // Moving to a lower list id resets this item's level to 0; the document's shared
                // level is left as it was.
                if (_ls > value)
                {
                    _ilvl = 0;
                }

                // The shared document value is updated too, so later items inherit the new id.
                Document._rtfListId = _ls = value; 
            }
        }

        /// <summary>
        /// Gets or sets list level.
        /// </summary>
        /// <value>List level.</value>
        public int ListLevel
        {
            get { return _ilvl; }
            set
            {
                Document._rtfListLevel = _ilvl = value;
            }
        }

        /// <summary>
        /// Caches the formatted text and type only when the template exists and the level index
        /// lies inside it; otherwise both stay unset, and the next ListText or ListType call tries
        /// again.
        /// </summary>
        private void ParseText()
        {
            RtfListTable list = Document.DocumentSection.ListTable;
            if (list != null && list.Count > 0)
            {
                RtfListTemplate template = list.FindTemplateById(ListId);
                if (template != null && (ListLevel >= 0 && ListLevel < template.Count))
                {
                    RtfListLevel listLevel = template[ListLevel];
                    _text = FormatText(listLevel, ComputeNumbers(list, listLevel));
                    _listType = listLevel.ListType;
                }
            }
        }

        /// <summary>
        /// Gets list text.
        /// </summary>
        /// <value>List text.</value>
        public string ListText
        {
            get
            {
                if (_text == null)
                {
                    ParseText();
                }

                return _text;
            }
        }

        /// <summary>
        /// Gets list type.
        /// </summary>
        /// <value>List type.</value>
        public RtfListType ListType
        {
            get 
            { 
                if (_listType == RtfListType.None)
                {
                    ParseText();
                }

                return _listType; 
            }
        }

        /// <summary>
        /// Returns one counter for each level from 0 to ListLevel. Counters start at 0 for outer
        /// levels and 1 for this level, every earlier list item in the same container adds to them,
        /// and zeros before the last entry then become 1. Example for level 1, with earlier items
        /// at levels 0 and 1 of the same list: [0,1] becomes [1,1], then [1,2], which "%1.%2"
        /// renders as "1.2".
        /// </summary>
        internal int[] ComputeNumbers(RtfListTable table, RtfListLevel level = null)
        {
            RtfListType listType = RtfListType.None;
            // A negative level counts as level 0.
            int ilvl = Math.Max(0, ListLevel);
            if (table != null && table.Count > 0)
            {
                RtfListTemplate list = table.FindTemplateById(ListId);
                // A level passed in by the caller takes precedence over the lookup; the level
                // supplies only the list type used for matching.
                if (list != null && ilvl < list.Count && level == null)
                {
                    level = list[ilvl];
                }

                if (level != null)
                {
                    listType = level.ListType;
                }
            }

            List<int> numbers = new List<int>(ilvl + 1);

            RtfObject obj = this;
            int i;
            for (i = 0; i < (ilvl + 1); i++)
            {
                numbers.Add((i >= ilvl ? 1 : 0));
            }

            RtfParagraph paragraph = obj.ParagraphOwner;
            if (paragraph != null)
            {
				// Counting runs over the nearest ancestor that is an IRtfContent, so items in
				// other containers do not change the number.
				var rootObj = paragraph.FindAncestor(typeof(IRtfContent));
                if (rootObj != null)
                {
                    bool bEvaluating = true;
                    // calculate whats' the number of the list.
                    foreach (RtfObject obj2 in (IRtfContent)rootObj)
                    {
                        // Once this instance has been reached, later items are not counted.
                        if (bEvaluating)
                        {
                            // Only list texts found directly in the content of paragraph children
                            // of that container are seen.
                            if (obj2 is RtfParagraph)
                            {
                                foreach (RtfObject obj3 in ((RtfParagraph)obj2).Content)
                                {
                                    RtfListText list2 = obj3 as RtfListText;
                                    if (list2 != null)
                                    {
                                        if (list2 == this)
                                        {
                                            bEvaluating = false;
                                            break;
                                        }

                                        RtfListTemplate list3 = table?.FindTemplateById(list2.ListId);
                                        if (list3 != null && list2.ListLevel < list3.Count)
                                        {
                                            RtfListLevel level2 = list3[Math.Max(0, list2.ListLevel)];
                                            // An earlier item matters only if it sits at this
                                            // level or above, or shares this level's list type.
                                            if (list2.ListLevel <= ilvl || level2.ListType == listType)
                                            {
                                                int levelNum = Math.Max(0, list2.ListLevel);
                                                // For the same list and type, that item's level
                                                // counter goes up and every deeper counter restarts:
                                                // 1 from this level on, 0 in between.
                                                if (list2.ListId == ListId && level2.ListType == listType && levelNum < numbers.Count)
                                                {
                                                    numbers[levelNum]++;
                                                    for (int k = levelNum + 1; k < numbers.Count; k++)
                                                    {
                                                        numbers[k] = (k >= ilvl ? 1 : 0);
                                                    }
                                                }
                                                else if (level2.ListType < listType)
                                                {
                                                    // Otherwise, an item whose list type has a lower
                                                    // enum value than this level's type sets the
                                                    // counters from its level to the end to 1.
                                                    for (int m = levelNum; m < numbers.Count; m++)
                                                    {
                                                        numbers[m] = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Sometimes list counter starts at 0...
            for (int j = 0; j < (numbers.Count - 1); j++)
            {
                // The last entry is left alone; a 0 in an outer position becomes 1, so an outer
                // placeholder prints 1 when no outer item preceded.
                if (numbers[j] == 0)
                {
                    numbers[j]++;
                }
            }

            return numbers.ToArray();
        }

        /// <summary>
        /// Matches templates by ListKey rather than through FindTemplateById, and returns the level
        /// at position ListLevel, or null when none fits.
        /// </summary>
        internal RtfListLevel FindLevel(C1WordDocument document = null)
        {
            if (document == null)
            {
                document = Document;
            }

            RtfListTable list = document.DocumentSection.ListTable;
            if (list != null)
            {
                foreach (RtfListTemplate template in list)
                {
                    if (ListId == template.ListKey)
                    {
                        int i = 0;
                        foreach (RtfListLevel level in template)
                        {
                            if (ListLevel == i)
                            {
                                return level;
                            }

                            i++;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces this paragraph's content with a freshly formatted number string plus the
        /// level's follow character. Outer counters are copied aside, and each outer level whose
        /// StartAt is above 1 replaces its counter with that start value before formatting. For
        /// example, counters [3,2] with level 0 starting at 5 become [5,2].
        /// </summary>
        internal void RebuildContent(C1WordDocument doc = null, bool restart = false)
        {
            if (doc == null)
            {
                doc = Document;
            }

            RtfListTable list = doc.DocumentSection.ListTable;
            int[] numbers = ComputeNumbers(list);

            if (list != null)
            {
                foreach (RtfListTemplate template in list)
                {
                    if (ListId == template.ListKey)
                    {
                        int i = 0;
                        List<int> saved = new List<int>();
                        for (int j = 0; j < numbers.Length - 1; j++)
                        {
                            saved.Add(numbers[j]);
                        }

                        foreach (RtfListLevel level in template)
                        {
                            if (ListLevel == i)
                            {
                                // Content is cleared only when the matching level is found; with
                                // no match the old content stays.
                                Content.Clear();
                                for (int k = 0; k < saved.Count; k++)
                                {
                                    numbers[k] = saved[k];
                                }

                                RtfString prefix = new RtfString(this);
                                prefix.Text = FormatText(level, numbers);
                                Content.Add(prefix);

                                switch (level.LevelChar)
                                {
                                    case RtfListLevelChar.Space:
                                        // The follow character is added as a separate string after
                                        // the number: a space, a tab, or nothing.
                                        Content.Add(new RtfString(" "));
                                        break;

                                    case RtfListLevelChar.Tab:
                                        Content.Add(new RtfString("\t"));
                                        break;

                                    case RtfListLevelChar.Nothing:
                                    default:
                                        break;
                                }
                                break;
                            }
                            else
                            {
                                if (saved.Count > i)
                                {
                                    if (level.StartAt > 1)
                                    {
                                        saved[i] = level.StartAt;
                                    }
                                }
                            }
                               
                            i++; 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the numeral by taking the largest symbol or subtractive pair that fits and
        /// recursing on the rest, so 1994 gives "M"+"CM"+"XC"+"IV" = "MCMXCIV"; values outside 1 to
        /// 3999 give an empty string.
        /// </summary>
        private static string NumberToRoman(int num)
        {
            if (num > 0 && num < 4000)
            {
                if (num >= 1000)
                    return "M" + NumberToRoman(num - 1000);
                else if (num >= 900)
                    return "CM" + NumberToRoman(num - 900);
                else if (num >= 500)
                    return "D" + NumberToRoman(num - 500);
                else if (num >= 400)
                    return "CD" + NumberToRoman(num - 400);
                else if (num >= 100)
                    return "C" + NumberToRoman(num - 100);
                else if (num >= 90)
                    return "XC" + NumberToRoman(num - 90);
                else if (num >= 50)
                    return "L" + NumberToRoman(num - 50);
                else if (num >= 40)
                    return "XL" + NumberToRoman(num - 40);
                else if (num >= 10)
                    return "X" + NumberToRoman(num - 10);
                else if (num >= 9)
                    return "IX" + NumberToRoman(num - 9);
                else if (num >= 5)
                    return "V" + NumberToRoman(num - 5);
                else if (num >= 4)
                    return "IV" + NumberToRoman(num - 4);
                else if (num >= 1)
                    return "I" + NumberToRoman(num - 1);
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies the level text, replacing each "%n" with counter n-1 (or 1 when n is out of
        /// range) rendered in the level's list type; a '%' without digits is kept as is.
        /// </summary>
        internal static string FormatText(RtfListLevel level, int[] numbers)
        {
            StringBuilder sbBuilder = new StringBuilder();
            string sLevelText = level.LevelText;
            
            // count is the number of '%' characters in the pattern; only the placeholder whose
            // number equals it gets StartAt applied.
            int count = 0;
            foreach (string part in sLevelText.Split('%'))
            {
                count++;
            }
            count--;

            for (int i = 0; i < sLevelText.Length; i++)
            {
                char c = sLevelText[i];
                if (c == '%')
                {
                    StringBuilder builder = new StringBuilder();
                    while (i + 1 < sLevelText.Length && Char.IsDigit(sLevelText, i + 1))
                    {
                        i++;
                        builder.Append(sLevelText[i]);
                    }

                    if (builder.Length == 0)
                    {
                        sbBuilder.Append(c);
                    }
                    else
                    {
                        string replacement = string.Empty;
                        int number = int.Parse(builder.ToString()); // Value always starts from 1 till 9
                        int index = number > 0 && numbers.Length >= number ? numbers[number - 1] : 1;
                        // StartAt shifts the counter, so start 3 and counter 2 give 3 + 2 - 1 = 4;
                        // a start of 0 or 1 leaves the counter unchanged.
                        index = Math.Max(1, count == number ? level.StartAt : 1) + index - 1;

                        switch (level.ListType)
                        {
                            case RtfListType.ArabicNumeral:
                                replacement = index.ToString();
                                break;

                            case RtfListType.Bullet:
                                replacement = "·";
                                break;

                            case RtfListType.CardinalTextNumber:
                                replacement = NumberToText(index, true);
                                break;

                            case RtfListType.LowerLetter:
                                // Letters wrap after 26 and repeat: 1 is "a", 26 is "z", 27 is
                                // "aa" and 28 is "bb".
                                replacement = new string((char)((int)'a' + (index - 1) % 26), (index - 1) / 26 + 1);
                                break;

                            case RtfListType.LowerRomanNumeral:
                                replacement = NumberToRoman(index).ToLower();
                                break;

                            case RtfListType.OrdinalNumber:
                                replacement = index.ToString();
                                break;

                            case RtfListType.OrdinalTextNumber:
                               
                                replacement = NumberToText(index);
                                break;

                            case RtfListType.UpperLetter:
                                replacement = new string((char)((int)'A' + (index - 1) % 26), (index - 1) / 26 + 1);
                                break;

                            case RtfListType.UpperRomanNumeral:
                                replacement = NumberToRoman(index);
                                break;

                            case RtfListType.Zero2ArabicNumeral:
                                // Zero-padded types pad to 3, 4, 5 and 2 digits; list types with
                                // no case here produce an empty replacement.
                                replacement = index.ToString("D3");
                                break;

                            case RtfListType.Zero3ArabicNumeral:
                                replacement = index.ToString("D4");
                                break;

                            case RtfListType.Zero4ArabicNumeral:
                                replacement = index.ToString("D5");
                                break;

                            case RtfListType.ZeroArabicNumeral:
                                replacement = index.ToString("D2");
                                break;
                        }

                        sbBuilder.AppendFormat("{0}", replacement);
                    }
                }
                else
                {
                    sbBuilder.Append(c);
                }
            }

            return sbBuilder.ToString();
        }

        /// <summary>
        /// Converts a number into words.
        /// </summary>
        /// <param name="number">Number to be converted.</param>
        /// <param name="firstUpper">If true letters will be Capitalized.</param>
        /// <returns>Words upresenting <paramref name="number"/>.</returns>
        public static string NumberToText(int number, bool firstUpper = false)
        {
            // Builds words by peeling off millions, thousands and hundreds recursively, and
            // inserts "and" before a remainder below 100 when something came before it, so 1234
            // gives "one thousand two hundred and thirty-four".
            if (number == 0)
            {
                return "zero";
            }
            else if (number < 0)
            {
                return "minus " + NumberToText(Math.Abs(number), firstUpper);
            }

            String retVal = String.Empty;

            if (number / 1000000 > 0)
            {
                retVal += NumberToText(number / 1000000, firstUpper) + " million ";
                number %= 1000000;
            }
            if (number / 1000 > 0)
            {
                retVal += NumberToText(number / 1000, firstUpper) + " thousand ";
                number %= 1000;
            }
            if (number / 100 > 0)
            {
                retVal += NumberToText(number / 100, firstUpper) + " hundred ";
                number %= 100;
            }
            if (number > 0)
            {
                if (retVal != "")
                {
                    retVal += "and ";
                }

                String[] unitsMap = new[] { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten",
                                        "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
                String[] tensMap = new[] { "zero", "ten", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };

                if (number < 20)
                {
                    retVal += unitsMap[number];
                }
                else
                {
                    retVal += tensMap[number / 10];
                    if ((number % 10) > 0)
                    {
                        retVal += "-" + unitsMap[number % 10];
                    }
                }

                // Capitalization happens only here, so it applies only when a remainder below 100
                // is present.
                if (firstUpper)
                {
                    retVal = retVal.Substring(0, 1).ToUpper() + retVal.Substring(1);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes a listtext group holding the formatted prefix and a tab, falling back to the
        /// paragraph's own content when no prefix resolves, then writes the ls and ilvl words after
        /// the group.
        /// </summary>
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteGroupStart();
            writer.WriteControlWord("listtext");
            RtfString prefix = GetPrefix();
            if (prefix != null)
            {
                prefix.WriteRtf(writer);
                // The prefix is a clone made by GetPrefix, so reusing it for the tab leaves the
                // level string unchanged.
                prefix.Text = "\t";
                prefix.WriteRtf(writer);
            }
            else
            {
                base.WriteRtf(writer);
            }

            writer.WriteGroupEnd();

            // ls and ilvl are written only when the list id is positive and each value is
            // non-negative.
            if (ListId > 0)
            {
                if (_ls >= 0)
                {
                    writer.WriteControlWordValue("ls", _ls);
                }
                if (_ilvl >= 0)
                {
                    writer.WriteControlWordValue("ilvl", _ilvl);
                }
            }
        }

        internal override void ReadXml(XmlReader reader)
        {
            
        }

        internal override void WriteXml(XmlWriter writer)
        {
            const string wordMLNamespace = "http://schemas.microsoft.com/office/word/2003/wordml";
            writer.WriteStartElement("aml", "annotation", wordMLNamespace);
            writer.WriteEndElement();
        }

        internal override void ReadText(TextReader reader)
        {
            
        }

        internal override void WriteText(TextWriter writer)
        {
            RtfString prefix = GetPrefix();
            if (prefix != null)
            {
                prefix.WriteText(writer);
                prefix.Text = "\t";
                prefix.WriteText(writer);
            }
            else
            {
                // Without a prefix the cached text is written, which is set only after ListText or
                // ListType has resolved it.
                writer.WriteLine(_text);
            }
        }

        /// <summary>
        /// Gets list prefix used in list numbering.
        /// </summary>
        public RtfString GetPrefix()
        {
            // Returns a clone of the level's string, so its font and colors carry over, with the
            // text replaced by the formatted number; returns null when the template or level is
            // missing.
            RtfListTable list = Document.DocumentSection.ListTable;
            RtfListTemplate template = list?.FindTemplateById(ListId);
            if (template != null && (ListLevel >= 0 && ListLevel < template.Count))
            {
                Font documentFont = Document.DefaultFont;
                RtfListLevel listLevel = template[ListLevel];
                RtfString prefix = listLevel.LevelString.Clone() as RtfString;

                // Fix issue with prefix that needs to get formatting from paragraph that's
                // if formatting wasn't specified
                if (ParagraphOwner != null)
                {
                    if (documentFont.Equals(prefix.Font))
                    {
                        prefix.Font = ParagraphOwner.Font;
                    }

                    // A black fore color is likewise treated as unset and replaced by the owning
                    // paragraph's color.
                    if (RtfColor.IsBlack(prefix.ForeColor))
                    {
                        prefix.ForeColor = ParagraphOwner.ForeColor;
                    }
                }

                prefix.Text = FormatText(listLevel, ComputeNumbers(list, listLevel));
                return prefix;
            }

            return null;
        }
    }
}
