/*
 * Reads HTML tokens and turns tag attributes and style sheet rules into box styles. A tokenizer
 * over the root's content supplies the current tag name and its attributes, and every attribute
 * lookup here reads that current token, so callers must use these methods while the tag they style
 * is current. ConsumeHeadElements steps past head content, loading style sheets into the shared
 * BoxFactory. ResolveStyles merges tag, class, id and inline rules with later sources winning, and
 * ApplyAttributes and ApplyFont convert presentational attributes to style keys applied through
 * BoxFactory.ApplyKeys.
 */
#pragma warning disable 1591, 169
using GrapeCity.Documents.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

// processes tags and attributes
// controls their look and feel
/* 
 Lexer splits the input HTML into tags, attributes, and untagged text
 Then they are passed to this class.
*/
internal class RenderContext
{
    /// <summary>
    /// Supplies the current tag, its attributes and the read position for every other member.
    /// </summary>
    private HtmlTokenizer tokenizer;
    /// <summary>
    /// Holds the style sheet rules gathered from style and link elements and applies style keys to
    /// boxes.
    /// </summary>
    private BoxFactory factory;
    /// <summary>
    /// Used as the width for percentage widths when no ancestor has a layout width, and passed to
    /// sheet and inline style parsing.
    /// </summary>
    private float availableWidth;

    public RenderContext(HtmlRoot root)
    {
        this.factory = new BoxFactory(root, true);
        this.tokenizer = new HtmlTokenizer(root.Content);
    }

    public C1.Util.IFlowDocument Document => this.Owner.Renderer;

    public HtmlRoot Owner => this.factory.Owner;

    public TextStyle2 CurrentBox => this.Owner.RootBox;

    /// <summary>
    /// Only the attribute names listed in names are read, in that order, and unlisted or absent
    /// attributes add nothing. Returns style unchanged when no key was produced.
    /// </summary>
    public TextStyle2 ApplyAttributes(TextStyle2 style, Entry entry, string[] names)
    {
        Dictionary<BoxFactory.StyleKey, object> styles = new Dictionary<BoxFactory.StyleKey, object>();
        bool flag = false;
        float hspace = 0.0f;
        float vspace = 0.0f;
        foreach (string name in names)
        {
            string value = this.GetAttribute(name);
            // A bare border attribute with no string value counts as border="1".
            if (value == null && name == "border" && this.Attributes.ContainsKey(name))
                value = "1";
            if (value != null)
            {
                switch (name)
                {
                    case "align":
                        styles[BoxFactory.StyleKey.HorizontalAlign] = BoxFactory.ParseAlign(value);
                        break;
                    case "bgcolor":
                        styles[BoxFactory.StyleKey.BackColor] = (object)BoxFactory.ParseColor(value);
                        break;
                    case "border":
                        styles[BoxFactory.StyleKey.BorderWidth] = (object)new BoxSpacing(BoxFactory.ParseCssLength(value));
                        break;
                    case "bordercolor":
                        styles[BoxFactory.StyleKey.BorderColor] = (object)BoxFactory.ParseColor(value);
                        break;
                    case "dir":
                        if (value.ToLower() == "rtl")
                        {
                            styles[BoxFactory.StyleKey.RightToLeft] = (object)true;
                            break;
                        }
                        if (value.ToLower() == "ltr")
                        {
                            styles[BoxFactory.StyleKey.RightToLeft] = (object)false;
                            break;
                        }
                        break;
                    case "height":
                        styles[BoxFactory.StyleKey.Height] = (object)BoxFactory.ParseCssLength(value);
                        break;
                    case "hspace":
                        hspace = BoxFactory.ParseCssLength(value);
                        // Spacing is rebuilt from both values each time, so whichever of hspace
                        // and vspace comes later writes a key holding both.
                        styles[BoxFactory.StyleKey.Spacing] = (object)new BoxSpacing(hspace, vspace, hspace, vspace);
                        break;
                    case "rightmargin":
                    case "leftmargin":
                    case "topmargin":
                    case "bottommargin":
                        // The four margin attributes are read together by ReadMargins the first
                        // time any of them is seen; the flag skips the others. Missing sides
                        // default to the style's margin, or to zero without a style.
                        if (!flag)
                        {
                            BoxSpacing defaultPadding = style != null ? style.Margin : new BoxSpacing(0.0f);
                            styles[BoxFactory.StyleKey.Margin] = (object)BoxFactory.ReadMargins(this.Attributes, defaultPadding);
                            flag = true;
                            break;
                        }
                        break;
                    case "vspace":
                        vspace = BoxFactory.ParseCssLength(value);
                        styles[BoxFactory.StyleKey.Spacing] = (object)new BoxSpacing(hspace, vspace, hspace, vspace);
                        break;
                    case "width":
                        // "auto" adds no width key.
                        if (value != "auto")
                        {
                            if (value.EndsWith("%"))
                            {
                                int result;

                                // Only an integer before '%' takes this path; "12.5%" fails the
                                // parse and falls through to ParseCssLength.
                                if (int.TryParse(value.Split('%')[0], out result))
                                {
                                    float containerWidth = this.AvailableWidth;
                                    float insets = 0.0f;
                                    // Walks up from entry, which must not be null here, to the
                                    // first ancestor with a positive layout width; ancestors
                                    // passed on the way add their left and right borders and
                                    // horizontal padding. With no such ancestor AvailableWidth is
                                    // used.
                                    for (Entry parent = entry; parent.Parent != null; parent = parent.Parent)
                                    {
                                        if ((double)parent.Parent.LayoutWidth > 0.0)
                                        {
                                            containerWidth = parent.Parent.LayoutWidth;
                                            break;
                                        }
                                        if (parent.Parent.RootBox != null)
                                        {
                                            insets += parent.Parent.RootBox.Border.Left + parent.Parent.RootBox.Border.Right + parent.Parent.RootBox.Padding.Horizontal;
                                        }
                                    }
                                    float available = containerWidth - insets;
                                    if ((double)available > 0.0)
                                    {
                                        // For example, a 400-wide container, 20 of insets and
                                        // "50%" give 380 * 50 / 100 = 190. When the space left is
                                        // zero or less no width key is added.
                                        styles[BoxFactory.StyleKey.Width] = (object)(available * result / 100f);
                                        break;
                                    }
                                    break;
                                }
                            }
                            styles[BoxFactory.StyleKey.Width] = (object)BoxFactory.ParseCssLength(value);
                            break;
                        }
                        break;
                }
            }
        }
        return styles.Count != 0 ? BoxFactory.ApplyKeys(style, entry, styles) : style;
    }

