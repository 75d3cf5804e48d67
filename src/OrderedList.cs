/*
 * Lays out and draws a list whose children are items and generated markers kept side by side in
 * one Items collection. ApplyAttributes sets the marker style and first number from the tag and
 * its attributes. Draw first makes sure there is exactly one marker per item, lays out the
 * children, then places the i-th marker beside the i-th item. DrawChildren then paints each marker
 * just before its item.
 */
#pragma warning disable 1591, 169
using System;
using System.Collections.Generic;
using System.Drawing;

// A Box class that is represent List
internal class OrderedList : BlockContainer
{
     /// <summary>
     /// Overwritten by ApplyAttributes with Decimal for "ol" and Disc for any other tag, before a
     /// type attribute is read.
     /// </summary>
     ListMarkerStyle listStyle = ListMarkerStyle.Square;
     /// <summary>
     /// Number shown on the first item; marker i gets startNumber + i.
     /// </summary>
     int startNumber = 1;
    private const int MarkerGap = 6;
    private const int MinRomanIndent = 45;

    internal OrderedList(TextStyle2 style)
      : base(style)
    {
        this.TagName = "ul";
    }

    public ListMarkerStyle ListStyle
    {
        get
        {
            return this.listStyle;
        }

        set
        {
            // Parent layout is invalidated only on a real change; ApplyAttributes writes the field
            // directly and skips this.
            if (this.listStyle == value)
                return;
            this.listStyle = value;
            this.InvalidateParent();
        }
    }

    public override void Draw()
    {
        int count = this.EnsureMarkers();
        // Roman lists with 18 or more items get a left border of at least 45, and the width is
        // stored back into the box style.
        if (this.RootBox != null && (double)this.RootBox.Border.Left < 45.0 && count >= 18 && (this.listStyle == ListMarkerStyle.UpperRoman || this.listStyle == ListMarkerStyle.LowerRoman))
        {
            BoxSpacing border = this.RootBox.Border;
            border.Left = 45f;
            this.RootBox.Border = border;
        }
        base.Draw();
        // Markers are positioned after base.Draw, so the items' offsets and widths are already
        // laid out.
        for (int index = 0; index < count; ++index)
        {
            BlockContainer item = this.GetItem(index);
            ListMarker marker = this.GetMarker(index);
            marker.Draw();
            if (this.RightToLeft)
            {
                // Right to left: the marker starts 6 units to the right of the item's right edge.
                marker.OffsetX = ((Entry)item).OffsetX + item.LayoutWidth + 6f;
            }
            else
            {
                // Left to right: the right-aligned marker grows to reach 6 units before the item's
                // left offset, for example 34 wide for an item at offset 40.
                marker.LayoutWidth = Math.Max(marker.LayoutWidth, ((Entry)item).OffsetX - 6f);
            }

            marker.OffsetY = ((Entry)item).OffsetY;
            marker.SetFlag(Entry.ClipMode.Visible, true);
            ((Entry)marker).IsVisible = true;
            marker.SetLayoutDirty(false);
        }
        this.SetLayoutDirty(false);
    }

    public override void DrawChildren(RectangleF bounds)
    {
        if (!this.HasChildren)
            return;
        this.Renderer.PushClipRect(bounds);
        // Each marker is drawn just before its item, so a document that flows what it is given keeps their order.
        int item = 0;
        for (int index = 0; index < base.Items.Count; ++index)
        {
            if (base.Items[index] is ListMarker)
                continue;
            // A ListItem pulls the next marker by running count, so the n-th item on screen pairs
            // with the n-th marker; other children are drawn alone.
            foreach (Entry entry in base.Items[index] is ListItem ? new[] { this.GetMarker(item++), base.Items[index] } : new[] { base.Items[index] })
            {
                if (entry.IsVisible)
                {
                    RectangleF rect = entry.LayoutRect;
                    // Child layout rects are relative to the list, so they are moved by the bounds
                    // origin before drawing.
                    rect.Offset(bounds.Location);
                    entry.DrawIn(rect);
                }
            }
        }
        this.Renderer.PopClip();
    }

