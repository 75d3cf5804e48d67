/*
 * Top of the element tree for one markup string. Setting Content clears the tree, restores the
 * default style and parses the new text through a fresh RenderContext. Each top-level tag becomes
 * one element, styled with a stripped-down copy of the root style. Draw and DrawIn lay out and
 * draw the tree and refresh bounds afterwards, and each root keeps its own image cache.
 */
#pragma warning disable 109

using System.Collections.Generic;
using System.Drawing;

internal class HtmlRoot : BlockContainer {
    private string source;
    private string content;
    private TextStyle2 defaultStyle;
    private bool preserveWhitespace;
    private Dictionary<string, GrapeCity.Documents.Drawing.Image> imageCache;

    /// <summary>
    /// RootBox and the width are set before Content, so parsing sees them. A null style falls back
    /// to a locked 12-point Times New Roman style with 12-unit margins, which FitToParent restores
    /// before each parse.
    /// </summary>
    public HtmlRoot(TextStyle2 style, string content, bool rightToLeft, float width = -1f)
      : base(style) {
        this.RootBox = style;
        this.RightToLeft = rightToLeft;
        this.LayoutWidth = width;
        this.defaultStyle = style ?? this.CreateDefaultBox();
        this.imageCache = new Dictionary<string, GrapeCity.Documents.Drawing.Image>();
        this.Content = content;
    }

    public HtmlRoot(TextStyle2 style, bool rightToLeft)
      : this(style, (string)null, rightToLeft) {
    }

    /// <summary>
    /// This string property holds the source. Assigning a new value loads text through
    /// ResourceCache using the current PreserveWhitespace and replaces Content; assigning the same
    /// value does not reload.
    /// </summary>
    public string Source {
        get {
            return this.source ?? string.Empty;
        }
        set {
            if (!(this.source != value))
                return;
            this.source = value;
            this.Content = ResourceCache.LoadText(value, this.preserveWhitespace);
        }
    }

    public string Content {
        get {
            return this.content;
        }
        // Assigning the same text does nothing. Null or empty text clears the tree and stops
        // before parsing.
        set {
            if (value == this.content)
                return;
            this.content = value;
            this.FitToParent();
            if (this.content == null || this.content.Length <= 0)
                return;
            // AvailableWidth comes from LayoutWidth, so the width must be set before Content is
            // assigned.
            RenderContext context = new RenderContext(this);
            context.SkipWhitespace();
            context.AvailableWidth = this.LayoutWidth;
            context.ConsumeHeadElements();
            this.Parse(context);
        }
    }

    public bool PreserveWhitespace {
        get {
            return this.preserveWhitespace;
        }
        set {
            this.preserveWhitespace = value;
        }
    }

    internal Dictionary<string, GrapeCity.Documents.Drawing.Image> ImageCache {
        get {
            return this.imageCache;
        }
    }

    public void FitToParent() {
        ((BoxContainer)this).Items.Clear();
        this.RootBox = this.defaultStyle;
        this.LayoutHeight = -1f;
    }

    internal TextStyle2 CreateDefaultBox() {
        TextStyle2 style = BoxFactory.CreateStyle(this);
        style.Font = new C1.Util.Font("Times New Roman", 12f);
        style.Margin = new BoxSpacing(12f);
        style.Locked = true;
        return style;
    }

    /// <summary>
    /// A second layout pass runs only when NeedsRelayout is still true after the first one.
    /// Clipping of children is switched off for that pass, with bounds updated in between, and
    /// restored afterwards.
    /// </summary>
    public override void Draw() {
        base.Draw();
        if (!this.NeedsRelayout)
            return;
        this.SetFlag(Entry.ClipMode.Children, false);
        this.UpdateBounds(true);
        base.Draw();
        this.SetFlag(Entry.ClipMode.Children, true);
    }

    public override void DrawIn(RectangleF bounds) {
        base.DrawIn(bounds);
        if (!((Entry)this).IsLaidOut)
            return;
        this.UpdateBounds(false);
    }

    /// <summary>
    /// "body" and "html" tags only contribute attributes to the root. Inline and block tags, and
    /// void tags that have a name or non-blank text, become child elements; everything else is
    /// consumed and skipped.
    /// </summary>
    public override void Parse(RenderContext context) {
        while (!context.Advance()) {
            if (context.TagName == "body" || context.TagName == "html") {
                this.ApplyBodyAttributes(context, this.RootBox);
                context.ConsumeHeadElements();
            }
            else if (context.IsInlineElement || context.IsBlockElement) {
                IEntryStore element = BlockContainer.CreateElement(this.CreateChildStyle(this.RootBox), context.TagName);
                this.Add(element as Entry);
                element.Parse(context);
            }
            else {
                if (context.IsVoidTag && (context.TagName.Length > 0 || context.RawText.Trim().Length > 0)) {
                    IEntryStore element = BlockContainer.CreateElement(this.CreateChildStyle(this.RootBox), context.TagName);
                    this.Add(element as Entry);
                    element.Parse(context);
                }
                else
                    context.ConsumeHeadElements();
            }
        }
    }

    /// <summary>
    /// Children start with zero padding, border, margin and indent, so the root's own spacing is
    /// not applied to each of them again.
    /// </summary>
    private TextStyle2 CreateChildStyle(TextStyle2 style) {
        TextStyle2 child = style.CloneFor(this, false);
        child.Padding = default(BoxSpacing);
        child.Border = default(BoxSpacing);
        child.Margin = default(BoxSpacing);
        child.IsModified = false;
        child.Indent = new CssLength(0);
        return child;
    }

    /// <summary>
    /// Only background colour, margins and direction are read from the body tag. A vertical result
    /// also takes its right-to-left flag.
    /// </summary>
    private void ApplyBodyAttributes(RenderContext context, TextStyle2 style) {
        string[] attributes = new string[6] {
      "bgcolor",
      "leftmargin",
      "topmargin",
      "rightmargin",
      "bottommargin",
      "dir"
    };
        this.RootBox = context.ApplyAttributes(style, this, attributes);
        this.RootBox = context.ResolveBox(this.RootBox, this);
        if (this.RootBox != null && this.RootBox.Vertical)
            this.RightToLeft = this.RootBox.RightToLeft;
        context.SkipWhitespace();
    }
}
