/*
 * Stacks children one after another along one axis, with the gap between them taken from the
 * style's Size. Draw first places and measures the children in LayoutChildren, which also sizes
 * the panel to their extent. ArrangeChildren then shifts or stretches them according to the
 * style's horizontal and vertical positions. In right-to-left order the stack fills from the
 * content's right edge leftward. A single flag on the element holds the direction, and both
 * Horizontal and Vertical read it.
 */
using System.Drawing;
using C1.Util;

/// <summary>
/// Represents a layout engine that places child elements
/// at equaly spaced positions.
/// </summary>
internal class StackPanel : BoxContainer
{
    /// <summary>
    /// Create StackPanel that will arrange child elements in orientation.
    /// </summary>
    public StackPanel(TextStyle2 style, bool horizontal = false)
        : base(style)
    {
        // The panel is vertical unless horizontal is true; Horizontal and Vertical share this one
        // flag.
        SetFlag(Entry.ClipMode.Horizontal, horizontal);
    }

    /// <summary>
    /// Value indicating whether child elements are arranged horizontally.
    /// </summary>
    public bool Horizontal
    {
        get
        {
            return GetFlag(Entry.ClipMode.Horizontal);
        }
        set
        {
            // Invalidates only when SetFlag reports a change.
            if (SetFlag(Entry.ClipMode.Horizontal, value))
            {
                InvalidateMeasure();
            }
        }
    }

    /// <summary>
    /// Value indicating whether child elements are arranged vertically.
    /// </summary>
    public bool Vertical
    {
        get
        {
            return !GetFlag(Entry.ClipMode.Horizontal);
        }
        set
        {
            if (SetFlag(Entry.ClipMode.Horizontal, !value))
            {
                InvalidateMeasure();
            }
        }
    }

    /// <summary>
    /// No measuring pass runs between placing and arranging, unlike the base pipeline, because
    /// LayoutChildren sizes the panel itself.
    /// </summary>
    public override void Draw()
    {
        if (IsLayoutDirty)
        {
            LayoutChildren();
            ArrangeChildren();
            SetLayoutDirty(false);
        }
    }

    // measure each element and place it after the previous one
    protected override void LayoutChildren()
    {
        RectangleF content = ContentRect;
        PointF position = content.Location;
        SizeF fullSize = SizeF.Empty;
        TextStyle2 style = Style;
        // The style's Size supplies the gap: its Width between children when horizontal, its
        // Height when vertical.
        float gapX = style.Size.Width;
        float gapY = style.Size.Height;
        bool horz = GetFlag(Entry.ClipMode.Horizontal);
        // Stretching across the stack axis marks every child with the Stretch flag before layout.
        if (horz && style.VerticalPosition == VerticalAlignment.Stretch ||
            !horz && style.HorizontalPosition == HorizontalAlignment.Stretch)
        {
            foreach (Entry p in Items)
            {
                p.SetFlag(Entry.ClipMode.Stretch, true);
            }
        }
        bool empty = true;
        if (!RightToLeft)
        {
            foreach (Entry child in Items)
            {
                if (!child.IsVisible)
                {
                    continue;
                }
                // An auto-sized child in a fixed-size panel is laid out at the content's cross
                // size. Its auto flag is then set again, so later layouts still size it from its
                // content.
                if (child.IsLayoutDirty)
                {
                    bool restore = false;
                    if (horz && style.VerticalPosition == VerticalAlignment.Stretch)
                    {
                        if (!IsAutoHeight && child.IsAutoHeight)
                        {
                            restore = true;
                            child.LayoutHeight = content.Height;
                        }
                        child.Draw();
                        if (restore)
                        {
                            child.SetFlag(Entry.ClipMode.AutoHeight, true, false);
                        }
                    }
                    else if (!horz && style.HorizontalPosition == HorizontalAlignment.Stretch)
                    {
                        if (!IsAutoWidth && child.IsAutoWidth)
                        {
                            restore = true;
                            child.LayoutWidth = content.Width;
                        }
                        child.Draw();
                        if (restore)
                        {
                            child.SetFlag(Entry.ClipMode.AutoWidth, true, false);
                        }
                    }
                    else
                    {
                        child.Draw();
                    }
                }
                // Each child is placed at the running position. Only children with a non-zero size
                // along the axis advance it and add a gap, so empty children take no space.
                child.LayoutOffset = position;
                if (horz)
                {
                    if (child.LayoutWidth > 0f)
                    {
                        empty = false;
                        position.X += child.LayoutWidth + gapX;
                    }
                    if (child.LayoutHeight > fullSize.Height)
                    {
                        fullSize.Height = child.LayoutHeight;
                    }
                }
                else
                {
                    if (child.LayoutHeight > 0f)
                    {
                        empty = false;
                        position.Y += child.LayoutHeight + gapY;
                    }
                    if (child.LayoutWidth > fullSize.Width)
                    {
                        fullSize.Width = child.LayoutWidth;
                    }
                }
            }
            // The trailing gap is removed, and the extent along the axis is the distance
            // travelled. Example: horizontal, gap 4, widths 30, 0 and 50 starting at X 10 put the
            // children at 10, 44 and 44, end at 94 and give width 84.
            if (horz)
            {
                if (!empty)
                {
                    position.X -= gapX;
                }
                fullSize.Width = position.X - content.X;
            }
            else
            {
                if (!empty)
                {
                    position.Y -= gapY;
                }
                fullSize.Height = position.Y - content.Y;
            }
        }
        else
        {
            // Right to left starts at the content's right edge. Each child ends at the running
            // position, and minX records the leftmost child edge.
            position.X += content.Width;
            float minX = position.X;
            foreach (Entry child in Items)
            {
                if (!child.IsVisible)
                {
                    continue;
                }
                if (child.IsLayoutDirty)
                {
                    bool restore = false;
                    if (horz && style.VerticalPosition == VerticalAlignment.Stretch)
                    {
                        if (!IsAutoHeight && child.IsAutoHeight)
                        {
                            restore = true;
                            child.LayoutHeight = content.Height;
                        }
                        child.Draw();
                        if (restore)
                        {
                            child.SetFlag(Entry.ClipMode.AutoHeight, true, false);
                        }
                    }
                    else if (!horz && style.HorizontalPosition == HorizontalAlignment.Stretch)
                    {
                        if (!IsAutoWidth && child.IsAutoWidth)
                        {
                            restore = true;
                            child.LayoutWidth = content.Width;
                        }
                        child.Draw();
                        if (restore)
                        {
                            child.SetFlag(Entry.ClipMode.AutoWidth, true, false);
                        }
                    }
                    else
                    {
                        child.Draw();
                    }
                }
                // In a vertical stack this right-aligns each child.
                float x = position.X - child.LayoutWidth;
                child.LayoutOffset = new PointF(x, position.Y);
                if (x < minX)
                {
                    minX = x;
                }
                if (horz)
                {
                    if (child.LayoutWidth > 0f)
                    {
                        empty = false;
                        position.X -= child.LayoutWidth + gapX;
                    }
                    if (child.LayoutHeight > fullSize.Height)
                    {
                        fullSize.Height = child.LayoutHeight;
                    }
                }
                else
                {
                    if (child.LayoutHeight > 0f)
                    {
                        empty = false;
                        position.Y += child.LayoutHeight + gapY;
                    }
                    if (child.LayoutWidth > fullSize.Width)
                    {
                        fullSize.Width = child.LayoutWidth;
                    }
                }
            }
            // The gap is added back because the position moved left. Example: content from 0 to
            // 200, gap 4 and widths 30 and 50 put the children at 170 and 116, end at 112 + 4 =
            // 116 and give width 84.
            if (horz)
            {
                if (!empty)
                {
                    position.X += gapX;
                }
                fullSize.Width = content.Right - position.X;
            }
            else
            {
                if (!empty)
                {
                    position.Y -= gapY;
                }
                fullSize.Height = position.Y - content.Y;
            }
            // An auto-width panel is shifted so that its leftmost child sits at the content's left
            // edge. In the example above the shift is -116, which moves the children to 54 and 0.
            if (IsAutoWidth)
            {
                float shift = content.X - minX;
                if (shift != 0f)
                {
                    foreach (Entry child in Items)
                    {
                        if (child.IsVisible)
                        {
                            child.LayoutOffset = new PointF(child.OffsetX + shift, child.OffsetY);
                        }
                    }
                }
            }
        }
        // ApplySize only has an effect on auto-sized panels.
        ApplySize(false, fullSize);
    }

