/*
 * Base of every node of the markup layout tree. An entry keeps its rectangle relative to its
 * parent, a set of state flags, its own style (RootBox, may be null) and a parent link; the style
 * in force falls back to the parent's and finally to TextStyle2.Default. Draw is the layout step:
 * subclasses lay out their children and size themselves, and the auto flags say which directions
 * take the content size. DrawIn paints the entry at a rectangle in document coordinates: its own
 * background, picture and border strokes, then DrawContent inside the insets and DrawChildren at
 * their layout rectangles. Style roles follow the engine, not the CSS names: Padding is the
 * stroked border width, Border an inner inset and Margin the cell padding. Text is measured and
 * drawn through the owner's IFlowDocument. Content images measure 0.75 units a pixel (96 pixels
 * an inch, as lengths in px are read); DrawImage places images at one unit a pixel, as the form
 * controls size themselves.
 */
using System;
using System.Drawing;
using C1.Util;
using GrapeCity.Documents.Text;
using Image = GrapeCity.Documents.Drawing.Image;

/// <summary>Layout and drawing node of the markup engine.</summary>
internal abstract class Entry : IDrawable
{
    /// <summary>Line breaking behaviour of an entry inside a text layout.</summary>
    [Flags]
    public enum LayoutFlags
    {
        /// <summary>No break.</summary>
        None = 0,
        /// <summary>The line ends after this entry.</summary>
        LineBreak = 1,
        /// <summary>The entry starts a new line.</summary>
        ForceBreak = 2,
    }

    /// <summary>State flags of an entry.</summary>
    [Flags]
    public enum ClipMode
    {
        /// <summary>The entry takes part in layout and drawing.</summary>
        Visible = 1,
        /// <summary>Children are clipped to the content rectangle when the style clips.</summary>
        Children = 2,
        /// <summary>A stack panel arranges its children horizontally.</summary>
        Horizontal = 4,
        /// <summary>The entry is stretched across its parent's stack axis.</summary>
        Stretch = 8,
        /// <summary>The width comes from the content.</summary>
        AutoWidth = 16,
        /// <summary>The height comes from the content.</summary>
        AutoHeight = 32,
        /// <summary>The layout must run again.</summary>
        Dirty = 64,
        /// <summary>The layout has run at least once.</summary>
        LaidOut = 128,
        /// <summary>The entry holds no children.</summary>
        Leaf = 256,
        /// <summary>Right-to-left placement.</summary>
        RightToLeft = 512,
        /// <summary>Break mark used when runs are merged.</summary>
        Break = 1024,
    }

    private ClipMode flags = ClipMode.Visible | ClipMode.Children | ClipMode.AutoWidth | ClipMode.AutoHeight | ClipMode.Dirty | ClipMode.Leaf;
    private RectangleF rect;
    private RectangleF drawRect;
    private TextStyle2 rootBox;
    private Entry parent;

    protected Entry(TextStyle2 style)
    {
        rootBox = style;
    }

    /// <summary>Gets or sets the entry's own style, or null to use the parent's.</summary>
    public TextStyle2 RootBox { get { return rootBox; } set { rootBox = value; } }

    /// <summary>Gets the style in force: the own style, else the parent's, else the default style.</summary>
    public TextStyle2 Style
    {
        get { return rootBox ?? (parent != null ? parent.Style : TextStyle2.Default); }
    }

    /// <summary>Gets or sets the parent entry.</summary>
    public Entry Parent { get { return parent; } set { parent = value; } }

    /// <summary>Gets the flow context that owns the entry.</summary>
    internal FlowContext Flow { get { return rootBox?.Owner ?? parent?.Flow; } }

    /// <summary>Gets the document the entry measures and draws on.</summary>
    public IFlowDocument Renderer { get { return Flow?.Renderer; } }

    /// <summary>Gets or sets whether the entry is shown; a hidden style also hides it.</summary>
    public bool IsVisible
    {
        get { return GetFlag(ClipMode.Visible) && (rootBox == null || !rootBox.Hidden); }
        set { SetFlag(ClipMode.Visible, value); }
    }