    public TextStyle2 ResolveBox(TextStyle2 style, Entry entry) => this.ResolveBoxWithTag(style, entry, this.TagName);

    /// <summary>
    /// The merged rule dictionary is discarded; only the resulting style is returned.
    /// </summary>
    public TextStyle2 ResolveBoxWithTag(TextStyle2 style, Entry entry, string tag) => this.ResolveStyles(style, entry, tag, out Dictionary<BoxFactory.StyleKey, object> _);

    internal TextStyle2 ResolveStyles(
      TextStyle2 style,
      Entry entry,
      string tag,
      out Dictionary<BoxFactory.StyleKey, object> styles)
    {
        // An interactive entry skips all rule lookup: it gets a copy of its own box with padding
        // cleared, a transparent background and no picture, and styles comes back null.
        if (entry != null && entry.RootBox != null && entry.RootBox.Interactive)
        {
            TextStyle2 clone = entry.RootBox.CloneFor(entry, false);
            clone.Padding = BoxSpacing.Empty;
            clone.BackColor = Color.Transparent;
            clone.Picture = null;
            styles = (Dictionary<BoxFactory.StyleKey, object>)null;
            return clone;
        }
        // Rules cascade in the order below and MergeStyles lets each later source override earlier
        // keys: tag, parent box name with tag, this style's name with tag, each class, id, then
        // the inline style attribute.
        styles = factory.GetRule(tag);
        if (entry != null && entry.Parent != null && entry.Parent.RootBox != null && !string.IsNullOrEmpty(entry.Parent.RootBox.Name))
        {
            string str = entry.Parent.RootBox.Name;
            Dictionary<BoxFactory.StyleKey, object> dictionary = this.factory.GetRule("." + str + " " + tag);
            if (dictionary != null && dictionary.Count > 0)
                styles = RenderContext.MergeStyles(styles, dictionary);
        }
        if (style != null && !string.IsNullOrEmpty(style.Name))
        {
            Dictionary<BoxFactory.StyleKey, object> dictionary = this.factory.GetRule("." + style.Name + " " + tag);
            if (dictionary != null && dictionary.Count > 0)
                styles = RenderContext.MergeStyles(styles, dictionary);
        }
        string s1 = this.GetAttribute("class");
        if (!string.IsNullOrEmpty(s1))
        {
            // Repeated spaces give empty parts, which are skipped.
            foreach (string c1 in s1.Split(' '))
            {
                if (!string.IsNullOrEmpty(c1))
                {
                    Dictionary<BoxFactory.StyleKey, object> dictionary = this.factory.GetRule("." + c1);
                    if (dictionary != null && dictionary.Count > 0)
                        styles = RenderContext.MergeStyles(styles, dictionary);
                }
            }
        }
        string s2 = this.GetAttribute("id");
        if (s2 != null && s2.Length > 0)
        {
            Dictionary<BoxFactory.StyleKey, object> dictionary = this.factory.GetRule("#" + s2);
            if (dictionary != null && dictionary.Count > 0)
                styles = RenderContext.MergeStyles(styles, dictionary);
        }
        string s5 = this.GetAttribute("style");
        if (s5 != null && s5.Length > 0)
        {
            Dictionary<BoxFactory.StyleKey, object> dictionary = BoxFactory.ParseStyle(s5, this.AvailableWidth);
            if (dictionary != null && dictionary.Count > 0)
                styles = RenderContext.MergeStyles(styles, dictionary);
        }
        // Only when no rule matched at all, each class is tried as "tag.class" through GetRuleFor,
        // and each result replaces the previous one, so the last class decides.
        if (styles == null && !string.IsNullOrEmpty(s1))
        {
            foreach (string className in s1.Split(' '))
                styles = this.factory.GetRuleFor(entry, tag + "." + className);
        }
        if (styles != null && styles.Count > 0)
            style = BoxFactory.ApplyKeys(style, entry, styles);
        // An unnamed style takes the whole class attribute as its name, for example "a b", which
        // the next ResolveStyles call uses for parent and descendant lookups.
        if (style != null && string.IsNullOrEmpty(style.Name) && !string.IsNullOrEmpty(s1))
            style.Name = s1;
        return style;
    }

