/*
 * The style engine of the markup engine. It keeps the style rules by selector: the default sheet for
 * the tags, then the <style> and <link> sheets of the markup. Rules and style= declarations become
 * dictionaries of StyleKey values, which d() applies to a clone of a TextStyle2. Lengths are given in
 * points (1px = 0.75pt; em and ex relative to 12pt, % of the width given). The TextStyle2 roles: Margin
 * is the CSS margin, Padding the stroked border width, Border the inner inset (the CSS padding).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using C1.Util;
using TextDecorations = GrapeCity.Documents.Text.TextDecorations;

internal class BoxFactory {
    /// <summary>
    /// The keys of a style rule and the type of their values.
    /// </summary>
    public enum StyleKey {
        /// <summary>Font family (string).</summary>
        FontFamily,
        /// <summary>Font size in points (float); null means inherit.</summary>
        FontSize,
        /// <summary>Font size as a factor of the inherited size (float).</summary>
        FontScale,
        /// <summary>Bold (bool).</summary>
        Bold,
        /// <summary>Italic (bool).</summary>
        Italic,
        /// <summary>Text decoration (TextDecorations).</summary>
        Decorations,
        /// <summary>Fore colour (Color).</summary>
        ForeColor,
        /// <summary>Back colour (Color).</summary>
        BackColor,
        /// <summary>Background picture (Image).</summary>
        BackgroundImage,
        /// <summary>Border colour (Color).</summary>
        BorderColor,
        /// <summary>Border width (BoxSpacing, NaN sides unchanged), kept in TextStyle2.Padding.</summary>
        BorderWidth,
        /// <summary>Space around an object, hspace and vspace (BoxSpacing), kept in TextStyle2.Spacing.</summary>
        Spacing,
        /// <summary>Margin (BoxSpacing, NaN sides unchanged).</summary>
        Margin,
        /// <summary>CSS padding (BoxSpacing, NaN sides unchanged), kept in TextStyle2.Border.</summary>
        Padding,
        /// <summary>Horizontal alignment (HorizontalAlignment).</summary>
        HorizontalAlign,
        /// <summary>Vertical alignment (VerticalAlignment).</summary>
        VerticalAlign,
        /// <summary>Fixed width in points (float).</summary>
        Width,
        /// <summary>Fixed height in points (float).</summary>
        Height,
        /// <summary>Right to left (bool); also marks the direction as given.</summary>
        RightToLeft,
        /// <summary>Border collapse (BorderCollapseMode).</summary>
        BorderCollapse,
        /// <summary>Wrapping of lines (bool).</summary>
        Wrap,
        /// <summary>Page break before (bool), kept as Before in TextStyle2.PageBreaks.</summary>
        PageBreakBefore,
        /// <summary>Page break after (bool), kept as After in TextStyle2.PageBreaks.</summary>
        PageBreakAfter,
        /// <summary>Line height in points (float), kept in TextStyle2.Size.Height.</summary>
        LineHeight,
        /// <summary>First-line indent in points (float), kept in TextStyle2.LineSpacing.</summary>
        TextIndent,
        /// <summary>Not displayed (bool).</summary>
        Hidden,
        /// <summary>An inline block: a box of its own with its content centred (bool).</summary>
        Interactive,
    }

    private const string DefaultSheet =
        "h1{font-size:2em;font-weight:bold} h2{font-size:1.5em;font-weight:bold} h3{font-size:1.17em;font-weight:bold}" +
        "h4{font-weight:bold} h5{font-size:.83em;font-weight:bold} h6{font-size:.67em;font-weight:bold}" +
        "b,strong{font-weight:bold} i,em,cite,var,dfn,address{font-style:italic} u,ins{text-decoration:underline}" +
        "s,strike,del{text-decoration:line-through} code,tt,kbd,samp{font-family:monospace}" +
        "pre{font-family:monospace;white-space:pre} small{font-size:smaller} big{font-size:larger}" +
        "center{text-align:center} blockquote{margin-left:40px;margin-right:40px} dd{margin-left:40px}" +
        "a{color:blue;text-decoration:underline} ul,ol,menu,dir{padding-left:40px} th{font-weight:bold;text-align:center}";

    private static readonly float[] HtmlSizes = { 7.5f, 10f, 12f, 13.5f, 18f, 24f, 36f };
    private static readonly Regex TokenRegex = new Regex(@"[^\s(]*\([^)]*\)|\S+");
    private static Dictionary<string, Dictionary<StyleKey, object>> defaultRules;

    private readonly HtmlRoot owner;
    private readonly Dictionary<string, Dictionary<StyleKey, object>> rules;

    /// <summary>
    /// Creates the style engine of a root; with loadDefaults it starts from the default sheet of the tags.
    /// </summary>
    public BoxFactory(HtmlRoot owner, bool loadDefaults) {
        this.owner = owner;
        if (loadDefaults && defaultRules == null) {
            var sheet = new Dictionary<string, Dictionary<StyleKey, object>>(StringComparer.OrdinalIgnoreCase);
            ParseSheet(DefaultSheet, 0f, sheet, null, false);
            defaultRules = sheet;
        }
        this.rules = loadDefaults
            ? new Dictionary<string, Dictionary<StyleKey, object>>(defaultRules, StringComparer.OrdinalIgnoreCase)
            : new Dictionary<string, Dictionary<StyleKey, object>>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Gets the root whose markup is styled; its Source is the base of relative style sheet paths.
    /// </summary>
    public HtmlRoot Owner {
        get { return this.owner; }
    }

    /// <summary>
    /// Gets the rule of a selector ("tag", ".class", "#id", ".class tag"), or null.
    /// </summary>
    public Dictionary<StyleKey, object> GetRule(string selector) {
        Dictionary<StyleKey, object> rule;
        return this.rules.TryGetValue(selector, out rule) ? rule : null;
    }

    /// <summary>
    /// Gets the rule of a "tag.class" selector for an entry, or null.
    /// </summary>
    public Dictionary<StyleKey, object> GetRuleFor(Entry entry, string selector) {
        return this.GetRule(selector);
    }

    /// <summary>
    /// Adds the rules of a style sheet (the body of a style tag); percentages are of the given width.
    /// </summary>
    public void AddSheet(string css, float width) {
        ParseSheet(css, width, this.rules, this.owner.Source, this.owner.PreserveWhitespace);
    }

    /// <summary>
    /// Loads a linked style sheet, relative to the owner's source, and adds its rules.
    /// </summary>
    public void LoadSheet(string href) {
        if (string.IsNullOrEmpty(href))
            return;
        string css = ResourceCache.LoadTextRelative(this.owner.Source, href, this.owner.PreserveWhitespace);
        if (css != null)
            this.AddSheet(css, this.owner.LayoutWidth);
    }

    /// <summary>
    /// Parses the declarations of a style attribute; percentages are of the given width.
    /// </summary>
    public static Dictionary<StyleKey, object> ParseStyle(string style, float width) {
        return ParseDeclarations(style, width, null, false);
    }

    /// <summary>
    /// Returns a clone of the style (or, for null, a new style of the entry) with the keys applied.
    /// </summary>
    public static TextStyle2 ApplyKeys(TextStyle2 style, Entry entry, Dictionary<StyleKey, object> keys) {
        style = style != null ? style.CloneFor(entry, false) : CreateStyle(entry);
        Font font = style.Font;
        string family = font != null ? font.Name : TextStyle2.Default.Font.Name;
        float size = font != null ? font.Size : 12f;
        FontStyle fontStyle = font != null ? font.Style : FontStyle.Regular;
        bool fontChanged = false;
        object value;
        if (keys.TryGetValue(StyleKey.RightToLeft, out value) && value != null) {
            style.RightToLeft = (bool)value;
            style.Vertical = true;
        }
        foreach (KeyValuePair<StyleKey, object> pair in keys) {
            value = pair.Value;
            if (value == null)
                continue;
            switch (pair.Key) {
                case StyleKey.FontFamily: family = (string)value; fontChanged = true; break;
                case StyleKey.FontSize: size = (float)value; fontChanged = true; break;
                case StyleKey.FontScale: size = BaseSize(entry, style) * (float)value; fontChanged = true; break;
                case StyleKey.Bold: fontStyle = (bool)value ? fontStyle | FontStyle.Bold : fontStyle & ~FontStyle.Bold; fontChanged = true; break;
                case StyleKey.Italic: fontStyle = (bool)value ? fontStyle | FontStyle.Italic : fontStyle & ~FontStyle.Italic; fontChanged = true; break;
                case StyleKey.Decorations:
                    TextDecorations decorations = (TextDecorations)value;
                    style.Decorations = decorations == TextDecorations.None ? decorations : style.Decorations | decorations;
                    break;
                case StyleKey.ForeColor: if (!((Color)value).IsEmpty) style.ForeColor = (Color)value; break;
                case StyleKey.BackColor: if (!((Color)value).IsEmpty) style.BackColor = (Color)value; break;
                case StyleKey.BorderColor: if (!((Color)value).IsEmpty) style.BorderColor = (Color)value; break;
                case StyleKey.BackgroundImage: style.Picture = (GrapeCity.Documents.Drawing.Image)value; break;
                case StyleKey.BorderWidth: style.Padding = Merge(style.Padding, (BoxSpacing)value); break;
                case StyleKey.Spacing: style.Spacing = (BoxSpacing)value; break;
                case StyleKey.Margin: style.Margin = Merge(style.Margin, (BoxSpacing)value); break;
                case StyleKey.Padding: style.Border = Merge(style.Border, (BoxSpacing)value); break;
                case StyleKey.HorizontalAlign: style.HorizontalPosition = (HorizontalAlignment)value; break;
                case StyleKey.VerticalAlign: style.VerticalPosition = (VerticalAlignment)value; break;
                case StyleKey.Width: style.FixedWidth = (float)value; break;
                case StyleKey.Height: style.FixedHeight = (float)value; break;
                case StyleKey.Wrap: style.Wrap = (bool)value; break;
                case StyleKey.PageBreakBefore: style.PageBreaks = (bool)value ? style.PageBreaks | PageBreakFlags.Before : style.PageBreaks & ~PageBreakFlags.Before; break;
                case StyleKey.PageBreakAfter: style.PageBreaks = (bool)value ? style.PageBreaks | PageBreakFlags.After : style.PageBreaks & ~PageBreakFlags.After; break;
                case StyleKey.LineHeight: style.Size = new SizeF(style.Size.Width, (float)value); break;
                case StyleKey.TextIndent: style.LineSpacing = (float)value; break;
                case StyleKey.Hidden: style.Hidden = (bool)value; break;
                case StyleKey.Interactive: style.Interactive = (bool)value; break;
            }
        }
        if (fontChanged)
            style.Font = Font.Create(family, size, fontStyle);
        return style;
    }

    /// <summary>
    /// Returns a new style for an entry: a clone of the style in force with the box settings (back
    /// colour, spacing, picture, indent) reset.
    /// </summary>
    public static TextStyle2 CreateStyle(Entry entry) {
        return entry.Style.CloneFor(entry, true);
    }

    /// <summary>
    /// Parses an align value into a boxed HorizontalAlignment, or null.
    /// </summary>
    public static object ParseAlign(string align) {
        switch (align.Trim().ToLowerInvariant()) {
            case "left": return HorizontalAlignment.Left;
            case "center": case "middle": return HorizontalAlignment.Center;
            case "right": return HorizontalAlignment.Right;
            case "justify": return HorizontalAlignment.Stretch;
            default: return null;
        }
    }

    /// <summary>
    /// Parses a colour: a name, #rgb, #rrggbb (the # may be left out), rgb() or rgba(); Color.Empty if none.
    /// </summary>
    public static Color ParseColor(string color) {
        string s = color.Trim().ToLowerInvariant();
        if (s.StartsWith("rgb")) {
            int open = s.IndexOf('('), close = s.IndexOf(')');
            string[] parts = open < 0 || close < open ? new string[0]
                : s.Substring(open + 1, close - open - 1).Split(new[] { ',', ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
                return Color.Empty;
            int[] argb = { 0, 0, 0, 255 };
            for (int n = 0; n < 4 && n < parts.Length; n++) {
                bool percent = parts[n].EndsWith("%");
                float f;
                if (!float.TryParse(parts[n].TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    return Color.Empty;
                f = percent ? f * 2.55f : n == 3 ? f * 255f : f;
                argb[n] = (int)Math.Round(Math.Clamp(f, 0f, 255f));
            }
            return Color.FromArgb(argb[3], argb[0], argb[1], argb[2]);
        }
        Color named = Color.FromName(s);
        if (named.IsKnownColor)
            return named;
        s = s.TrimStart('#');
        if (s.Length == 3)
            s = new string(new[] { s[0], s[0], s[1], s[1], s[2], s[2] });
        int rgb;
        if (s.Length == 6 && int.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
            return Color.FromArgb(255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
        return Color.Empty;
    }

    /// <summary>
    /// Parses a length (px, pt, pc, in, mm, cm, em, ex; a bare number is px) into points; 0 if none.
    /// </summary>
    public static float ParseCssLength(string length) {
        float result;
        return TryLength(length, 0f, 12f, out result) ? result : 0f;
    }

    /// <summary>
    /// Reads the leftmargin, topmargin, rightmargin and bottommargin attributes; a missing one keeps
    /// its side of the given spacing.
    /// </summary>
    public static BoxSpacing ReadMargins(Dictionary<string, object> attributes, BoxSpacing spacing) {
        return new BoxSpacing(Side(attributes, "leftmargin", spacing.Left), Side(attributes, "topmargin", spacing.Top),
            Side(attributes, "rightmargin", spacing.Right), Side(attributes, "bottommargin", spacing.Bottom));
    }

    /// <summary>
    /// Gets the font family of a face list: the first name, with the generic families mapped to fonts.
    /// </summary>
    public static object FontFamilyOf(string face) {
        foreach (string part in face.Split(',')) {
            string name = part.Trim().Trim('"', '\'').Trim();
            switch (name.ToLowerInvariant()) {
                case "serif": return "Times New Roman";
                case "sans-serif": return "Arial";
                case "monospace": return "Courier New";
            }
            if (name.Length > 0)
                return name;
        }
        return null;
    }

    /// <summary>
    /// Gets the font size in points of a font tag's size: 1 to 7, +n or -n from 3, or a length; -1 if none.
    /// </summary>
    public static float FontSizeOf(string size, TextStyle2 style, Entry entry) {
        size = size.Trim();
        int number;
        if (int.TryParse(size, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number)) {
            if (size[0] == '+' || size[0] == '-')
                number += 3;
            return HtmlSizes[Math.Clamp(number, 1, 7) - 1];
        }
        float em = style != null && style.Font != null ? style.Font.Size : BaseSize(entry, style);
        float result;
        return TryLength(size, em, em, out result) ? result : -1f;
    }

    private static float BaseSize(Entry entry, TextStyle2 style) {
        Font font = (entry != null ? entry.Style.Font : null) ?? (style != null ? style.Font : null);
        return font != null ? font.Size : 12f;
    }

    private static float Side(Dictionary<string, object> attributes, string name, float value) {
        object text;
        float result;
        return attributes.TryGetValue(name, out text) && text is string && TryLength((string)text, 0f, 12f, out result) ? result : value;
    }

    private static bool TryLength(string text, float percentOf, float em, out float result) {
        result = 0f;
        text = text.Trim();
        if (text.Length == 0 || !(char.IsDigit(text[0]) || text[0] == '.' || text[0] == '-' || text[0] == '+'))
            return false;
        CssLength length;
        try {
            length = CssLength.ParseWithCulture(text, CultureInfo.InvariantCulture);
        }
        catch (FormatException) {
            return false;
        }
        catch (ArgumentOutOfRangeException) {
            return false;
        }
        float value = (float)length.Value;
        switch (length.Unit) {
            case CssUnit.Point: result = value; break;
            case CssUnit.Pica: result = value * 12f; break;
            case CssUnit.Inch: result = value * 72f; break;
            case CssUnit.Millimeter: result = value * 72f / 25.4f; break;
            case CssUnit.Centimeter: result = value * 72f / 2.54f; break;
            case CssUnit.Percentage: result = value * percentOf / 100f; break;
            case CssUnit.Em: result = value * em; break;
            case CssUnit.Ex: result = value * em / 2f; break;
            default: result = value * 0.75f; break;
        }
        return true;
    }

    private static BoxSpacing Merge(BoxSpacing old, BoxSpacing value) {
        return new BoxSpacing(float.IsNaN(value.Left) ? old.Left : value.Left, float.IsNaN(value.Top) ? old.Top : value.Top,
            float.IsNaN(value.Right) ? old.Right : value.Right, float.IsNaN(value.Bottom) ? old.Bottom : value.Bottom);
    }

    /// <summary>
    /// Sets one side ("left", "top", "right", "bottom"; anything else all four) of a spacing key.
    /// </summary>
    private static void PutSide(Dictionary<StyleKey, object> keys, StyleKey key, string side, float value) {
        object old;
        BoxSpacing spacing = keys.TryGetValue(key, out old) && old is BoxSpacing ? (BoxSpacing)old : new BoxSpacing(float.NaN);
        switch (side) {
            case "left": spacing.Left = value; break;
            case "top": spacing.Top = value; break;
            case "right": spacing.Right = value; break;
            case "bottom": spacing.Bottom = value; break;
            default: spacing = new BoxSpacing(value); break;
        }
        keys[key] = spacing;
    }

    /// <summary>
    /// Parses one to four lengths in CSS order (top, right, bottom, left); "auto" leaves a side unchanged.
    /// </summary>
    private static BoxSpacing Sides(string text, float width) {
        MatchCollection tokens = TokenRegex.Matches(text);
        float[] v = new float[Math.Min(tokens.Count, 4)];
        for (int n = 0; n < v.Length; n++) {
            if (!TryLength(tokens[n].Value, width, 12f, out v[n]))
                v[n] = float.NaN;
        }
        if (v.Length == 0)
            return new BoxSpacing(float.NaN);
        float top = v[0], right = v.Length > 1 ? v[1] : top, bottom = v.Length > 2 ? v[2] : top, left = v.Length > 3 ? v[3] : right;
        return new BoxSpacing(left, top, right, bottom);
    }

    private static void ParseSheet(string css, float width, Dictionary<string, Dictionary<StyleKey, object>> target, string basePath, bool download) {
        css = Regex.Replace(css, @"/\*.*?\*/|<!--|-->", " ", RegexOptions.Singleline);
        int position = 0;
        while (position < css.Length) {
            int open = css.IndexOf('{', position);
            if (open < 0)
                break;
            int close = open;
            for (int depth = 0; close < css.Length; close++) {
                if (css[close] == '{')
                    depth++;
                else if (css[close] == '}' && --depth == 0)
                    break;
            }
            // Statements such as @import before the selector end at ';'; @media and other blocks are skipped.
            string selectors = css.Substring(position, open - position);
            selectors = selectors.Substring(selectors.LastIndexOf(';') + 1).Trim();
            if (!selectors.StartsWith("@")) {
                Dictionary<StyleKey, object> keys = ParseDeclarations(css.Substring(open + 1, Math.Min(close, css.Length) - open - 1), width, basePath, download);
                foreach (string selector in selectors.Split(',')) {
                    string name = Regex.Replace(selector.Trim(), @"\s+", " ");
                    if (name.Length == 0)
                        continue;
                    Dictionary<StyleKey, object> rule;
                    rule = target.TryGetValue(name, out rule) ? new Dictionary<StyleKey, object>(rule) : new Dictionary<StyleKey, object>();
                    foreach (KeyValuePair<StyleKey, object> pair in keys)
                        rule[pair.Key] = pair.Value;
                    target[name] = rule;
                }
            }
            position = close + 1;
        }
    }

    private static Dictionary<StyleKey, object> ParseDeclarations(string text, float width, string basePath, bool download) {
        Dictionary<StyleKey, object> keys = new Dictionary<StyleKey, object>();
        int start = 0, depth = 0;
        char quote = '\0';
        for (int n = 0; n <= text.Length; n++) {
            char c = n < text.Length ? text[n] : ';';
            if (quote != '\0' && n < text.Length) {
                if (c == quote)
                    quote = '\0';
                continue;
            }
            if (c == '"' || c == '\'')
                quote = c;
            else if (c == '(')
                depth++;
            else if (c == ')')
                depth--;
            else if (c == ';' && (depth <= 0 || n == text.Length)) {
                string declaration = text.Substring(start, n - start);
                start = n + 1;
                int colon = declaration.IndexOf(':');
                if (colon < 0)
                    continue;
                string value = Regex.Replace(declaration.Substring(colon + 1), @"!\s*important", string.Empty, RegexOptions.IgnoreCase).Trim();
                if (value.Length > 0)
                    ParseDeclaration(keys, declaration.Substring(0, colon).Trim().ToLowerInvariant(), value, width, basePath, download);
            }
        }
        return keys;
    }

    private static void ParseDeclaration(Dictionary<StyleKey, object> keys, string name, string value, float width, string basePath, bool download) {
        string lower = value.ToLowerInvariant();
        float length;
        int number;
        switch (name) {
            case "color":
                keys[StyleKey.ForeColor] = ParseColor(value);
                break;
            case "background-color":
                keys[StyleKey.BackColor] = ParseColor(value);
                break;
            case "background":
            case "background-image":
                foreach (Match token in TokenRegex.Matches(value)) {
                    if (token.Value.StartsWith("url(", StringComparison.OrdinalIgnoreCase) && token.Value.EndsWith(")")) {
                        string url = token.Value.Substring(4, token.Value.Length - 5).Trim().Trim('"', '\'');
                        keys[StyleKey.BackgroundImage] = ResourceCache.LoadImageRelative(basePath, url, download);
                    }
                    else if (!ParseColor(token.Value).IsEmpty)
                        keys[StyleKey.BackColor] = ParseColor(token.Value);
                }
                break;
            case "font-family":
                keys[StyleKey.FontFamily] = FontFamilyOf(value);
                break;
            case "font-size":
                ParseFontSize(keys, lower, width);
                break;
            case "font-weight":
                keys[StyleKey.Bold] = lower.StartsWith("bold") || int.TryParse(lower, out number) && number >= 600;
                break;
            case "font-style":
                keys[StyleKey.Italic] = lower == "italic" || lower == "oblique";
                break;
            case "font":
                // [style] [weight] size[/line-height] family
                keys[StyleKey.Bold] = keys[StyleKey.Italic] = false;
                foreach (Match token in TokenRegex.Matches(value)) {
                    string word = token.Value.ToLowerInvariant();
                    if (word == "italic" || word == "oblique")
                        keys[StyleKey.Italic] = true;
                    else if (word.StartsWith("bold") || int.TryParse(word, out number) && number >= 600)
                        keys[StyleKey.Bold] = true;
                    else if (char.IsDigit(word[0]) || word[0] == '.' || word.EndsWith("small") || word.EndsWith("large") || word == "medium") {
                        string[] parts = word.Split('/');
                        ParseFontSize(keys, parts[0], width);
                        if (parts.Length > 1)
                            ParseDeclaration(keys, "line-height", parts[1], width, basePath, download);
                        string family = value.Substring(token.Index + token.Length).Trim();
                        if (family.Length > 0)
                            keys[StyleKey.FontFamily] = FontFamilyOf(family);
                        break;
                    }
                }
                break;
            case "text-decoration":
            case "text-decoration-line":
                TextDecorations decorations = TextDecorations.None;
                if (lower.Contains("underline"))
                    decorations |= TextDecorations.Underline;
                if (lower.Contains("line-through"))
                    decorations |= TextDecorations.Strikethrough;
                keys[StyleKey.Decorations] = decorations;
                break;
            case "text-align":
                keys[StyleKey.HorizontalAlign] = ParseAlign(value);
                break;
            case "vertical-align":
                if (lower == "top" || lower == "text-top")
                    keys[StyleKey.VerticalAlign] = VerticalAlignment.Top;
                else if (lower == "middle")
                    keys[StyleKey.VerticalAlign] = VerticalAlignment.Center;
                else if (lower == "bottom" || lower == "text-bottom")
                    keys[StyleKey.VerticalAlign] = VerticalAlignment.Bottom;
                break;
            case "white-space":
                keys[StyleKey.Wrap] = lower != "nowrap" && lower != "pre";
                break;
            case "width":
            case "height":
                if (TryLength(value, width, 12f, out length))
                    keys[name == "width" ? StyleKey.Width : StyleKey.Height] = length;
                break;
            case "margin":
            case "padding":
            case "border-width":
                keys[name == "margin" ? StyleKey.Margin : name == "padding" ? StyleKey.Padding : StyleKey.BorderWidth] = Sides(value, width);
                break;
            case "margin-left":
            case "margin-top":
            case "margin-right":
            case "margin-bottom":
            case "padding-left":
            case "padding-top":
            case "padding-right":
            case "padding-bottom":
                if (TryLength(value, width, 12f, out length))
                    PutSide(keys, name[0] == 'm' ? StyleKey.Margin : StyleKey.Padding, name.Substring(name.IndexOf('-') + 1), length);
                break;
            case "border":
            case "border-left":
            case "border-top":
            case "border-right":
            case "border-bottom":
                // width, style and colour in any order; a border without a width is medium (3px)
                float borderWidth = 2.25f;
                foreach (Match token in TokenRegex.Matches(value)) {
                    string word = token.Value.ToLowerInvariant();
                    if (TryLength(word, width, 12f, out length) || BorderWidth(word, out length))
                        borderWidth = length;
                    else if (word == "none" || word == "hidden")
                        borderWidth = 0f;
                    else if (!ParseColor(word).IsEmpty)
                        keys[StyleKey.BorderColor] = ParseColor(word);
                }
                PutSide(keys, StyleKey.BorderWidth, name.Length > 6 ? name.Substring(7) : string.Empty, borderWidth);
                break;
            case "border-left-width":
            case "border-top-width":
            case "border-right-width":
            case "border-bottom-width":
                if (TryLength(value, width, 12f, out length) || BorderWidth(lower, out length))
                    PutSide(keys, StyleKey.BorderWidth, name.Substring(7, name.Length - 13), length);
                break;
            case "border-color":
                Match first = TokenRegex.Match(value);
                if (first.Success)
                    keys[StyleKey.BorderColor] = ParseColor(first.Value);
                break;
            case "border-style":
                if (lower == "none" || lower == "hidden")
                    keys[StyleKey.BorderWidth] = new BoxSpacing(0f);
                break;
            case "border-collapse":
                keys[StyleKey.BorderCollapse] = lower == "collapse" ? BorderCollapseMode.Collapse : lower == "inherit" ? BorderCollapseMode.Inherit : BorderCollapseMode.Separate;
                break;
            case "direction":
                keys[StyleKey.RightToLeft] = lower == "rtl";
                break;
            case "line-height":
                // a bare number is a factor of the 12pt em
                if (float.TryParse(lower, NumberStyles.Float, CultureInfo.InvariantCulture, out length))
                    keys[StyleKey.LineHeight] = length * 12f;
                else if (TryLength(value, 12f, 12f, out length))
                    keys[StyleKey.LineHeight] = length;
                break;
            case "text-indent":
                if (TryLength(value, width, 12f, out length))
                    keys[StyleKey.TextIndent] = length;
                break;
            case "page-break-before":
            case "break-before":
            case "page-break-after":
            case "break-after":
                keys[name.EndsWith("before") ? StyleKey.PageBreakBefore : StyleKey.PageBreakAfter] =
                    lower == "always" || lower == "page" || lower == "left" || lower == "right";
                break;
            case "display":
                keys[StyleKey.Hidden] = lower == "none";
                keys[StyleKey.Interactive] = lower == "inline-block";
                break;
        }
    }

    private static bool BorderWidth(string word, out float width) {
        width = word == "thin" ? 0.75f : word == "medium" ? 2.25f : word == "thick" ? 3.75f : 0f;
        return width > 0f;
    }

    /// <summary>
    /// Puts an absolute size into FontSize, a relative one (em, ex, %, smaller, larger) into FontScale.
    /// </summary>
    private static void ParseFontSize(Dictionary<StyleKey, object> keys, string size, float width) {
        float value;
        switch (size) {
            case "xx-small": value = 7f; break;
            case "x-small": value = 7.5f; break;
            case "small": value = 10f; break;
            case "medium": value = 12f; break;
            case "large": value = 13.5f; break;
            case "x-large": value = 18f; break;
            case "xx-large": value = 24f; break;
            case "xxx-large": value = 36f; break;
            case "inherit":
                keys.Remove(StyleKey.FontScale);
                keys[StyleKey.FontSize] = null;
                return;
            default:
                float scale = size == "smaller" ? 1f / 1.2f : size == "larger" ? 1.2f : 0f;
                if (scale == 0f && (size.EndsWith("em") || size.EndsWith("ex") || size.EndsWith("%")))
                    TryLength(size, 1f, 1f, out scale);
                if (scale > 0f) {
                    keys.Remove(StyleKey.FontSize);
                    keys[StyleKey.FontScale] = scale;
                    return;
                }
                if (!TryLength(size, width, 12f, out value) || value <= 0f)
                    return;
                break;
        }
        keys.Remove(StyleKey.FontScale);
        keys[StyleKey.FontSize] = value;
    }
}