    /// <summary>Gets whether the layout must run again.</summary>
    public bool IsLayoutDirty { get { return GetFlag(ClipMode.Dirty); } }

    /// <summary>Marks the layout as dirty, or as done.</summary>
    public void SetLayoutDirty(bool value)
    {
        SetFlag(ClipMode.Dirty, value);
        if (!value)
        {
            flags |= ClipMode.LaidOut;
        }
    }

    /// <summary>Gets or sets the width; a negative value makes the width automatic.</summary>
    public float LayoutWidth
    {
        get { return rect.Width; }
        set
        {
            bool changed = SetFlag(ClipMode.AutoWidth, value < 0f);
            value = Math.Max(value, 0f);
            if (changed || rect.Width != value)
            {
                rect.Width = value;
                InvalidateMeasure();
            }
        }
    }

    /// <summary>Gets or sets the height; a negative value makes the height automatic.</summary>
    public float LayoutHeight
    {
        get { return rect.Height; }
        set
        {
            bool changed = SetFlag(ClipMode.AutoHeight, value < 0f);
            value = Math.Max(value, 0f);
            if (changed || rect.Height != value)
            {
                rect.Height = value;
                InvalidateMeasure();
            }
        }
    }

    /// <summary>Gets or sets the rectangle in the parent's coordinates.</summary>
    public RectangleF LayoutRect { get { return rect; } set { rect = value; } }

    /// <summary>Gets the content rectangle in the entry's own coordinates.</summary>
    public RectangleF ContentRect
    {
        get { return Style.ApplyInnerRect(new RectangleF(PointF.Empty, rect.Size)); }
    }

    /// <summary>Gets or sets the position in the parent.</summary>
    public PointF LayoutOffset { get { return rect.Location; } set { rect.Location = value; } }

    /// <summary>Gets or sets the horizontal position in the parent.</summary>
    public float OffsetX { get { return rect.X; } set { rect.X = value; } }

    /// <summary>Gets or sets the vertical position in the parent.</summary>
    public float OffsetY { get { return rect.Y; } set { rect.Y = value; } }

    /// <summary>Gets whether either direction is sized from the content.</summary>
    public bool IsAutoSize { get { return (flags & (ClipMode.AutoWidth | ClipMode.AutoHeight)) != 0; } }

    /// <summary>Gets whether the width is sized from the content.</summary>
    public bool IsAutoWidth { get { return GetFlag(ClipMode.AutoWidth); } }

    /// <summary>Gets whether the height is sized from the content.</summary>
    public bool IsAutoHeight { get { return GetFlag(ClipMode.AutoHeight); } }

