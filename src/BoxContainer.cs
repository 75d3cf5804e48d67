/*
 * Base for elements that hold other elements, keeping them in an ordered list. When the layout is
 * dirty, Draw runs a fixed pipeline: LayoutChildren lays out each visible child, MeasureChildren
 * sizes an auto-sized container to the children's extent, and ArrangeChildren, empty here,
 * positions them. Subclasses replace single steps or the whole pipeline. The alignment helpers
 * shift a run of children within a rectangle and are used by subclasses while arranging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Util;

/// <summary>
/// Layout element holding child elements.
/// </summary>
internal abstract class BoxContainer : Entry, IItemHolder, IDrawable
{
    /// <summary>
    /// Items may hold null entries: Add stores them but attaches only non-null ones.
    /// </summary>
    private List<Entry> _items;

    protected BoxContainer(TextStyle2 style)
        : base(style)
    {
        _items = new List<Entry>();
        IsLeaf = false;
    }

    public virtual List<Entry> Items
    {
        get { return _items; }
    }

    public void Add(Entry item)
    {
        _items.Add(item);
        item?.Attach(this);
    }

    // gives a memberwise copy its own item list
    protected void ResetItems()
    {
        // Used by Clone overrides after MemberwiseClone, which would otherwise leave both copies
        // on one list.
        _items = new List<Entry>();
    }

    public override void Draw()
    {
        if (IsLayoutDirty)
        {
            LayoutChildren();
            MeasureChildren(true);
            ArrangeChildren();
            SetLayoutDirty(false);
        }
    }

    // take the size of the parent in auto sized directions
    protected void FitToParent()
    {
        // Auto-width and auto-height directions take the parent's content width or height; fixed
        // directions and the position are kept.
        if (IsAutoSize && Parent != null)
        {
            float width = LayoutRect.Width;
            float height = LayoutRect.Height;
            RectangleF parentRect = Parent.ContentRect;
            if (IsAutoWidth && width != parentRect.Width)
            {
                width = parentRect.Width;
            }
            if (IsAutoHeight && height != parentRect.Height)
            {
                height = parentRect.Height;
            }
            LayoutRect = new RectangleF(LayoutRect.X, LayoutRect.Y, width, height);
        }
    }

    protected virtual void LayoutChildren()
    {
        foreach (Entry child in Items)
        {
            if (child != null && child.IsVisible)
            {
                child.Draw();
            }
        }
    }

    // size of the container is the extent of its visible children
    protected virtual void MeasureChildren(bool redraw)
    {
        // The size is the largest right and bottom edge among visible children, minus the content
        // origin. Example: content at (5,5) with child edges at right 85 and bottom 45 gives 80 by
        // 40. With no visible child the size stays empty.
        if (IsAutoSize)
        {
            SizeF size = SizeF.Empty;
            if (Items != null)
            {
                bool hasVisible = false;
                foreach (Entry child in Items)
                {
                    if (child != null && child.IsVisible)
                    {
                        RectangleF r = child.LayoutRect;
                        size.Width = Math.Max(size.Width, r.Right);
                        size.Height = Math.Max(size.Height, r.Bottom);
                        hasVisible = true;
                    }
                }
                if (hasVisible)
                {
                    RectangleF content = ContentRect;
                    size.Width -= content.X;
                    size.Height -= content.Y;
                }
            }
            ApplySize(redraw, size);
        }
    }

    protected void ApplySize(bool redraw, SizeF size)
    {
        if (IsAutoSize)
        {
            // The style grows the content size to the outer size before it is applied. The single
            // & runs ApplyLayoutSize even when redraw is false. Dirty children are redrawn only
            // when it returns true and redraw was requested.
            RectangleF desired = new RectangleF(PointF.Empty, size);
            desired = Style.ApplyOuterRect(desired);
            if (ApplyLayoutSize(desired.Width, desired.Height, redraw) & redraw)
            {
                foreach (Entry child in Items)
                {
                    if (child != null && child.IsVisible && child.IsLayoutDirty)
                    {
                        child.Draw();
                    }
                }
            }
        }
    }

    protected virtual void ArrangeChildren()
    {
    }

    /// <summary>
    /// Hidden children at both ends are trimmed from the run. The spare width between the rectangle
    /// and the union of the first and last child rectangles is then applied: Right moves all
    /// children by it, Center by half, and Stretch moves the i-th visible child by
    /// extra * i / (visibleCount - 1). Example: three visible children with 60 spare move by 0, 30
    /// and 60, also with a hidden child between them. Right to left, the spare is negated.
    /// </summary>
    protected void AlignHorizontally(RectangleF rect, HorizontalAlignment alignment, int start, int count)
    {
        if (Items.Count == 0)
        {
            return;
        }
        while (count > 0 && Items[start]?.IsVisible != true)
        {
            start++;
            count--;
        }
        if (count <= 0)
        {
            return;
        }
        // The first child is visible at this point, so this trim stops there at worst.
        while (Items[start + count - 1]?.IsVisible != true)
        {
            count--;
        }
        int visibleCount = 1;
        for (int i = 1; i < count; i++)
        {
            if (Items[start + i]?.IsVisible == true)
            {
                visibleCount++;
            }
        }
        Entry first = Items[start];
        Entry last = Items[start + count - 1];
        RectangleF bounds = RectangleF.Union(first.LayoutRect, last.LayoutRect);
        float extra = Math.Max(0f, rect.Width - bounds.Width);
        extra = RightToLeft ? -extra : extra;
        switch (alignment)
        {
            case HorizontalAlignment.Right:
                for (int i = 0; i < count; i++)
                {
                    Items[start + i]?.Offset(extra, 0f);
                }
                break;
            case HorizontalAlignment.Center:
                for (int i = 0; i < count; i++)
                {
                    Items[start + i]?.Offset(extra / 2f, 0f);
                }
                break;
            case HorizontalAlignment.Stretch:
                // The loop starts at 1, so a single child is never moved and there is no division
                // by zero.
                int visibleIndex = 0;
                for (int i = 1; i < count; i++)
                {
                    Entry item = Items[start + i];
                    if (item != null && item.IsVisible)
                    {
                        item.Offset(extra * ++visibleIndex / (visibleCount - 1), 0f);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Vertical counterpart of AlignHorizontally, with no right-to-left change: Bottom moves the
    /// run down by the spare height, Center by half, and Stretch spreads it across the run.
    /// </summary>
    protected void AlignVertically(RectangleF rect, VerticalAlignment alignment, int start, int count)
    {
        if (Items.Count == 0)
        {
            return;
        }
        while (count > 0 && Items[start]?.IsVisible != true)
        {
            start++;
            count--;
        }
        if (count <= 0)
        {
            return;
        }
        while (Items[start + count - 1]?.IsVisible != true)
        {
            count--;
        }
        int visibleCount = 1;
        for (int i = 1; i < count; i++)
        {
            if (Items[start + i]?.IsVisible == true)
            {
                visibleCount++;
            }
        }
        Entry first = Items[start];
        Entry last = Items[start + count - 1];
        RectangleF bounds = RectangleF.Union(first.LayoutRect, last.LayoutRect);
        float extra = Math.Max(0f, rect.Height - bounds.Height);
        switch (alignment)
        {
            case VerticalAlignment.Bottom:
                for (int i = 0; i < count; i++)
                {
                    Items[start + i]?.Offset(0f, extra);
                }
                break;
            case VerticalAlignment.Center:
                for (int i = 0; i < count; i++)
                {
                    Items[start + i]?.Offset(0f, extra / 2f);
                }
                break;
            case VerticalAlignment.Stretch:
                int visibleIndex = 0;
                for (int i = 1; i < count; i++)
                {
                    Entry item = Items[start + i];
                    if (item != null && item.IsVisible)
                    {
                        item.Offset(0f, extra * ++visibleIndex / (visibleCount - 1));
                    }
                }
                break;
        }
    }
}
