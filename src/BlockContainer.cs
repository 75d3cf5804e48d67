/*
 * Builds the block-level elements of the markup tree and lays them out. CreateElement maps a tag
 * name to the element class that handles it. Parse walks the tokens of a RenderContext: void and
 * block tags become inline elements, allowed child tags are nested through ParseChild, and the
 * walk stops at a matching end tag or at a tag the container cannot hold. ApplyStyle resolves the
 * container's style, taking a non-left horizontal alignment from the nearest ancestor that has
 * one, and ApplyStyles records the font size that FontSize reports later. The layout overrides put
 * every nested text layout on its own line and set the vertical spacing between neighbouring
 * blocks.
 */
#pragma warning disable 109

using System;
using System.Collections.Generic;
using System.Drawing;

internal class BlockContainer : TextLayoutBase, Border, ILayoutNode, IDrawable, IEntryStore, IEntryHost {
    private bool inheritFontSize;
    private float? fontSize;
    private string tagName;
    private int depth;
    /// <summary>
    /// Any tag not listed here, such as "h1" or "blockquote", falls back to a BlockBox. The tag
    /// name is stored on whatever element is created, so later styling and end-tag matching can
    /// tell which tag produced it.
    /// </summary>
    internal static IEntryStore CreateElement(TextStyle2 style, string tag) {
        IEntryStore element = (IEntryStore)null;
        switch (tag) {
            case "ol":
            case "ul":
            case "menu":
            case "dir":
            element = (IEntryStore)new OrderedList(style);
            break;
            case "p":
            // An empty tag name stands for a plain text run and is treated like a paragraph.
            case "":
            element = (IEntryStore)new BlockBox(style);
            break;
            case "pre":
            element = (IEntryStore)new TextContainer(style);
            break;
            case "li":
            element = (IEntryStore)new ListItem(style);
            break;
            case "table":
            element = (IEntryStore)new TableElement(style);
            break;
            case "dl":
            case "dt":
            case "dd":
            case "div":
            element = (IEntryStore)new BlockContainer(style);
            break;
            case "form":
            element = (IEntryStore)new FormElement(style);
            break;
            case "input":
            element = (IEntryStore)new InputElement(style);
            break;
            case "select":
            element = (IEntryStore)new SelectElement(style);
            break;
            case "textarea":
            element = (IEntryStore)new TextAreaElement(style);
            break;
        }
        if (element == null)
            element = (IEntryStore)new BlockBox(style);
        element.TagName = tag;
        return element;
    }

    internal BlockContainer(TextStyle2 style)
      : base(style) {
        this.TagName = "div";
    }

    public List<Entry> Entries => this.Items;

    public int Depth {
        get {
            return this.depth;
        }
        set {
            this.depth = value;
        }
    }

    protected virtual string[] AllowedAttributes {
        get {
            return BlockContainer.AllowedAttributeNames;
        }
    }

    protected virtual void ApplyAttributes(RenderContext context) {
        this.ApplyStyle(context, context.TagName);
    }

    /// <summary>
    /// The base version stores nothing and returns the child unchanged. ParseChild calls it on a
    /// newly created container, passing this container, and adds the new container to the result.
    /// </summary>
    public virtual IEntryStore AttachChild(IEntryStore child) {
        return child;
    }

    /// <summary>
    /// Reads tokens until Advance reports the end or the loop breaks. IsDirty records whether any
    /// whitespace was skipped or an inline child was parsed. OnStartTag and OnEndTag bracket the
    /// walk so the context can track nesting.
    /// </summary>
    public virtual void Parse(RenderContext context) {
        IEntryStore target = (IEntryStore)this;
        context.OnStartTag("div");
        this.TagName = context.TagName;
        // Inline-classified container tags take their attributes from the tag itself. Block and
        // empty tags get the default "p" style instead.
        if (context.IsInlineElement) {
            this.ApplyAttributes(context);
            context.ConsumeHeadElements();
        }
        else if (context.TagName == string.Empty || context.IsBlockElement)
            this.ApplyStyle(context, "p");
        this.IsDirty = false;
        while (!context.Advance()) {
            this.IsDirty |= context.SkipWhitespace();
            // When the resolved style is interactive, a vertically centred BlockBox is added and
            // becomes the target for this element and for every later void or block tag in this
            // container.
            if (context.IsVoidTag || context.IsBlockElement) {
                TextStyle2 style = this.RootBox.CloneFor(this, true);
                style = context.ResolveBoxWithTag(style, this, context.TagName);
                if (style != null && style.Interactive) {
                    style.VerticalPosition = C1.Util.VerticalAlignment.Center;
                    BlockBox box = new BlockBox(style);
                    target.Add((Entry)box);
                    target = (IEntryStore)box;
                }
                InlineElement.CreateElement(context.TagName, target, style).Parse(context);
            }
            else if (context.IsInlineElement) {
                // A tag this container may not hold ends the container without consuming the tag,
                // so the enclosing parser sees it next.
                if (!this.CanContain(context.TagName))
                    break;
                this.IsDirty = true;
                this.ParseChild(context);
            }
            else {
                // An end tag always closes the container. It is consumed only when its name after
                // the leading slash matches this tag case-insensitively, e.g. "/DIV" for "div";
                // any other end tag is left for an outer parser.
                if (context.IsInlineEndTag) {
                    if (context.TagName.Length == this.tagName.Length + 1 && string.Compare(context.TagName, 1, this.tagName, 0, this.tagName.Length, true) == 0)
                        context.ConsumeHeadElements();
                    break;
                }
                context.ConsumeHeadElements();
            }
        }
        // For "h1", the first character of each StyleBox child is uppercased, so "intro" becomes
        // "Intro".
        if (this.tagName.Equals("h1")) {
            foreach (Entry item in ((BoxContainer)this).Items) {
                StyleBox box = item as StyleBox;
                if (box != null) {
                    string s = box.Text;
                    if (!string.IsNullOrEmpty(s) && !char.IsUpper(s, 0))
                        box.Text = s.Substring(0, 1).ToUpper() + s.Substring(1);
                }
            }
        }
        context.OnEndTag("div");
    }

