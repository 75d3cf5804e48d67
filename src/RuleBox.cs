/*
 * Lays out a rule box that holds one line child, a 2-unit-high box painted with a shared small
 * beveled image or with a flat color. ApplyAttributes builds the box and its line from the current
 * token's rules and attributes, so it must run before Draw, which reads Items[0]. Draw sizes the
 * box to the parent's content width and the line to a percentage of it. Flags force a line break
 * around the box.
 */
#pragma warning disable 1591, 169
using GrapeCity.Documents.Text;
using System;
using System.Drawing;

internal class RuleBox : StackPanel
{
    /// <summary>
    /// One image shared by every instance; the constructor recreates it when it is missing or
    /// disposed.
    /// </summary>
    private static GrapeCity.Documents.Drawing.Image ruleImage;
    /// <summary>
    /// Negative means no percentage width was given; Draw then uses 100.
    /// </summary>
    private float widthPercent = -1;

    public RuleBox(TextStyle2 style)
      : base(style, false)
    {
        if (ruleImage == null || ruleImage.IsDisposed)
            ruleImage = RuleBox.CreateRuleImage();
    }

    /// <summary>
    /// A 6 by 6 transparent bitmap with gray bottom and right edges and dark gray top and left
    /// edges.
    /// </summary>
    private static GrapeCity.Documents.Drawing.Image CreateRuleImage()
    {
        int size = 5;
        GrapeCity.Documents.Imaging.GcBitmap gcBitmap = C1.Util.Drawing.GetBitmap(size + 1, size + 1);
        GrapeCity.Documents.Drawing.GcGraphics gg = C1.Util.GraphicsRendering.CreateGraphics(gcBitmap);

        try
        {
            gg.FillRectangle(new RectangleF(0, 0, size + 1, size + 1), Color.Transparent);
            gg.DrawLine(0, size, size, size, Color.Gray);
            gg.DrawLine(size, size, size, 0, Color.Gray);
            gg.DrawLine(0, size, 0, 0, Color.DarkGray);
            gg.DrawLine(0, 0, size, 0, Color.DarkGray);
        }
        finally
        {
            if (gg != null)
                (gg as IDisposable).Dispose();
        }

        return C1.Util.Drawing.ToImage(gcBitmap);
    }

    public override void Draw()
    {
        // Layout work runs only while the box is marked dirty.
        if (this.IsLayoutDirty)
        {
            float width = 10;
            // Falls back to a width of 10 when there is no parent, the parent's layout width is
            // exactly 1e+06, or its content width is not positive.
            if (((Entry)this).Parent != null && ((Entry)this).Parent.LayoutWidth != 1e+06f && (double)((Entry)this).Parent.ContentRect.Width > 0.0)
                width = ((Entry)this).Parent.ContentRect.Width;
            this.LayoutWidth = width;

            float num = this.widthPercent;
            // Percentages outside 0 to 100, including the unset -1, count as 100; a 300-wide
            // content area at 50% gives a 150-wide line.
            if ((double)num < 0.0 || (double)num > 100.0)
                num = 100f;
            this.Items[0].LayoutWidth = this.ContentRect.Width * num / 100f;

            TextStyle2 style = this.RootBox;
            // Without a fixed height the box is the line height plus half the font height plus
            // vertical border and margin; a 2-high line, font height 16 and no border or margin
            // give 10.
            this.LayoutHeight = style.FixedHeight < 0.0 ? this.Items[0].LayoutHeight + Entry.FontOf(this).Height / 2f + style.Border.Vertical + style.Margin.Vertical : style.FixedHeight;

            base.Draw();
        }
    }

    public void ApplyAttributes(RenderContext context)
    {
        this.RootBox = BoxFactory.CreateStyle((Entry)this);
        this.RootBox.VerticalPosition = C1.Util.VerticalAlignment.Center;
        this.RootBox.HorizontalPosition = C1.Util.HorizontalAlignment.Center;

        TextStyle2 lineStyle = BoxFactory.CreateStyle((Entry)this);
        lineStyle.Picture = ruleImage;
        StackPanel line = new StackPanel(lineStyle, false);
        line.LayoutHeight = 2f;
        // The line is added even with no context, so Draw always finds Items[0].
        this.Add(line);
        if (context == null)
            return;
        // Rules from the current token replace the plain box style built above.
        this.RootBox = context.ResolveBoxWithTag(this.RootBox, (Entry)this, context.TagName);
        if (this.RootBox.Vertical)
            this.RightToLeft = this.RootBox.RightToLeft;
        // noshade drops the beveled image for a flat gray fill.
        if (context.Attributes.ContainsKey("noshade"))
        {
            lineStyle.Picture = null;
            lineStyle.BackColor = BoxFactory.ParseColor("#C2C2C2");
        }
        string str1 = context.GetAttribute("color");
        // A color attribute sets the line's background color whether or not noshade is present.
        if (str1 != null && str1.Length > 0)
            lineStyle.BackColor = BoxFactory.ParseColor(str1);
        string str2 = context.GetAttribute("size");
        if (str2 != null && str2.Length > 0)
            line.LayoutHeight = Math.Max(BoxFactory.ParseCssLength(str2), 1f);
        string str3 = context.GetAttribute("width");
        // Only percentage widths are read, with invariant culture; other width values are ignored
        // here.
        if (str3 != null && str3.Length > 0 && str3.EndsWith("%"))
        {
            string s = str3.Substring(0, str3.Length - 1);
            float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out this.widthPercent);
        }
        string str4 = context.GetAttribute("align");
        if (str4 == null || str4.Length <= 0)
            return;
        object o = BoxFactory.ParseAlign(str4);
        // An alignment that does not parse leaves the centered default.
        if (o == null)
            return;
        this.RootBox.HorizontalPosition = (C1.Util.HorizontalAlignment)o;
    }

    public override float Ascent
    {
        get => Entry.DescentOf((Entry)this);
    }

    public override Entry.LayoutFlags Flags => Entry.LayoutFlags.ForceBreak | Entry.LayoutFlags.LineBreak;
}