    protected override void ApplyAttributes(RenderContext context)
    {
        base.ApplyAttributes(context);
        if (this.RootBox != null && this.RootBox.Vertical)
            this.RightToLeft = this.RootBox.RightToLeft;
        this.listStyle = context.TagName == "ol" ? ListMarkerStyle.Decimal : ListMarkerStyle.Disc;
        object typeValue;
        // Bullet names are matched in any case, while "1", "A", "a", "I" and "i" must match
        // exactly; unknown values keep the default from the tag.
        if (context.Attributes.TryGetValue("type", out typeValue))
        {
            string type = typeValue.ToString();
            string lower = type.ToLower();
            if (lower == "circle")
                this.listStyle = ListMarkerStyle.Circle;
            else if (lower == "square")
                this.listStyle = ListMarkerStyle.Square;
            else if (lower == "disc")
                this.listStyle = ListMarkerStyle.Disc;
            else if (type == "1")
                this.listStyle = ListMarkerStyle.Decimal;
            else if (type == "A")
                this.listStyle = ListMarkerStyle.UpperAlpha;
            else if (type == "a")
                this.listStyle = ListMarkerStyle.LowerAlpha;
            else if (type == "I")
                this.listStyle = ListMarkerStyle.UpperRoman;
            else if (type == "i")
                this.listStyle = ListMarkerStyle.LowerRoman;
        }
        object startValue;
        if (!context.Attributes.TryGetValue("start", out startValue))
            return;
        string start = startValue.ToString();
        int result;
        // The value must start with a digit and parse as an int, so "-3", "+2" or " 5" leave the
        // start number unchanged.
        if (start.Length <= 0 || !char.IsDigit(start, 0) || !int.TryParse(start, out result))
            return;
        this.startNumber = result;
    }

    /// <summary>
    /// Returns the number of ListItem children. All existing markers are hidden first; if their
    /// count differs from the item count, every marker is removed and new ones numbered from
    /// startNumber are appended after the items, also hidden until Draw shows them. When the counts
    /// match, the existing markers are kept unchanged.
    /// </summary>
    private int EnsureMarkers()
    {
        int itemCount = 0;
        int markerCount = 0;
        foreach (Entry entry in base.Items)
        {
            if (entry is ListMarker)
            {
                entry.SetFlag(Entry.ClipMode.Visible, false);
                ++markerCount;
            }
            else if (entry is ListItem)
                ++itemCount;
        }
        if (markerCount != itemCount)
        {
            for (int index = 0; index < base.Items.Count && markerCount > 0; ++index)
            {
                if (base.Items[index] is ListMarker)
                {
                    base.Items.RemoveAt(index);
                    // Steps back after RemoveAt so the element that slid into this index is
                    // checked too.
                    --index;
                    --markerCount;
                }
            }
            for (int index = 0; index < itemCount; ++index)
            {
                ListMarker marker = new ListMarker(this, this.startNumber + index);
                marker.SetFlag(Entry.ClipMode.Visible, false);
                this.Add(marker);
            }
        }
        return itemCount;
    }

    /// <summary>
    /// Returns the position-th ListItem among Items, skipping other children, or null when there
    /// are fewer.
    /// </summary>
    internal ListItem GetItem(int position)
    {
        for (int index = 0; index < base.Items.Count; ++index)
        {
            if (base.Items[index] is ListItem item)
            {
                if (position == 0)
                    return item;
                --position;
            }
        }

        return null;
    }

    /// <summary>
    /// Same lookup for markers; null when fewer than position + 1 markers exist.
    /// </summary>
    internal ListMarker GetMarker(int position)
    {
        for (int index = 0; index < base.Items.Count; ++index)
        {
            if (base.Items[index] is ListMarker marker)
            {
                if (position == 0)
                    return marker;
                --position;
            }
        }

        return null;
    }
}