    /// <summary>
    /// Builds a new dictionary, so neither input is changed; first may be null, and on equal keys
    /// second wins.
    /// </summary>
    private static Dictionary<BoxFactory.StyleKey, object> MergeStyles(
      Dictionary<BoxFactory.StyleKey, object> first,
      Dictionary<BoxFactory.StyleKey, object> second)
    {
        Dictionary<BoxFactory.StyleKey, object> dictionary = new Dictionary<BoxFactory.StyleKey, object>();
        if (first != null)
        {
            foreach (BoxFactory.StyleKey key in first.Keys)
                dictionary[key] = first[key];
        }
        foreach (BoxFactory.StyleKey key in second.Keys)
            dictionary[key] = second[key];
        return dictionary;
    }

    /// <summary>
    /// Returns style untouched when face, size and color are all absent. Present but empty values
    /// add no key, and a parsed size of zero or less is dropped.
    /// </summary>
    public TextStyle2 ApplyFont(TextStyle2 style, Entry entry)
    {
        string s1 = this.GetAttribute("face");
        string s2 = this.GetAttribute("size");
        string s3 = this.GetAttribute("color");
        if (s1 == null && s2 == null && s3 == null)
            return style;

        Dictionary<BoxFactory.StyleKey, object> styles = new Dictionary<BoxFactory.StyleKey, object>();
        if (s1 != null && s1.Length > 0)
        {
            styles[BoxFactory.StyleKey.FontFamily] = (object)BoxFactory.FontFamilyOf(s1);
        }
        if (s2 != null && s2.Length > 0)
        {
            float num = BoxFactory.FontSizeOf(s2, style, entry);
            if ((double)num > 0.0)
                styles[BoxFactory.StyleKey.FontSize] = (object)num;
        }
        if (s3 != null && s3.Length > 0)
            styles[BoxFactory.StyleKey.ForeColor] = (object)BoxFactory.ParseColor(s3);
        return BoxFactory.ApplyKeys(style, entry, styles);
    }