    /// <summary>
    /// Creates the child element with a style cloned from this container's root style, adds it, and
    /// lets the child parse its own content starting at the current token.
    /// </summary>
    public void ParseChild(RenderContext context) {
        IEntryStore child = BlockContainer.CreateElement(this.RootBox.CloneFor(this, true), context.TagName);
        BlockContainer parent = this;
        BlockContainer container = child as BlockContainer;
        if (container != null)
            parent = container.AttachChild((IEntryStore)this) as BlockContainer ?? this;
        if (parent != this && parent.RootBox == null)
            parent.ApplyStyle(context, parent.TagName);
        parent.Add(child as Entry);
        child.Parse(context);
    }

    /// <summary>
    /// "dd" and "dt" cannot nest inside each other, so a new "dd" or "dt" closes the current one.
    /// Table row and cell tags always end a block container.
    /// </summary>
    public virtual bool CanContain(string tag) {
        if ((this.TagName == "dd" || this.TagName == "dt") && (tag == "dd" || tag == "dt"))
            return false;
        if (tag == "tr" || tag == "td" || tag == "th")
            return false;
        else
            return true;
    }
    public string TagName {
        get {
            return this.tagName;
        }
        set {
            this.tagName = value;
        }
    }

    /// <summary>
    /// True only when this object is a BlockBox, which CreateElement uses for "p", empty and
    /// unknown tags.
    /// </summary>
    public bool IsParagraph {
        get {
            return (Entry)this is BlockBox;
        }
    }

    /// <summary>
    /// Nested text layouts never share a line: reporting overflow on both sides and ending the line
    /// forces each one onto a line of its own.
    /// </summary>
    protected override bool OverflowsRight(Entry entry, float position, float limit) {
        if (entry is TextLayoutBase)
            return true;
        else
            return base.OverflowsRight(entry, position, limit);
    }

    protected override bool OverflowsLeft(Entry entry, float position, float limit) {
        if (entry is TextLayoutBase)
            return true;
        else
            return base.OverflowsLeft(entry, position, limit);
    }

    protected override bool EndsLine(Entry entry) {
        if (entry is TextLayoutBase)
            return true;
        else
            return base.EndsLine(entry);
    }

    /// <summary>
    /// Applies when at least one of the two neighbours is a block container. If either one has a
    /// border on the facing edge, the negative of the smaller edge is returned so the borders
    /// overlap; borders of 2 and 1 give -1. List items next to items or lists get no gap, and two
    /// non-paragraphs get none. Otherwise the gap is two thirds of the next block's content height,
    /// so 18 gives 12.
    /// </summary>
    protected override float GetSpacingBetween(Entry previous, Entry next) {
        if (previous != null && next != null) {
            BlockContainer previousBlock = previous as BlockContainer;
            BlockContainer nextBlock = next as BlockContainer;
            if (previousBlock != null || nextBlock != null) {
                float bottom = previous.Style.Border.Bottom;
                float top = next.Style.Border.Top;
                if ((double)bottom > 0.0 || (double)top > 0.0)
                    return -Math.Min(bottom, top);
                bool previousIsItem = previous is ListItem || (Entry)previous.Parent is ListItem;
                bool nextIsItem = next is ListItem || (Entry)next.Parent is ListItem;
                if (previousIsItem && nextIsItem || previousIsItem && next is OrderedList || nextIsItem && previous is OrderedList)
                    return 0.0f;
                if (previousBlock == null || !previousBlock.IsParagraph) {
                    if (nextBlock == null || !nextBlock.IsParagraph)
                        return 0.0f;
                }
                return Entry.MeasureContent(next).Height * 2f / 3f;
            }
        }
        // Without a block neighbour, the spacing is the amount by which a positive fixed root
        // height exceeds the measured content height, or zero when no such height is set.
        if (this.RootBox != null && (double)this.RootBox.Size.Height > 0.0)
            return this.RootBox.Size.Height - Entry.MeasureContent((Entry)this).Height;
        else
            return 0.0f;
    }

