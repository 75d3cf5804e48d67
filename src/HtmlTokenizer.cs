/*
 * Splits an HTML string into tokens, one tag, comment or run of text per Advance call. Each call
 * exposes a lowercased tag name (empty for text), case-insensitive attributes and text. Position
 * is a cursor into the source shared by Advance, ReadUntil and SkipWhitespace, and it is set to
 * int.MaxValue at the end, which is what IsAtEnd checks. Tag text is split into a name and
 * attribute text by a regex and then scanned by hand. GetText returns the current text either with
 * whitespace collapsed or with it preserved and tabs expanded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Linq;

#pragma warning disable 1591
internal class HtmlTokenizer {
    private string source;
    private string tagName;
    private string text;
    private int position;
    private Dictionary<string, object> attributes;

    private static Regex tagRegex;

    private static Regex whitespaceRegex;

    static HtmlTokenizer() {
        // Group 1 is the first run of non-whitespace characters and group 2 is the rest. A tag
        // with no whitespace does not match.
        tagRegex = new Regex("(\\S+)\\s+(.*)$", RegexOptions.Compiled | RegexOptions.Singleline);
        whitespaceRegex = new Regex("[ \\f\\n\\r\\t\\v]+", RegexOptions.Compiled | RegexOptions.Singleline);
    }

    public HtmlTokenizer(string text) {
        source = text;
        position = 0;
        attributes = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
        ParseTag(string.Empty);
    }

    /// <summary>
    /// Clears the previous token, then returns false only when the source is exhausted.
    /// </summary>
    public bool Advance() {
        text = string.Empty;
        ParseTag(string.Empty);
        if (position >= source.Length) {
            position = int.MaxValue;
            return false;
        }

        int index;
        if (source[position] == '<') {
            // Comments end at "-->", and index is moved onto its final '>'. Other tags end at the
            // next '>' outside quotes, so in <a title="x>y"> the inner '>' is skipped.
            bool hasComment = position + 3 < source.Length && source.Substring(position + 1, 3) == "!--";
            index = hasComment ? source.IndexOf("-->", position + 1) : HtmlTokenizer.IndexOfUnquoted(source, '>', position + 1);
            if (hasComment && index >= 0) {
                index += 2;
            }
            // When no closing '>' exists, the '<' falls through and is read as text.
            if (index > position) {
                string tag = source.Substring(position + 1, index - position - 1);
                // For "<!-- hi -->" the tag is "!-- hi --", 9 characters long, and Substring(3, 4)
                // yields " hi ". The tag name then becomes "!--".
                if (hasComment && tag.Length >= 1 + 2 + 2) {
                    string comment = tag.Substring(3, tag.Length - 1 - 2 - 2);
                    SetText(comment);
                    tag = "!--";
                }

                ParseTag(tag);
                position = index + 1;
                return true;
            }
        }

        // The search starts after the current character, so a stray '<' becomes part of the text
        // run.
        index = source.IndexOf('<', position + 1);
        if (index < 0) {
            index = source.Length;
        }

        SetText(source.Substring(position, index - position));
        position = index;
        if (text.Length == 0) {
            return Advance();
        }

        return true;
    }

    public string TagName {
        get { return tagName; }
    }

    public Dictionary<string, object> Attributes {
        get { return attributes; }
    }

    public string Text {
        get { return text; }
    }

    public int Position {
        get { return position; }
    }

    public bool IsAtEnd() {
        return position == int.MaxValue;
    }

    public string ReadInnerHtml(bool _manageSpace = true) {
        return ReadUntil(null, _manageSpace);
    }

    /// <summary>
    /// Searches from position, ignoring case, and moves position past the closing tag. If the tag
    /// is not found it returns an empty string and position is unchanged. Without space management,
    /// the content is wrapped in a rebuilt start tag and end tag: b with class=x around "hi" gives
    /// &lt;b class="x"&gt;hi&lt;/b&gt;.
    /// </summary>
    public string ReadUntil(string tag, bool _manageSpace = true) {
        if (tag == null) {
            tag = string.Format("</{0}>", this.TagName);
        }

        int num = tag.Length;
        for (int i = position; i < source.Length; i++) {
            if (string.Compare(tag, 0, source, i, num, true) == 0) {
                int start = position;
                position = i + num;
                string result = source.Substring(start, i - start);
                if (_manageSpace) {
                    return result;
                }

                StringBuilder stringBuilder = new StringBuilder(result);
                stringBuilder.Insert(0, '>');
                for (int key = attributes.Count - 1; key >= 0; key--) {
                    KeyValuePair<string, object> keyValuePair = attributes.ElementAt(key);
                    stringBuilder.Insert(0, $" {keyValuePair.Key}=\"{keyValuePair.Value}\"");
                }

                stringBuilder.Insert(0, "<" + this.TagName);
                stringBuilder.Append("</" + this.TagName + ">");
                return stringBuilder.ToString();
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns true only if a skipped character was something other than U+00A0 or U+202F, so
    /// no-break spaces alone do not count as breaking whitespace.
    /// </summary>
    public bool SkipWhitespace() {
        bool result = false;
        while (position < source.Length) {
            char c = source[position];
            if (!char.IsWhiteSpace(c)) {
                break;
            }

            result |= c != '\u00A0' && c != '\u202F';

            position++;
        }

        return result;
    }

    /// <summary>
    /// Collapsing happens before entities are decoded, so spaces that come from entities survive.
    /// </summary>
    public string GetText(bool allSpaces) {
        string str = string.Empty;
        if (text.Length > 0) {
            str = text;
            if (allSpaces) {
                str = ManageSpaces(str, 8);
            } else {
                str = whitespaceRegex.Replace(str, " ");
                str = HttpUtility.HtmlDecode(str);
            }
        }

        return str;
    }

    /// <summary>
    /// Tab stops fall every tabSpaces columns, counted from the last line break. With 8, "ab\tc"
    /// becomes "ab" plus 6 spaces, putting c at column 8.
    /// </summary>
    private string ManageSpaces(string text, int tabSpaces) {
        text = HttpUtility.HtmlDecode(text);
        if (text.IndexOf('\t') > -1) {
            StringBuilder stringBuilder = new StringBuilder();
            int num = 0;
            string text2 = text;
            for (int i = 0; i < text2.Length; i++) {
                char c = text2[i];
                switch (c) {
                    case '\t':
                        stringBuilder.Append(' ');
                        num++;
                        while (num % tabSpaces != 0) {
                            stringBuilder.Append(' ');
                            num++;
                        }

                        break;
                    case '\n':
                    case '\r':
                        stringBuilder.Append(c);
                        num = 0;
                        break;
                    default:
                        stringBuilder.Append(c);
                        num++;
                        break;
                }
            }

            text = stringBuilder.ToString();
        }

        return text;
    }

    private void SetText(string a) {
        text = a;
    }

    /// <summary>
    /// An empty argument marks a text token. "br/" gives the name "br", end tags keep their slash
    /// ("/tr"), and the text after the first whitespace is parsed as attributes.
    /// </summary>
    private void ParseTag(string a) {
        tagName = string.Empty;
        attributes.Clear();
        if (a.Length > 0) {
            Match match = tagRegex.Match(a);
            tagName = match.Success
                ? match.Groups[1].Value.ToLower()
                : a.ToLower().TrimEnd('/');
            if (match.Success && match.Groups.Count > 2) {
                string s = match.Groups[2].Value.Trim();
                ParseAttributes(s);
            }
        }
    }

    /// <summary>
    /// Single and double quotes are toggled independently, so a quote of one kind inside the other
    /// kind still flips its own flag.
    /// </summary>
    private static int IndexOfUnquoted(string a, char ch, int start) {
        bool flag = false;
        bool flag2 = false;
        for (int i = start; i < a.Length; i++) {
            if (a[i] == ch) {
                if (!flag && !flag2) {
                    return i;
                }
            } else if (a[i] == '\'') {
                flag = !flag;
            } else if (a[i] == '"') {
                flag2 = !flag2;
            }
        }

        return -1;
    }

    /// <summary>
    /// A name ends at whitespace or '='. A value runs to its matching quote, or unquoted to the
    /// next whitespace, and a trailing '/' is trimmed. A name without a value is stored as null,
    /// and a repeated name overwrites the earlier one. For example, nowrap width=50 title='a b'
    /// gives nowrap:null, width:"50" and title:"a b".
    /// </summary>
    private void ParseAttributes(string a) {
        char[] array = new char[4] {
            ' ',
            '\t',
            '\n',
            '\r'
        };

        char[] separator = new char[5] {
            ' ',
            '\t',
            '\n',
            '\r',
            '='
        };

        int i = 0;
        while (i < a.Length) {
            while (i < a.Length - 1 && char.IsWhiteSpace(a, i)) {
                i++;
            }

            int num = a.IndexOfAny(separator, i);
            if (num < 0) {
                num = a.Length;
            }

            string text = a.Substring(i, num - i);
            text = text.TrimEnd('/');
            i = num;
            while (i < a.Length - 1 && char.IsWhiteSpace(a, i)) {
                i++;
            }

            string s = null;
            if (i < a.Length && a[i] == '=') {
                i++;
                while (i < a.Length - 1 && char.IsWhiteSpace(a, i)) {
                    i++;
                }

                if (i < a.Length) {
                    char c = a[i];
                    if (c == '\'' || c == '"') {
                        num = a.IndexOf(c, i + 1);
                        if (num < 0) {
                            num = a.Length;
                        }

                        s = a.Substring(i + 1, num - i - 1);
                    } else {
                        num = a.IndexOfAny(array, i + 1);
                        if (num < 0) {
                            num = a.Length;
                        }

                        s = a.Substring(i, num - i);
                    }

                    s = s.TrimEnd('/');
                    i = num + 1;
                }
            }

            attributes[text] = s;
        }
    }
}
#pragma warning restore 1591