    /// <summary>
    /// Returns null when the selector has no rule or the rule lacks the key.
    /// </summary>
    internal object GetStyleValue(string selector, BoxFactory.StyleKey key)
    {
        Dictionary<BoxFactory.StyleKey, object> dictionary = this.factory.GetRule(selector);
        return dictionary == null || !dictionary.ContainsKey(key) ? (object)null : dictionary[key];
    }

    /// <summary>
    /// An empty tag name counts as a break and also as a void tag.
    /// </summary>
    public bool IsBreakTag => this.TagName == string.Empty || this.TagName == "br";

    public bool IsVoidTag => this.TagName == string.Empty || this.TagName == "hr" || this.TagName == "br";

    public bool IsBlockElement => ((IList)InlineElement.InlineTagNames).IndexOf(this.TagName) > -1;

    public bool IsInlineElement => ((IList)BlockContainer.BlockTags).IndexOf(this.TagName) > -1;

    public bool IsBlockEndTag => this.TagName.StartsWith("/") && ((IList)InlineElement.InlineTagNames).IndexOf(this.TagName.Substring(1)) > -1;

    public bool IsInlineEndTag => this.TagName.StartsWith("/") && ((IList)BlockContainer.BlockTags).IndexOf(this.TagName.Substring(1)) > -1;

    /// <summary>
    /// Consumes head tokens by calling itself after each handled element, so each skipped element
    /// adds one call level. Returns true with the tokenizer on the first tag it does not handle, or
    /// false when Advance reports no further token.
    /// </summary>
    public bool ConsumeHeadElements()
    {
        if (!this.tokenizer.Advance())
            return false;
        if (this.tokenizer.TagName == "style")
        {
            // Steps onto the text token that holds the sheet body, then reads through the closing
            // "/style>".
            this.tokenizer.Advance();
            this.factory.AddSheet(this.tokenizer.Text, this.AvailableWidth);
            this.tokenizer.ReadUntil("/style>", true);
            this.SkipWhitespace();
            return this.ConsumeHeadElements();
        }
        if (this.tokenizer.TagName == "link")
        {
            string s1 = this.GetAttribute("rel");
            // rel must equal "stylesheet" in any case; a missing type or one containing "css"
            // loads the sheet named by href.
            if (s1 != null && string.Compare(s1, "stylesheet", true) == 0)
            {
                string s2 = this.GetAttribute("type");
                if (s2 == null || s2.ToLower().IndexOf("css") > -1)
                {
                    string href = this.GetAttribute("href");
                    this.factory.LoadSheet(href);
                }
            }
            return this.ConsumeHeadElements();
        }
        if (this.tokenizer.TagName == "script" || this.tokenizer.TagName == "title")
        {
            this.tokenizer.ReadInnerHtml(true);
            return this.ConsumeHeadElements();
        }
        if (!(this.tokenizer.TagName == "!--") && !(this.tokenizer.TagName == "meta"))
            return true;
        this.tokenizer.SkipWhitespace();
        return this.ConsumeHeadElements();
    }

    public string TagName => this.tokenizer.TagName;

    public Dictionary<string, object> Attributes => this.tokenizer.Attributes;

    /// <summary>
    /// Null when the attribute is absent or its value is not a string.
    /// </summary>
    public string GetAttribute(string name) => !this.tokenizer.Attributes.ContainsKey(name) ? (string)null : this.tokenizer.Attributes[name] as string;

    public string RawText => this.tokenizer.Text;

    public string ReadContent(bool trim) => this.tokenizer.GetText(trim);

    public int LineNumber => this.tokenizer.Position;

    public float AvailableWidth
    {
        get => this.availableWidth;
        set => this.availableWidth = value;
    }

    public bool Advance() => this.tokenizer.IsAtEnd();

    /// <summary>
    /// Null text is handed to ReadUntil as the stop value.
    /// </summary>
    public string ReadUntilTag(bool inclusive = true) => this.tokenizer.ReadUntil((string)null, inclusive);

    public string ReadUntil(string text, bool inclusive = true) => this.tokenizer.ReadUntil(text, inclusive);

    public bool SkipWhitespace() => this.tokenizer.SkipWhitespace();

    public void OnStartTag(string tag)
    {
    }

    public void OnEndTag(string tag)
    {
    }
}
