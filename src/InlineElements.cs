/*
 * The inline tags that InlineElement.CreateElement gives their own class. font, sub and sup change
 * the font of the runs they hold; sub and sup also shift the baseline through the store's Depth,
 * which InlineElement.Parse restores at the end tag. img and svg are void: each adds one picture
 * item to the store and moves past its tag. a and em are spans styled by the stylesheet.
 */
using System;
using System.Drawing;
using GrapeCity.Documents.Drawing;

internal class FontElement : InlineElement {
    internal FontElement(IEntryStore store, TextStyle2 style)
      : base(store, style) {
        TagName = "font";
    }

    /// <summary>
    /// font takes face, size and color from its attributes, under the stylesheet. sub and sup
    /// take two thirds of the font size and lower the baseline by a fifth, or raise it by a
    /// third, of the enclosing font size.
    /// </summary>
    protected override void ResolveStyle(RenderContext context) {
        TagName = context.TagName;
        if (TagName == "font")
            RootBox = context.ApplyFont(RootBox, Parent);
        base.ResolveStyle(context);
        if (TagName == "font")
            return;
        C1.Util.Font font = RootBox.Font;
        Store.Depth += (int)Math.Round(TagName == "sup" ? font.Size / 3f : -font.Size / 5f);
        RootBox.Font = new C1.Util.Font(font.Name, font.Size * 2f / 3f, font.Style);
    }
}

internal class ContentPlaceholder : InlineElement {
    /// <summary>
    /// Picture shown for an image that cannot be loaded and has no alt text, and the content of an
    /// empty TextContent.
    /// </summary>
    internal static object a = FormGlyphs.ImagePlaceholder(false, AlignKind.Left);

    internal ContentPlaceholder(IEntryStore store, TextStyle2 style)
      : base(store, style) {
        TagName = "img";
    }

    /// <summary>
    /// Loads src once per root (a file relative to the root's source, res://, http(s) or a data:
    /// URI) and adds it as an ImageContent. width and height (not in percent) fix its size; when
    /// only one is given, the other keeps the picture's aspect ratio. hspace, vspace and border
    /// style the item. A picture that cannot be loaded gives its alt text, or the placeholder picture.
    /// </summary>
    public override void Parse(RenderContext context) {
        RootBox = context.ApplyAttributes(RootBox, this, ContentPlaceholder.attributeNames);
        ResolveStyle(context);
        Image image = ContentPlaceholder.Load(context.Owner, context.GetAttribute("src"));
        string alt = context.GetAttribute("alt");
        if (image == null && !string.IsNullOrEmpty(alt)) {
            Store.Set(alt, RootBox);
        } else {
            image = image ?? (Image)a;
            ImageContent item = new ImageContent(RootBox, image);
            float width = ContentPlaceholder.ReadLength(context, "width");
            float height = ContentPlaceholder.ReadLength(context, "height");
            if (width > 0f || height > 0f) {
                if (height <= 0f)
                    height = image.Height * width / image.Width;
                else if (width <= 0f)
                    width = image.Width * height / image.Height;
                SizeF size = RootBox.ExpandDimensions(width, height);
                item.LayoutWidth = size.Width;
                item.LayoutHeight = size.Height;
            }
            Store.Add(item);
        }
        Store.IsDirty = true;
        context.ConsumeHeadElements();
    }

    // A failed load is cached as null, so the same src is not tried again.
    private static Image Load(HtmlRoot root, string src) {
        if (string.IsNullOrEmpty(src))
            return null;
        Image image;
        if (!root.ImageCache.TryGetValue(src, out image)) {
            try {
                image = ResourceCache.LoadImageRelative(root.Source, src, root.PreserveWhitespace);
            }
            catch (Exception) {
            }
            root.ImageCache[src] = image;
        }
        return image;
    }

    /// <summary>
    /// A length attribute in points, or -1 when it is missing or given in percent.
    /// </summary>
    internal static float ReadLength(RenderContext context, string name) {
        string value = context.GetAttribute(name);
        return string.IsNullOrEmpty(value) || value.EndsWith("%") ? -1f : BoxFactory.ParseCssLength(value);
    }

    private static readonly string[] attributeNames = new string[] {
        "hspace", "vspace", "border"
    };
}

internal class SvgElement : InlineElement {
    internal SvgElement(IEntryStore store, TextStyle2 style)
      : base(store, style) {
        TagName = "svg";
    }

    /// <summary>
    /// Adds the whole svg markup, rebuilt from the tag through its end tag, as one item sized by
    /// the width and height attributes (300 by 150 when missing or given in percent).
    /// </summary>
    public override void Parse(RenderContext context) {
        ResolveStyle(context);
        float width = ContentPlaceholder.ReadLength(context, "width");
        float height = ContentPlaceholder.ReadLength(context, "height");
        SizeF size = RootBox.ExpandDimensions(width > 0f ? width : BoxFactory.ParseCssLength("300"), height > 0f ? height : BoxFactory.ParseCssLength("150"));
        SvgContent item = new SvgContent(RootBox, context.ReadUntilTag(false));
        item.LayoutWidth = size.Width;
        item.LayoutHeight = size.Height;
        Store.Add(item);
        Store.IsDirty = true;
        context.ConsumeHeadElements();
    }
}

/// <summary>
/// An svg picture, drawn by the document.
/// </summary>
internal class SvgContent : InlineObject2 {
    private readonly string markup;

    public SvgContent(TextStyle2 style, string markup)
      : base(style) {
        this.markup = markup;
    }

    public override object Content() {
        return markup;
    }

    public override void DrawContent(RectangleF bounds) {
        Renderer.DrawSvg(markup, bounds);
    }

    /// <summary>
    /// A picture sits on the baseline: nothing of it lies below.
    /// </summary>
    public override float Ascent {
        get {
            return 0;
        }
    }
}

internal class AnchorElement : InlineElement {
    internal AnchorElement(IEntryStore store, TextStyle2 style)
      : base(store, style) {
        TagName = "a";
    }

    /// <summary>
    /// Only a link (an a with href) takes the stylesheet's rule for a; a named anchor is styled
    /// as a span.
    /// </summary>
    protected override void ResolveStyle(RenderContext context) {
        RootBox = context.ResolveBoxWithTag(RootBox, Parent, context.GetAttribute("href") != null ? "a" : "span");
    }
}

internal class EmphasisElement : InlineElement {
    internal EmphasisElement(IEntryStore store, TextStyle2 style)
      : base(store, style) {
        TagName = "em";
    }
}

/// <summary>
/// An inline picture item (image, svg). In a right-to-left line it closes a group of merged runs.
/// </summary>
internal abstract class InlineObject2 : ContentLayoutItem {
    protected InlineObject2(TextStyle2 style)
      : base(style) {
    }
}
