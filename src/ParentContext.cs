/*
 * Hosts one HTML root for a flow document and renders it page by page. Layout rebuilds the
 * HtmlRoot only when the markup, font object or width has changed. RenderPage then draws one page
 * starting at a vertical offset and returns where the next page should start. FindPageBreak moves
 * the page bottom up so that leaf entries and flagged entries are not cut at the break. Once a
 * root exists, RootBox reads from the root and writes to both the root and this host.
 */
#pragma warning disable 109

using System;
using System.Drawing;

internal class ParentContext : FlowContext, IEntryHost, IDrawable {
    private string html;
    private C1.Util.Font font;
    private Color foreColor;
    private bool rightToLeft;
    private float width;
    private HtmlRoot root;
    private string rootTag = "html";
    private bool keepLayout;

    internal ParentContext(string source, C1.Util.IFlowDocument document)
      : base(source, document) {
    }

    internal ParentContext(Uri source, C1.Util.IFlowDocument document)
      : base(source, document) {
    }

    public string Url {
        get {
            Uri uri = this.Source as Uri;
            if (uri != (Uri)null)
                return uri.ToString();
            else
                return string.Empty;
        }
        // Setting a value equal to the current Url does nothing. Any other value is passed to
        // Source as a string.
        set {
            if (this.Url == value)
                return;
            this.Source = (object)value;
        }
    }

    public string AbsoluteUrl {
        get {
            Uri uri = this.Source as Uri;
            if (uri != (Uri)null)
                return uri.ToString();
            else
                return string.Empty;
        }
    }

    public float Width {
        get {
            return this.root.LayoutWidth;
        }
    }

    public float Height {
        get {
            return this.root.LayoutHeight;
        }
    }

    public bool KeepLayout {
        get {
            return this.keepLayout;
        }
        set {
            this.keepLayout = value;
        }
    }

    public string GetUrlString() {
        return this.Source.ToString();
    }

    public string GetSourceText() {
        return this.Source.ToString();
    }

    /// <summary>
    /// The font is compared by reference, so an equal but distinct font object still triggers a
    /// rebuild. Colour is not part of the check, so a new colour alone keeps the old layout. A
    /// rebuild creates a root style and a new HtmlRoot, which parses the markup, and then runs Draw
    /// to lay it out.
    /// </summary>
    public void Layout(string html, C1.Util.Font font, Color color, float width, bool reserved = false) {
        if (this.root == null || !(html == this.html) || !((object)font == (object)this.font) || (double)width != (double)this.width) {
            this.html = html;
            this.foreColor = color;
            this.font = font;
            this.width = width;
            this.RootBox = this.CreateRootStyle(font, color);
            this.root = new HtmlRoot(this.RootBox, html, this.rightToLeft, width);
            this.root.Draw();
        }
    }

    /// <summary>
    /// The height of bounds is the page height, and offset is the document position at the top of
    /// the page. With offset 0 and height 700, a line spanning 690 to 710 moves the break to 690:
    /// the page shows 0 to 690 and 690 is returned. A break at or above offset is ignored and the
    /// full page height is used. float.MaxValue means the page reached the end of the root's layout
    /// height.
    /// </summary>
    public float RenderPage(RectangleF bounds, float offset) {
        float scale = 1f;
        SizeF size = new SizeF(bounds.Width * scale, bounds.Height * scale);
        RectangleF rect = new RectangleF(0.0f, 0.0f, size.Width, size.Height);
        float pageBottom = offset + size.Height;
        float breakAt = this.FindPageBreak((Entry)this.root, offset, offset + size.Height);
        if ((double)breakAt > (double)offset) {
            pageBottom = breakAt;
            size.Height = pageBottom - offset;
        }
        rect.Height = pageBottom - rect.Top - offset;
        // The root is drawn shifted up by offset, with the clip limited to the page rectangle, so
        // only the current slice is visible.
        RectangleF drawBounds = new RectangleF(bounds.X, bounds.Y - offset, size.Width, size.Height + offset);
        this.Renderer.PushClipRect((double)bounds.X, (double)bounds.Y, (double)size.Width, (double)size.Height);
        this.root.DrawIn(drawBounds);
        this.Renderer.PopClip();
        if ((double)pageBottom < (double)this.root.LayoutHeight)
            return pageBottom;
        else
            return float.MaxValue;
    }

    /// <summary>
    /// Returns the lowest break at or above bottom. An entry whose PageBreaks has the Before flag
    /// forces a break at its top, and the After flag forces one at its bottom, when that edge lies
    /// below top. A leaf that straddles bottom moves the break to its own top. Containers recurse,
    /// and each child sees the bottom already narrowed by earlier children.
    /// </summary>
    private float FindPageBreak(Entry entry, float top, float bottom) {
        if (entry != null) {
            if (entry.RootBox != null && entry.RootBox.PageBreaks > PageBreakFlags.None) {
                RectangleF bounds = entry.GetBounds((C1.Util.IDocumentRenderer)null);
                if ((entry.RootBox.PageBreaks & PageBreakFlags.Before) != PageBreakFlags.None && (double)bounds.Top > (double)top)
                    bottom = Math.Min(bottom, bounds.Top);
                if ((entry.RootBox.PageBreaks & PageBreakFlags.After) != PageBreakFlags.None && (double)bounds.Bottom > (double)top)
                    bottom = Math.Min(bottom, bounds.Bottom);
            }
            if (entry.HasChildren) {
                foreach (Entry child in ((BoxContainer)entry).Items)
                    bottom = Math.Min(bottom, this.FindPageBreak(child, top, bottom));
            }
            else {
                RectangleF bounds = entry.GetBounds((C1.Util.IDocumentRenderer)null);
                if ((double)bounds.Top < (double)bottom && (double)bounds.Bottom > (double)bottom)
                    bottom = Math.Min(bottom, bounds.Top);
            }
        }
        return bottom;
    }

    private TextStyle2 CreateRootStyle(C1.Util.Font font, Color color) {
        return new TextStyle2(this, null) {
            Font = font,
            ForeColor = color,
            Clip = false
        };
    }

    /// <summary>
    /// Before Layout has created a root, the base style is used.
    /// </summary>
    public override TextStyle2 RootBox {
        get {
            if (this.root == null)
                return base.RootBox;
            else
                return this.root.RootBox;
        }
        set {
            if (this.root != null)
                this.root.RootBox = value;
            base.RootBox = value;
        }
    }

    /// <summary>
    /// Pages are drawn through RenderPage, which draws the root directly, so these overrides do
    /// nothing.
    /// </summary>
    public override void Draw() {
    }

    public override void DrawIn(RectangleF bounds) {
    }

    public void Parse(RenderContext context) {
    }

    public string TagName {
        get {
            return this.rootTag;
        }
        set {
            this.rootTag = value;
        }
    }
}