    // align children according to the style positions
    protected override void ArrangeChildren()
    {
        // Nothing is arranged until the panel has a valid arrangement.
        if (!IsArrangeValid)
        {
            return;
        }
        TextStyle2 style = Style;
        RectangleF content = ContentRect;
        // Across the stack axis, each child is aligned on its own within the content; along the
        // axis, all children move as one group. The default enum value skips alignment.
        if (GetFlag(Entry.ClipMode.Horizontal))
        {
            VerticalAlignment vertical = style.VerticalPosition;
            if (vertical != default(VerticalAlignment))
            {
                if (vertical == VerticalAlignment.Stretch)
                {
                    StretchChildren(false);
                }
                else
                {
                    for (int i = 0; i < Items.Count; i++)
                    {
                        AlignVertically(content, vertical, i, 1);
                    }
                }
            }
            HorizontalAlignment horizontal = style.HorizontalPosition;
            if (horizontal != default(HorizontalAlignment))
            {
                // Stretch along the axis with a single child stretches that child instead of
                // spacing out a group, and ends the arrangement.
                if (horizontal == HorizontalAlignment.Stretch && Items.Count == 1)
                {
                    StretchChildren(true);
                    return;
                }
                AlignHorizontally(content, horizontal, 0, Items.Count);
            }
        }
        else
        {
            HorizontalAlignment horizontal = style.HorizontalPosition;
            if (horizontal != default(HorizontalAlignment))
            {
                if (horizontal == HorizontalAlignment.Stretch)
                {
                    StretchChildren(true);
                }
                else
                {
                    for (int i = 0; i < Items.Count; i++)
                    {
                        AlignHorizontally(content, horizontal, i, 1);
                    }
                }
            }
            VerticalAlignment vertical = style.VerticalPosition;
            if (vertical != default(VerticalAlignment))
            {
                if (vertical == VerticalAlignment.Stretch && Items.Count == 1)
                {
                    StretchChildren(false);
                    return;
                }
                AlignVertically(content, vertical, 0, Items.Count);
            }
        }
    }

    // stretch visible children to the content width or height
    private void StretchChildren(bool horizontally)
    {
        // Visible children take the full content height, or the full content width. Right to left,
        // the width grows leftward so the right edge stays put. Example: a child at X 150, 50
        // wide, in content 200 wide becomes X 0 with width 200.
        SizeF size = ContentRect.Size;
        bool rightToLeft = RightToLeft;
        foreach (Entry p in Items)
        {
            if (!p.IsVisible)
            {
                continue;
            }
            RectangleF r = p.LayoutRect;
            if (!horizontally)
            {
                r.Height = size.Height;
            }
            else if (!rightToLeft)
            {
                r.Width = size.Width;
            }
            else
            {
                float grow = size.Width - r.Width;
                r.Width += grow;
                r.X -= grow;
            }
            p.SetArrangeRect(r);
        }
    }
}