    /// <summary>Gets whether a visible entry below this one was left dirty by the last layout.</summary>
    public bool NeedsRelayout
    {
        get
        {
            if (this is IItemHolder holder)
            {
                foreach (Entry child in holder.Items)
                {
                    if (child != null && child.IsVisible && (child.IsLayoutDirty || child.NeedsRelayout))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>Gets whether the layout has run at least once.</summary>
    public bool IsLaidOut { get { return GetFlag(ClipMode.LaidOut); } }

    /// <summary>Gets whether the entry has an area to arrange its children in.</summary>
    public bool IsArrangeValid { get { return rect.Width > 0f && rect.Height > 0f; } }

    /// <summary>Gets whether the entry has a parent.</summary>
    public bool IsAttached { get { return parent != null; } }

    /// <summary>Gets whether the entry holds children.</summary>
    public bool HasChildren { get { return this is IItemHolder holder && holder.Items.Count > 0; } }

    /// <summary>Gets or sets whether the entry is a leaf.</summary>
    public bool IsLeaf { get { return GetFlag(ClipMode.Leaf); } set { SetFlag(ClipMode.Leaf, value); } }

    /// <summary>Gets or sets whether the entry is placed right to left.</summary>
    public bool RightToLeft
    {
        get { return GetFlag(ClipMode.RightToLeft); }
        set { SetFlag(ClipMode.RightToLeft, value); }
    }

    /// <summary>Gets or sets the break mark that keeps runs apart when they are merged.</summary>
    public bool BreakFlag { get { return GetFlag(ClipMode.Break); } set { SetFlag(ClipMode.Break, value); } }

    /// <summary>Gets the line breaking behaviour of the entry.</summary>
    public virtual LayoutFlags Flags { get { return LayoutFlags.None; } }

    /// <summary>
    /// Gets the part of the entry below the baseline: the font descent of a text run, 0 for a box.
    /// </summary>
    public virtual float Ascent
    {
        get
        {
            if (!IsLeaf)
            {
                return 0f;
            }
            TextStyle2 style = Style;
            return style.LineHeight + style.Margin.Bottom + style.Padding.Bottom + style.Border.Bottom;
        }
    }

    /// <summary>Gets a flag.</summary>
    public bool GetFlag(ClipMode mode)
    {
        return (flags & mode) != 0;
    }

    /// <summary>Sets a flag and returns whether it changed.</summary>
    public bool SetFlag(ClipMode mode, bool value)
    {
        ClipMode old = flags;
        flags = value ? flags | mode : flags & ~mode;
        return old != flags;
    }

    /// <summary>Sets a flag and, when it changed and invalidate is true, marks the layout dirty.</summary>
    public void SetFlag(ClipMode mode, bool value, bool invalidate)
    {
        if (SetFlag(mode, value) && invalidate)
        {
            InvalidateMeasure();
        }
    }

    /// <summary>Marks the layout of this entry dirty.</summary>
    public void InvalidateMeasure()
    {
        flags |= ClipMode.Dirty;
    }

    /// <summary>Marks the layout of this entry and of all its ancestors dirty.</summary>
    public void InvalidateParent()
    {
        for (Entry entry = this; entry != null; entry = entry.parent)
        {
            entry.flags |= ClipMode.Dirty;
        }
    }

    /// <summary>Sets the parent and marks the parent's layout dirty.</summary>
    public void Attach(Entry parent)
    {
        this.parent = parent;
        parent?.InvalidateMeasure();
    }

    /// <summary>Returns the nearest ancestor of the given type, or null.</summary>
    public Entry FindAncestor(Type type)
    {
        Entry entry = parent;
        while (entry != null && !type.IsInstanceOfType(entry))
        {
            entry = entry.parent;
        }
        return entry;
    }

    /// <summary>Moves the entry within its parent.</summary>
    public void Offset(float dx, float dy)
    {
        rect.Offset(dx, dy);
    }

    /// <summary>
    /// Gives the entry its final rectangle; a new size lays the entry out again at that size.
    /// </summary>
    public void SetArrangeRect(RectangleF r)
    {
        bool resized = r.Size != rect.Size;
        rect = r;
        if (resized || IsLayoutDirty)
        {
            ClipMode auto = flags & (ClipMode.AutoWidth | ClipMode.AutoHeight);
            flags = (flags & ~auto) | ClipMode.Dirty;
            Draw();
            flags |= auto;
            rect = r;
        }
    }

    /// <summary>Records the rectangle the entry was last drawn at.</summary>
    public void SetDrawRect(RectangleF r)
    {
        drawRect = r;
    }

    /// <summary>Sets the size during layout, keeping the auto flags.</summary>
    public void SetSize(SizeF size)
    {
        rect.Size = size;
    }

    /// <summary>Sets the size during layout, keeping the auto flags.</summary>
    public void SetSize(float width, float height)
    {
        rect.Size = new SizeF(width, height);
    }

    /// <summary>Sets the width during layout, keeping the auto flag.</summary>
    public void SetWidth(float width)
    {
        rect.Width = width;
    }

    /// <summary>Sets the height during layout, keeping the auto flag.</summary>
    public void SetHeight(float height)
    {
        rect.Height = height;
    }

    /// <summary>
    /// Takes the given size in the auto directions and returns whether the size changed. With
    /// redraw, children stretched across this entry are marked for layout when it changed.
    /// </summary>
    public bool ApplyLayoutSize(float width, float height, bool redraw)
    {
        SizeF old = rect.Size;
        if (IsAutoWidth)
        {
            rect.Width = width;
        }
        if (IsAutoHeight)
        {
            rect.Height = height;
        }
        bool changed = old != rect.Size;
        if (changed && redraw && this is IItemHolder holder)
        {
            foreach (Entry child in holder.Items)
            {
                if (child != null && child.GetFlag(ClipMode.Stretch))
                {
                    child.InvalidateMeasure();
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Brings the recorded draw bounds to the current size; with relayout, the entry and everything
    /// below it are marked for a new layout.
    /// </summary>
    public void UpdateBounds(bool relayout)
    {
        drawRect.Size = rect.Size;
        if (relayout)
        {
            InvalidateMeasure();
            if (this is IItemHolder holder)
            {
                foreach (Entry child in holder.Items)
                {
                    child?.UpdateBounds(true);
                }
            }
        }
    }

    /// <summary>Gets the rectangle relative to the root of the tree.</summary>
    public RectangleF GetBounds(IDocumentRenderer renderer)
    {
        RectangleF bounds = rect;
        for (Entry entry = parent; entry != null; entry = entry.parent)
        {
            bounds.Offset(entry.rect.Location);
        }
        return bounds;
    }

    /// <summary>Returns a memberwise copy of the entry.</summary>
    public virtual Entry Clone()
    {
        return (Entry)MemberwiseClone();
    }

    /// <summary>Lays the entry out; the base has nothing to place.</summary>
    public virtual void Draw()
    {
        SetLayoutDirty(false);
    }

    /// <summary>
    /// Draws the entry at the given rectangle: background, picture, border strokes, content and
    /// children. Nothing is drawn when the entry is hidden or outside the current clip.
    /// </summary>
    public virtual void DrawIn(RectangleF r)
    {
        IFlowDocument doc = Renderer;
        if (!IsVisible || doc == null || !doc.ClipRect.IntersectsWith(r))
        {
            return;
        }
        SetDrawRect(r);
        TextStyle2 style = rootBox;
        if (style != null)
        {
            // A leaf paints its background with its content (see DrawText).
            if (!IsLeaf && style.BackColor.A > 0)
            {
                doc.FillRectangle(style.BackColor, r);
            }
            if (style.Picture != null)
            {
                DrawImage(style.Picture, r, style.ImageScale, style.ImagePlacement, false, false, false);
            }
            BoxSpacing stroke = style.ResolvedPadding;
            if (!stroke.IsZero)
            {
                DrawBand(doc, style.TopBorderColor, r.X, r.Y, r.Width, stroke.Top);
                DrawBand(doc, style.BottomBorderColor, r.X, r.Bottom - stroke.Bottom, r.Width, stroke.Bottom);
                DrawBand(doc, style.LeftBorderColor, r.X, r.Y, stroke.Left, r.Height);
                DrawBand(doc, style.RightBorderColor, r.Right - stroke.Right, r.Y, stroke.Right, r.Height);
            }
        }
        DrawContent(Style.ApplyInnerRect(r));
        DrawChildren(r);
    }

    private static void DrawBand(IFlowDocument doc, Color color, float x, float y, float width, float height)
    {
        if (width > 0f && height > 0f && color.A > 0)
        {
            doc.FillRectangle(color, x, y, width, height);
        }
    }

    /// <summary>Draws the entry's own content inside the insets; the base has none.</summary>
    public virtual void DrawContent(RectangleF r)
    {
    }

    /// <summary>
    /// Draws the visible children at their layout rectangles moved to r, skipping those outside the
    /// clip; with a clipping style they are clipped to the content rectangle.
    /// </summary>
    public virtual void DrawChildren(RectangleF r)
    {
        if (!HasChildren)
        {
            return;
        }
        IFlowDocument doc = Renderer;
        bool clip = Style.Clip && GetFlag(ClipMode.Children);
        if (clip)
        {
            doc.PushClipRect(Style.ApplyInnerRect(r));
        }
        foreach (Entry child in ((IItemHolder)this).Items)
        {
            if (child != null && child.IsVisible)
            {
                RectangleF childRect = child.rect;
                childRect.Offset(r.Location);
                if (doc.ClipRect.IntersectsWith(childRect))
                {
                    child.DrawIn(childRect);
                }
            }
        }
        if (clip)
        {
            doc.PopClip();
        }
    }

    /// <summary>Gets the size of one line of text in the entry's font.</summary>
    public static SizeF MeasureContent(Entry entry)
    {
        return entry.Renderer.MeasureString("X", FontOf(entry));
    }

    /// <summary>Gets the font in force for an entry.</summary>
    public static C1.Util.Font FontOf(Entry entry)
    {
        return entry.Style.Font ?? TextStyle2.Default.Font;
    }

    /// <summary>Gets the default part below the baseline for an entry: its font descent.</summary>
    public static float DescentOf(Entry entry)
    {
        return entry.Style.LineHeight;
    }

    /// <summary>
    /// Measures content: an image at 0.75 units a pixel, anything else as text in the style's
    /// font, wrapped at width or unlimited when width is negative. Trailing spaces count and a
    /// closing line break does not.
    /// </summary>
    public SizeF MeasureObject(TextStyle2 style, object content, float width)
    {
        if (content is Image image)
        {
            return new SizeF(image.Width * 0.75f, image.Height * 0.75f);
        }
        string text = style.FormatValue(content);
        if (text.Length == 0)
        {
            return SizeF.Empty;
        }
        C1.Util.Font font = style.Font ?? TextStyle2.Default.Font;
        string line = text.TrimEnd('\r', '\n');
        if (line.Length == 0)
        {
            return new SizeF(0f, Renderer.MeasureString("X", font).Height);
        }
        StringFormat format = style.Format.Clone();
        format.FormatFlags |= width < 0f ? StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap : StringFormatFlags.MeasureTrailingSpaces;
        return Renderer.MeasureString(line, font, width < 0f ? TextLayoutBase.UnlimitedSize : width, format);
    }

    /// <summary>Measures a text on one line in the given style.</summary>
    public SizeF MeasureText(TextStyle2 style, string text)
    {
        return MeasureObject(style, text, -1f);
    }

    /// <summary>Measures a text on one line in the style in force.</summary>
    public SizeF MeasureText(string text)
    {
        return MeasureObject(Style, text, -1f);
    }

    /// <summary>Draws content: an image stretched to r, anything else as text.</summary>
    public void DrawObject(TextStyle2 style, object content, RectangleF r)
    {
        if (content is Image image)
        {
            if (style.BackColor.A > 0)
            {
                Renderer.FillRectangle(style.BackColor, r);
            }
            DrawImage(image, r, ImageScaling.Stretch, style.ContentPlacement, false, false, false);
        }
        else if (content != null)
        {
            DrawText(style, style.FormatValue(content), r);
        }
    }

    /// <summary>
    /// Draws a text on one line in r over the style's background colour, with its decorations. A
    /// style that was given no fore colour draws in the nearest ancestor's, else the default's.
    /// </summary>
    public void DrawText(TextStyle2 style, string text, RectangleF r)
    {
        IFlowDocument doc = Renderer;
        if (style.BackColor.A > 0)
        {
            doc.FillRectangle(style.BackColor, r);
        }
        string line = text.TrimEnd('\r', '\n');
        if (line.Length == 0)
        {
            return;
        }
        C1.Util.Font font = style.Font ?? TextStyle2.Default.Font;
        StringFormat format = style.Format.Clone();
        format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
        Color color = style.ForeColor;
        for (Entry entry = parent; color.IsEmpty && entry != null; entry = entry.parent)
        {
            color = entry.Style.ForeColor;
        }
        color = color.IsEmpty ? TextStyle2.Default.ForeColor : color;
        doc.DrawString(line, font, color, r, format);
        if (style.Decorations != TextDecorations.None)
        {
            // The baseline lies the font descent above the bottom of the run.
            float baseline = r.Bottom - style.LineHeight;
            Pen pen = new Pen(color, Math.Max(0.5f, font.Size / 16f));
            if ((style.Decorations & TextDecorations.Underline) != 0)
            {
                doc.DrawLine(pen, r.Left, baseline + font.Size / 10f, r.Right, baseline + font.Size / 10f);
            }
            if ((style.Decorations & TextDecorations.Strikethrough) != 0)
            {
                doc.DrawLine(pen, r.Left, baseline - font.Size / 4f, r.Right, baseline - font.Size / 4f);
            }
        }
    }

    /// <summary>
    /// Draws an image into r. Clip places it at its pixel size by the alignment and clips it to r;
    /// Stretch and the one-way TileStretch modes fill r; TileStretch fills r but keeps the corners
    /// at their pixel size; Scale keeps the proportions; Tile repeats it from the top left; Hide
    /// draws nothing. The three flags are not used.
    /// </summary>
    public void DrawImage(Image image, RectangleF r, ImageScaling scaling, C1.Util.ContentAlignment alignment, bool flag1, bool flag2, bool flag3)
    {
        IFlowDocument doc = Renderer;
        SizeF size = new SizeF(image.Width, image.Height);
        if (r.Width <= 0f || r.Height <= 0f)
        {
            return;
        }
        switch (scaling)
        {
            case ImageScaling.Clip:
                {
                    int align = (int)alignment;
                    float dx = r.Width - size.Width, dy = r.Height - size.Height;
                    float x = (align & 0x444) != 0 ? dx : (align & 0x222) != 0 ? dx / 2f : 0f;
                    float y = (align & 0x700) != 0 ? dy : (align & 0x70) != 0 ? dy / 2f : 0f;
                    doc.DrawImage(image, new RectangleF(new PointF(r.X + x, r.Y + y), size), r);
                    break;
                }
            case ImageScaling.Scale:
                doc.DrawImage(image, r, alignment, ImageSizeMode.Scale);
                break;
            case ImageScaling.Tile:
                if (size.Width > 0f && size.Height > 0f)
                {
                    for (float y = r.Top; y < r.Bottom; y += size.Height)
                    {
                        for (float x = r.Left; x < r.Right; x += size.Width)
                        {
                            doc.DrawImage(image, new RectangleF(new PointF(x, y), size), r);
                        }
                    }
                }
                break;
            case ImageScaling.TileStretch:
                {
                    // Thirds of the image: the corners keep their pixel size (at most half of r), the edges
                    // stretch along r and the middle both ways, so a bevelled frame keeps thin edges.
                    float cw = Math.Min(size.Width / 3f, r.Width / 2f), ch = Math.Min(size.Height / 3f, r.Height / 2f);
                    float[] sx = { 0f, size.Width / 3f, size.Width * 2f / 3f, size.Width }, sy = { 0f, size.Height / 3f, size.Height * 2f / 3f, size.Height };
                    float[] dx = { r.Left, r.Left + cw, r.Right - cw, r.Right }, dy = { r.Top, r.Top + ch, r.Bottom - ch, r.Bottom };
                    for (int i = 0; i < 9; i++)
                    {
                        int col = i % 3, row = i / 3;
                        float kx = (dx[col + 1] - dx[col]) / (sx[col + 1] - sx[col]), ky = (dy[row + 1] - dy[row]) / (sy[row + 1] - sy[row]);
                        if (kx > 0f && ky > 0f)
                        {
                            // the whole image scaled so that this part lands on its place, clipped to it
                            doc.DrawImage(image, new RectangleF(dx[col] - sx[col] * kx, dy[row] - sy[row] * ky, size.Width * kx, size.Height * ky),
                                RectangleF.FromLTRB(dx[col], dy[row], dx[col + 1], dy[row + 1]));
                        }
                    }
                    break;
                }
            case ImageScaling.Hide:
                break;
            default:
                doc.DrawImage(image, r);
                break;
        }
    }
}
