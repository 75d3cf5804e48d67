#pragma warning disable 1591, 169
using System;
using System.Collections.Generic;
using System.Drawing;

// A Box class that is represent List
internal class OrderedList : BlockContainer
{
     Level listStyle = Level.Level8;
     int startNumber = 1;
    private const int MarkerGap = 6;
    private const int MinRomanIndent = 45;

    internal OrderedList(TextStyle2 style)
      : base(style)
    {
        this.TagName = "ul";
    }

    public Level IsParagraph
    {
        get
        {
            return this.listStyle;
        }

        set
        {
            if (this.listStyle == value)
                return;
            this.listStyle = value;
            this.g();
        }
    }

    public override void Draw()
    {
        int count = this.EnsureMarkers();
        if (this.aj != null && (double)this.aj.Border.Left < 45.0 && count >= 18 && (this.listStyle == Level.Level5 || this.listStyle == Level.Level4))
        {
            BoxSpacing border = this.aj.Border;
            border.Left = 45f;
            this.aj.Border = border;
        }
        base.Draw();
        for (int index = 0; index < count; ++index)
        {
            BlockContainer item = this.GetItem(index);
            ListMarker marker = this.GetMarker(index);
            marker.Draw();
            if (this.j)
            {
                marker.aa = ((Entry)item).aa + item.x + 6f;
            }
            else
            {
                marker.x = Math.Max(marker.x, ((Entry)item).aa - 6f);
            }

            marker.ab = ((Entry)item).ab;
            marker.ba(Entry.ClipMode.b, true);
            ((Entry)marker).c = true;
            marker.f(false);
        }
        this.f(false);
    }

    public override void Draw(RectangleF bounds)
    {
        if (!this.ae)
            return;
        this.ai.PushClipRect(bounds);
        for (int index = 0; index < base.Items.Count; ++index)
        {
            Entry entry = base.Items[index];
            if (entry.c)
            {
                RectangleF rect = entry.o;
                rect.Offset(bounds.Location);
                entry.DrawIn(rect);
            }
        }
        this.ai.PopClip();
    }

    protected override void ApplyAttributes(RenderContext context)
    {
        base.ApplyAttributes(context);
        if (this.aj != null && this.aj.Vertical)
            this.j = this.aj.RightToLeft;
        this.listStyle = context.TagName == "ol" ? Level.Level1 : Level.Level6;
        object typeValue;
        if (context.Attributes.TryGetValue("type", out typeValue))
        {
            string type = typeValue.ToString();
            string lower = type.ToLower();
            if (lower == "circle")
                this.listStyle = Level.Level7;
            else if (lower == "square")
                this.listStyle = Level.Level8;
            else if (lower == "disc")
                this.listStyle = Level.Level6;
            else if (type == "1")
                this.listStyle = Level.Level1;
            else if (type == "A")
                this.listStyle = Level.Level3;
            else if (type == "a")
                this.listStyle = Level.Level2;
            else if (type == "I")
                this.listStyle = Level.Level5;
            else if (type == "i")
                this.listStyle = Level.Level4;
        }
        object startValue;
        if (!context.Attributes.TryGetValue("start", out startValue))
            return;
        string start = startValue.ToString();
        int result;
        if (start.Length <= 0 || !char.IsDigit(start, 0) || !int.TryParse(start, out result))
            return;
        this.startNumber = result;
    }

    private int EnsureMarkers()
    {
        int itemCount = 0;
        int markerCount = 0;
        foreach (Entry entry in base.Items)
        {
            if (entry is ListMarker)
            {
                entry.ba(Entry.ClipMode.b, false);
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
                    --index;
                    --markerCount;
                }
            }
            for (int index = 0; index < itemCount; ++index)
            {
                ListMarker marker = new ListMarker(this, this.startNumber + index);
                marker.ba(Entry.ClipMode.b, false);
                this.Add(marker);
            }
        }
        return itemCount;
    }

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