    /// <summary>
    /// Text runs at depth zero become plain wrappers. Deeper runs become OffsetBlockBox entries
    /// whose descent is reduced by Depth.
    /// </summary>
    protected override void AddRun(TextStyle2 style, string text, bool preserve) {
        if (this.Depth == 0)
            this.Add((Entry)new BlockContainer.BlockWrapper(this, style, text, preserve));
        else
            this.Add((Entry)new BlockContainer.OffsetBlockBox(this, style, text, this.Depth));
    }

    /// <summary>
    /// Walks the ancestors up to the first one whose root style is not left-aligned, and copies
    /// that alignment into a clone of this style, or into a new style when there is none. It then
    /// applies the allowed attributes and resolves the styles. A positive fixed width or height
    /// from the result overrides the layout size, and vertical styles also copy their right-to-left
    /// flag.
    /// </summary>
    private void ApplyStyle(RenderContext context, string defaultTag) {
        TextStyle2 style = this.RootBox;
        for (Entry ancestor = ((Entry)this).Parent; ancestor != null; ancestor = ancestor.Parent) {
            if (ancestor.RootBox != null && ancestor.RootBox.HorizontalPosition != C1.Util.HorizontalAlignment.Left) {
                if (style != null)
                    style = style.CloneFor(this, false);
                else
                    style = BoxFactory.CreateStyle(this);
                style.HorizontalPosition = ancestor.RootBox.HorizontalPosition;
                break;
            }
        }
        TextStyle2 attributed = context.ApplyAttributes(style, this, this.AllowedAttributes);
        TextStyle2 resolved = context.ResolveStyles(attributed, this, defaultTag, out Dictionary<BoxFactory.StyleKey, object> styles);
        this.ApplyStyles(styles);
        if (resolved != null) {
            if ((double)resolved.FixedWidth > 0.0)
                this.LayoutWidth = resolved.FixedWidth;
            if ((double)resolved.FixedHeight > 0.0)
                this.LayoutHeight = resolved.FixedHeight;
            if (resolved.Vertical)
                this.RightToLeft = resolved.RightToLeft;
        }
        this.RootBox = resolved;
        // Whitespace after the start tag is dropped so that the next token read is real content.
        context.SkipWhitespace();
    }

    /// <summary>
    /// When the size is marked to inherit and the container is laid out, it is re-read from the
    /// nearest BlockContainer ancestor on every access. Otherwise the stored value is returned,
    /// which stays null when no size was given.
    /// </summary>
    internal float? FontSize {
        get {
            if (this.inheritFontSize && ((Entry)this).IsLaidOut) {
                BlockContainer parent = this.FindAncestor(typeof(BlockContainer)) as BlockContainer;
                if (parent != null)
                    this.fontSize = parent.FontSize;
            }
            return this.fontSize;
        }
        private set {
            this.fontSize = value;
        }
    }

    /// <summary>
    /// Clears any previous size first. A missing key leaves the size null, a null value means
    /// inherit, and any other value must be a boxed float.
    /// </summary>
    internal void ApplyStyles(Dictionary<BoxFactory.StyleKey, object> styles) {
        this.FontSize = new float?();
        if (styles == null || !styles.ContainsKey(BoxFactory.StyleKey.FontSize))
            return;
        object value = styles[BoxFactory.StyleKey.FontSize];
        if (value == null)
            this.inheritFontSize = true;
        else
            this.FontSize = new float?((float)value);
    }

    /// <summary>
    /// Names of block-level tags. Not all of them have a dedicated class in CreateElement.
    /// </summary>
    internal static string[] BlockTags = new string[27]
    {
      "div",
      "p",
      "h1",
      "h2",
      "h3",
      "h4",
      "h5",
      "h6",
      "center",
      "pre",
      "blockquote",
      "ol",
      "ul",
      "menu",
      "dir",
      "li",
      "dl",
      "dt",
      "dd",
      "table",
      "tr",
      "td",
      "th",
      "form",
      "select",
      "input",
      "textarea"
    };
    /// <summary>
    /// Attributes that ApplyStyle passes to the context for plain block containers. Subclasses
    /// change the list by overriding AllowedAttributes.
    /// </summary>
    private static string[] AllowedAttributeNames = new string[2]
    {
      "align",
      "dir"
    };

    /// <summary>
    /// Reports less descent, by the offset given at construction, which shifts the run's baseline.
    /// AddRun sets that offset to the container's Depth.
    /// </summary>
    internal class OffsetBlockBox : BlockContainer.BlockWrapper {
        private readonly float offset;

        public OffsetBlockBox(BlockContainer owner, TextStyle2 style, string text, float offset)
          : base(owner, style, text, false) {
            this.offset = offset;
        }

        public override float Ascent {
            get {
                return base.Ascent - this.offset;
            }
        }
    }

    /// <summary>
    /// A text run whose Parent is set to the owning container as soon as it is created, before
    /// AddRun adds it to the container's items.
    /// </summary>
    internal class BlockWrapper : TextLayoutBase.WidgetBox {
        public BlockWrapper(BlockContainer owner, TextStyle2 style, string text, bool preserve)
          : base(style, text, preserve) {
            ((Entry)this).Parent = (Entry)owner;
        }
    }
}
